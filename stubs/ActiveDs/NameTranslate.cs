// Stand-in for ActiveDs.NameTranslateClass (ADSI IADsNameTranslate): converts the name of a
// directory object between the distinguished-name (RFC 1779), canonical and NT4 (DOMAIN\account)
// forms. Without a directory to ask, the forms are worked out from the name itself: the NT4
// domain is the first domain component, the account is the leading common name.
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
        ADS_NAME_TYPE_CANONICAL = 2,
        ADS_NAME_TYPE_NT4 = 3,
        ADS_NAME_TYPE_DISPLAY = 4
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
            switch ((ADS_NAME_TYPE_ENUM)lnSetType)
            {
                case ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_1779:
                    components = ParseDistinguishedName(bstrADsPath);
                    break;
                case ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_NT4:
                    int slash = bstrADsPath.IndexOf('\\');
                    if (slash <= 0)
                        throw new COMException("Name not found.", unchecked((int)0x80072116));
                    components = new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("CN", bstrADsPath.Substring(slash + 1)),
                        new KeyValuePair<string, string>("DC", bstrADsPath.Substring(0, slash).ToLowerInvariant())
                    };
                    break;
                default:
                    throw new COMException("Name format not supported.", unchecked((int)0x80072116));
            }
        }

        /// <summary>The name that was set, in the form lnFormatType names.</summary>
        public string Get(int lnFormatType)
        {
            if (components == null)
                throw new COMException("No name has been set.", unchecked((int)0x80072116));
            string account = null;
            List<string> domains = new List<string>();
            List<string> containers = new List<string>();
            foreach (KeyValuePair<string, string> part in components)
            {
                if (part.Key.Equals("DC", StringComparison.OrdinalIgnoreCase))
                    domains.Add(part.Value);
                else if (account == null && part.Key.Equals("CN", StringComparison.OrdinalIgnoreCase))
                    account = part.Value;
                else
                    containers.Add(part.Value);
            }
            if (account == null || domains.Count == 0)
                throw new COMException("Name not found.", unchecked((int)0x80072116));
            switch ((ADS_NAME_TYPE_ENUM)lnFormatType)
            {
                case ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_NT4:
                    return domains[0].ToUpperInvariant() + "\\" + account;
                case ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_DISPLAY:
                    return account;
                case ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_CANONICAL:
                    containers.Reverse();
                    string path = string.Join(".", domains.ToArray());
                    foreach (string container in containers)
                        path += "/" + container;
                    return path + "/" + account;
                case ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_1779:
                    List<string> parts = new List<string>();
                    foreach (KeyValuePair<string, string> part in components)
                        parts.Add(part.Key + "=" + part.Value);
                    return string.Join(",", parts.ToArray());
                default:
                    throw new COMException("Name format not supported.", unchecked((int)0x80072116));
            }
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
