/*
 * Base for two-factor methods that keep no state of their own. Enabled, PasswordIntegration and
 * UseFullyQualifiedUserNames all delegate to the parent AuthenticationConfiguration. There, the
 * single selection and the two options are shared by every two-factor method.
 */
using Obrotro.WI.Configuration.Authentication;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
	public abstract class TwoFactorAuthMethod : ITwoFactorAuthMethod
	{
		private AuthenticationConfiguration parent = null;

		public TwoFactorAuthMethod(AuthenticationConfiguration parent)
		{
			this.parent = parent;
		}

		public bool Enabled
		{
			get
			{
				return parent.TwoFactorEnabled(this);
			}
			set
			{
				parent.EnableTwoFactor(this, value);
			}
		}

		public bool PasswordIntegration
		{
			get
			{
				return parent.TwoFactorPasswordIntegration;
			}
			set
			{
				parent.TwoFactorPasswordIntegration = value;
			}
		}

		public bool UseFullyQualifiedUserNames
		{
			get
			{
				return parent.TwoFactorUseFullyQualifiedUserNames;
			}
			set
			{
				parent.TwoFactorUseFullyQualifiedUserNames = value;
			}
		}
	}
}
