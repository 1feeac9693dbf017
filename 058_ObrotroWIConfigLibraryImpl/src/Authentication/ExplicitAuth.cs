/*
 * Base for the explicit logon methods. The two-factor accessors, DisableTwoFactor and
 * PasswordChangePolicy all forward to the parent AuthenticationConfiguration. Every explicit
 * method therefore shares one set of these values instead of keeping its own.
 */
using Obrotro.WI.Configuration.Authentication;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
	public abstract class ExplicitAuth: AuthMethod, IExplicitAuth
	{
		public ExplicitAuth(AuthenticationConfiguration parent)
			: base(parent)
		{
		}

		public IRADIUSAuth RADIUS
		{
			get
			{
				return Parent.RADIUS;
			}
		}
		public ISafeWordAuth SafeWord
		{
			get
			{
				return Parent.SafeWord;
			}
		}
		public ISecurIDAuth SecurID
		{
			get
			{
				return Parent.SecurID;
			}
		}
        public ICustomTwoFactorAuth CustomTwoFactor
        {
            get
            {
                return Parent.CustomTwoFactor;
            }
        }

		public void DisableTwoFactor()
		{
			Parent.DisableTwoFactor();
		}

		public AllowChangePassword PasswordChangePolicy
		{
			get
			{
				return Parent.PasswordChangePolicy;
			}
			set
			{
				Parent.PasswordChangePolicy = value;
			}
		}
	}
}
