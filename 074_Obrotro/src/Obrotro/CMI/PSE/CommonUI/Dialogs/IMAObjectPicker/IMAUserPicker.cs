namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker
{
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.CmiLib.CustomControls.UserGroupControl;
    using Obrotro.CMI.PSE.Cmo.Farm;
    using Obrotro.CMI.PSE.Core.Interfaces;
    using Obrotro.CMI.PSE.Core.ServiceManager;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
    using Obrotro.CMI.PSE.Core.Resources;
    using Obrotro.CMI.PSE.Core.CommonUI.Dialogs.CredUI;
    using Obrotro.MfcomClient.WrapperTypes;
    using Obrotro.WinFormsControls.Forms;
    using MetaFrameCOM;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Reflection;
    using System.Security;
    using System.Threading;
    using System.Windows.Forms;
    using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

    /// <summary>
    /// Picks users and groups from the account authorities of a farm.
    /// </summary>
    public class IMAUserPicker : IPseObjectPicker, IObjectPicker, IDisposable
    {
        /// <summary>
        /// Name to look-up this picker in the Singleton
        /// </summary>
        public const string PickerName = "IMAObjectPicker";

        /// <summary>
        /// This list is built once, on the first UserIcons access, and shared by all instances and
        /// callers. Images taken from it must not be disposed.
        /// </summary>
        private static ImageList s_icons;

        /// <summary>
        /// Holds the display name
        /// </summary>
        private string m_displayName = null;
        private UserGroupControl m_parent = null;

        private IIMAObjectPickerUI m_ui;
        private ITypeNamesUI m_typeNamesUI;

        private IUserSource m_source;
        private bool m_showUsers = false;

        private ArrayList m_AAFilter;

        /// <summary>
        /// This cache is filled only by CheckName, keyed case-insensitively by the name as typed.
        /// LookupUser reads it with the indexer, which throws KeyNotFoundException for a name not
        /// stored there, so names must pass CheckNames first.
        /// </summary>
        private readonly Dictionary<string, UserAccount> m_userLookup =
            new Dictionary<string, UserAccount>(StringComparer.CurrentCultureIgnoreCase);

        /// <summary>
        /// This is true only while the picker dialog is showing. ListAA stops prompting for
        /// credentials once it turns false.
        /// </summary>
        private bool m_active = false;

        /// <summary>
        /// Static method to defer access to UserAccount internals,
        /// while preserving usefulness of this class outside of PSE
        /// context. Legacy code being what it is, some of that usage
        /// requires access to internals of the UserAccount (MFCOM)
        /// object. Since it uses the concrete-typed object, there is
        /// no way to work around the problem, so we disable the check.
        /// When we are fully MFCOM-free, the shim of UserAccount can be
        /// removed, retiring this method entirely.
        /// </summary>
        /// <param name="user">The identity of a user</param>
        /// <returns>An AA type</returns>
        [CLSCompliant(false)]
        public static MFAccountAuthorityType GetAAType(IIdentity user)
        {
            // An identity that is not a UserAccount yields 0.
            UserAccount account = user as UserAccount;
            if (account == null)
            {
                return 0;
            }
            return account.MfAAType;
        }

        /// <summary>
        /// See the comments in <see cref="GetAAType"/>. This is another
        /// shim around UserAccount to retrieve internal state.
        /// </summary>
        /// <param name="user">The identity of a user</param>
        /// <returns>The account type of the user</returns>
        [CLSCompliant(false)]
        public static MetaFrameAccountType GetUserType(IIdentity user)
        {
            // An identity that is not a UserAccount yields 0.
            UserAccount account = user as UserAccount;
            if (account == null)
            {
                return 0;
            }
            return account.MfAcctType;
        }

        /// <summary>
        /// Shared image list of icons for use by owning
        /// user forms that display users and groups.
        /// </summary>
        public static ImageList UserIcons
        {
            get
            {
                if (s_icons == null)
                {
                    s_icons = new ImageList();
                    // warning: the indices into the array are hard-coded in the mapping from
                    // account type to index into this array, and it's also hard-coded
                    // throughout the PSE. DO NOT CHANGE OR REORDER!
                    s_icons.Images.Add(ServiceManager.Services.ResIcon.GetCachedImage(
                        UserImages.Domain, IconType.Small, IconColorDepth.Color8));
                    s_icons.Images.Add(ServiceManager.Services.ResIcon.GetCachedImage(
                        UserImages.Builtin, IconType.Small, IconColorDepth.Color8));
                    s_icons.Images.Add(ServiceManager.Services.ResIcon.GetCachedImage(
                        UserImages.CommonPrimaryInstance, IconType.Small, IconColorDepth.Color8));
                    s_icons.Images.Add(ServiceManager.Services.ResIcon.GetCachedImage(
                        UserImages.Computer, IconType.Small, IconColorDepth.Color8));
                    s_icons.Images.Add(ServiceManager.Services.ResIcon.GetCachedImage(
                        UserImages.Tree, IconType.Small, IconColorDepth.Color8));
                    s_icons.Images.Add(ServiceManager.Services.ResIcon.GetCachedImage(
                        Obrotro.CMI.PSE.Core.Resources.IconId.User, IconType.Small, IconColorDepth.Color8));
                    s_icons.Images.Add(ServiceManager.Services.ResIcon.GetCachedImage(
                        UserImages.UserGroup, IconType.Small, IconColorDepth.Color8));
                    s_icons.Images.Add(ServiceManager.Services.ResIcon.GetCachedImage(
                        UserImages.DomainLocalGroup, IconType.Small, IconColorDepth.Color8));
                    s_icons.Images.Add(ServiceManager.Services.ResIcon.GetCachedImage(
                        UserImages.UniversalGroup, IconType.Small, IconColorDepth.Color8));
                    s_icons.Images.Add(ServiceManager.Services.ResIcon.GetCachedImage(
                        UserImages.Container, IconType.Small, IconColorDepth.Color8));
                    s_icons.Images.Add(ServiceManager.Services.ResIcon.GetCachedImage(
                        UserImages.Org, IconType.Small, IconColorDepth.Color8));
                    s_icons.Images.Add(ServiceManager.Services.ResIcon.GetCachedImage(
                        UserImages.OrgUnit, IconType.Small, IconColorDepth.Color8));
                    s_icons.Images.Add(ServiceManager.Services.ResIcon.GetCachedImage(
                        UserImages.Alias, IconType.Small, IconColorDepth.Color8));
                    s_icons.Images.Add(ServiceManager.Services.ResIcon.GetCachedImage(
                        UserImages.Country, IconType.Small, IconColorDepth.Color8));
                    s_icons.Images.Add(ServiceManager.Services.ResIcon.GetCachedImage(
                        UserImages.Locality, IconType.Small, IconColorDepth.Color8));
                    s_icons.Images.Add(ServiceManager.Services.ResIcon.GetCachedImage(
                        Obrotro.CMI.PSE.Core.Resources.IconId.Folder, IconType.Small, IconColorDepth.Color8));
                }
                return s_icons;
            }
        }

        /// <summary>
        /// Use this to get the associated image for the object type.
        /// </summary>
        /// <param name="type">An MFCOM user type bitmask</param>
        /// <returns>The image for that type, from <see cref="UserIcons"/>.
        ///     Do NOT dispose this image, as it is from a shared pool.</returns>
        [CLSCompliant(false)]
        public static Image IconFor(MetaFrameAccountType type)
        {
            // The image comes from the shared list, so the caller must not dispose it.
            return UserIcons.Images[ImageIndexFor(type)];
        }

        /// <summary>
        /// Use this to get the associated index into <see cref="UserIcons"/>
        /// for the object type.
        /// </summary>
        /// <param name="type">An MFCOM user type bitmask</param>
        /// <returns>The index for that type</returns>
        [CLSCompliant(false)]
        public static int ImageIndexFor(MetaFrameAccountType type)
        {
            // The results are positions in UserIcons. Unlisted types fall back to 5, the user
            // image.
            switch (type)
            {
                case (MetaFrameAccountType)6:
                    return 7;
                case (MetaFrameAccountType)2:
                    return 5;
                case (MetaFrameAccountType)7:
                    return 15;
                case (MetaFrameAccountType)4:
                    return 6;
                case (MetaFrameAccountType)3:
                    return 6;
                case (MetaFrameAccountType)1:
                    return 5;
                case (MetaFrameAccountType)5:
                    return 8;
                default:
                    return 5;
            }
        }

        /// <summary>
        /// Use this to get the associated index into <see cref="UserIcons"/>
        /// for the effective object type of the AA type bitmask.
        /// </summary>
        /// <param name="type">An AA type bitmask</param>
        /// <returns>The index for that type</returns>
        public static int ImageIndexFor(AcctTypes type)
        {
            // The first flag found decides the image, so the order of these checks sets precedence
            // when several flags are set.
            if ((type & AcctTypes.ATBuiltin) != 0)
            {
                return 12;
            }
            if ((type & AcctTypes.ATAlias) != 0)
            {
                return 10;
            }
            if ((type & AcctTypes.ATServerLocal) != 0)
            {
                return 11;
            }
            if ((type & AcctTypes.ATAnonymous) != 0)
            {
                return 11;
            }
            if ((type & AcctTypes.ATDomain) != 0)
            {
                return 13;
            }
            if ((type & AcctTypes.ATPrimary) != 0)
            {
                return 14;
            }
            if ((type & AcctTypes.ATUnknown) != 0)
            {
                return 15;
            }
            // The group flags are consulted only when none of the flags above are set. A group
            // with neither local nor non-local flag gets index 6.
            if ((type & AcctTypes.ATval_IsGroup) != 0)
            {
                if ((type & AcctTypes.ATval_IsLocalGroup) != 0)
                {
                    return 7;
                }
                if ((type & AcctTypes.ATval_IsNonLocalGroup) != 0)
                {
                    return 8;
                }
                return 6;
            }
            return 5;
        }

        /// <summary>
        /// Create a public untrusted instance that uses any IMA server
        /// to query for all users.
        /// </summary>
        /// <param name="farm"></param>
        public IMAUserPicker(FarmCmo farm)
            : this(farm, true)
        {
        }

        /// <summary>
        /// Create a public untrusted instance that uses any IMA server
        /// to query for all users.
        /// </summary>
        /// <param name="farm"></param>
        /// <param name="parent">Target object for final selection of users
        ///     and callback when one needs to be switched to the other UI.</param>
        public IMAUserPicker(FarmCmo farm, UserGroupControl parent)
            : this(farm, true)
        {
            Parent = parent;
        }

        /// <summary>
        /// Create a public untrusted instance that uses any IMA server
        /// to query for all users.
        /// </summary>
        /// <param name="farm"></param>
        /// <param name="multiSelect">True to select use the multi-select UI,
        ///     False to use the single-user-select UI.</param>
        public IMAUserPicker(FarmCmo farm, bool multiSelect)
        {
            m_source = new IMAUserSource(farm);
            if(multiSelect) {
                m_source = new IMAUserSource(farm);
                m_ui = new IMAObjectPickerUI(this);
                m_typeNamesUI = new TypeNamesUI(this);
             }
             else
             {
                // In single-select mode users are listed by default, and one object serves as both
                // the picker UI and the type-names UI.
                m_showUsers = true;
                SingleSelectUI singleSelect = new SingleSelectUI(this);
                m_ui = singleSelect;
                m_typeNamesUI = singleSelect;
            }
        }

        /// <summary>
        /// Create a public trusted instance that uses a given list of servers
        /// to look-up AAs and users. You should also use this to make your
        /// UI look like all other PSE dialogs.
        /// </summary>
        /// <param name="farm"></param>
        /// <param name="servers">The complete list of server names,
        ///     one of which must be used to locate XAws services for queries.</param>
        public IMAUserPicker(FarmCmo farm, string[] servers)
        {
            m_source = new IMAUserSource(farm, servers);
            m_ui = new IMAObjectPickerUI(this);
            m_typeNamesUI = new TypeNamesUI(this);
        }

        /// <summary>
        /// Internal constructor for testing.
        /// </summary>
        /// <param name="source">A user source</param>
        /// <param name="ui">A UI for the multi-user selection page</param>
        /// <param name="typeUI">A type names dialog</param>
        internal IMAUserPicker(IUserSource source, IIMAObjectPickerUI ui,
            ITypeNamesUI typeUI)
        {
            m_source = source;
            // A null argument falls back to the standard UI, so tests can replace only one of the
            // two.
            m_ui = ui == null ? new IMAObjectPickerUI(this) : ui;
            m_typeNamesUI = typeUI == null ? new TypeNamesUI(this) : typeUI;
        }

        #region IPseObjectPicker Members

        /// <summary>
        /// Set the displayed title of the dialog.
        /// </summary>
        public void SetDialogTitle(string title)
        {
            m_ui.SetDialogTitle(title);
        }

        /// <summary>
        /// Do not show the AAs of given type restriction and any
        /// users within them. By default, all are shown.
        /// <para>Do not call this before calling any ShowAA*.</para>
        /// </summary>
        /// <param name="type">The AA filter</param>
        public void HideAAType(AATypeFilter type)
        {
            // The first call to HideAAType starts from all four filter types and then removes one.
            // If ShowAAType ran first, the list holds only the shown types and this removes from
            // those.
            if (null == m_AAFilter)
            {
                m_AAFilter = new ArrayList(6);
                m_AAFilter.Add(AATypeFilter.ActiveDirectory);
                m_AAFilter.Add(AATypeFilter.Builtin);
                m_AAFilter.Add(AATypeFilter.LocalServers);
                m_AAFilter.Add(AATypeFilter.NDS);
            }
            m_AAFilter.Remove(type);
        }

        /// <summary>
        /// Show the AAs of given type and any users within them.
        /// <para>By default, all are shown.</para>
        /// </summary>
        /// <param name="type">The AA filter</param>
        public void ShowAAType(AATypeFilter type)
        {
            // The first call switches from showing every AA (null filter) to showing only the
            // listed types. Duplicate entries do no harm, because FilterAA stops at the first
            // match.
            if (null == m_AAFilter)
            {
                m_AAFilter = new ArrayList();
            }
            m_AAFilter.Add(type);
        }

        /// <summary>
        /// Show the local users of the AA with the specified servers
        /// included in the list of server names.
        /// <para>The added server name to the list of local servers</para>
        /// <seealso cref="HideAAType"/>
        /// </summary>
        /// <param name="server">A server name</param>
        public void ShowLocalUsersForServer(string server)
        {
            if (null == m_AAFilter)
            {
                m_AAFilter = new ArrayList();
            }
            // LocalServers is added once, so repeated calls only grow the server list.
            if (!m_AAFilter.Contains(AATypeFilter.LocalServers))
            {
                m_AAFilter.Add(AATypeFilter.LocalServers);
            }
            m_source.Servers.Add(server);
        }

        /// <summary>
        /// Indicates whether or not any AAs are available for being picked.
        /// </summary>
        public bool HasAAs
        {
            get { return FilterAA().Length > 0; }
        }

        /// <summary>
        /// Get an identifier for this IObjectPicker as being
        /// of type Users.
        /// </summary>
        public string Name
        {
            get { return PickerName; }
        }

        /// <summary>
        /// Get or set the beautified name of this picker.
        /// </summary>
        public string DisplayName
        {
            get { return m_displayName; }
            set { m_displayName = value; }
        }

        /// <summary>
        /// Access to a set of icons useful for displaying type of users
        /// and groups.
        /// </summary>
        public System.Windows.Forms.ImageList ImageList
        {
            get { return m_ui.GetIcons(); }
        }

        /// <summary>
        /// Present a dialog for choosing users from AA groups.
        /// <para>Users already held by <see cref="Parent"/> are left out
        /// of the result.</para>
        /// </summary>
        /// <param name="handle">The window handle of the PSE dialog</param>
        /// <returns>The set of identity objects, with the generic names
        /// and the user ID for each.</returns>
        public Obrotro.CMI.CmiInterface.CollectionOfIIdentity InvokeDialog(
            IntPtr handle)
        {
            try
            {
                // The source is prepared before the dialog shows. Afterwards the configured users
                // are reset, the source is torn down and the AAs are cleared, so the next
                // InvokeDialog starts from an empty state.
                m_source.Invoke();

                m_active = true;
                DialogResult result = m_ui.ShowDialog(new MyWindow(handle));
                m_active = false;

                // Any result other than OK yields an empty collection.
                Obrotro.CMI.CmiInterface.CollectionOfIIdentity users =
                    result == DialogResult.OK
                        ? m_ui.ConfiguredUsers
                        : new Obrotro.CMI.CmiInterface.CollectionOfIIdentity();

                m_ui.ConfiguredUsers = new Obrotro.CMI.CmiInterface.CollectionOfIIdentity();
                m_source.TearDown();
                m_ui.AAs = null;

                if (users.Count == 0 || null == Parent || null == Parent.AllObjects)
                {
                    return users;
                }

                // Already-held identities are matched by Name against each result's Text.
                // List.Contains compares ordinally and case-sensitively. The cast assumes every
                // result is a UserAccount.
                List<string> already = new List<string>();
                foreach (IIdentity id in Parent.AllObjects)
                {
                    already.Add(id.Name);
                }
                // Walking backwards keeps RemoveAt from shifting entries that have not been
                // checked yet.
                for (int i = users.Count - 1; 0 <= i; i--)
                {
                    if (already.Contains(((UserAccount)users[i]).Text))
                    {
                        users.RemoveAt(i);
                    }
                }
                
                return users;
            }
            catch (Exception e)
            {
                // Any failure is shown to the user and reported as an empty selection, never
                // thrown to the caller.
                ServiceManager.Services.Exception.DisplayExceptionError(new MyWindow(handle), e,
                    ServiceManager.Services.ResString.Get(PSESubsystem.PSECommonUI, "$FailedGetUsersText"),
                    ServiceManager.Services.ResString.Get(PSESubsystem.PSECommonUI, "$FailedGetUsersTitle"));
                return new Obrotro.CMI.CmiInterface.CollectionOfIIdentity();
            }
        }

        #endregion

        /// <summary>
        /// Target object for final selection of users
        /// and callback when one needs to be switched to the other UI.
        /// </summary>
        public UserGroupControl Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        /// <summary>
        /// Internal function for <see cref="Parent"/> userUI to control
        /// if users are fetched as well as the groups in each AA.
        /// </summary>
        /// <param name="show">True to get users, false to just get groups.</param>
        internal void ShowUsers(bool show)
        {
            // An unchanged setting returns early, so the current AA is not enumerated again.
            if (m_showUsers == show)
            {
                return;
            }

            m_showUsers = show;
            ListAA(m_ui.SelectedAA);
        }

        /// <summary>
        /// Internal function for generating a fake AA full of users
        /// as dictated by the folder select results.
        /// </summary>
        /// <param name="ua"></param>
        internal void SelectFolder(UserAccount ua)
        {
            // insert the new FolderComboItem if it doesn't exist
            FolderComboItem key = new FolderComboItem(ua);
            ArrayList aas = new ArrayList(m_ui.AAs);
            if (!aas.Contains(key))
            {
                // the folder goes right after its AA, or at the end
                int idx = aas.IndexOf(ua.Parent, 0);
                if (idx == -1)
                {
                    idx = aas.Count - 1;
                }
                aas.Insert(idx + 1, key);
                m_ui.AAs = (ImageComboBoxItem[])aas.ToArray(typeof(ImageComboBoxItem));
            }
            // The folder is selected even when it was already in the list.
            m_ui.SelectedAA = key;
        }

        /// <summary>
        /// Internal function to list groups in a specific AA.
        /// </summary>
        /// <param name="aaOrFolder">The AA or FolderComboItem</param>
        internal void ListAA(ImageComboBoxItem aaOrFolder)
        {
            AcctAuth aa = aaOrFolder as AcctAuth;
            if (aa != null)
            {
                ListAA(aa);
                return;
            }

            FolderComboItem folder = aaOrFolder as FolderComboItem;
            if (folder != null)
            {
                ListFolder(folder);
                return;
            }

            // Neither an AA nor a folder: list the AAs themselves
            AcctAuth[] aas = FilterAA();
            List<ListViewItem> items = new List<ListViewItem>(aas.Length);
            ListViewItem newitem;
            foreach (AcctAuth item in aas)
            {
                newitem = new ListViewItem(item.Text, item.ImageIndex);
                newitem.Tag = item;
                items.Add(newitem);
            }
            m_ui.BeginAvailableUserUpdate();
            m_ui.AddAvailableUsers(new ReadOnlyCollection<ListViewItem>(items));
            m_ui.EndAvailableUserUpdate();
        }

        /// <summary>
        /// Internal function for <see cref="Parent"/> UI update when
        /// this UI changes.
        /// </summary>
        /// <param name="newUsers"></param>
        internal void AddUsers(IList newUsers)
        {
            CollectionOfIIdentity existing = m_ui.ConfiguredUsers;
            ArrayList users = new ArrayList(existing.Count + newUsers.Count);

            // if we don't have the real names, we need the User IDs:
            // add to this list so we can pre-fetch them
            List<UserAccount> need_user_ids = new List<UserAccount>();

            foreach (ListViewItem item in newUsers)
            {
                bool found = false;
                foreach (IIdentity other in existing)
                {
                    // Identities in the configured list are assumed to also be ListViewItems, and
                    // duplicates are decided by ListViewItem.Equals.
                    ListViewItem test = (ListViewItem)other;
                    if (test.Equals(item))
                    {
                        found = true;
                        break;
                    }
                }
                // don't add duplicates
                if (!found)
                {
                    // A clone is added so the item stays unchanged in the available list. Only the
                    // clone is switched to the full name.
                    UserAccount user = (UserAccount)item.Clone();
                    user.UseFullName();
                    users.Add(user);
                    if (String.IsNullOrEmpty(user.UserId))
                    {
                        need_user_ids.Add(user);
                    }
                }
                // always de-select the original
                item.Selected = false;
            }
            // don't bother doing anything if there are no new entries
            if (users.Count == 0)
            {
                return;
            }

            // All missing user IDs are fetched in one batch before the configured list is rebuilt.
            if (0 < need_user_ids.Count)
            {
                FetchUserIDs(new ReadOnlyCollection<UserAccount>(need_user_ids));
            }

            // now add all the ones we have
            users.AddRange(existing);
            // The old and new entries are merged and sorted together, which requires the entries
            // to be comparable with each other.
            users.Sort();
            m_ui.ConfiguredUsers = new CollectionOfIIdentity(
                (IIdentity[])users.ToArray(typeof(IIdentity)));
        }

        /// <summary>
        /// Internal function for <see cref="Parent"/> UI events.
        /// </summary>
        internal void LaunchTypeNames()
        {
            // The type-names dialog always opens with one empty row. CheckNames skips empty names,
            // so that row never fails the check.
            string[] empty = new string[] { "" };
            m_typeNamesUI.Users = empty;
            if (m_typeNamesUI.ShowDialog(m_ui.Window) == DialogResult.OK)
            {
                string[] names = m_typeNamesUI.Users;
                ArrayList users = new ArrayList(names.Length);
                foreach (string username in names)
                {
                    if (String.IsNullOrEmpty(username))
                    {
                        continue;
                    }
                    // Each typed name must already be in m_userLookup from CheckNames.
                    users.Add(LookupUser(username));
                }
                AddUsers(users);
            }
        }

        /// <summary>
        /// Internal function for <see cref="Parent"/> CheckNames method.
        /// </summary>
        /// <param name="name">The user name</param>
        /// <returns>The matching entry, if found within callback iterations.</returns>
        internal UserAccount LookupUser(string name)
        {
            return m_userLookup[name];
        }

        /// <summary>
        /// Internal function for <see cref="Parent"/> UI events.
        /// </summary>
        internal bool CheckNames()
        {
            bool succ = true;
            foreach (string username in m_typeNamesUI.Users)
            {
                if (String.IsNullOrEmpty(username))
                {
                    continue;
                }

                // The check may show a modal credential dialog, so it runs
                // on a worker while this thread keeps pumping messages.
                object result = null;

                // CheckName may have to create and show a credential dialog through Invoke on the
                // UI window. Running it on a worker while this thread sleeps in 100 ms steps and
                // calls Application.DoEvents lets the UI thread service those Invoke calls. A
                // plain blocking wait here would leave them stuck forever.
                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    bw.DoWork += delegate(object sender, DoWorkEventArgs e)
                    {
                        result = CheckName(username);
                    };
                    bw.RunWorkerAsync();
                    while (bw.IsBusy)
                    {
                        Thread.Sleep(100);
                        Application.DoEvents();
                    }
                }
                // a failure of the worker is thrown here
                Exception exception = result as Exception;
                if (null != exception)
                {
                    throw new TargetInvocationException(exception);
                }

                ErrorType error = (ErrorType)result;
                if (ErrorType.Success != error)
                {
                    succ = false;
                    if (false == m_typeNamesUI.ShowError(username, error))
                    {
                        // do not go on with the next name
                        break;
                    }
                }
            }
            return succ;
        }

        /// <summary>
        /// Convenience function to present a dialog to receive NT credentials.
        /// </summary>
        /// <param name="parent">The parent window that owns the modal dialog</param>
        /// <param name="invoker">The control that begat the events</param>
        /// <param name="cd">The credential box, which may already be
        /// initialized with the last cached name/password, if the user
        /// wanted to cache it.</param>
        /// <param name="aaName">The name of the AA (a.k.a. domain)
        ///     of the DomainUser class instance to get credentials for.</param>
        /// <param name="creds">Optional output param, the set of user name and
        ///     password that the user entered, each non-null only if OK returned.</param>
        /// <returns>The dialog result reported by the credential box after being
        ///     dismissed.</returns>
        public static DialogResult FetchCreds(
            IWin32Window parent, ISynchronizeInvoke invoker,
            ICredentialDialog cd, string aaName, out ImaCredentials creds)
        {
            if (invoker == null) throw new ArgumentNullException("invoker");
            if (cd == null) throw new ArgumentNullException("cd");

            // Out parameters cannot be captured by an anonymous method. The call is therefore
            // repeated on the invoker's thread into locals, and those are copied out afterwards.
            if (invoker.InvokeRequired)
            {
                // Woah, in order to synchronously set more than one out param,
                // we have to reexecute within the context of the thread issuing
                // our calling context...
                DialogResult result = DialogResult.None;
                ImaCredentials tempCreds = null;
                invoker.Invoke(new MethodInvoker(
                    delegate()
                    {
                        result = FetchCreds(parent, invoker, cd, aaName, out tempCreds);
                    }
                ), null);

                creds = tempCreds;
                return result;
            }

            creds = null;
            try
            {
                DialogResult result = cd.ShowDialog(parent);

                if (result == DialogResult.OK)
                {
                    // Get the username and any domain in the right place
                    string username = cd.UserName;
                    if (username.Length == 0)
                    {
                        // Reject the empty name and show the dialog again.
                        cd.ConfirmCredential(false);
                        // An empty name is rejected and the dialog is shown again by recursion.
                        // Each further rejection adds one more call level until the user enters a
                        // name or cancels.
                        return FetchCreds(parent, invoker, cd, aaName, out creds);
                    }
                    int idx = username.IndexOf('@'); // User passed in UPN format.
                    if (idx != -1)
                    {
                        // Passing in username as UPN format will crash IMA,
                        // so we convert the name to domain\user.
                        string user = username.Substring(0, idx);
                        string domain = username.Substring(idx + 1);
                        username = domain + "\\" + user;
                    }
                    else if (!username.Contains("\\"))
                    {
                        // A bare name with no AA name to prefix is rejected and the dialog is
                        // asked again.
                        if (String.IsNullOrEmpty(aaName))
                        {
                            // No domain to use: reject and ask again.
                            cd.ConfirmCredential(false);
                            return FetchCreds(parent, invoker, cd, aaName, out creds);
                        }
                        // GUI is not idempotent with respect to AA name since
                        // credentialbox will strip out a preceding domain name
                        // in the account. It will store the value in a private
                        // member. Therefore, we are responsible for putting
                        // it back together.
                        username = aaName + "\\" + username;
                    }
                    creds = new ImaCredentials(username, cd.Password);
                }
                return result;
            }
            catch (VerificationException ex)
            {
                // The running process may not get the full assemblies as
                // installed, which results in a security exception here.
                // Dump the exception and move on.
                ServiceManager.Services.Exception.DumpException(ex);
                return DialogResult.Cancel;
            }
            catch (ArgumentException ex)
            {
                // SDD-CL94JQ9YL: Avoid KO when clicking OK button
                // with invalid user name char;
                ServiceManager.Services.Exception.DumpException(ex);
                return DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Helper to wrap the filter selection for the underlying source.
        /// </summary>
        /// <returns></returns>
        internal AcctAuth[] FilterAA()
        {
            return FilterAA(m_source.GetAAs());
        }

        /// <summary>
        /// Internal method for testing; does not interfere with
        /// state and only depends on the filter itself.
        /// </summary>
        /// <param name="aas"></param>
        /// <returns></returns>
        internal AcctAuth[] FilterAA(AcctAuth[] aas)
        {
            // A null filter returns the input array itself, unfiltered.
            if (m_AAFilter == null)
            {
                return aas;
            }
            ArrayList list = new ArrayList(aas.Length);
            foreach (AcctAuth aa in aas)
            {
                // An AA is added at most once even if several filter entries match it, and the
                // input order is kept.
                foreach (AATypeFilter type in m_AAFilter)
                {
                    bool match = false;
                    switch (type)
                    {
                        case AATypeFilter.NDS:
                            match = (aa.Type ==
                                (MFAccountAuthorityType)2);
                            break;
                        case AATypeFilter.ActiveDirectory:
                            // Entries of this type that are servers or builtin pass only through
                            // the LocalServers or Builtin filters.
                            match = (aa.Type ==
                                (MFAccountAuthorityType)1)
                                && !aa.IsServer && !aa.IsBuiltin;
                            break;
                        case AATypeFilter.LocalServers:
                            match = aa.IsValidServer;
                            break;
                        case AATypeFilter.Builtin:
                            match = aa.IsBuiltin;
                            break;
                    }
                    if (match)
                    {
                        list.Add(aa);
                        break;
                    }
                }
            }
            return (AcctAuth[])list.ToArray(typeof(AcctAuth));
        }

        internal void FetchUserIDs(ReadOnlyCollection<UserAccount> users)
        {
            m_source.LookUpUsers(users);
        }

        private void ListAA(AcctAuth aa)
        {
            // do not show folders on manual AA selection
            m_ui.RemoveFolderAAs();

            m_ui.BeginAvailableUserUpdate();
            bool result = m_source.EnumAAGroups(aa,
                m_ui.AddAvailableUsers);
            if (!result)
            {
                using (ICredentialDialog cd = CreateCredentialDialog(aa.Text))
                {
                    // The loop keeps asking for credentials until enumeration succeeds, the user
                    // cancels, or the picker dialog has closed (m_active false). It also stops
                    // with OperationCanceledException once the selected AA is no longer this one.
                    while (!result)
                    {
                        // cheesy trick for cancel-while-processing
                        AcctAuth sanity = m_ui.SelectedAA as AcctAuth;
                        // The selection can change while the credential dialog is up. In that case
                        // the rest of this listing is abandoned rather than filled into a list the
                        // user has moved away from.
                        if ((null == sanity) || (sanity != aa))
                        {
                            throw new OperationCanceledException();
                        }

                        ImaCredentials creds;
                        if (!m_active ||
                            DialogResult.OK !=
                            FetchCreds(m_ui.Window, m_ui.Window, cd, aa.PrimaryName, out creds))
                        {
                            m_ui.EndAvailableUserUpdate();
                            return;
                        }
                        // The credentials stay on the source, so later queries in this session
                        // reuse them.
                        m_source.Credentials = creds;
                        result = m_source.EnumAAGroups(aa,
                            m_ui.AddAvailableUsers);
                        // This tells the credential box whether the entered pair worked, before
                        // the loop decides whether to ask again.
                        cd.ConfirmCredential(result);
                    }
                }
            }
            // Users are listed only after the groups of the AA were enumerated successfully, and
            // they are appended after the groups.
            if (m_showUsers)
            {
                m_source.EnumAAUsers(aa, m_ui.AddAvailableUsers);
            }
            m_ui.EndAvailableUserUpdate();
        }

        /// <summary>
        /// Creates a credential dialog for an AA on the UI thread.
        /// </summary>
        /// <param name="aa">The name of the AA</param>
        /// <returns>The credential dialog</returns>
        private ICredentialDialog CreateCredentialDialog(string aa)
        {
            // LookupAccount and ListAA can run on the CheckNames worker, so the dialog is always
            // created on the thread that owns m_ui.Window.
            if (m_ui.Window.InvokeRequired)
            {
                return (ICredentialDialog)m_ui.Window.Invoke(
                    new CreateCredDialogDelegate(delegate()
                    {
                        return CredentialDialogFactory.CreateInstance(aa);
                    }));
            }
            else
            {
                return CredentialDialogFactory.CreateInstance(aa);
            }
        }
        private delegate ICredentialDialog CreateCredDialogDelegate();

        private void ListFolder(FolderComboItem ua)
        {
            m_ui.BeginAvailableUserUpdate();
            bool success = m_source.EnumFolderGroups(ua, m_ui.AddAvailableUsers);
            // A folder failure is shown as an error with no credential retry, and users are then
            // not listed.
            if (!success)
            {
                ServiceManager.Services.Message.ShowError(m_ui.Window, PSESubsystem.PSECommonUI,
                    "$FailedGetUsersText", "$FailedGetUsersTitle");
            }
            else if (m_showUsers)
            {
                m_source.EnumFolderUsers(ua, m_ui.AddAvailableUsers);
            }
            m_ui.EndAvailableUserUpdate();
        }

        /// <summary>
        /// Verify a name is in the list of AAs and users we can see.
        /// </summary>
        /// <param name="username">Name, prefixed with an AA name.</param>
        /// <returns>The resulting error type, or the exception that occurred.</returns>
        private object CheckName(string username)
        {
            try
            {
                // The shortest name that can carry both an AA and a user is three characters, for
                // example "a\b". Anything shorter is malformed without a lookup.
                if ((null == username) || (3 > username.Length))
                {
                    return ErrorType.Malformed;
                }
                // Names already resolved are answered from the cache with no query to the source.
                if (m_userLookup.ContainsKey(username))
                {
                    return ErrorType.Success;
                }

                string usernameOnly;
                string aaName;
                SplitUserName(username, out usernameOnly, out aaName);
                if (0 == aaName.Length)
                {
                    return ErrorType.Malformed;
                }

                // Only AAs that pass the current filter can be found, so a hidden AA reports
                // NoSuchAA.
                AcctAuth aa = LookupAA(aaName);
                if (aa == null)
                {
                    return ErrorType.NoSuchAA;
                }
                else
                {
                    // kinda hokey, but I don't want to put an interface
                    // member in the base class for just one subclass use.
                    UserAccount entry = aa.IsBuiltin
                        ? LookupBuiltinAccount(aa, usernameOnly)
                        : LookupAccount(aa, usernameOnly);
                    if (null == entry)
                    {
                        return ErrorType.NoSuchUser;
                    }
                    else
                    {
                        // The entry is cached under the name exactly as typed, which is the key
                        // LaunchTypeNames later uses through LookupUser.
                        m_userLookup[username] = entry;
                        return ErrorType.Success;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure is handed back as a value, so CheckNames can rethrow it on the UI
                // thread. This covers lookup and credential errors alike.
                return ex;
            }
        }

        /// <summary>
        /// Either returns substrings of the input, or empties of
        /// empties if input improperly formatted.
        /// </summary>
        /// <param name="complete">A name, supporting either "domain\\user" or
        ///     "user@domain" syntax; if both are used, the latter wins</param>
        /// <param name="userName">The user name only</param>
        /// <param name="aaName">The AA name only</param>
        private static void SplitUserName(string complete,
            out string userName, out string aaName)
        {
            userName = String.Empty;
            aaName = String.Empty;

            // A separator at position 0 or as the last character is ignored. The '@' form is
            // parsed second and overwrites the result. For example "A\b@c" yields user "A\b" and
            // AA "C".
            int pos = complete.IndexOf('\\');
            if (0 < pos)
            {
                if ((complete.Length - 1) != pos )
                {
                    aaName = complete.Substring(0, pos).ToUpper(CultureInfo.CurrentCulture);
                    userName = complete.Substring(pos + 1);
                }
            }
            pos = complete.IndexOf('@');
            if (0 < pos)
            {
                if ((complete.Length - 1) != pos)
                {
                    userName = complete.Substring(0, pos);
                    aaName = complete.Substring(pos + 1).ToUpper(CultureInfo.CurrentCulture);
                }
            }
        }

        private UserAccount LookupAccount(AcctAuth aa, string user)
        {
            try
            {
                return m_source.GetUser(aa, user);
            }
            catch (UnauthorizedAccessException)
            {
                using (ICredentialDialog cd = CreateCredentialDialog(aa.Text))
                {
                    // The loop repeats until a lookup succeeds with the entered credentials or the
                    // user cancels. A cancel is reported as no such user.
                    while (true)
                    {
                        ImaCredentials creds = null;
                        if (DialogResult.OK !=
                            FetchCreds(m_ui.Window, m_ui.Window,
                            cd, aa.PrimaryName, out creds))
                        {
                            return null;
                        }
                        m_source.Credentials = creds;
                        try
                        {
                            UserAccount acct = m_source.GetUser(aa, user);
                            cd.ConfirmCredential(true);
                            return acct;
                        }
                        catch (UnauthorizedAccessException)
                        {
                            cd.ConfirmCredential(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The typed name is compared case-insensitively with localized resource strings. The
        /// returned record carries the fixed internal group name, not the name as typed.
        /// </summary>
        private static UserAccount LookupBuiltinAccount(AcctAuth builtin, string username)
        {
            // hand-made fake user records
            if (username.Equals(ServiceManager.Services.ResString.Get(PSESubsystem.PSECommonUI,
                "$OBROTRO_ADMINISTRATORS"), StringComparison.CurrentCultureIgnoreCase))
            {
                return new UserAccount(builtin, "*OBROTRO_ADMINISTRATORS*",
                    AcctTypes.ATval_IsGroup);
            }
            if (username.Equals(ServiceManager.Services.ResString.Get(PSESubsystem.PSECommonUI,
                "$OBROTRO_BACKUP_OPERATORS"), StringComparison.CurrentCultureIgnoreCase))
            {
                return new UserAccount(builtin, "*OBROTRO_BACKUP_OPERATORS*",
                    AcctTypes.ATval_IsGroup);
            }
            if (username.Equals(ServiceManager.Services.ResString.Get(PSESubsystem.PSECommonUI,
                "$OBROTRO_GUESTS"), StringComparison.CurrentCultureIgnoreCase))
            {
                return new UserAccount(builtin, "*OBROTRO_GUESTS*",
                    AcctTypes.ATval_IsGroup);
            }
            if (username.Equals(ServiceManager.Services.ResString.Get(PSESubsystem.PSECommonUI,
                "$OBROTRO_POWER_USERS"), StringComparison.CurrentCultureIgnoreCase))
            {
                return new UserAccount(builtin, "*OBROTRO_POWER_USERS*",
                    AcctTypes.ATval_IsGroup);
            }
            if (username.Equals(ServiceManager.Services.ResString.Get(PSESubsystem.PSECommonUI,
                "$OBROTRO_REPLICATORS"), StringComparison.CurrentCultureIgnoreCase))
            {
                return new UserAccount(builtin, "*OBROTRO_REPLICATORS*",
                    AcctTypes.ATval_IsGroup);
            }
            if (username.Equals(ServiceManager.Services.ResString.Get(PSESubsystem.PSECommonUI,
                "$OBROTRO_USERS"), StringComparison.CurrentCultureIgnoreCase))
            {
                return new UserAccount(builtin, "*OBROTRO_USERS*",
                    AcctTypes.ATval_IsGroup);
            }
            return null;
        }

        private AcctAuth LookupAA(string name)
        {
            // The AAs are fetched from the source and filtered again on each call.
            AcctAuth[] values = FilterAA();
            foreach (AcctAuth value in values)
            {
                // aaName arrives upper-cased from SplitUserName and Equals here is ordinal. A name
                // matches only when PrimaryName or AliasName is stored in the same case.
                if (value.PrimaryName.Equals(name) ||
                    value.AliasName.Equals(name))
                {
                    return value;
                }
            }
            return null;
        }

        #region IDisposable Members

        /// <summary>
        /// Releases the unmanaged resources used by the IMAUserPicker and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources</param>  
        protected virtual void Dispose(
            bool disposing)
        {
            // Only the managed UI objects are released, so the finalizer path has nothing to do.
            if (disposing)
            {
                IDisposable ui = (m_ui as IDisposable);
                if (ui != null)
                {
                    ui.Dispose();
                }
                ui = (m_typeNamesUI as IDisposable);
                if (ui != null)
                {
                    ui.Dispose();
                }
            }
        }

        /// <summary>
        /// Releases all resources used by this IMAUserPicker.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// IMAUserPicker destructor, releases unmanaged resources only.
        /// </summary>
        ~IMAUserPicker()
        {
            Dispose(false);
        }

        #endregion

        /// <summary>
        /// Internal class implements the interface.
        /// </summary>
        internal class MyWindow : IWin32Window
        {
            /// <summary>
            /// This wraps a raw window handle so it can own the modal dialogs. The wrapper does not
            /// own or release the handle.
            /// </summary>
            private IntPtr m_handle;

            public MyWindow(IntPtr handle)
            {
                m_handle = handle;
            }

            #region IWin32Window Members

            public IntPtr Handle
            {
                get { return m_handle; }
            }

            #endregion
        }
    }
}
