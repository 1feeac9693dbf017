/*
 * Abstract base used by both shown single sign-on methods. It adds nothing to AuthMethod and only
 * passes the parent configuration through.
 */
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Shared.XML;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
	/// <summary>
	/// Summary description for IntegratedAuth.
	/// </summary>
	public abstract class IntegratedAuth: AuthMethod, Obrotro.WI.Configuration.Authentication.IIntegratedAuth
	{
        public IntegratedAuth(AuthenticationConfiguration parent): base(parent)
        {
        }
    }
}
