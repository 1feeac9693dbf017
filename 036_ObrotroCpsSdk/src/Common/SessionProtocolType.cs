using System;

using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Common
{
    /// <summary>
    /// One protocol per session, not flags like AppProtocolTypes. Unknown (0) is the unset default.
    /// </summary>
    public enum SessionProtocolType
    {
        // Constants -------------------------------------------------------------

        /// <summary>Unknown protocol</summary>
        Unknown = 0,

        /// <summary>ICA protocol</summary>
        Ica = 1,

        /// <summary>RDP protocol</summary>
        Rdp = 2,

        /// <summary>Streaming protocol</summary>
        Streaming = 3,

        /// <summary>Console protocol</summary>
        Console = 4,

        // The same values under the names that other versions of the farm extension use.
        ICA = Ica,
        SessionProtocolIca = Ica,
        RDP = Rdp,
        SessionProtocolRdp = Rdp,
        SessionProtocolCsg = Streaming
    }
}
