/*
 * Wizard page wrapping an STA settings editor bound to the wizard's DMZ routing policy. It
 * forwards validation and saving to that editor and marks the wizard as needing confirmation on
 * any edit. The wizard switches it on or off together with the Secure Gateway page.
 */
using UITests.Support;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.WIExt.WIForms.SecureAccess.SGSettings;
using Obrotro.WI.Configuration.Routing.Server;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.Wizard
{
	public partial class STA : BasicWizardPage
	{
		#region Constructors
		public STA()
		{
			//This call is required by the Windows Forms Designer.
			InitializeComponent();
		}

		public STA(SecureClientAccessWizard parent)
			: base(parent)
		{
			//This call is required by the Windows Forms Designer.
			InitializeComponent();
			
			// Binding goes through m_WizBase, which base(parent) sets, so this must follow the
			// base constructor.
			u_STASettingsLeaf.Configuration = DMZRoutingPolicy;
		}
		#endregion

		#region Dialog Impementation Methods
		/// <summary>
		/// Called silently by the wizard's IsSecureGatewayPagesValid, which only reaches this page
		/// after the Secure Gateway page passes.
		/// </summary>
		protected internal override bool ValidateInput(bool silent)
		{
			//No records, or some entries are not valid entries
            return (u_STASettingsLeaf.ValidateInput(silent));
		}

		internal override void UpdateConfiguration()
		{
			u_STASettingsLeaf.UpdateConfiguration();
        }

        private void DataChanged(
            object sender,
            EventArgs e)
        {
            // Changes are not copied into the policy here; that waits for UpdateConfiguration.
            m_WizBase.RequiresConfirmation = true;
        }
		#endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing )
            {
                // InitializeComponent never creates components for this page, so it is normally
                // null and this check keeps Dispose from failing.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(STA));
            this.u_STASettingsLeaf = new Obrotro.CMI.WIExt.WIForms.SecureAccess.SGSettings.STASettingsLeaf();
            this.u_InfoLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();
            // 
            // u_STASettingsLeaf
            // 
            resources.ApplyResources(this.u_STASettingsLeaf, "u_STASettingsLeaf");
            this.u_STASettingsLeaf.Name = "u_STASettingsLeaf";
            this.u_STASettingsLeaf.DataChanged += new System.EventHandler(this.DataChanged);
            // 
            // u_InfoLabel
            // 
            this.u_InfoLabel.AccessibleName = null;
            this.u_InfoLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_InfoLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_InfoLabel, "u_InfoLabel");
            this.u_InfoLabel.MultiLine = true;
            this.u_InfoLabel.Name = "u_InfoLabel";
            this.u_InfoLabel.TruncatedToolTipText = null;
            this.u_InfoLabel.UnTruncatedToolTipText = null;
            // 
            // STA
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_InfoLabel);
            this.Controls.Add(this.u_STASettingsLeaf);
            this.Name = "STA";
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;
        private STASettingsLeaf u_STASettingsLeaf;
        private Obrotro.WinFormsControls.Forms.TLabel u_InfoLabel;


		#endregion
    }
}
