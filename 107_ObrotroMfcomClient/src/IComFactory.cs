/*
 * Declares the operations the client uses to reach MetaFrameCOM objects: it looks up or creates
 * the farm, applications, folders, administrators and privileges, account authorities, load
 * evaluators, streaming and IM settings, sessions, processes, zones and Vip ranges. Most methods
 * take a ComMgr as their first or last argument. A few take none, such as GetOfflineAccounts,
 * GetServersForApp and the Ima account enumerations. Many calls chain: an object returned by one
 * lookup, such as an application from GetAppComByUid or the farm from GetFarmCom, is the input of
 * a later call. Lists come back as the WrapperTypes collection classes or as ReadOnlyCollection,
 * and identities as IMetaFrameID.
 */
using MetaFrameCOM;
using System;
using System.Collections.Generic;
using Obrotro.MfcomClient.WrapperTypes;
using System.Collections.ObjectModel;

using System.Security;

namespace Obrotro.MfcomClient
{
    /// <summary>
    /// Exempts the interface from CLS compliance checks, so a CLS-compliant assembly builds without
    /// warnings for these members, and callers in other .NET languages have no promise that each
    /// member is usable.
    /// </summary>
    [CLSCompliant(false)]
    public interface IComFactory
    {
        /// <summary>
        /// The farm object returned here is the input that GetMalooSettings, GetMaloo2Settings and
        /// the farm overload of GetVipRanges take, while GetWinFarmCom gives the object
        /// GetSpeedScreenSettings needs.
        /// </summary>
        IMetaFrameFarm7 GetFarmCom(ComMgr comMgr);
        IMetaFrameWinFarm6 GetWinFarmCom(ComMgr comMgr);
        /// <summary>
        /// An application can be fetched by browser name, by uid, or by uid through the NoLoadData
        /// variant. The result feeds GetWinAppCom, GetStreamedAppCom, GetContentCom, GetAppId,
        /// GetAppFileTypes and GetServerBindingsForApp.
        /// </summary>
        IMetaFrameApplication6 GetAppComByBrowserName(ComMgr comMgr, String browserName);
        IMetaFrameApplication6 GetAppComByUid(ComMgr comMgr, Int64 uid);
        IMetaFrameApplication6 GetAppComByUidNoLoadData(ComMgr comMgr, Int64 uid);
        bool AppDNExists(string DN);
        /// <summary>
        /// Builds a new application of the given object type inside the folder named by folderDN.
        /// The protocols arrive as a read-only collection, so the method cannot change the caller's
        /// list through that reference.
        /// </summary>
        IMetaFrameApplication6 CreateNewAppCom(MetaFrameObjectType objectType, ReadOnlyCollection<MetaFrameAppProtocol> protocols, string folderDN, ComMgr comMgr);
        /// <summary>
        /// Takes an application already fetched by one of the lookups above and returns its
        /// IMetaFrameWinApp6 view. GetStreamedAppCom does the same for IMetaFrameStreamedApp.
        /// </summary>
        IMetaFrameWinApp6 GetWinAppCom(ComMgr comMgr, IMetaFrameApplication6 appCom);
        IMetaFrameStreamedApp GetStreamedAppCom(ComMgr comMgr, IMetaFrameApplication6 appCom);
        ComFileTypeCollection GetAppFileTypes(ComMgr comMgr, IMetaFrameApplication6 appCom);
        MetaFrameFileTypes CreateAppFileTypes(ComMgr comMgr);
        MetaFrameFileType CreateAppFileType(ComMgr comMgr);
        /// <summary>
        /// Folders are found either by uid or by DN, and the DN overload also requires a
        /// MetaFrameObjectType.
        /// </summary>
        IMetaFrameFolder6 GetFolderCom(ComMgr comMgr, Int64 uid);
        IMetaFrameFolder6 GetFolderCom(ComMgr comMgr, string folderDN, MetaFrameObjectType objectType);
        /// <summary>
        /// Finds an administrator either by account authority type and name plus account type and
        /// user name, or by uid. GetUidFromAdmin goes the other way, from object to uid.
        /// </summary>
        IMetaFrameAdministrator4 GetAdminCom(ComMgr comMgr, MFAccountAuthorityType aaType, string aaName, MetaFrameAccountType userType, string userName);
        IMetaFrameAdministrator4 GetAdminCom(ComMgr comMgr, Int64 uid);
        Int64 GetUidFromAdmin(ComMgr comMgr, IMetaFrameAdministrator4 admin);
        IMetaFrameAdministrator4 CreateNewAdmin(ComMgr comMgr);
        /// <summary>
        /// The three overloads narrow the scope step by step: no administrator, one administrator,
        /// then one administrator within one folder.
        /// </summary>
        IMetaFramePrivileges4 GetPrivilegesCom(ComMgr comMgr);
        IMetaFramePrivileges4 GetPrivilegesCom(ComMgr comMgr, IMetaFrameAdministrator4 admin);
        IMetaFramePrivileges4 GetPrivilegesCom(ComMgr comMgr, IMetaFrameAdministrator4 admin, IMetaFrameFolder6 folder);
        /// <summary>
        /// GetFoldersForAdmin and GetAdminsForFolder are opposite lookups, and the folder side
        /// accepts either a uid or a DN.
        /// </summary>
        ComFolderCollection GetFoldersForAdmin(ComMgr comMgr, IMetaFrameAdministrator4 admin);
        ComAdministratorCollection GetAdminsForFolder(ComMgr comMgr, Int64 folderUid);
        ComAdministratorCollection GetAdminsForFolder(ComMgr comMgr, string folderDN);
        ComAdministratorCollection GetAdminsForFarm(ComMgr comMgr);
        IMetaFrameMyAccounts CreateMyAccounts(ComMgr comMgr);
        IMetaFrameMyAccount2 CreateMyAccount(ComMgr comMgr);
        /// <summary>
        /// The Obsolete attribute makes every call compile with a warning that points to
        /// GetAppAccounts. This method returns a plain array, whereas GetAppAccounts returns a
        /// ComMyAccountCollection.
        /// </summary>
        [Obsolete("Use GetAppAccounts or CPSSDK instead")]
        IMetaFrameMyAccount[] GetMyAccounts(IMetaFrameApplication6 appCom, ComMgr comMgr);
        ComMyAccountCollection GetAppAccounts(ComMgr comMgr, IMetaFrameApplication6 appCom);
        /// <summary>
        /// Needs no ComMgr, unlike most members.
        /// </summary>
        ImaComAccountCollection GetOfflineAccounts();
        IMetaFrameStreaming GetStreaming(ComMgr comMgr);
        IMetaFrameIcon CreateIcon(ComMgr comMgr);
        ComAccountAuthorityCollection GetAccountAuthorities(ComMgr comMgr);
        IMetaFrameAccountAuthority3 GetAccountAuthority(ComMgr comMgr, string aaName, MFAccountAuthorityType aaType);
        MetaFrameCredential CreateNewCredentials(ComMgr comMgr);
        ComLoadEvaluatorCollection GetFarmLoadEvaluators(ComMgr comMgr);
        /// <summary>
        /// Load evaluators are found by name or by uid, or through what is attached to a server
        /// name or a server binding. GetAllAttachedLoadEvaluators returns server and evaluator
        /// pairs for one application uid.
        /// </summary>
        IMetaFrameLoadEvaluator GetLoadEvaluator(ComMgr comMgr, string name);
        IMetaFrameLoadEvaluator GetLoadEvaluator(ComMgr comMgr, Int64 uid);
        IMetaFrameLoadEvaluator GetAttachedLoadEvaluator(ComMgr comMgr, string serverName);
        IMetaFrameLoadEvaluator GetAttachedLoadEvaluator(ComMgr comMgr, IMetaFrameAppSrvBinding2 binding);
        ServerLEPairCollection GetAllAttachedLoadEvaluators(ComMgr comMgr, Int64 applicationUid);
        /// <summary>
        /// One overload attaches an evaluator to a single server named on an application object.
        /// The other works purely with uids and takes a list of server uids.
        /// </summary>
        void AttachLoadEvaluator(IMetaFrameApplication6 appCom, string serverName, Int64 evaluatorUid);
        void AttachLoadEvaluator(ComMgr comMgr, Int64 evaluatorUid, Int64 applicationUid, IList<Int64> serverUids);
        ComAppPackageCollection GetAlternatePackages(ComMgr comMgr, IMetaFrameStreamedApp streamedAppCom);
        MetaFrameAppPackages CreateAlternatePackages(ComMgr comMgr);
        IMetaFrameAppPackage CreateAlternatePackage(ComMgr comMgr);
        IMetaFrameAppSrvBinding2 GetServerBindingForApp(ComMgr comMgr, Int64 appUid, Int64 serverUid);
        ComAppSrvBindingCollection GetServerBindingsForApp(ComMgr comMgr, IMetaFrameApplication6 appCom);
        /// <summary>
        /// IMetaFrameID values come from several getters: by uid, from a binding, from a server, or
        /// from an application.
        /// </summary>
        IMetaFrameID GetMetaFrameId(ComMgr comMgr, Int64 uid);
        IMetaFrameID GetServerId(ComMgr comMgr, IMetaFrameAppSrvBinding2 bindingCom);
        IMetaFrameID GetServerId(ComMgr comMgr, IMetaFrameServer6 serverCom);
        IMetaFrameContent4 GetContentCom(ComMgr comMgr, IMetaFrameApplication6 appCom);
        IMetaFrameID GetAppId(ComMgr comMgr, IMetaFrameApplication6 appCom);
        IMetaFrameFile GetFile(ComMgr comMgr, string server, string path);
        ComFileCollection EnumerateDirectory(ComMgr comMgr, string server, string path);
        IMetaFrameIMConfig GetIMConfig(ComMgr comMgr);
        /// <summary>
        /// Creates an isolation environment under parentFolderDN. Its uid is read afterwards
        /// through GetIsolationEnvironmentUid.
        /// </summary>
        IMetaFrameAIE2 CreateIsolationEnvironment(ComMgr comMgr, string name, string parentFolderDN);
        IMetaFrameID GetIsolationEnvironmentUid(ComMgr comMgr, IMetaFrameAIE aie);
        ReadOnlyCollection<IMetaFrameAIE2> GetIsolationEnvironments(ComMgr comMgr, IMetaFrameFolder6 folder);
        ReadOnlyCollection<IMetaFrameAIEApp> GetIsolationEnvironmentApps(ComMgr comMgr, IMetaFrameAIE aie);
        ComIMAppCollection GetIMApps(ComMgr comMgr, IMetaFrameIMConfig config);
        IMetaFrameIMApp GetIMApp(ComMgr comMgr, Int64 appUid);
        ComIMPackagesCollection GetIMPackageGroups(ComMgr comMgr, IMetaFrameIMConfig config);
        ComIMPackageCollection GetIMPackages(ComMgr comMgr, IMetaFrameIMConfig config);
        IMetaFrameIMPackage GetIMDefaultPackageForApp(ComMgr comMgr, IMetaFrameIMApp imApp);
        ComIMJobCollection GetIMJobs(ComMgr comMgr, IMetaFrameIMConfig config);
        ComIMJobCollection GetIMJobsForApp(ComMgr comMgr, Int64 appUid);
        ComIMPkgSrvBindingCollection GetIMPkgSrvBindings(ComMgr comMgr, IMetaFrameIMJob job);
        ComIMPackageCollection GetIMPackagesForApp(ComMgr comMgr, MetaFrameIMApp imApp);
        /// <summary>
        /// imScheduleNow and imScheduleLaterTime are both required arguments, so a DateTime must be
        /// supplied even when the job is to run now. The server uids come in as a read-only
        /// collection.
        /// </summary>
        IMetaFrameIMJob CreateIMJob(ComMgr comMgr, long appUid, long imPackageId, string imScheduledJobName, bool imScheduleNow, DateTime imScheduleLaterTime, bool imDelayRebootUntilEnd, bool imForceRebootAtEnd, ReadOnlyCollection<long> serverUids);
        IMetaFrameID GetIMPackageId(ComMgr comMgr, IMetaFrameIMPackage package);
        IMetaFrameID GetIMAppId(ComMgr comMgr, IMetaFrameWinApp6 winAppCom);
        IMetaFrameWinServer6 GetWinServerCom(ComMgr comMgr, string serverName);
        IMetaFrameServer6 GetServerCom(ComMgr comMgr, string serverName);
        IMetaFrameSpeedScreen GetSpeedScreenSettings(ComMgr comMgr, IMetaFrameWinFarm6 winFarmObject);
        IMetaFrameServerResMgmt GetMalooSettings(ComMgr comMgr, IMetaFrameFarm7 farmObject);
        IMetaFrameServerResMgmt2 GetMaloo2Settings(ComMgr comMgr, IMetaFrameFarm7 farmObject);
        ComFileTypeCollection GetFileTypesForExecutable(ComMgr comMgr, string executable);
        ComFileTypeCollection GetFileTypesForFarm(ComMgr comMgr);
        ComApplicationCollection GetApplicationsForFta(ComMgr comMgr, IMetaFrameFileType3 fta);
        IMetaFrameUser6 GetLocalUserFromAA(ComMgr comMgr, string name, IMetaFrameAccountAuthority3 realAA);
        /// <summary>
        /// Takes only the application uid, with no ComMgr. It returns the Ima binding collection
        /// rather than the ComAppSrvBindingCollection that GetServerBindingsForApp gives.
        /// </summary>
        ImaComAppServerBindingCollection GetServersForApp(long uid);
        IMetaFrameConfigLogging CreateConfigurationLogging(ComMgr comMgr);
        IMetaFrameCredential GetCredentialsFromAudit(ComMgr comMgr, IMetaFrameConfigLogging audit);
        IMetaFrameCredential GetCredentialsFromServerResMgmt(ComMgr comMgr, IMetaFrameServerResMgmt resMgmt);
        ComUserCollection GetUsersForAppByUid(ComMgr comMgr, long appUid);
        /// <summary>
        /// Overloads GetAppAccounts by uid alone, without ComMgr, and returns
        /// ImaComAccountCollection instead of ComMyAccountCollection.
        /// </summary>
        ImaComAccountCollection GetAppAccounts(long appUid);
        ComGroupCollection GetGroupsForAppByUid(ComMgr comMgr, long appUid);
        ComUserCollection GetUsersForGroup(ComMgr comMgr, IMetaFrameGroup6 grp);
        ComProcessCollection GetServerProcesses(ComMgr comMgr, string serverName);
        ComProcessCollection GetSessionProcesses(ComMgr comMgr, string serverName, string sessionName, long sessionId);
        ComIconCollection GetIconsForFile(string serverName, string file, ComMgr comMgr);
        IMetaFrameAccountFolder5 GetAccountFolder(ComMgr comMgr, IMetaFrameFolder6 folder);
        Byte[] GetContentIcon(ComMgr comMgr, string serverName, string contentLocation);
        /// <summary>
        /// sessionId is Int32 here but long in GetSessionProcesses. A value passed from that method
        /// to this one therefore needs an explicit cast.
        /// </summary>
        IMetaFrameSession6 GetSession(ComMgr comMgr, string serverName, string sessionName, Int32 sessionId);
        IMetaFrameProcess3 GetProcess(ComMgr comMgr, string serverName, Int32 processId, bool extProcInfo);
        IMetaFrameZone3 GetZone(ComMgr comMgr, string zoneName);
        ComServerCollection GetServersForZone(ComMgr comMgr, string zoneName);
        IMetaFrameWinProcess3 GetWinProcessCom(ComMgr comMgr, IMetaFrameProcess3 processCom);
        ComClientModuleCollection GetClientModulesForSession(ComMgr comMgr, IMetaFrameSession6 sessionCom);
        ComLMRuleCollection GetLMRules(ComMgr comMgr, IMetaFrameLoadEvaluator le);
        ComZoneCollection GetZones(ComMgr comMgr);
        ComApplicationCollection GetAppsForFarm(ComMgr comMgr);
        ComApplicationCollection GetAppsForServer(ComMgr comMgr, string serverName);
        ComVipRangeCollection GetVipRanges(ComMgr comMgr, IMetaFrameFarm7 farmObject);
        ComVipRangeCollection GetVipRanges(ComMgr comMgr, IMetaFrameServer6 serverCom);
        IMetaFrameVIPRange CreateVipRange(ComMgr comMgr);
        ComServerCollection GetVirtualLoopbackServers(ComMgr comMgr);
        ComServerCollection GetServersForVIPRange(ComMgr comMgr, IMetaFrameVIPRange vipRange);
        IMetaFrameVIPRange GetVipRange(ComMgr comMgr, Int64 rangeUid);
        IMetaFrameID GetVipRangeUid(ComMgr comMgr, IMetaFrameVIPRange vipRange);
        /// <summary>
        /// These overloads list account authorities without a ComMgr: either all of them, or those
        /// reached through the named servers.
        /// </summary>
        ImaComAccountAuthorityCollection GetAccountAuthorities();
        ImaComAccountAuthorityCollection GetAccountAuthorities(string[] servers);
        /// <summary>
        /// Enumeration is paged by passing the previous result back into
        /// ContinueAccountEnumeration. enumFlags is a flags value, so combined members such as
        /// EnumStandardUsers select several account kinds at once.
        /// </summary>
        ImaComAccountCollection EnumerateAccounts(AccountAuthority aa, Account folder, AcctTypes enumFlags, ImaCredentials creds);
        ImaComAccountCollection ContinueAccountEnumeration(ImaComAccountCollection previousEnum);
        /// <summary>
        /// Returns nothing, so any resolved DNs can only show up in the users collection passed in
        /// or in its members.
        /// </summary>
        void ResolveAccountDNs(ImaComAccountCollection users, AccountAuthority aa, ImaCredentials credentials);
        ObrotroIMACOM.IIMAUser GetUserEnumerator(ComMgr comMgr);
        IMetaFrameLSConfig LicenseServerSettings(ComMgr comMgr);
        /// <summary>
        /// The password is taken as SecureString rather than string. sourceSessionId and
        /// targetSessionId are both Int32 and refer to the server given by serverUid.
        /// </summary>
        void ConnectToSession(Int64 serverUid, Int32 sourceSessionId, Int32 targetSessionId, string userName, string clientName, SecureString password);
        ReadOnlyCollection<string> GetOnlineServers(string zone);
        long[] ConvertMFAppUidsToCommonAppUids(long[] mfAppUids);
    }
}
