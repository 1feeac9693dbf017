/*
 * Wizard page hosting a translations editor bound to the wizard's DMZ routing policy. It forwards
 * validation and saving to that editor and flags the wizard for confirmation whenever the editor's
 * data changes. The wizard validates it silently to decide whether to show it, and the base page
 * validates it with messages and saves it on Next or Previous.
 */
using UITests.Support;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.WIExt.WIForms.SecureAccess.Translations;
using Obrotro.WI.Configuration.Routing.Server;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.WIForms.Controls;

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.Wizard
{
	public partial class AddressTranslations : BasicWizardPage
	{
		#region Constructors
		public AddressTranslations()
		{
			//This call is required by the Windows Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// The policy is read through the parent wizard, so this needs a wizard whose configuration
		/// transaction is already set; the parameterless constructor leaves the editor unbound.
		/// </summary>
		public AddressTranslations(SecureClientAccessWizard parent)
			: base(parent)
		{
			//This call is required by the Windows Forms Designer.
			InitializeComponent();

			u_TranslationsLeaf.Configuration = DMZRoutingPolicy;

            // Help setup
            u_AssistiveText.HelpLinkClicked +=
                new Obrotro.WinFormsControls.Forms.AssistiveTextLinkClickedHandler(
                    this.u_HelpExtender.AssistiveTextHelpLinkClicked);
		
		}

		#endregion

		#region Dialog Impementation Methods
		/// <summary>
		/// The result decides navigation in PageValidate and, with silent set, whether the wizard's
		/// IsAddressTranslationPageValid counts the page as valid.
		/// </summary>
		protected internal override bool ValidateInput(bool silent)
		{
            //No records, or some entries are not valid entries
            return (u_TranslationsLeaf.ValidateInput(silent));
		}

		/// <summary>
		/// Copies edits from the editor into the policy; runs after a successful PageValidate and
		/// from the wizard's OnFinish while the page is in the wizard.
		/// </summary>
		internal override void UpdateConfiguration()
		{
			u_TranslationsLeaf.UpdateConfiguration();
		}

        private void DataChanged(
            object sender,
            EventArgs e)
        {
            // Only records that confirmation is needed; edits reach the policy later, when
            // UpdateConfiguration runs.
            m_WizBase.RequiresConfirmation = true;
        }

        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    // components holds the help extender, which was created with it, so this
                    // releases the extender as well.
                    components.Dispose();
                }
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddressTranslations));
            this.u_TranslationsLeaf = new Obrotro.CMI.WIExt.WIForms.SecureAccess.Translations.TranslationsLeaf();
            this.u_AssistiveText = new Obrotro.WinFormsControls.Forms.AssistiveText();
            this.u_HelpExtender = new Obrotro.CMI.WIExt.WIForms.Controls.WIHelpExtender(this.components);
            this.SuspendLayout();
            // 
            // u_TranslationsLeaf
            // 
            resources.ApplyResources(this.u_TranslationsLeaf, "u_TranslationsLeaf");
            this.u_TranslationsLeaf.Name = "u_TranslationsLeaf";
            this.u_TranslationsLeaf.DataChanged += new System.EventHandler(this.DataChanged);
            // 
            // u_AssistiveText
            // 
            resources.ApplyResources(this.u_AssistiveText, "u_AssistiveText");
            this.u_AssistiveText.Name = "u_AssistiveText";
            // 
            // AddressTranslations
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_AssistiveText);
            this.Controls.Add(this.u_TranslationsLeaf);
            this.Name = "AddressTranslations";
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.Large;
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;
        private TranslationsLeaf u_TranslationsLeaf;
        private Obrotro.WinFormsControls.Forms.AssistiveText u_AssistiveText;
        private WIHelpExtender u_HelpExtender;

        #endregion

		#region Member variables

        #endregion

	}
}
