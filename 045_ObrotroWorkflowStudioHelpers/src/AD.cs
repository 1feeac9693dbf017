/*
 * Wraps Active Directory and Win32 account APIs: it finds a domain controller, reads the naming
 * context and functional level from a server's rootDSE, builds a chain of containers, finds
 * authorization-manager application objects, and translates between SIDs and account names.
 * GetDomainNC and GetDomainFunctionalLevel call GetDefaultDC when no DC is given, and if that also
 * yields null they read the local rootDSE path instead. The SID lookups pass managed or unmanaged
 * buffers to advapi32 LookupAccountSid and LookupAccountName. Impersonator wraps a logon token so
 * that code inside a using block runs under that identity and reverts on dispose.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.DirectoryServices;
using System.Runtime.InteropServices;
using System.Globalization;
using System.DirectoryServices.ActiveDirectory;
using System.Security.Principal;
using System.Security.Policy;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;

namespace Obrotro.WorkflowStudio.Helpers
{
    //based on http://www.pinvoke.net/default.aspx/advapi32.LogonUser
    public class ADHelper
    {
        /// <summary>
        /// Mirrors the Win32 SID_NAME_USE values that the account lookups return; numbering starts
        /// at 1, so SidTypeGroup is 2 and SidTypeComputer is 9.
        /// </summary>
        public enum SID_NAME_USE
        {
            SidTypeUser = 1,
            SidTypeGroup,
            SidTypeDomain,
            SidTypeAlias,
            SidTypeWellKnownGroup,
            SidTypeDeletedAccount,
            SidTypeInvalid,
            SidTypeUnknown,
            SidTypeComputer
        }

        /// <summary>
        /// Native lookup from a binary SID to account and domain names; the two counts are in/out,
        /// carrying each StringBuilder's capacity in and the copied length back.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool LookupAccountSid(
            string lpSystemName,
            [MarshalAs(UnmanagedType.LPArray)] byte[] Sid,
            StringBuilder lpName,
            ref uint cchName,
            StringBuilder ReferencedDomainName,
            ref uint cchReferencedDomainName,
            out SID_NAME_USE peUse);

        /// <summary>
        /// Native lookup from an account name to its SID; the caller supplies an unmanaged SID
        /// buffer and its size in bytes, and the call fails if the buffer is too small.
        /// </summary>
        [DllImport("Advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool LookupAccountName (
                string ServerName,
                string AccountName,
                IntPtr Sid,
                ref uint SidSize,
                StringBuilder DomainName,
                ref uint DomainNameSize,
                ref SID_NAME_USE SidUse
            );

        public static String GetDefaultDC(String username, String password)
        {
            String dc = null;
            if (null != username)
            {
                try
                {
                    String[] usernameParts = username.Split(new[] { '\\' });
                    if ((null != usernameParts) && (2 == usernameParts.Length))
                    {
                        DirectoryContext context = new DirectoryContext(DirectoryContextType.Domain, usernameParts[0], username, password);
                        Domain d = Domain.GetDomain(context);
                        dc = d.FindDomainController().Name;
                    }
                }
                catch (Exception) { dc = null; }
            }
            else
            {
                try
                {
                    Domain d = Domain.GetComputerDomain();
                    if (null != d)
                        dc = d.FindDomainController().Name;
                }
                catch (Exception) { dc = null; }
            }

            return dc;
        }

        /// <summary>
        /// Overload that reads the naming context with no credentials.
        /// </summary>
        public static String GetDomainNC(String dc)
        {
            return ADHelper.GetDomainNC(dc, null, null);
        }
        
        /// <summary>
        /// Reads the naming-context attribute from rootDSE in two passes. The first pass binds
        /// anonymously, to the given or discovered DC or, when none is found, to the local rootDSE
        /// path. Only if that returns null or empty does it retry with the supplied credentials or
        /// the current identity. Exceptions from binding or reading propagate to the caller.
        /// </summary>
        public static String GetDomainNC(String dc, String username, String password)
        {
            String domainNC = null;

            // Credentials here serve only to discover the DC; the first bind below is still
            // anonymous.
            if (dc == null)
                dc = ADHelper.GetDefaultDC(username, password);

            if (dc != null)
            {
                using (DirectoryEntry rootDSE = new DirectoryEntry(String.Format(CultureInfo.InvariantCulture, EnglishOnly.RootDSE_Path_Format, dc), "", "", AuthenticationTypes.Anonymous))
                    domainNC = rootDSE.Properties[EnglishOnly.RootDSE_NamingContext_Prop].Value.ToString();
            }
            else
            {
                using (DirectoryEntry rootDSE = new DirectoryEntry(EnglishOnly.RootDSE_LOCALPath, "", "", AuthenticationTypes.Anonymous))
                    domainNC = rootDSE.Properties[EnglishOnly.RootDSE_NamingContext_Prop].Value.ToString();
            }


            // An anonymous read that produced nothing is retried authenticated; a null username
            // makes DirectoryEntry use the caller's own security context.
            if (string.IsNullOrEmpty(domainNC))
            {
                if (dc != null)
                {
                    if (username != null)
                    {
                        using (DirectoryEntry rootDSE = new DirectoryEntry(String.Format(CultureInfo.InvariantCulture, EnglishOnly.RootDSE_Path_Format, dc), username, password))
                            domainNC = rootDSE.Properties[EnglishOnly.RootDSE_NamingContext_Prop].Value.ToString();
                    }
                    else
                    {
                        using (DirectoryEntry rootDSE = new DirectoryEntry(String.Format(CultureInfo.InvariantCulture, EnglishOnly.RootDSE_Path_Format, dc)))
                            domainNC = rootDSE.Properties[EnglishOnly.RootDSE_NamingContext_Prop].Value.ToString();
                    }
                }
                else
                {
                    using (DirectoryEntry rootDSE = new DirectoryEntry(EnglishOnly.RootDSE_LOCALPath))
                        domainNC = rootDSE.Properties[EnglishOnly.RootDSE_NamingContext_Prop].Value.ToString();
                }
            }

            return domainNC;
        }

        /// <summary>
        /// Overload that reads the functional level with no credentials.
        /// </summary>
        public static String GetDomainFunctionalLevel(String dc)
        {
            return ADHelper.GetDomainFunctionalLevel(dc, null, null);
        }
        
        /// <summary>
        /// Unlike GetDomainNC, this makes no anonymous attempt. It binds once, with the credentials
        /// when a username is given and otherwise as the current identity, and returns the
        /// domain-functionality attribute as a string.
        /// </summary>
        public static String GetDomainFunctionalLevel(String dc, String username, String password)
        {
            String fLevel = null;

            if (dc == null)
                dc = ADHelper.GetDefaultDC(username, password);

            if (dc != null)
            {
                if (username != null)
                {
                    using (DirectoryEntry rootDSE = new DirectoryEntry(String.Format(CultureInfo.InvariantCulture, EnglishOnly.RootDSE_Path_Format, dc), username, password))
                        fLevel = rootDSE.Properties[EnglishOnly.RootDSE_DomainFunctionality_Property].Value.ToString();
                }
                else
                    using (DirectoryEntry rootDSE = new DirectoryEntry(String.Format(CultureInfo.InvariantCulture, EnglishOnly.RootDSE_Path_Format, dc)))
                        fLevel = rootDSE.Properties[EnglishOnly.RootDSE_DomainFunctionality_Property].Value.ToString();
            }
            else
            {
                using (DirectoryEntry rootDSE = new DirectoryEntry(EnglishOnly.RootDSE_LOCALPath))
                    fLevel = rootDSE.Properties[EnglishOnly.RootDSE_DomainFunctionality_Property].Value.ToString();
            }

            return fLevel;
        }
           
        /// <summary>
        /// Creates nested OUs and containers from the bottom up in order to ensure it exists.  
        /// </summary>
        /// <param name="path">The full path to the desired OU/container</param>
        public static void CreateContainer(String path, String dc, String username, String password)
        {
            // The bind prefix and the DN are kept apart so that the domain root can be bound first
            // and each child added below it.
            String prefix = "LDAP://";
            String trunkedpath = path;

            //if a DC is specified, set it to the prefix, otherwise, just use LDAP:// as the prefix to work off local DC
            if (dc != null)
                prefix += dc + "/";

            //if path is fully qualified, strip LDAP:// off the path and extract out DC server if also fully qualified path to DC
            int i;
            // A fully qualified path overrides the dc argument: the prefix becomes only the scheme
            // plus whatever server segment the path itself carries.
            if (path.StartsWith("LDAP://", StringComparison.OrdinalIgnoreCase))
            {
                prefix = path.Substring(0, "LDAP://".Length);
                trunkedpath = path.Substring("LDAP://".Length);

                if (trunkedpath[2] != '=')
                {
                    //there's a path to the DC, remove it from the trunkedpath
                    i = trunkedpath.IndexOf("/", 0, StringComparison.OrdinalIgnoreCase);
                    if (i > 0 && i < trunkedpath.Length)
                    {
                        prefix += trunkedpath.Substring(0, i+1);
                        trunkedpath = trunkedpath.Substring(i + 1);
                    }
                }
            }

            // Splits at the first DC= component: from there on is the domain root, which must
            // already exist, and everything before it is the chain of containers to ensure. With
            // no DC= present, IndexOf gives -1 and Substring throws outside the try block.
            int j = trunkedpath.IndexOf("DC=", 0, StringComparison.OrdinalIgnoreCase);
            
            String forestroot = trunkedpath.Substring(j);
            String nests = trunkedpath.Substring(0, j);

            //paths should be OU=Folder1,OU=Folder2,cn=Folder3,cn=folder4,cn=templates
            nests = Regex.Replace(nests, "CN=|OU=", m => m.Value.ToUpperInvariant(), RegexOptions.IgnoreCase);
            string[] folders = nests.Split(new string[] { "CN=", "OU=" }, StringSplitOptions.RemoveEmptyEntries);

            try
            {
                DirectoryEntry container;
                if (username != null)
                    container = new DirectoryEntry(prefix + forestroot, username, password);
                else
                    container = new DirectoryEntry(prefix + forestroot);

                // Walks from the last folder, nearest the root, to the first, so each parent
                // exists before its child is sought; in the example B is ensured under the root,
                // then A under B.
                for (i = folders.Length - 1; i >= 0; i--)
                {
                    String foldername = folders[i];
                    // Drops the separator comma that the split leaves on each name.
                    if (foldername.EndsWith(",", StringComparison.OrdinalIgnoreCase))
                        foldername = foldername.Substring(0, foldername.Length - 1);

                    if (container != null)
                    {
                        DirectoryEntry nestedContainer = null;
                        try
                        {
                            // Every level is sought and created as CN=, whatever marker the input
                            // used; Find throwing when the child is absent counts as not found.
                            nestedContainer = container.Children.Find("CN=" + foldername);
                        }
                        catch (Exception)
                        {
                            nestedContainer = null;
                        }
                        if (nestedContainer == null)
                        {
                            // Creates the missing level with object class container and commits at
                            // once, because the next iteration binds beneath it.
                            nestedContainer = container.Children.Add("CN=" + foldername, "container");
                            nestedContainer.CommitChanges();
                        }

                        container = nestedContainer;
                        // Reached only if no entry was obtained; it logs event 4330 with the
                        // folder name and stops descending.
                        if (container == null)
                        {
                            TraceHelper.TraceError(SourceNameConstants.RUNTIME, 4330, foldername);
                            break;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Any failure while binding, searching or creating is logged as event 4330 and not
                // rethrown, so the caller gets no signal that the chain is incomplete.
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, System.Diagnostics.TraceEventType.Error, exp, 4330);
            }
        }

        public static String[] GetAzmanRoleStore(String namingContext, String dc, String username, String password)
        {
            DirectorySearcher query = new DirectorySearcher();

            //get store SCP based on dc, username and password
            if (null != namingContext)
            {
                DirectoryEntry entry = null;
                try
                {
                    String ldapComponent = "LDAP://";

                    if (null != dc)
                        ldapComponent += dc + "/";

                    ldapComponent += namingContext;

                    if (null != username)
                        entry = new DirectoryEntry(ldapComponent, username, password);
                    else
                        entry = new DirectoryEntry(ldapComponent);
                }
                catch (Exception) { }
                                
                // If the entry could not be built, SearchRoot stays at the searcher's default.
                if (null != entry)
                    query.SearchRoot = entry;

                query.SearchScope = SearchScope.Subtree;
                query.Filter = "(&(objectClass=msDS-AzApplication)(msDS-AzApplicationName=WFS))";

                List<String> roleStorePath = new List<String>();

                SearchResultCollection resultSet = query.FindAll();
                foreach (SearchResult res in resultSet)
                {
                    DirectoryEntry deObject = res.GetDirectoryEntry();
                    String azmanStorePath = "MS" + deObject.Parent.Path;

                    roleStorePath.Add(azmanStorePath);
                }

                return roleStorePath.ToArray(); ;
            }

            return null;
        }

        /// <summary>
        /// Turns an SDDL-form SID string into binary form and resolves it against the given
        /// machine. On success it returns domain and account joined by EnglishOnly.SUBFOLDER_CHAR;
        /// on failure it returns an empty name and SidTypeUnknown. A malformed SID string throws
        /// from the SecurityIdentifier constructor before any lookup.
        /// </summary>
        public static bool LookupStringSid(String domainController, String strSid, out String accountName, out SID_NAME_USE accountType)
        {
            SecurityIdentifier si = new SecurityIdentifier(strSid);
            byte[] fwSid = new byte[si.BinaryLength];
            si.GetBinaryForm(fwSid, 0);

            StringBuilder NameBuilder = new StringBuilder(255);
            uint cchName = 255;
            StringBuilder DomainBuilder = new StringBuilder(255);
            uint cchReferencedDomainName = 255;

            SID_NAME_USE snt;
            if (ADHelper.LookupAccountSid(domainController, fwSid, NameBuilder, ref cchName, DomainBuilder, ref cchReferencedDomainName, out snt))
            {
                accountName = DomainBuilder + EnglishOnly.SUBFOLDER_CHAR + NameBuilder;
                accountType = snt;
                return true;
            }

            accountName = "";
            accountType = SID_NAME_USE.SidTypeUnknown;
            return false;
        }

        /// <summary>
        /// Resolves an account name to its SID, domain and SID type through a 512-byte unmanaged
        /// buffer, which the finally block frees even when a call throws. On failure the method
        /// returns false, with sid and domainName null and sidType SidTypeUnknown.
        /// </summary>
        public static bool LookupName(String domainController, String accountName, out SecurityIdentifier sid, out String domainName , out SID_NAME_USE sidType)
        {
            bool result = false;
            StringBuilder domainNameBuilder = new StringBuilder(512);
            uint refDomainName = 512;
            IntPtr SID = Marshal.AllocHGlobal(512);
            UInt32 sidSize = 512;

            sid = null;
            domainName = null;
            SID_NAME_USE snuType = SID_NAME_USE.SidTypeUnknown;
            sidType = SID_NAME_USE.SidTypeUnknown;
            try
            {
                if (ADHelper.LookupAccountName(domainController, accountName, SID, ref sidSize, domainNameBuilder, ref refDomainName, ref snuType))
                {
                    sid = new SecurityIdentifier(SID);
                    domainName = domainNameBuilder.ToString();
                    sidType = snuType;
                    result = true;
                }
            }
            finally
            {
                Marshal.FreeHGlobal(SID);
            }

            return result;
        }
    }

    /// <summary>
    /// Impersonates the identity behind a Windows token for the object's lifetime; a zero token
    /// means no impersonation and Dispose does nothing. Dispose reverts to the previous identity
    /// and clears the context, so a second call is harmless. The token is never closed here, so its
    /// handle stays with the caller, who can release it with CloseHandle.
    /// </summary>
    public class Impersonator : IDisposable
    {
        /// <summary>
        /// Win32 logon types for LogonUser's dwLogonType; the values are not contiguous, since 6 is
        /// absent.
        /// </summary>
        public enum LogonType
        {
            LOGON32_LOGON_INTERACTIVE = 2,
            LOGON32_LOGON_NETWORK = 3,
            LOGON32_LOGON_BATCH = 4,
            LOGON32_LOGON_SERVICE = 5,
            LOGON32_LOGON_UNLOCK = 7,
            LOGON32_LOGON_NETWORK_CLEARTEXT = 8,
            LOGON32_LOGON_NEW_CREDENTIALS = 9,
        }

        /// <summary>
        /// Produces the kind of token that the constructor expects, from a user name, domain and
        /// password.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool LogonUser(
            String lpszUsername,
            String lpszDomain,
            String lpszPassword,
            int dwLogonType,
            int dwLogonProvider,
            out IntPtr phToken);
        
        [DllImport("kernel32.dll")]
        public extern static bool CloseHandle(IntPtr h);

        protected IntPtr token;
        private WindowsImpersonationContext context;

        public Impersonator(IntPtr hToken)
        {
            this.token = hToken;

            if (hToken != System.IntPtr.Zero)
                context = WindowsIdentity.Impersonate(hToken);
        }
        
        /// <summary>
        /// Implemented explicitly, so Dispose is reachable only through IDisposable, as in a using
        /// block.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (context != null)
            {
                context.Undo();
                context = null;
            }
        }
    }
 }
