/*
 * Lets a user enter an XML service port and pick a transport (HTTP, HTTPS or SSL relay) with an
 * SSL relay port, and returns those values as typed properties. The constructor builds the layout,
 * copies the label texts into accessible names and fills the combo with the three shared
 * XMLTransportType instances. ValidateInput and the SelectedIndexChanged handler compare the
 * selection against those same instances by reference. HttpOnly hides the transport and SSL rows
 * and makes TransportType report Http whatever the combo holds. Port and SSLRelayPort parse the
 * text boxes on every read, so ValidateInput is where bad text is reported to the user.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.WIForms.ManageFarms;
using Obrotro.CMI.WIExt.Resources;

namespace Obrotro.CMI.WIExt.WIForms.Controls
{
	public partial class XMLTransportChooser : UserControl
	{
        /// <summary>
        /// Set only through HttpOnly. When true, TransportType ignores the combo and ValidateInput
        /// skips the SSL relay port check.
        /// </summary>
        private bool m_httpOnly;

		[SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass", Justification = "MMC does not permit P/Invoke calls on class instances with a IsolatedAppDomain attribute, so we do not have a pinvoke class.")]
		public XMLTransportChooser()
		{
            InitializeComponent();

            // Accessible names are copied from the label texts only once, here, so label changes
            // made later through AlternatePortName do not reach them.
            MaintainAccessibility();

            u_transportCombo.Items.Clear();
            u_transportCombo.Items.Add(XMLTransportType.Http);
            u_transportCombo.Items.Add(XMLTransportType.Https);
            u_transportCombo.Items.Add(XMLTransportType.SslRelay);
		}

        private bool m_useAlternatePortName;
        [Localizable(false)]
        [Category("Appearance")]
        [Description("Defines whether alternate port name should be used")]
        [DefaultValue(false)]
        public bool UseAlternatePortName
        {
            get {return m_useAlternatePortName;}
            set
            {
                m_useAlternatePortName = value;
                UpdatePortText();
            }
        }

        private string m_alternatePortName;
        [Category("Appearance")]
        [Description("Defines the alternate port name")]
        [Localizable(true)]
        public string AlternatePortName
        {
            get { return m_alternatePortName; }
            set
            {
                m_alternatePortName = value;
                UpdatePortText();
            }
        }

        /// <summary>
        /// Called from both property setters. With the alternate name off, it reloads the label's
        /// text from resources, so switching back restores the localized default.
        /// </summary>
        private void UpdatePortText()
        {
            if (UseAlternatePortName)
                u_serverPortLabel.Text = AlternatePortName;
            else
            {
                ComponentResourceManager resources = new ComponentResourceManager(typeof(XMLTransportChooser));
                resources.ApplyResources(u_serverPortLabel, "u_serverPortLabel");
            }
        }

        public bool HttpOnly
        {
            set
            {
                m_httpOnly = value;
                bool state = !m_httpOnly;
                u_sslportLabel.Visible = state;
                u_sslportValue.Visible = state;
                u_transportLabel.Visible = state;
                u_transportCombo.Visible = state;
            }
        }

        public XMLServiceTransport TransportType
		{
			get
			{
				XMLServiceTransport type = XMLServiceTransport.Http;
			
				if (!m_httpOnly)
				{
					// SelectedItem is null until something is selected, and then the Http default
					// is kept.
					XMLTransportType selectedTransport = (XMLTransportType)u_transportCombo.SelectedItem;
					if (selectedTransport != null)
					{
						type = selectedTransport.TransportType;
					}
				}
				return type;
			}

            // Matches on the wrapped XMLServiceTransport value. A value with no matching item
            // leaves the current selection unchanged.
            set
            {
                foreach (XMLTransportType transportType in u_transportCombo.Items)
                {
                    if (transportType.TransportType == value)
                    {
                        u_transportCombo.SelectedItem = transportType;
                        break;
                    }
                }
            }
        }

        public int Port
        {
            get
            {
                int port = -1;
                // The validity flag is discarded. The out parameter, not the -1 initializer,
                // decides what is returned, even for invalid text.
                Validator.IsValidPortNumber(u_serverPortValue.Text, out port);

                return port;
            }

            set
            {
                u_serverPortValue.Text = value.ToString();
            }
        }

        public int SSLRelayPort
		{
			get
			{
				int port = -1;
				Validator.IsValidPortNumber(u_sslportValue.Text, out port);
				return port;
			}

            set
            {
                u_sslportValue.Text = value.ToString();
            }
		}

		public bool IsUsingSSLRelay
		{
			get
			{
				return TransportType == XMLServiceTransport.SslRelay;
			}
		}

		public bool ValidateInput()
		{
			bool ok = true;
            int portOut;

            if (!Validator.IsValidPortNumber(u_serverPortValue.Text, out portOut))
			{
                MessageBoxHelper.WarningBox("$LocalSiteTask_InvalidPortNumber");
				ok = false;
			}
            // The SSL relay port is checked only after the server port passed and SSL relay is
            // selected, so at most one warning is shown.
            if (ok && !m_httpOnly && u_transportCombo.SelectedItem == XMLTransportType.SslRelay &&
                !Validator.IsValidPortNumber(u_sslportValue.Text, out portOut))
			{
                MessageBoxHelper.WarningBox("$ManageFarms_InvalidSSLRelayPort");
				ok = false;
			}
            // Example: a server port of 8080 and an SSL relay port of 8080, with SSL relay
            // selected, gives the same-port warning.
            if (ok && IsUsingSSLRelay && (SSLRelayPort == Port))
            {
                MessageBoxHelper.WarningBox("$ManageFarms_SSLPortSameAsXMLPort");
                ok = false;
            }

		    return ok;
		}

		private void MaintainAccessibility()
		{
			u_serverPortValue.AccessibleName = UIStringsHelper.TrimAccessibleName(u_serverPortLabel.Text);
			u_transportCombo.AccessibleName = UIStringsHelper.TrimAccessibleName(u_transportLabel.Text);
			u_sslportValue.AccessibleName = UIStringsHelper.TrimAccessibleName(u_sslportLabel.Text);
		}

		private void u_transportCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only SSL relay needs the second port, so its text box and label are enabled for that
			// choice alone.
			bool state = u_transportCombo.SelectedItem == XMLTransportType.SslRelay;
			u_sslportValue.Enabled = state;
			u_sslportLabel.Enabled = state;
		}

	}
}
