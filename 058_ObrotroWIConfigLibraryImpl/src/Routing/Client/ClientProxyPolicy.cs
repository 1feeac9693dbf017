/*
 * Holds the client-side proxy policy: an ordered list of rules plus a default proxy specification
 * written after them, which starts as Auto. The Create methods only build new objects and never
 * add them to the policy. Callers attach rules through Rules and set Default themselves. ToString
 * writes the rules in list order, then a '*' entry for the default.
 */
using System;

namespace Obrotro.WI.ConfigLibraryImpl.Routing.Client
{
	using System.Collections;

	using Obrotro.WI.Configuration.Routing;
	using Obrotro.WI.Configuration.Routing.Client;
	using Obrotro.WI.Configuration.Routing.Server;

	///////////////////////////////////////////////////////////////////////////
	// ClientProxyPolicy
	///////////////////////////////////////////////////////////////////////////
	public class ClientProxyPolicy : IClientProxyPolicy
	{
        IProxySpecification defaultProxySpec = new ProxySpecification(ProxyType.Auto);
		ArrayList rules = new ArrayList();

		///////////////////////////////////////////////////////////////////////
		// ClientProxyPolicy Constructor

		public ClientProxyPolicy()
		{
		}


		///////////////////////////////////////////////////////////////////////
		// IClientProxyPolicy implementation

		public IProxySpecification CreateProxySpecification(ProxyType type)
		{
			return new ProxySpecification(type);
		}

		/// <summary>
		/// For types that need no address, the host is ignored and the result has a null address.
		/// RequiresAddress throws ArgumentException for an unrecognised type.
		/// </summary>
		public IProxySpecification CreateProxySpecification(ProxyType type, string host)
		{
			if (ProxySpecification.RequiresAddress(type))
			{
				return new ProxySpecification(type, new Obrotro.WI.ConfigLibraryImpl.Routing.Server.ServiceAddress(host));
			}
			return new ProxySpecification(type);
		}

		public IProxySpecification CreateProxySpecification(ProxyType type, string host, int port)
		{
			if (ProxySpecification.RequiresAddress(type))
			{
				return new ProxySpecification(type, new Obrotro.WI.ConfigLibraryImpl.Routing.Server.ServiceAddress(host, port));
			}
			return new ProxySpecification(type);
		}

		public IProxySpecification Default
		{ 
			get
			{
				return defaultProxySpec;
			}
			set 
			{
				// Null is rejected so that Default and ToString always have a specification to
				// use.
				if (value == null) 
				{
					throw new ArgumentException("default must be non-null");
				}
				defaultProxySpec = value;
			}
		}

		public IClientProxyRule CreateRule()
		{
			return new ClientProxyRule();
		}

		public System.Collections.IEnumerable Rules
		{
			get {	return rules; }
			set 
			{	
				// Copies into a fresh list and assigns it only after the loop. An item that is not
				// an IClientProxyRule throws InvalidCastException and leaves the old rules in
				// place.
				ArrayList converted = new ArrayList();
				foreach (IClientProxyRule rule in value)
				{
					converted.Add(rule);
				}
				rules = converted;
			}
		}

		public override String ToString() 
		{
			String asText = "";
			foreach (ClientProxyRule rule in rules)
			{
			    asText += rule.ToString() + ",";
			}
			asText += "*," + this.Default;
			return asText;
		}
	}
}
