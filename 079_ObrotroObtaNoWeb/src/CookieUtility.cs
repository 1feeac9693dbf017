using System;
using System.Collections;
using System.Web;
using Obrotro.ObtaNo.Security;

namespace Obrotro.ObtaNo.Web
{
    /// <summary>
    /// Reads and writes the site's cookies. A dictionary cookie holds the dictionary encrypted
    /// with the given key. Perm cookies last a year; Temp and Public cookies end with the browser
    /// session; Doc cookies last a day.
    /// </summary>
    public static class CookieUtility
    {
        private static readonly TimeSpan PermLifetime = TimeSpan.FromDays(365);
        private static readonly TimeSpan DocLifetime = TimeSpan.FromDays(1);

        /// <summary>
        /// Expires the cookie in the browser.
        /// </summary>
        public static void Delete(string name)
        {
            HttpCookie cookie = new HttpCookie(name, string.Empty);
            cookie.Expires = DateTime.Now.AddYears(-1);
            HttpContext.Current.Response.Cookies.Set(cookie);
        }

        /// <summary>
        /// Returns <c>true</c> if the request carries a non-empty cookie of that name.
        /// </summary>
        public static bool Exists(string name)
        {
            return Get(name).Length > 0;
        }

        /// <summary>
        /// Returns the cookie's value, or an empty string if the request has no such cookie.
        /// </summary>
        public static string Get(string name)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[name];
            return (cookie == null || cookie.Value == null) ? string.Empty : cookie.Value;
        }

        /// <summary>
        /// Decrypts the dictionary held in the cookie; null if the request has no such cookie.
        /// Throws if the cookie was not written with the key.
        /// </summary>
        public static IDictionary GetDict(string name, string hashKey)
        {
            string value = Get(name);
            if (value.Length == 0)
                return null;

            return new RC2Cryptor(hashKey, true).DecryptToDict(value);
        }

        /// <summary>
        /// Writes the cookie with the lifetime of its type.
        /// </summary>
        public static void Set(HttpCookie cookie, CookieType type)
        {
            switch (type)
            {
                case CookieType.Perm:
                    cookie.Expires = DateTime.Now.Add(PermLifetime);
                    break;
                case CookieType.Doc:
                    cookie.Expires = DateTime.Now.Add(DocLifetime);
                    break;
                default:
                    // Temp and Public cookies carry no expiry, so the browser drops them on close.
                    cookie.Expires = DateTime.MinValue;
                    break;
            }
            cookie.Path = HttpContext.Current.Request.ApplicationPath;
            HttpContext.Current.Response.Cookies.Set(cookie);
        }

        public static void Set(string name, string value, CookieType type)
        {
            Set(new HttpCookie(name, value), type);
        }

        /// <summary>
        /// Writes the dictionary, encrypted with the key, into the cookie.
        /// </summary>
        public static void SetDict(string name, IDictionary dict, CookieType type, string hashKey)
        {
            Set(name, new RC2Cryptor(hashKey, true).EncryptDict(dict), type);
        }
    }
}
