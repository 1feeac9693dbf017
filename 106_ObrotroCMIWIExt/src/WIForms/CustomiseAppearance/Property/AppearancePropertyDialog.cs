using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.WI.Configuration;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.WIExt.Util;

using UITests.Support;


namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Property
{
    /// <summary>
    /// WISetup property dialog for "Customise Appearance". Display the WIC pages for Customising 
    /// WI UI. 
    /// </summary>
    [UITestsIgnoreClass(IgnoreCategory.AccessibleName)]
    public class AppearancePropertyDialog : BasicPropertyDialog
    {
        /// <summary>
        /// Only the parameterised constructor sets this. The default constructor leaves it null,
        /// and OnLoad, OnCancel and OnOk all use it.
        /// </summary>
        private ITransaction m_configTransaction;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AppearancePropertyDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the AppearancePropertyDialog class
        /// </summary>
        public AppearancePropertyDialog(PropertyDialog.CommitDelegate commitDelegate, ITransaction configTransaction, IList<BasicPropertyPage> pages, string nodeName)
            : base(commitDelegate, pages)
        {
            InitializeComponent();
            m_configTransaction = configTransaction;

            Title = UIStringsHelper.CreateWindowTitle(Title, nodeName);

            ShowNavBarTitle = false;
        }

        /// <summary>
        /// Overriden OnLoad function (to save a checkpoint as it is opened)
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Establish a safe starting point; used when cancelling
            m_configTransaction.CreateCheckpoint();
            
            base.OnLoad(e);
        }

        /// <summary>
        /// Overriden OnCancel function (rollback the transaction to checkpoint)
        /// </summary>
        protected override void OnCancel()
        {
            // Discard changes back to our checkpoint
            m_configTransaction.Rollback();

            // The rollback runs before the base cancel handling, so the configuration is restored
            // before the dialog closes.
            base.OnCancel();
        }

        /// <summary>
        /// Overriden OnOk function (commit the transaction)
        /// </summary>
        protected override bool OnOk()
        {
            // Commit happens only when the base OK handling reports success. On false nothing is
            // committed, and the checkpoint from OnLoad stays in place for a later cancel.
            bool ok = base.OnOk();

            if (ok)
            {
                // Persist anything that was saved in the transaction and commit
                // the transaction. 
                m_configTransaction.Commit();
            }

            return ok;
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppearancePropertyDialog));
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
            // AppearancePropertyDialog
            // 
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.customizingUserExperience);
            this.Name = "AppearancePropertyDialog";
            this.ShowApplyButton = false;
            this.u_topPanel.ResumeLayout(false);
            this.u_navPanel.ResumeLayout(false);
            this.u_rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
