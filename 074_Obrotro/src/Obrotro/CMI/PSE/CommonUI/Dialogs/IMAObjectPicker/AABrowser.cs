namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Obrotro.CMI.PSE.Core.Classes;
    using Obrotro.WinFormsControls.Forms;

    using PSE.Utils;

    using Res = Obrotro.CMI.PSE.Core.Resources;

    using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

    /// <summary>
    /// Implements the AABrowser.
    /// </summary>
    internal class AABrowser : System.Windows.Forms.Form
    {
        /// <summary>
        /// The object picker.
        /// </summary>
        protected IMAUserPicker m_objectPicker;

        /// <summary>
        /// The last selected account authority.
        /// </summary>
        private ImageComboBoxItem m_lastSelectedAA;

        /// <summary>
        /// Whether a modification is in progress.
        /// </summary>
        private bool m_modifyingSelected;

        /// <summary>
        /// Selected leaf nodes.
        /// </summary>
        private int m_selectedLeafNodes;

        /// <summary>
        /// The timer.
        /// </summary>
        private System.Windows.Forms.Timer m_timer;

        /// <summary>
        /// Container for components.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The available list.
        /// </summary>
        protected System.Windows.Forms.ListView u_availableList;

        /// <summary>
        /// The first column.
        /// </summary>
        private System.Windows.Forms.ColumnHeader columnHeader1;

        /// <summary>
        /// The account authority box.
        /// </summary>
        protected Obrotro.WinFormsControls.Forms.ImageComboBox u_aaBox;

        /// <summary>
        /// Display the "Look in" label.
        /// </summary>
        protected System.Windows.Forms.Label u_lookInLabel;

        /// <summary>
        /// The navigation bar.
        /// </summary>
        protected System.Windows.Forms.ToolBar u_navigationBar;

        /// <summary>
        /// The go to previous folder button.
        /// </summary>
        private System.Windows.Forms.ToolBarButton u_upButton;

        /// <summary>
        /// The top level combo box item.
        /// </summary>
        private Obrotro.WinFormsControls.Forms.ImageComboBoxItem u_topLevelNode;

        /// <summary>
        /// The OK button.
        /// </summary>
        protected System.Windows.Forms.Button u_okButton;

        /// <summary>
        /// The cancel button.
        /// </summary>
        protected System.Windows.Forms.Button u_cancelButton;

        /// <summary>
        /// Initializes a new instance of the <see cref="AABrowser"/> class.
        /// </summary>
        protected AABrowser()
        {
            // InitializeComponent must run first, because every step below uses the controls it
            // creates.
            this.InitializeComponent();

            ButtonHandler.CreateButtonGroup(new ButtonBase[] { this.u_okButton, this.u_cancelButton });

            this.u_aaBox.ImageList = null;
            this.u_availableList.SmallImageList = null;

            // The navigation bar gets its own image list, which holds only the up-one-folder icon.
            this.u_navigationBar.ImageList = new ImageList();
            this.u_navigationBar.ImageList.Images.Add(ServiceManager.Services.ResIcon.GetCachedImage(Res.IconId.UpOneFolder));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AABrowser"/> class.
        /// </summary>
        /// <param name="picker">The object picker.</param>
        protected AABrowser(IMAUserPicker picker)
            : this()
        {
            this.m_objectPicker = picker;
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether multiple items can be selected at once.
        /// </summary>
        [DefaultValue(true)]
        [Browsable(true)]
        public bool MultiSelect
        {
            get
            {
                return this.u_availableList.MultiSelect;
            }

            set
            {
                this.u_availableList.MultiSelect = value;
            }
        }

        /// <summary>
        /// Gets the icons.
        /// </summary>
        /// <returns>The image list of icons.</returns>
        public ImageList GetIcons()
        {
            return IMAUserPicker.UserIcons;
        }

        /// <summary>
        /// Gets or sets the selected AA.
        /// </summary>
        /// <value>
        /// The selected AA.
        /// </value>
        public ImageComboBoxItem SelectedAA
        {
            get
            {
                // Controls can only be read on the UI thread. Off it, the value cached by the
                // selection handler stands in for the combo box.
                if (!this.InvokeRequired)
                {
                    return this.u_aaBox.SelectedItem as ImageComboBoxItem;
                }
                else
                {
                    return this.m_lastSelectedAA;
                }
            }

            set
            {
                this.u_aaBox.SelectedItem = value;
            }
        }

        /// <summary>
        /// Gets or sets account authorities.
        /// </summary>
        /// <value>
        /// The account authorities.
        /// </value>
        public ImageComboBoxItem[] AAs
        {
            get
            {
                Obrotro.WinFormsControls.Forms.CollectionOfImageComboBoxItem items = this.u_aaBox.Items;
                ImageComboBoxItem[] returnValue = new ImageComboBoxItem[items.Count];

                for (int i = 0; i < items.Count; i++)
                {
                    returnValue[i] = items[i];
                }

                return returnValue;
            }

            set
            {
                this.u_aaBox.Items.Clear();
                if (value != null && value.Length > 0)
                {
                    // The top-level node is put first only when there is more than one authority
                    // and the caller did not already supply it. For example, 3 authorities give 4
                    // items, while 1 authority gives 1 item.
                    if (value.Length > 1 && value[0] != this.u_topLevelNode)
                    {
                        this.u_aaBox.Items.Add(this.u_topLevelNode);
                    }

                    this.u_aaBox.Items.AddRange(value);
                }

                if (this.u_aaBox.Items.Count > 0)
                {
                    this.u_aaBox.SelectedIndex = 0;
                }

                // With one item or none there is nothing to choose, so the box is disabled.
                this.u_aaBox.Enabled = this.u_aaBox.Items.Count > 1;
            }
        }

        /// <summary>
        /// Gets the window.
        /// </summary>
        /// <value>The window.</value>
        public Control Window
        {
            get
            {
                return this;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Begins the available user update.
        /// </summary>
        public virtual void BeginAvailableUserUpdate()
        {
            // Begin, End and RemoveFolderAAs may be called from the lookup thread. They post
            // themselves to the UI thread and return without waiting.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.Threading.ThreadStart(BeginAvailableUserUpdate));
                return;
            }

            this.u_availableList.Items.Clear();
            // The list is cleared, so the leaf counter restarts at zero and adding is disabled
            // until something new is selected.
            this.m_selectedLeafNodes = 0;
            this.SelectedChanged(false);
            this.Cursor = Cursors.WaitCursor;

            this.AvailableUserUpdate(true);
        }

        /// <summary>
        /// Adds available users.
        /// </summary>
        /// <param name="newSet">The new set of users.</param>
        public void AddAvailableUsers(System.Collections.ObjectModel.ReadOnlyCollection<ListViewItem> newSet)
        {
            if (newSet == null || newSet.Count == 0)
            {
                return;
            }

            // This check runs on the calling thread, before marshalling, so the caller gets the
            // exception. If the batch's parent is not the last chosen authority, the batch belongs
            // to an older lookup. CallListAA ignores the OperationCanceledException, so the stale
            // results are dropped instead of mixed into the list.
            UserAccount check = newSet[0] as UserAccount;
            if (check != null && !check.Parent.Equals(this.m_lastSelectedAA))
            {
                throw new OperationCanceledException();
            }

            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ProgressiveDisplayDelegate(AddAvailableUsers), new object[] { newSet });
                return;
            }

            using (ListViewUpdateHelper.CreateInstance(this.u_availableList))
            {
                try
                {
                    foreach (ListViewItem item in newSet)
                    {
                        this.u_availableList.Items.Add(item);
                    }
                }
                catch (ArgumentException e)
                {
                    ServiceManager.Services.Exception.DumpException(e);
                }
            }

            // If nothing is selected after a batch, the first row is selected, so there is always
            // an item to scroll to and focus.
            if (this.u_availableList.SelectedIndices.Count == 0)
            {
                this.u_availableList.Items[0].Selected = true;
            }

            this.u_availableList.SelectedItems[0].EnsureVisible();
            this.u_availableList.FocusedItem = this.u_availableList.SelectedItems[0];
        }

        /// <summary>
        /// Ends the available user update.
        /// </summary>
        public virtual void EndAvailableUserUpdate()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.Threading.ThreadStart(EndAvailableUserUpdate));
                return;
            }

            this.Cursor = Cursors.Default;

            this.AvailableUserUpdate(false);
        }

        /// <summary>
        /// Available user update.
        /// </summary>
        /// <param name="starting">Whether to start an available user update.</param>
        protected virtual void AvailableUserUpdate(bool starting)
        {
        }

        /// <summary>
        /// Removes all the account authorities that represent folders (not actual CMS / FMS account authorities).
        /// </summary>
        public void RemoveFolderAAs()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.Threading.ThreadStart(RemoveFolderAAs));
                return;
            }

            // Setting AAs resets the selection to index 0 before the old one is restored. The flag
            // keeps those steps from starting lookups.
            this.m_modifyingSelected = true;

            ImageComboBoxItem selectedItem = this.SelectedAA;
            System.Collections.ArrayList newAAs = new System.Collections.ArrayList();
            // Only AcctAuth entries survive. The AAs setter adds the top-level node back when more
            // than one remains.
            foreach (ImageComboBoxItem item in this.u_aaBox.Items)
            {
                if (item is AcctAuth)
                {
                    newAAs.Add(item);
                }
            }

            AcctAuth[] newAAList = (AcctAuth[])newAAs.ToArray(typeof(AcctAuth));
            this.AAs = newAAList;
            this.SelectedAA = selectedItem;
            this.m_modifyingSelected = false;
        }

        /// <summary>
        /// Sets the dialog title.
        /// </summary>
        /// <param name="title">The title of the dialog.</param>
        public void SetDialogTitle(string title)
        {
            this.Text = title;
        }
        #endregion

        #region Virtual Methods

        /// <summary>
        /// Updates the selected.
        /// </summary>
        /// <param name="userSelected">if
        /// <c>
        /// true
        /// </c>
        /// then the user is selected.</param>
        protected virtual void SelectedChanged(bool userSelected)
        {
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Handles the ItemSelectionChanged event of the u_availableList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ListViewItemSelectionChangedEventArgs"/> instance containing the event data.</param>
        private void u_availableList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            UserAccount userAccount = e.Item as UserAccount;
            if (userAccount != null)
            {
                // Containers count as selectable leaves only when they are CMS authorities. The
                // counter goes up and down with each item's selection state.
                if (!userAccount.IsContainer || userAccount.MfAAType == MetaFrameCOM.MFAccountAuthorityType.MF_AA_TYPE_CMS)
                {
                    this.m_selectedLeafNodes += e.Item.Selected ? 1 : -1;
                }

                // Adding is never offered while the top-level node is shown, because those entries
                // are authorities, not accounts.
                this.SelectedChanged(this.SelectedAA != this.u_topLevelNode && this.m_selectedLeafNodes > 0);
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the u_aaBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void u_aaBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changes while the list is dropped down are ignored, and DropDownClosed replays this
            // handler once the user commits. Changes made while RemoveFolderAAs rebuilds the items
            // are also ignored, so they start no lookup.
            if (this.m_modifyingSelected || this.u_aaBox.DroppedDown)
            {
                return;
            }

            // Shares this lock with timer_Tick, so the timer and the cached authority are changed
            // together.
            lock (this)
            {
                if (this.SelectedAA != this.m_lastSelectedAA)
                {
                    int selected = this.u_aaBox.SelectedIndex;
                    int lastSelected = selected;
                    if (this.m_lastSelectedAA != null)
                    {
                        // The loop ends as soon as the previous authority's index is found. If it
                        // is no longer in the box, lastSelected stays equal to selected.
                        for (int i = 0; i < this.u_aaBox.Items.Count && lastSelected == selected; i++)
                        {
                            if (this.u_aaBox.Items[i] == this.m_lastSelectedAA)
                            {
                                lastSelected = i;
                            }
                        }
                    }

                    this.m_lastSelectedAA = this.SelectedAA;
                    // The up button only applies below the top indent level. The bar holds only
                    // that button, so it is enabled with it.
                    this.u_upButton.Enabled = this.m_lastSelectedAA.IndentLevel > 0;
                    this.u_navigationBar.Enabled = this.u_upButton.Enabled;

                    // A one-step move, such as arrowing through the box, is held back 500 ms and
                    // the timer restarts on each step, so only the entry the user stops on is
                    // listed. For example, 3 to 4 to 5 in quick steps gives one lookup for 5. A
                    // jump such as 3 to 7 cancels any pending timer and lists at once.
                    if (Math.Abs(selected - lastSelected) == 1)
                    {
                        if (this.m_timer == null)
                        {
                            this.m_timer = new System.Windows.Forms.Timer();
                            this.m_timer.Interval = 500;
                            this.m_timer.Tick += new EventHandler(this.timer_Tick);
                            this.m_timer.Start();
                        }
                        else
                        {
                            this.m_timer.Stop();
                            this.m_timer.Start();
                        }
                    }
                    else
                    {
                        if (this.m_timer != null)
                        {
                            this.m_timer.Stop();
                            this.m_timer.Dispose();
                            this.m_timer = null;
                        }

                        System.Threading.ThreadPool.QueueUserWorkItem(CallListAA, this.m_lastSelectedAA);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the Tick event of the timer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void timer_Tick(object sender, EventArgs e)
        {
            lock (this)
            {
                this.m_timer.Stop();
                this.m_timer.Dispose();
                this.m_timer = null;
                // The lookup runs on the thread pool to keep the dialog responsive. It reports
                // back through AddAvailableUsers.
                System.Threading.ThreadPool.QueueUserWorkItem(CallListAA, this.m_lastSelectedAA);
            }
        }

        /// <summary>
        /// Handles the DoubleClick event of the u_availableList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void u_availableList_DoubleClick(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection selectedItems = this.u_availableList.SelectedItems;

            // At the top level, each row's Tag holds its AcctAuth. Opening a row switches the
            // combo box to that authority, and that starts its lookup.
            if (this.SelectedAA == this.u_topLevelNode)
            {
                if (selectedItems.Count > 0)
                {
                    this.SelectedAA = (AcctAuth)selectedItems[0].Tag;
                }
            }
            else if (selectedItems.Count == 1)
            {
                UserAccount selectedAccount = selectedItems[0] as UserAccount;
                if (selectedAccount == null)
                {
                    return;
                }

                // A single container opens as a folder. A single account, or several selected
                // rows, count as a user double-click.
                if (selectedAccount.IsContainer)
                {
                    this.m_objectPicker.SelectFolder(selectedAccount);
                }
                else
                {
                    this.UserDoubleClicked();
                }
            }
            else
            {
                this.UserDoubleClicked();
            }
        }

        /// <summary>
        /// Users the double clicked.
        /// </summary>
        protected virtual void UserDoubleClicked()
        {
        }

        /// <summary>
        /// Handles the Activated event of the AABrowser control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void AABrowser_Activated(object sender, EventArgs e)
        {
            try
            {
                // Authorities are loaded on activation only while the box is empty or holds just
                // the top-level node. This lets a failed load be retried the next time the dialog
                // is activated.
                if (this.AAs.Length == 0 || (this.AAs.Length == 1 && this.AAs[0] == this.u_topLevelNode))
                {
                    this.AAs = this.m_objectPicker.FilterAA();
                }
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

        /// <summary>
        /// Handles the VisibleChanged event of the AABrowser control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void AABrowser_VisibleChanged(object sender, EventArgs e)
        {
            // Icons are attached only while the dialog is visible. The constructor also clears
            // them, so the shared list is not held by a hidden dialog.
            if (this.Visible)
            {
                this.u_aaBox.ImageList = IMAUserPicker.UserIcons;
                this.u_availableList.SmallImageList = IMAUserPicker.UserIcons;
            }
            else
            {
                this.u_aaBox.ImageList = null;
                this.u_availableList.SmallImageList = null;
            }
        }

        /// <summary>
        /// Handles the ButtonClick event of the u_navigationBar control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ToolBarButtonClickEventArgs"/> instance containing the event data.</param>
        private void u_navigationBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            ImageComboBoxItem current = this.SelectedAA;

            // The parent is the nearest earlier entry with a smaller indent. For example, with
            // indents 0, 1, 2, 2 and index 3 selected, the search stops at index 1.
            for (int i = this.u_aaBox.SelectedIndex - 1; i >= 0; i--)
            {
                if (this.u_aaBox.Items[i].IndentLevel < current.IndentLevel)
                {
                    this.SelectedAA = this.u_aaBox.Items[i];
                    break;
                }
            }
        }

        /// <summary>
        /// Handles the KeyPress event of the u_availableList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyPressEventArgs"/> instance containing the event data.</param>
        private void u_availableList_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Space does the same as a double-click, and is marked handled so the list does not
            // also act on it.
            if (e.KeyChar == ' ')
            {
                this.u_availableList_DoubleClick(sender, e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles the DropDownClosed event of the u_aaBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void u_aaBox_DropDownClosed(object sender, EventArgs e)
        {
            this.u_aaBox_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Calls the list AA method with exception handling.
        /// </summary>
        /// <param name="aa">The selected AA.</param>
        private void CallListAA(object aa)
        {
            // This runs on a thread-pool thread. A canceled lookup is expected when the selection
            // has moved on, so it is ignored.
            try
            {
                this.m_objectPicker.ListAA((ImageComboBoxItem)aa);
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

        #region Disposable Objects

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Form"/> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        /// <filterpriority>1</filterpriority>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize the component.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(AABrowser));
            this.u_availableList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.u_aaBox = new Obrotro.WinFormsControls.Forms.ImageComboBox();
            this.u_lookInLabel = new System.Windows.Forms.Label();
            this.u_navigationBar = new System.Windows.Forms.ToolBar();
            this.u_upButton = new System.Windows.Forms.ToolBarButton();
            this.u_topLevelNode = new Obrotro.WinFormsControls.Forms.ImageComboBoxItem();
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.u_okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();

            // u_availableList
            resources.ApplyResources(this.u_availableList, "u_availableList");
            this.u_availableList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.u_availableList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.u_availableList.HideSelection = false;
            this.u_availableList.MultiSelect = false;
            this.u_availableList.Name = "u_availableList";
            this.u_availableList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.u_availableList.UseCompatibleStateImageBehavior = false;
            this.u_availableList.View = System.Windows.Forms.View.Details;
            this.u_availableList.DoubleClick += new System.EventHandler(this.u_availableList_DoubleClick);
            this.u_availableList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.u_availableList_ItemSelectionChanged);
            this.u_availableList.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.u_availableList_KeyPress);

            // columnHeader1
            resources.ApplyResources(this.columnHeader1, "columnHeader1");

            // u_aaBox
            resources.ApplyResources(this.u_aaBox, "u_aaBox");
            this.u_aaBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.u_aaBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_aaBox.FormattingEnabled = true;
            this.u_aaBox.ImageList = null;
            this.u_aaBox.Indent = 10;
            this.u_aaBox.Name = "u_aaBox";
            this.u_aaBox.SelectedIndexChanged += new System.EventHandler(this.u_aaBox_SelectedIndexChanged);
            this.u_aaBox.DropDownClosed += new System.EventHandler(this.u_aaBox_DropDownClosed);

            // u_lookInLabel
            resources.ApplyResources(this.u_lookInLabel, "u_lookInLabel");
            this.u_lookInLabel.Name = "u_lookInLabel";

            // u_navigationBar
            resources.ApplyResources(this.u_navigationBar, "u_navigationBar");
            this.u_navigationBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.u_upButton});
            this.u_navigationBar.Divider = false;
            this.u_navigationBar.Name = "u_navigationBar";
            this.u_navigationBar.TabStop = true;
            this.u_navigationBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.u_navigationBar_ButtonClick);

            // u_upButton
            resources.ApplyResources(this.u_upButton, "u_upButton");
            this.u_upButton.Name = "u_upButton";

            // u_topLevelNode
            resources.ApplyResources(this.u_topLevelNode, "u_topLevelNode");
            this.u_topLevelNode.ImageList = null;
            this.u_topLevelNode.IndentLevel = 0;

            // u_cancelButton
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_cancelButton.Name = "u_cancelButton";

            // u_okButton
            resources.ApplyResources(this.u_okButton, "u_okButton");
            this.u_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.u_okButton.Name = "u_okButton";

            // AABrowser
            this.AcceptButton = this.u_okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.u_cancelButton;
            this.Controls.Add(this.u_cancelButton);
            this.Controls.Add(this.u_okButton);
            this.Controls.Add(this.u_availableList);
            this.Controls.Add(this.u_aaBox);
            this.Controls.Add(this.u_lookInLabel);
            this.Controls.Add(this.u_navigationBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AABrowser";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.AABrowser_Activated);
            this.VisibleChanged += new System.EventHandler(this.AABrowser_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
