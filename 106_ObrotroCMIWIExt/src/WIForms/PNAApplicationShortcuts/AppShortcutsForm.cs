/*
 * Property dialog for a configuration's application shortcut pages. The pages and the commit
 * delegate go straight to BasicPropertyDialog. InitializeComponent then applies this form's
 * resources to the base panels and tree view and sets the help topic. The overload that takes a
 * configuration name also adds that name to the window title and hides the navigation bar title.
 */
using System.Windows.Forms;

using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.CMI.WIExt.Forms.Wizard;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration;

namespace Obrotro.CMI.WIExt.WIForms.PNAApplicationShortcuts
{
    /// <summary>
    /// Displays the application's shortcut page.
    /// </summary>
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.AccessibleName)]
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.TabOrder)]
    public class AppShortcutsForm : BasicPropertyDialog
    {
        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
       
     
    
       
      

        #region UI code -  AppShortcutsForm
        /// <summary>
        /// Designer constructor; no pages or commit delegate are given to the base dialog.
        /// </summary>
        public AppShortcutsForm()
        {
            InitializeComponent();
        }

        public AppShortcutsForm(PropertyDialog.CommitDelegate commitDelegate, System.Collections.Generic.IList<BasicPropertyPage> pages)
            : base(commitDelegate, pages)
        {
            // The base constructor has already run, so the inherited panels that
            // InitializeComponent lays out exist by this point.
            InitializeComponent();
        }

        public AppShortcutsForm(PropertyDialog.CommitDelegate commitDelegate, System.Collections.Generic.IList<BasicPropertyPage> pages, string configName)
            : base(commitDelegate, pages)
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the title combined with the configuration name is
            // the one already set up by the form's resources.
            this.Title = UIStringsHelper.CreateWindowTitle(this.Title, configName);
            // Only this overload hides the navigation bar title; the other constructors keep the
            // base setting.
            this.ShowNavBarTitle = false;
        }
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container can be null, so it is disposed only when it was created.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppShortcutsForm));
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
			// $this
			//
			resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.defaultPage);
			this.Name = "AppShortcutsForm";
			this.u_topPanel.ResumeLayout(false);
			this.u_navPanel.ResumeLayout(false);
			this.u_rightPanel.ResumeLayout(false);
			this.ResumeLayout(false);
        }
        #endregion Windows Form Designer generated code
		#endregion UI code - AppShortcutsForm
        #endregion Windows Form Designer generated code
    }
}
