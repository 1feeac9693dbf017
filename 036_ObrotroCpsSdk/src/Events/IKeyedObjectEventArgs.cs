/*
 * Event-argument contract, hidden from COM, exposing a key as a string and as a TypedKeyBase.
 */
using System.Runtime.InteropServices;

using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Events
{
    [ComVisible(false)]
    public interface IKeyedObjectEventArgs
    {
        string Key { get; }
        TypedKeyBase TypedKey { get; }
    }
}
