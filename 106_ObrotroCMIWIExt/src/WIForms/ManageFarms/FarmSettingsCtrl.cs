/*
 * User control that edits a farm's XML transport, port and SSL relay port, and opens a dialog for
 * ticket settings. Assigning FarmItem loads the transport chooser and creates that farm's
 * ConfigureTicketingForm. UpdateConfiguration then copies the chooser values and the dialog's
 * ticket values into the FarmListViewItem. FarmItem must be assigned before UpdateConfiguration
 * runs or the ticketing button is clicked.
 */
namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Obrotro.WinFormsControls;
    using Obrotro.CMI.WIExt.Forms.Controls;
    using Obrotro.CMI.WIExt.Util;
    using Obrotro.CMI.WIExt.WIForms.Controls;
    using Obrotro.WI.Configuration.Routing.Server;

    #endregion

    #region class FarmSettingsCtrl
    /// <summary>
    /// Control for editing the communication and ticketing settings of a farm.
    /// </summary>
    public class FarmSettingsCtrl : System.Windows.Forms.UserControl
    {
        public FarmSettingsCtrl()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        internal FarmListViewItem FarmItem
        {
            set
            {
                m_FarmItem = value;
                // A new dialog is built for each assigned farm, so ticket edits accepted for an
                // earlier farm are dropped.
                u_TicketingForm = new ConfigureTicketingForm(value);
                PopulateFromData();
            }
        }

        private void PopulateFromData()
        {
            u_xmlTransportChooser.SSLRelayPort = m_FarmItem.SSLRelayPort;
            u_xmlTransportChooser.Port = m_FarmItem.XMLPort;
            u_xmlTransportChooser.TransportType = m_FarmItem.XMLTransport;
        }

        /// <summary>
        /// Only the transport settings are checked here; the dialog's OnClosing handles the ticket
        /// values.
        /// </summary>
        internal bool ValidateInput()
        {
            return u_xmlTransportChooser.ValidateInput();
        }

        /// <summary>
        /// Writes only to the FarmListViewItem, which reaches the IMPSFarmConfig through its own
        /// UpdateConfiguration. If the dialog was never opened, the ticket values are those loaded
        /// from the farm.
        /// </summary>
        internal void UpdateConfiguration()
        {
            // This should never throw any validation errors. Data validated already.
            m_FarmItem.XMLTransport = u_xmlTransportChooser.TransportType;
            Validator.IsValidPortNumber(u_xmlTransportChooser.Port);
            m_FarmItem.XMLPort = u_xmlTransportChooser.Port;
            Validator.IsValidPortNumber(u_xmlTransportChooser.SSLRelayPort);
            m_FarmItem.SSLRelayPort = u_xmlTransportChooser.SSLRelayPort;
            m_FarmItem.UseTickets = u_TicketingForm.IcaTicketsEnabled;
            m_FarmItem.IcaTicketTTL = u_TicketingForm.IcaTicketsDuration;
            m_FarmItem.RadeTicketTTL = u_TicketingForm.RadeTicketsDuration;
        }

        #region Clean up 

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

            base.Dispose( disposing );
        }

        #endregion

        #region Designer Generated Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FarmSettingsCtrl));
            this.u_TicketingLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ConfigureTicketingButton = new System.Windows.Forms.Button();
            this.u_xmlTransportChooser = new Obrotro.CMI.WIExt.WIForms.Controls.XMLTransportChooser();
            this.u_bottomBar = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.u_TicketingSeparator = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.u_CommunicationSeparator = new Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar();
            this.SuspendLayout();
            // 
            // u_TicketingLabel
            // 
            this.u_TicketingLabel.AccessibleName = null;
            this.u_TicketingLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_TicketingLabel, "u_TicketingLabel");
            this.u_TicketingLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_TicketingLabel.MultiLine = true;
            this.u_TicketingLabel.Name = "u_TicketingLabel";
            this.u_TicketingLabel.TruncatedToolTipText = null;
            this.u_TicketingLabel.UnTruncatedToolTipText = null;
            // 
            // u_ConfigureTicketingButton
            // 
            resources.ApplyResources(this.u_ConfigureTicketingButton, "u_ConfigureTicketingButton");
            this.u_ConfigureTicketingButton.Name = "u_ConfigureTicketingButton";
            this.u_ConfigureTicketingButton.Click += new System.EventHandler(this.ConfigureTicketing);
            // 
            // u_xmlTransportChooser
            // 
            this.u_xmlTransportChooser.AlternatePortName = null;
            resources.ApplyResources(this.u_xmlTransportChooser, "u_xmlTransportChooser");
            this.u_xmlTransportChooser.Name = "u_xmlTransportChooser";
            this.u_xmlTransportChooser.Port = 80;
            this.u_xmlTransportChooser.SSLRelayPort = 443;
            this.u_xmlTransportChooser.TransportType = Obrotro.WI.Configuration.Routing.Server.XMLServiceTransport.Http;
            // 
            // u_bottomBar
            // 
            resources.ApplyResources(this.u_bottomBar, "u_bottomBar");
            this.u_bottomBar.Name = "u_bottomBar";
            this.u_bottomBar.TabStop = false;
            // 
            // u_TicketingSeparator
            // 
            resources.ApplyResources(this.u_TicketingSeparator, "u_TicketingSeparator");
            this.u_TicketingSeparator.Name = "u_TicketingSeparator";
            this.u_TicketingSeparator.TabStop = false;
            // 
            // u_CommunicationSeparator
            // 
            resources.ApplyResources(this.u_CommunicationSeparator, "u_CommunicationSeparator");
            this.u_CommunicationSeparator.Name = "u_CommunicationSeparator";
            this.u_CommunicationSeparator.TabStop = false;
            // 
            // FarmSettingsCtrl
            // 
            this.Controls.Add(this.u_xmlTransportChooser);
            this.Controls.Add(this.u_bottomBar);
            this.Controls.Add(this.u_TicketingSeparator);
            this.Controls.Add(this.u_CommunicationSeparator);
            this.Controls.Add(this.u_ConfigureTicketingButton);
            this.Controls.Add(this.u_TicketingLabel);
            this.Name = "FarmSettingsCtrl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        private void ConfigureTicketing(object sender, EventArgs e)
        {
            // The result is ignored because the dialog's OnClosing already keeps or reverts its
            // controls. Closing a modal dialog hides it without disposing it, so later clicks
            // reuse this instance.
            u_TicketingForm.ShowDialog(this);
        }

        #endregion
        private FarmListViewItem m_FarmItem;

        private System.Windows.Forms.Button u_ConfigureTicketingButton;
        private Obrotro.WinFormsControls.Forms.TLabel u_TicketingLabel;
        private ConfigureTicketingForm u_TicketingForm;
        private Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar u_CommunicationSeparator;
        private Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar u_TicketingSeparator;
        protected Obrotro.CMI.WIExt.Forms.Controls.SeparatorBar u_bottomBar;
        private XMLTransportChooser u_xmlTransportChooser;

        private Container components = null;
    }
    #endregion
}
