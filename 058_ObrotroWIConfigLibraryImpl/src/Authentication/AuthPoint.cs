/*
 * Base for auth point kinds, compared by double dispatch. Equals hands the comparison to the other
 * object's EqualsAuthPoint, which calls back the matching EqualsXxx on this object. These defaults
 * return false, so a pair compares equal only where a kind overrides the matching method.
 * GetHashCode is constant, so equal points always share a hash. The static helpers classify an
 * IAuthPoint by interface, and IsFederated accepts both ADFS and third-party.
 */
using Obrotro.WI.Configuration.Authentication;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
	public abstract class AuthPoint: IAuthPoint
	{
		// Equality.
		public override bool Equals(object obj)
		{   AuthPoint other = obj as AuthPoint;
			return (other != null)? other.EqualsAuthPoint(this) : false;
		}
		public override int GetHashCode()
        {   return 0;
		}

		// Utilities.
		protected AuthPoint()
		{}
		public static bool IsADFS(IAuthPoint iAuthPoint)
        {   return iAuthPoint is IAuthPointADFS;
		}
		public static bool IsWebServer(IAuthPoint iAuthPoint)
        {   return iAuthPoint is IAuthPointWebServer;
		}
		public static bool IsFederated(IAuthPoint iAuthPoint)
		{	return (IsADFS(iAuthPoint) || iAuthPoint is IAuthPoint3rdParty);
		}

		// Comparison.
		public abstract bool EqualsAuthPoint(AuthPoint point);
		public virtual bool Equals3rdParty(AuthPoint3rdParty point)
		{   return false;
		}
		public virtual bool EqualsAdfs(AuthPointADFS point)
		{   return false;
		}
		public virtual bool EqualsAg(AuthPointAG point)
		{   return false;
		}
		public virtual bool EqualsAg45(AuthPointAG45 point)
		{   return false;
		}
		public virtual bool EqualsWebServer(AuthPointWebServer point)
		{   return false;
		}
		public virtual bool EqualsWI(AuthPointWI point)
		{   return false;
		}
	}
}
