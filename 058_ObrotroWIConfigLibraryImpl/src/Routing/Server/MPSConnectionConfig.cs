/*
 * Connection settings for one XML service host: address, port, transport, SSL relay port and two
 * server paths, all with defaults except the address. Validation lives in the setters. The public
 * constructor sets the address through its setter, so the address and both paths are never null or
 * empty. Equals, GetHashCode and ToString all use the same six fields, so two configs with equal
 * fields compare equal and hash alike.
 */
using System;

namespace Obrotro.WI.ConfigLibraryImpl.Routing.Server
{
	using Obrotro.WI.Configuration.Routing.Server;

	///////////////////////////////////////////////////////////////////////////
	// MPSConnectionConfig
	///////////////////////////////////////////////////////////////////////////
	public class MPSConnectionConfig : IMPSConnectionConfig
	{
	
		// Administration operation configuration

		private const string DEFAULT_WEBPN_PATH = "/scripts/wpnbr.dll";
		private const string DEFAULT_ADMIN_PATH = "/scripts/ctxadmin/ctxadmin.dll";
		
		///////////////////////////////////////////////////////////////////////
		// Defaults Values

		internal const int DEFAULT_XML_SERVICE_PORT = 80;
		/// <summary>
		/// A new config starts with port 80 over HTTP and SSL relay port 443.
		/// </summary>
		internal const XMLServiceTransport DEFAULT_XML_SERVICE_TRANSPORT = XMLServiceTransport.HTTP;
		internal const int DEFAULT_SSL_RELAY_PORT = 443;

		private string address;
		private int port = DEFAULT_XML_SERVICE_PORT;
		private XMLServiceTransport transport = DEFAULT_XML_SERVICE_TRANSPORT;
		private int sslRelayPort = DEFAULT_SSL_RELAY_PORT;
		private string webPNPath = DEFAULT_WEBPN_PATH;
		private string adminPath = DEFAULT_ADMIN_PATH;
		

		/// <summary>
		/// Field-by-field copy for code in this assembly. It skips the setters, so the copy holds
		/// exactly the source's values.
		/// </summary>
		internal MPSConnectionConfig(MPSConnectionConfig toCopy)
		{
			if (toCopy == null)
			{
				throw new ArgumentException("Config to copy must be non-null");
			}
			address = toCopy.address;
			port = toCopy.port;
			transport = toCopy.transport;
			sslRelayPort = toCopy.sslRelayPort;
			webPNPath = toCopy.webPNPath;
			adminPath = toCopy.adminPath;
		}

		///////////////////////////////////////////////////////////////////////
		// MPSConnectionConfig Constructor

		public MPSConnectionConfig(string address)
		{
			Address = address;
		}

		public virtual string Address
		{
			get { return address; }
			set 
			{
				if (value == null || value.Length == 0)
				{
					throw new ArgumentException(
						"The XML service host address must be non-null and non-empty");
				}

				address = value;
			}
		}

		public virtual int Port
		{
			get { return port; }
			// No range check is made; any int, including zero or a negative value, is stored.
			set { port = value;}
		}

		public virtual XMLServiceTransport Transport
		{
			get { return transport; }
			set { transport = value;}
		}

        public virtual int SSLRelayPort
		{
			get { return sslRelayPort; }
			set { sslRelayPort = value;}
		}

        public virtual string PNPath
        {
            get { return webPNPath; }
            set 
            {
                if (value == null || value.Length == 0) 
                {
    				throw new ArgumentException(
    						"The PN Path must be non-null and non-empty");
    			}

    			// Example: 'scripts/wpnbr.dll' is rejected and '/scripts/wpnbr.dll' is accepted.
    			// The empty check must come first, or value[0] would throw
    			// IndexOutOfRangeException.
    			if (value[0] != '/') 
                {
    				throw new ArgumentException("The PN Path must start '/'");
    			}
                webPNPath = value;
            }
        }

        public virtual string AdminPath
        {
            get { return adminPath; }
            set 
            {
                if (value == null || value.Length == 0) 
                {
    				throw new ArgumentException(
    						"The Admin Path must be non-null and non-empty");
    			}

    			// Same rule as PNPath: the length test guards the value[0] read.
    			if (value[0] != '/') 
                {
    				throw new ArgumentException("The Admin Path must start '/'");
    			}
                adminPath = value;
            }
        }


		/// <summary>
		/// Compares all six fields. The strings use string.Equals, which is ordinal and
		/// case-sensitive, so hosts differing only in case are unequal.
		/// </summary>
		public override bool Equals(Object obj)
		{
			if (obj == null)
				return false;

			if (obj is MPSConnectionConfig)
			{
				MPSConnectionConfig compare = (MPSConnectionConfig)obj;
				if (address.Equals(compare.address)
					&& port == compare.port
					&& transport == compare.transport
					&& sslRelayPort == compare.sslRelayPort
					&& webPNPath.Equals(compare.webPNPath)
					&& adminPath.Equals(compare.adminPath))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// XOR of the same six fields that Equals compares, so equal configs get equal hashes; the
		/// ports are folded in as raw ints.
		/// </summary>
		public override int GetHashCode()
		{
			return this.address.GetHashCode() ^ this.port ^ this.transport.GetHashCode() ^ this.sslRelayPort
					^ this.webPNPath.GetHashCode() ^ this.adminPath.GetHashCode();
		}

		/// <summary>
		/// Example with defaults and host web1: 'MPSConnectionConfig( HTTP:web1:80, 443,
		/// /scripts/wpnbr.dll, /scripts/ctxadmin/ctxadmin.dll)'.
		/// </summary>
		public override String ToString()
		{
			string str = "MPSConnectionConfig( ";
			str += this.transport + ":" + this.address + ":" + this.port + ", ";
			str += this.sslRelayPort + ", ";
			str += this.webPNPath + ", ";
			str += this.adminPath + ")";
			return str;
		}
	}
}
