// Stand-in for GPMGMTLib's GPM object (GPMClass) and its small helper objects: constants, search
// criteria, permissions, security info, results with their status messages, and the settings
// reports (XML or HTML) that the report calls write. Domains live in this process's memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace GPMGMTLib
{
    /// <summary>
    /// GPMClass keeps domains in a process-wide, case-insensitive table guarded by a lock. Each
    /// domain is created on first request with its name lowercased, so later calls and FindDomain
    /// share the same object. Search criteria store each value as a string and test display names
    /// with the same GUID-first comparison as IDs. ReportWriter builds the whole report text in
    /// memory and then writes it to the path. It turns I/O, access, argument and unsupported-path
    /// failures into a failed result carrying the error message, and rethrows anything else.
    /// </summary>
    public enum GPMSearchProperty { gpoDisplayName = 2, gpoID = 4 }
    public enum GPMSearchOperation { opEquals = 0 }
    public enum GPMReportType { repXML = 0, repHTML = 1 }
    public enum GPMRSOPMode { rsopPlanning = 1, rsopLogging = 2 }

    /// <summary>The numbers match GPMC's permission codes (the editors' delegation values cast to these).</summary>
    public enum GPMPermissionType
    {
        permGPOApply = 0x10000,
        permGPORead = 0x10100,
        permGPOEdit = 0x10101,
        permGPOEditSecurityAndDelete = 0x10102
    }

    public class GPMConstants
    {
        public int UseAnyDC { get { return 1; } }
        public int DoNotValidateDC { get { return 1; } }
    }

    public class GPMClass
    {
        private static readonly Dictionary<string, GPMDomainClass> domains = new Dictionary<string, GPMDomainClass>(StringComparer.OrdinalIgnoreCase);
        private static readonly Regex dnsName = new Regex(@"^[A-Za-z0-9-]+(\.[A-Za-z0-9-]+)*$");

        public GPMConstants GetConstants()
        {
            return new GPMConstants();
        }

        /// <summary>Binds to a domain by its DNS name; a name that is no DNS name cannot be contacted.</summary>
        public GPMDomain GetDomain(string domain, string domainController, int flags)
        {
            // domainController and flags are ignored here and no domain controller is contacted,
            // whereas GPMC's GetDomain binds through the named controller, or through one chosen
            // by the flags.
            if (domain == null || !dnsName.IsMatch(domain))
            {
                throw new ArgumentException(string.Format("The domain '{0}' does not exist or could not be contacted.", domain));
            }
            lock (domains)
            {
                GPMDomainClass found;
                if (!domains.TryGetValue(domain, out found))
                {
                    found = new GPMDomainClass(domain.ToLowerInvariant());
                    domains.Add(domain, found);
                }
                return found;
            }
        }

        internal static GPMDomainClass FindDomain(string domain)
        {
            lock (domains)
            {
                GPMDomainClass found;
                return domain != null && domains.TryGetValue(domain, out found) ? found : null;
            }
        }

        public GPMSearchCriteria CreateSearchCriteria()
        {
            return new GPMSearchCriteriaClass();
        }

        /// <summary>Opens a folder of backups; null when the folder does not exist.</summary>
        public GPMBackupDir GetBackupDir(string backupDir)
        {
            return Directory.Exists(backupDir) ? new GPMBackupDir(backupDir) : null;
        }

        public GPMPermission CreatePermission(string trustee, GPMPermissionType permission, bool inheritable)
        {
            // The trustee must be a SID; a malformed one throws ArgumentException.
            return new GPMPermissionClass(new SecurityIdentifier(trustee).Value, permission, inheritable);
        }

        public IGPMRSOP GetRSOP(GPMRSOPMode mode, string wmiNamespace, int flags)
        {
            // Only mode is kept; wmiNamespace and flags are ignored, whereas in GPMC the namespace
            // names the WMI data the RSoP object reads.
            return new GPMRSOPClass(mode);
        }
    }

    public interface GPMSearchCriteria
    {
        void Add(GPMSearchProperty property, GPMSearchOperation operation, object value);
    }

    /// <summary>Conditions that must all hold; GUIDs compare as GUIDs, names ignoring case.</summary>
    public class GPMSearchCriteriaClass : GPMSearchCriteria
    {
        private readonly List<KeyValuePair<GPMSearchProperty, string>> conditions = new List<KeyValuePair<GPMSearchProperty, string>>();

        public void Add(GPMSearchProperty property, GPMSearchOperation operation, object value)
        {
            conditions.Add(new KeyValuePair<GPMSearchProperty, string>(property, Convert.ToString(value)));
        }

        internal bool Matches(string id, string displayName)
        {
            foreach (KeyValuePair<GPMSearchProperty, string> condition in conditions)
            {
                string actual = condition.Key == GPMSearchProperty.gpoID ? id : displayName;
                if (!SameId(condition.Value, actual))
                {
                    return false;
                }
            }
            return true;
        }

        internal static bool SameId(string a, string b)
        {
            Guid ga, gb;
            if (Guid.TryParse(a, out ga) && Guid.TryParse(b, out gb))
            {
                return ga == gb;
            }
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }

    public interface IGPMStatusMsgCollection : IEnumerable
    {
    }

    internal class StatusMsgCollection : List<string>, IGPMStatusMsgCollection
    {
    }

    public interface GPMResult
    {
        object Result { get; }
        IGPMStatusMsgCollection Status { get; }
    }

    /// <summary>Result is null when the operation failed; Status then holds why.</summary>
    public class GPMResultClass : GPMResult
    {
        private readonly StatusMsgCollection status = new StatusMsgCollection();

        internal GPMResultClass(object result, params string[] messages)
        {
            Result = result;
            status.AddRange(messages);
        }

        public object Result { get; private set; }
        public IGPMStatusMsgCollection Status { get { return status; } }
    }

    public interface GPMPermission
    {
        string Trustee { get; }
        GPMPermissionType Permission { get; }
    }

    public class GPMPermissionClass : GPMPermission
    {
        internal GPMPermissionClass(string trustee, GPMPermissionType permission, bool inheritable)
        {
            Trustee = trustee;
            Permission = permission;
            Inheritable = inheritable;
        }

        public string Trustee { get; private set; }
        public GPMPermissionType Permission { get; private set; }
        internal bool Inheritable { get; private set; }
    }

    public interface GPMSecurityInfo : IEnumerable
    {
        void Add(GPMPermission permission);
        void Remove(GPMPermission permission);
        void RemoveTrustee(string trustee);
    }

    /// <summary>A GPO's permission entries: one per trustee and permission.</summary>
    public class GPMSecurityInfoClass : GPMSecurityInfo
    {
        internal readonly List<GPMPermission> Entries = new List<GPMPermission>();

        internal GPMSecurityInfoClass(IEnumerable<GPMPermission> entries)
        {
            Entries.AddRange(entries);
        }

        public void Add(GPMPermission permission)
        {
            Remove(permission);
            Entries.Add(permission);
        }

        public void Remove(GPMPermission permission)
        {
            Entries.RemoveAll(e => e.Permission == permission.Permission && string.Equals(e.Trustee, permission.Trustee, StringComparison.OrdinalIgnoreCase));
        }

        public void RemoveTrustee(string trustee)
        {
            Entries.RemoveAll(e => string.Equals(e.Trustee, trustee, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerator GetEnumerator()
        {
            return Entries.GetEnumerator();
        }
    }

    /// <summary>Writes a report as an XML document or an HTML table of name/value rows.</summary>
    internal static class ReportWriter
    {
        internal static GPMResult Write(GPMReportType type, string path, string title, IList<KeyValuePair<string, string>> rows)
        {
            try
            {
                StringBuilder text = new StringBuilder();
                if (type == GPMReportType.repHTML)
                {
                    text.AppendFormat("<html><head><title>{0}</title></head><body><h1>{0}</h1><table>", WebUtility.HtmlEncode(title));
                    foreach (KeyValuePair<string, string> row in rows)
                    {
                        text.AppendFormat("<tr><th>{0}</th><td>{1}</td></tr>", WebUtility.HtmlEncode(row.Key), WebUtility.HtmlEncode(row.Value));
                    }
                    text.Append("</table></body></html>");
                }
                else
                {
                    using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { Indent = true }))
                    {
                        writer.WriteStartElement("Report");
                        writer.WriteAttributeString("title", title);
                        foreach (KeyValuePair<string, string> row in rows)
                        {
                            writer.WriteStartElement("Item");
                            writer.WriteAttributeString("name", row.Key);
                            writer.WriteString(row.Value ?? string.Empty);
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                }
                File.WriteAllText(path, text.ToString());
                return new GPMResultClass(path);
            }
            catch (Exception e)
            {
                if (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
                {
                    return new GPMResultClass(null, e.Message);
                }
                throw;
            }
        }
    }
}
