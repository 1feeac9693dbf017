using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Common;
using Obrotro.MfcomClient;
using Obrotro.MfcomClient.WrapperTypes;
using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
using Obrotro.CMI.PSE.CommonUI;

namespace Obrotro.CMI.PSE.Utils
{
    /// <summary>
    /// Helper class for making sure the users the UI provides really exist.
    /// </summary>
    public class UserVerifier
    {
        #region Inner types

        /// <summary>
        /// One of these is passed to VerifyOne during the parallel MT verification.
        /// </summary>
        private class WorkItemState
        {
            /// <summary>
            /// All work items from one call share a single verifiedUsers dictionary, so every write
            /// to it takes a lock on it.
            /// </summary>
            private ImaComAccountAuthorityCollection m_aas;
            private IIdentity m_identity;
            private Dictionary<string, bool> m_verifiedUsers;

            public WorkItemState(ImaComAccountAuthorityCollection aas, IIdentity identity, Dictionary<string, bool> verifiedUsers)
            {
                m_aas = aas;
                m_identity = identity;
                m_verifiedUsers = verifiedUsers;
            }

            public ImaComAccountAuthorityCollection Aas
            {
                get { return m_aas; }
            }

            public IIdentity Identity
            {
                get { return m_identity; }
            }

            public Dictionary<string, bool> VerifiedUsers
            {
                get { return m_verifiedUsers; }
            }
        }

        /// <summary>
        /// This delegate lets ShowErrorInt be marshalled onto the UI thread, with the clicked
        /// button returned to the caller.
        /// </summary>
        private delegate CtxButton ShowErrorDelegate(IWin32Window parent, CtxButton buttons);

        #endregion

        #region Instance fields

        /// <summary>
        /// The farm that provides the accout authorities and users.
        /// </summary>
        private FarmCmo m_farm;

        /// <summary>
        /// Set this value to customize the error text.
        /// </summary>
        private string m_error;

        /// <summary>
        /// Set this value to customize the title text;
        /// </summary>
        private string m_title;

        /// <summary>
        /// Set to false to disallow local accounts.
        /// </summary>
        private bool m_allowLocal = true;

        /// <summary>
        /// List of users rejected by the farm. UseFullName once and verify more.
        /// </summary>
        private List<UserAccount> rejectedUsers = new List<UserAccount>();

        #endregion

        #region Constructor(s)

