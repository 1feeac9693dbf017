/*
 * Web interface site configurations, one class per version, each deriving from the previous one.
 * Every level has a private InitBlock that builds that level's sub-configurations.
 * ClearConfiguration calls the base version first and then its own InitBlock, so later levels
 * overwrite authConfig, brandingConfig and others with their own types. ParseConfiguration resets
 * before handing Settings to the parser, and GetConfiguration serializes through the generator.
 */
using System;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.AccountSelfService;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration.UI;
using Obrotro.WI.ConfigLibraryImpl.AccountSelfService;
using Obrotro.WI.ConfigLibraryImpl.Authentication;
using Obrotro.WI.ConfigLibraryImpl.Client;
using Obrotro.WI.ConfigLibraryImpl.Parsing;
using Obrotro.WI.ConfigLibraryImpl.UI;

namespace Obrotro.WI.ConfigLibraryImpl
{
	public class WIConfiguration : Configuration, IWIConfiguration
	{
		#region Constants
		internal const bool defaultAllowCustomizeSettings = true;
		internal const bool defaultKioskMode = false;
		#endregion

		#region private members
		private bool allowCustomizeSettings = defaultAllowCustomizeSettings;
		private bool kioskMode = defaultKioskMode;
		// protected so that it can be overridden
		protected BrandingConfiguration brandingConfig;
		protected WIUIConfiguration uiConfig;
		protected AuthenticationConfiguration authConfig;
		private IWorkspaceControlConfiguration wscConfig;

		#endregion

		#region Constructor
		/// <summary>
		/// Derived constructors run after this one and each calls its own InitBlock. A
		/// WIConfiguration50 therefore ends with the objects built last, after earlier levels'
		/// objects were created and discarded.
		/// </summary>
		protected internal WIConfiguration(IVersion version, SiteTechnology technology)
			: base(version, technology)
		{
			InitBlock();
		}
		#endregion

		#region Base Class Implementation

		internal override void ClearConfiguration()
		{
			InitBlock();
		}

		internal override void ParseConfiguration()
		{
			// Resetting first means settings absent from Settings end at their defaults rather
			// than keeping earlier values. ClearConfiguration is virtual, so the whole derived
			// reset chain runs.
			ClearConfiguration();
			WIConfigurationParser.BuildWIConfiguration(this, this.Settings);
		}

		protected override string GetConfiguration()
		{
			return WIConfigurationGenerator.GetWIConfiguration(this);
		}
		#endregion
		#region Implementation of IWIConfiguration interface
		public override SiteType Type
		{
			get
			{
				return SiteType.WebInterface;
			}
		}

		public virtual IBrandingConfiguration BrandingConfiguration
		{
			get
			{
				return brandingConfig;
			}
			set
			{
				// Null is rejected; a non-null value that is not a BrandingConfiguration throws
				// InvalidCastException from the cast.
				if (value == null)
				{
					throw new ArgumentException();
				}
				brandingConfig = (BrandingConfiguration)value;
			}
		}

		public virtual IWIUIConfiguration UIConfiguration
		{
			get
			{
				return uiConfig;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentException();
				}
				uiConfig = (WIUIConfiguration)value;
			}
		}

		public virtual IAuthenticationConfiguration AuthenticationConfiguration
		{
			get
			{
				return authConfig;
			}
		}

		public virtual IWorkspaceControlConfiguration WorkspaceControlConfiguration
		{
			get
			{
				return wscConfig;
			}
		}

		public virtual bool AllowCustomizeSettings
		{
			get
			{
				return allowCustomizeSettings;
			}
			set
			{
				allowCustomizeSettings = value;
			}
		}
		public virtual bool KioskMode
		{
			get
			{
				return kioskMode;
			}
			set
			{
				kioskMode = value;
			}

		}
		#endregion

