/*
 * Wizard page wrapping a Secure Gateway settings editor bound to the wizard's DMZ routing policy.
 * It forwards validation and saving to that editor, marks the wizard as needing confirmation on
 * edits, and routes assistive-text help links to its help extender. It is switched on or off
 * together with the STA page.
 */
using UITests.Support;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.WIExt.WIForms.Controls;
using Obrotro.CMI.WIExt.WIForms.SecureAccess.ClientAddress;
using Obrotro.CMI.WIExt.WIForms.SecureAccess.SGSettings;
using Obrotro.WI.Configuration.Routing.Server;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.Wizard
{
	public partial class SecureGateway : BasicWizardPage
	{
		#region Constructors
		public SecureGateway()
		{
			//This call is required by the Windows Forms Designer.
			InitializeComponent();
		}

		public SecureGateway(SecureClientAccessWizard parent)
			: base(parent)
		{
			//This call is required by the Windows Forms Designer.
			InitializeComponent();

			// m_WizBase is set by base(parent) before this runs, which DMZRoutingPolicy needs.
			u_SGSettingsLeaf.Configuration = DMZRoutingPolicy;

            // Help setup
            u_AssistiveText.HelpLinkClicked +=
                new Obrotro.WinFormsControls.Forms.AssistiveTextLinkClickedHandler(
                    this.u_HelpExtender.AssistiveTextHelpLinkClicked);
		}

		#endregion

		#region Dialog Impementation Methods
		/// <summary>
		/// Used with silent false by PageValidate on Next or Previous, and with silent true by the
		/// wizard's IsSecureGatewayPagesValid, whose failure makes ConnectionType turn this page
		/// on.
		/// </summary>
		protected internal override bool ValidateInput(bool silent)
		{
			//No records, or some entries are not valid entries
            return (u_SGSettingsLeaf.ValidateInput(silent));
		}

		/// <summary>
		/// Runs after a successful PageValidate and from OnFinish, but OnFinish skips it while the
		/// page is not in the wizard.
		/// </summary>
		internal override void UpdateConfiguration()
		{
			u_SGSettingsLeaf.UpdateConfiguration();
		}

        private void DataChanged(
            object sender,
            EventArgs e)
        {
            // Edits stay in the editor until UpdateConfiguration; this only records that the user
            // changed something.
            m_WizBase.RequiresConfirmation = true;
        }
        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    // Also disposes the help extender, which was created with components.
                    components.Dispose();
                }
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecureGateway));
            this.u_SGSettingsLeaf = new Obrotro.CMI.WIExt.WIForms.SecureAccess.SGSettings.SGSettingsLeaf();
            this.u_AssistiveText = new Obrotro.WinFormsControls.Forms.AssistiveText();
            this.u_HelpExtender = new Obrotro.CMI.WIExt.WIForms.Controls.WIHelpExtender(this.components);
            this.SuspendLayout();
            // 
            // u_SGSettingsLeaf
            // 
            resources.ApplyResources(this.u_SGSettingsLeaf, "u_SGSettingsLeaf");
            this.u_SGSettingsLeaf.Name = "u_SGSettingsLeaf";
            this.u_SGSettingsLeaf.DataChanged += new System.EventHandler(this.DataChanged);
            // 
            // u_AssistiveText
            // 
            resources.ApplyResources(this.u_AssistiveText, "u_AssistiveText");
            this.u_AssistiveText.Name = "u_AssistiveText";
            // 
            // SecureGateway
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_AssistiveText);
            this.Controls.Add(this.u_SGSettingsLeaf);
            this.Name = "SecureGateway";
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.Large;
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;
        private SGSettingsLeaf u_SGSettingsLeaf;
        private Obrotro.WinFormsControls.Forms.AssistiveText u_AssistiveText;
        private WIHelpExtender u_HelpExtender;
        #endregion
        #region Member variables
        #endregion
    }
}
