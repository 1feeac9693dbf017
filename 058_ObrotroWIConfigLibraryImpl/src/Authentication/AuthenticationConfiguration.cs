/*
 * Root of the authentication settings. It owns one instance of each logon method and each
 * two-factor method, and passes itself as their parent so they read and write shared state here.
 * At most one two-factor method is selected at a time, held in twoFactorAuth. Each two-factor
 * method's Enabled asks this object through TwoFactorEnabled and EnableTwoFactor. Classes 41, 45
 * and 50 each extend the previous one, adding in turn an auth point, a replacement explicit UDP
 * method and auto-login flags.
 */
using System;
using Obrotro.WI.Configuration.Authentication;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
	public class AuthenticationConfiguration: IAuthenticationConfiguration
	{
		#region Constants
		internal const int defaultTicketTimeToLive = 200;
		internal const AllowChangePassword defaultPasswordChangePolicy = AllowChangePassword.AlwaysChange;
		internal const bool defaultTwoFactorPasswordIntegration = false;
		internal const bool defaultTwoFactorUseFullyQualifiedUserNames = false;
		#endregion
		#region private members
		private TwoFactorAuthMethod twoFactorAuth = null;
		private AnonymousAuth anonymous = null;
		private SmartCardAuth smartCard = null;
		private SingleSignOnAuth singleSignOn = null;
		private SmartCardSingleSignOnAuth smartCardSingleSignOn = null;
		private ExplicitNDSAuth explicitNDS = null;
		private ExplicitUDPAuth explicitUDP = null;
		private int ticketTimeToLive = defaultTicketTimeToLive;
		private AllowChangePassword passwordChangePolicy = defaultPasswordChangePolicy;
		private RADIUSAuth radius = null;
		private SafeWordAuth safeWord = null;
		private SecurIDAuth securID = null;
        private CustomTwoFactorAuth customTwoFactor = null; 
        private bool twoFactorPasswordIntegration = defaultTwoFactorPasswordIntegration;
		private bool twoFactorUseFullyQualifiedUserNames = defaultTwoFactorUseFullyQualifiedUserNames;
		#endregion

		#region constructor
		public AuthenticationConfiguration()
		{
			anonymous = new AnonymousAuth(this);
			smartCard = new SmartCardAuth(this);
			singleSignOn = new SingleSignOnAuth(this);
			smartCardSingleSignOn = new SmartCardSingleSignOnAuth(this);
			explicitNDS = new ExplicitNDSAuth(this);
			explicitUDP = new ExplicitUDPAuth(this);
			// The only logon method switched on here. AuthMethod's guard lets the write through
			// even for an AuthenticationConfiguration45, because the 41 constructor has not yet
			// set an auth point.
			explicitUDP.Enabled = true;
			ticketTimeToLive = defaultTicketTimeToLive;
			passwordChangePolicy = defaultPasswordChangePolicy;
			twoFactorAuth = null;
			// The four two-factor methods are created unselected; one becomes active only through
			// EnableTwoFactor.
			radius = new RADIUSAuth(this);
			safeWord = new SafeWordAuth(this);
			securID = new SecurIDAuth(this);
            customTwoFactor = new CustomTwoFactorAuth(this);
		}
		#endregion

		#region Implementation of IAuthenticationConfiguration
		public IRADIUSAuth RADIUS
		{
			get
			{
				return radius;
			}
		}
		public ISafeWordAuth SafeWord
		{
			get
			{
				return safeWord;
			}
		}
		public ISecurIDAuth SecurID
		{
			get
			{
				return securID;
			}
		}

        public ICustomTwoFactorAuth CustomTwoFactor
        {
            get
            {
                return customTwoFactor;
            }
        }
		/// <summary>
		/// Clears the selection and resets both shared two-factor options, so a later selection
		/// starts with integration and fully qualified names off.
		/// </summary>
		public void DisableTwoFactor()
		{
			twoFactorAuth = null;
			TwoFactorPasswordIntegration = false;
			TwoFactorUseFullyQualifiedUserNames = false;
		}
		public TwoFactorAuthMethod TwoFactor
		{
			get
			{
				return twoFactorAuth;
			}
		}
		public bool TwoFactorEnabled(TwoFactorAuthMethod a)
		{
			// A null argument asks whether no method is selected; otherwise the argument is
			// compared by Equals with the current selection.
			return (a != null)?a.Equals(this.twoFactorAuth):(this.twoFactorAuth == null);
		}
		/// <summary>
		/// Enabling selects a only when it equals one of the four methods this object owns, and
		/// replaces any earlier selection. Disabling clears the selection only when a is the
		/// selected one. Example: with securID selected, EnableTwoFactor(radius, false) changes
		/// nothing, and EnableTwoFactor(radius, true) switches to radius. A null argument is
		/// ignored.
		/// </summary>
		public void EnableTwoFactor(TwoFactorAuthMethod a, bool enable)
		{
			if(a != null)
			{
                if (enable && (a.Equals(radius) || a.Equals(safeWord) || a.Equals(securID) || a.Equals(customTwoFactor)))
				{
					twoFactorAuth = a;
				}
				else if(a.Equals(twoFactorAuth))
				{
					twoFactorAuth = null;
				}
			}
		}
		public bool TwoFactorPasswordIntegration
		{
			get
			{
				return twoFactorPasswordIntegration;
			}
			set
			{
				twoFactorPasswordIntegration = value;
			}
		}
		public bool TwoFactorUseFullyQualifiedUserNames
		{
			get
			{
				return twoFactorUseFullyQualifiedUserNames;
			}
			set
			{
				twoFactorUseFullyQualifiedUserNames = value;
			}
		}
		public IAnonymousAuth Anonymous
		{
			get
			{
				return anonymous;
			}
		}

		public ISmartCardAuth SmartCard
		{
			get
			{
				return smartCard;
			}
		}

		public ISingleSignOnAuth SingleSignOn
		{
			get
			{
				return singleSignOn;
			}
		}

		public ISmartCardSingleSignOnAuth SmartCardSingleSignOn
		{
			get
			{
				return smartCardSingleSignOn;
			}
		}

		public IExplicitNDSAuth ExplicitNDS
		{
			get
			{
				return explicitNDS;
			}
		}

		public virtual IExplicitUDPAuth ExplicitUDP
		{
			get
			{
				return explicitUDP;
			}
		}

		public int TicketTimeToLive
		{
			get
			{
				return ticketTimeToLive;
			}
			set
			{
				// Negative values clamp to zero, so -5 stores 0; there is no upper bound.
				ticketTimeToLive = (value < 0) ? 0 : value; 
			}
		}

		public AllowChangePassword PasswordChangePolicy
		{
			get
			{
				return passwordChangePolicy;
			}
			set
			{
				passwordChangePolicy = value;
			}
		}
		#endregion
	}

	/// <summary>
	/// Adds an auth point that starts as AuthPointWI.
	/// </summary>
	public class AuthenticationConfiguration41 : AuthenticationConfiguration, IAuthenticationConfiguration41
	{
		#region private members
		private AuthPoint authPoint = null;
		#endregion

		#region constructor
		public AuthenticationConfiguration41()
		{
			authPoint = new AuthPointWI();
		}
		#endregion

		#region Implementation of IAuthenticationConfiguration41
		public IAuthPoint AuthPoint
		{
			get
			{
				return authPoint;
			}
			set
			{
				// The cast needs the concrete AuthPoint type: an IAuthPoint from another
				// implementation throws InvalidCastException, while null is stored.
				authPoint = (AuthPoint)value;
			}
		}
		#endregion
	}

	/// <summary>
	/// AuthMethod checks for this type, so from here on every logon method's Enabled setter takes
	/// effect only while AuthPoint is null or a WI auth point. The base explicitUDP object still
	/// exists, but ExplicitUDP now returns explicitUDP45.
	/// </summary>
	public class AuthenticationConfiguration45 : AuthenticationConfiguration41, IAuthenticationConfiguration45
	{
		#region private members
		private ExplicitUDPAuth45 explicitUDP45 = null;
		#endregion

		#region constructor
		public AuthenticationConfiguration45()
		{
			explicitUDP45 = new ExplicitUDPAuth45(this);
		}
		#endregion

		#region Implementation of IAuthenticationConfiguration
		public override IExplicitUDPAuth ExplicitUDP
		{
			get
			{
				return explicitUDP45;
			}
		}
		#endregion
	}

	/// <summary>
	/// Adds two auto-login flags, both starting true.
	/// </summary>
	public class AuthenticationConfiguration50 : AuthenticationConfiguration45, IAuthenticationConfiguration50
	{
		#region private members
		bool autoLoginDefault;
		bool allowCustomizeAutoLogin;
		#endregion

		#region constructor
		public AuthenticationConfiguration50()
		{
			autoLoginDefault = true;
			allowCustomizeAutoLogin = true;
		}
		#endregion

		#region Implementation of IAuthenticationConfiguration50
		public bool AutoLogin
		{
			get
			{
				return autoLoginDefault;
			}
			set
			{
				autoLoginDefault = value;
			}
		}

		public bool AllowCustomizeAutoLogin
		{
			get
			{
				return allowCustomizeAutoLogin;
			}
			set
			{
				allowCustomizeAutoLogin = value;
			}
		}
		#endregion
	}
}
