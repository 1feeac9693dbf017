/*
 * Looks up a string in the application's global resources by class and key, then falls back to a
 * default or throws, depending on the caller's arguments.
 */
using System;
using System.Web;
using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Web.Properties;

namespace Obrotro.ObtaNo.Web
{
    /// <summary>
    /// Summary description for LocalizationUtility.
    /// </summary>
    public class LocalizationUtility
    {
        /// <summary>
        /// Gets the explicit localization string.
        /// </summary>
        /// <param name="classKey">The class key.</param>
        /// <param name="resourceKey">The resource key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="throwIfNotFound">if set to <c>true</c> [throw if not found].</param>
        /// <returns></returns>
        public static string GetExplicitLocalizationString(string classKey, string resourceKey, string defaultValue, bool throwIfNotFound)
        {
            string value = null;
            try
            {
                // A resource that exists but is not a string comes back null through 'as'.
                value = HttpContext.GetGlobalResourceObject(classKey, resourceKey) as string;
            }
            catch (System.Resources.MissingManifestResourceException)
            {
                // The default is used only when the resource lookup throws
                // MissingManifestResourceException; with a null default, the method falls through
                // to the null check below.
                if (defaultValue != null)
                {
                    return defaultValue;
                }
            }

            // A null lookup result never falls back to defaultValue, so the caller gets null or,
            // with throwIfNotFound, an InvalidOperationException naming the class and key.
            if (value == null)
            {
                if (throwIfNotFound)
                {
                    throw new InvalidOperationException(
                        String.Format("Resource not found with class and key: {0}, {1}", classKey, resourceKey));
                }
            }

            return value;
        }

    }
}