        public UserVerifier(FarmCmo farm)
        {
            m_farm = farm;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// A null or empty value falls back to the resource text, so setting "" restores the
        /// default.
        /// </summary>
        public string ErrorText
        {
            get
            {
                if (String.IsNullOrEmpty(m_error))
                {
                    m_error = ResString.Get(PSESubsystem.COMMONUI, "$Error_SomeUsersInvalid_Text");
                }
                return m_error;
            }
            set { m_error = value; }
        }

        public string ErrorTitle
        {
            get
            {
                if (String.IsNullOrEmpty(m_title))
                {
                    m_title = ResString.Get(PSESubsystem.COMMONUI, "$Error_SomeUsersInvalid_Title");
                }
                return m_title;
            }
            set { m_title = value; }
        }

        /// <summary>
        /// When this is false, accounts whose account authority name matches a farm server name are
        /// rejected.
        /// </summary>
        public bool AllowLocalAccounts
        {
            get { return m_allowLocal; }
            set { m_allowLocal = value; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Verifies the IIdentity collection of users and SimpleUsers.
        /// </summary>
        /// <param name="usersToVerify">The users to verify.</param>
        /// <returns><see langword="true"/> if all the users verify, <see langword="false"/> if some do not verify.</returns>
        public bool VerifyUsers(CollectionOfIIdentity usersToVerify)
        {
            return VerifyUsers(m_farm.ComFactory.GetAccountAuthorities(), usersToVerify);
        }

        /// <summary>
        /// Verifies the IIdentity collection of users using only the given server's account authorities.
        /// </summary>
        /// <param name="servers">The list of server names to use as sources of account authorities.</param>
        /// <param name="usersToVerify">The users to verify.</param>
        /// <returns>Calls VerifyUsers(m_farm.ComFactory.GetAccountAuthorities(servers),usersToVerify);.</returns>
        public bool VerifyUsers(string[] servers, CollectionOfIIdentity usersToVerify)
        {
            return VerifyUsers(m_farm.ComFactory.GetAccountAuthorities(servers), usersToVerify);
        }

        /// <summary>
        /// Verifies the SimpleUser collection of users and removes the SimpleUsers that are not real.
        /// </summary>
        /// <param name="usersToVerify">The users to verify.</param>
        /// <returns><see langword="true"/> if all the users verify, <see langword="false"/> if some do not verify.</returns>
        public bool VerifyUsers(Collection<SimpleUser> usersToVerify)
        {
            return VerifyUsers(m_farm.ComFactory.GetAccountAuthorities(), usersToVerify);
        }

        /// <summary>
        /// Verifies the SimpleUser collection of users using only the given server's account authorities.
        /// </summary>
        /// <param name="servers">The list of server names to use as sources of account authorities.</param>
        /// <param name="usersToVerify">The users to verify.</param>
        /// <returns>Calls VerifyUsers(m_farm.ComFactory.GetAccountAuthorities(servers), usersToVerify);.</returns>
        public bool VerifyUsers(string[] servers, Collection<SimpleUser> usersToVerify)
        {
            return VerifyUsers(m_farm.ComFactory.GetAccountAuthorities(servers), usersToVerify);
        }

        /// <summary>
        /// Displays a modal dialog box if there are invalid users after calling VerifyUsers.
        /// </summary>
        /// <param name="parent">The parent control of the text box.</param>
        /// <param name="buttons">The buttons to use in the dialog box. Yes, No, or OK.</param>
        /// <returns></returns>
        public CtxButton ShowError(Control parent, CtxButton buttons)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
            // Invoke blocks until the dialog closes on the control's thread and returns the button
            // chosen there.
            if (parent.InvokeRequired)
            {
                return (CtxButton)parent.Invoke(new ShowErrorDelegate(ShowErrorInt), parent, buttons);
            }
            else
            {
                return ShowErrorInt(parent, buttons);
            }
        }

        /// <summary>
        /// Displays a modal dialog if there are invalid users after calling VerifyUsers.
        /// </summary>
        /// <param name="parent">The parent UI component of the text box.</param>
        /// <param name="buttons">The buttons to use in the dialog box. Yes, No, or OK.</param>
        /// <returns></returns>
        public CtxButton ShowError(CMIExtension parent, CtxButton buttons)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
            // The extension's main window is the parent, whichever thread the call comes from.
            if (parent.UiThreadHelper.InvokeRequired)
            {
                object[] args = new object[2] { parent.MainWindow, buttons };
                return (CtxButton)parent.UiThreadHelper.Invoke(new ShowErrorDelegate(ShowErrorInt), args);
            }
            else
            {
                return ShowErrorInt(parent.MainWindow, buttons);
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Verifies the users using the given account authorities.
        /// </summary>
        /// <param name="aas">The set of account authorities to use for verification.</param>
        /// <param name="usersToVerify">The set of users to verify.</param>
        /// <returns><see langword="true"/> if all the users verify, <see langword="false"/> if some do not verify.</returns>
        private bool VerifyUsers(ImaComAccountAuthorityCollection aas, CollectionOfIIdentity usersToVerify)
        {
            // This changes the caller's collection in place. Each entry is replaced by a
            // UserAccount, and rejected entries are removed. rejectedUsers is cleared first, so
            // after a null or empty input ShowError shows no dialog.
            using (Profiler.Section("VerifyUsers"))
            {
                // makes no sense to return yes if there's no one to verify
                rejectedUsers.Clear();
                if (usersToVerify == null || usersToVerify.Count == 0)
                {
                    return true;
                }

                // make sure all our users are UserAccounts we can actually verify...
                for (int i = 0; i < usersToVerify.Count; i++)
                {
                    usersToVerify[i] = UserAccount.FromIdentity(usersToVerify[i]);
                }

                Dictionary<string, bool> verifiedUsers = new Dictionary<string, bool>();
                // There is one pool work item per identity. Wait blocks until all of them finish,
                // so both result lists are complete before the removal pass.
                WaitableThreadPool twp = new WaitableThreadPool();
                foreach (IIdentity identity in usersToVerify)
                {
                    twp.QueueUserWorkItem(new WaitCallback(VerifyOneUser), new WorkItemState(aas, identity, verifiedUsers));
                }
                twp.Wait();
                // The i-- after RemoveAt keeps the index on the element that moved into the freed
                // slot. Entries with the same ID are kept or removed together, because the
                // dictionary is keyed by ID.
                for (int i = 0; i < usersToVerify.Count; i++)
                {
                    if (!verifiedUsers.ContainsKey(usersToVerify[i].ID))
                    {
                        usersToVerify.RemoveAt(i--);
                    }
                }
                return rejectedUsers.Count == 0;
            }
        }

        /// <summary>
        /// Returns true if the given user is really a member of the farm.
        /// </summary>
        /// <param name="userAccount">The userAccount object to check for locality.</param>
        /// <returns>True if the given server is a member of the farm.</returns>
        private bool IsLocalAccount(UserAccount userAccount)
        {
            // An account counts as local when its account authority name equals the name of a
            // server in the farm.
            return m_farm.Servers.Contains(userAccount.AAName);
        }

        /// <summary>
        /// Marks the given user as invalid.
        /// </summary>
        /// <param name="userAccount">A user account to reject.</param>
        private void RejectUser(UserAccount userAccount)
        {
            // Work items call this from pool threads, hence the lock. Names already listed are
            // skipped, so each full name appears once in the dialog.
            lock (rejectedUsers)
            {
                // no dupes, please
                foreach (UserAccount ua in rejectedUsers)
                {
                    if (ua.FullName == userAccount.FullName)
                    {
                        return;
                    }
                }
                rejectedUsers.Add(userAccount);
            }
        }

        /// <summary>
        /// Verifies the one user given the account authority list and user object.
        /// </summary>
        /// <param name="state">The temp object created in VerifyUsers that tells VerifyOneUser everything it needs to know to do its job.</param>
        private void VerifyOneUser(object state)
        {
            WorkItemState workItemState = (WorkItemState)state;

            IIdentity identity = workItemState.Identity;
            UserAccount userAccount = UserAccount.FromIdentity(identity);
            bool verificationPassed = false;
            // The checks run in order. A disallowed local account fails first. Next, the account
            // authority must be found by both type and name. Only an account without a UserId
            // costs a COM lookup.
            if (!AllowLocalAccounts && IsLocalAccount(userAccount))
            {
                verificationPassed = false;
            }
            else if (FindAaIndex(userAccount, workItemState.Aas) == -1)
            {
                verificationPassed = false;
            }
            else if (String.IsNullOrEmpty(userAccount.UserId))
            {
                verificationPassed = GetUserId(userAccount);
            }
            else
            {
                verificationPassed = true;
            }

            if (verificationPassed)
            {
                lock (workItemState.VerifiedUsers)
                {
                    // The removal pass in VerifyUsers looks up this same ID.
                    workItemState.VerifiedUsers[identity.ID] = true;
                }
            }
            else
            {
                RejectUser(userAccount);
            }
        }

        /// <summary>
        /// Verifies the users covering SimpleUser types.
        /// </summary>
        /// <param name="aas">The account authorities.</param>
        /// <param name="usersToVerify">The users to verify.</param>
        /// <returns></returns>
        internal bool VerifyUsers(ImaComAccountAuthorityCollection aas, Collection<SimpleUser> usersToVerify)
        {
            CollectionOfIIdentity identities = new CollectionOfIIdentity();
            foreach (SimpleUser simpleUser in usersToVerify)
            {
                UserAccount userAccount = new UserAccount(simpleUser);
                userAccount.UseFullName();
                identities.Add(userAccount);
            }
            bool pass = VerifyUsers(aas, identities);
            // VerifyUsers can remove some items from the list, note which
            // items were removed similar to above, removing the items
            // which were removed.
            if (!pass)
            {
                // The surviving identities keep their relative order, so both lists are walked
                // from the end. Each user is kept only when it matches the next surviving
                // identity. For example, with users A, B, C and B rejected, identities are [A, C]:
                // C matches, B does not match A and is removed, then A matches. The match relies
                // on each ID having the form AAName\AccountName.
                int identityIndex = identities.Count - 1;
                for (int userIndex = usersToVerify.Count - 1; userIndex >= 0; --userIndex)
                {
                    SimpleUser user = usersToVerify[userIndex];
                    string identityName = user.AAName + @"\" + user.AccountName;
                    if (identityIndex < 0 || identities[identityIndex].ID != identityName)
                    {
                        usersToVerify.RemoveAt(userIndex);
                    }
                    else
                    {
                        identityIndex--;
                    }
                }
            }
            return pass;
        }

        /// <summary>
        /// Reading UserID from the COM account fills user.UserId. Any exception is dumped and gives
        /// false, so the user is rejected. The ComMgr is disposed on both paths.
        /// </summary>
        private bool GetUserId(UserAccount user)
        {
            using (ComMgr mfMgr = new ComMgr())
            {
                try
                {
                    user.UseFullName();
                    MetaFrameCOM.IMetaFrameMyAccount2 myAccount = m_farm.ComFactory.CreateMyAccount(mfMgr);
                    myAccount.AAType = user.MfAAType;
                    myAccount.AAName = user.AAName;
                    myAccount.AccountName = user.UnlocalizedAccountName;
                    myAccount.AccountType = user.MfAcctType;
                    user.UserId = (string)myAccount.UserID;
                    return true;
                }
                catch (System.Exception e)
                {
                    Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(e);
                }
                return false;
            }
        }

        // Trolls the account authorities looking for the account authority for the given 
        // account. So the caller can call Block on aa.MfcomType.
        private static int FindAaIndex(UserAccount userToVerify, ImaComAccountAuthorityCollection aas)
        {
            for (int i = 0; i < aas.Count; i++)
            {
                if (userToVerify.MfAAType != aas[i].MfcomType)
                {
                    continue;
                }
                if (userToVerify.AAName != aas[i].Name)
                {
                    continue;
                }
                return i;
            }
            return -1;
        }

        /// <summary>
        /// Displays a modal dialog indicating that one or more users was invalid.
        /// </summary>
        /// <param name="parent">The parent window of the dialog box.</param>
        /// <param name="buttons">The buttons to use in the dialog box. Yes, No, or OK.</param>
        private CtxButton ShowErrorInt(IWin32Window parent, CtxButton buttons)
        {
            // With no rejected users, no dialog appears. The result is No if offered, else Cancel
            // if offered, else OK.
            if (rejectedUsers.Count == 0)
            {
                if ((buttons & CtxButton.No) != 0)
                {
                    return CtxButton.No;
                }
                if ((buttons & CtxButton.Cancel) != 0)
                {
                    return CtxButton.Cancel;
                }
                return CtxButton.OK;
            }
            else
            {
                CtxMessageBoxOptions options = new CtxMessageBoxOptions(this.ErrorText, this.ErrorTitle);
                options.Buttons = buttons;
                // The Hand icon is used only when No is the sole button.
                if (options.Buttons == CtxButton.No)
                {
                    options.Icon = MessageBoxIcon.Hand;
                }
                else
                {
                    options.Icon = MessageBoxIcon.Warning;
                }
                options.Parent = parent;
                options.StartPosition = FormStartPosition.CenterParent;
                // The details show the resource header, then each rejected full name indented by
                // four spaces, one per line.
                StringBuilder details = new StringBuilder(ResString.Get(PSESubsystem.COMMONUI, "$Error_SomeUsersInvalid_Details"));
                foreach (UserAccount ua in this.rejectedUsers)
                {
                    details.Append("    ");
                    details.Append(ua.FullName);
                    details.Append("\n");
                }
                options.Details = details.ToString();
                return CtxMessageBox.Show(options);
            }
        }

        #endregion

        /// <summary>
        /// Gets an array of users that failed by calling VerifyUsers.
        /// </summary>
        internal ReadOnlyCollection<UserAccount> RejectedUsers
        {
            get
            {
                // The wrapper shares the live list, so a later VerifyUsers call clears and refills
                // what it shows.
                return new ReadOnlyCollection<UserAccount>(rejectedUsers);
            }
        }
    }
}
