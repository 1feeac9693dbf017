/*
 * Auth point with no settings, the kind AuthenticationConfiguration41 starts with; any two
 * AuthPointWI instances compare equal through AuthPoint's double dispatch.
 */
using Obrotro.WI.Configuration.Authentication;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
	public class AuthPointWI: AuthPoint, IAuthPointWI
	{
		// Factory.
		public AuthPointWI()
		{}

		// Comparison.
		public override bool EqualsAuthPoint(AuthPoint point)
        {   return point.EqualsWI(this);
		}
		public override bool EqualsWI(AuthPointWI point)
        {   return true;
		}
	}
}
