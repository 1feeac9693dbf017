namespace Obrotro.CMI.WIExt.WIForms.ImportExport
{
    using System;
    using System.Windows.Forms;

    using Obrotro.CMI.WIExt.Cmo.PNASite.Task;
    using Obrotro.CMI.WIExt.Forms.Controls;

    public class ImportPNASiteMultiClient : ImportPNAForm
    {
        #region Control Variables
        private System.ComponentModel.IContainer components;
        private IconMessage u_MultiClientWarning;
        private Button u_RemoveClientFile;
        private Button u_AddClientFile;
        private ListBox u_ClientFiles;
        private Label u_XMLConfLabel;
        #endregion

        public ImportPNASiteMultiClient()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        public ImportPNASiteMultiClient(string siteName)
            : base(siteName)
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        private void MaintainAccessibility()
        {
            this.u_ClientFiles.AccessibleName = Util.UIStringsHelper.TrimAccessibleName(u_XMLConfLabel.Text);
        }

        private bool ContainsFilename(string filename)
        {
            foreach (string file in this.u_ClientFiles.Items)
            {
                if (String.Compare(file, filename, true) == 0)
                    return true;
            }
            return false;
        }

        public override string[] ClientFiles
        {
            get
            {
                String[] selFiles = new String[this.u_ClientFiles.Items.Count];
                u_ClientFiles.Items.CopyTo(selFiles, 0);
                return selFiles;
            }
        }

        protected override void UpdateControlState()
        {
            int fileCount = u_ClientFiles.Items.Count;
            bool fileSelected = fileCount > 0;

            u_RemoveClientFile.Enabled = fileSelected;
            OkEnabled = fileSelected;
            u_MultiClientWarning.Visible = (fileCount > 1);

            base.UpdateControlState();
        }

        private string[] PromptForClientFileNames()
        {
            string[] selFiles = new String[]{};
            OpenFileDialog fileDlg = new OpenFileDialog();

            fileDlg.Filter = ExportPNAConfTask.PNAClientFileFilter;
            fileDlg.Multiselect = true;

            if (fileDlg.ShowDialog(this) == DialogResult.OK)
            {
                selFiles = fileDlg.FileNames;
            }

            return selFiles;
        }

        private void u_RemoveClientFile_Click(object sender, EventArgs e)
        {
            String[] selFiles = new String[u_ClientFiles.SelectedItems.Count];

            // We create a new array to iterate, because actually removing from the list
            // items while in that loop will result in a System.ArgumentOutOfRangeException.
            // It would be easier to remove from the tail, rather than the head, but I
            // want this to work generically.
            u_ClientFiles.SelectedItems.CopyTo(selFiles, 0);

            foreach (String file in selFiles)
            {
                u_ClientFiles.Items.Remove(file);
            }

            UpdateControlState();
        }

        private void u_AddClientFile_Click(object sender, EventArgs e)
        {
            String[] selFiles = PromptForClientFileNames();

            foreach (String file in selFiles)
            {
                if (!ContainsFilename(file))
                {
                    u_ClientFiles.Items.Add(file);
                }
            }

            UpdateControlState();
        }

        private void u_ClientFiles_SelectedValueChanged(object sender, EventArgs e)
        {
            UpdateControlState();
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportPNASiteMultiClient));
            this.u_MultiClientWarning = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            this.u_RemoveClientFile = new System.Windows.Forms.Button();
            this.u_AddClientFile = new System.Windows.Forms.Button();
            this.u_ClientFiles = new System.Windows.Forms.ListBox();
            this.u_XMLConfLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // u_SepBar
            // 
            resources.ApplyResources(this.u_SepBar, "u_SepBar");
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_MultiClientWarning
            // 
            resources.ApplyResources(this.u_MultiClientWarning, "u_MultiClientWarning");
            this.u_MultiClientWarning.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Warning;
            this.u_MultiClientWarning.Name = "u_MultiClientWarning";
            // 
            // u_RemoveClientFile
            // 
            resources.ApplyResources(this.u_RemoveClientFile, "u_RemoveClientFile");
            this.u_RemoveClientFile.Name = "u_RemoveClientFile";
            this.u_RemoveClientFile.Click += new System.EventHandler(this.u_RemoveClientFile_Click);
            // 
            // u_AddClientFile
            // 
            resources.ApplyResources(this.u_AddClientFile, "u_AddClientFile");
            this.u_AddClientFile.Name = "u_AddClientFile";
            this.u_AddClientFile.Click += new System.EventHandler(this.u_AddClientFile_Click);
            // 
            // u_ClientFiles
            // 
            resources.ApplyResources(this.u_ClientFiles, "u_ClientFiles");
            this.u_ClientFiles.Name = "u_ClientFiles";
            this.u_ClientFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.u_ClientFiles.Sorted = true;
            this.u_ClientFiles.SelectedValueChanged += new System.EventHandler(this.u_ClientFiles_SelectedValueChanged);
            // 
            // u_XMLConfLabel
            // 
            resources.ApplyResources(this.u_XMLConfLabel, "u_XMLConfLabel");
            this.u_XMLConfLabel.Name = "u_XMLConfLabel";
            // 
            // ImportPNASiteMultiClient
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_MultiClientWarning);
            this.Controls.Add(this.u_RemoveClientFile);
            this.Controls.Add(this.u_AddClientFile);
            this.Controls.Add(this.u_ClientFiles);
            this.Controls.Add(this.u_XMLConfLabel);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "ImportPNASiteMultiClient";
            this.Controls.SetChildIndex(this.u_SepBar, 0);
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_XMLConfLabel, 0);
            this.Controls.SetChildIndex(this.u_ClientFiles, 0);
            this.Controls.SetChildIndex(this.u_AddClientFile, 0);
            this.Controls.SetChildIndex(this.u_RemoveClientFile, 0);
            this.Controls.SetChildIndex(this.u_MultiClientWarning, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
