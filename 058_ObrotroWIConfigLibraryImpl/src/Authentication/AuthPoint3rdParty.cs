/*
 * Third-party auth point with no settings; any two AuthPoint3rdParty instances compare equal
 * through AuthPoint's double dispatch.
 */
using Obrotro.WI.Configuration.Authentication;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
	public class AuthPoint3rdParty: AuthPoint, IAuthPoint3rdParty
	{
		public override bool EqualsAuthPoint(AuthPoint point)
        {   return point.Equals3rdParty(this);
		}
		public override bool Equals3rdParty(AuthPoint3rdParty point)
        {   return true;
		}
	}
}
