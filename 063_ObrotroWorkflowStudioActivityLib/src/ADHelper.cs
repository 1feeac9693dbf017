/*
 * Static helpers for Active Directory paths and lookups. They convert between a dotted DNS domain
 * name and an LDAP DC= path, and read the root naming context from a RootDSE entry. They also
 * check whether a search root already holds an object, person, group or computer with a given
 * attribute value. The four duplicate checks share one pattern: bind a DirectoryEntry at the given
 * LDAP path, build a filter with the value passed through EscapeFilterValue, and report whether
 * FindOne returns a hit.
 */
using System;
using System.Text;
using System.DirectoryServices;
using System.Security.Principal;
using Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    public static class ADHelper
    {
        /// <summary>
        /// Character limits for the named attributes, for callers to check input against; none of
        /// the methods below apply them.
        /// </summary>
        public const int MAX_COMPSAM_LEN = 15;
        public const int MAX_CN_COMPSAM_LEN = 64;
        public const int MAX_CN_LEN = 64;
        public const int MAX_DISPLAY_LEN = 256;
        public const int MAX_FIRST_LEN = 28;
        public const int MAX_LAST_LEN = 28;
        public const int MAX_INIT_LEN = 6;
        public const int MAX_SAM_LEN = 20;
        public const int MAX_UPN_LEN = 256;
        public const int MAX_PSWD_LEN = 128;
        public const int MAX_GIVEN_LEN = 64;
        public const int MAX_SN_LEN = 64;

        public static string BuildLDAPPathFromDomainDNS(string domainDNS)
        {
            string ldapPath = "LDAP://DC=";
            int currentPos;
            string remainder = domainDNS;
            
            currentPos = remainder.IndexOf('.');
            while (-1 != currentPos)
            {
                ldapPath += remainder.Substring(0, currentPos);
                remainder = remainder.Substring(currentPos + 1);
                currentPos = remainder.IndexOf('.');
                ldapPath += ",DC=";
            }

            ldapPath += remainder;
            return ldapPath;
        }

        public static string GetDomainDNSFromPath(string path)
        {
            string domainDNS = "";
            int currentPos;
            string remainder = path;
            
            currentPos = remainder.IndexOf("DC=");
            if(-1 == currentPos)
            {
                currentPos = remainder.IndexOf("dc=");
            }

            while(-1 != currentPos)
            {
                remainder = remainder.Substring(currentPos + 3);
                currentPos = remainder.IndexOf("DC=");
                if(-1 == currentPos)
                {
                    currentPos = remainder.IndexOf("dc=");
                }

                if(-1 != currentPos)
                {
                    // currentPos - 1 drops the one separator character, normally a comma, before
                    // the next DC=; for example "corp,DC=com" contributes "corp".
                    domainDNS += remainder.Substring(0, currentPos - 1);
                    domainDNS += ".";
                }
                else
                {
                    // The last component takes the rest of the string, and currentPos stays -1, so
                    // the loop ends.
                    domainDNS += remainder;
                }
            }

            return domainDNS;
        }

        /// <summary>
        /// Binds the RootDSE of the given server, or of the default server when dc is null or
        /// empty, and returns its rootDomainNamingContext value as text. If that attribute has no
        /// value, the ToString call throws. The using block disposes the entry after the read.
        /// </summary>
        public static string GetDomainNamingContext(string dc)
        {
            string searchDomain;
            if(dc != null && dc.Length > 0)
            {
                searchDomain = string.Format("LDAP://{0}/RootDSE", dc);
            }
            else
            {
                searchDomain = "LDAP://RootDSE";
            }

            using (DirectoryEntry rootDSE = new DirectoryEntry(searchDomain))
            {
                return (rootDSE.Properties["rootDomainNamingContext"].Value.ToString());
            }
        }

        /// <summary>
        /// True when a search under searchLDAP finds at least one entry of any class whose
        /// nameAttribute equals nameValue. Only nameValue is escaped; nameAttribute goes into the
        /// filter as given, so it must be a plain attribute name. The searcher's default subtree
        /// scope means entries in child containers count too.
        /// </summary>
        public static bool IsObjectNameADuplicate(string searchLDAP, string nameAttribute, string nameValue)
        {
            bool retVal = false;
            DirectoryEntry searchRoot = new DirectoryEntry(searchLDAP);
            if(null != searchRoot)
            {
                DirectorySearcher ds = new DirectorySearcher(searchRoot);

                string filter = "";
                filter = string.Format("({0}={1})", nameAttribute, EscapeFilterValue(nameValue));

                ds.Filter = filter;

                // actually execute the search
                SearchResult result = ds.FindOne();
                
                retVal = (null != result);
            }

            return retVal;
        }

        /// <summary>
        /// Same check, but the filter also requires objectCategory and objectClass to be person,
        /// for example "(&amp;(objectCategory=person)(objectClass=person)(sAMAccountName=jdoe))".
        /// </summary>
        public static bool IsUserNameADuplicate(string searchLDAP, string nameAttribute, string nameValue)
        {
            bool retVal = false;
            DirectoryEntry searchRoot = new DirectoryEntry(searchLDAP);
            if (null != searchRoot)
            {
                DirectorySearcher ds = new DirectorySearcher(searchRoot);

                string filter = "";
                filter = string.Format("(&(objectCategory=person)(objectClass=person)({0}={1}))", nameAttribute, EscapeFilterValue(nameValue));

                ds.Filter = filter;

                // actually execute the search
                SearchResult result = ds.FindOne();

                retVal = (null != result);
            }

            return retVal;
        }

        /// <summary>
        /// Same check, limited to entries with objectCategory=group.
        /// </summary>
        public static bool IsGroupNameADuplicate(string searchLDAP, string nameAttribute, string nameValue)
        {
            bool retVal = false;
            DirectoryEntry searchRoot = new DirectoryEntry(searchLDAP);
            if (null != searchRoot)
            {
                DirectorySearcher ds = new DirectorySearcher(searchRoot);

                string filter = "";
                filter = string.Format("(&(objectCategory=group)({0}={1}))", nameAttribute, EscapeFilterValue(nameValue));

                ds.Filter = filter;

                // actually execute the search
                SearchResult result = ds.FindOne();

                retVal = (null != result);
            }

            return retVal;
        }

        /// <summary>
        /// Same check, limited to entries with objectCategory=computer.
        /// </summary>
        public static bool IsComputerNameADuplicate(string searchLDAP, string nameAttribute, string nameValue)
        {
            bool retVal = false;
            DirectoryEntry searchRoot = new DirectoryEntry(searchLDAP);
            if (null != searchRoot)
            {
                DirectorySearcher ds = new DirectorySearcher(searchRoot);

                string filter = "";
                filter = string.Format("(&(objectCategory=computer)({0}={1}))", nameAttribute, EscapeFilterValue(nameValue));

                ds.Filter = filter;

                // actually execute the search
                SearchResult result = ds.FindOne();

                retVal = (null != result);
            }

            return retVal;
        }

        // Escapes the characters that have a special meaning in an LDAP search filter
        private static string EscapeFilterValue(string value)
        {
            // A null value is returned as is; string.Format then renders it as empty, giving a
            // filter such as "(cn=)".
            if (null == value)
            {
                return value;
            }

            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char ch in value)
            {
                // Each listed character becomes a backslash plus its two-digit hex code, so
                // "a*(b)" turns into "a\2a\28b\29" and matches literally instead of acting as a
                // wildcard or a grouping.
                switch (ch)
                {
                    case '\\':
                        escaped.Append("\\5c");
                        break;
                    case '*':
                        escaped.Append("\\2a");
                        break;
                    case '(':
                        escaped.Append("\\28");
                        break;
                    case ')':
                        escaped.Append("\\29");
                        break;
                    case '\0':
                        escaped.Append("\\00");
                        break;
                    default:
                        escaped.Append(ch);
                        break;
                }
            }
            return escaped.ToString();
        }
    }
}
