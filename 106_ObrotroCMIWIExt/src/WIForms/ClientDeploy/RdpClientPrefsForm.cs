/*
 * Shows a dialog that edits the RDP web client's version through one child control. Unlike the
 * Java dialog, validation happens while the form is closing. When the result is OK, valid input is
 * committed and invalid input cancels the close. Any other result rolls the control back.
 * UpdateConfiguration copies the control's state into a given client configuration.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Client;

namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy 
{
	public class RdpClientPrefsForm : Obrotro.CMI.WIExt.WIForms.BasicForm
	{
        #region Private Members
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Panel u_bodyPanel;
        private ClientVersion u_clientVersion;
        #endregion

        #region Constructors
        public RdpClientPrefsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the version control from the config; nothing is written back until Commit or
        /// UpdateConfiguration runs.
        /// </summary>
        public RdpClientPrefsForm(IRDPWebClient config) : this() 
        {
            u_clientVersion.PopulateFromData(config);
        }
        #endregion
                
        public void UpdateConfiguration(IRDPWebClient config)
        {
            u_clientVersion.UpdateConfiguration(config);
        }

        /// <summary>
        /// When the result is OK, the form commits on success and otherwise sets e.Cancel so the
        /// dialog stays open. Any other result, such as Cancel, rolls back instead. base.OnClosing
        /// runs last, so its Closing handlers see the cancel flag already set.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                if (u_clientVersion.ValidateInput())
                {
                    u_clientVersion.Commit();
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                u_clientVersion.RollBack();
            }
            base.OnClosing(e);
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RdpClientPrefsForm));
            this.u_bodyPanel = new System.Windows.Forms.Panel();
            this.u_clientVersion = new Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls.ClientVersion();
            this.u_bodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_bodyPanel
            // 
            this.u_bodyPanel.Controls.Add(this.u_clientVersion);
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Name = "u_bodyPanel";
            // 
            // u_clientVersion
            // 
            resources.ApplyResources(this.u_clientVersion, "u_clientVersion");
            this.u_clientVersion.Name = "u_clientVersion";
            // 
            // RdpClientPrefsForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_bodyPanel);
            u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.manageClientDeployment);
            this.Name = "RdpClientPrefsForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bodyPanel, 0);
            this.u_bodyPanel.ResumeLayout(false);
            this.u_bodyPanel.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
	}


}
