/*
 * Keeps a list of address translation rules, each pairing an internal and an external service
 * address. It is also an IConnectionRoute, so it can be chosen as a route. The Create methods only
 * build addresses and rules; callers add rules through Rules.
 */
namespace Obrotro.WI.ConfigLibraryImpl.Routing.Server
{
	using System.Collections;

	using Obrotro.WI.Configuration.Routing;
	using Obrotro.WI.Configuration.Routing.Server;

	///////////////////////////////////////////////////////////////////////////
	// AddressTranslationMap
	///////////////////////////////////////////////////////////////////////////
	public class AddressTranslationMap : IAddressTranslationMap, IConnectionRoute
	{
		ArrayList rules = new ArrayList();

		///////////////////////////////////////////////////////////////////////
		// AddressTranslationMap Constructor

		public AddressTranslationMap()
		{
		}


		///////////////////////////////////////////////////////////////////////
		// IAddressTranslationMap Implementation
	
		public IEnumerable Rules
		{
			get 
			{ 
				return rules; 
			}

			// The copy is assigned only after the loop, so a bad item throws InvalidCastException
			// and leaves the old list in place.
			set 
			{
				ArrayList converted = new ArrayList();
				foreach (IAddressTranslationRule rule in value)
				{
					converted.Add(rule);
				}
				rules = converted;
			}
		}

		public IServiceAddress CreateServiceAddress(string host, int port)
		{
			return new ServiceAddress(host, port);
		}

		public IServiceAddress CreateServiceAddress(string host)
		{
			return new ServiceAddress(host);
		}

		public IServiceAddress CreateServiceAddress(int port)
		{
			return new ServiceAddress(port);
		}

		public IAddressTranslationRule CreateRule(IServiceAddress internalAddress, IServiceAddress externalAddress)
		{
			// Both arguments must be ServiceAddress instances or null. Any other IServiceAddress
			// implementation throws InvalidCastException here, and null is rejected by the rule's
			// constructor.
			return new AddressTranslationRule(
				(ServiceAddress)  internalAddress, 
				(ServiceAddress)  externalAddress); 
		}

	}
}
