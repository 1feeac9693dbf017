/*
 * A dialog for choosing farm administrators. The list shows existing admins as checkable items.
 * The Add button runs the object picker selected in the combo box and verifies the returned
 * identities. For each identity it either checks an admin the farm already has (adding it to the
 * list if needed) or creates and saves a new admin and adds it checked. OK stays enabled only
 * while an item is checked, and SelectedAdmins returns the checked admins. The Add path depends on
 * the farm constructor, because that constructor sets Farm, fills the picker combo and creates the
 * verifier.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CpsSdk.Common;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.PSE.Cmo.Admin.View
{
    internal class ObjectPermissionAddDialog : Form
    {
        /// <summary>
        /// Farm used by FindCmo to look up existing admins and by AdminCmo.CreateNew to create new
        /// ones.
        /// </summary>
        FarmCmo m_farm;
        private IContainer components;
        HelpLinkLabel linkLabel1;
        Label label1;
        private ListView u_adminList;
        Button u_addButton;
        Label label2;
        ComboBox u_pickerBox;
        Button u_okButton;
        Button u_cancelButton;
        private ColumnHeader columnHeader1;
        /// <summary>
        /// Created only in the farm constructor and used by the Add handler to check picked users.
        /// </summary>
        UserVerifier m_verifier;
        /// <summary>
        /// Holds the four message strings that InitializeComponent loads from resources, looked up
        /// by key for the success and failure boxes.
        /// </summary>
        private StringDictionary u_strings;

        #region Construction

        public ObjectPermissionAddDialog()
        {
            InitializeComponent();

            // Set up OK/Cancel buttons
            ButtonHandler.CreateButtonGroup(u_addButton);
            // The Add button gets a group of its own, apart from the OK/Cancel pair.
            ButtonHandler.CreateButtonGroup(u_okButton, u_cancelButton);
        }

        public ObjectPermissionAddDialog(FarmCmo farm, ReadOnlyCollection<AdminCmo> admins)
            : this()
        {
            // Init the member object
            Admins = admins;
            // Admins is filled before Farm is set; AddAdmin only reads each admin's Name and
            // UserType, so this order is workable.
            Farm = farm;

            // The list starts with no icons; the VisibleChanged handler attaches them once the
            // dialog is shown.
            u_adminList.SmallImageList = null;

            // Setup the UserPicker combo box.
            u_pickerBox.DisplayMember = "DisplayName";

            // Add the farm user picker for NT Domain accounts
            IMAUserPicker ctxPicker = new IMAUserPicker(farm);
            ctxPicker.HideAAType(AATypeFilter.Builtin);
            // Builtin and NDS account types are hidden, so this picker offers only the remaining
            // account authorities.
            ctxPicker.HideAAType(AATypeFilter.NDS);
            ctxPicker.DisplayName = Services.ResString.GetGlobal("$UserPicker_NtDomain");
            u_pickerBox.Items.Add(ctxPicker);

            // Local picker for Microsoft accounts
            LocalObjectPicker localPick = new LocalObjectPicker(farm.Extension);
            localPick.MultiSelect = true;
            localPick.DisplayName = Services.ResString.GetGlobal("$UserPicker_Microsoft");
            u_pickerBox.Items.Add(localPick);

            // Index 0 is the domain picker. The combo is a DropDownList, so after this a picker is
            // always selected when Add is clicked.
            u_pickerBox.SelectedIndex = 0;

            m_verifier = new UserVerifier(farm);
        }
        #endregion // End Construction

        #region Public Properties
        public FarmCmo Farm
        {
            get
            {
                return m_farm;
            }
            set
            {
                m_farm = value;
            }
        }

        // Fills the list with the admins, unchecked
        public ReadOnlyCollection<AdminCmo> Admins
        {
            set
            {
                // The list is cleared and refilled inside the helper's using block, so it is
                // rebuilt as one batch; every item starts unchecked.
                using (ListViewUpdateHelper _helper = ListViewUpdateHelper.CreateInstance(u_adminList))
                {
                    u_adminList.Items.Clear();
                    foreach (AdminCmo cmo in value)
                    {
                        AddAdmin(cmo, false);
                    }
                }
            }
        }   // Admins

        // Adds the admin item to the list with the given check state
        public void AddAdmin(AdminCmo admin, bool check)
        {
            // The image index comes from UserType, and Tag holds the AdminCmo so SelectedAdmins
            // and FindListViewItem can recover it.
            ListViewItem it = new ListViewItem(admin.Name,
                IMAUserPicker.ImageIndexFor(admin.UserType));
            it.Tag = admin;
            it.Checked = check;
            u_adminList.Items.Add(it);
        }

        public List<AdminCmo> SelectedAdmins
        {
            get
            {
                // The result follows CheckedItems order and is empty when nothing is checked.
                List<AdminCmo> list = new List<AdminCmo>(u_adminList.CheckedItems.Count);
                foreach (ListViewItem item in u_adminList.CheckedItems)
                {
                    list.Add((AdminCmo)item.Tag);
                }

                return list;
            }
        } // SelectedAdmins

        #endregion // End Public Properties

        #region Adding

        private void u_addButton_Click(object sender, EventArgs e)
        {
            IObjectPicker picker = u_pickerBox.SelectedItem as IObjectPicker;
            // A null result is treated as the user cancelling the picker.
            CollectionOfIIdentity newAdmins = picker.InvokeDialog(this.Handle);

            // Check for cancel
            if (newAdmins == null)
            {
                return;
            }

            // Verify the users
            if (!m_verifier.VerifyUsers(newAdmins))
            {
                // Show the error to the user.
                m_verifier.ShowError(this, CtxButton.OK);
            }

            // If no users are to be added, return
            if (newAdmins.Count == 0)
            {
                // A failed verification shows an error but does not stop the handler, which goes
                // on with whatever newAdmins still holds and returns only when it is empty.
                return;
            }

            // Add all New Users to the adminlist
            try
            {
                UserAccount thisUser;
                AdminCmo thisAdmin;
                ListViewItem shownAdmin;
                string title;
                string msg;
                using (ListViewUpdateHelper _helper = ListViewUpdateHelper.CreateInstance(u_adminList))
                {
                    foreach (IIdentity iid in newAdmins)
                    {
                        thisUser = UserAccount.FromIdentity(iid);
                        // Null means the farm has no admin for this account, so one is created
                        // below.
                        thisAdmin = FindCmo(thisUser);

                        if (thisAdmin != null)
                        {
                            // Is this user already in the list view?
                            shownAdmin = FindListViewItem(thisAdmin);
                            // Matching by UID means an admin already listed is checked instead of
                            // being added twice.
                            if (shownAdmin != null)
                            {
                                // Just check it.
                                shownAdmin.Checked = true;
                            }
                            else
                            {
                                // Add and check it.
                                AddAdmin(thisAdmin, true);
                            }
                        }
                        else
                        {
                            // Create a new one
                            thisAdmin = AdminCmo.CreateNew(Farm, thisUser.ID);
                            thisAdmin.AAType = IMAUserPicker.GetAAType(thisUser);
                            thisAdmin.UserType = IMAUserPicker.GetUserType(thisUser);
                            thisAdmin.PermissionType = PrivilegeType.ByRole;
                            // New admins get role-based privileges with only ManagePermissions.
                            // Save runs here, before OK or Cancel, and nothing in this dialog
                            // removes a saved admin if the user later cancels.
                            thisAdmin.Permissions.Add(AdminTask.ManagePermissions);
                            
                            // save
                            thisAdmin.Save();

                            // And update the CMO list.
                            AddAdmin(thisAdmin, true);
                        }
                    }
                }

                // Success: notify
                {
                    // The completion message appears once after the loop, even when every picked
                    // user already existed.
                    title = u_strings["AdminCreateTitle"];
                    // Show completion message
                    {
                        msg = u_strings["AdminCreated"];
                        Farm.Extension.Framework.ShowErrorMessageBox(msg, title, MessageBoxIcon.Information, "", true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the lookup, creation or save lands here; admins already saved and
                // listed earlier in the loop stay as they are.
                Services.Exception.DisplayExceptionError(this, ex, u_strings["CreateFailedText"],
                    u_strings["CreateFailedTitle"]);
            }
        }

        AdminCmo FindCmo(UserAccount user)
        {
            try
            {
                // CreateExisting throws ArgumentException when no such admin exists, and that is
                // mapped to null; any other exception propagates to the Add handler's catch.
                return AdminCmo.CreateExisting(m_farm, user.MfAAType, user.AAName, user.MfAcctType, user.AccountName);
            }
            catch (ArgumentException)
            {
                // This happens when the object doesn't exist.
                return null;
            }
        }

        ListViewItem FindListViewItem(AdminCmo admin)
        {
            foreach (ListViewItem item in u_adminList.Items)
            {
                // Linear scan that returns the first item whose admin has the same UID, or null
                // after the loop.
                if (((AdminCmo)item.Tag).UID == admin.UID)
                {
                    return item;
                }
            }

            return null;
        }

        #endregion // End Adding

        #region Event Handlers

	/// <summary>
	/// Scans every item rather than using e.Item, because unchecking one item may still leave
	/// others checked.
	/// </summary>
	private void u_adminList_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Enable/disable the OK button as appropriate
            foreach (ListViewItem lvi in u_adminList.Items)
            {
                if (lvi != null && lvi.Checked == true)
                {
                    u_okButton.Enabled = true;
                    return;
                }
            }

            u_okButton.Enabled = false;
        }

        /// <summary>
        /// Hide the lvAdmins small imagelist (with user icons) if it's not
        /// being shown; the control can't handle an imagelist+imageindex
        /// where the index is invalid.
        /// </summary>
        private void ObjectPermissionAddDialog_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                u_adminList.SmallImageList = IMAUserPicker.UserIcons;
            }
            else
            {
                u_adminList.SmallImageList = null;
            }
        }   // ObjectPermissionAddDialog_VisibleChanged

        #endregion // End Event Handlers

        #region IDisposable Overrides

        /// <summary>
        /// Releases the designer's components container when disposing, then defers to Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion // End IDispose Overrides    

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectPermissionAddDialog));
            this.linkLabel1 = new Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.u_adminList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.u_addButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.u_pickerBox = new System.Windows.Forms.ComboBox();
            this.u_okButton = new System.Windows.Forms.Button();
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.u_strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
            this.SuspendLayout();
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.UseCompatibleTextRendering = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // u_adminList
            // 
            resources.ApplyResources(this.u_adminList, "u_adminList");
            this.u_adminList.CheckBoxes = true;
            this.u_adminList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.u_adminList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.u_adminList.HideSelection = false;
            this.u_adminList.Name = "u_adminList";
            this.u_adminList.UseCompatibleStateImageBehavior = false;
            this.u_adminList.View = System.Windows.Forms.View.Details;
            this.u_adminList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.u_adminList_ItemChecked);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // u_addButton
            // 
            resources.ApplyResources(this.u_addButton, "u_addButton");
            this.u_addButton.Name = "u_addButton";
            this.u_addButton.UseVisualStyleBackColor = true;
            this.u_addButton.Click += new System.EventHandler(this.u_addButton_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.MaximumSize = new System.Drawing.Size(85, 32);
            this.label2.Name = "label2";
            // 
            // u_pickerBox
            // 
            resources.ApplyResources(this.u_pickerBox, "u_pickerBox");
            this.u_pickerBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_pickerBox.FormattingEnabled = true;
            this.u_pickerBox.Name = "u_pickerBox";
            // 
            // u_okButton
            // 
            resources.ApplyResources(this.u_okButton, "u_okButton");
            this.u_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.u_okButton.Name = "u_okButton";
            this.u_okButton.UseVisualStyleBackColor = true;
            // 
            // u_cancelButton
            // 
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_cancelButton.Name = "u_cancelButton";
            this.u_cancelButton.UseVisualStyleBackColor = true;
            // 
            // u_strings
            // 
            this.u_strings["CreateFailedText"] = resources.GetString("CreateFailedText");
            this.u_strings["CreateFailedTitle"] = resources.GetString("CreateFailedTitle");
            this.u_strings["AdminCreated"] = resources.GetString("AdminCreated");
            this.u_strings["AdminCreateTitle"] = resources.GetString("AdminCreateTitle");
            // 
            // ObjectPermissionAddDialog
            // 
            this.AcceptButton = this.u_okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.u_cancelButton;
            this.Controls.Add(this.u_cancelButton);
            this.Controls.Add(this.u_okButton);
            this.Controls.Add(this.u_pickerBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.u_addButton);
            this.Controls.Add(this.u_adminList);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.linkLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ObjectPermissionAddDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.VisibleChanged += new System.EventHandler(this.ObjectPermissionAddDialog_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
