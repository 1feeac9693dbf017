/*
 * A two-factor method with no settings of its own. It simply forwards the parent authentication
 * configuration to TwoFactorAuthMethod.
 */
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Shared.XML;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
	/// <summary>
	/// Summary description for SecurIDAuth.
	/// </summary>
	public class SecurIDAuth: TwoFactorAuthMethod, ISecurIDAuth
    {
        public SecurIDAuth(AuthenticationConfiguration parent) : base(parent)
        {
        }
    }
}
