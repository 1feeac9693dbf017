/*
 * Describes one proxy choice: a ProxyType plus, only for types that need one, the proxy's service
 * address. RequiresAddress splits the types into those with an address (Socks, Https) and those
 * without, and both the Address setter and ToString depend on it. The constructors pass the
 * address through that setter. The type cannot change afterwards, so an instance always pairs its
 * type with a valid address or with none.
 */
using System;

namespace Obrotro.WI.ConfigLibraryImpl.Routing.Client
{
	using Obrotro.WI.Configuration.Routing.Client;
	using Obrotro.WI.Configuration.Routing.Server;

	///////////////////////////////////////////////////////////////////////////
	// ProxySpecification
	///////////////////////////////////////////////////////////////////////////
	public class ProxySpecification : IProxySpecification
	{
        ProxyType type = ProxyType.Auto;
	    IServiceAddress address;

        /// <summary>
        /// Null is only valid for types that need no address. For Socks or Https the Address setter
        /// throws ArgumentException.
        /// </summary>
        public ProxySpecification(ProxyType type) : this(type, null)
        {
        }

        public ProxySpecification(ProxyType type, IServiceAddress address)
        {
            // The type must be stored before the address, because the Address setter validates the
            // address against it.
            this.type = type;
            this.Address = address;
        }

        /// <summary>
        /// Any enum value outside the six listed cases throws ArgumentException, so a new ProxyType
        /// needs a case here before it can be used.
        /// </summary>
        internal static bool RequiresAddress(ProxyType type)
        {
            switch(type)
            {
                case ProxyType.None:
                case ProxyType.Auto:
                case ProxyType.Client: 
                case ProxyType.WpadAuto:
                    return false;
                case ProxyType.Socks:
                case ProxyType.Https:
                    return true;
                default:
                    throw new ArgumentException("Unrecognised proxy type " + type);
            }
        }
        ///////////////////////////////////////////////////////////////////////
        // IProxySpecification Implementation

		public ProxyType Type { get { return type; } }

        /// <summary>
        /// These only build an address; it takes effect only once it is assigned through Address.
        /// </summary>
        public IServiceAddress CreateServiceAddress(string host)
        {
            return new Obrotro.WI.ConfigLibraryImpl.Routing.Server.ServiceAddress(host);
        }
                
        public IServiceAddress CreateServiceAddress(string host, int port)
        {
            return new Obrotro.WI.ConfigLibraryImpl.Routing.Server.ServiceAddress(host,port);
        }

        public IServiceAddress Address
        {
            set
            {
                // A type that needs an address must get a non-null address with a non-null host,
                // and other types must get null. A failed check throws before the field changes.
                if (RequiresAddress(type))
                {
                    if (value == null || value.Host == null)
                    {
                        throw new ArgumentException("No address specified for proxy type " + type);
                    }
                }
                else
                {
                    if (value != null)
                    {
                        throw new ArgumentException("Address specified for proxy type " + type);
                    }
                }
                this.address = value;
            }
            get
            {
                return this.address;
            }
        }

		/// <summary>
		/// Without an address the form is 'Name,-', e.g. 'Auto,-'. With one it is 'Name,address',
		/// e.g. 'Socks,proxy:1080', or 'HTTPS,proxy' when the port is 0.
		/// </summary>
		public override String ToString() 
		{
			String asText = "";
			if (!RequiresAddress(this.type))
			{
			    switch (this.type)
			    {
				    case ProxyType.Auto:
					    asText = "Auto";
					    break;
				    case ProxyType.Client:
					    asText = "Client";
					    break;
				    case ProxyType.None:
					    asText = "None";
					    break;
                    case ProxyType.WpadAuto:
                        asText = "WpadAuto";
                        break;
			    }
			    asText += ",-";
			}
			else
			{
			    switch (this.type)
			    {
				    case ProxyType.Https:
					    asText = "HTTPS";
					    break;
				    case ProxyType.Socks:
					    asText = "Socks";
					    break;
			    }
			    asText += "," + address;
			}
			return asText;
		}
    }
}
