/*
 * Declares the Update metric callback on an IUnknown-only interface, so COM callers reach it
 * through the vtable, not by name through IDispatch.
 */
using System;
using System.Runtime.InteropServices;

using Obrotro.CpsSdk.Monitoring;
using Obrotro.CpsSdk.ComInterop;

namespace Obrotro.CpsSdk.ComInterop
{
    [Guid("fad79310-b668-11d9-ad97-005056c00008")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IServerMetricMonitorEvents
    {
        void Update([MarshalAs(UnmanagedType.IDispatch)] object source, ServerMetricUpdateEventArgs args);
    }
}
