/*
 * A routing rule pairing an optional subnet/mask condition with the connection route to use.
 * Neither property is validated, and the constructor accepts a null route.
 */
namespace Obrotro.WI.ConfigLibraryImpl.Routing.Server
{
	using System.Net;

	using Obrotro.WI.Configuration.Routing;
	using Obrotro.WI.Configuration.Routing.Server;

	///////////////////////////////////////////////////////////////////////////
	// ConnectionRoutingRule 
	///////////////////////////////////////////////////////////////////////////
	public class ConnectionRoutingRule : IConnectionRoutingRule
	{
		private IAddressMaskCondition condition = null;
		private IConnectionRoute result;


		public ConnectionRoutingRule(IConnectionRoute resultRoute)
		{
			this.result = resultRoute;
		}

 		/// <summary>
 		/// IPAddress.Parse throws FormatException on text that is not an address. Mixed address
 		/// families are rejected by AddressMaskCondition.
 		/// </summary>
 		public IAddressMaskCondition CreateMaskCondition(string subnet, string mask)
		{
			return new AddressMaskCondition(
				IPAddress.Parse(subnet), IPAddress.Parse(mask));
		}

		public IAddressMaskCondition CreateMaskCondition(IPAddress subnet, IPAddress mask)
		{
			return new AddressMaskCondition(subnet, mask);
		}

		public virtual IAddressMaskCondition Condition 
		{ 
			get { return condition; }
			set { condition = value; }
		}

		public virtual IConnectionRoute Result 
		{
			get {return result;}
			set {result = value;}
		}
	}
}
