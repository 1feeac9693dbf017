using Obrotro.CMI.WIExt.Cmo.GeneralTasks;
using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Cmo.AppAccess;

namespace Obrotro.CMI.WIExt.Cmo.Site
{
    /// <summary>
    /// NotApplicable is first, so it is the default (0) value.
    /// </summary>
    public enum AccessMode
    {
        NotApplicable,
        AGE,
        Direct,
        ADFS,
        // The names the 4.1 authentication point check gives the same two modes.
        AccessGateway = AGE,
        Standard = Direct
    }

    /// <summary>
    /// The website common task priorities. Win 32 CUI task ids:
    /// 2100
    /// 2120
    /// 2125
    /// 2130
    /// 2135
    /// 2140
    /// 2145
    /// 2155
    /// 2165
    /// 2240
    /// 2245
    /// 2265
    /// 2285
    /// </summary>
    public enum CommonTaskPriority
    {
        /// <summary>
        /// These are explicit numbers, not positions. 2135, 2235 and 2290 aren't in the id list
        /// above.
        /// </summary>
        ClientConnection = 2105, // Client Connection
        ClientProxy = 2125, // Client Proxy
        AppDeployLauncher = 2135, // Application Deployment Launcher
        ClientDeployment = 2140, // Client Deployment
        AppType = 2145, // Application Type
        SecureAccessDisplayAllSettings = 2165, // SecureAccess Display All Settings
        SecureAccessEditProperties = 2235, // Secure Access Edit Properties
        CustomizeAppearance = 2245, // Customize Appearance
        Authentication = 2265, // Authentication
        Farms = 2285, // Farm
        SpecifyInitialConfiguration = 2290 // Specify Initial Configuration
    }

    /// <summary>
    /// The website other task priorities.
    /// Win32 CUI task ids
    /// 5005
    /// 5025
    /// 5035
    /// 5045
    /// 5055
    /// 5065
    /// 5085
    /// 5105
    /// 5125
    /// 5145
    /// 5155
    /// 5165
    /// 5205
    /// 5225
    /// 5245
    /// 5255
    /// </summary>
    public enum OtherTaskPriority
    {
        /// <summary>
        /// 5205 here equals values in the group and application access enums. Each enum is its own
        /// type.
        /// </summary>
        ApplyChangesURL = 5005,
        DeleteRemoteSiteConfig = 5025,
        UpgradeConfig = 5035, // Upgrade Site Configuration
        Export = 5045, // Export
        Import = 5065, // Import configuration
        LocalSiteUninstall = 5085, // Site uninstall
        LocalSiteRepair = 5105, // Repair
        LocalSiteIISHosting = 5125, // Repair IIS Hosting
        LocalSiteConfigSource = 5145, // Set Configuration Store Source
        LoadBalanceCreateGroup = 5165, // Create Load Balance Group
        LoadBalanceAddSiteToGroup = 5205, // Add Site to Load Balance Group
        DiagnosticLogging = 5225, // Diagnostic Logging
        /// <summary>
        /// 5235 lies between DiagnosticLogging and WorkspaceControl and isn't in the id list above.
        /// </summary>
        AGEURL = 5235, // Access Gateway Enhanced URL
        WorkspaceControl = 5245, // Workspace Control Change Settings
        PNACreateClientConfig = 5255 // Create Remote PNA Configuration
    }

    /// <summary>
    /// The website view task priorities. Win 32 CUI task ids:
    /// 5285
    /// 5295
    /// </summary>
    public enum ViewTaskPriority
    {
        ApplicationDeploy = 5285, // Application Deployment File Configuration
        /// <summary>
        /// Matches the second view id, 5295.
        /// </summary>
        SecureAccess = 5295
    }
}
