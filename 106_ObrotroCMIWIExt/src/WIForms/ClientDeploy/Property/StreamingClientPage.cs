namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy.Property
{
    using System;
    using System.Windows.Forms;

    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls;
    using Obrotro.CMI.WIExt.Util;
    using Obrotro.CMI;

    /// <summary>
    /// Summary description for StreamingClientPage.
    /// </summary>
    public class StreamingClientPage : BasicPropertyPage
    {
		private const string PAGE_ID = "WIEXT:CLIENTDEPLOY:STREAMINGCLIENTPAGE";

        private System.ComponentModel.Container components = null;

        //Specific deployment data.
        private Obrotro.WI.Configuration.Client.IStreamingClientDeploymentConfiguration m_Config;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls.HeartbeatUrlCtrl u_heartbeatUrlCtrl;
		private Obrotro.WinFormsControls.Forms.AssistiveText u_pageDescriptionLabel;


		/// <summary>
		/// Initialize a new instance of the <see cref="StreamingClientPage"/> class.
		/// </summary>
		public StreamingClientPage()
        {
            // Designer-only path: m_Config stays null and the heartbeat control is left
            // unpopulated.
            InitializeComponent();
        }


		/// <summary>
		/// Initialize a new instance of the <see cref="StreamingClientPage"/> class.
		/// </summary>
		public StreamingClientPage(Obrotro.WI.Configuration.Client.IStreamingClientDeploymentConfiguration config, Obrotro.WI.Configuration.SiteTechnology technology)
            :base(PAGE_ID)
        {
            InitializeComponent();

            m_Config = config;

			u_heartbeatUrlCtrl.PopulateFromData(m_Config.RADEClientConfig, technology);
			// Subscribing after population means any OnChange raised while loading is not handled
			// here.
			u_heartbeatUrlCtrl.OnChange += new System.EventHandler(PageDataChanged);
        }


        /// <summary>
        /// Override to check page data.
        /// </summary>
        /// <returns></returns>
        protected override bool ValidateInput()
		{
			bool success = u_heartbeatUrlCtrl.ValidateInput();
			if (!success)
			{
				// The page is brought into focus before the warning, so the invalid URL field is
				// on screen when the message appears.
				SetPageFocus();
				MessageBoxHelper.WarningBox("$ClientDeploy_StreamingClientPage_InvalidURL");
			}
			return success;
		}

        /// <summary>
        /// Write the UI fields to config.
        /// </summary>
        protected override void UpdateConfiguration()
        {
			//Write the url to config
			u_heartbeatUrlCtrl.UpdateConfiguration(m_Config.RADEClientConfig);
		}


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StreamingClientPage));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.u_heartbeatUrlCtrl = new Obrotro.CMI.WIExt.WIForms.ClientDeploy.Controls.HeartbeatUrlCtrl();
			this.u_pageDescriptionLabel = new Obrotro.WinFormsControls.Forms.AssistiveText();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.u_heartbeatUrlCtrl, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.u_pageDescriptionLabel, 0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// u_heartbeatUrlCtrl
			// 
			resources.ApplyResources(this.u_heartbeatUrlCtrl, "u_heartbeatUrlCtrl");
			this.u_heartbeatUrlCtrl.Name = "u_heartbeatUrlCtrl";
			// 
			// u_pageDescriptionLabel
			// 
			resources.ApplyResources(this.u_pageDescriptionLabel, "u_pageDescriptionLabel");
			this.u_pageDescriptionLabel.Name = "u_pageDescriptionLabel";
			// 
			// StreamingClientPage
			// 
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "StreamingClientPage";
			resources.ApplyResources(this, "$this");
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

        }
        #endregion
    }
}
