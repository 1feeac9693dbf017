/*
 * Finds the published applications a chosen user can reach, as a canned advanced search over one
 * or more farms. AdvSearch takes the farms from the search roots (or all farms), shows a user
 * picker and then a credential prompt on the UI thread, resolves the signed-in account and gathers
 * the searched user's group IDs per farm through the COM client. It then walks each farm's apps,
 * keeps those under the search roots, and reports an app when it is anonymous, lists the user
 * directly, or lists an account equivalent to one of the group IDs. The context's abort status is
 * checked between steps so a cancel stops work early, and per-app failures are counted and
 * reported once at the end.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.ServiceManager;

using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.ZoneFolder;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.CommonUI.Dialogs.CredUI;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.PSE.Cmo.Zone;
using Obrotro.MfcomClient;

using System.Security;
using System.Globalization;
using System.ComponentModel;
using System.Collections.ObjectModel;
using MetaFrameCOM;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.MfcomClient.WrapperTypes;
namespace Obrotro.CMI.PSE.AdvSearches
{
    public class UserAppSearch :  AdvSearchBase
    {
        /// <summary>
        /// Account IDs are split at the first '/' into a hex account-type prefix (read by
        /// GetAcctType) and the rest, which AreEquivalent compares.
        /// </summary>
        private static char[] DNSplitter = new char[] { '/' };
        /// <summary>
        /// Matches LookupAllGroupIds so it can re-invoke itself through ISynchronizeInvoke.Invoke
        /// when called off the UI thread.
        /// </summary>
        private delegate IDictionary<FarmCmo,ReadOnlyCollection<string>> LookupAllGroupIdsInvoker(SearchContext context, IDictionary<FarmCmo,SimpleUser> searchUsersByFarm, bool deepSearch);
        /// <summary>
        /// Same re-invocation role for PromptForSearchUser.
        /// </summary>
        private delegate IDictionary<FarmCmo, SimpleUser> PromptForSearchUserInvoker(ISynchronizeInvoke helper, IWin32Window parent, CollectionOfICmo farms, string userName);

        protected override SearchStatus AdvSearch(SearchContext context)
        {
            CollectionOfICmo farms = GetSearchFarms(context);
            // A null result means the picker dialog was cancelled.
            IDictionary<FarmCmo, SimpleUser> searchUsersByFarm = PromptForSearchUser(context.Extension.UiThreadHelper, context.Extension.MainWindow, farms, context.SearchingFor);
            if (context.UserAborted == SearchStatus.SearchAborted || searchUsersByFarm == null) return SearchStatus.SearchAborted;
            // Deep search is offered only when at least one picked user has External authority.
            bool deepSearch = DoDeepSearch(context.Extension, searchUsersByFarm.Values);
            // Null when the credential prompt is cancelled or the search is aborted while group
            // IDs are gathered.
            IDictionary<FarmCmo, ReadOnlyCollection<string>> allGroupIdsByFarm = LookupAllGroupIds(context, searchUsersByFarm, deepSearch);
            if (context.UserAborted == SearchStatus.SearchAborted || allGroupIdsByFarm == null) return SearchStatus.SearchAborted;
            uint numErrors = 0;
            // Farms where the credentials were rejected or the group lookup failed are absent
            // here, so their apps are never inspected.
            foreach (KeyValuePair<FarmCmo, ReadOnlyCollection<string>> pair in allGroupIdsByFarm)
            {
                FarmCmo farm = pair.Key;
                ReadOnlyCollection<string> groupIds = pair.Value;
                // The keys of allGroupIdsByFarm all come from searchUsersByFarm, so this lookup
                // finds an entry.
                SimpleUser searchedFor = searchUsersByFarm[farm];
                foreach (AppCmo appCmo in farm.Apps)
                {
                    try
                    {
                        if (context.UserAborted == SearchStatus.SearchAborted) return context.UserAborted;
                        // The root check runs before FillOutUsers so apps outside the search scope
                        // never load their user lists.
                        if (!ExistsInRoots(context, appCmo)) continue;
                        // Loads the user list that IsAppForUser reads from SimpleUsers; it must
                        // run first.
                        appCmo.FillOutUsers();
                        if (context.UserAborted == SearchStatus.SearchAborted) return context.UserAborted;
                        if (IsAppForUser(appCmo, searchedFor, groupIds))
                        {
                            // Adding a match can itself report an abort, which ends the whole
                            // search.
                            if (context.AddMatchingCmo(appCmo) == SearchStatus.SearchAborted) return SearchStatus.SearchAborted;
                        }
                    }
                    catch (System.Exception e)
                    {
                        // A failing app is logged and counted, and the walk moves on to the next
                        // app.
                        Services.Exception.DumpException(e);
                        ++numErrors;
                    }
                }
            }
            // One error message covers any number of failed apps, and the search still returns its
            // matches as a normal result.
            if (numErrors > 0)
            {
                Services.Message.ShowError(context.Extension, "$TaskErrorMessage");
            }
            return SearchStatus.Search;
        }

        /// <summary>
        /// When called off the UI thread, it re-runs itself synchronously on the UI thread and
        /// returns that result. Otherwise it prompts for credentials and, per farm, resolves the
        /// signed-in account and fetches the searched user's group IDs. It returns null on cancel
        /// or abort.
        /// </summary>
        static IDictionary<FarmCmo, ReadOnlyCollection<string>> LookupAllGroupIds(SearchContext context, IDictionary<FarmCmo,SimpleUser> searchUsersByFarm,bool deepSearch)
        {
            if (context.Extension.UiThreadHelper.InvokeRequired)
                return (IDictionary<FarmCmo, ReadOnlyCollection<string>>)context.Extension.UiThreadHelper.Invoke(
                    new LookupAllGroupIdsInvoker(LookupAllGroupIds),
                    new object[] { context, searchUsersByFarm, deepSearch }
                    );                    
                                                                
            Dictionary<FarmCmo, ReadOnlyCollection<string>> allIds = new Dictionary<FarmCmo, ReadOnlyCollection<string>>();
            // The prompt repeats until at least one farm yields group IDs, so credentials rejected
            // by every farm lead to another prompt rather than an empty search.
            do
            {
                using (ICredentialDialog dlg = CredentialDialogFactory.CreateInstance("Ctx.Search.AppsByUser"))
                {                        
                    dlg.Message = ResString.Get(PSESubsystem.PSE, "$CredentialsText");
                    dlg.Caption = ResString.Get(PSESubsystem.PSE, "$CredentialsTitle");
                    dlg.AlwaysShow = true;                        

                    ImaCredentials credentials;
                    // Any result other than OK from the credential dialog ends the lookup with
                    // null, which AdvSearch treats as an abort.
                    if (IMAUserPicker.FetchCreds(context.Extension.MainWindow,context.Extension.UiThreadHelper,dlg, null, out credentials) != DialogResult.OK)
                        return null;

                    allIds.Clear();
                    // The COM manager is handed to GetUserUnknown for the account objects it
                    // creates and is disposed after all farms are tried.
                    using (ComMgr comMgr = new ComMgr())
                    {
                        foreach (KeyValuePair<FarmCmo, SimpleUser> pair in searchUsersByFarm)
                        {
                            if (context.UserAborted == SearchStatus.SearchAborted) return null;
                            FarmCmo farm = pair.Key;
                            SimpleUser searchedFor = pair.Value;
                            IMetaFrameMyAccount2 unknownUser = null;
                            try
                            {
                                // Resolves the account entered in the credential dialog, trying
                                // authority types in turn.
                                unknownUser = GetUserUnknown(comMgr, farm, credentials, credentials.Domain, credentials.Account);
                            }
                            catch (UnauthorizedAccessException)
                            {
                                // Credentials this farm rejects skip the farm; if every farm is
                                // skipped, the count stays zero and the dialog is shown again.
                                continue;
                            }
                            if (context.UserAborted == SearchStatus.SearchAborted) return null;
                            if (unknownUser != null)
                            {
                                try
                                {

                                    // The searched user's group IDs are queried while
                                    // authenticating as the resolved credential account with the
                                    // entered password.
                                    ReadOnlyCollection<string> groupIds = GetGroupIDsForUser(farm, searchedFor, deepSearch, new SimpleUser(unknownUser), credentials.Password);
                                    if (context.UserAborted == SearchStatus.SearchAborted) return null;
                                    allIds[farm] = groupIds;
                                }
                                catch (COMException e)
                                {
                                    // A COM failure is logged and the farm is left out of the
                                    // result.
                                    Services.Exception.DumpException(e);
                                }
                            }
                        }
                    }
                    // Tells the dialog whether these credentials produced any result.
                    dlg.ConfirmCredential(allIds.Count > 0);
                }
                if (context.UserAborted == SearchStatus.SearchAborted) return null;
            }
            while (allIds.Count == 0);
            return allIds;
        }

        /// <summary>
        /// Shows the deep-search confirmation at most once, on the first External user found, with
        /// Yes as the default button. It returns false when no user is External.
        /// </summary>
        private static bool DoDeepSearch(Obrotro.CMI.PSE.Assembly.Extension extension, ICollection<SimpleUser> searchUsers)
        {
            bool doDeepSearch = false;
            foreach (SimpleUser user in searchUsers)
                if (user.MfAAType == MFAccountAuthorityType.External)
                {
                    doDeepSearch = Services.Message.ShowConfirm(extension, PSESubsystem.PSE, "$DeepSearch", CtxButton.Yes);
                    break;
                }
            return doDeepSearch;
        }

        /// <summary>
        /// Collects the distinct farms of the search roots, casting each root to ICmoInFarm, so a
        /// root of another type throws InvalidCastException. With no roots, every farm of the
        /// extension is used.
        /// </summary>
        static CollectionOfICmo GetSearchFarms(SearchContext context)
        {
            CollectionOfICmo farms = new CollectionOfICmo();
            foreach (ICmo cmo in context.Roots)
            {
                ICmoInFarm cmoInFarm = (ICmoInFarm)cmo;
                if (!farms.Contains(cmoInFarm.Farm))
                {
                    farms.Add(cmoInFarm.Farm);
                }
            }
            if (farms.Count == 0)
            {
                foreach (FarmCmo farm in context.Extension.Farms)
                {
                    farms.Add(farm);
                }
            }
            return farms;
        }
                

        /// <summary>
        /// Uses the same UI-thread re-invocation as LookupAllGroupIds. The dialog is shown again
        /// while it returns OK with no users picked, and a cancel returns null. The dialog's own
        /// Users dictionary is returned.
        /// </summary>
        static IDictionary<FarmCmo, SimpleUser> PromptForSearchUser(ISynchronizeInvoke helper,IWin32Window parent,CollectionOfICmo farms, string userName)
        {
            if (helper.InvokeRequired)
                return (IDictionary<FarmCmo, SimpleUser>)helper.Invoke(
                    new PromptForSearchUserInvoker(PromptForSearchUser),
                    new object[] { helper,parent,farms,userName }
                    );                    

            UserAppSearchDialog dialog = UserAppSearchDialog.CreateInstance(farms,userName);
            while (dialog.Users.Count == 0)
            {
                if (dialog.ShowDialog(parent)!=DialogResult.OK)
                    return null;
            }
            return dialog.Users;
        }      

        

        /// <summary>
        /// Builds a COM credential from the resolved credential account and an account object for
        /// the searched user, then reads that user's group IDs. The argument 1 requests a deep
        /// lookup and 0 a shallow one.
        /// </summary>
        static ReadOnlyCollection<string> GetGroupIDsForUser(FarmCmo farm, SimpleUser user, bool deepSearch, SimpleUser credentialUser, SecureString password)
        {
            string strPassword;
            // The password goes through an unmanaged buffer that is zeroed and freed in the
            // finally block even if the conversion throws.
            IntPtr bstr = Marshal.SecureStringToGlobalAllocUnicode(password);
            try { strPassword = Marshal.PtrToStringUni(bstr); }
            finally { Marshal.ZeroFreeGlobalAllocUnicode(bstr); }

            using (ComMgr comMgr = new ComMgr())
            {
                MetaFrameCredential cred = farm.ComFactory.CreateNewCredentials(comMgr);
                cred.AAName = credentialUser.AAName;
                cred.AAType = credentialUser.MfAAType;
                cred.UserName = credentialUser.AccountName;
                cred.UserType = credentialUser.MfAccountType;
                cred.Password = strPassword;
                IMetaFrameMyAccount2 m_userMyAccount = farm.ComFactory.CreateMyAccount(comMgr);
                m_userMyAccount.AAName = user.AAName;
                m_userMyAccount.AAType = user.MfAAType;
                m_userMyAccount.AccountName = user.AccountName;
                m_userMyAccount.AccountType = user.MfAccountType;
                m_userMyAccount.Credential = cred;
                object[] ids;
                try
                {
                    ids = (object[])m_userMyAccount.get_GroupIDs(deepSearch ? 1 : 0);
                }
                catch (COMException e)
                {
                    Services.Exception.DumpException(e);
                    // If the group query fails, the list holds just the user's own ID, so direct
                    // ID matching in IsAppForUser can still succeed.
                    ids = new object[] { m_userMyAccount.UserID };
                }
                List<string> groupIds = new List<string>(ids.Length);
                // Each element is cast to string, so a non-string ID throws InvalidCastException.
                foreach (string id in ids) groupIds.Add(id);
                return new ReadOnlyCollection<string>(groupIds);

            }
        }

        /// <summary>
        /// Tries External, then Local, then NetWare; the || stops at the first authority type that
        /// resolves, which has already set the account and authority type. It returns null if none
        /// resolves.
        /// </summary>
        static IMetaFrameMyAccount2 GetUserUnknown(ComMgr comMgr, FarmCmo farm, ImaCredentials credentials,string aaName, string accountName)
        {            
            IMetaFrameMyAccount2 m_userMyAccount = farm.ComFactory.CreateMyAccount(comMgr);
            m_userMyAccount.AAName = aaName;
            m_userMyAccount.AccountName = accountName;
            if (GetUserUnknownAccountType(farm, m_userMyAccount, credentials, MFAccountAuthorityType.External) ||
                GetUserUnknownAccountType(farm, m_userMyAccount, credentials, MFAccountAuthorityType.Local) ||
                GetUserUnknownAccountType(farm, m_userMyAccount, credentials, MFAccountAuthorityType.NetWare))
                return m_userMyAccount;
            return null;
        }

        /// <summary>
        /// Wraps the account, forces the given authority type and resolves its DN. An empty UserId
        /// means no match; on success the resolved account type and the authority type are copied
        /// back onto acct.
        /// </summary>
        static bool GetUserUnknownAccountType(FarmCmo farm, IMetaFrameMyAccount2 acct, ImaCredentials credentials, MFAccountAuthorityType aaType)
        {
            try
            {
                Account accountToResolve = Account.CreateFrom(acct);
                accountToResolve.AA.MfcomType = aaType;
                farm.ComFactory.ResolveAccountDNs(new ImaComAccountCollection(new Account[] { accountToResolve }), accountToResolve.AA, credentials);                                        
                if (String.IsNullOrEmpty(accountToResolve.UserId))
                    return false;    
                acct.AccountType = accountToResolve.MfcomType;
                acct.AAType = aaType;
                return true;
            }
            catch (COMException ce)
            {
                // One error code is treated as no match under this authority; two others become
                // UnauthorizedAccessException, which LookupAllGroupIds catches to skip the farm;
                // any other COM error is rethrown unchanged.
                switch ((uint)ce.ErrorCode)
                {
                    case 0x82130002:
                        return false;
                    case 0x82130003:
                    case 0x82000003:
                        throw new UnauthorizedAccessException("Invalid credentials", ce);
                    default:
                        throw;
                }
            }
        }

        /// <summary>
        /// Empty roots match every app. A zone-folder root is replaced by its farm's ID, so any app
        /// in that farm matches. Otherwise the farm, the app and its folder ancestors are checked,
        /// then the servers it is bound to.
        /// </summary>
        static bool ExistsInRoots(SearchContext context,AppCmo appCmo)
        {
            if (context.Roots.Count == 0) return true;

            List<string> roots = new List<string>();
            foreach (ICmo cmo in context.Roots)
            {
                ICmoInFarm cmoInFarm = (ICmoInFarm)cmo;
                if (cmoInFarm is ZoneFolderCmo) roots.Add(cmoInFarm.Farm.GlobalObjectIdentifier);
                else roots.Add(cmoInFarm.GlobalObjectIdentifier);
            }

            if (roots.Contains(appCmo.Farm.GlobalObjectIdentifier)) return true;
            if (roots.Contains(appCmo.GlobalObjectIdentifier)) return true;
            for (IFolderCmo parent = appCmo.ParentFolder; parent != null; parent = parent.ParentFolder)
            {                
                if (roots.Contains(parent.GlobalObjectIdentifier)) return true;
            }
            // fill out servers only if necessary (consider if root is zone/server folder first)
            if (!appCmo.AppTypeSupportsServersOrBindings) return false;
            appCmo.FillOutServers();                
            if (context.UserAborted == SearchStatus.SearchAborted) return false;
            foreach (AppServerBinding binding in appCmo.ServerBindings)
            {
                if (roots.Contains(binding.ServerCmo.GlobalObjectIdentifier)) return true;
                for (IFolderCmo parent = binding.ServerCmo.ParentFolder; parent != null; parent = parent.ParentFolder)
                {
                    if (roots.Contains(parent.GlobalObjectIdentifier)) return true;
                }
                // The binding's zone is looked up by name in the app's farm; an unknown zone name
                // gives null and is skipped.
                string zoneName = binding.ServerCmo.CpsServer.Zone.Name;
                ZoneCmo zone = appCmo.Farm.Zones[zoneName];
                if (zone != null && roots.Contains(zone.GlobalObjectIdentifier)) return true;
            }
            return false;
        }

        /// <summary>
        /// Anonymous apps match anyone. A direct hit relies on SimpleUser equality; otherwise every
        /// listed account with a non-empty ID is compared to every group ID.
        /// </summary>
        static bool IsAppForUser(AppCmo appCmo, SimpleUser userSearchedFor, ReadOnlyCollection<string> groupIds)
        {   
            if (appCmo.Anonymous)
                return true;
            if (appCmo.SimpleUsers.Contains(userSearchedFor))
                return true;
            foreach (SimpleUser user in appCmo.SimpleUsers)
            {
                string userId = user.UserId;
                if (!string.IsNullOrEmpty(userId))
                {
                    foreach (string groupId in groupIds)
                    {
                        if (AreEquivalent(userId, groupId))
                            return true;
                    }   
                }                
            }
            return false;
        }

        /// <summary>
        /// Compares two IDs case-insensitively after stripping the type prefix; if either has no
        /// '/', the whole strings are compared. When neither prefix has the Local flag and both
        /// remainders start with "NT/", the domain is dropped too: "NT/DOM/Users" splits into
        /// ["NT","DOM","Users"] and only "Users" is compared.
        /// </summary>
        static bool AreEquivalent(string userDn1, string userDn2)
        {
            if (string.IsNullOrEmpty(userDn1) || string.IsNullOrEmpty(userDn2)) return false;
            string[] dn1 = userDn1.Split(DNSplitter, 2);
            string[] dn2 = userDn2.Split(DNSplitter, 2);
            if (dn1.Length > 1 && dn2.Length > 1)
            {                
                userDn1 = dn1[dn1.Length - 1];
                userDn2 = dn2[dn2.Length - 1];                
                AcctTypes aaType1 = GetAcctType(dn1[0]);
                AcctTypes aaType2 = GetAcctType(dn2[0]);

                if ((aaType1 & AcctTypes.Local) == 0 && (aaType2 & AcctTypes.Local) == 0
                    && dn1[1].StartsWith("NT/", StringComparison.CurrentCultureIgnoreCase)
                    && dn2[1].StartsWith("NT/", StringComparison.CurrentCultureIgnoreCase))
                {
                    dn1 = userDn1.Split(DNSplitter, 3);
                    dn2 = userDn2.Split(DNSplitter, 3);
                    if (dn1.Length == 3 && dn2.Length == 3)
                    {
                        userDn1 = dn1[2];
                        userDn2 = dn2[2];
                    }
                }
            }
            return userDn1.Equals(userDn2, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Requires a "0x" or "0X" prefix and parses the rest as hex, so "0x10" gives 16. An empty
        /// string, a missing prefix or non-hex digits give the default value.
        /// </summary>
        static AcctTypes GetAcctType(string acctTypeStr)
        {
            if (string.IsNullOrEmpty(acctTypeStr))return default(AcctTypes);
            if (!acctTypeStr.StartsWith("0X", StringComparison.CurrentCultureIgnoreCase))return default(AcctTypes);
            try
            {
                return (AcctTypes)Int32.Parse(acctTypeStr.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return default(AcctTypes);
            }
        }

        public override int Priority
        {
            get { return 100; }
        }

        public override string Name
        {
            get { return ResString.Get(PSESubsystem.PSE, "$UserAppSearchName"); }
        }
    }
}
