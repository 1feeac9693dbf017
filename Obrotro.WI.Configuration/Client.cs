/*
 * Declares the contracts for client deployment and connection settings; nothing here has behaviour
 * of its own. Each client kind extends IClient, which gives every kind the same Enabled and
 * Default switches. The numbered interfaces add members to their base, so callers holding the base
 * type test for the extension. IApplicationDeploymentConfiguration exposes its sub-configurations
 * as get-only properties, so settings are changed on the returned objects. The enums have no
 * explicit values and number from 0 in declaration order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Net;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.AccountSelfService;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.Logging;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Obrotro.WI.Configuration.PNAClient.Session;
using Obrotro.WI.Configuration.PNAClient.UI;
using Obrotro.WI.Configuration.Routing.Client;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.WI.Configuration.UI;

namespace Obrotro.WI.Configuration.Client
{
    public interface IApplicationDeploymentConfiguration
    {
        bool RemoteEnabled { get; set; }
        bool StreamingEnabled { get; set; }
        bool AllowCustomiseAppType { get; set; }
        /// <summary>
        /// ApplicationType.Undefined is value 0, so it is what an unset field holds.
        /// </summary>
        ApplicationType DefaultAppType { get; set; }
        /// <summary>
        /// Get-only: settings are changed on the returned object, which can't be replaced through
        /// this interface.
        /// </summary>
        IStreamingClientDeploymentConfiguration StreamingClientDeploymentConfiguration { get; }
        IRemoteClientDeploymentConfiguration RemoteClientDeploymentConfiguration { get; }
        IInstallCaptionConfiguration InstallCaptionConfig { get; }
    }

    public interface IApplicationDeploymentConfiguration46 : IApplicationDeploymentConfiguration
    {
        bool EnableWizardAutoMode { get; set; }
        /// <summary>
        /// Read-only beside the settable EnableWizardAutoMode; its value comes from the
        /// implementation.
        /// </summary>
        bool DefaultWizardAutoMode { get; }
    }

    public interface IClearTypeRemotingConfiguration
    {
        bool AllowFontSmoothing { get; set; }
    }

    /// <summary>
    /// Enabled and Default are independent booleans; the interface neither makes one imply the
    /// other nor limits how many clients are Default.
    /// </summary>
    public interface IClient
    {
        bool Enabled { get; set; }
        bool Default { get; set; }
    }

    public interface IClientConnectionConfiguration
    {
        bool VirtualCOMEnabled { get; set; }
        KeyboardPassthroughOption KeyPassthrough { get; set; }
        bool AllowCustomizeBandwidth { get; set; }
        bool AllowCustomizeAudio { get; set; }
        bool AllowCustomizePrinterMapping { get; set; }
        bool AllowCustomizeSpecialFolderRedirection { get; set; }
        bool SpecialFolderRedirection { get; set; }
        bool AllowCustomizeCOMPortMapping { get; set; }
        bool AllowCustomizeVirtualCOM { get; set; }
        bool AllowCustomizeWinColor { get; set; }
        bool AllowCustomizeWinSize { get; set; }
        /// <summary>
        /// Each AllowCustomize flag is a separate property from the setting it names; nothing in
        /// the interface ties AllowCustomizeKeyPassthrough to KeyPassthrough, for example.
        /// </summary>
        bool AllowCustomizeKeyPassthrough { get; set; }
    }

    public interface IClientConnectionConfiguration45 : IClientConnectionConfiguration
    {
        bool OverlayAutologonCredsWithTicket { get; set; }
        bool OverrideIcaClientname { get; set; }
        bool RequireLaunchReference { get; set; }
    }

    public interface IICAWebClient : IClient
    {
        String Filename { get; set; }
        String ClassId { get; set; }
    }

    public interface IInstallCaptionConfiguration
    {
        bool ShowDefaultClientCaptionOnly { get; set; }
        String ShowInstallCaption { get; set; }
        String ClientInstallOverrideText { get; set; }
        /// <summary>
        /// Captions are kept per ClientPlatform, and Add and Remove take the same platform key; the
        /// result is a non-generic IEnumerable, so each item needs a cast.
        /// </summary>
        IEnumerable GetInstallCaptions(ClientPlatform p);
        void AddInstallCaption(ClientPlatform p, IInstallCaption ic);
        void RemoveInstallCaption(ClientPlatform p, IInstallCaption ic);
    }

    public interface IJavaClient : IClient
    {
        bool AllowCustomizeJavaPackages { get; set; }
        String RootCertificate { get; set; }
        bool AudioPackageEnabled { get; set; }
        bool ClientDriveMappingPackageEnabled { get; set; }
        bool ClipboardPackageEnabled { get; set; }
        bool ConfigUIPackageEnabled { get; set; }
        bool PrinterMappingPackageEnabled { get; set; }
        bool SecureICAPackageEnabled { get; set; }
        bool SSLPackageEnabled { get; set; }
        bool ZeroLatenceyPackageEnabled { get; set; }
    }

    public interface ILocalICAClient : IClient
    {
        string Version { get; set; }
        bool AutoDeployWebClient { get; set; }
        /// <summary>
        /// DefaultVersion is read-only beside the settable Version, so the default comes from the
        /// implementation.
        /// </summary>
        string DefaultVersion { get; }
    }

    public interface ILocalICAClient46 : ILocalICAClient
    {
        /// <summary>
        /// Added alongside the inherited Version rather than replacing it; an ILocalICAClient46
        /// carries both.
        /// </summary>
        string ClientVersion { get; set; }
        string DefaultClientVersion { get; }
    }

    public interface IRADEClient : IClient
    {
        String HeartbeatURL { get; set; }
        String ClassId { get; set; }
    }

    public interface IRADEClient46 : IRADEClient
    {
        string Version { get; set; }
    }

    public interface IRDPWebClient : IClient
    {
        String Filename { get; set; }
        String Version { get; set; }
        String ClassId { get; set; }
        String DefaultVersion { get; }
    }

    /// <summary>
    /// Streaming and STREAMED_ONLY are distinct values (1 and 4), as are Remote and REMOTE_ONLY (2
    /// and 3), not aliases, so comparing with one never matches the other.
    /// </summary>
    public enum ApplicationType
    {
        Undefined,
        Streaming,
        Remote,
        REMOTE_ONLY,
        STREAMED_ONLY
    }

    /// <summary>
    /// Win32 is 0 and the default; HpUxUnix (7) and HpUx (11) are separate values, and adding a
    /// member anywhere but the end shifts every number after it.
    /// </summary>
    public enum ClientPlatform
    {
        Win32,
        Win16,
        SolarisUnix,
        Linux,
        Tru64,
        ScoUnix,
        IbmAix,
        HpUxUnix,
        SgiUnix,
        Mac,
        Other,
        HpUx
    }

    /// <summary>
    /// FullScreenOnly (2) and Fullscreen (4) are separate values; Local, 0, is the default.
    /// </summary>
    public enum KeyboardPassthroughOption
    {
        Local,
        Remote,
        FullScreenOnly,
        INCLUDE_DESKTOPVIEWER,
        Fullscreen
    }
}
