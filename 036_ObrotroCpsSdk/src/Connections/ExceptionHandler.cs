/*
 * Delegate type that receives a proxy and an exception and returns an exception.
 */
using System;

using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Diagnostics;

namespace Obrotro.CpsSdk.Connections
{
    internal delegate Exception ExceptionHandler(ComInterfaceProxy itf, Exception exc);
}
