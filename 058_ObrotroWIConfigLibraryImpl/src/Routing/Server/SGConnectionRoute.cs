/*
 * Gateway connection route that forwards its gateway settings to a shared SGConnectionData. Each
 * route keeps its own simple route and its own choice of internal route. Instances can only be
 * created by code in this assembly.
 */
using System;

namespace Obrotro.WI.ConfigLibraryImpl.Routing.Server
{
	using Obrotro.WI.Configuration.Routing;
	using Obrotro.WI.Configuration.Routing.Server;
	using Obrotro.WI.ConfigLibraryImpl.Routing;

	///////////////////////////////////////////////////////////////////////////
	// SGConnectionRoute 
	///////////////////////////////////////////////////////////////////////////
	public class SGConnectionRoute : ISGConnectionRoute
	{
		internal const int defaultGatewayPort = 443;
		internal const bool  defaultGatewayReliablility = false;

		SGConnectionData sgData;
		SimpleConnectionRoute simpleRoute;
		IConnectionRoute internalRoute;

		internal SGConnectionRoute(SGConnectionData data)
		{
			this.sgData       = data;
			// The per-route simple route uses the alternate address and is the initial internal
			// route.
			this.simpleRoute  = new SimpleConnectionRoute(true);
			this.internalRoute= simpleRoute;
		}

		internal SGConnectionData SGData { get { return sgData; } } 

		public ISimpleConnectionRoute SimpleRoute { get { return simpleRoute; } }

		public IAddressTranslationMap MapRoute { get { return sgData.SGMapRoute; } }

		public string GatewayAddress 
		{ 
			get { return sgData.GatewayAddress; }
			set { sgData.GatewayAddress = value; }
		}

		public int GatewayPort
		{
			get { return sgData.GatewayPort; }
			set { sgData.GatewayPort = value; }
		}

		public bool EnableGatewaySessionReliablility
		{
			get { return sgData.EnableGatewaySessionReliablility; }
			set { sgData.EnableGatewaySessionReliablility = value; }
		}

		public ISTAGroup TicketAuthorities
		{
			get { return sgData.TicketAuthorities; }
		}

		public IConnectionRoute InternalRoute
		{
			get { return internalRoute; }

			set 
			{
				// Only this route's own simple route or the shared map is accepted, matched by
				// Equals. Null or any other route throws ArgumentException.
				if (simpleRoute.Equals(value) || MapRoute.Equals(value))
				{
					this.internalRoute = value;
					return;
				}
				throw new ArgumentException("Internal Route must be one "
					+ "of the two supplied connection routes.");
			}
		}
    }
}
