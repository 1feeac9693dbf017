using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;

namespace Obrotro.CMI.WIExt.Forms.Property
{
	/// <summary>
	/// This control is to be used when we need a simple apply/ok dialog without the bells 
    /// and whistles of a WizardBase dialog
	/// </summary>
    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.AccessibleName)]
    [UITests.Support.UITestsIgnoreMember("u_pageHeaderLine", UITests.Support.IgnoreCategory.TabOrder)] // since no page is shown when dialog first pops up, this hides warning
    public class BasicPropertyDialog : PropertyDialog
    {
        #region Data Members
        /// <summary>
        /// Apply is offered unless a caller turns it off.
        /// </summary>
        private const bool c_DefaultShowApplyButton = true;

        bool m_ShowApplyButton = c_DefaultShowApplyButton;
        IList<BasicPropertyPage> m_Pages;
        protected Obrotro.CMI.WIExt.WIForms.Controls.WIHelpExtender u_helpExtender;
        private System.ComponentModel.IContainer components;
        #endregion //Data Members

        #region Constructors
        /// <summary>
        /// Designer-only path. No pages are added and m_Pages stays null.
        /// </summary>
        public BasicPropertyDialog()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }
        
        /// <summary>
        /// pages must not be null. Their order fixes the order of nodes, and a category node is
        /// created just before its first child.
        /// </summary>
        public BasicPropertyDialog(CommitDelegate commitDelegate, IList<BasicPropertyPage> pages)
            : base(commitDelegate)
        {
            InitializeComponent();

            m_Pages = pages;

            AddPages();
            SetStartingPage();
        }
        #endregion Constructors

        #region Designer Properties
        public bool ShowApplyButton
        {
            get { return m_ShowApplyButton; }
            set { m_ShowApplyButton = value; }
        }
        #endregion Designer Properties

        #region Public Methods

        public override void EnableButton(EditorButton button, bool enable)
        {
            if (button == EditorButton.Apply)
            {
                // Apply can be enabled only when ShowApplyButton is true. Disabling requests
                // always pass through.
                enable = enable && ShowApplyButton;
            }

            base.EnableButton(button, enable);
        }
        #endregion Public Methods

        #region Private Methods

        private void AddPages()
        {
            foreach (BasicPropertyPage page in m_Pages)
            {
                // Help requested on any page is routed to this dialog's help extender.
                page.HelpRequested += new HelpEventHandler(u_helpExtender.form_HelpRequested);
                string parentPageID = page.ParentPageID;

                // A null or empty parent ID makes the page a top-level node.
                if (string.IsNullOrEmpty(parentPageID))
                {
                    AddPage(page);
                }
                else
                {
                    //
                    // Add the page's "category" page it if doesn't already exist.
                    // A "category" page is a (placeholder) parent page for this page.
                    // It will never be shown but it is required in order to show the tree view.
                    // The PageNavTree only supports 2 levels so it needs a real page for the parent.
                    // The category page appears empty in the tree view and its clickable node just toggles the child's visibility.
                    //
                    if (!ContainsPage(parentPageID))
                    {
                        // Only the first child of each parent supplies the category title. Later
                        // children's Category is never read.
                        string parentTitle = page.Category.PageTitle; // e.g. "IMA" category page title
                        AddCategoryPage(string.Empty, parentPageID, parentTitle);
                    }
                    //
                    // Finally add the child page to its parent page
                    //
                    AddPage(parentPageID, page);
                }
            }
        }

        private void SetStartingPage()
        {
            // When there is only a single page we need to manually set it as the starting page
            if (m_Pages.Count == 1)
            {
                // With exactly one page it becomes the start page. With zero or several,
                // StartingPageID is left unchanged.
                StartingPageID = m_Pages[0].PageID;
            }
        }
        #endregion Private Methods

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Obrotro.CMI.WIExt.Forms.Property.BasicPropertyDialog));
            this.u_helpExtender = new Obrotro.CMI.WIExt.WIForms.Controls.WIHelpExtender(this.components);
            this.u_topPanel.SuspendLayout();
            this.u_navPanel.SuspendLayout();
            this.u_rightPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_treeView
            // 
            resources.ApplyResources(this.u_treeView, "u_treeView");
            this.u_treeView.LineColor = System.Drawing.Color.Black;
            this.u_treeView.ShowLines = false;
            this.u_treeView.ShowPlusMinus = false;
            this.u_treeView.ShowRootLines = false;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.defaultPage);
            this.Name = "BasicPropertyDialog";
            this.u_topPanel.ResumeLayout(false);
            this.u_navPanel.ResumeLayout(false);
            this.u_rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
