/*
 * A two-factor method with no settings of its own. It only hands the parent authentication
 * configuration to TwoFactorAuthMethod.
 */
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
    /// <summary>
    /// Summary description for SafeWordAuth.
    /// </summary>
    public class SafeWordAuth: TwoFactorAuthMethod, ISafeWordAuth
    {
        public SafeWordAuth(AuthenticationConfiguration parent): base(parent)
        {
        }
    }
}
