// Stands in for the interfaces and classes of the farm's COM automation library (MetaFrameCOM). Each
// interface family carries its members on its first version; the later versions the callers name derive
// from it, and one plain class (named as the library names its classes) implements them all, so that
// "new MetaFrameFarm()" and class-id creation work in this process. Plain properties keep their value in
// the object's data (MFObject); the members that reach the farm are written in Farm.cs.
using System;
using System.Collections;

namespace MetaFrameCOM
{
    public interface IMetaFrameFarm
    {
        void Initialize(MetaFrameObjectType type);
        string FarmName { get; set; }
        IMetaFrameServers Servers { get; }
        IMetaFrameServers VLoopbackServers { get; }
        IMetaFrameApplications Applications { get; }
        IMetaFrameZones Zones { get; }
        IMetaFrameAdministrators Admins { get; }
        IMetaFrameAcctAuths AccountAuthorities { get; }
        IMetaFrameLoadEvaluators LoadEvaluators { get; }
        IMetaFrameMyAccounts MyAccounts { get; }
        IMetaFrameVIPRanges VIPRanges { get; }
        object ServerResMgmt { get; }
        object LicenseServer { get; }
        object WinFarmObject { get; }
        IMetaFrameWinFarm3 WinFarmObject3 { get; }
        IMetaFrameWinFarm6 WinFarmObject6 { get; }
        IMetaFrameAdministrator4 AddAdmin4();
        object AddAppEx(MetaFrameObjectType type, object protocols);
        object GetAdmin(object id);
        IMetaFrameFolder GetRootFolder(MetaFrameObjectType type);
        IMetaFrameServer6 GetServer6(MetaFrameObjectType type, string serverName);
        object GetApplication(MetaFrameObjectType type, string distinguishedName);
        IMetaFrameFileTypes2 get_FileTypes2(string executable);
        void UpdateFileTypesInfo(object fileTypes);
    }
    /// <summary>
    /// Reflection on one of these later versions alone finds none of the farm's members, because
    /// Type.GetProperty on an interface type does not search the interfaces it derives from. This
    /// differs from the library's imported interfaces, which list every inherited member again on
    /// each version. IMetaFrameFolders2 and IMetaFrameFileTypes2 redeclare Count and the indexer
    /// for this reason.
    /// </summary>
    public interface IMetaFrameFarm2 : IMetaFrameFarm { }
    public interface IMetaFrameFarm3 : IMetaFrameFarm2 { }
    public interface IMetaFrameFarm4 : IMetaFrameFarm3 { }
    public interface IMetaFrameFarm6 : IMetaFrameFarm4 { }
    public interface IMetaFrameFarm7 : IMetaFrameFarm6 { }
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("d3cb1c24-5c77-5b81-8ae8-560535541272"), System.Runtime.InteropServices.CoClass(typeof(MetaFrameFarmClass))]
    public interface MetaFrameFarm : IMetaFrameFarm7 { }
    public partial class MetaFrameFarmClass : MFObject, IMetaFrameFarm7, MetaFrameFarm
    {
        public string FarmName { get { return Get<string>(); } set { Set(value); } }
    }
    public interface IMetaFrameWinFarm
    {
        MetaFrameAdminPermissionType CurrentUserAccessType { get; set; }
        object CurrentUserPrivileges { get; set; }
        int IsObrotroAdministrator { get; set; }
        IMetaFrameSpeedScreen SpeedScreen { get; }
        IMetaFramePolicies get_Policies(MetaFrameObjectType type);
    }
    public interface IMetaFrameWinFarm3 : IMetaFrameWinFarm { }
    public interface IMetaFrameWinFarm5 : IMetaFrameWinFarm3 { }
    public interface IMetaFrameWinFarm6 : IMetaFrameWinFarm5 { }
    public partial class MetaFrameWinFarmClass : MFObject, IMetaFrameWinFarm6
    {
    }
    public interface IMetaFrameServer
    {
        void Initialize(MetaFrameObjectType type, string serverName);
        void LoadData(int level);
        string ServerName { get; set; }
        string FarmName { get; set; }
        string ZoneName { get; set; }
        string ParentFolderDN { get; set; }
        MetaFrameObjectType ServerType { get; set; }
        IMetaFrameID ServerID { get; }
        object WinServerObject { get; }
        IMetaFrameWinServer4 WinServerObject4 { get; }
        IMetaFrameWinServer5 WinServerObject5 { get; }
        IMetaFrameWinServer6 WinServerObject6 { get; }
        object ServerResMgmt { get; }
        object AttachedLE { get; }
        IMetaFrameApplications Applications { get; }
        IMetaFrameProcesses Processes { get; }
        IMetaFrameSessions Sessions { get; }
        IMetaFrameVIPRanges VIPRanges { get; }
        byte[] get_FileIconData(string path);
    }
    public interface IMetaFrameServer5 : IMetaFrameServer { }
    public interface IMetaFrameServer6 : IMetaFrameServer5 { }
    public partial class MetaFrameServerClass : MFObject, IMetaFrameServer6
    {
        public string ServerName { get { return Get<string>(); } set { Set(value); } }
        public string FarmName { get { return Get<string>(); } set { Set(value); } }
        public string ZoneName { get { return Get<string>(); } set { Set(value); } }
        public string ParentFolderDN { get { return Get<string>(); } set { Set(value); } }
        public MetaFrameObjectType ServerType { get { return Get<MetaFrameObjectType>(); } set { Set(value); } }
    }
    public interface IMetaFrameWinServer
    {
        string MFWinName { get; set; }
        int MFWinVerMajor { get; set; }
        int MFWinVerMinor { get; set; }
        int MFWinBuild { get; set; }
        int WinNTVerMajor { get; set; }
        int WinNTVerMinor { get; set; }
        MetaFrameCPUType CPUType { get; set; }
        int RdpPortNumber { get; set; }
        object[] Hotfixes { get; set; }
        IMetaFrameProducts MetaFrameProducts { get; }
        void UpdateFileTypesInfo();
    }
    public interface IMetaFrameWinServer2 : IMetaFrameWinServer { }
    public interface IMetaFrameWinServer4 : IMetaFrameWinServer2 { }
    public interface IMetaFrameWinServer5 : IMetaFrameWinServer4 { }
    public interface IMetaFrameWinServer6 : IMetaFrameWinServer5 { }
    public partial class MetaFrameWinServerClass : MFObject, IMetaFrameWinServer6
    {
        public string MFWinName { get { return Get<string>(); } set { Set(value); } }
        public int MFWinVerMajor { get { return Get<int>(); } set { Set(value); } }
        public int MFWinVerMinor { get { return Get<int>(); } set { Set(value); } }
        public int MFWinBuild { get { return Get<int>(); } set { Set(value); } }
        public int WinNTVerMajor { get { return Get<int>(); } set { Set(value); } }
        public int WinNTVerMinor { get { return Get<int>(); } set { Set(value); } }
        public MetaFrameCPUType CPUType { get { return Get<MetaFrameCPUType>(); } set { Set(value); } }
        public int RdpPortNumber { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The server's hotfix records; null while the server has none.</summary>
        public object[] Hotfixes { get { object v; return Data.TryGetValue("Hotfixes", out v) ? (object[])v : null; } set { Set(value); } }
    }
    public interface IMetaFrameApplication
    {
        void Initialize2(string distinguishedName);
        void InitByBrowserName(string browserName);
        void InitByAppID(MetaFrameID id);
        void LoadData(int level);
        void SaveData2();
        void SaveData2(int flags);
        void SaveAs(string name, int flags);
        void Delete();
        string AppName { get; set; }
        string BrowserName { get; set; }
        string BrowserName2 { get; set; }
        string Description { get; set; }
        string ParentFolderDN { get; set; }
        string DistinguishedName { get; set; }
        MetaFrameObjectType AppType { get; set; }
        int EnableApp { get; set; }
        int AllowAnonymousConnections { get; set; }
        string PNFolder { get; set; }
        string StartMenuFolder { get; set; }
        MFBoolValueType AIEIsolated { get; set; }
        MFBoolValueType HideDisabledApp { get; set; }
        MFBoolValueType AddToClientStartMenu { get; set; }
        MFBoolValueType AddShortcutToClientDesktop { get; set; }
        MFBoolValueType PlaceUnderProgramsFolder { get; set; }
        MFAccessControlFlag AccessConditionFlag { get; set; }
        object[] AccessSessionConditions { get; set; }
        object[] FileTypes2 { get; set; }
        byte[] IcoFileData { get; set; }
        IMetaFrameID AppID { get; }
        IMetaFrameWinApp WinAppObject { get; }
        IMetaFrameWinApp2 WinAppObject2 { get; }
        IMetaFrameWinApp3 WinAppObject3 { get; }
        IMetaFrameWinApp6 WinAppObject6 { get; }
        IMetaFrameStreamedApp StreamedAppObject { get; }
        IMetaFrameContent ContentObject { get; }
        IMetaFrameContent4 ContentObject4 { get; }
        IMetaFrameUsers Users { get; }
        IMetaFrameGroups Groups { get; }
        IMetaFrameAppSrvBindings ServerBindings { get; }
        object IMJobs { get; }
        object[] get_Accounts(object filter);
        void AddAccounts(object accounts);
        void RemoveAccounts(object accounts);
        void AddServer(object binding);
        void AttachLEByID64(long evaluatorId, ref object servers);
        MFAccountConnectionType ConnectionType { get; set; }
        IMetaFrameIcon IconObject { get; set; }
        void AddServersByVariant(ref object servers);
        void RemoveServersByVariant(ref object servers);
    }
    public interface IMetaFrameApplication6 : IMetaFrameApplication { }
    public partial class MetaFrameApplicationClass : MFObject, IMetaFrameApplication6
    {
        public string AppName { get { return Get<string>(); } set { Set(value); } }
        public string BrowserName { get { return Get<string>(); } set { Set(value); } }
        public string BrowserName2 { get { return Get<string>(); } set { Set(value); } }
        public string Description { get { return Get<string>(); } set { Set(value); } }
        public string ParentFolderDN { get { return Get<string>(); } set { Set(value); } }
        public string DistinguishedName { get { return Get<string>(); } set { Set(value); } }
        public MetaFrameObjectType AppType { get { return Get<MetaFrameObjectType>(); } set { Set(value); } }
        public int EnableApp { get { return Get<int>(); } set { Set(value); } }
        public int AllowAnonymousConnections { get { return Get<int>(); } set { Set(value); } }
        public string PNFolder { get { return Get<string>(); } set { Set(value); } }
        public string StartMenuFolder { get { return Get<string>(); } set { Set(value); } }
        public MFBoolValueType AIEIsolated { get { return Get<MFBoolValueType>(); } set { Set(value); } }
        public MFBoolValueType HideDisabledApp { get { return Get<MFBoolValueType>(); } set { Set(value); } }
        public MFBoolValueType AddToClientStartMenu { get { return Get<MFBoolValueType>(); } set { Set(value); } }
        public MFBoolValueType AddShortcutToClientDesktop { get { return Get<MFBoolValueType>(); } set { Set(value); } }
        public MFBoolValueType PlaceUnderProgramsFolder { get { return Get<MFBoolValueType>(); } set { Set(value); } }
        public MFAccessControlFlag AccessConditionFlag { get { return Get<MFAccessControlFlag>(); } set { Set(value); } }
        public object[] AccessSessionConditions { get { return Get<object[]>(); } set { Set(value); } }
        public object[] FileTypes2 { get { return Get<object[]>(); } set { Set(value); } }
        public byte[] IcoFileData { get { return Get<byte[]>(); } set { Set(value); } }
    }
    public interface IMetaFrameWinApp
    {
        void LoadData();
        void ExportICAFile(string fileName, int windowHeight, int windowWidth, int windowScale, int colorDepth,
            MFWinEncryptionLevel encryption, MFWinSoundType sound, int absoluteSize, int seamless, int useXmlService,
            string xmlServerName, int xmlServerPort);
        string DefaultInitProg { get; set; }
        string DefaultWorkDir { get; set; }
        int InstanceLimit { get; set; }
        int AllowMultiInstancePerUser { get; set; }
        MFWinAppCPUPriorityLevel CPUPriority { get; set; }
        MFWinSoundType DefaultSoundType { get; set; }
        MFWinWindowColor DefaultWindowColor { get; set; }
        MFWinWindowType DefaultWindowType { get; set; }
        int DefaultWindowWidth { get; set; }
        int DefaultWindowHeight { get; set; }
        int DefaultWindowScale { get; set; }
        int EnableSSLConnections { get; set; }
        int WaitOnPrinterCreation { get; set; }
        MFWinAppMFAttribute MFAttributes { get; set; }
        MFWinAppPNAttribute PNAttributes { get; set; }
        MFWinAppDesktopIntegrate DesktopIntegrate { get; set; }
        MFWinEncryptionLevel DefaultEncryption { get; set; }
        MFWinAppProgDescriptionFlags PublishingFlags { get; set; }
        object IMAppID { get; set; }
    }
    public interface IMetaFrameWinApp2 : IMetaFrameWinApp { }
    public interface IMetaFrameWinApp3 : IMetaFrameWinApp2 { }
    public interface IMetaFrameWinApp6 : IMetaFrameWinApp3 { }
    public partial class MetaFrameWinAppClass : MFObject, IMetaFrameWinApp6
    {
        public string DefaultInitProg { get { return Get<string>(); } set { Set(value); } }
        public string DefaultWorkDir { get { return Get<string>(); } set { Set(value); } }
        public int InstanceLimit { get { return Get<int>(); } set { Set(value); } }
        public int AllowMultiInstancePerUser { get { return Get<int>(); } set { Set(value); } }
        public MFWinAppCPUPriorityLevel CPUPriority { get { return Get<MFWinAppCPUPriorityLevel>(); } set { Set(value); } }
        public MFWinSoundType DefaultSoundType { get { return Get<MFWinSoundType>(); } set { Set(value); } }
        public MFWinWindowColor DefaultWindowColor { get { return Get<MFWinWindowColor>(); } set { Set(value); } }
        public MFWinWindowType DefaultWindowType { get { return Get<MFWinWindowType>(); } set { Set(value); } }
        public int DefaultWindowWidth { get { return Get<int>(); } set { Set(value); } }
        public int DefaultWindowHeight { get { return Get<int>(); } set { Set(value); } }
        public int DefaultWindowScale { get { return Get<int>(); } set { Set(value); } }
        public int EnableSSLConnections { get { return Get<int>(); } set { Set(value); } }
        public int WaitOnPrinterCreation { get { return Get<int>(); } set { Set(value); } }
        public MFWinAppMFAttribute MFAttributes { get { return Get<MFWinAppMFAttribute>(); } set { Set(value); } }
        public MFWinAppPNAttribute PNAttributes { get { return Get<MFWinAppPNAttribute>(); } set { Set(value); } }
        public MFWinAppDesktopIntegrate DesktopIntegrate { get { return Get<MFWinAppDesktopIntegrate>(); } set { Set(value); } }
        public MFWinEncryptionLevel DefaultEncryption { get { return Get<MFWinEncryptionLevel>(); } set { Set(value); } }
        public MFWinAppProgDescriptionFlags PublishingFlags { get { return Get<MFWinAppProgDescriptionFlags>(); } set { Set(value); } }
        public object IMAppID { get { return Get<object>(); } set { Set(value); } }
    }
    public interface IMetaFrameStreamedApp
    {
        MFStreamedAppCachingOption CachingOption { get; set; }
        string DefaultPackageLocation { get; set; }
        string PackageProgramName { get; set; }
        string PackageProgramArguments { get; set; }
        MFBoolValueType DowngradeUserPrivileges { get; set; }
        MFBoolValueType IsOffline { get; set; }
        IMetaFrameAppPackages AlternatePackages { get; set; }
    }
    public partial class MetaFrameStreamedAppClass : MFObject, IMetaFrameStreamedApp
    {
        public MFStreamedAppCachingOption CachingOption { get { return Get<MFStreamedAppCachingOption>(); } set { Set(value); } }
        public string DefaultPackageLocation { get { return Get<string>(); } set { Set(value); } }
        public string PackageProgramName { get { return Get<string>(); } set { Set(value); } }
        public string PackageProgramArguments { get { return Get<string>(); } set { Set(value); } }
        public MFBoolValueType DowngradeUserPrivileges { get { return Get<MFBoolValueType>(); } set { Set(value); } }
        public MFBoolValueType IsOffline { get { return Get<MFBoolValueType>(); } set { Set(value); } }
    }
    public interface IMetaFrameContent
    {
        void LoadData();
        IMetaFrameIcon IconObject { get; set; }
        string ContentAddress { get; set; }
        int AllowAnonymousConnections { get; set; }
    }
    public interface IMetaFrameContent4 : IMetaFrameContent { }
    public partial class MetaFrameContentClass : MFObject, IMetaFrameContent4
    {
        public string ContentAddress { get { return Get<string>(); } set { Set(value); } }
        public int AllowAnonymousConnections { get { return Get<int>(); } set { Set(value); } }
    }
    public interface IMetaFrameAppSrvBinding
    {
        void InitializeByID64(long serverId, long appId);
        string ServerName { get; set; }
        string InitialCommandLine { get; set; }
        string WorkingDirectory { get; set; }
        long ServerID64 { get; set; }
        long AppID64 { get; set; }
        object ServerID { get; }
        IMetaFrameLoadEvaluator AttachedLE { get; }
    }
    public interface IMetaFrameAppSrvBinding2 : IMetaFrameAppSrvBinding { }
    public partial class MetaFrameAppSrvBindingClass : MFObject, IMetaFrameAppSrvBinding2
    {
        public string ServerName { get { return Get<string>(); } set { Set(value); } }
        public string InitialCommandLine { get { return Get<string>(); } set { Set(value); } }
        public string WorkingDirectory { get { return Get<string>(); } set { Set(value); } }
        public long ServerID64 { get { return Get<long>(); } set { Set(value); } }
        public long AppID64 { get { return Get<long>(); } set { Set(value); } }
    }
    public interface IMetaFrameAppPackage
    {
        string StartIP { get; set; }
        string EndIP { get; set; }
        string PackageLocation { get; set; }
    }
    public partial class MetaFrameAppPackageClass : MFObject, IMetaFrameAppPackage
    {
        public string StartIP { get { return Get<string>(); } set { Set(value); } }
        public string EndIP { get { return Get<string>(); } set { Set(value); } }
        public string PackageLocation { get { return Get<string>(); } set { Set(value); } }
    }
    public interface IMetaFrameAIEApp
    {
        string AppName { get; set; }
        string ExePath { get; set; }
        string ExeArgs { get; set; }
        string WorkDir { get; set; }
        object AppID { get; set; }
        IMetaFrameIcon IconObject { get; set; }
    }
    public partial class MetaFrameAIEAppClass : MFObject, IMetaFrameAIEApp
    {
        public string AppName { get { return Get<string>(); } set { Set(value); } }
        public string ExePath { get { return Get<string>(); } set { Set(value); } }
        public string ExeArgs { get { return Get<string>(); } set { Set(value); } }
        public string WorkDir { get { return Get<string>(); } set { Set(value); } }
        public object AppID { get { return Get<object>(); } set { Set(value); } }
    }
    public interface IMetaFrameAIE
    {
        void SaveData();
        string AIEName { get; set; }
        string ParentFolderDN { get; set; }
        object AIEID { get; }
        object Applications { get; }
    }
    public interface IMetaFrameAIE2 : IMetaFrameAIE { }
    public partial class MetaFrameAIEClass : MFObject, IMetaFrameAIE2
    {
    }
    public interface IMetaFrameFolder
    {
        void Initialize(MetaFrameObjectType type, string distinguishedName);
        void InitByFolderID(MetaFrameID id);
        void CreateSubFolder(string name);
        void Delete();
        string FolderName { get; set; }
        string FolderDN { get; set; }
        MetaFrameObjectType FolderType { get; set; }
        IMetaFrameFolders SubFolders { get; }
        object IsolationEnvironments { get; }
        IMetaFrameAppFolder AppFolder { get; }
        IMetaFrameSrvFolder SrvFolder { get; }
        IMetaFrameAccountFolder5 AccountFolder5 { get; }
        IMetaFrameAdministrators Admins { get; }
        IMetaFramePrivileges4 Privileges { get; }
        IMetaFramePrivileges4 get_Privs4ByObject(object admin);
        void AddAdminByID64(long adminId, object privileges);
    }
    public interface IMetaFrameFolder4 : IMetaFrameFolder { }
    public interface IMetaFrameFolder6 : IMetaFrameFolder4 { }
    public partial class MetaFrameFolderClass : MFObject, IMetaFrameFolder6
    {
        public string FolderName { get { return Get<string>(); } set { Set(value); } }
        public string FolderDN { get { return Get<string>(); } set { Set(value); } }
        public MetaFrameObjectType FolderType { get { return Get<MetaFrameObjectType>(); } set { Set(value); } }
    }
    public interface IMetaFrameAppFolder
    {
        IMetaFrameApplications Applications { get; }
    }
    public partial class MetaFrameAppFolderClass : MFObject, IMetaFrameAppFolder
    {
    }
    public interface IMetaFrameSrvFolder
    {
        IMetaFrameServers Servers { get; }
        IMetaFrameMyServers2 MyServers { get; }
        IMetaFrameSessions Sessions { get; }
    }
    public interface IMetaFrameSrvFolder3 : IMetaFrameSrvFolder { }
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("09925481-e391-5c6b-930d-e0bf4ff50deb"), System.Runtime.InteropServices.CoClass(typeof(MetaFrameSrvFolderClass))]
    public interface MetaFrameSrvFolder : IMetaFrameSrvFolder3 { }
    public partial class MetaFrameSrvFolderClass : MFObject, IMetaFrameSrvFolder3, MetaFrameSrvFolder
    {
    }
    public interface IMetaFrameAccountFolder
    {
        string FolderDN { get; set; }
    }
    public interface IMetaFrameAccountFolder5 : IMetaFrameAccountFolder { }
    public partial class MetaFrameAccountFolderClass : MFObject, IMetaFrameAccountFolder5
    {
        public string FolderDN { get { return Get<string>(); } set { Set(value); } }
    }
    public interface IMetaFrameSession
    {
        void Initialize(MetaFrameObjectType type, string serverName, string sessionName, int sessionId);
        string ServerName { get; set; }
        string SessionName { get; set; }
        int SessionID { get; set; }
        string UserName { get; set; }
        string AAName { get; set; }
        string AppName { get; set; }
        string ClientName { get; set; }
        string ClientAddress { get; set; }
        MetaFrameSessionProtocolType ProtocolType { get; set; }
        object[] ClientModules { get; set; }
        object[] LogonTime { get; }
        IMetaFrameProcesses Processes { get; }
    }
    public interface IMetaFrameSession4 : IMetaFrameSession { }
    public interface IMetaFrameSession6 : IMetaFrameSession4 { }
    public partial class MetaFrameSessionClass : MFObject, IMetaFrameSession6
    {
        public string ServerName { get { return Get<string>(); } set { Set(value); } }
        public string SessionName { get { return Get<string>(); } set { Set(value); } }
        public int SessionID { get { return Get<int>(); } set { Set(value); } }
        public string UserName { get { return Get<string>(); } set { Set(value); } }
        public string AAName { get { return Get<string>(); } set { Set(value); } }
        public string AppName { get { return Get<string>(); } set { Set(value); } }
        public string ClientName { get { return Get<string>(); } set { Set(value); } }
        public string ClientAddress { get { return Get<string>(); } set { Set(value); } }
        public MetaFrameSessionProtocolType ProtocolType { get { return Get<MetaFrameSessionProtocolType>(); } set { Set(value); } }
        public object[] ClientModules { get { return Get<object[]>(); } set { Set(value); } }
    }
    public interface IMetaFrameProcess
    {
        void Initialize(MetaFrameObjectType type, string serverName, int processId, int extendedInfo);
        void Terminate();
        string ServerName { get; set; }
        string ProcessName { get; set; }
        int ProcessID { get; set; }
        int SessionID { get; set; }
        string UserName { get; set; }
        MetaFrameProcessState ProcessState { get; set; }
        IMetaFrameWinProcess3 WinProcessObject3 { get; }
    }
    public interface IMetaFrameProcess3 : IMetaFrameProcess { }
    public partial class MetaFrameProcessClass : MFObject, IMetaFrameProcess3
    {
        public string ServerName { get { return Get<string>(); } set { Set(value); } }
        public string ProcessName { get { return Get<string>(); } set { Set(value); } }
        public int ProcessID { get { return Get<int>(); } set { Set(value); } }
        public int SessionID { get { return Get<int>(); } set { Set(value); } }
        public string UserName { get { return Get<string>(); } set { Set(value); } }
        public MetaFrameProcessState ProcessState { get { return Get<MetaFrameProcessState>(); } set { Set(value); } }
    }
    public interface IMetaFrameWinProcess
    {
        int BasePriority { get; set; }
        int CurrentPagedPoolQuota { get; set; }
        int CurrentVirtualSize { get; set; }
        int CurrentWorkingSetSize { get; set; }
        int PageFaultCount { get; set; }
        int PageFileUsage { get; set; }
        int PeakNonPagedPoolQuota { get; set; }
        int PeakPagedPoolQuota { get; set; }
        int PeakVirtualSize { get; set; }
        int PeakWorkingSetSize { get; set; }
        int PrivatePageCount { get; set; }
        IMetaFrameTime CreationTime { get; set; }
        IMetaFrameTime KernelTime { get; set; }
        IMetaFrameTime UserTime { get; set; }
    }
    public interface IMetaFrameWinProcess3 : IMetaFrameWinProcess { }
    public partial class MetaFrameWinProcessClass : MFObject, IMetaFrameWinProcess3
    {
        public int BasePriority { get { return Get<int>(); } set { Set(value); } }
        public int CurrentPagedPoolQuota { get { return Get<int>(); } set { Set(value); } }
        public int CurrentVirtualSize { get { return Get<int>(); } set { Set(value); } }
        public int CurrentWorkingSetSize { get { return Get<int>(); } set { Set(value); } }
        public int PageFaultCount { get { return Get<int>(); } set { Set(value); } }
        public int PageFileUsage { get { return Get<int>(); } set { Set(value); } }
        public int PeakNonPagedPoolQuota { get { return Get<int>(); } set { Set(value); } }
        public int PeakPagedPoolQuota { get { return Get<int>(); } set { Set(value); } }
        public int PeakVirtualSize { get { return Get<int>(); } set { Set(value); } }
        public int PeakWorkingSetSize { get { return Get<int>(); } set { Set(value); } }
        public int PrivatePageCount { get { return Get<int>(); } set { Set(value); } }
        public IMetaFrameTime CreationTime { get { return Get<IMetaFrameTime>(); } set { Set(value); } }
        public IMetaFrameTime KernelTime { get { return Get<IMetaFrameTime>(); } set { Set(value); } }
        public IMetaFrameTime UserTime { get { return Get<IMetaFrameTime>(); } set { Set(value); } }
    }
    public interface IMetaFrameClientModule
    {
        string FileName { get; set; }
        int FileSize { get; set; }
        string FileVersion { get; set; }
        IMetaFrameTime FileLastModifiedDate { get; set; }
    }
    public interface IMetaFrameClientModule2 : IMetaFrameClientModule { }
    public partial class MetaFrameClientModuleClass : MFObject, IMetaFrameClientModule2
    {
        public string FileName { get { return Get<string>(); } set { Set(value); } }
        public int FileSize { get { return Get<int>(); } set { Set(value); } }
        public string FileVersion { get { return Get<string>(); } set { Set(value); } }
        public IMetaFrameTime FileLastModifiedDate { get { return Get<IMetaFrameTime>(); } set { Set(value); } }
    }
    public interface IMetaFrameFileType
    {
        string Name2 { get; set; }
        string Description2 { get; set; }
        object Extensions2 { get; set; }
        object MimeTypes2 { get; set; }
        object Executables2 { get; set; }
        IMetaFrameApplications Applications { get; }
    }
    public interface IMetaFrameFileType3 : IMetaFrameFileType { }
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("45d726d0-ea5f-53cc-a400-4e7472183a92"), System.Runtime.InteropServices.CoClass(typeof(MetaFrameFileTypeClass))]
    public interface MetaFrameFileType : IMetaFrameFileType3 { }
    public partial class MetaFrameFileTypeClass : MFObject, IMetaFrameFileType3, MetaFrameFileType
    {
        public string Name2 { get { return Get<string>(); } set { Set(value); } }
        public string Description2 { get { return Get<string>(); } set { Set(value); } }
        public object Extensions2 { get { return Get<object>(); } set { Set(value); } }
        public object MimeTypes2 { get { return Get<object>(); } set { Set(value); } }
        public object Executables2 { get { return Get<object>(); } set { Set(value); } }
    }
    public interface IMetaFrameAdministrator
    {
        void Initialize(MFAccountAuthorityType aaType, string aaName, MetaFrameAccountType accountType, string accountName);
        void InitEx(ref object id);
        void SaveData();
        void Delete();
        MFAccountAuthorityType AAType { get; set; }
        string AAName { get; set; }
        MetaFrameAccountType AccountType { get; set; }
        string AccountName { get; set; }
        MetaFrameAdminPermissionType AdminType { get; set; }
        int Enable { get; set; }
        string EmailAddress { get; set; }
        string SMSNumber { get; set; }
        string SMSGateway { get; set; }
        string FriendlyName { get; set; }
        IMetaFramePrivileges4 Privileges { get; set; }
        IMetaFrameID AdminID { get; }
        IMetaFramePrivileges4 Privileges4 { get; }
        IMetaFrameFolders2 Folders { get; }
        IMetaFramePrivileges4 get_Privs4ByID64(long folderId);
        void set_PrivsByObject(object folder, IMetaFramePrivileges4 privileges);
    }
    public interface IMetaFrameAdministrator2 : IMetaFrameAdministrator { }
    public interface IMetaFrameAdministrator4 : IMetaFrameAdministrator2 { }
    public partial class MetaFrameAdministratorClass : MFObject, IMetaFrameAdministrator4
    {
        public MFAccountAuthorityType AAType { get { return Get<MFAccountAuthorityType>(); } set { Set(value); } }
        public string AAName { get { return Get<string>(); } set { Set(value); } }
        public MetaFrameAccountType AccountType { get { return Get<MetaFrameAccountType>(); } set { Set(value); } }
        public string AccountName { get { return Get<string>(); } set { Set(value); } }
        public MetaFrameAdminPermissionType AdminType { get { return Get<MetaFrameAdminPermissionType>(); } set { Set(value); } }
        public int Enable { get { return Get<int>(); } set { Set(value); } }
        public string EmailAddress { get { return Get<string>(); } set { Set(value); } }
        public string SMSNumber { get { return Get<string>(); } set { Set(value); } }
        public string SMSGateway { get { return Get<string>(); } set { Set(value); } }
        public string FriendlyName { get { return Get<string>(); } set { Set(value); } }
        public IMetaFramePrivileges4 Privileges { get { return Get<IMetaFramePrivileges4>(); } set { Set(value); } }
    }
    public interface IMetaFramePrivileges
    {
        void Add(MetaFrameAdminPrivilege privilege);
        int Count { get; }
        MetaFrameAdminPrivilege this[int index] { get; }
        IEnumerator GetEnumerator();
    }
    public interface IMetaFramePrivileges2 : IMetaFramePrivileges { }
    public interface IMetaFramePrivileges4 : IMetaFramePrivileges2 { }
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("fb1dc2b1-8835-5280-854c-2a4492647583"), System.Runtime.InteropServices.CoClass(typeof(MetaFramePrivilegesClass))]
    public interface MetaFramePrivileges : IMetaFramePrivileges4 { }
    public partial class MetaFramePrivilegesClass : MFObject, IMetaFramePrivileges4, MetaFramePrivileges
    {
    }
    public interface IMetaFrameMyAccount
    {
        MFAccountAuthorityType AAType { get; set; }
        string AAName { get; set; }
        MetaFrameAccountType AccountType { get; set; }
        string AccountName { get; set; }
        object Credential { get; set; }
        object UserID { get; set; }
        int Valid { get; set; }
        object get_GroupIDs(int deep);
    }
    public interface IMetaFrameMyAccount2 : IMetaFrameMyAccount { }
    public partial class MetaFrameMyAccountClass : MFObject, IMetaFrameMyAccount2
    {
        public MFAccountAuthorityType AAType { get { return Get<MFAccountAuthorityType>(); } set { Set(value); } }
        public string AAName { get { return Get<string>(); } set { Set(value); } }
        public MetaFrameAccountType AccountType { get { return Get<MetaFrameAccountType>(); } set { Set(value); } }
        public string AccountName { get { return Get<string>(); } set { Set(value); } }
        public object Credential { get { return Get<object>(); } set { Set(value); } }
        public object UserID { get { return Get<object>(); } set { Set(value); } }
        public int Valid { get { return Get<int>(); } set { Set(value); } }
    }
    public interface IMetaFrameCredential
    {
        void Initialize(string password, string userName, MetaFrameAccountType userType, string aaName, MFAccountAuthorityType aaType);
        MFAccountAuthorityType AAType { get; set; }
        string AAName { get; set; }
        MetaFrameAccountType UserType { get; set; }
        string UserName { get; set; }
        string Password { get; set; }
    }
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("8f510f29-a69f-5b59-8a77-341ebe009f50"), System.Runtime.InteropServices.CoClass(typeof(MetaFrameCredentialClass))]
    public interface MetaFrameCredential : IMetaFrameCredential { }
    public partial class MetaFrameCredentialClass : MFObject, IMetaFrameCredential, MetaFrameCredential
    {
        public MFAccountAuthorityType AAType { get { return Get<MFAccountAuthorityType>(); } set { Set(value); } }
        public string AAName { get { return Get<string>(); } set { Set(value); } }
        public MetaFrameAccountType UserType { get { return Get<MetaFrameAccountType>(); } set { Set(value); } }
        public string UserName { get { return Get<string>(); } set { Set(value); } }
        public string Password { get { return Get<string>(); } set { Set(value); } }
    }
    public interface IMetaFrameUser
    {
        void Initialize(MFAccountAuthorityType aaType, string aaName, MetaFrameAccountType accountType, string userName);
        void Initialize2(MFAccountAuthorityType aaType, string aaName, MetaFrameAccountType accountType, string userName, object credential);
        string UserName { get; set; }
        string AAName { get; set; }
        MFAccountAuthorityType AAType { get; set; }
        MetaFrameAccountType AccountType { get; set; }
        object Sessions { get; }
        IMetaFrameApplications Applications { get; }
    }
    public interface IMetaFrameUser3 : IMetaFrameUser { }
    public interface IMetaFrameUser6 : IMetaFrameUser3 { }
    public partial class MetaFrameUserClass : MFObject, IMetaFrameUser6
    {
        public string UserName { get { return Get<string>(); } set { Set(value); } }
        public string AAName { get { return Get<string>(); } set { Set(value); } }
        public MFAccountAuthorityType AAType { get { return Get<MFAccountAuthorityType>(); } set { Set(value); } }
        public MetaFrameAccountType AccountType { get { return Get<MetaFrameAccountType>(); } set { Set(value); } }
    }
    public interface IMetaFrameGroup
    {
        string GroupName { get; set; }
        string AAName { get; set; }
        IMetaFrameUsers Users { get; }
    }
    public interface IMetaFrameGroup2 : IMetaFrameGroup { }
    public interface IMetaFrameGroup6 : IMetaFrameGroup2 { }
    public partial class MetaFrameGroupClass : MFObject, IMetaFrameGroup6
    {
        public string GroupName { get { return Get<string>(); } set { Set(value); } }
        public string AAName { get { return Get<string>(); } set { Set(value); } }
    }
    public interface IMetaFrameAccountAuthority
    {
        void Initialize(MFAccountAuthorityType aaType, string aaName);
        MFAccountAuthorityType AAType { get; set; }
        string AAName { get; set; }
        object Credential { get; set; }
    }
    public interface IMetaFrameAccountAuthority3 : IMetaFrameAccountAuthority { }
    public partial class MetaFrameAccountAuthorityClass : MFObject, IMetaFrameAccountAuthority3
    {
        public MFAccountAuthorityType AAType { get { return Get<MFAccountAuthorityType>(); } set { Set(value); } }
        public string AAName { get { return Get<string>(); } set { Set(value); } }
        public object Credential { get { return Get<object>(); } set { Set(value); } }
    }
    public interface IMetaFrameLoadEvaluator
    {
        void LoadData(int level);
        void SaveData();
        void AttachToServerByVariant(int flags, ref object servers);
        long ID64 { get; set; }
        string LEName { get; set; }
        string Description { get; set; }
        IMetaFrameLMRules Rules { get; }
    }
    public partial class MetaFrameLoadEvaluatorClass : MFObject, IMetaFrameLoadEvaluator
    {
        public long ID64 { get { return Get<long>(); } set { Set(value); } }
        public string LEName { get { return Get<string>(); } set { Set(value); } }
        public string Description { get { return Get<string>(); } set { Set(value); } }
    }
    public interface IMetaFrameLMRule
    {
        MetaFrameLMRuleType RuleType { get; set; }
    }
    public interface IMetaFrameLMRule2 : IMetaFrameLMRule { }
    public partial class MetaFrameLMRuleClass : MFObject, IMetaFrameLMRule2
    {
        public MetaFrameLMRuleType RuleType { get { return Get<MetaFrameLMRuleType>(); } set { Set(value); } }
    }
    public interface IMetaFrameID
    {
        long ID64 { get; set; }
    }
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("187a71a6-c8b4-5258-a26a-da5c60a5a9ae"), System.Runtime.InteropServices.CoClass(typeof(MetaFrameIDClass))]
    public interface MetaFrameID : IMetaFrameID { }
    public partial class MetaFrameIDClass : MFObject, IMetaFrameID, MetaFrameID
    {
        public long ID64 { get { return Get<long>(); } set { Set(value); } }
    }
    public interface IMetaFrameIMConfig
    {
        void LoadData(int level);
        object Applications { get; }
        object Packages { get; }
        object PackageGroups { get; }
        object Jobs { get; }
    }
    public partial class MetaFrameIMConfigClass : MFObject, IMetaFrameIMConfig
    {
    }
    public interface IMetaFrameIMApp
    {
        void LoadData(int level);
        object AppID { get; set; }
        object DefaultPackage { get; set; }
        string ExePath { get; set; }
        string name { get; set; }
        object Packages { get; }
    }
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("ff122041-dd2d-5790-9438-478aaaa4d7c7"), System.Runtime.InteropServices.CoClass(typeof(MetaFrameIMAppClass))]
    public interface MetaFrameIMApp : IMetaFrameIMApp { }
    public partial class MetaFrameIMAppClass : MFObject, IMetaFrameIMApp, MetaFrameIMApp
    {
        public object AppID { get { return Get<object>(); } set { Set(value); } }
        public object DefaultPackage { get { return Get<object>(); } set { Set(value); } }
        public string ExePath { get { return Get<string>(); } set { Set(value); } }
        public string name { get { return Get<string>(); } set { Set(value); } }
    }
    public interface IMetaFrameIMPackage
    {
        void LoadData(int level);
        object PackageID { get; set; }
        string name { get; set; }
    }
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("12160336-5c22-54cd-8b42-889a66558ec9"), System.Runtime.InteropServices.CoClass(typeof(MetaFrameIMPackageClass))]
    public interface MetaFrameIMPackage : IMetaFrameIMPackage { }
    public partial class MetaFrameIMPackageClass : MFObject, IMetaFrameIMPackage, MetaFrameIMPackage
    {
        public object PackageID { get { return Get<object>(); } set { Set(value); } }
        public string name { get { return Get<string>(); } set { Set(value); } }
    }
    public interface IMetaFrameIMJob
    {
        void LoadData();
        void SaveData();
        string name { get; set; }
        int DelayReboot { get; set; }
        int ForceReboot { get; set; }
        int StartNow { get; set; }
        MetaFrameIMJobMode Mode { get; set; }
        object Package { get; set; }
        object Schedules { get; set; }
        long WinAppID { get; set; }
        object Servers { get; set; }
    }
    public partial class MetaFrameIMJobClass : MFObject, IMetaFrameIMJob
    {
        public string name { get { return Get<string>(); } set { Set(value); } }
        public int DelayReboot { get { return Get<int>(); } set { Set(value); } }
        public int ForceReboot { get { return Get<int>(); } set { Set(value); } }
        public int StartNow { get { return Get<int>(); } set { Set(value); } }
        public MetaFrameIMJobMode Mode { get { return Get<MetaFrameIMJobMode>(); } set { Set(value); } }
        public object Package { get { return Get<object>(); } set { Set(value); } }
        public object Schedules { get { return Get<object>(); } set { Set(value); } }
        public long WinAppID { get { return Get<long>(); } set { Set(value); } }
    }
    public interface IMetaFramePkgSrvBinding
    {
        object Server { get; set; }
        MetaFrameIMServerJobStatus JobStatus { get; set; }
    }
    public partial class MetaFramePkgSrvBindingClass : MFObject, IMetaFramePkgSrvBinding
    {
        public object Server { get { return Get<object>(); } set { Set(value); } }
        public MetaFrameIMServerJobStatus JobStatus { get { return Get<MetaFrameIMServerJobStatus>(); } set { Set(value); } }
    }
    public interface IMetaFrameZone
    {
        void Initialize(string zoneName);
        string ZoneName { get; set; }
        string DataCollector { get; set; }
        IMetaFrameServers Servers { get; }
        IMetaFrameServers OnlineServers { get; }
    }
    public interface IMetaFrameZone3 : IMetaFrameZone { }
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("4343cae8-b64f-5deb-8de7-9d8202012938"), System.Runtime.InteropServices.CoClass(typeof(MetaFrameZoneClass))]
    public interface MetaFrameZone : IMetaFrameZone3 { }
    public partial class MetaFrameZoneClass : MFObject, IMetaFrameZone3, MetaFrameZone
    {
        public string ZoneName { get { return Get<string>(); } set { Set(value); } }
        public string DataCollector { get { return Get<string>(); } set { Set(value); } }
    }
    public interface IMetaFrameVIPRange
    {
        void LoadData(int level);
        void SaveData();
        void Delete();
        string StartAddress { get; set; }
        string EndAddress { get; set; }
        string SubnetMask { get; set; }
        MetaFrameID VIPRangeID { get; set; }
        IMetaFrameServers Servers { get; }
        void AddServerByVariant(ref object server, uint addressCount);
        void RemoveServerByVariant(ref object server);
        uint get_AddressCount(ref object server);
        void set_AddressCount(ref object server, uint addressCount);
    }
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("f5b1799a-bf1a-5592-982d-863af21fee22"), System.Runtime.InteropServices.CoClass(typeof(MetaFrameVIPRangeClass))]
    public interface MetaFrameVIPRange : IMetaFrameVIPRange { }
    public partial class MetaFrameVIPRangeClass : MFObject, IMetaFrameVIPRange, MetaFrameVIPRange
    {
        public string StartAddress { get { return Get<string>(); } set { Set(value); } }
        public string EndAddress { get { return Get<string>(); } set { Set(value); } }
        public string SubnetMask { get { return Get<string>(); } set { Set(value); } }
        public MetaFrameID VIPRangeID { get { return Get<MetaFrameID>(); } set { Set(value); } }
    }
    public interface IMetaFrameLSConfig
    {
        string LSName { get; set; }
        int LSPort { get; set; }
    }
    public partial class MetaFrameLSConfigClass : MFObject, IMetaFrameLSConfig
    {
        public string LSName { get { return Get<string>(); } set { Set(value); } }
        public int LSPort { get { return Get<int>(); } set { Set(value); } }
    }
    public interface IMetaFrameSpeedScreen
    {
        void LoadData(int level);
    }
    public partial class MetaFrameSpeedScreenClass : MFObject, IMetaFrameSpeedScreen
    {
    }
    public interface IMetaFrameServerResMgmt
    {
        MetaFrameTriValue CpuMgmtEnable { get; set; }
        MetaFrameTriValue MemoryOptEnable { get; set; }
        IMetaFrameCredential MemoryOptUserContext { get; set; }
    }
    public interface IMetaFrameServerResMgmt2 : IMetaFrameServerResMgmt { }
    public partial class MetaFrameServerResMgmtClass : MFObject, IMetaFrameServerResMgmt2
    {
        public MetaFrameTriValue CpuMgmtEnable { get { return Get<MetaFrameTriValue>(); } set { Set(value); } }
        public MetaFrameTriValue MemoryOptEnable { get { return Get<MetaFrameTriValue>(); } set { Set(value); } }
        public IMetaFrameCredential MemoryOptUserContext { get { return Get<IMetaFrameCredential>(); } set { Set(value); } }
    }
    public interface IMetaFrameConfigLogging
    {
        void LoadData(int level);
        void ClearLog(object credential);
        object Account { get; set; }
        string LastErrorMessage { get; set; }
    }
    public partial class MetaFrameConfigLoggingClass : MFObject, IMetaFrameConfigLogging
    {
        public object Account { get { return Get<object>(); } set { Set(value); } }
        public string LastErrorMessage { get { return Get<string>(); } set { Set(value); } }
    }
    public interface IMetaFrameFile
    {
        void Initialize(MetaFrameObjectType type, string serverName, string path);
        void LoadData(int level);
        IMetaFrameFiles Files { get; }
        IMetaFrameIcons FileIcons { get; }
    }
    public partial class MetaFrameFileClass : MFObject, IMetaFrameFile
    {
    }
    public interface IMetaFrameIcon
    {
        byte[] IconStream { get; set; }
    }
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("bc833a67-ebc7-5b0e-89bb-3eadc2ce3e2d"), System.Runtime.InteropServices.CoClass(typeof(MetaFrameIconClass))]
    public interface MetaFrameIcon : IMetaFrameIcon { }
    public partial class MetaFrameIconClass : MFObject, IMetaFrameIcon, MetaFrameIcon
    {
        public byte[] IconStream { get { return Get<byte[]>(); } set { Set(value); } }
    }
    public interface IMetaFrameTime
    {
        void Initialize(int interval, int year, int month, int day, int hour, int minute, int second);
        int Year { get; set; }
        int Month { get; set; }
        int Day { get; set; }
        int Hour { get; set; }
        int Minute { get; set; }
        int Second { get; set; }
        int MilliSecond { get; set; }
        int HighPart { get; set; }
        int LowPart { get; set; }
    }
    public interface IMetaFrameTime2 : IMetaFrameTime { }
    public partial class MetaFrameTimeClass : MFObject, IMetaFrameTime2
    {
        public int Year { get { return Get<int>(); } set { Set(value); } }
        public int Month { get { return Get<int>(); } set { Set(value); } }
        public int Day { get { return Get<int>(); } set { Set(value); } }
        public int Hour { get { return Get<int>(); } set { Set(value); } }
        public int Minute { get { return Get<int>(); } set { Set(value); } }
        public int Second { get { return Get<int>(); } set { Set(value); } }
        public int MilliSecond { get { return Get<int>(); } set { Set(value); } }
        public int HighPart { get { return Get<int>(); } set { Set(value); } }
        public int LowPart { get { return Get<int>(); } set { Set(value); } }
    }
    public interface IMetaFrameStreaming
    {
        int Reserved { get; set; }
    }
    public partial class MetaFrameStreamingClass : MFObject, IMetaFrameStreaming
    {
        public int Reserved { get { return Get<int>(); } set { Set(value); } }
    }
    public interface IMetaFrameMyServer
    {
        int EnableLogon { get; set; }
        int IsShadowingAllowed { get; set; }
        int SessionCount { get; set; }
        int MFVerMajor { get; set; }
        int MFVerMinor { get; set; }
    }
    public interface IMetaFrameMyServer2 : IMetaFrameMyServer { }
    public partial class MetaFrameMyServerClass : MFObject, IMetaFrameMyServer2
    {
        public int EnableLogon { get { return Get<int>(); } set { Set(value); } }
        public int IsShadowingAllowed { get { return Get<int>(); } set { Set(value); } }
        public int SessionCount { get { return Get<int>(); } set { Set(value); } }
        public int MFVerMajor { get { return Get<int>(); } set { Set(value); } }
        public int MFVerMinor { get { return Get<int>(); } set { Set(value); } }
    }
    public interface IMetaFrameProduct
    {
        string ProductName { get; set; }
        string Version { get; set; }
        int LanguageID { get; set; }
    }
    public partial class MetaFrameProductClass : MFObject, IMetaFrameProduct
    {
        public string ProductName { get { return Get<string>(); } set { Set(value); } }
        public string Version { get { return Get<string>(); } set { Set(value); } }
        public int LanguageID { get { return Get<int>(); } set { Set(value); } }
    }
    public interface IMetaFrameHotfix
    {
        string name { get; set; }
        string ServerName { get; set; }
        string InstalledBy { get; set; }
        IMetaFrameTime InstalledOn { get; set; }
        byte Valid { get; set; }
        string HotfixType { get; set; }
        int LanguageID { get; set; }
        string Url { get; set; }
        IMetaFrameMultiString HotfixesReplaced { get; set; }
        IMetaFrameProduct TargetProduct { get; set; }
    }
    public interface IMetaFrameHotfix2 : IMetaFrameHotfix { }
    public partial class MetaFrameHotfixClass : MFObject, IMetaFrameHotfix2
    {
        public string name { get { return Get<string>(); } set { Set(value); } }
        public string ServerName { get { return Get<string>(); } set { Set(value); } }
        public string InstalledBy { get { return Get<string>(); } set { Set(value); } }
        public IMetaFrameTime InstalledOn { get { return Get<IMetaFrameTime>(); } set { Set(value); } }
        public byte Valid { get { return Get<byte>(); } set { Set(value); } }
        public string HotfixType { get { return Get<string>(); } set { Set(value); } }
        public int LanguageID { get { return Get<int>(); } set { Set(value); } }
        public string Url { get { return Get<string>(); } set { Set(value); } }
        public IMetaFrameMultiString HotfixesReplaced { get { return Get<IMetaFrameMultiString>(); } set { Set(value); } }
        public IMetaFrameProduct TargetProduct { get { return Get<IMetaFrameProduct>(); } set { Set(value); } }
    }
    public interface IMetaFrameMultiString
    {
        int Count { get; }
        string get_Item(int index);
        [System.Runtime.CompilerServices.IndexerName("Strings")]
        string this[int index] { get; }
        IMetaFrameMultiString2 get_ItemEx(int index);
    }
    public interface IMetaFrameMultiString2 : IMetaFrameMultiString { }
    public partial class MetaFrameMultiStringClass : MFObject, IMetaFrameMultiString2
    {
    }
    public partial interface IMetaFramePolicy
    {
        void LoadData(int level);
        void LoadFilterData(int level);
        string name { get; set; }
        string Description { get; set; }
        int Enabled { get; set; }
        int Priority { get; set; }
    }
    public interface IMetaFramePolicy5 : IMetaFramePolicy { }
    public partial class MetaFramePolicyClass : MFObject, IMetaFramePolicy5
    {
        public string name { get { return Get<string>(); } set { Set(value); } }
        public string Description { get { return Get<string>(); } set { Set(value); } }
        public int Enabled { get { return Get<int>(); } set { Set(value); } }
        public int Priority { get { return Get<int>(); } set { Set(value); } }
    }
    public interface IMetaFrameServers : IEnumerable
    {
        int Count { get; }
        IMetaFrameServer6 this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public partial class MetaFrameServersClass : MFList<IMetaFrameServer6>, IMetaFrameServers { }
    public interface IMetaFrameApplications : IEnumerable
    {
        int Count { get; }
        IMetaFrameApplication6 this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public partial class MetaFrameApplicationsClass : MFList<IMetaFrameApplication6>, IMetaFrameApplications { }
    public interface IMetaFrameZones : IEnumerable
    {
        int Count { get; }
        IMetaFrameZone3 this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public partial class MetaFrameZonesClass : MFList<IMetaFrameZone3>, IMetaFrameZones { }
    public interface IMetaFrameAdministrators : IEnumerable
    {
        int Count { get; }
        IMetaFrameAdministrator4 this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public partial class MetaFrameAdministratorsClass : MFList<IMetaFrameAdministrator4>, IMetaFrameAdministrators { }
    public interface IMetaFrameAcctAuths : IEnumerable
    {
        int Count { get; }
        IMetaFrameAccountAuthority3 this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public partial class MetaFrameAcctAuthsClass : MFList<IMetaFrameAccountAuthority3>, IMetaFrameAcctAuths { }
    public interface IMetaFrameLoadEvaluators : IEnumerable
    {
        int Count { get; }
        IMetaFrameLoadEvaluator this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public partial class MetaFrameLoadEvaluatorsClass : MFList<IMetaFrameLoadEvaluator>, IMetaFrameLoadEvaluators { }
    public interface IMetaFrameMyAccounts : IEnumerable
    {
        int Count { get; }
        IMetaFrameMyAccount2 this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("cc5dd005-30e6-5c89-85a1-3625be1425b0"), System.Runtime.InteropServices.CoClass(typeof(MetaFrameMyAccountsClass))]
    public interface MetaFrameMyAccounts : IMetaFrameMyAccounts { }
    public partial class MetaFrameMyAccountsClass : MFList<IMetaFrameMyAccount2>, IMetaFrameMyAccounts, MetaFrameMyAccounts { }
    public interface IMetaFrameVIPRanges : IEnumerable
    {
        int Count { get; }
        IMetaFrameVIPRange this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public partial class MetaFrameVIPRangesClass : MFList<IMetaFrameVIPRange>, IMetaFrameVIPRanges { }
    public interface IMetaFrameProcesses : IEnumerable
    {
        int Count { get; }
        IMetaFrameProcess3 this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public partial class MetaFrameProcessesClass : MFList<IMetaFrameProcess3>, IMetaFrameProcesses { }
    public interface IMetaFrameSessions : IEnumerable
    {
        int Count { get; }
        IMetaFrameSession6 this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public partial class MetaFrameSessionsClass : MFList<IMetaFrameSession6>, IMetaFrameSessions { }
    public interface IMetaFrameUsers : IEnumerable
    {
        int Count { get; }
        IMetaFrameUser6 this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public partial class MetaFrameUsersClass : MFList<IMetaFrameUser6>, IMetaFrameUsers { }
    public interface IMetaFrameGroups : IEnumerable
    {
        int Count { get; }
        IMetaFrameGroup6 this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public partial class MetaFrameGroupsClass : MFList<IMetaFrameGroup6>, IMetaFrameGroups { }
    public interface IMetaFrameAppSrvBindings : IEnumerable
    {
        int Count { get; }
        IMetaFrameAppSrvBinding2 this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public partial class MetaFrameAppSrvBindingsClass : MFList<IMetaFrameAppSrvBinding2>, IMetaFrameAppSrvBindings { }
    public interface IMetaFrameAppPackages : IEnumerable
    {
        int Count { get; }
        IMetaFrameAppPackage this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
        void AddAppPackage(object package);
    }
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("ca0e9dee-83a5-5632-9c37-3e65d76ea844"), System.Runtime.InteropServices.CoClass(typeof(MetaFrameAppPackagesClass))]
    public interface MetaFrameAppPackages : IMetaFrameAppPackages { }
    public partial class MetaFrameAppPackagesClass : MFList<IMetaFrameAppPackage>, IMetaFrameAppPackages, MetaFrameAppPackages { }
    public interface IMetaFrameFolders : IEnumerable
    {
        int Count { get; }
        IMetaFrameFolder6 this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public interface IMetaFrameFolders2 : IMetaFrameFolders
    {
        // read by reflection on this interface (SetSecurityForList), so declared on it too
        new int Count { get; }
        new IMetaFrameFolder6 this[int index] { get; }
    }
    public partial class MetaFrameFoldersClass : MFList<IMetaFrameFolder6>, IMetaFrameFolders2 { }
    public interface IMetaFrameFiles : IEnumerable
    {
        int Count { get; }
        IMetaFrameFile this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public partial class MetaFrameFilesClass : MFList<IMetaFrameFile>, IMetaFrameFiles { }
    public interface IMetaFrameIcons : IEnumerable
    {
        int Count { get; }
        IMetaFrameIcon this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public partial class MetaFrameIconsClass : MFList<IMetaFrameIcon>, IMetaFrameIcons { }
    public interface IMetaFrameLMRules : IEnumerable
    {
        int Count { get; }
        IMetaFrameLMRule2 this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public partial class MetaFrameLMRulesClass : MFList<IMetaFrameLMRule2>, IMetaFrameLMRules { }
    public interface IMetaFrameMyServers2 : IEnumerable
    {
        int Count { get; }
        IMetaFrameMyServer2 this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public partial class MetaFrameMyServers2Class : MFList<IMetaFrameMyServer2>, IMetaFrameMyServers2 { }
    public interface IMetaFramePolicies : IEnumerable
    {
        int Count { get; }
        IMetaFramePolicy5 this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public partial class MetaFramePoliciesClass : MFList<IMetaFramePolicy5>, IMetaFramePolicies { }
    public interface IMetaFrameProducts : IEnumerable
    {
        int Count { get; }
        IMetaFrameProduct this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public partial class MetaFrameProductsClass : MFList<IMetaFrameProduct>, IMetaFrameProducts { }
    public interface IMetaFrameIMApps : IEnumerable
    {
        int Count { get; }
        IMetaFrameIMApp this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public partial class MetaFrameIMAppsClass : MFList<IMetaFrameIMApp>, IMetaFrameIMApps { }
    public interface IMetaFrameIMJobs : IEnumerable
    {
        int Count { get; }
        IMetaFrameIMJob this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public partial class MetaFrameIMJobsClass : MFList<IMetaFrameIMJob>, IMetaFrameIMJobs { }
    public interface IMetaFramePkgSrvBindings : IEnumerable
    {
        int Count { get; }
        IMetaFramePkgSrvBinding this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public partial class MetaFramePkgSrvBindingsClass : MFList<IMetaFramePkgSrvBinding>, IMetaFramePkgSrvBindings { }
    public interface IMetaFrameIMPackages : IEnumerable
    {
        int Count { get; }
        IMetaFrameIMPackage this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
        void LoadData(int level);
        object GroupID { get; set; }
        string GroupName { get; set; }
    }
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("f0072f06-7e77-5594-a7c9-5c0e90fc2963"), System.Runtime.InteropServices.CoClass(typeof(MetaFrameIMPackagesClass))]
    public interface MetaFrameIMPackages : IMetaFrameIMPackages { }
    public partial class MetaFrameIMPackagesClass : MFList<IMetaFrameIMPackage>, IMetaFrameIMPackages, MetaFrameIMPackages { }
    public interface IMetaFrameFileTypes : IEnumerable
    {
        int Count { get; }
        IMetaFrameFileType3 this[int index] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
    }
    public interface IMetaFrameFileTypes2 : IMetaFrameFileTypes
    {
        // read by reflection on this interface (SetSecurityForList), so declared on it too
        new int Count { get; }
        new IMetaFrameFileType3 this[int index] { get; }
    }
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("1a4bfcff-926f-5848-8008-5f923491fbcd"), System.Runtime.InteropServices.CoClass(typeof(MetaFrameFileTypesClass))]
    public interface MetaFrameFileTypes : IMetaFrameFileTypes2 { }
    public partial class MetaFrameFileTypesClass : MFList<IMetaFrameFileType3>, IMetaFrameFileTypes2, MetaFrameFileTypes { }
}
