/*
 * Server-side routing policy: a default route plus an ordered list of rules, each naming a route.
 * The policy owns one SGConnectionData and one AddressTranslationMap. Every gateway route it
 * creates shares that data, so gateway settings changed through one route are seen by all of them.
 * CreateMapRoute returns the same map on every call. Default accepts only routes tied to this
 * policy in one of these ways.
 */
using System;

namespace Obrotro.WI.ConfigLibraryImpl.Routing.Server
{
	using System.Collections;

	using Obrotro.WI.Configuration;
	using Obrotro.WI.Configuration.Routing;
	using Obrotro.WI.Configuration.Routing.Server;

	///////////////////////////////////////////////////////////////////////////
	// ConnectionRoutingPolicy 
	///////////////////////////////////////////////////////////////////////////
	public class ConnectionRoutingPolicy : IConnectionRoutingPolicy
	{
		SGConnectionData sgData;
		AddressTranslationMap mapConnectionRoute;
		IConnectionRoute defaultRoute;
		ArrayList rules;


		public ConnectionRoutingPolicy()
		{
			sgData = new SGConnectionData();
			mapConnectionRoute = new AddressTranslationMap();
			// The initial default is a simple route that does not use the alternate address.
			defaultRoute = new SimpleConnectionRoute(false);
			rules = new ArrayList();

		}

		internal SGConnectionData SGData { get { return sgData; } }
        

        public ISimpleConnectionRoute CreateSimpleRoute(bool useAlternateAddress) 
		{
			return new SimpleConnectionRoute(useAlternateAddress);
		}

        public ISGConnectionRoute CreateSGRoute() 
		{
			return new SGConnectionRoute(sgData);
		}

        public IAddressTranslationMap CreateMapRoute() 
		{
			return mapConnectionRoute;
		}

		/// <summary>
		/// A simple route qualifies whatever its source. A map route must be this policy's own map,
		/// and a gateway route must share this policy's SGConnectionData. Null is never a policy
		/// route.
		/// </summary>
		private bool IsPolicyRoute(IConnectionRoute route) 
		{
			if (route == null)
			{
				return false;
			}

			return ( route is SimpleConnectionRoute
				|| route.Equals(mapConnectionRoute)
				 // policy contains a SGConnectionRoute that uses our central SGData element
				|| (route is SGConnectionRoute && (route as SGConnectionRoute).SGData == sgData));
		}

		public virtual IConnectionRoute Default
		{ 
			get
			{
				return defaultRoute;
			}
			set 
			{
				if (IsPolicyRoute(value))
				{
					defaultRoute = value;
					return;
				}
				throw new ArgumentException("Must set default route "
					+ "to value of SimpleRoute, SGRoute, or MapRoute");
			}
		}

		public IConnectionRoutingRule CreateConnectionRoutingRule() 
		{
			return new ConnectionRoutingRule(new SimpleConnectionRoute(false));
		}

		/// <summary>
		/// The route is not checked here, unlike in the Default setter.
		/// </summary>
		public IConnectionRoutingRule CreateConnectionRoutingRule(IConnectionRoute initialRoute) 
		{
			return new ConnectionRoutingRule(initialRoute);
		}

		public IEnumerable Rules
		{
			get 
			{ 
				return rules; 
			}

			set 
			{
				ArrayList converted = new ArrayList();
				foreach (IConnectionRoutingRule rule in value)
				{
					converted.Add(rule);
				}
				rules = converted;
			}
		}
	}
}
