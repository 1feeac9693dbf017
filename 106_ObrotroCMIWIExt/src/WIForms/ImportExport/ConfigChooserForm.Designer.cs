namespace Obrotro.CMI.WIExt.WIForms.ImportExport
{
    using System;
    using System.Windows.Forms;


    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
    public class ConfigChooserForm : BasicForm
    {
        #region Control Variables

        private ListBox u_ConfigNames;
        private Panel u_bodyPanel;
        private Label u_availableLabel;
        private Label u_selectMultipleLabel;
        private System.ComponentModel.IContainer components;
        
        #endregion

        public ConfigChooserForm()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        public ConfigChooserForm(string nodeName,
                                 System.Collections.Specialized.StringCollection names)
            : this()
        {
            FormTitle = Util.UIStringsHelper.CreateWindowTitle(this.FormTitle, nodeName);
                        
            int index = 0;
            foreach (String name in names)
            {
                this.u_ConfigNames.Items.Add(name);
                u_ConfigNames.SetSelected(index++, true);
            }
        }

        internal System.Collections.Specialized.StringCollection SelectedNames
        {
            get
            {
                System.Collections.Specialized.StringCollection names = new System.Collections.Specialized.StringCollection();
                foreach (String name in u_ConfigNames.SelectedItems)
                {
                    names.Add(name);
                }

                return names;
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            DialogResult result = DialogResult;

            base.OnClosing(e);
        }

        private void MaintainAccessibility()
        {
            this.u_ConfigNames.AccessibleName = Util.UIStringsHelper.TrimAccessibleName(u_availableLabel.Text);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigChooserForm));
            this.u_ConfigNames = new System.Windows.Forms.ListBox();
            this.u_bodyPanel = new System.Windows.Forms.Panel();
            this.u_availableLabel = new System.Windows.Forms.Label();
            this.u_selectMultipleLabel = new System.Windows.Forms.Label();
            this.u_bodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_ConfigNames
            // 
            resources.ApplyResources(this.u_ConfigNames, "u_ConfigNames");
            this.u_ConfigNames.Name = "u_ConfigNames";
            this.u_ConfigNames.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            // 
            // u_bodyPanel
            // 
            this.u_bodyPanel.Controls.Add(this.u_ConfigNames);
            this.u_bodyPanel.Controls.Add(this.u_availableLabel);
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Name = "u_bodyPanel";
            this.u_bodyPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.u_bodyPanel_Paint);
            // 
            // u_availableLabel
            // 
            resources.ApplyResources(this.u_availableLabel, "u_availableLabel");
            this.u_availableLabel.Name = "u_availableLabel";
            // 
            // u_selectMultipleLabel
            // 
            resources.ApplyResources(this.u_selectMultipleLabel, "u_selectMultipleLabel");
            this.u_selectMultipleLabel.Name = "u_selectMultipleLabel";
            // 
            // ConfigChooserForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_selectMultipleLabel);
            this.Controls.Add(this.u_bodyPanel);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "ConfigChooserForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bodyPanel, 0);
            this.Controls.SetChildIndex(this.u_selectMultipleLabel, 0);
            this.u_bodyPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void u_bodyPanel_Paint(object sender, PaintEventArgs e)
        {
        }
    }
}
