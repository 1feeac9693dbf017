/*
 * Hosts the reconnect settings in a ReconnectOptions child control, which does the reading and
 * writing itself. The data constructor subscribes PageDataChanged to the control's
 * updateApplyButton event so its changes reach the base page, then passes the client's IReconnect
 * settings to it in PopulateFromData. UpdateConfiguration hands the same settings object back to
 * the control to write. An informational message is shown only when streaming is enabled.
 */
using System.Windows.Forms;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.WI.Configuration.PNAClient.UI;
using Obrotro.CMI.WIExt.WIForms.WorkspaceCtrl;



namespace Obrotro.CMI.WIExt.WIForms.PNASessionDisplayOptions
{
    /// <summary>
    /// Description: PNA Session Options->Workspace Control
    /// </summary>
    public class WorkspaceControlPage : BasicPropertyPage
    {
        /// <summary>
        /// Leaves m_ReconnectConfig and m_Config unset and does not load the message text, so
        /// populating and updating rely on the other constructor.
        /// </summary>
        public WorkspaceControlPage()
        {
            // This constructor is needed to support CMI localization
            // Please do not make this private
            this.InitializeComponent();
        }

        /// <summary>
        /// clientConfig and config are dereferenced during construction, so neither may be null.
        /// </summary>
        public WorkspaceControlPage(Obrotro.WI.Configuration.IPNAClientConfiguration clientConfig, Obrotro.WI.Configuration.IPNAConfiguration config)
            : base(PAGE_ID)
        {
            InitializeComponent();
            u_iconMessage.Message = Localizer.Load("WIForms_", "$PNA_SettingsApplyToIcaOnly");

            //Subscribe for data changed
            u_reconnectOptions.updateApplyButton += new ReconnectOptions.ControlsDataChanged(PageDataChanged);
            // Both fields must be set before PopulateFromData, which reads them.
            m_ReconnectConfig = clientConfig.ReconnectConfig;
            m_Config = config;
            PopulateFromData();
        }


        /// <summary>
        /// The page adds no checks of its own and accepts any state.
        /// </summary>
        protected override bool ValidateInput()
        {
            return true;
        }

        /// <summary>
        /// Writes into the same IReconnect object the control was filled from, so changes land in
        /// the client configuration held by the caller.
        /// </summary>
        protected override void UpdateConfiguration()
        {
            u_reconnectOptions.UpdateConfiguration(m_ReconnectConfig);
        }

        /// <summary>
        /// The form name set below is "WorkspaceControl" rather than the class name.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkspaceControlPage));
            this.u_reconnectOptions = new Obrotro.CMI.WIExt.WIForms.WorkspaceCtrl.ReconnectOptions();
            this.u_iconMessage = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();;
            this.SuspendLayout();
            // 
            // u_reconnectOptions
            // 
            resources.ApplyResources(this.u_reconnectOptions, "u_reconnectOptions");
            this.u_reconnectOptions.Name = "u_reconnectOptions";
            // 
            // u_iconMessage
            // 
            resources.ApplyResources(this.u_iconMessage, "u_iconMessage");
            this.u_iconMessage.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Information;
            this.u_iconMessage.Name = "u_iconMessage";
            // 
            // WorkspaceControl
            // 
            this.Controls.Add(this.u_reconnectOptions);
            this.Controls.Add(this.u_iconMessage);
            this.Name = "WorkspaceControl";
            resources.ApplyResources(this, "$this");
            this.PagePriority = 30;
            this.ResumeLayout(false);
        }

        private void PopulateFromData()
        {
            u_reconnectOptions.PopulateFromData(m_ReconnectConfig);

            u_iconMessage.Visible = m_Config.ApplicationDeployment.StreamingEnabled;
        }

        protected override void PageDataChanged(object sender, System.EventArgs e)
        {
            base.PageDataChanged(sender, e);
        }

        /// <summary>
        /// Identifier passed to the base page by the data constructor.
        /// </summary>
        private const string PAGE_ID = "WIEXT:PNASESSIONDISPLAY:WORKSPACECONTROLPAGE"; 
        
        private Obrotro.WI.Configuration.PNAClient.UI.IReconnect m_ReconnectConfig; 
        private Obrotro.WI.Configuration.IPNAConfiguration m_Config;
        
        private ReconnectOptions u_reconnectOptions;
        private Obrotro.CMI.WIExt.Forms.Controls.IconMessage u_iconMessage;
    }
}
