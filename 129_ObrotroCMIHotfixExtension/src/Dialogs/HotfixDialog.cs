/*
 * Provides the editor panel for a list of hotfix configurations, and a small notice dialog.
 * FileEditorControl keeps an in-memory collection of configurations. It rebuilds its list view
 * from that collection after every add or remove, and writes the collection to a chosen path
 * through HotfixConfiguration.SaveHotfixConfiguration. A dirty flag tracks unsaved edits. Add goes
 * through a reused CompareAddHotfix dialog, Save reuses the last path, and Save As always asks for
 * one. SwitchingToResult is a fixed-size modal form whose only button closes it with OK, and whose
 * checkbox state is read afterwards through DoNotShow.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Security;
using System.Security.AccessControl;
using System.Windows.Forms;
using System.Xml.Serialization;

using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.HotfixExtension.HotfixLibraryWorker;
using Obrotro.CMI.HotfixExtension.Export;
using Obrotro.CMI.HotfixExtension.Localisation;

namespace Obrotro.CMI.HotfixExtension.Dialogs
{
	/// <summary>
	/// The dialog contents for a HotfixDialog.
	/// </summary>
    public class FileEditorControl : System.Windows.Forms.UserControl
	{
        #region Field
        /// <summary>
        /// The editor's single source of data. The list view only shows it and is rebuilt by
        /// UpdateListView, and each row's Tag points back to the entry it shows.
        /// </summary>
        private HotfixLibraryWorker.CollectionOfHotfixConfiguration m_hotfixConfigurations = new HotfixLibraryWorker.CollectionOfHotfixConfiguration();

        private System.Windows.Forms.Button m_bttnSave;
        private System.Windows.Forms.Button m_bttnRemove;
        private System.Windows.Forms.Button m_bttnAdd;
        private System.Windows.Forms.SaveFileDialog m_saveFileDialog;
        /// <summary>
        /// Created lazily on the first Add click and then kept, so later Add clicks reuse the same
        /// dialog instance and Initialize runs only once.
        /// </summary>
        private CompareAddHotfix m_addHotfixDlg;
        private System.Windows.Forms.ListView m_listViewHotfixConfig;
        private System.Windows.Forms.ColumnHeader m_columnHotfixName;
        private System.Windows.Forms.ColumnHeader m_columnProductName;
        private System.Windows.Forms.ColumnHeader m_columnLanguage;

        /// <summary>
        /// Set by every add or remove and cleared only when a save reports success. Replacing
        /// HotfixConfigurations or FilePath does not touch it.
        /// </summary>
        private bool m_fieldsDirty = false;

        /// <summary>
        /// Null until a path is set from outside or picked in a save dialog. Save asks for a file
        /// only while it is null.
        /// </summary>
        private string m_filePath;
        private System.Windows.Forms.Button m_bttnSaveAs;
        private System.Windows.Forms.ColumnHeader m_columnPlatform;
        private System.Windows.Forms.Label m_labelHotfixes;

        #endregion Field

        /// <summary>
        /// Creates the dialog's content.
        /// </summary>
        public FileEditorControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the buttons it walks over are created there.
            ButtonHandler.HookAllButtons(this);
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

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileEditorControl));
            this.m_bttnSave = new System.Windows.Forms.Button();
            this.m_bttnRemove = new System.Windows.Forms.Button();
            this.m_bttnAdd = new System.Windows.Forms.Button();
            this.m_saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.m_listViewHotfixConfig = new System.Windows.Forms.ListView();
            this.m_columnHotfixName = new System.Windows.Forms.ColumnHeader();
            this.m_columnProductName = new System.Windows.Forms.ColumnHeader();
            this.m_columnPlatform = new System.Windows.Forms.ColumnHeader();
            this.m_columnLanguage = new System.Windows.Forms.ColumnHeader();
            this.m_bttnSaveAs = new System.Windows.Forms.Button();
            this.m_labelHotfixes = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_bttnSave
            // 
            resources.ApplyResources(this.m_bttnSave, "m_bttnSave");
            this.m_bttnSave.Name = "m_bttnSave";
            this.m_bttnSave.Click += new System.EventHandler(this.m_bttnSave_Click);
            // 
            // m_bttnRemove
            // 
            resources.ApplyResources(this.m_bttnRemove, "m_bttnRemove");
            this.m_bttnRemove.Name = "m_bttnRemove";
            this.m_bttnRemove.Click += new System.EventHandler(this.m_bttnRemove_Click);
            // 
            // m_bttnAdd
            // 
            resources.ApplyResources(this.m_bttnAdd, "m_bttnAdd");
            this.m_bttnAdd.Name = "m_bttnAdd";
            this.m_bttnAdd.Click += new System.EventHandler(this.m_bttnAdd_Click);
            // 
            // m_saveFileDialog
            // 
            this.m_saveFileDialog.DefaultExt = "xml";
            this.m_saveFileDialog.FileName = "HotfixConfiguration.xml";
            resources.ApplyResources(this.m_saveFileDialog, "m_saveFileDialog");
            // 
            // m_listViewHotfixConfig
            // 
            resources.ApplyResources(this.m_listViewHotfixConfig, "m_listViewHotfixConfig");
            this.m_listViewHotfixConfig.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_columnHotfixName,
            this.m_columnProductName,
            this.m_columnPlatform,
            this.m_columnLanguage});
            this.m_listViewHotfixConfig.FullRowSelect = true;
            this.m_listViewHotfixConfig.HideSelection = false;
            this.m_listViewHotfixConfig.Name = "m_listViewHotfixConfig";
            this.m_listViewHotfixConfig.UseCompatibleStateImageBehavior = false;
            this.m_listViewHotfixConfig.View = System.Windows.Forms.View.Details;
            this.m_listViewHotfixConfig.SelectedIndexChanged += new System.EventHandler(this.m_listViewHotfixConfig_SelectedIndexChanged);
            // 
            // m_columnHotfixName
            // 
            resources.ApplyResources(this.m_columnHotfixName, "m_columnHotfixName");
            // 
            // m_columnProductName
            // 
            resources.ApplyResources(this.m_columnProductName, "m_columnProductName");
            // 
            // m_columnPlatform
            // 
            resources.ApplyResources(this.m_columnPlatform, "m_columnPlatform");
            // 
            // m_columnLanguage
            // 
            resources.ApplyResources(this.m_columnLanguage, "m_columnLanguage");
            // 
            // m_bttnSaveAs
            // 
            resources.ApplyResources(this.m_bttnSaveAs, "m_bttnSaveAs");
            this.m_bttnSaveAs.Name = "m_bttnSaveAs";
            this.m_bttnSaveAs.Click += new System.EventHandler(this.m_bttnSaveAs_Click);
            // 
            // m_labelHotfixes
            // 
            resources.ApplyResources(this.m_labelHotfixes, "m_labelHotfixes");
            this.m_labelHotfixes.Name = "m_labelHotfixes";
            // 
            // FileEditorControl
            // 
            this.Controls.Add(this.m_bttnSaveAs);
            this.Controls.Add(this.m_listViewHotfixConfig);
            this.Controls.Add(this.m_bttnSave);
            this.Controls.Add(this.m_bttnRemove);
            this.Controls.Add(this.m_bttnAdd);
            this.Controls.Add(this.m_labelHotfixes);
            this.Name = "FileEditorControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
		#endregion Windows Form Designer generated code

        #region Properties
        internal HotfixLibraryWorker.CollectionOfHotfixConfiguration HotfixConfigurations
        {
            get
            {
                return m_hotfixConfigurations;
            }
            set
            {
                // Assigning a new collection neither refreshes the list view nor resets the dirty
                // flag, so call UpdateListView afterwards to show it.
                m_hotfixConfigurations = value;
            }
        }

        internal bool ChangesSaved
        {
            get
            {
                // True when no add or remove has happened since construction or since the last
                // successful save.
                return !m_fieldsDirty;
            }
        }

        /// <summary>
        /// Save As, and Save while this is null, set it to the name chosen in the save dialog.
        /// </summary>
        internal string FilePath
        {
            get
            {
                return m_filePath;
            }
            set
            {
                m_filePath = value;
            }
        }
        #endregion Properties

        #region Method

        /// <summary>
        /// Rebuilds the rows from scratch, one per configuration with hotfix name, product,
        /// platform and language name in the four columns, so the view always matches the
        /// collection.
        /// </summary>
        public void UpdateListView()
        {
            m_listViewHotfixConfig.Items.Clear();

            foreach (HotfixLibraryWorker.HotfixConfiguration hotfixConfiguration in m_hotfixConfigurations)
            {
                string[] subitems = new string[4];
                subitems[0] = hotfixConfiguration.HotfixName;
                subitems[1] = hotfixConfiguration.ProductName;
                subitems[2] = hotfixConfiguration.OSPlatform;
                subitems[3] = hotfixConfiguration.Language.Name;

                ListViewItem item = new ListViewItem(subitems);
                // The row keeps a reference to its configuration object so Remove can take it
                // straight from the Tag without matching on displayed text.
                item.Tag = hotfixConfiguration;

                m_listViewHotfixConfig.Items.Add(item);
            }

            // Update enabled state of buttons
            if (m_listViewHotfixConfig.Items.Count > 0)
            {
                // Saving an empty list is not offered: with zero rows both save buttons are
                // disabled, and with one or more rows they are enabled.
                m_bttnSave.Enabled = true;
                m_bttnSaveAs.Enabled = true;
            }
            else
            {
                m_bttnSave.Enabled = false;
                m_bttnSaveAs.Enabled = false;
            }

            // Clearing the items also clears the selection, so after any rebuild Remove ends up
            // disabled until the user selects a row again.
            UpdateRemoveButtonEnableState();
        }
        #endregion Methods

        #region Event Handlers
        // Add a new hotfix to the hotfix config and list view
        private void m_bttnAdd_Click(object sender, System.EventArgs e)
        {
            if (m_addHotfixDlg == null)
            {
                m_addHotfixDlg = new CompareAddHotfix();
                m_addHotfixDlg.Initialize();
            }

            // Shown modally with this control as owner. The outcome is read from the dialog's
            // DialogResult property once it closes.
            m_addHotfixDlg.ShowDialog(this);

            if (m_addHotfixDlg.DialogResult == DialogResult.OK)
            {
                foreach (HotfixLibraryWorker.HotfixConfiguration hotfixConfig in m_addHotfixDlg.HotfixConfigurations)
                {
                    // The dirty flag is set inside the loop, so an OK that returns no
                    // configurations leaves it unchanged while the view is still rebuilt.
                    m_hotfixConfigurations.Add(hotfixConfig);
                    m_fieldsDirty = true;
                }

                UpdateListView();
            }
        }

        // Remove the selected hotfix(-es) from the hotfix configuration and list view
        private void m_bttnRemove_Click(object sender, System.EventArgs e)
        {
            foreach (ListViewItem item in m_listViewHotfixConfig.SelectedItems)
            {
                // Only the collection changes inside the loop. The list view items, and so the
                // SelectedItems being enumerated, stay intact until UpdateListView runs
                // afterwards.
                m_hotfixConfigurations.Remove((HotfixLibraryWorker.HotfixConfiguration)item.Tag);
                m_fieldsDirty = true;
            }

            UpdateListView();
        }

        // Save the current changes
        private void m_bttnSave_Click(object sender, System.EventArgs e)
        {
            DialogResult saveResult = System.Windows.Forms.DialogResult.OK;
            // Example: the first Save with no path shows the dialog. Choosing a.xml stores that
            // path, so the next Save writes straight to it without asking. Cancelling leaves the
            // path null and nothing is written.
            if (m_filePath == null)
            { 
                // If we don't have a filename then get one
                saveResult = m_saveFileDialog.ShowDialog();
            }

            if (saveResult == System.Windows.Forms.DialogResult.OK)
            {
                if (m_filePath == null)
                {
                    m_filePath = m_saveFileDialog.FileName;
                }

                // Update the form title to include the hotfix xml config file since we just saved it
                string filename = Path.GetFileName(m_filePath);
				Form parent = ParentForm;
                // The parent form's title is changed before saving, so it shows the new file name
                // even when the save then fails.
                parent.Text = LocalisedString.Load("Hotfix_Config_", "$EditHotfixList_Text") + filename;

                // Save the changes
                if (HotfixConfiguration.SaveHotfixConfiguration(m_filePath, m_hotfixConfigurations))
                {
                    // Only a true result from the save marks the edits as saved. On failure they
                    // still count as unsaved.
                    m_fieldsDirty = false;
                }
            }
        }

        // Save the current changes - will ask for a filename to save to
        private void m_bttnSaveAs_Click(object sender, System.EventArgs e)
        {
            DialogResult dlgResult = m_saveFileDialog.ShowDialog();
            if (dlgResult == System.Windows.Forms.DialogResult.OK)
            {
                // The chosen path replaces FilePath before saving and is kept even if the save
                // fails, so a later Save writes there without asking.
                m_filePath = m_saveFileDialog.FileName;

                // Update the form title to include the hotfix xml config file since we just saved it
                string filename = Path.GetFileName(m_filePath);
				Form parent = ParentForm;
                parent.Text = LocalisedString.Load("Hotfix_Config_", "$EditHotfixList_Text") + filename;

                // Save the changes
                if (HotfixConfiguration.SaveHotfixConfiguration(m_saveFileDialog.FileName, m_hotfixConfigurations))
                {
                    m_fieldsDirty = false;
                }
            }
        }

        private void m_listViewHotfixConfig_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Keeps the Remove button in step with the selection as the user clicks rows.
            UpdateRemoveButtonEnableState();
        }

        private void UpdateRemoveButtonEnableState()
        {
            // Update enabled state of remove button - one or more items can be removed at a time
            if (m_listViewHotfixConfig.SelectedItems.Count > 0)
                    m_bttnRemove.Enabled = true;
                else
                    m_bttnRemove.Enabled = false;
        }
        #endregion Event Handlers
    }

    /// <summary>
    /// Message dialog with a "do not show it again" checkbox.
    /// </summary>
    public class SwitchingToResult : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button m_bttnOk;
        private System.Windows.Forms.CheckBox checkBox1;
        private Obrotro.WinFormsControls.Forms.TLabel tLabel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Constructor. Creates the User Interface.
        /// </summary>
        public SwitchingToResult()
        {
            InitializeComponent();

            ButtonHandler.HookAllButtons( this );
        }

        /// <summary>
        /// Read whether the "do not show it again" checkbox has been checked.
        /// </summary>
        public bool DoNotShow
        {
            get
            {
                // Reads the checkbox directly, so the value is still available after ShowDialog
                // returns, for as long as the form object is alive.
                return checkBox1.Checked;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwitchingToResult));
            this.m_bttnOk = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.tLabel1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_bttnOk
            // 
            this.m_bttnOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_bttnOk, "m_bttnOk");
            this.m_bttnOk.Name = "m_bttnOk";
            this.m_bttnOk.Click += new System.EventHandler(this.m_bttnOk_Click);
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            // 
            // tLabel1
            // 
            this.tLabel1.AccessibleName = null;
            this.tLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.tLabel1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.tLabel1, "tLabel1");
            this.tLabel1.Name = "tLabel1";
            this.tLabel1.TruncatedToolTipText = null;
            this.tLabel1.UnTruncatedToolTipText = null;
            this.tLabel1.WordWarp = false;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // SwitchingToResult
            // 
            this.AcceptButton = this.m_bttnOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_bttnOk;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.tLabel1);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.m_bttnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SwitchingToResult";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SwitchingToResult_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// The button is marked Cancel in the designer, but this handler runs after that and sets
        /// OK before closing. Clicking it, or pressing Enter or Escape, which it also answers as
        /// accept and cancel button, therefore yields OK.
        /// </summary>
        private void m_bttnOk_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Forwards F1 help requests on this form to the extension framework's help, passing null.
        /// </summary>
        private void SwitchingToResult_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent) 
        {
            HotfixExtension.Framework.ShowHelp(null);
        }

    }


    
}
