/*
 * Route holding one mutable flag that says whether to use the alternate address.
 * ConnectionRoutingPolicy creates these with false for its default and for new rules, and each
 * SGConnectionRoute creates one with true.
 */
namespace Obrotro.WI.ConfigLibraryImpl.Routing.Server
{
	using Obrotro.WI.Configuration.Routing;
	using Obrotro.WI.Configuration.Routing.Server;

	///////////////////////////////////////////////////////////////////////////
	// SimpleConnectionRoute
	///////////////////////////////////////////////////////////////////////////
	public class SimpleConnectionRoute : ISimpleConnectionRoute
	{
		bool useAlternateAddress;

		public SimpleConnectionRoute(bool useAlternateAddress)
		{
			this.useAlternateAddress = useAlternateAddress;
		}


		///////////////////////////////////////////////////////////////////////
		// ISimpleConnectionRoute Implementation

		public virtual bool UseAlternateAddress
		{
			get { return useAlternateAddress; }
			set { useAlternateAddress = value; }
		}
	}
}
