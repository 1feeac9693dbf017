using UITests.Support;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.WIExt.WIForms.SecureAccess.ClientAddress;
using Obrotro.WI.Configuration.Routing.Server;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.WIForms.Controls;

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.Wizard
{
	public partial class ConnectionType : BasicWizardPage
	{
		#region Constructors
		public ConnectionType()
		{
			//This call is required by the Windows Forms Designer.
			InitializeComponent();
		}

		public ConnectionType(SecureClientAccessWizard parent)
			: base(parent)
		{
			//This call is required by the Windows Forms Designer.
			InitializeComponent();
			
			// Bound after InitializeComponent, which creates the leaf.
			u_EditClientAddressesLeaf.Configuration = DMZRoutingPolicy;

            // Help setup
            u_AssistiveText.HelpLinkClicked += 
                new Obrotro.WinFormsControls.Forms.AssistiveTextLinkClickedHandler(
                    this.u_HelpExtender.AssistiveTextHelpLinkClicked);
		}

		#endregion

        #region Dialog Impementation Methods
        protected internal override bool ValidateInput(bool silent)
        {
			//No records, or some entries are not valid entries
            return (u_EditClientAddressesLeaf.ValidateInput(silent));
        }

		internal override void UpdateConfiguration()
		{
			u_EditClientAddressesLeaf.UpdateConfiguration();
            // The rules just written decide which optional pages are needed, so the page set is
            // recomputed after every save.
            UpdateControlStates();
		}

        protected override void UpdateControlStates()
        {
            // Secure Gateway
            //  Check if we need to activate Secure Gateway pages
            bool isEnable = m_WizBase.HasSGRule || !m_WizBase.IsSecureGatewayPagesValid();
            // A page set is included when a rule or the default needs it, or when its settings
            // fail silent validation. For example, with no secure gateway rule but empty gateway
            // settings, the gateway and STA pages are still shown so they can be completed.
            m_WizBase.UpdateSecureGatewayPages(isEnable);

            // Address Translation
            //  Check if we need to activate Address Translation page
            bool isEnableTranslation = m_WizBase.HasTranslationRule || !m_WizBase.IsAddressTranslationPageValid();
            m_WizBase.UpdateAddressTranslationsPage(isEnableTranslation);
        }

        private void DataChanged(
            object sender,
            EventArgs e)
        {
            // This will propagate any changes made on the leaf
            // This is important because the clientaddress leaf doesn't update
            // the config to contain the current data until the save button is 
            // clicked or activation/de-activation of this page
            UpdateConfiguration();
            
            m_WizBase.RequiresConfirmation = true;
        }
       
        // This allows DataChanged to be called for the first time
        public override void PageActivate(EditorNavigation navigation)
        {
            base.PageActivate(navigation);
            // Cleared after the base activation has recomputed the pages, so only edits made after
            // the page appears mark the wizard as changed.
            m_WizBase.RequiresConfirmation = false;
        }

        #endregion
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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionType));
            this.u_EditClientAddressesLeaf = new Obrotro.CMI.WIExt.WIForms.SecureAccess.ClientAddress.EditClientAddressesLeaf();
            this.u_AssistiveText = new Obrotro.WinFormsControls.Forms.AssistiveText();
            this.u_HelpExtender = new Obrotro.CMI.WIExt.WIForms.Controls.WIHelpExtender(this.components);
            this.SuspendLayout();
            // 
            // u_EditClientAddressesLeaf
            // 
            resources.ApplyResources(this.u_EditClientAddressesLeaf, "u_EditClientAddressesLeaf");
            this.u_EditClientAddressesLeaf.Name = "u_EditClientAddressesLeaf";
            this.u_EditClientAddressesLeaf.DataChanged += new System.EventHandler(this.DataChanged);
            // 
            // u_AssistiveText
            // 
            resources.ApplyResources(this.u_AssistiveText, "u_AssistiveText");
            this.u_AssistiveText.Name = "u_AssistiveText";
            // 
            // ConnectionType
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_AssistiveText);
            this.Controls.Add(this.u_EditClientAddressesLeaf);
            this.Name = "ConnectionType";
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;
        private EditClientAddressesLeaf u_EditClientAddressesLeaf;
        private Obrotro.WinFormsControls.Forms.AssistiveText u_AssistiveText;
        private WIHelpExtender u_HelpExtender;
        #endregion

        #region Member variables

		#endregion

    }
}
