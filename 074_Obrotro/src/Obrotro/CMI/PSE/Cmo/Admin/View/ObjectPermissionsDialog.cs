/*
 * Shows a folder's administrators in a list view and the permission tasks of the selected
 * administrator in a tree, all driven by an IObjectPermissionModel. Assigning Model binds the
 * controls to the model, fills the list from its Administrators, puts the folder name into the
 * title and pushes model values into the controls. Each change of selection stores the chosen
 * admin in the model's SelectedAdmin and sets which controls are usable. The add, remove and edit
 * handlers change both the list items and the model, then rerun the selection handler so the task
 * pane matches. OK clears the selection and calls Commit on the model; Cancel only clears the
 * selection.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Cmo.Admin.Model;
using Obrotro.CMI.PSE.CommonUI.Controls;
using Obrotro.CMI.PSE.CommonUI.Dialogs;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
using Obrotro.CMI.PSE.Utils;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CpsSdk.Common;

namespace Obrotro.CMI.PSE.Cmo.Admin.View
{
    /// <summary>
    /// This dialog box is used to add, remove, and edit administrators and their permissions
    /// </summary>
    ///
    /// <remarks>
    /// The model is an ObjectPermissionModel object.
    /// </remarks>
    // ReSharper disable ClassCanBeSealed.Global
    internal class ObjectPermissionsDialog : Form
    {

        /// <summary>
        /// Maps model properties to controls; its DataSource is the model itself, so the Model
        /// getter reads back whatever object was last assigned.
        /// </summary>
        private DataSourceBindings m_bindings;
        /// <summary>
        /// Form text as loaded from resources, kept as a format template so each Model assignment
        /// formats it again from scratch instead of from an already formatted title.
        /// </summary>
        private string m_unformattedTitle;

        private IContainer components;
        private HelpLinkLabel u_linkLabel1;
        private Label u_adminsLabel;
        private ListView u_admins;
        private Button u_addButton;
        private Button u_removeButton;
        private Button u_editButton;
        private GroupBox u_tasksGroup;
        private PermissionTree u_tasksTree;
        private Label u_tasksLabel;
        private CheckBox u_copyThisAdmin;
        private CheckBox u_copyAll;
        private Button u_okButton;
        private Button u_cancelButton;
        private ColumnHeader u_administratorsColumn;
        private ColumnHeader u_userTypeColumn;
        /// <summary>
        /// Holds the four resource strings loaded in InitializeComponent; Format fills their
        /// placeholders with an admin or folder name.
        /// </summary>
        private Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary u_strings;

        /// <summary>
        /// Constructor
        /// </summary>
        public ObjectPermissionsDialog()
        {
            // Must run first, because every control used below is created here.
            InitializeComponent();

            // Read after InitializeComponent so the localized title template from resources is
            // captured.
            m_unformattedTitle = Text;

            // The list has no icons until the dialog becomes visible; the VisibleChanged handler
            // attaches and detaches them.
            u_admins.SmallImageList = null;
            // Lets the admin list be sorted by its column headers.
            ListViewColumnSorter.Attach(u_admins);

            // The radiobuttons are grouped to simplify the binding logic,
            // though they are visually not enclosed in a GroupBox.
            ButtonHandler.CreateButtonGroup(u_copyAll);
            ButtonHandler.CreateButtonGroup(u_copyThisAdmin);

            // create button groups
            ButtonHandler.CreateButtonGroup(
                u_addButton,
                u_removeButton,
                u_editButton);

            // The add, remove and edit buttons form one group and OK and Cancel another.
            ButtonHandler.CreateButtonGroup(u_okButton, u_cancelButton);

            // setup bindings
            m_bindings = new DataSourceBindings(typeof(ObjectPermissionModel));

            // The task tree shows the model's PermissionTasks.
            m_bindings.Add("PermissionTasks", u_tasksTree, "PermissionTasks");
            // Binds HasSubfolders to this form's CheckboxesVisible property, so both copy
            // checkboxes are hidden when the model reports no subfolders.
            m_bindings.Add("HasSubfolders", this, "CheckboxesVisible");
            // Both copy checkboxes use the same binding options, differing only in which model
            // property they write.
            m_bindings.Add("CopySelectedToSubfolders", u_copyThisAdmin, true, false , WhenDisabledUse.DataObjectValue);
            m_bindings.Add("CopyAllToSubfolders", u_copyAll, true, false, WhenDisabledUse.DataObjectValue);

            u_linkLabel1.HelpTopic = "Admin_Adding_access_to_folders_for_administrators.htm";

        }


        /// <summary>
        /// Gets the ImageList object used by the PermissionTree.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2104")]
        public ImageList TreeIcons
        {
            get
            {
                // Returns the tree's own ImageList instance, so changes made by the caller show in
                // the tree.
                return u_tasksTree.ImageList;
            }
        }


        /// <summary>
        /// Gets the associated model for this view.
        /// </summary>
        /// <remarks>
        /// The setter on this property connects this view to the model.
        /// </remarks>
        public IObjectPermissionModel Model
        {
            get
            {
                // The as cast yields null when no model has been assigned yet.
                return m_bindings.DataSource as IObjectPermissionModel;
            }

            set
            {
                // The data source must be set before the list is rebuilt, because the rebuild runs
                // the selection handler, which reads and writes Model; a null value fails at the
                // next line.
                m_bindings.DataSource = value;

                CreateAdminListItems(value.Administrators);

                // For example, a template of "Permissions for {0}" and a FolderName of "Reports"
                // give the title "Permissions for Reports".
                Text = string.Format(CultureInfo.CurrentCulture, m_unformattedTitle, value.FolderName);

                // Pushes every bound model value, including HasSubfolders, into the controls once
                // the list is filled.
                m_bindings.SyncAllData(Sync.DataObjectToControl);
            }
        }

        /// <summary>
        /// Indicates whether the checkbox group is visible.
        /// </summary>
        public bool CheckboxesVisible
        {
            get
            {
                // Only the first checkbox is consulted; Control.Visible also reads false while the
                // dialog itself is hidden.
                return u_copyThisAdmin.Visible;
            }

            set
            {
                u_copyThisAdmin.Visible = value;
                u_copyAll.Visible = value;
            }
        }

        /// <summary>
        /// This function generates a ListViewItem object from an AdminCmo, and
        /// adds it to the admins list.
        /// </summary>
        /// <param name="admin">
        /// The admin to add to the list.
        /// </param>
        /// <returns>
        /// The ListViewItem generated from the administrator object.
        /// </returns>
        public ListViewItem AddAdmin(AdminCmo admin)
        {
            // Column 0 is the name and column 1 the privilege text; the add and edit handlers
            // rewrite SubItems[1] when the privilege changes.
            string[] columns = new string[] { admin.Name, admin.Privilege };
            // The image index selects the icon for the user type; it only shows once
            // SmallImageList is set.
            ListViewItem item = new ListViewItem(columns,
                Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker.IMAUserPicker.ImageIndexFor(admin.UserType));
            // The selection handler, FindAdmin and AdminIsEditable all cast Tag back to AdminCmo,
            // so every list item must carry one.
            item.Tag = admin;
            u_admins.Items.Add(item);
            return item;
        }

        /// <summary>
        /// Clear out the admin list box and re-create the administrators
        /// list and icons.  Clears the permissions tree.
        /// </summary>
        private void CreateAdminListItems(Collection<AdminCmo> admins)
        {
            // The helper wraps the whole clear-and-refill and is disposed when the using block
            // ends.
            using (ListViewUpdateHelper.CreateInstance(u_admins))
            {
                u_admins.Items.Clear();
                foreach (AdminCmo admin in admins)
                {
                    AddAdmin(admin);
                }
            }

            // After Clear nothing is selected, so this call takes the handler's empty branch: the
            // model's SelectedAdmin becomes null and the remove, edit and copy controls are
            // disabled.
            u_admins_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Determine if an admin can be edited.
        /// </summary>
        ///
        /// <param name="admin">
        /// The admin to check
        /// </param>
        ///
        /// <returns>
        /// True if the admin is editable
        /// </returns>
        ///
        /// <remarks>
        /// CMA admins do not really fit into the edit model used for CPS, so in
        /// a few specific cases we don't allow edits.
        /// </remarks>
        private bool AdminIsEditable(AdminCmo admin)
        {
            // Worked cases: enabled full admins A and B make A editable; A alone makes A not
            // editable; a disabled full admin or a custom admin is always editable.
            bool editable = true;

            //Local CMA admins are editable only if there is at least one other
            //enabled, fully-permissioned admin. This keeps us from orphaning
            //the farm, where there are no fully permissioned admins.
            if (admin.PermissionType == PrivilegeType.FullAdmin && admin.Enabled)
            {
                editable = false;

                // Other admins are told apart by Name, while FindAdmin matches by UID.
                foreach (ListViewItem item in u_admins.Items)
                {
                    AdminCmo a = (AdminCmo)item.Tag;
                    if (!a.Name.Equals(admin.Name) &&
                        a.PermissionType == PrivilegeType.FullAdmin && a.Enabled)
                    {
                        editable = true;
                        break;
                    }
                }
            }

            return editable;
        }

        #region Button Events

        /// <summary>
        /// This function is called when the selected admin changes.  It
        /// synchronizes the tasks based on this selection.
        /// </summary>
        // ReSharper disable InconsistentNaming
        private void u_admins_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // MultiSelect is off, so at most one item is selected.
                if (u_admins.SelectedItems.Count > 0)
                {
                    AdminCmo cmo = u_admins.SelectedItems[0].Tag as AdminCmo;

                    // Only custom admins get an editable task tree and an enabled Remove button.
                    bool allowEdit = cmo.PermissionType == PrivilegeType.CustomAdmin;

                    u_tasksGroup.Text = u_strings.Format("TaskBoxTitle", cmo.Name);

                    // ReadOnly is cleared before the model's selected admin changes and set again
                    // afterwards from the admin's type.
                    u_tasksTree.ReadOnly = false;
                    Model.SelectedAdmin = cmo;
                    u_tasksTree.ReadOnly = !allowEdit;

                    // The per-admin copy box needs a custom admin, visible checkboxes and an
                    // unchecked "copy all" box.
                    u_copyThisAdmin.Enabled = allowEdit && u_copyThisAdmin.Visible && !u_copyAll.Checked;

                    u_copyThisAdmin.Checked = Model.CopySelectedToSubfolders;

                    // Edit depends on AdminIsEditable, not on allowEdit, so a full admin can have
                    // its type changed unless it is the last enabled one.
                    u_editButton.Enabled = AdminIsEditable(cmo);

                    u_removeButton.Enabled = allowEdit;
                }
                else
                {
                    u_tasksGroup.Text = u_strings["EmptyTaskBoxTitle"];

                    u_tasksTree.ReadOnly = false;
                    Model.SelectedAdmin = null;
                    u_tasksTree.ReadOnly = true;

                    u_copyThisAdmin.Enabled = false;
                    u_removeButton.Enabled = false;
                    u_copyThisAdmin.Checked = false;
                    u_editButton.Enabled = false;
                }
            }
            catch (System.Exception ex)
            {
                // The admin's name goes into the error text; it stays empty when nothing is
                // selected.
                string name = string.Empty;
                if (u_admins.SelectedItems.Count > 0)
                {
                    AdminCmo cmo = (AdminCmo)u_admins.SelectedItems[0].Tag;
                    name = cmo.Name;
                }
                Services.Exception.DisplayExceptionError(
                    this, //Parent window for error dialog
                    ex, //Exception to be reported
                    ResString.Get(PSESubsystem.Roles, "$FailedReadAdminText", name), //Message to be printed.
                    ResString.Get(PSESubsystem.Roles, "$FailedReadAdminTitle") //Title of the error dialog
                    );
            }
        }


        /// <summary>
        /// Handler for when the user clicks the "add" button.  This will bring up a
        /// dialog for selecting users/groups.  These users/groups will be checked, to
        /// ensure that they are not in the existing admin list.
        /// </summary>
        private void u_addButton_Click(object sender, EventArgs e)
        {
            try
            {
                Collection<AdminCmo> fullAdmins = Model.AllFarmAdmins;
                Collection<AdminCmo> existingAdmins = new Collection<AdminCmo>();

                // The picker is offered the farm's custom admins that this list does not already
                // contain.
                foreach(AdminCmo admin in fullAdmins)
                {
                    if (admin.PermissionType == PrivilegeType.CustomAdmin &&
                        FindAdmin(admin) == null)
                    {
                        existingAdmins.Add(admin);
                    }
                }

                ObjectPermissionAddDialog dialog =
                    new ObjectPermissionAddDialog(Model.Farm, new ReadOnlyCollection<AdminCmo>(existingAdmins));
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    List<AdminCmo> selectedAdmins = dialog.SelectedAdmins;

                    // True when the picker returned as many full admins as the farm has. For
                    // example, with two in the farm and both picked, the error is shown, and the
                    // loop still runs but skips those two if they are already listed.
                    bool bSetAllFullAdmins = CountFullAdmins(fullAdmins) == CountFullAdmins(selectedAdmins);

                    if (bSetAllFullAdmins)
                    {
                        Services.Message.ShowError(this, "$Exception_LastFullAdmin");
                    }

                    ListViewItem originalItem = null;
                    using (ListViewUpdateHelper.CreateInstance(u_admins))
                    {
                        // Add new admins to list.
                        foreach (AdminCmo admin in selectedAdmins)
                        {
                            // A new admin is added to both the list and the model's
                            // Administrators; one already listed is instead converted to a custom
                            // admin.
                            ListViewItem item = FindAdmin(admin);
                            if (item == null)
                            {
                                item = AddAdmin(admin);
                                Model.Administrators.Add(admin);
                            }
                            else
                            {
                                AdminCmo cmo = (AdminCmo)item.Tag;
                                PrivilegeType originalPermission = cmo.PermissionType;
                                if (bSetAllFullAdmins && originalPermission == PrivilegeType.FullAdmin)
                                {
                                    continue;
                                }

                                if (originalPermission != PrivilegeType.CustomAdmin)
                                {
                                    cmo.PermissionType = PrivilegeType.CustomAdmin;
                                    // Seeds the converted admin's permissions from its former type
                                    // before the privilege column is refreshed.
                                    SetPermissionsForCustomAdmin(cmo, originalPermission);
                                    item.SubItems[1].Text = cmo.Privilege;
                                }
                            }

                            // Tracks the last admin processed; admins skipped by continue are not
                            // tracked.
                            originalItem = item;
                        }

                        if (originalItem != null)
                        {
                            // Selects and scrolls to that admin, then refreshes the task pane for
                            // it.
                            u_admins.SelectedIndices.Add(originalItem.Index);
                            u_admins.EnsureVisible(originalItem.Index);
                            u_admins_SelectedIndexChanged(this, null);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Services.Exception.DisplayExceptionError(
                    this, //Parent window for error dialog
                    ex, //Exception to be reported
                    ResString.Get(PSESubsystem.Roles, "$FailedNewAdminText"), //Message to be printed.
                    ResString.Get(PSESubsystem.Roles, "$FailedNewAdminTitle") //Title of the error dialog
                    );
            }
        }

        /// <summary>
        /// Linear search of the list, matching on UID; returns null when the admin is not listed.
        /// </summary>
        private ListViewItem FindAdmin(AdminCmo admin)
        {
            foreach (ListViewItem item in u_admins.Items)
            {
                if (((AdminCmo)item.Tag).UID == admin.UID)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Counts the admins whose PermissionType is FullAdmin.
        /// </summary>
        private static int CountFullAdmins(IEnumerable<AdminCmo> admins)
        {
            int count = 0;
            foreach (AdminCmo admin in admins)
            {
                if (admin.PermissionType == PrivilegeType.FullAdmin)
                {
                    ++count;
                }
            }

            return count;
        }

        /// <summary>
        /// This function is called when the "remove" button is pressed.
        /// Step 1: confirm the remove
        /// Step 2: remove the administrator from the model
        /// Step 3: re-create the admins list
        /// </summary>
        private void u_removeButton_Click(object sender, EventArgs e)
        {
            // schedule the remove
            try
            {
                // Without subfolders a plain confirmation is enough, and RemoveSelectedAdmin
                // always receives false.
                if (!Model.HasSubfolders)
                {
                    string Text = u_strings.Format("ConfirmRemove", Model.FolderName);

                    if (Services.Message.ShowConfirm(this, Text, CtxButton.Button2))
                        Model.RemoveSelectedAdmin(false);
                }
                else
                {
                    // With subfolders, Cancel aborts and any other result removes the admin,
                    // passing whether the dialog returned No.
                    string Text = u_strings.Format("ConfirmRemoveWithFolders", Model.FolderName);

                    SelectSubfolderDialog dialog = new SelectSubfolderDialog(Text);

                    DialogResult dr = dialog.ShowDialog(this);
                    if (dr != DialogResult.Cancel)
                        Model.RemoveSelectedAdmin(dr == DialogResult.No);
                }

                // The list is rebuilt from the model even when the user cancelled, which also
                // clears the selection.
                CreateAdminListItems(Model.Administrators);
            }
            catch (System.Exception ex)
            {
                Services.Exception.DisplayExceptionError(
                    this, //Parent window for error dialog
                    ex, //Exception to be reported
                    ResString.Get(PSESubsystem.Roles, "$FailedRemoveAdminText"), //Message to be printed.
                    ResString.Get(PSESubsystem.Roles, "$FailedRemoveAdminTitle") //Title of the error dialog
                    );
            }
        }


        private void u_editButton_Click(object sender, EventArgs e)
        {
            // Relies on a selected admin; the Edit button is enabled only when the list has a
            // selection.
            AdminCmo admin = Model.SelectedAdmin;

            EditPrivTypeDialog dialog = new EditPrivTypeDialog();
            dialog.PermissionType = admin.PermissionType;
            dialog.AdminEnabled = admin.Enabled;

            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                PrivilegeType oldPermissions = admin.PermissionType;
                admin.PermissionType = dialog.PermissionType;
                admin.Enabled = dialog.AdminEnabled;

                // Permissions are seeded only when the admin changes into a custom admin; changing
                // away from custom leaves them as they are.
                if (dialog.PermissionType == PrivilegeType.CustomAdmin && oldPermissions != PrivilegeType.CustomAdmin)
                {
                    SetPermissionsForCustomAdmin(admin, oldPermissions);
                }

                // Assumes the selected list item is the one holding Model.SelectedAdmin.
                u_admins.SelectedItems[0].SubItems[1].Text = admin.Privilege;
                u_admins_SelectedIndexChanged(this, null);
            }

        }


        /// <summary>
        /// Builds the farm's folder tree, checks every task for a former full admin or only view
        /// tasks otherwise, collects the checked leaf tasks and makes the admin's permissions match
        /// them.
        /// </summary>
        private static void SetPermissionsForCustomAdmin(AdminCmo cmo, PrivilegeType oldType)
        {
            TreeNode node = FolderLibrary.CreateTree(cmo.Farm);
            PermissionDictionary permissions = new PermissionDictionary();

            if (oldType == PrivilegeType.FullAdmin)
            {
                FolderLibrary.SelectAllTasks(node);
            }
            else
            {
                FolderLibrary.SelectViewTasks(node);
            }

            AdminModel.GetLeafTasks(node, permissions);
            cmo.Permissions.MakeEquivalent(permissions);
        }

        // ReSharper disable InconsistentNaming
        private void u_copyAll_CheckedChanged(object sender, EventArgs e)
        {
            // This applies only when "copy all" changes; the selection handler applies the same
            // rule when the selection changes.
            u_copyThisAdmin.Enabled = !u_copyAll.Checked;
        }


        //When the user clicks "Ok", we write the data out to CPS.
        private void u_okButton_Click(object sender, EventArgs e)
        {
            // Clearing the selection fires SelectedIndexChanged, so the model's SelectedAdmin is
            // reset before Commit.
            u_admins.SelectedItems.Clear();
            try
            {
                // The button's DialogResult is OK, so the dialog closes with OK even when Commit
                // throws and the error is shown.
                Model.Commit();
            }
            catch (System.Exception ex)
            {
                Services.Exception.DisplayExceptionError(
                    this, //Parent window for error dialog
                    ex, //Exception to be reported
                    ResString.Get(PSESubsystem.Roles, "$FailedWriteAdminText"), //Message to be printed.
                    ResString.Get(PSESubsystem.Roles, "$FailedWriteAdminTitle") //Title of the error dialog
                    );
            }
        }


        private void u_cancelButton_Click(object sender, EventArgs e)
        {
            // Cancel only clears the selection; the model is never committed.
            u_admins.SelectedItems.Clear();
        }


        private void ObjectPermissionsDialog_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                // Icons are attached only while the dialog is shown and detached when it is
                // hidden.
                u_admins.SmallImageList = IMAUserPicker.UserIcons;
            }
            else
            {
                u_admins.SmallImageList = null;
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container created in InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, applies localized resources, sets the tree to start read-only,
        /// wires the event handlers and fills u_strings; "copy all" sits on the form while the
        /// per-admin checkbox sits inside the tasks group.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ObjectPermissionsDialog));
            u_linkLabel1 = new HelpLinkLabel(components);
            u_adminsLabel = new Label();
            u_admins = new ListView();
            u_administratorsColumn = new ColumnHeader();
            u_userTypeColumn = new ColumnHeader();
            u_addButton = new Button();
            u_removeButton = new Button();
            u_editButton = new Button();
            u_tasksGroup = new GroupBox();
            u_copyThisAdmin = new CheckBox();
            u_tasksTree = new PermissionTree();
            u_tasksLabel = new Label();
            u_copyAll = new CheckBox();
            u_okButton = new Button();
            u_cancelButton = new Button();
            u_strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
            u_tasksGroup.SuspendLayout();
            SuspendLayout();
            //
            // u_linkLabel1
            //
            resources.ApplyResources(u_linkLabel1, "u_linkLabel1");
            u_linkLabel1.Name = "u_linkLabel1";
            u_linkLabel1.TabStop = true;
            u_linkLabel1.UseCompatibleTextRendering = true;
            //
            // u_adminsLabel
            //
            resources.ApplyResources(u_adminsLabel, "u_adminsLabel");
            u_adminsLabel.Name = "u_adminsLabel";
            //
            // u_admins
            //
            resources.ApplyResources(u_admins, "u_admins");
            u_admins.Columns.AddRange(new ColumnHeader[] {
                u_administratorsColumn,
                u_userTypeColumn});
            u_admins.FullRowSelect = true;
            u_admins.HideSelection = false;
            u_admins.MultiSelect = false;
            u_admins.Name = "u_admins";
            u_admins.UseCompatibleStateImageBehavior = false;
            u_admins.View = System.Windows.Forms.View.Details;
            u_admins.SelectedIndexChanged += new EventHandler(u_admins_SelectedIndexChanged);
            //
            // u_administratorsColumn
            //
            resources.ApplyResources(u_administratorsColumn, "u_administratorsColumn");
            //
            // u_userTypeColumn
            //
            resources.ApplyResources(u_userTypeColumn, "u_userTypeColumn");
            //
            // u_addButton
            //
            resources.ApplyResources(u_addButton, "u_addButton");
            u_addButton.Name = "u_addButton";
            u_addButton.UseVisualStyleBackColor = true;
            u_addButton.Click += new EventHandler(u_addButton_Click);
            //
            // u_removeButton
            //
            resources.ApplyResources(u_removeButton, "u_removeButton");
            u_removeButton.Name = "u_removeButton";
            u_removeButton.UseVisualStyleBackColor = true;
            u_removeButton.Click += new EventHandler(u_removeButton_Click);
            //
            // u_editButton
            //
            resources.ApplyResources(u_editButton, "u_editButton");
            u_editButton.Name = "u_editButton";
            u_editButton.UseVisualStyleBackColor = true;
            u_editButton.Click += new EventHandler(u_editButton_Click);
            //
            // u_tasksGroup
            //
            u_tasksGroup.Controls.Add(u_copyThisAdmin);
            u_tasksGroup.Controls.Add(u_tasksTree);
            u_tasksGroup.Controls.Add(u_tasksLabel);
            resources.ApplyResources(u_tasksGroup, "u_tasksGroup");
            u_tasksGroup.Name = "u_tasksGroup";
            u_tasksGroup.TabStop = false;
            u_tasksGroup.Tag = "";
            //
            // u_copyThisAdmin
            //
            resources.ApplyResources(u_copyThisAdmin, "u_copyThisAdmin");
            u_copyThisAdmin.Name = "u_copyThisAdmin";
            u_copyThisAdmin.UseVisualStyleBackColor = true;
            //
            // u_tasksTree
            //
            resources.ApplyResources(u_tasksTree, "u_tasksTree");
            u_tasksTree.CheckBoxes = true;
            u_tasksTree.ForeColor = SystemColors.GrayText;
            u_tasksTree.Name = "u_tasksTree";
            u_tasksTree.ReadOnly = true;
            u_tasksTree.ShowPlusMinus = false;
            u_tasksTree.ShowRootLines = false;
            //
            // u_tasksLabel
            //
            resources.ApplyResources(u_tasksLabel, "u_tasksLabel");
            u_tasksLabel.Name = "u_tasksLabel";
            //
            // u_copyAll
            //
            resources.ApplyResources(u_copyAll, "u_copyAll");
            u_copyAll.Name = "u_copyAll";
            u_copyAll.UseVisualStyleBackColor = true;
            u_copyAll.CheckedChanged += new EventHandler(u_copyAll_CheckedChanged);
            //
            // u_okButton
            //
            resources.ApplyResources(u_okButton, "u_okButton");
            u_okButton.DialogResult = DialogResult.OK;
            u_okButton.Name = "u_okButton";
            u_okButton.UseVisualStyleBackColor = true;
            u_okButton.Click += new EventHandler(u_okButton_Click);
            //
            // u_cancelButton
            //
            resources.ApplyResources(u_cancelButton, "u_cancelButton");
            u_cancelButton.DialogResult = DialogResult.Cancel;
            u_cancelButton.Name = "u_cancelButton";
            u_cancelButton.UseVisualStyleBackColor = true;
            u_cancelButton.Click += new EventHandler(u_cancelButton_Click);
            //
            // u_strings
            //
            u_strings["TaskBoxTitle"] = resources.GetString("TaskBoxTitle");
            u_strings["EmptyTaskBoxTitle"] = resources.GetString("EmptyTaskBoxTitle");
            u_strings["ConfirmRemove"] = resources.GetString("ConfirmRemove");
            u_strings["ConfirmRemoveWithFolders"] = resources.GetString("ConfirmRemoveWithFolders");
            //
            // ObjectPermissionsDialog
            //
            AcceptButton = u_okButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = u_cancelButton;
            Controls.Add(u_cancelButton);
            Controls.Add(u_okButton);
            Controls.Add(u_copyAll);
            Controls.Add(u_tasksGroup);
            Controls.Add(u_editButton);
            Controls.Add(u_removeButton);
            Controls.Add(u_addButton);
            Controls.Add(u_admins);
            Controls.Add(u_adminsLabel);
            Controls.Add(u_linkLabel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ObjectPermissionsDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            VisibleChanged += new EventHandler(ObjectPermissionsDialog_VisibleChanged);
            u_tasksGroup.ResumeLayout(false);
            u_tasksGroup.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

    }
}
