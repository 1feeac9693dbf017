/*
 * A modal dialog that edits an ICA web client configuration through a ClientVersion control. The
 * config constructor loads the control. When the dialog closes, an OK result is validated and
 * committed, and any other result rolls back. UpdateConfiguration later copies the control's
 * committed state into a config object.
 */
using System.Windows.Forms;

using Obrotro.WI.Configuration.Client;
using Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls;
using System.ComponentModel;

namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy.Property
{
	/// <summary>
	/// Summary description for WebClientPrefsForm.
	/// </summary>
    public class WebClientPrefsForm : BasicForm
    {
        private ClientVersion u_clientVersion;
        private System.ComponentModel.Container components = null;

        #region Constructor / Destructor

        public WebClientPrefsForm()
        {
            InitializeComponent();
        }

        public WebClientPrefsForm(IICAWebClient config)
            :this()
        {
            u_clientVersion.PopulateFromData(config);
        }

        #endregion

        #region public methods

        public void UpdateConfiguration(IICAWebClient config)
        {
            u_clientVersion.UpdateConfiguration(config);
        }

        #endregion

        #region form events

        protected override void OnClosing(CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // If input is invalid under OK, the close is cancelled, so the dialog stays open
                // with the user's edits.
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
                // Rolling back on any non-OK close matters because the remote client page keeps
                // this form and shows it again. Without the rollback, the next showing would carry
                // over discarded edits.
                u_clientVersion.RollBack();
            }
            base.OnClosing(e);
        }

        #endregion

        #region dispose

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

		#region Form controls code

        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebClientPrefsForm));
            this.u_clientVersion = new Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls.ClientVersion();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_clientVersion
            // 
            resources.ApplyResources(this.u_clientVersion, "u_clientVersion");
            this.u_clientVersion.Name = "u_clientVersion";
            this.u_clientVersion.ShowVersion = false;
            // 
            // WebClientPrefsForm
            // 
			resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_clientVersion);
            this.u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.manageClientDeployment);
			this.Name = "WebClientPrefsForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_clientVersion, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion

    }
}
