/*
 * Holds a subnet and mask pair used as a rule condition and keeps both in the same address family.
 * The constructor rejects null parts and mixed families. Each setter checks the new value against
 * the other field, so an IPv4 mask never sits beside an IPv6 subnet.
 */
using System;

namespace Obrotro.WI.ConfigLibraryImpl.Routing.Server
{
	using System.Net;

	using Obrotro.WI.Configuration.Routing.Server;

	///////////////////////////////////////////////////////////////////////////
	// AddressMaskCondition
	///////////////////////////////////////////////////////////////////////////
	public class AddressMaskCondition : IAddressMaskCondition
	{
		private IPAddress subnet;
		private IPAddress mask;

	
		///////////////////////////////////////////////////////////////////////
		// AddressMaskCondition Constructor

		public AddressMaskCondition(IPAddress subnet, IPAddress mask) 
		{
			if (subnet == null)
			{
				throw new ArgumentException("subnet must be non-null");
			}

			if (mask == null)
			{
				throw new ArgumentException("mask must be non-null");
			}

			if (subnet.AddressFamily != mask.AddressFamily)
			{
				throw new ArgumentException("subnet and mask must be same address family (IPv4 / IPv6)");
			}

			this.subnet = subnet;
			this.mask = mask;
		}


		///////////////////////////////////////////////////////////////////////
		// IAddressMaskCondition Implementation

		public virtual IPAddress Subnet
		{
			get { return subnet; }
			set 
			{
				// Each setter checks against the current other field, so changing family one
				// property at a time always fails; a new condition has to be built instead.
				if (value.AddressFamily != mask.AddressFamily)
				{
					throw new ArgumentException("subnet and mask must be same address family (IPv4 / IPv6)");
				}

				subnet = value;
			}
		}

		public virtual IPAddress Mask
		{
			get { return mask; }
			set 
			{
				if (value.AddressFamily != subnet.AddressFamily)
				{
					throw new ArgumentException("subnet and mask must be same address family (IPv4 / IPv6)");
				}

				mask = value;
			}
		}
	}
}
