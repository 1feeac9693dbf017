using System;

using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Common
{
    /// <summary>
    /// Bit flags with one bit per protocol, combined with OR, where None (0) means no support. For
    /// example, DesktopIca | StreamedIca is 0x0012.
    /// </summary>
    [Flags]
    public enum AppProtocolTypes
    {
        // Constants -------------------------------------------------------------

        /// <summary>No protocol support</summary>
        None = 0x0000,

        /// <summary>Content redirection support</summary>
        Content = 0x0001,

        /// <summary>Desktop/ICA support</summary>
        DesktopIca = 0x0002,

        /// <summary>Installed Apps/ICA support</summary>
        InstalledIca = 0x0004,

        /// <summary>IM support</summary>
        IMIca = 0x0008,

        /// <summary>Streaming/ICA support</summary>
        StreamedIca = 0x0010,

        /// <summary>Streaming/Desktop support</summary>
        StreamedToDesktop = 0x0020,

        /// <summary>RM applications support</summary>
        RMApp = 0x0040,

        /// <summary>Desktop/RDB support</summary>
        RdbDesktop = 0x0080
    }
}
