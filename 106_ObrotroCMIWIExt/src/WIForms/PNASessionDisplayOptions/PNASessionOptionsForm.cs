/*
 * A property dialog that hosts the session option pages. The constructor taking a commit delegate
 * and a page list passes both to the base dialog, lays out the inherited panels from resources,
 * then hides the navigation bar title. The parameterless constructor only does the layout.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using System.Collections.Generic;
using UITests.Support;

namespace Obrotro.CMI.WIExt.WIForms.PNASessionDisplayOptions
{
    [UITestsIgnoreClass(IgnoreCategory.AccessibleName)]
    [UITestsIgnoreMember("u_pageHeaderLine", IgnoreCategory.TabOrder)]
    public class PNASessionOptionsForm : BasicPropertyDialog
    {
        public PNASessionOptionsForm(PropertyDialog.CommitDelegate commitDelegate, IList<BasicPropertyPage> pages)
            : base(commitDelegate, pages)
        {
            InitializeComponent();
            // Set after InitializeComponent so the resource-applied layout is already in place.
            ShowNavBarTitle = false;
        }

        public PNASessionOptionsForm()
        {            
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer container when it exists before the base dialog cleans up.
        /// </summary>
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PNASessionOptionsForm));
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
            u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.defaultPage);
            this.Name = "PNASessionOptionsForm";
            this.u_topPanel.ResumeLayout(false);
            this.u_navPanel.ResumeLayout(false);
            this.u_rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private IContainer components;
    }   
}
