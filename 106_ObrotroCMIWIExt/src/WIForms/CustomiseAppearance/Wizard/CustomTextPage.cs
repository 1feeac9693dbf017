/*
 * A base page for the custom text wizard: it keeps the owning AddCustomTextWizard and offers empty
 * virtual hooks for derived pages to override. Activating the page calls UpdateControlStates;
 * moving forward or finishing calls ValidateInput, and every other direction passes.
 */
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Wizard
{
    public partial class CustomTextPage : PageBase
    {
        private AddCustomTextWizard m_WizBase;

        #region  Constructor

        public CustomTextPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only this constructor sets the wizard, which EnableForwardButton needs; the
        /// parameterless one leaves it null.
        /// </summary>
        public CustomTextPage(AddCustomTextWizard parent) : this()
        {
            m_WizBase = parent;
        }
        #endregion

        internal AddCustomTextWizard ParentWizard
        {
            get { return m_WizBase; }
        }

        public override void PageActivate(EditorNavigation navigation)
        {            
            UpdateControlStates();                        
        }

        /// <summary>
        /// Only FORWARD and FINISH run validation; other directions return true.
        /// </summary>
        public override bool PageValidate(EditorNavigation navigation)
        {
            bool bSuccess = true;
            switch (navigation)
            {
                case EditorNavigation.FORWARD:
                case EditorNavigation.FINISH:
                    bSuccess = ValidateInput();                    
                    break;
            }
            return bSuccess;
        }

        internal virtual void UpdateConfiguration(LanguageListViewItem item)
        {
        }
        
        internal virtual void UpdateConfiguration(CustomTextStore customTextStore)
        {                        
        }
        
        protected virtual void UpdateControlStates()
        {           
        }

        protected virtual bool ValidateInput()
        {            
            return true;
        }
        
        /// <summary>
        /// The result of NextPage is compared with the page count: below it there is a later page,
        /// so Next is toggled, otherwise Finish is; with 3 pages, a result of 3 toggles Finish.
        /// </summary>
        protected void EnableForwardButton(bool enable)
        {
            if (m_WizBase.NextPage(this, false) < m_WizBase.Pages.Count)
            {
                m_WizBase.EnableButton(EditorButton.NEXT, enable);
            }
            else
            {
                m_WizBase.EnableButton(EditorButton.FINISH, enable);
            }
        }
    }
}