		/// <summary>
		/// Private and not virtual, so each call reaches only this class's version. It also
		/// replaces the inherited applicationDeploymentConfig.
		/// </summary>
		private void InitBlock()
		{
			applicationDeploymentConfig = new ApplicationDeploymentConfiguration(this);
			brandingConfig = new BrandingConfiguration();
			uiConfig = new WIUIConfiguration();
			authConfig = new AuthenticationConfiguration();
			wscConfig = new WorkspaceControlConfiguration();
		}

	}

	/// <summary>
	/// Replaces authConfig with an AuthenticationConfiguration41, so the site gains an auth point.
	/// </summary>
	public class WIConfiguration41 : WIConfiguration
	{
		#region Constructor
		internal WIConfiguration41(IVersion version, SiteTechnology technology)
			: base(version, technology)
		{
			InitBlock();
		}
		#endregion

		#region Base Class Implementation

		internal override void ClearConfiguration()
		{
			base.ClearConfiguration();
			InitBlock();
		}

		#endregion

		private void InitBlock()
		{
			authConfig = new AuthenticationConfiguration41();
		}
	}

	public class WIConfiguration45 : WIConfiguration41, IWIConfiguration45
	{
		#region Constants

		internal const bool defaultPassthroughURLs = false;

		internal const int webSessionTimeoutUnit = 60;
		/// <summary>
		/// WebSessionTimeout starts at 1200, and its setter accepts only values of at least
		/// minWebSessionTimeout.
		/// </summary>
		internal const int defaultWebSessionTimeout = 1200;
		internal const int minWebSessionTimeout = 60;

		#endregion

		#region Private members
		private int webSessionTimeout = defaultWebSessionTimeout;
		private AccountSelfServiceConfiguration accountSelfServiceConfig;
		private bool passthroughURLs = defaultPassthroughURLs;
		#endregion

		#region Constructor
		internal WIConfiguration45(IVersion version, SiteTechnology technology)
			: base(version, technology)
		{
			InitBlock();
		}
		#endregion		
		#region initialize

		/// <summary>
		/// Runs after WIConfiguration41's InitBlock, so that level's AuthenticationConfiguration41
		/// is discarded for the 45 type; account self-service first appears here.
		/// </summary>
		private void InitBlock()
		{
			authConfig = new AuthenticationConfiguration45();
			accountSelfServiceConfig = new AccountSelfServiceConfiguration();
			brandingConfig = new BrandingConfiguration45();
		}
		#endregion

		#region Base Class Implementation

		internal override void ClearConfiguration()
		{
			base.ClearConfiguration();
			InitBlock();
		}

		#endregion

		#region Implementation of IWIConfiguration45 interface

		public IAccountSelfServiceConfiguration AccountSelfServiceConfiguration
		{
			get
			{
				return accountSelfServiceConfig;
			}
		}

		public bool EnablePassthroughURLs
		{
			get
			{
				return passthroughURLs;
			}
			set
			{
				passthroughURLs = value;
			}
		}

		public int WebSessionTimeout
		{
			get
			{
				return webSessionTimeout;
			}
			set
			{
				// Example: 60 is stored, while 59 throws ArgumentException and keeps the old
				// value.
				if (value >= minWebSessionTimeout)
				{
					webSessionTimeout = value;
				}
				else
				{
					throw new ArgumentException("WIConfiguration45 WebSessionTimeout Invalid value");
				}
			}
		}

		public int MinimumWebSessionTimeout
		{
			get
			{
				return minWebSessionTimeout;
			}
		}

		public override IBrandingConfiguration BrandingConfiguration
		{
			get
			{
				return brandingConfig;
			}
			set
			{
				// Unlike the base setter, the as cast stores null, without throwing, for null or
				// any value that is not a BrandingConfiguration45.
				brandingConfig = value as BrandingConfiguration45;
			}
		}

		#endregion

	}

	/// <summary>
	/// Only adds an ApplicationDeploymentConfiguration46, built after WIConfiguration's base one,
	/// both at construction and on ClearConfiguration.
	/// </summary>
	public class WIConfiguration46 : WIConfiguration45, IWIConfiguration46
	{
		#region Constructor
		internal WIConfiguration46(IVersion version, SiteTechnology technology)
			: base(version, technology)
		{
			InitBlock();
		}
		#endregion

		#region initialize

		private void InitBlock()
		{
			applicationDeploymentConfig = new ApplicationDeploymentConfiguration46(this);
		}
		#endregion

		#region Base Class Implementation

		internal override void ClearConfiguration()
		{
			base.ClearConfiguration();
			InitBlock();
		}

		#endregion
	}

	public class WIConfiguration50 : WIConfiguration46, IWIConfiguration50
	{
		#region private members
		/// <summary>
		/// The UI configuration for this level lives here. The inherited uiConfig is still created
		/// by WIConfiguration, but UIConfiguration no longer returns it.
		/// </summary>
		private IWIUIConfiguration50 wiUIConfiguration;
		private IClearTypeRemotingConfiguration ctrConfig;
		#endregion

		#region Constructor
		internal WIConfiguration50(IVersion version, SiteTechnology technology)
			: base(version, technology)
		{
			InitBlock();
		}
		#endregion

		#region initialize

		/// <summary>
		/// Last in the chain: it replaces the authentication and branding objects with 50 types and
		/// creates the UI and ClearType remoting configurations.
		/// </summary>
		private void InitBlock()
		{
			authConfig = new AuthenticationConfiguration50();
			brandingConfig = new BrandingConfiguration50();
			wiUIConfiguration = new WIUIConfiguration50();
			ctrConfig = new ClearTypeRemotingConfiguration();
		}
		#endregion

		#region Base Class Implementation

		internal override void ClearConfiguration()
		{
			base.ClearConfiguration();
			InitBlock();
		}
		public override IBrandingConfiguration BrandingConfiguration
		{
			get
			{
				return brandingConfig;
			}
			set
			{
				// The as cast stores null for null or any value that is not a
				// BrandingConfiguration50.
				brandingConfig = value as BrandingConfiguration50;
			}
		}
		#endregion

		#region Implementation of IWIConfiguration50 interface

		public override IWIUIConfiguration UIConfiguration
		{
			get
			{
				return wiUIConfiguration;
			}
			set
			{
				// Null, and values not implementing IWIUIConfiguration50, are stored as null.
				wiUIConfiguration = value as IWIUIConfiguration50;
			}
		}

		public IClearTypeRemotingConfiguration ClearTypeRemotingConfiguration
		{
			get
			{
				return ctrConfig;
			}
			set
			{
				// Stored as given, null included.
				ctrConfig = value;
			}
		}
		#endregion
	}
}
