using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Property
{
    partial class LayoutPropertyDialog
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// constructor needed by designer
        /// </summary>
        public LayoutPropertyDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// normal constructor
        /// </summary>
        /// <param name="commitDelegate"></param>
        /// <param name="configTransaction"></param>
        /// <param name="pages"></param>
        /// <param name="nodeName"></param>
        public LayoutPropertyDialog(Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PropertyDialog.CommitDelegate commitDelegate, Obrotro.WI.Configuration.ITransaction configTransaction,
                                    System.Collections.Generic.IList<BasicPropertyPage> pages, string nodeName)
            : base(commitDelegate, pages)
        {
            InitializeComponent();
            m_configTransaction = configTransaction;
            Title = UIStringsHelper.CreateWindowTitle(Title, nodeName);
            ShowNavBarTitle = false;
        }
        protected override void OnLoad(System.EventArgs e)
        {
            m_configTransaction.CreateCheckpoint();
            base.OnLoad(e);
        }
        protected override void OnCancel()
        {
            m_configTransaction.Rollback();
            base.OnCancel();
        }

        protected override bool OnOk()
        {
            bool validationPassed = base.OnOk();
            if (validationPassed)
            {
                m_configTransaction.Commit();
            }
            return validationPassed;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutPropertyDialog));
            this.u_topPanel.SuspendLayout();
            this.u_navPanel.SuspendLayout();
            this.u_rightPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_topPanel
            // 
            resources.ApplyResources(this.u_topPanel, "u_topPanel");
            // 
            // u_navPanel
            // 
            resources.ApplyResources(this.u_navPanel, "u_navPanel");
            // 
            // u_rightPanel
            // 
            resources.ApplyResources(this.u_rightPanel, "u_rightPanel");
            // 
            // u_pageDescriptionPanel
            // 
            resources.ApplyResources(this.u_pageDescriptionPanel, "u_pageDescriptionPanel");
            // 
            // u_pagePanel
            // 
            resources.ApplyResources(this.u_pagePanel, "u_pagePanel");
            // 
            // u_treeView
            // 
            resources.ApplyResources(this.u_treeView, "u_treeView");
            // 
            // LayoutPropertyDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.customizingUserExperience);
            this.Name = "LayoutPropertyDialog";
            this.ShowApplyButton = false;
            this.u_topPanel.ResumeLayout(false);
            this.u_navPanel.ResumeLayout(false);
            this.u_rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
