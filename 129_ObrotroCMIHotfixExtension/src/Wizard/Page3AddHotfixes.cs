namespace Obrotro.CMI.HotfixExtension.Wizard
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
    using Obrotro.CMI.HotfixExtension.Dialogs;
    using Obrotro.CMI.HotfixExtension.Localisation;
    using Obrotro.WinFormsControls.Forms;

    /// <summary>
    /// Hotfix File editor page of the wizard
    /// </summary>
    public class Page3AddHotfixes : PageBase
    {
        #region Windows Controls

        private FileEditorControl m_fileEditorControl;
        private TLabel m_tlblScope;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components;
        #endregion

        /// <summary>
        /// Construction.
        /// </summary>
        public Page3AddHotfixes()
            : base()
        {
            InitializeComponent();
        }

        #region Dispose.

        /// <summary>
        /// Called as the form is placed so we can clean up.
        /// </summary>
        /// <param name="disposing">True if the resources need to be freed.</param>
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
        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Page3AddHotfixes));
            this.m_fileEditorControl = new Obrotro.CMI.HotfixExtension.Dialogs.FileEditorControl();
            this.m_tlblScope = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();
            // 
            // m_fileEditorControl
            // 
            resources.ApplyResources(this.m_fileEditorControl, "m_fileEditorControl");
            this.m_fileEditorControl.Name = "m_fileEditorControl";
            // 
            // m_tlblScope
            // 
            this.m_tlblScope.AccessibleName = null;
            this.m_tlblScope.BackColor = System.Drawing.SystemColors.Control;
            this.m_tlblScope.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.m_tlblScope, "m_tlblScope");
            this.m_tlblScope.Name = "m_tlblScope";
            this.m_tlblScope.TruncatedToolTipText = null;
            this.m_tlblScope.UnTruncatedToolTipText = null;
            // 
            // Page3AddHotfixes
            // 
            this.Controls.Add(this.m_tlblScope);
            this.Controls.Add(this.m_fileEditorControl);
            this.Name = "Page3AddHotfixes";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
        #endregion

        #region Private members.

        /// <summary>
        /// Get the wizard associated with this page.
        /// </summary>
        private WizardDialog WizardDialog
        {
            get { return HostDialog as WizardDialog; }
        }

        /// <summary>
        /// Called when a page is activated.
        /// </summary>
        /// <param name="navigation">The EditorNavigation value that describes the reason for activation.</param>
        public override void PageActivate(EditorNavigation navigation)
        {
            // Seeded only on forward entry. Other activations keep the editor's current list.
            if (EditorNavigation.Next == navigation)
            {
                CompareWizard m_compareWizard = (CompareWizard)WizardDialog;
                string scopeFormat = LocalisedString.Load("Hotfix_Global_", "$ScopeFormatString");
                m_tlblScope.UText = string.Format(scopeFormat, m_compareWizard.ScopeTree[0].Cmo.Name);

                // The editor starts from the wizard's collection: the empty one from the
                // constructor, or one Page2 loaded from a server or file.
                m_fileEditorControl.HotfixConfigurations = m_compareWizard.HotfixConfigurations;
                // Refresh so the list view shows the newly assigned collection.
                m_fileEditorControl.UpdateListView();
            }

            base.PageActivate(navigation);
        }

        /// <summary>
        /// Called just before the page is exited to validate the page.
        /// </summary>
        /// <param name="navigation">The navigation action, Next, Previous, Enter, or Exit.</param>
        /// <returns>True to allow the page navigation to proceed.</returns>
        public override bool PageValidate(EditorNavigation navigation)
        {
            // Only Finish stores the edited list. Other navigation falls to the base check and
            // leaves the wizard's collection as it was.
            if (EditorNavigation.Finish == navigation)
            {
                // Leaving is blocked while the edited list is empty.
                if (m_fileEditorControl.HotfixConfigurations.Count == 0)
                {
                    string title = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
                    string error = LocalisedString.Load("Hotfix_Global_", "$ErrorNoHotfixConfiguration");
                    CtxMessageBox.Show(error, title, CtxButton.Button_OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                CompareWizard m_compareWizard = (CompareWizard)WizardDialog;
                // Stored back so OnFinish compares the edited list.
                m_compareWizard.HotfixConfigurations = m_fileEditorControl.HotfixConfigurations;
                return true;
            }

            return base.PageValidate(navigation);
        }
        #endregion

        #region Help

        /// <summary>
        /// Handle help requests for this page.
        /// </summary>
        /// <param name="helpEvent">Event args.</param>
        public override void OnHelp(HelpEventArgs helpEvent)
        {
            HotfixExtension.Framework.ShowHelp(null);
        }
        #endregion
    }
}
