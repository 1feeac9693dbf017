#region namespace references
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Obrotro.MfcomClient.WrapperTypes;
#endregion

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker
{
    #region class IMAUserSource
    /// <summary>
    /// Implementation of a user source that talks to IMA based farms.
    /// </summary>
    internal class IMAUserSource : IUserSource
    {
        /// <summary>
        /// Marks the start of a placeholder that runs to the next '*'. TranslateName swaps the
        /// whole placeholder for a resource string.
        /// </summary>
        public const string OBROTRO_PREFIX = "*OBROTRO_";

        #region instance data
        private Cmo.Farm.FarmCmo m_farm;
        private AcctAuth[] m_AAs;
        private Obrotro.MfcomClient.WrapperTypes.ImaCredentials m_defaultCreds;
        #endregion

        #region instantiation
        /// <summary>
        /// Creates a user source based on the given farm.  We'll use its
        /// ComFactory to do the actual work.
        /// </summary>
        /// <param name="farm">Host for our IMA connections.</param>
        internal IMAUserSource(Cmo.Farm.FarmCmo farm) { m_farm = farm; }
        /// <summary>
        /// Creates a user source based on the given farm.  We'll use its
        /// ComFactory to do the actual work.
        /// </summary>
        /// <param name="farm">Host for our IMA connections.</param>
        /// <param name="servers">Using only the servers in the given array.</param>
        internal IMAUserSource(Cmo.Farm.FarmCmo farm, string[] servers)
            : this(farm)
        {
            m_trustServers = servers;
        }
        #endregion

        /// <summary>
        /// Translates names that reference obrotro internal values.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        internal static string TranslateName(string name)
        {
            // Loops until no placeholder is left. The name is rebuilt on each pass, so the next
            // search starts again from the front.
            while (name.Contains(OBROTRO_PREFIX))
            {
                int index = name.IndexOf(OBROTRO_PREFIX);
                // The closing '*' is searched for after the opening one, and the substring keeps
                // both stars. For example, "x *OBROTRO_Foo* y" yields "*OBROTRO_Foo*", which is
                // looked up as "$OBROTRO_Foo".
                int rIndex = name.IndexOf('*', index + 1);
                var scString = name.Substring(index, rIndex - index + 1);
                var resStr = Core.ServiceManager.Services.ResString.Get(
                    Core.ServiceManager.Resources.PSESubsystem.IMAObjectPicker,
                    '$' + scString.Replace("*", ""));

                // Replace swaps every copy of this placeholder, so a repeated placeholder costs
                // one lookup.
                name = name.Replace(scString, resStr);
            }
            return name;
        }

        #region IUserSource
        #region public properties
        /// <summary>
        /// The user whose identity the user source should make use of.
        /// </summary>
        public Obrotro.MfcomClient.WrapperTypes.ImaCredentials Credentials
        {
            get { return m_defaultCreds; }
            set { m_defaultCreds = value; }
        }

        private System.Collections.Specialized.StringCollection m_servers
            = new System.Collections.Specialized.StringCollection();
        /// <summary>
        /// A list of servers to filter the user query.
        /// </summary>
        public System.Collections.Specialized.StringCollection Servers
        {
            get { return m_servers; }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Starts with an empty credentials object. GetCredentials binds it to each AA the first
        /// time that AA is used.
        /// </summary>
        public void Invoke()
        {
            Credentials = new Obrotro.MfcomClient.WrapperTypes.ImaCredentials();
        }

        public void TearDown()
        {
            lock (this)
            {
                m_AAs = null;
                m_defaultCreds.Password.Dispose();
                m_defaultCreds = null;
                foreach (var cred in m_creds.Values)
                {
                    cred.Password.Dispose();
                }
                m_creds = null;
            }
        }

        /// <summary>
        /// Returns the Account Authorities trusted by this farm.
        /// </summary>
        /// <returns></returns>
        public AcctAuth[] GetAAs()
        {
            // The AA list is built once and reused. Only TearDown clears it.
            if (m_AAs != null) return m_AAs;

            // m_trustServers is set only by the two-argument constructor, and it limits which
            // servers are asked for authorities.
            var aas = (m_trustServers == null) ? m_farm.ComFactory.GetAccountAuthorities()
                : m_farm.ComFactory.GetAccountAuthorities(m_trustServers);
            lock (this)
            {
                m_AAs = new AcctAuth[aas.Count];
                // m_creds is created here, so GetCredentials and ForgetCredentials need GetAAs to
                // have run first.
                m_creds = new Dictionary<string, Obrotro.MfcomClient.WrapperTypes.ImaCredentials>(aas.Count);
                for (int i = 0; i < aas.Count; ++i)
                {
                    m_AAs[i] = new AcctAuth(
                        aas[i],
                        IsServer(aas[i].Name),
                        IsValidServer(aas[i].Name));
                    // Cookie keeps the wrapper AccountAuthority, and the enumerate and lookup
                    // methods cast it back.
                    m_AAs[i].Cookie = aas[i];
                }
            }
            return m_AAs;
        }

        /// <summary>
        /// Returns the account with the given name in the given Account Authority.
        /// </summary>
        /// <param name="aa"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public UserAccount GetUser(AcctAuth aa, string name)
        {
            var aAuth = (Obrotro.MfcomClient.WrapperTypes.AccountAuthority)aa.Cookie;

            Account cookie;
            try
            {
                // ResolveAccountDNs fills this account in place. An empty UserId afterwards means
                // no match, and the method returns null.
                cookie = Account.CreateNew();
                cookie.AA = aAuth;
                cookie.Name = name;
                cookie.FriendlyName = aa.PrimaryName + @"\" + name;
                cookie.Type = Obrotro.MfcomClient.WrapperTypes.AcctTypes.ACCTTYPE_ALL;

                var t_accounts = new List<Obrotro.MfcomClient.WrapperTypes.Account>();
                t_accounts.Add(cookie);

                var accounts = new Obrotro.MfcomClient.WrapperTypes.ImaComAccountCollection(t_accounts);
                m_farm.ComFactory.ResolveAccountDNs(accounts, aAuth, GetCredentials(aAuth.Name));
                return string.IsNullOrEmpty(cookie.UserId) ? null
                    : new UserAccount(aa, cookie);
            }
            catch (COMException comEx)
            {
                // ErrorCode is an int. It is cast to uint so it can be compared with the high-bit
                // HRESULT constants below.
                uint hr = (uint)comEx.ErrorCode;
                switch (hr)
                {
                        // Could not find account
                    case 0x82126802:
                        return null;
                        // Invalid credentials
                    case 0x82126803:
                        // Drops this AA's cached credentials so the next call binds fresh ones,
                        // then reports the failure as UnauthorizedAccessException.
                        ForgetCredentials(aAuth.Name);
                        throw new UnauthorizedAccessException("Invalid credentials", comEx);
                    default:
                        throw;
                }
            }
        }

        /// <summary>
        /// Retrieves the user accounts in the Account Authority and displays them.
        /// </summary>
        /// <param name="aa"></param>
        /// <param name="displayUsers">The delegate that displays the accounts found.</param>
        /// <returns></returns>
        public bool EnumAAGroups(AcctAuth aa, ProgressiveDisplayDelegate displayUsers)
        {
            // CheckCache marks the collection as enumerated before the build starts. A second call
            // during a build replays whatever items exist so far.
            if (CheckCache(aa.Groups, displayUsers))
            {
                return true;
            }
            
            var aAuth = (Obrotro.MfcomClient.WrapperTypes.AccountAuthority)aa.Cookie;
            return BuildAccounts(aAuth, null, AcctTypes.ACCTTYPE_GROUP, aa, aa.Groups, displayUsers);
        }

        /// <summary>
        /// Retrieves the user accounts in the given folder and displays them.
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="displayUsers">The delegate that displays the accounts found.</param>
        /// <returns></returns>
        public bool EnumFolderGroups(FolderComboItem folder, ProgressiveDisplayDelegate displayUsers)
        {
            if (CheckCache(folder.Account.Groups, displayUsers)) return true;

            var choice = folder.Account.Cookie as Account;
            return BuildAccounts(choice.AA, choice, AcctTypes.ACCTTYPE_GROUP, folder, folder.Account.Groups, displayUsers);
        }

        /// <summary>
        /// Retrieves the user accounts in the Account Authority and displays them.
        /// </summary>
        /// <param name="aa"></param>
        /// <param name="displayUsers">The delegate that displays the accounts found.</param>
        /// <returns></returns>
        public bool EnumAAUsers(AcctAuth aa, ProgressiveDisplayDelegate displayUsers)
        {
            if (CheckCache(aa.Users, displayUsers)) return true;
            var aAuth = (Obrotro.MfcomClient.WrapperTypes.AccountAuthority)aa.Cookie;
            return BuildAccounts(aAuth, null, AcctTypes.ACCTTYPE_LOCALUSER | AcctTypes.ACCTTYPE_DOMAINUSER | AcctTypes.ACCTTYPE_USERFOLDER, aa, aa.Users, displayUsers);
        }

        /// <summary>
        /// Retrieves the user accounts in the given folder and displays them.
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="displayUsers">The delegate that displays the accounts found.</param>
        /// <returns></returns>
        public bool EnumFolderUsers(FolderComboItem folder, ProgressiveDisplayDelegate displayUsers)
        {
            if (CheckCache(folder.Account.Users, displayUsers)) return true;

            var choice = folder.Account.Cookie as Account;
            return BuildAccounts(choice.AA, choice, AcctTypes.ACCTTYPE_LOCALUSER | AcctTypes.ACCTTYPE_DOMAINUSER | AcctTypes.ACCTTYPE_USERFOLDER, folder, folder.Account.Users, displayUsers);
        }

        /// <summary>
        /// Looks up the UserIDs for a user.  This will be needed only when the user is
        /// detected to have been added to an enumerated user list.
        /// </summary>
        /// <param name="needIDs">The users to look up.</param>
        public void LookUpUsers(System.Collections.ObjectModel.ReadOnlyCollection<UserAccount> needIDs)
        {
            // Groups the accounts by authority, so each AA is resolved in one call with its own
            // credentials.
            var multipleAAs = new Dictionary<AccountAuthority, List<Account>>();
            foreach (var user in needIDs)
            {
                var a = (AccountAuthority)user.ParentAcctAuth.Cookie;
                var u = (Account)user.Cookie;
                if (!multipleAAs.ContainsKey(a)) multipleAAs[a] = new List<Account>();
                multipleAAs[a].Add(u);
            }
            foreach (var multipleAA in multipleAAs)
            {
                m_farm.ComFactory.ResolveAccountDNs(new Obrotro.MfcomClient.WrapperTypes.ImaComAccountCollection(multipleAA.Value),
                    multipleAA.Key, GetCredentials(multipleAA.Key.Name));
            }
            // UserIds are copied back only after every authority has been resolved. A failure
            // leaves every UserAccount unchanged.
            foreach (var user in needIDs)
            {
                var a = (Account)user.Cookie;
                user.UserId = a.UserId;
            }
        }
        #endregion
        #endregion

        #region private methods
        
        /// <summary>
        /// Returns true after replaying cached items. Otherwise it claims the collection by setting
        /// Enumerated under the lock, so only one caller builds it.
        /// </summary>
        private bool CheckCache(UserAccountCollection accounts, ProgressiveDisplayDelegate displayUsers)
        {
            lock (this)
            {
                if (accounts.Enumerated)
                {
                    displayUsers(accounts.ListViewItems);
                    return true;
                }
                accounts.Enumerated = true;
            }
            return false;
        }

        /// <summary>
        /// Returns false only for an unexpected failure. Missing credentials, a disconnected farm
        /// and success all return true.
        /// </summary>
        private bool BuildAccounts(
            Obrotro.MfcomClient.WrapperTypes.AccountAuthority aa,
            Account folder,
            AcctTypes flags,
            WinFormsControls.Forms.ImageComboBoxItem parent,
            UserAccountCollection siblings,
            ProgressiveDisplayDelegate displayUsers)
        {
            // Without credentials there is nothing to enumerate; the main dialog
            // already shows the proper information.
            if (Credentials == null)
            {
                // The collection stays marked as enumerated and empty, so later calls replay
                // nothing.
                return true;
            }

            try
            {
                var accounts = m_farm.ComFactory.EnumerateAccounts(aa, folder, flags, GetCredentials(aa.Name));
                // Each page is shown as it arrives, and siblings gathers the items across all
                // pages.
                displayUsers(ConvertAccounts(parent, siblings, accounts));

                // ContinueAccountEnumeration returns the next page. The loop ends when a page is
                // no longer Incomplete.
                while (accounts.Incomplete)
                {
                    accounts = m_farm.ComFactory.ContinueAccountEnumeration(accounts);
                    displayUsers(ConvertAccounts(parent, siblings, accounts));
                }

                return true;
            }
            catch (OperationCanceledException)
            {
                // A cancel discards the partial list and clears the flag, so the next request
                // starts over. The exception still reaches the caller.
                lock (this)
                {
                    siblings.Clear();
                    siblings.Enumerated = false;
                }
                throw;
            }
            catch (ObjectDisposedException)
            {
                // The farm has been disconnected, so don't bother trying
                // to ferret this out...
                return true;
            }
            catch (System.Exception x)
            {
                Core.ServiceManager.Services.Exception.DumpException(x);
                lock (this)
                {
                    // The AA's credentials are forgotten and the flag is cleared, so a retry binds
                    // fresh credentials and enumerates again.
                    ForgetCredentials(aa.Name);
                    siblings.Enumerated = false;
                }
                return false;
            }
        }

        /// <summary>
        /// Each UserAccount keeps the wrapper Account as its Cookie, which LookUpUsers and GetUser
        /// rely on.
        /// </summary>
        private static System.Collections.ObjectModel.ReadOnlyCollection<System.Windows.Forms.ListViewItem> ConvertAccounts(
            WinFormsControls.Forms.ImageComboBoxItem parent,
            UserAccountCollection siblings,
            Obrotro.MfcomClient.WrapperTypes.ImaComAccountCollection accounts)
        {
            var choices = new UserAccount[accounts.Count];
            for (int i = 0; i < accounts.Count; ++i)
            {
                choices[i] = new UserAccount(parent, accounts[i]);
                choices[i].Cookie = accounts[i];
                siblings.Add(choices[i]);
            }
            return new System.Collections.ObjectModel.ReadOnlyCollection<System.Windows.Forms.ListViewItem>(choices);
        }

        private bool IsServer(string name)
        { 
            return m_farm.Servers.Contains(name);
        }

        /// <summary>
        /// With no server filter, every farm server is valid. With a filter, a name must be both a
        /// farm server and in the filter.
        /// </summary>
        private bool IsValidServer(string name)
        {
            if (m_servers.Count > 0) return IsServer(name) && m_servers.Contains(name); 
            else return IsServer(name);
        }

        private IDictionary<string, Obrotro.MfcomClient.WrapperTypes.ImaCredentials> m_creds;
        private string[] m_trustServers;
        /// <summary>
        /// Gets the default credentials for an AA.  This will convert the
        /// pending credentials to an actual credentials for this AA.
        /// </summary>
        /// <param name="aa">The AA that an operation is against.</param>
        /// <returns>The default credentials for the AA.</returns>
        private Obrotro.MfcomClient.WrapperTypes.ImaCredentials GetCredentials(string aa)
        {
            lock (this)
            {
                // The first use of an AA maps it to the current default credentials object itself,
                // so later changes to that object apply to it.
                if (!m_creds.ContainsKey(aa))
                {
                    m_creds[aa] = Credentials;
                    return Credentials;
                }
                return m_creds[aa];
            }
        }

        /// <summary>
        /// Forgets the credentials for the AA.  Occurs when the credentials fail
        /// to enumerate anything.
        /// </summary>
        /// <param name="aa">The AA whose credentials to forget.</param>
        private void ForgetCredentials(string aa)
        {
            lock (this)
            {
                if (m_creds.ContainsKey(aa))
                {
                    var cred = m_creds[aa];
                    // Only the shared default is replaced, and its password is disposed only when
                    // no other AA still maps to it. Other AAs mapped to the previous object keep
                    // that mapping.
                    if (cred == m_defaultCreds)
                    {
                        if (m_creds.Values.Count(c => c == cred) == 1) m_defaultCreds.Password.Dispose();
                        m_defaultCreds = new Obrotro.MfcomClient.WrapperTypes.ImaCredentials();
                    }
                    m_creds.Remove(aa);
                }
            }
        }
        #endregion
    }
    #endregion
}
