namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
    #region Using Directives

    using System.Collections;
    using System.Collections.Specialized;
    using System.Windows.Forms;

    using Obrotro.WI.Configuration.Routing.Server;
    using Obrotro.CMI.WIExt.Forms.Controls;
    using Obrotro.CMI.WIExt.Util;

    #endregion

    #region class FarmListViewItem
    // Implements the ListViewItem used in AddFarmForm and ManageFarmsForm.
    public class FarmListViewItem:ListViewItem
    {
        #region Construction and Initialization

        // Construct from an MPS farm configuration.
        public FarmListViewItem(IMPSFarmConfig farmConfig, Obrotro.WI.Configuration.IConfiguration config)
        {
            // Copies the farm settings into fields. Edits stay local until UpdateConfiguration
            // writes them back to farmConfig.
            m_FarmConfig   = farmConfig;
            m_Config = config;
                     
            m_Name         = farmConfig.Name;
            m_ECSUrl = farmConfig.ECSURL;
            m_BypassDuration = farmConfig.FailedServerBypassDuration;
            m_LoadBalance  = farmConfig.UseLoadBalancing;
            m_UseTickets   = farmConfig.UseAuthenticationTickets;
            m_IcaTicketTTL = farmConfig.TicketTimeToLive;
            m_RadeTicketTTL = farmConfig.RadeTicketTimeToLive;
            IMPSConnectionConfig   availableConnection = null;
            // Every connection contributes its address, but port, transport and relay port come
            // from the first one only. Differing values on later connections are lost when
            // UpdateConfiguration rebuilds them.
            foreach (IMPSConnectionConfig connection in farmConfig.Connections)
            {
                // Defer configuration from the first connection.
                if (availableConnection == null)
                {
                    availableConnection = connection;
                }            
                // Each connection has it's own XMLServer property.
                m_XMLServers.Add(connection.Address);
            }
            if (availableConnection != null)
            {
                m_XMLPort     = availableConnection.Port;
                m_XMLTransport   = availableConnection.Transport;
                m_SSLRelayPort = availableConnection.SSLRelayPort;
            }
            else
            {
                // With no connections, falls back to HTTP on port 80 with relay port 443, the same
                // defaults the transport chooser has in its designer.
                m_XMLPort = 80;
                m_XMLTransport = XMLServiceTransport.Http;
                m_SSLRelayPort = 443;
            }

            UpdateSubItems();
        }

        #endregion

        #region Configuration Accessors
        // Returns the IMPSFarmConfig this ListViewItem wraps.
        public IMPSFarmConfig FarmConfig
        {
            get { return (m_FarmConfig); }
        }

        // Name of the farm.
        public string Name
        {
            get { return (m_Name); }
            // Setters for the displayed values refresh the columns. BypassDuration, LoadBalance
            // and the ticket settings are not shown, so their setters do not.
            set { m_Name = value; UpdateSubItems(); }
        }

        // ECS URL of the farm.
        public string ECSUrl
        {
            get { return (m_ECSUrl); }
            set { m_ECSUrl = value; UpdateSubItems(); }
        }
      
        // Duration of time to bypass the farm, in seconds.
        public int BypassDuration
        {
            get { return (m_BypassDuration); }
            set { m_BypassDuration = value; }
        }

        // Use load balancing for the farm?
        public bool LoadBalance
        {
            get { return (m_LoadBalance); }
            set { m_LoadBalance = value; }
        }

        // The type of XML Service transport used to talk to this farm.
        public XMLServiceTransport XMLTransport
        {
            get { return (m_XMLTransport); }
            set { m_XMLTransport = value; UpdateSubItems(); }
        }
        // The port of the SSL relay for this farm
        public int SSLRelayPort
        {
            get { return (m_SSLRelayPort); }
            set { m_SSLRelayPort =value; UpdateSubItems(); }
        }
        // The port of the XML Service for this farm.
        public int XMLPort
        {
            get { return (m_XMLPort); }
            set { m_XMLPort = value; UpdateSubItems(); }
        }
        // Use tickets for this farm
        public bool UseTickets
        {
            get { return (m_UseTickets); }
            set { m_UseTickets = value; }
        }
        // ICA ticket duration for this farm
        public int IcaTicketTTL
        {
            get { return (m_IcaTicketTTL); }
            set { m_IcaTicketTTL = value; }
        }

        // RADE ticket duration for this farm
        public int RadeTicketTTL
        {
            get { return (m_RadeTicketTTL); }
            set { m_RadeTicketTTL = value; }
        }
        // Collection of XML Servers for this farm.
        public StringCollection  XMLServers
        {
            // Only the setter refreshes the columns. Changing the returned collection in place
            // leaves the columns stale until UpdateSubItems runs.
            get { return (m_XMLServers); }
            set { m_XMLServers = value; UpdateSubItems(); }
        }
        #endregion

        #region helpers

        // Update the List View sub-items from current state.
        virtual protected void UpdateSubItems()
        {
            // Ensure that there are the right number of sub-items.
            int subItemCount = 5;
			int i;
            // The first sub-item holds the item's own text, so four blanks added after clearing
            // give five columns: name, XML port, transport, relay port and servers. Rebuilding
            // happens only when the count differs.
            if (this.SubItems.Count != subItemCount)
            {
                this.SubItems.Clear();
            	for (i = 1; i < subItemCount; i ++)
	                this.SubItems.Add("");
            }

            // Now set the text.
            int subItemIndex = 0;
            this.SubItems[subItemIndex++].Text= Name;
            this.SubItems[subItemIndex++].Text = ""+XMLPort;
            this.SubItems[subItemIndex++].Text = ""+XMLTransportType.FromXMLServiceTransport(XMLTransport);

            string SSLPort = "";
            // The relay port column stays blank unless the transport is SSLRelay.
            if( XMLTransport == XMLServiceTransport.SSLRelay )
            {
                SSLPort = SSLRelayPort.ToString();
            }
            this.SubItems[subItemIndex++].Text = SSLPort;

            this.SubItems[subItemIndex++].Text = UIStringsHelper.CreateCommaSeparatedString(XMLServers);
        }

        // Commits current settings to the IMPSFarmConfig.
        internal void UpdateConfiguration()
        {
            m_FarmConfig.Name = Name;
            m_FarmConfig.ECSURL = m_ECSUrl;
            m_FarmConfig.FailedServerBypassDuration = m_BypassDuration;
            m_FarmConfig.UseLoadBalancing = m_LoadBalance;
            m_FarmConfig.UseAuthenticationTickets = m_UseTickets;
            m_FarmConfig.TicketTimeToLive = m_IcaTicketTTL;
            m_FarmConfig.RadeTicketTimeToLive = m_RadeTicketTTL;

            // Create exactly as many connections as we have XML Servers.
            // The IDelegationMPSFarmConfig interface only returns a sub-interface from IDelegationMPSFarmConfig.
            //   That interface is ICollection, but that would require that we clear the Connections collection
            // of any extra connections we may have in it. There do not seem to be any currently, and the loss
            // of programmatically added farms from the WI support UI is of no concern. Therefore, just create a 
            // new ArrayList and set it as the value.
            ArrayList connections = new ArrayList(m_XMLServers.Count);
            // Every server gets the same port, relay port and transport. An empty server list
            // leaves the farm with no connections.
            foreach (string XMLServer in m_XMLServers)
            {
                IMPSConnectionConfig connection = m_FarmConfig.CreateMPSConnectionConfig(XMLServer);
                connection.Port = m_XMLPort;
                connection.SSLRelayPort = m_SSLRelayPort;
                connection.Transport = m_XMLTransport;
                connections.Add(connection);
            }
            // Replaces the whole list, so any connection not rebuilt above is dropped.
            m_FarmConfig.Connections = connections;
        }
        #endregion
        #region Variables
        // Corresponding IMPSFarmConfig object; used for update.
        private IMPSFarmConfig m_FarmConfig;
        /// <summary>
        /// Public so ConfigureTicketingForm can read the configuration version and the deployment
        /// settings.
        /// </summary>
        public Obrotro.WI.Configuration.IConfiguration m_Config;
        private string m_Name;
        private string m_ECSUrl;
        private int    m_BypassDuration;
        private bool   m_LoadBalance;
        private int    m_XMLPort;
        private XMLServiceTransport m_XMLTransport;
	    private int m_SSLRelayPort;
        private bool   m_UseTickets;
        private int    m_IcaTicketTTL;
        private int    m_RadeTicketTTL;
        StringCollection m_XMLServers = new StringCollection();

		#endregion

	}
    #endregion // class FarmListViewItem;
}
