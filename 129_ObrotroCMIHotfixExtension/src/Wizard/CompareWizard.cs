namespace Obrotro.CMI.HotfixExtension.Wizard
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
    using Obrotro.CMI.HotfixExtension;
    using Obrotro.CMI.HotfixExtension.HotfixLibraryWorker;
    using Obrotro.CMI.HotfixInterface.Data;

    /// <summary>
    /// This class contains CompareHotfix wizard definition.
    /// This wizard will be shown when CompareHotfix task is executed.
    /// </summary>
    public class CompareWizard : WizardDialog
    {
        /// <summary>
        /// The container to hold the controls
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Scope tree to compare with the hotfix configuration
        /// </summary>
        private CollectionOfCmoTreeNode m_scopeTree;

        /// <summary>
        /// Indicates whether ScopePage to show or not
        /// </summary>
        private bool m_bShowScopePage;

        /// <summary>
        /// Hotfix detail page reference to add later
        /// </summary>
        private Page3AddHotfixes m_page3;

        /// <summary>
        /// Indicates whether or not the third page (hotfix file editor) is added to wizard
        /// </summary>
        private bool m_page3Added;

        /// <summary>
        /// Hotfix configuration to be used for comparison
        /// </summary>
        private CollectionOfHotfixConfiguration m_hotfixConfigurations;

        /// <summary>
        /// Missing hotfix configuration, hotfixes found in hotfix configuration but not in scope. The data is used by compareResult page
        /// </summary>
        private CollectionOfMissingHotfixConfiguration m_missingHotfixes;

        /// <summary>
        /// Extra hotfixes not found in hotfix configuration, but in scope. The data is used by compareResult page
        /// </summary>
        private CollectionOfHotfix m_extraHotfixes;

        /// <summary>
        /// Constructor for CompareWizard
        /// </summary>
        /// <param name="scopeTree">Scope tree</param>
        /// <param name="showScopePage">Indicates whether or not showing ScopePage</param>
        public CompareWizard(CollectionOfCmoTreeNode scopeTree, bool showScopePage)
        {
            InitializeComponent();

            // Instantiate the HotfixConfiguration to use throughout the wizard
            m_hotfixConfigurations = new CollectionOfHotfixConfiguration();

            m_scopeTree = scopeTree;
            m_bShowScopePage = showScopePage;

            // Add the first page if required
            if (showScopePage)
            {
                // The scope page is optional. Without it the scope tree passed in is used
                // unchanged, and later pages read ScopeTree[0], so it must hold at least one node.
                AddPage(new Page1SelectScope(scopeTree));
            }

            AddPage(new Page2SelectConfiguration());

            // The hotfix editor page is built once but not added here. Page2's option handlers add
            // and remove this same instance as the user switches choices.
            m_page3 = new Page3AddHotfixes();
            // The instance is removed and re-added during the wizard's life, so it is kept from
            // being disposed on close.
            m_page3.DisposeOnClose = false;
        }

        /// <summary>
        /// On destory
        /// </summary>
        /// <param name="disposing">If clean up ResourceManager</param>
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

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CompareWizard));
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.CustomHeaderImage = ((System.Drawing.Image)(resources.GetObject("$this.CustomHeaderImage")));
            this.CustomIntroImage = ((System.Drawing.Image)(resources.GetObject("$this.CustomIntroImage")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "CompareWizard";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowPageNumberInTitle = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Title = resources.GetString("$this.Title");
        }

        #region Public interface.

        #region Properties.

        /// <summary>
        /// Get or set the ScopeTree
        /// </summary>
        internal CollectionOfCmoTreeNode ScopeTree
        {
            get { return m_scopeTree; }

            set { m_scopeTree = value; }
        }

        /// <summary>
        /// Required so the Hotfix editor page can be reused, and put in other
        /// wizards.
        /// </summary>
        internal void AddPage3ToWizard()
        {
            // Page2's handlers call this whenever an option needs the editor, even when it is
            // already present, so the flag makes repeat calls do nothing.
            if (!m_page3Added)
            {
                AddPage(m_page3);
                // The page count has changed, so the buttons and steps are refreshed.
                UpdateButtonsAndSteps();
                m_page3Added = true;
            }
        }

        /// <summary>
        /// Required so the Hotfix editor page can be reused, and put in other
        /// wizards.
        /// </summary>
        internal void RemovePage3FromWizard()
        {
            // Removing likewise does nothing when the page was never added or was already removed.
            if (m_page3Added)
            {
                RemovePage(m_page3);
                UpdateButtonsAndSteps();
                m_page3Added = false;
            }
        }

        /// <summary>
        /// Get or set the HotfixConfiguration
        /// </summary>
        internal CollectionOfHotfixConfiguration HotfixConfigurations
        {
            get
            {
                return m_hotfixConfigurations;
            }

            set
            {
                // Page2 and Page3 replace the whole collection here. Until they do, it is the
                // empty collection made in the constructor.
                m_hotfixConfigurations = value;
            }
        }

        /// <summary>
        /// Get missing hotfixes after comparison
        /// </summary>
        internal CollectionOfMissingHotfixConfiguration MissingHotfixes
        {
            // Null until OnFinish has run the comparison.
            get { return m_missingHotfixes; }
        }

        /// <summary>
        /// Get extra hotfixes after comparison
        /// </summary>
        internal CollectionOfHotfix ExtraHotfixes
        {
            // Null until OnFinish, like MissingHotfixes.
            get { return m_extraHotfixes; }
        }

        #endregion

        #region OnFinish

        /// <summary>
        /// Finish button is clicked
        /// </summary>
        /// <param name="e">event args</param>
        /// <returns>Returns true if preprocess done successfully</returns>
        protected override bool OnFinish(EventArgs e)
        {
            // The comparison runs only here, against the scope and list the pages last stored.
            // Both result fields are overwritten, and Finish always proceeds.
            HotfixExtension.Extension.HotfixLibrary.CompareToConfiguration(m_scopeTree, m_hotfixConfigurations, out m_missingHotfixes, out m_extraHotfixes);
            return true;
        }
        #endregion

        #endregion
    }
}
