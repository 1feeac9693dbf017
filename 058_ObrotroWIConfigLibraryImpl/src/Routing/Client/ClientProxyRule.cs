/*
 * One client proxy rule, pairing an optional subnet/mask condition with the proxy specification to
 * use. The result starts as Auto and can never be set to null, while the condition may stay null.
 * The Create methods only build objects; the caller assigns them to Condition or Result.
 */
using System;

namespace Obrotro.WI.ConfigLibraryImpl.Routing.Client
{
	using System.Net;

	using Obrotro.WI.Configuration.Routing.Client;
	using Obrotro.WI.Configuration.Routing.Server;

	///////////////////////////////////////////////////////////////////////////
	// ClientProxyRule
	///////////////////////////////////////////////////////////////////////////
	public class ClientProxyRule : IClientProxyRule
	{
        /// <summary>
        /// Null means the rule has no condition; ToString then writes an empty subnet field.
        /// </summary>
        IAddressMaskCondition condition = null;
		IProxySpecification result = new ProxySpecification(ProxyType.Auto);

	
        public ClientProxyRule()
		{
		}

		///////////////////////////////////////////////////////////////////////
		// ClientProxyRule Constructor

		public ClientProxyRule(IAddressMaskCondition condition, IProxySpecification result)
        {
            if (result == null)
            {
                throw new ArgumentException("The result must be non-null");
            }
            this.condition = condition;
            this.result = result;
        }

        ///////////////////////////////////////////////////////////////////////
        // IClientProxyRule Implementation

		public IAddressMaskCondition CreateMaskCondition(string subnet, string mask)
		{
			// IPAddress.Parse throws FormatException for text that is not an address.
			// AddressMaskCondition rejects a subnet and mask from different address families.
			return new Obrotro.WI.ConfigLibraryImpl.Routing.Server.AddressMaskCondition(
				IPAddress.Parse(subnet), IPAddress.Parse(mask));
		}

		public IAddressMaskCondition CreateMaskCondition(IPAddress subnet, IPAddress mask)
		{
			return new Obrotro.WI.ConfigLibraryImpl.Routing.Server.AddressMaskCondition(subnet, mask);
		}

		public IAddressMaskCondition Condition 
		{ 
			get { return condition; }
			set { condition = value; }
		}
	
		public IProxySpecification CreateProxySpecification(ProxyType type)
		{
			if (ProxySpecification.RequiresAddress(type))
			{
				return new ProxySpecification(type, 
					new Obrotro.WI.ConfigLibraryImpl.Routing.Server.ServiceAddress(""));
			}
			// Types that need no address get a specification with a null address, which is what
			// the ProxySpecification Address setter demands for them.
			return new ProxySpecification(type);
		}

		public IProxySpecification Result
		{
			get {return result;}
			set 
			{
				if (value == null) 
				{
					throw new ArgumentException("ClientProxyRule result must be non-null");
				}
				result = value;
			}
		}

		public override String ToString() 
		{
			if (this.Condition == null)
			{
				return "," + result;
			}
			return this.Condition.Subnet.ToString() + "/" + this.Condition.Mask.ToString()
				+ "," + result;
		}
	}
}
