/*
 * Web-server auth point with no settings; any two instances compare equal through AuthPoint's
 * double dispatch, and AuthPoint.IsWebServer recognizes it by interface.
 */
using Obrotro.WI.Configuration.Authentication;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
	public class AuthPointWebServer: AuthPoint, IAuthPointWebServer
	{
		// Factory.
		public AuthPointWebServer()
		{}

		// Comparison.
		public override bool EqualsAuthPoint(AuthPoint point)
        {   return point.EqualsWebServer(this);
		}
		public override bool EqualsWebServer(AuthPointWebServer point)
        {   return true;
		}
	}
}
