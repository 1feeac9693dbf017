/*
 * Declares the same Update callback on a dispatch-only interface; DispId 1 is the number
 * late-bound callers use to invoke it.
 */
using System;
using System.Runtime.InteropServices;

using Obrotro.CpsSdk.Monitoring;
using Obrotro.CpsSdk.ComInterop;
using Obrotro.CpsSdk.Diagnostics;

namespace Obrotro.CpsSdk.ComInterop
{
    [Guid("fad79311-b668-11d9-ad97-005056c00008")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IServerMetricMonitorEventsDispatch
    {
        [DispId(1)]
        void Update([MarshalAs(UnmanagedType.IDispatch)] object source, ServerMetricUpdateEventArgs args);
    }
}
