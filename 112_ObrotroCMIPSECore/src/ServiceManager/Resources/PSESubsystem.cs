namespace Obrotro.CMI.PSE.Core.ServiceManager.Resources
{
    /// <summary>
    /// This enumerates the executables as subsystems for the use of logger
    /// This must be kept updated as the list of resources ourselves to know which subsystem is using the api
    /// //@add executable/subsystem here
    /// </summary>
    public enum PSESubsystem
    {
        /// <summary>
        /// This should never be used.  Leaving this in, to allow for the default enumeration value as not being
        /// one of the valid subsystems... Even if it exists within the resource bundles
        /// </summary>
        Unknown,
        /// <summary>
        /// This is for the <see cref="PSEAbout"/> executable
        /// </summary>
        About,
        /// <summary>
        /// This is for the <see cref="PSEDiscoveryV1"/> executable
        /// </summary>
        Discovery,
        /// <summary>
        /// This is for the <see cref="PSERDPShadow"/> executable
        /// </summary>
        RDPShadow,
        /// <summary>
        /// This is for the <see cref="PSEAdvancedSearch"/> executable
        /// </summary>
        AdvancedSearch,
        /// <summary>
        /// This is for the <see cref="PSEApp"/> executable
        /// </summary>
        App,
        /// <summary>
        /// This is for the <see cref="PSEFarm"/> executable
        /// </summary>
        Farm,
        /// <summary>
        /// This is for the <see cref="PSEModule"/> executable
        /// </summary>
        Module,
        /// <summary>
        /// This is for the <see cref="PSEProcess"/> executable
        /// </summary>
        Process,
        /// <summary>
        /// This is for the <see cref="PSEProduct"/> executable
        /// </summary>
        Product,
        /// <summary>
        /// This is for the <see cref="PSEServer"/> executable
        /// </summary>
        Server,
        /// <summary>
        /// This is for the <see cref="PSESession"/> executable
        /// </summary>
        Session,
        /// <summary>
        /// This is for the <see cref="PSEUser"/> executable
        /// </summary>
        User,
        /// <summary>
        /// This is for the <see cref="PSEZone"/> executable
        /// </summary>
        Zone,
        /// <summary>
        /// This is for the <see cref="PSEFileBrowser"/> executable
        /// </summary>
        FileBrowser,
        /// <summary>
        /// This is for the <see cref="PSEIMAObjectPicker"/> executable
        /// </summary>
        IMAObjectPicker,
        /// <summary>
        /// This is the Admin used for large deployment objects like <see cref="PSEStore"></see>
        /// </summary>
        Admin,
        /// <summary>
        /// This is the subsystem for the Load Management
        /// </summary>
        LM,
        /// <summary>
        /// This is the subsystem for folder administration
        /// </summary>
        Folder,
        /// <summary>
        /// This is for the <see cref="PSEHMR"/> executable
        /// </summary>
        Hmr,
        // The subsystems that the other pieces of the extension name. Each keeps its own
        // value, since the string tokens are built from the value's position.
        ADMIN,
        ADMINISTRATOR,
        ADMIN_PSE,
        APPS,
        Administrator,
        AdminsFolder,
        AppClipboard,
        AppEditor,
        AppFolder,
        AppStr,
        Application,
        Applications,
        ApplicationsCmoDisplayName,
        Audit_Logging,
        CMIConsole,
        CMI_PSE_SERVER,
        CMOFARM,
        CMO_APP,
        CMO_SERVER,
        COMMONPROPS,
        COMMONUI,
        CONN,
        CPS,
        Cmc,
        Cmi,
        Cmo,
        CmoCommon,
        CmoFarm,
        Common,
        CommonUI,
        CommonUserInterface,
        Core,
        Editor,
        FARMPROPERTIES,
        FOLDER,
        FarmMgmt,
        General,
        HMRUI,
        HRESOURCES,
        IconManager,
        Isolation,
        LIS,
        LMS,
        Load,
        Main,
        Misc,
        OtherTasks,
        PSE,
        PSECommonUI,
        PSEInternal,
        PSE_NAME,
        PropertyControl,
        PropertyControlCustomTypes,
        Pse,
        PseCaltanorRes,
        PublishedApplication,
        PublishedApps,
        Resources,
        Roles,
        RootCmoView,
        SESSIONSUBSYSTEM,
        Servers,
        String,
        TaskMgr,
        UI,
        UTIL,
        APPALERTS,
        Text,
        CMOADMIN,
        CMI,
        ALL,
        Processes
    }
}
