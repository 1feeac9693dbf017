/*
 * One translation entry mapping an internal service address to an external one. Both addresses are
 * non-null from construction on, because the constructor and each setter throw ArgumentException
 * on null.
 */
using System;

namespace Obrotro.WI.ConfigLibraryImpl.Routing.Server
{
	using Obrotro.WI.Configuration.Routing.Server;

	///////////////////////////////////////////////////////////////////////////
	// AddressTranslationRule
	///////////////////////////////////////////////////////////////////////////
	public class AddressTranslationRule : IAddressTranslationRule
	{
		private IServiceAddress internalAddress;
		private IServiceAddress externalAddress;

		/// <summary>
		/// The constructor accepts only concrete ServiceAddress values, while the setters accept
		/// any IServiceAddress implementation.
		/// </summary>
		public AddressTranslationRule(ServiceAddress internalAddress, ServiceAddress externalAddress)
		{
			if (internalAddress == null)
			{
				throw new ArgumentException("internal address must be non-null");
			}

			if (externalAddress == null)
			{
				throw new ArgumentException("external address must be non-null");
			}

			this.internalAddress = internalAddress;
			this.externalAddress = externalAddress;
		}

		public virtual IServiceAddress InternalAddress 
		{
			get {return internalAddress;}
			set 
			{
				if (value == null) 
				{
					throw new ArgumentException("internal address must be non-null");
				}
				internalAddress = value;
			}
		}

		public virtual IServiceAddress ExternalAddress 
		{
			get {return externalAddress;}
			set 
			{
				if (value == null) 
				{
					throw new ArgumentException("external address must be non-null");
				}
				externalAddress = value;
			}
		}

	}
}
