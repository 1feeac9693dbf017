/*
 * Provides a wizard page where the user builds a list of accounts through a user/group control fed
 * by two object pickers, with an optional checkbox for including local administrators. Every
 * change to the list or to the checkbox reruns CheckNext, which enables the wizard's Next button
 * only when the box is ticked or at least one account is listed. Each changed list goes through a
 * UserVerifier built from the farm. When the page is validated, it asks for confirmation if any
 * chosen account matches an existing farm administrator. The two-argument constructor supplies the
 * view and the farm that these steps read.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.UserGroupControl;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.Extension;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Utils;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.PSE.Cmo.Admin.View
{
    /// <summary>
    /// This class is derived from ValidatingPageBase which is defined in PSECoreSDK.  
    /// </summary>
    internal class SelectUserPage : ValidatingPageBase
    {
        private UserGroupControl m_selectedUsers;
        private CheckBox m_localAdmins;
        /// <summary>
        /// Filled with localized texts in InitializeComponent; the constructor, the Tarpon
        /// description and PostSyncValidate read it by key.
        /// </summary>
        private StringDictionary m_strings;
        private IContainer components;
        private UserVerifier m_verifier;
        /// <summary>
        /// Set only by the two-argument constructor, and CheckNext writes the Next button state
        /// through it, so the change handlers rely on the page being built that way.
        /// </summary>
        private IAdminWizardView m_view;
        private FarmCmo m_farm;

        public SelectUserPage()
        {
            // Must run first, because it creates the controls and fills m_strings, which the
            // following lines read.
            InitializeComponent();
            m_selectedUsers.AllObjects = new CollectionOfIIdentity();
            // Replaces the display name set in InitializeComponent with the localized one.
            m_selectedUsers.ListDisplayName = m_strings["ConfiguredAccounts"];
            if (CMIExtension.ExtensionMode == ExtensionMode.Tarpon)
            {
                WizardPageDescription = m_strings["SelectUserPageTarpon"];
            }
        }

        public SelectUserPage(IAdminWizardView view, FarmCmo farm)
            : this()
        {
            m_view = view;
            m_farm = farm;
            // The IMAUserPicker hides the Builtin and NDS account types, and the LocalObjectPicker
            // allows several picks. Both pickers add their choices to m_selectedUsers.
            IMAUserPicker adPicker = new IMAUserPicker(farm, m_selectedUsers);
            adPicker.DisplayName = ResString.GetGlobal("$UserPicker_NtDomain");
             adPicker.HideAAType(AATypeFilter.Builtin);
             adPicker.HideAAType(AATypeFilter.NDS);
            LocalObjectPicker localPicker = new LocalObjectPicker(farm.Extension, m_selectedUsers);
            localPicker.MultiSelect = true;
            localPicker.DisplayName = ResString.GetGlobal("$UserPicker_Microsoft");
            CollectionOfIObjectPicker pickers = new CollectionOfIObjectPicker();
            pickers.Add(adPicker);
            pickers.Add(localPicker);
            m_selectedUsers.ObjectPickerCollection = pickers;
            // Used by m_selectedUsers_UsersListChanged to check each new list against this farm.
            m_verifier = new UserVerifier(farm);
        }

        [DefaultValueAttribute(typeof(bool), "false")]
        public bool ShowLocalAdmins
        {
            set
            {
                m_localAdmins.Visible = value;
                // Changing visibility always clears the box. If the box was ticked, CheckedChanged
                // fires and CheckNext runs again.
                m_localAdmins.Checked = false;
            }
            get
            {
                return m_localAdmins.Visible;
            }
        }

        /// <summary>
        /// Users that configured in user/user group control.
        /// </summary>
        public CollectionOfIIdentity SelectedUsers
        {
            get
            {
                CollectionOfIIdentity users = m_selectedUsers.AllObjects;
                // Never returns null, so callers such as CheckNext and ExistingAdminSelected can
                // read Count and enumerate without a check.
                return (null == users) ? new CollectionOfIIdentity() : users;
            }
            set
            {
                // A null value is ignored and the current list is kept.
                if (value != null)
                {
                    m_selectedUsers.AllObjects = value;
                }
            }
        }

        /// <summary>
        /// Should local administrators be included
        /// </summary>
        public bool AddLocalAdmins
        {
            set
            {
                m_localAdmins.Checked = value;
            }
            get
            {
                return m_localAdmins.Checked;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override bool PostSyncValidate()
        {
            // Returning false keeps the wizard on this page when the user answers No to the
            // overwrite warning. If no existing administrator is selected, or the user answers
            // Yes, the base validation decides.
            if (ExistingAdminSelected() && !PSE.Core.ServiceManager.Services.Message.ShowConfirm(
                    this.Parent,
                    m_strings["WarningAdminOverwriteText"],
                    m_strings["WarningAdminOverwriteTitle"],
                    CtxButton.YesNo))
            {
                return false;
            }
            return base.PostSyncValidate();
        }

        private bool ExistingAdminSelected()
        {
            // Compares every selected account with every farm administrator through
            // SimpleUser.IsEquivalent and stops at the first match. With a null or empty
            // administrator list nothing is compared, and the result is false.
            Collection<SimpleUser> farmAdmins = m_farm.FarmAdministrators;

            if (null != farmAdmins && 0 < farmAdmins.Count)
            {
                foreach (IIdentity user in this.SelectedUsers)
                {
                    SimpleUser selectedUser = new SimpleUser(user);

                    foreach (SimpleUser admin in farmAdmins)
                    {
                        if (selectedUser.IsEquivalent(admin))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Creates the two controls, wires their change events to the handlers below and loads four
        /// localized strings from the resources into m_strings.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectUserPage));
            this.m_selectedUsers = new UserGroupControl();
            this.m_localAdmins = new CheckBox();
            this.m_strings = new StringDictionary();
            ((ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // m_selectedUsers
            // 
            resources.ApplyResources(this.m_selectedUsers, "u_selectedUsers");
            this.m_selectedUsers.ListDisplayName = "Configured &items:";
            this.m_selectedUsers.MultiSelect = true;
            ((Control)this.m_selectedUsers).Name = "u_selectedUsers";
            this.m_selectedUsers.UsersListChanged += new EventHandler(this.m_selectedUsers_UsersListChanged);
            this.m_selectedUsers.SelectedIndexChanged += new EventHandler(this.m_selectedUsers_SelectedIndexChanged);
            // 
            // m_localAdmins
            // 
            resources.ApplyResources(this.m_localAdmins, "u_localAdmins");
            this.m_localAdmins.Name = "u_localAdmins";
            this.m_localAdmins.CheckedChanged += new EventHandler(this.m_localAdmins_CheckedChanged);
            // 
            // m_strings
            // 
            this.m_strings["ConfiguredAccounts"] = resources.GetString("ConfiguredAccounts");
            this.m_strings["SelectUserPageTarpon"] = resources.GetString("SelectUserPageTarpon");
            this.m_strings["WarningAdminOverwriteText"] = resources.GetString("WarningAdminOverwriteText");
            this.m_strings["WarningAdminOverwriteTitle"] = resources.GetString("WarningAdminOverwriteTitle");
            // 
            // SelectUserPage
            // 
            this.Controls.Add(this.m_localAdmins);
            this.Controls.Add(this.m_selectedUsers);
            this.DisposeOnClose = true;
            this.Name = "SelectUserPage";
            this.PageStepIndent = 0;
            resources.ApplyResources(this, "$this");
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Event handler for m_localAdmins_CheckedChanged.
        /// </summary>
        /// <param name="sender">System defined standard.</param>
        /// <param name="e">System defined standard.</param>
        private void m_localAdmins_CheckedChanged(object sender, EventArgs e)
        {
            CheckNext();
        }

        /// <summary>
        /// Event handler for m_selectedUsers_SelectedIndexChanged.
        /// </summary>
        /// <param name="sender">System defined standard.</param>
        /// <param name="e">System defined standard.</param>
        private void m_selectedUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckNext();
        }

        /// <summary>
        /// This method is to check whether the "Next" button should be enabled or not.
        /// </summary>
        private void CheckNext()
        {
            // should enable "Next" button
            m_view.EnableNextButton = (m_localAdmins.Checked || SelectedUsers.Count > 0);
        }

        private void m_selectedUsers_UsersListChanged(object sender, EventArgs e)
        {
            CollectionOfIIdentity users = SelectedUsers;
            // When the verifier rejects the list, it shows its own error and the checked
            // collection is then assigned back to the control. CheckNext runs in both cases, so
            // the button follows the final list.
            if (!m_verifier.VerifyUsers(users))
            {
                m_verifier.ShowError(this, CtxButton.OK);
                SelectedUsers = users;
            }
            CheckNext();
        }
    }
}
