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
        RdbDesktop = 0x0080,

        // The same values under the names that other versions of the farm extension use, each with the meaning
        // its callers give it: a server's desktop, an application installed on a server, one streamed to a server
        // and one streamed to the client.
        AppProtocolContent = Content,
        ProtocolAppTypeContent = Content,
        App = Content,
        Desktop = DesktopIca,
        ServerDesktop = DesktopIca,
        AppProtocolDesktopAnon = DesktopIca,
        Hosted = DesktopIca,
        VM_Hosted_Apps = DesktopIca,
        ContentProhibited = DesktopIca,
        Installed = InstalledIca,
        ICA_Installed = InstalledIca,
        ServerInstalled = InstalledIca,
        AppProtocolServerOS = InstalledIca,
        HostedApp = InstalledIca,
        Ica = InstalledIca,
        ProtocolAppTypeIca = InstalledIca,
        Streamed = StreamedIca,
        StreamedApp = StreamedIca,
        InstreamedApp = StreamedIca,
        ICA_Streamed = StreamedIca,
        ServerStreamed = StreamedIca,
        Streaming = StreamedIca,
        StreamFile = StreamedIca,
        Server = StreamedIca,
        StreamedToClient = StreamedToDesktop,
        AppNoCache = StreamedToDesktop,
        PresentationServer = StreamedToDesktop,

        // Kinds of application that other versions of the farm extension name and this farm does not publish.
        AccessSuiteFileType = 0x0100,
        AppProtocolServerRole = 0x0400,
        AppProtocolServerVM = 0x0800,
        Cdm = 0x1000,
        File = 0x4000,
        HTTP = 0x8000,
        ICA25 = 0x10000,
        ICA25_OE = 0x20000,
        ICA25_Zero = 0x40000,
        ICA30 = 0x80000,
        ICA40 = 0x100000,
        Offline = 0x200000,
        Plugin = 0x400000,
        RemotePC = 0x800000,
        Rtc = 0x1000000,
        WEBINSTALL_CLIENT = 0x4000000,

        // Names that other versions of the farm extension switch on beside one of the names above,
        // so each keeps its own value; Terminal names applications of other kinds that the farm's
        // folders hold and the console does not manage.
        Application = 0x8000000,
        Terminal = 0x10000000,
        Stream = 0x40000000
    }
}
