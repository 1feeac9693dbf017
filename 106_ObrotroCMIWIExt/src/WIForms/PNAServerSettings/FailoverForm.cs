namespace Obrotro.CMI.WIExt.WIForms.PNAServerSettings
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Obrotro.WinFormsControls.Forms;

    using WIConfig = Obrotro.WI.Configuration;

    using Obrotro.CMI.WIExt.Resources;
    using Obrotro.CMI.WIExt.Util;
    using Obrotro.CMI.WIExt.Forms.Controls;
    using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;

    /// <summary>
    /// Form for managing the backup server paths.
    /// </summary>
    public class FailoverForm : BasicForm
    {
        #region Member Variables
        /// <summary>
        /// Holds the paths read from the config at construction. It is replaced by a collection
        /// built from the list view only when the dialog is closed with OK.
        /// </summary>
        private StringCollection m_BackupPaths;
        /// <summary>
        /// Upper bound on the number of paths, checked only when a path is added.
        /// </summary>
        private int m_MaxPaths;
        #endregion
        #region Windows Control Members
        private System.Windows.Forms.Panel u_BodyPanel;
        private Obrotro.WinFormsControls.Forms.TLabel u_WarningLabel;
        private System.Windows.Forms.PictureBox u_Warning;
        private Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar u_Bar;
        private Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERUDManagedListView u_BackupPaths;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructors and Destructor
        public FailoverForm()
        {
            InitializeComponent();
        }


        /// <summary>
        /// The constructor does not fill the list. PopulateFromData must be called before the form
        /// is shown, or the list starts empty.
        /// </summary>
        public FailoverForm(WIConfig.PNAClient.IFailover config) : this()
        {
            u_Warning.Image = SystemIcons.Warning.ToBitmap();
            m_MaxPaths = config.MaximumNumOfPaths;
            m_BackupPaths = config.BackupPaths;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
			if( disposing )
			{
                if(components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}
        #endregion

        #region Populate / Update methods
        /// <summary>
        /// Clears the list first so repeated calls do not duplicate entries, then refreshes the
        /// protocol warning for the loaded paths.
        /// </summary>
        internal void PopulateFromData()
        {
            u_BackupPaths.ManagedList.Items.Clear();
            foreach (string path in m_BackupPaths)
            {
                u_BackupPaths.ManagedList.Items.Add(path);
            }

            UpdateControlStates();
        }

        internal void UpdateConfiguration(WIConfig.PNAClient.IFailover config)
        {
            // Stores whatever m_BackupPaths holds: the edited list after an OK close, otherwise
            // the collection first read from the config.
            config.BackupPaths = m_BackupPaths;
        }
        #endregion
        #region VS Windows Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FailoverForm));
            this.u_BodyPanel = new System.Windows.Forms.Panel();
            this.u_BackupPaths = new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERUDManagedListView();
            this.u_Bar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.u_WarningLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_Warning = new System.Windows.Forms.PictureBox();
            this.u_BodyPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_Warning)).BeginInit();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_BodyPanel
            // 
            this.u_BodyPanel.Controls.Add(this.u_BackupPaths);
            this.u_BodyPanel.Controls.Add(this.u_Bar);
            this.u_BodyPanel.Controls.Add(this.u_WarningLabel);
            this.u_BodyPanel.Controls.Add(this.u_Warning);
            resources.ApplyResources(this.u_BodyPanel, "u_BodyPanel");
            this.u_BodyPanel.Name = "u_BodyPanel";
            // 
            // u_BackupPaths
            // 
            resources.ApplyResources(this.u_BackupPaths, "u_BackupPaths");
            this.u_BackupPaths.Name = "u_BackupPaths";
            this.u_BackupPaths.ShowUpDown = true;
            this.u_BackupPaths.Edit += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_BackupPaths_Edit);
            this.u_BackupPaths.Remove += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_BackupPaths_Remove);
            this.u_BackupPaths.Add += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.u_BackupPaths_Add);
            // 
            // u_Bar
            // 
            resources.ApplyResources(this.u_Bar, "u_Bar");
            this.u_Bar.Name = "u_Bar";
            this.u_Bar.TabStop = false;
            // 
            // u_WarningLabel
            // 
            this.u_WarningLabel.AccessibleName = null;
            this.u_WarningLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_WarningLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_WarningLabel, "u_WarningLabel");
            this.u_WarningLabel.MultiLine = true;
            this.u_WarningLabel.Name = "u_WarningLabel";
            this.u_WarningLabel.TruncatedToolTipText = null;
            this.u_WarningLabel.UnTruncatedToolTipText = null;
            // 
            // u_Warning
            // 
            resources.ApplyResources(this.u_Warning, "u_Warning");
            this.u_Warning.Name = "u_Warning";
            this.u_Warning.TabStop = false;
            // 
            // FailoverForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_BodyPanel);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "FailoverForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_BodyPanel, 0);
            this.u_BodyPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.u_Warning)).EndInit();
            this.ResumeLayout(false);

		}
        #endregion
        #region Private Methods

        private void UpdateConfiguration()
        {
            // Replaces the stored collection with one built from the list view's current items.
            m_BackupPaths = UIStringsHelper.ToStringCollection(u_BackupPaths.ManagedList);
        }

        private void UpdateControlStates()
        {
            bool hasBoth = HasBothProtocols();
            u_Warning.Visible = hasBoth;
            u_WarningLabel.Visible = hasBoth;
        }

        private bool HasBothProtocols()
        {
            bool hasHttp = false, hasHttps = false;

            foreach (ListViewItem item in u_BackupPaths.ManagedList.Items)
            {
                hasHttp = hasHttp || item.Text.StartsWith("http://");
                hasHttps = hasHttps || item.Text.StartsWith("https://");
            }
            return hasHttps ? hasHttp : false;
        }

        #endregion
        #region Validation Methods
        /// <summary>
        /// No work needed for now, the List Control does its own validation already
        /// </summary>
        /// <returns>always true</returns>
        private bool ValidateInput()
        {
            return true;
        }

        /// <summary>
        /// Only an OK close is validated and captured. A failed check sets Cancel so the dialog
        /// stays open, and any other result leaves m_BackupPaths untouched.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                if (ValidateInput())
                {
                    UpdateConfiguration();
                }
                else
                {
                    e.Cancel = true;
                }
            }
            base.OnClosing(e);
        }

        #endregion
        #region Event Handlers
        private void u_BackupPaths_Add(object sender, ItemManagementEventArgs e)
        {
            // Refuses the add once the count reaches m_MaxPaths, showing a warning without opening
            // the add dialog.
            if (u_BackupPaths.ManagedList.Items.Count == m_MaxPaths)
            {
                MessageBoxHelper.WarningBox("$PNAServer_ReachesMaxBackupPaths");
                return;
            }

            // Starts a new entry with an empty path and the current list of paths.
            AddBackupPathForm form = new AddBackupPathForm(
                    UIStringsHelper.ToStringCollection(e.ManagedList), String.Empty);

            AddOwnedForm(form);
            DialogResult result = form.ShowDialog();
            if (result == DialogResult.OK)
            {
                u_BackupPaths.ManagedList.Items.Add(form.Path);
                UpdateControlStates();
                // The item is added, the warning refreshed and Handled set only when the add
                // dialog returns OK.
                e.Handled = true;
            }
        }

        private void u_BackupPaths_Edit(object sender, ItemManagementEventArgs e)
        {
            // Only the first selected item is edited. Its text is replaced in place, so its
            // position in the list is kept.
            ListViewItem item = e.ManagedList.SelectedItems[0];
            EditBackupPathForm form = new EditBackupPathForm(
                UIStringsHelper.ToStringCollection(e.ManagedList), item.Text);

            AddOwnedForm(form);
            DialogResult result = form.ShowDialog();
            if (result == DialogResult.OK)
            {
                item.Text = form.Path;
                UpdateControlStates();
                e.Handled = true;
            }
        }

        private void u_BackupPaths_Remove(object sender, ItemManagementEventArgs e)
        {
            // Removal asks for no confirmation and always marks the event handled.
            u_BackupPaths.RemoveSelectedItems();
            UpdateControlStates();
            e.Handled = true;
        }
        #endregion
    }
}
