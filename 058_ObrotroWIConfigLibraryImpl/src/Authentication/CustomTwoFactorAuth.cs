/*
 * Custom two-factor method that needs a name before it can be enabled. Setting Name to null or
 * whitespace disables the method, which deselects it in the parent, and clears the name. Other
 * values are stored trimmed. The new Enabled hides the base property and ignores writes while the
 * name is null.
 */
using System;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
	public class CustomTwoFactorAuth : TwoFactorAuthMethod, Obrotro.WI.Configuration.Authentication.ICustomTwoFactorAuth
	{
        string name;

        public CustomTwoFactorAuth(AuthenticationConfiguration parent)
			: base(parent)
		{
		}
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if(value == null || value.Trim().Length == 0)
                {
                    base.Enabled = false;
                    name = null;
                }
                else
                {
                    name = value.Trim();
                }
            }
        }
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                if (name != null)
                    base.Enabled = value;
            }
        }
    }
}
