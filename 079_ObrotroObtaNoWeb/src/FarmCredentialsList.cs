/*
 * Keeps a list of farm credentials and round-trips it through a single cookie string. Saving joins
 * each entry's four '|'-separated fields, with "||" between entries. Loading splits the whole
 * string on '|' and rebuilds an entry from every group of five parts, marking passwords as already
 * encrypted. The cookie overloads only add a default cookie name and a clear-first default around
 * LoadFromString and ToString.
 */
using System.Text;
using System.Collections.Generic;
using Obrotro.ObtaNo.Web.Security;

namespace Obrotro.ObtaNo.Web
{
    public class FarmCredentialsList : List<FarmCredentials>
    {
        /// <summary>
        /// Default cookie name used by the parameterless load and save overloads.
        /// </summary>
        private const string _defaultCookieName = "MFWIZ_CACHEDCREDS";

        /// <summary>
        /// Loads from cookie.
        /// </summary>
        public void LoadFromCookie()
        {
            LoadFromCookie(_defaultCookieName);
        }

        /// <summary>
        /// Loads from cookie.
        /// </summary>
        /// <param name="cookieName">Name of the cookie.</param>
        public void LoadFromCookie(string cookieName)
        {
            LoadFromCookie(cookieName, true);
        }

        /// <summary>
        /// Loads from cookie.
        /// </summary>
        /// <param name="cookieName">Name of the cookie.</param>
        /// <param name="clearExisting">if set to <c>true</c> [clear existing].</param>
        public void LoadFromCookie(string cookieName, bool clearExisting)
        {
            string cookieValue = CookieUtility.Get(cookieName);
            LoadFromString(cookieValue, clearExisting);
        }

        /// <summary>
        /// Loads from string.
        /// </summary>
        /// <param name="serialized">The serialized.</param>
        public void LoadFromString(string serialized)
        {
            LoadFromString(serialized, true);
        }

        /// <summary>
        /// Loads from string.
        /// </summary>
        /// <param name="serialized">The serialized.</param>
        /// <param name="clearExisting">if set to <c>true</c> [clear existing].</param>
        public void LoadFromString(string serialized, bool clearExisting)
        {
            // With clearExisting false, the parsed entries are appended after the current ones, so
            // loading the same text twice duplicates them.
            if (clearExisting)
            {
                Clear();
            }

            if (!string.IsNullOrEmpty(serialized))
            {
                // Because entries are joined with "||", splitting on '|' leaves an empty part
                // between entries, hence the step of five. For example, "F1|u1|d1|p1||F2|u2|d2|p2"
                // gives nine parts: entries start at indices 0 and 5, and the loop stops at 10.
                string[] credentialParts = serialized.Split('|');
                // The i + 3 bound requires all four fields of an entry, so a trailing fragment of
                // fewer than four parts is ignored.
                for (int i = 0; i + 3 < credentialParts.Length; i += 5)
                {
                    // Passed as encrypted, so the password text is stored unchanged rather than
                    // encrypted again.
                    FarmCredentials fc = new FarmCredentials(credentialParts[i], credentialParts[i + 1], credentialParts[i + 2], credentialParts[i + 3], true);
                    Add(fc);
                }
            }
        }

        /// <summary>
        /// Saves to cookie.
        /// </summary>
        public void SaveToCookie()
        {
            SaveToCookie(_defaultCookieName);
        }

        /// <summary>
        /// Saves to cookie.
        /// </summary>
        /// <param name="cookieName">Name of the cookie.</param>
        public void SaveToCookie(string cookieName)
        {
            // The saved value carries each password in its encrypted form.
            CookieUtility.Set(cookieName, ToString(), CookieType.Temp);
        }

        /// <summary>
        /// To string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder farmCredentialsList = new StringBuilder();
            foreach (FarmCredentials credential in this)
            {
                if (farmCredentialsList.Length > 0)
                {
                    farmCredentialsList.Append("||");       // delim for FarmCredentials objects in list
                }
                farmCredentialsList.Append(credential.ToString());
            }
            return farmCredentialsList.ToString();
        }
    }
}
