using Obrotro.WI.Management;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.WI.Configuration.Authentication; 
namespace Obrotro.WI.ConfigLibraryImpl.Management 
{
   /// <summary>
   /// Describes the configuration URL for a newly created site.
   /// </summary>
   public class ConfigurationSource : IConfigurationSource 
   {
		/// <summary>
		/// Keys for the port, transport and relay-port settings.
		/// </summary>
		public const string PORT = "Port";
		public const string TRANSPORT = "Transport";
		public const string SSL_RELAY_PORT = "SSLRelayPort";
	
		public const int DEFAULT_PORT                 = 80;
		public const string DEFAULT_SSL_RELAY_HOST    = null;
		public const int DEFAULT_HTTPS_PORT           = 443;
		public const int DEFAULT_SSL_RELAY_PORT       = 443;

		/// flag indicating whether remote deployment manager is to be used or not
		private bool   remote;
		// The list of remote hosts providing configuration services. Order indicates priority; configuration cannot determine
		// if a host is up or down, so it will try them in order until it successfully connects.
		private string[]                   services;
		private int                        servicePort;
		/// TransportType switch for ticket generation
		private XMLServiceTransport   transportType;

		/// Secure Gateway Proxy Host that must be used in the URLs generated
		private string sslRelayHost;
		/// Secure Gateway Proxy Port that must be used in the URLs embedded in the generated tickets
		///   this port is used for both the SSLRelayPort and SSLRelayHTTPSPort
		private int sslRelayPort; 

      /// <summary>
      /// Constructs an empty instance of this class, providing default values;
      /// </summary>
      public ConfigurationSource() 
      {
		  // Defaults are remote, port 80, no hosts, HTTP, no relay host and relay port 443.
		  remote = true;
		  servicePort = DEFAULT_PORT;
		  services = new string[0];
		  transportType = XMLServiceTransport.HTTP;
		  sslRelayHost = DEFAULT_SSL_RELAY_HOST;
		  sslRelayPort = DEFAULT_SSL_RELAY_PORT;
	  }

		public string[] Services 
		{
			get { return services; }
			set { services = value;}
		}
		
		public int ServicePort 
		{
			get { return servicePort; }
			set { servicePort = value; }
		}

		public XMLServiceTransport TransportType
		{
			get { return transportType; }
			set { transportType = value; }
		}

		public string SSLRelayHost
		{
			get { return sslRelayHost; }
			set { sslRelayHost = value; }
		}

		public int SSLRelayPort
		{
			get { return sslRelayPort; }
			set { sslRelayPort = value; }
		}

		public bool Local    
		{
			// Local and Remote share one flag, so setting either one sets the other to its
			// opposite.
			get { return !remote; }
			set { remote = !value; }
		}

		public bool Remote   
		{
			get { return remote; }
			set { remote = value; }
		}

		/// <summary>
		/// Unknown transport values map to "?" rather than throwing, so a command line is still
		/// produced.
		/// </summary>
		private static string XMLServiceTransportString(XMLServiceTransport xst)
		{
			switch (xst) 
			{
				case XMLServiceTransport.HTTP:
					return "HTTP";

				case XMLServiceTransport.HTTPS:
					return "HTTPS";

				case XMLServiceTransport.SSL:
					return "SSL";

				default:
					return "?";
			}  // switch
		}

		/// <summary>
		/// Every host gets the same port, joined with ','. Example: {"a","b"} with 80 gives
		/// "a:80,b:80". An empty list gives "".
		/// </summary>
		public static string formatPreVer45SiteMgrCmdLineStr( string[] hostList, int port ) 
		{
			string retValue = "";
			for (int i=0; i<hostList.Length; i++)
			{
				retValue += string.Format("{0}:{1}", hostList[i], port);
				if (i+1 < hostList.Length)
				{
					retValue += ",";
				}  // if
			}  // for

			return retValue;
		}

		public static string formatPreVer45SiteMgrCmdLineStr( IConfigurationSource configSrc ) 
		{
			return formatPreVer45SiteMgrCmdLineStr(configSrc.Services, configSrc.ServicePort);
		}


		/// <summary>
		/// Takes the services, port, transport and relay port from the source.
		/// </summary>
		public static string formatSiteMgrCmdLineStr(IConfigurationSource configSrc)
		{
			return formatSiteMgrCmdLineStr(configSrc.Services, configSrc.ServicePort, 
				configSrc.TransportType, configSrc.SSLRelayPort);
		}

		/// <summary> 
		/// This static utility function accepts information that defines the Configuration Library
		/// transport and returns a string that can be used on the SiteMgr command line (-cl option)
		/// </summary>
		public static string formatSiteMgrCmdLineStr(string[] hostList, int port, 
			XMLServiceTransport transport, int sslRelayPort)
		{
			// Hosts are joined with ';' because ',' separates the fields that follow. Example:
			// {"a","b"}, 8080, HTTPS, 443 gives
			// "a;b,ConfigPort=8080,ConfigProtocol=HTTPS,ConfigSSLPort=443".
			System.Text.StringBuilder tmpServices = new System.Text.StringBuilder();
			for (int i=0; i<hostList.Length; i++)
			{
				tmpServices.Append(hostList[i]);

				if (i+1 < hostList.Length)
				{
					tmpServices.Append(";");
				}  // if
			}  // for

			return string.Format("{0},ConfigPort={1},ConfigProtocol={2},ConfigSSLPort={3}",
				tmpServices, port, XMLServiceTransportString(transport), sslRelayPort);
		}
   }
}
