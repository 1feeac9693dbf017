/*
 * Locale built from a .NET CultureInfo, storing its name and display name with hyphens changed to
 * underscores. Equality and hashing ignore the letter case of the stored name. Static helpers
 * detect the two Chinese codes and convert names between the stored form and the CultureInfo form.
 */
using System;
using System.Globalization;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance
{
    class StandardLocale : LocaleBase
    {
        private const string CHINESE_SIMPLIFIED = "zh_CHS";
        private const string CHINESE_TRADITIONAL = "zh_CHT";

        public StandardLocale(CultureInfo ci)
        {
            // A culture name such as "en-US" is stored as "en_US".
            Name = ToStoredLocale(ci.Name);
            DisplayName = ToStoredLocale(ci.DisplayName);
        }

        /// <summary>
        /// Only another StandardLocale can be equal, and the name comparison ignores case, so
        /// "en_us" equals "EN_US".
        /// </summary>
        public override bool Equals(object obj)
        {
            bool result = false;
            StandardLocale standardLocale = obj as StandardLocale;
            if (standardLocale != null)
                result = (0 == string.Compare(standardLocale.Name, Name, true));
            return result;
        }
        /// <summary>
        /// Hashes the upper-cased name so that names equal under the case-insensitive Equals also
        /// get the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            string upper = Name.ToUpper();
            return upper.GetHashCode();
        }

        /// <summary>
        /// Matches either Chinese code in any letter case.
        /// </summary>
        internal static bool IsChinese(string langCode)
        {
            return ((0 == string.Compare(langCode, CHINESE_SIMPLIFIED, true)) || (0 == string.Compare(langCode, CHINESE_TRADITIONAL, true)));
        }

        /// <summary>Converts a locale name to Obrotro format.</summary>
        /// <returns>The converted form.</returns>
        /// <seealso cref="FromStoredLocale" />
        internal static string ToStoredLocale(string name)
        {
            return name.Replace('-', '_');
        }

        /// <summary>Converts a locale name from Obrotro format to a format
        ///     appropriate for passing to <code>CultureInfo</code>.</summary>
        /// <returns>The converted form.</returns>
        /// <seealso cref="ToStoredLocale" />
        internal static string FromStoredLocale(string name)
        {
            return name.Replace('_', '-');
        }
    }
}
