namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.PSE.Core.Classes;
    using Obrotro.WinFormsControls.Forms;
    using PSE.Utils;
    using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

    /// <summary>
    /// Implements the IMAObjectPickerUI.
    /// </summary>
    internal class IMAObjectPickerUI : AABrowser, IIMAObjectPickerUI
    {
        /// <summary>
        /// The add button.
        /// </summary>
        private System.Windows.Forms.Button u_addButton;

        /// <summary>
        /// The remove button.
        /// </summary>
        private System.Windows.Forms.Button u_removeButton;

        /// <summary>
        /// The show users button.
        /// </summary>
        private System.Windows.Forms.CheckBox u_showUsersButton;

        /// <summary>
        /// The configured users label.
        /// </summary>
        private System.Windows.Forms.Label u_configLabel;

        /// <summary>
        /// The configured users list.
        /// </summary>
        private System.Windows.Forms.ListView u_configList;

        /// <summary>
        /// The type names button.
        /// </summary>
        private System.Windows.Forms.Button u_typeNamesButtons;

        /// <summary>
        /// The icon list column.
        /// </summary>
        private System.Windows.Forms.ColumnHeader columnHeader1;

        /// <summary>
        /// The time when the show users button was selected.
        /// </summary>
        protected Nullable<DateTime> m_showUsersFocusTime;

        /// <summary>
        /// Initialize the component.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(IMAObjectPickerUI));
            this.u_addButton = new System.Windows.Forms.Button();
            this.u_removeButton = new System.Windows.Forms.Button();
            this.u_showUsersButton = new System.Windows.Forms.CheckBox();
            this.u_configLabel = new System.Windows.Forms.Label();
            this.u_configList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.u_typeNamesButtons = new System.Windows.Forms.Button();
            this.SuspendLayout();

            // u_availableList
            resources.ApplyResources(this.u_availableList, "u_availableList");
            this.u_availableList.MultiSelect = true;

            // u_aaBox
            resources.ApplyResources(this.u_aaBox, "u_aaBox");

            // u_lookInLabel
            resources.ApplyResources(this.u_lookInLabel, "u_lookInLabel");

            // u_navigationBar
            resources.ApplyResources(this.u_navigationBar, "u_navigationBar");

            // u_okButton
            resources.ApplyResources(this.u_okButton, "u_okButton");

            // u_cancelButton
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");

            // u_addButton
            resources.ApplyResources(this.u_addButton, "u_addButton");
            this.u_addButton.Name = "u_addButton";
            this.u_addButton.Click += new System.EventHandler(this.u_addButton_Click);

            // u_removeButton
            resources.ApplyResources(this.u_removeButton, "u_removeButton");
            this.u_removeButton.Name = "u_removeButton";
            this.u_removeButton.Click += new System.EventHandler(this.u_removeButton_Click);

            // u_showUsersButton
            resources.ApplyResources(this.u_showUsersButton, "u_showUsersButton");
            this.u_showUsersButton.Name = "u_showUsersButton";
            this.u_showUsersButton.CheckedChanged += new System.EventHandler(this.u_showUsersButton_CheckedChanged);

            // u_configLabel
            resources.ApplyResources(this.u_configLabel, "u_configLabel");
            this.u_configLabel.Name = "u_configLabel";

            // u_configList
            resources.ApplyResources(this.u_configList, "u_configList");
            this.u_configList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.u_configList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.u_configList.Name = "u_configList";
            this.u_configList.UseCompatibleStateImageBehavior = false;
            this.u_configList.View = System.Windows.Forms.View.Details;
            this.u_configList.SelectedIndexChanged += new System.EventHandler(this.u_configList_SelectedIndexChanged);
            this.u_configList.DoubleClick += new System.EventHandler(this.u_configList_DoubleClick);
            this.u_configList.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.u_configList_KeyPress);

            // columnHeader1
            resources.ApplyResources(this.columnHeader1, "columnHeader1");

            // u_typeNamesButtons
            resources.ApplyResources(this.u_typeNamesButtons, "u_typeNamesButtons");
            this.u_typeNamesButtons.Name = "u_typeNamesButtons";
            this.u_typeNamesButtons.Click += new System.EventHandler(this.u_typeNamesButtons_Click);

            // Define the UI
            this.AAs = new ImageComboBoxItem[0];

            // IMAObjectPickerUI
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_typeNamesButtons);
            this.Controls.Add(this.u_configList);
            this.Controls.Add(this.u_configLabel);
            this.Controls.Add(this.u_showUsersButton);
            this.Controls.Add(this.u_removeButton);
            this.Controls.Add(this.u_addButton);
            this.MultiSelect = true;
            this.Name = "IMAObjectPickerUI";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Shown += new System.EventHandler(this.IMAObjectPickerUI_Shown);
            this.VisibleChanged += new System.EventHandler(this.IMAObjectPickerUI_VisibleChanged);
            this.Controls.SetChildIndex(this.u_cancelButton, 0);
            this.Controls.SetChildIndex(this.u_okButton, 0);
            this.Controls.SetChildIndex(this.u_lookInLabel, 0);
            this.Controls.SetChildIndex(this.u_navigationBar, 0);
            this.Controls.SetChildIndex(this.u_aaBox, 0);
            this.Controls.SetChildIndex(this.u_addButton, 0);
            this.Controls.SetChildIndex(this.u_removeButton, 0);
            this.Controls.SetChildIndex(this.u_showUsersButton, 0);
            this.Controls.SetChildIndex(this.u_configLabel, 0);
            this.Controls.SetChildIndex(this.u_configList, 0);
            this.Controls.SetChildIndex(this.u_availableList, 0);
            this.Controls.SetChildIndex(this.u_typeNamesButtons, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IMAObjectPickerUI"/> class.
        /// </summary>
        private IMAObjectPickerUI()
        {
            this.Init();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IMAObjectPickerUI"/> class.
        /// </summary>
        /// <param name="picker">The object picker.</param>
        public IMAObjectPickerUI(IMAUserPicker picker)
            : base(picker)
        {
            this.Init();
        }

        /// <summary>
        /// Initialize the object picker.
        /// </summary>
        private void Init()
        {
            // Both constructors route through here. The base constructor has already built the
            // inherited controls that this layout adjusts.
            this.InitializeComponent();

            this.u_configList.SmallImageList = null;
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { this.u_showUsersButton });
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { this.u_typeNamesButtons });
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { this.u_addButton, this.u_removeButton });
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the configured users.
        /// </summary>
        /// <value>The configured users.</value>
        public CollectionOfIIdentity ConfiguredUsers
        {
            get
            {
                CollectionOfIIdentity returnValue = new CollectionOfIIdentity();
                // The foreach casts every row to UserAccount, so only UserAccount rows may be
                // added to this list.
                foreach (UserAccount item in this.u_configList.Items)
                {
                    returnValue.Add(item);
                }

                return returnValue;
            }

            set
            {
                using (ListViewUpdateHelper.CreateInstance(this.u_configList))
                {
                    this.u_configList.Items.Clear();
                    foreach (IIdentity item in value)
                    {
                        // Every identity must be a UserAccount, otherwise the cast throws. The
                        // list is cleared before the cast, so a failed cast leaves it partly
                        // filled.
                        UserAccount account = (UserAccount)item;
                        this.u_configList.Items.Add(account);
                    }
                }

                // OK needs at least one configured user. Remove also needs a selected entry.
                bool enabled = this.u_configList.Items.Count > 0;
                this.u_okButton.Enabled = enabled;
                this.u_removeButton.Enabled = enabled && this.u_configList.SelectedIndices.Count > 0;
            }
        }
        #endregion

        /// <summary>
        /// Available user update.
        /// </summary>
        /// <param name="starting">if
        /// <c>
        /// true
        /// </c>
        /// then starting.</param>
        protected override void AvailableUserUpdate(bool starting)
        {
            if (starting)
            {
                // The show-users box is disabled during a lookup, so it loses focus. The time it
                // had focus is recorded so the focus can be given back afterwards.
                this.m_showUsersFocusTime = this.u_showUsersButton.Focused ? (Nullable<DateTime>)DateTime.Now : null;
            }

            this.u_showUsersButton.Enabled = !starting;

            if (!starting && this.m_showUsersFocusTime != null)
            {
                TimeSpan delay = DateTime.Now.Subtract(this.m_showUsersFocusTime.Value);
                // Focus goes back only if the lookup ended within 2.5 seconds. For example, a
                // lookup that ends after 1.8 s restores focus, and one that ends after 3 s does
                // not, so focus does not jump after the user has moved on.
                if (delay.TotalSeconds <= 2.5)
                {
                    this.u_showUsersButton.Focus();
                }
            }
        }

        #region Private Methods

        /// <summary>
        /// Handles the Click event of the u_addButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void u_addButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor is reset in finally, so a failed add does not leave it showing.
                this.Cursor = Cursors.WaitCursor;
                this.m_objectPicker.AddUsers(this.u_availableList.SelectedItems);
            }
            catch (Exception error)
            {
                ServiceManager.Services.Exception.DisplayExceptionError(
                    this,
                    error,
                    ServiceManager.Services.ResString.Get(ServiceManager.Resources.PSESubsystem.CommonUI, "$FailedGetUsersText"),
                    ServiceManager.Services.ResString.Get(ServiceManager.Resources.PSESubsystem.CommonUI, "$FailedGetUsersTitle"));
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Handles the Click event of the u_removeButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void u_removeButton_Click(object sender, EventArgs e)
        {
            // The selection is copied first, because removing items changes SelectedItems during
            // the loop.
            ListViewItem[] items = new ListViewItem[this.u_configList.SelectedItems.Count];
            this.u_configList.SelectedItems.CopyTo(items, 0);
            using (ListViewUpdateHelper.CreateInstance(this.u_configList))
            {
                foreach (ListViewItem item in items)
                {
                    this.u_configList.Items.Remove(item);
                }
            }

            this.u_okButton.Enabled = this.u_configList.Items.Count > 0;
        }

        /// <summary>
        /// Handles the CheckedChanged event of the u_showUsersButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void u_showUsersButton_CheckedChanged(object sender, EventArgs e)
        {
            // The checked state is captured now and the query runs off the UI thread. A canceled
            // query is ignored in CallShowUsers.
            System.Threading.ThreadPool.QueueUserWorkItem(CallShowUsers, this.u_showUsersButton.Checked);
        }

        /// <summary>
        /// Updates the selected.
        /// </summary>
        /// <param name="userSelected">Whether the user is selected.</param>
        protected override void SelectedChanged(bool userSelected)
        {
            this.u_addButton.Enabled = userSelected;
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the u_configList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void u_configList_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.u_removeButton.Enabled = this.u_configList.SelectedIndices.Count > 0;
        }

        /// <summary>
        /// Users the double clicked.
        /// </summary>
        protected override void UserDoubleClicked()
        {
            // A double-click on an account acts like Add.
            this.u_addButton.PerformClick();
        }

        /// <summary>
        /// Handles the DoubleClick event of the u_configList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void u_configList_DoubleClick(object sender, EventArgs e)
        {
            // A double-click or space on a configured entry removes the selected entries.
            this.u_removeButton.PerformClick();
        }

        /// <summary>
        /// Handles the Click event of the u_typeNamesButtons control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void u_typeNamesButtons_Click(object sender, EventArgs e)
        {
            this.m_objectPicker.LaunchTypeNames();
        }

        /// <summary>
        /// Handles the KeyPress event of the u_configList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyPressEventArgs"/> instance containing the event data.</param>
        private void u_configList_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ' ')
            {
                this.u_configList_DoubleClick(sender, e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles the Shown event of the IMAObjectPickerUI control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void IMAObjectPickerUI_Shown(object sender, EventArgs e)
        {
            // The type-names button gets the initial focus when the dialog is first shown.
            this.u_typeNamesButtons.Focus();
        }

        /// <summary>
        /// Handles the VisibleChanged event of the IMAObjectPickerUI control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void IMAObjectPickerUI_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // The icons follow visibility, the same way the inherited lists do.
                this.u_configList.SmallImageList = this.GetIcons();
            }
            else
            {
                this.u_configList.SmallImageList = null;
            }
        }

        /// <summary>
        /// Calls the show users method with exception handling.
        /// </summary>
        /// <param name="show">Whether to show all users.</param>
        private void CallShowUsers(object show)
        {
            try
            {
                this.m_objectPicker.ShowUsers((bool)show);
            }
            catch (OperationCanceledException)
            {
                // do nothing.
            }
            catch (Exception error)
            {
                ServiceManager.Services.Exception.DisplayExceptionError(
                   this,
                   error,
                   ServiceManager.Services.ResString.Get(ServiceManager.Resources.PSESubsystem.CommonUI, "$FailedGetUsersText"),
                   ServiceManager.Services.ResString.Get(ServiceManager.Resources.PSESubsystem.CommonUI, "$FailedGetUsersTitle"));
            }
        }
        #endregion

        #region IIMAObjectPickerUI Members

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <returns>The <see cref="System.Windows.Forms.DialogResult"/>.</returns>
        DialogResult IIMAObjectPickerUI.ShowDialog(IWin32Window owner)
        {
            return this.ShowDialog(owner);
        }
        #endregion
    }
}
