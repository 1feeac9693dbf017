/*
 * Four cookie kinds, implicitly numbered 0 to 3, so default(CookieType) is Perm.
 */
using Obrotro.ObtaNo.Configuration;
using Obrotro.ObtaNo.Utility;

namespace Obrotro.ObtaNo.Web
{
    public enum CookieType
    {
        Perm,
        Temp,
        Doc,
        Public
    }
}
