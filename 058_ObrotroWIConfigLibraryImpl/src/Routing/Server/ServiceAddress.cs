/*
 * Immutable host and port pair in which a null host or a port of 0 means unspecified. Of the
 * possible host values, only an empty string is rejected.
 */
using System;

namespace Obrotro.WI.ConfigLibraryImpl.Routing.Server
{
	using Obrotro.WI.Configuration.Routing;
	using Obrotro.WI.Configuration.Routing.Server;

	///////////////////////////////////////////////////////////////////////////
	// ServiceAddress
	///////////////////////////////////////////////////////////////////////////
	public class ServiceAddress : IServiceAddress
	{
		public const string HOST_UNSPECIFIED = null;
		public const int PORT_UNSPECIFIED = 0;

		private string host;
		private int port; 

		public ServiceAddress(int port) 
			: this(ServiceAddress.HOST_UNSPECIFIED, port)
		{

		}

        public ServiceAddress(string host)
			: this(host, ServiceAddress.PORT_UNSPECIFIED)
        {
        }

        public ServiceAddress(string host, int port)
		{
			if (host != null && host.Length == 0)
			{
				throw new ArgumentException("Host must be non-empty");
			}

			this.host = host; 
			this.port = port;
		}
	
		public virtual string Host
		{
			get { return host; }
		}

		public virtual int Port
		{ 
			get { return port; }
		}

		/// <summary>
		/// Concatenating a null host gives an empty string. So host gw with port 443 gives
		/// 'gw:443', port 0 gives 'gw', and ServiceAddress(8080) gives ':8080'.
		/// </summary>
		public override string ToString()
		{
			string address = (Host == null) ? HOST_UNSPECIFIED : Host;
			string port = (Port == PORT_UNSPECIFIED) ? string.Empty : ":" + Port; 

			return address + port;
		}
	} 
}
