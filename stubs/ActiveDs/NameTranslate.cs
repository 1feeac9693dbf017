// Stand-in for ActiveDs.NameTranslateClass (ADSI IADsNameTranslate): converts the name of a
// directory object from the distinguished-name (RFC 1779) form to the NT4 (DOMAIN\account) form.
// Without a directory to ask, the NT4 name is worked out from the name itself: the domain is the
// first domain component, the account is the leading common name.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ActiveDs
{
    public enum ADS_NAME_INITTYPE_ENUM
    {
        ADS_NAME_INITTYPE_DOMAIN = 1,
        ADS_NAME_INITTYPE_SERVER = 2,
        ADS_NAME_INITTYPE_GC = 3
    }

    public enum ADS_NAME_TYPE_ENUM
    {
        ADS_NAME_TYPE_1779 = 1,
        ADS_NAME_TYPE_NT4 = 3
    }

    public class NameTranslateClass
    {
        private bool initialized;
        private List<KeyValuePair<string, string>> components;

        public void Init(int lnSetType, string bstrADsPath)
        {
            if (!Enum.IsDefined(typeof(ADS_NAME_INITTYPE_ENUM), lnSetType))
                throw new ArgumentException("Unknown init type.", "lnSetType");
            initialized = true;
            components = null;
        }

        /// <summary>Init with the credentials to bind with; there is no directory to bind to here, so they are not used.</summary>
        public void InitEx(int lnSetType, string bstrADsPath, string bstrUserID, string bstrDomain, string bstrPassword)
        {
            Init(lnSetType, bstrADsPath);
        }

        /// <summary>Sets the name to translate, given in the form lnSetType names.</summary>
        public void Set(int lnSetType, string bstrADsPath)
        {
            if (!initialized)
                throw new COMException("The name translator is not initialized.", unchecked((int)0x8007000E));
            if (string.IsNullOrEmpty(bstrADsPath))
                throw new ArgumentNullException("bstrADsPath");
            if ((ADS_NAME_TYPE_ENUM)lnSetType != ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_1779)
                throw new COMException("Name format not supported.", unchecked((int)0x80072116));
            components = ParseDistinguishedName(bstrADsPath);
        }

        /// <summary>The name that was set, in the form lnFormatType names.</summary>
        public string Get(int lnFormatType)
        {
            if (components == null)
                throw new COMException("No name has been set.", unchecked((int)0x80072116));
            if ((ADS_NAME_TYPE_ENUM)lnFormatType != ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_NT4)
                throw new COMException("Name format not supported.", unchecked((int)0x80072116));
            string account = null;
            string domain = null;
            foreach (KeyValuePair<string, string> part in components)
            {
                if (domain == null && part.Key.Equals("DC", StringComparison.OrdinalIgnoreCase))
                    domain = part.Value;
                else if (account == null && part.Key.Equals("CN", StringComparison.OrdinalIgnoreCase))
                    account = part.Value;
            }
            if (account == null || domain == null)
                throw new COMException("Name not found.", unchecked((int)0x80072116));
            return domain.ToUpperInvariant() + "\\" + account;
        }

        private static List<KeyValuePair<string, string>> ParseDistinguishedName(string dn)
        {
            List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();
            int start = 0;
            for (int i = 0; i <= dn.Length; i++)
            {
                // A backslash escapes the next character, so an escaped comma stays in its part.
                if (i < dn.Length && dn[i] == '\\')
                {
                    i++;
                    continue;
                }
                if (i == dn.Length || dn[i] == ',')
                {
                    string part = dn.Substring(start, i - start).Trim();
                    int eq = part.IndexOf('=');
                    if (eq <= 0)
                        throw new COMException("The name is not a distinguished name.", unchecked((int)0x80005000));
                    result.Add(new KeyValuePair<string, string>(part.Substring(0, eq).Trim(), part.Substring(eq + 1).Trim()));
                    start = i + 1;
                }
            }
            return result;
        }
    }
}
