// Stand-in for GPMGMTLib's backups: GPMBackupDir (a folder of group policy object backups),
// GPMBackup (one backup: the policy object's ID, domain, name and permissions, with its comment
// and time) and GPMBackupCollection. Each backup is a folder named after its backup ID holding
// bkupInfo.xml, so backups outlive the process like the console's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace GPMGMTLib
{
    public class GPMBackupDir
    {
        private readonly string path;

        internal GPMBackupDir(string path)
        {
            this.path = path;
        }

        public GPMBackupCollection SearchBackups(GPMSearchCriteria criteria)
        {
            GPMBackupCollection found = new GPMBackupCollection();
            foreach (string folder in Directory.GetDirectories(path))
            {
                GPMBackup backup = GPMBackup.Load(path, folder);
                if (backup != null && (criteria == null || ((GPMSearchCriteriaClass)criteria).Matches(backup.GPOID, backup.GPODisplayName)))
                {
                    found.Items.Add(backup);
                }
            }
            return found;
        }

        /// <summary>The backup with this backup ID, or null when the folder holds none.</summary>
        public GPMBackup GetBackup(string backupId)
        {
            foreach (GPMBackup backup in SearchBackups(null))
            {
                if (GPMSearchCriteriaClass.SameId(backup.ID, backupId))
                {
                    return backup;
                }
            }
            return null;
        }
    }

    public class GPMBackupCollection : IEnumerable
    {
        internal readonly List<GPMBackup> Items = new List<GPMBackup>();

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    public class GPMBackup
    {
        private const string InfoFile = "bkupInfo.xml";
        private readonly string backupDir;

        internal GPMBackup(string backupDir, string id, string gpoId, string gpoDomain, string gpoDisplayName, string comment, DateTime timestamp, List<GPMPermission> permissions)
        {
            this.backupDir = backupDir;
            ID = id;
            GPOID = gpoId;
            GPODomain = gpoDomain;
            GPODisplayName = gpoDisplayName;
            Comment = comment ?? string.Empty;
            Timestamp = timestamp;
            Permissions = permissions;
        }

        public string ID { get; private set; }
        public string GPOID { get; private set; }
        public string GPODomain { get; private set; }
        public string GPODisplayName { get; private set; }
        public string Comment { get; private set; }
        public DateTime Timestamp { get; private set; }
        internal List<GPMPermission> Permissions { get; private set; }

        /// <summary>
        /// The report lists only the name, identifier, domain, permissions and this backup's ID,
        /// comment and time. The backup report from the Group Policy Management Console also
        /// describes the policy settings.
        /// </summary>
        public GPMResult GenerateReportToFile(GPMReportType type, string path)
        {
            List<KeyValuePair<string, string>> rows = GPMGPO.Describe(GPOID, GPODomain, GPODisplayName, Permissions);
            rows.Add(new KeyValuePair<string, string>("Backup", ID));
            rows.Add(new KeyValuePair<string, string>("Comment", Comment));
            rows.Add(new KeyValuePair<string, string>("Time", Timestamp.ToString(CultureInfo.InvariantCulture)));
            return ReportWriter.Write(type, path, GPODisplayName, rows);
        }

        /// <summary>
        /// Only bkupInfo.xml is written, so a backup here carries no policy settings to restore. A
        /// console backup also holds the settings themselves: Backup.xml, the settings report and
        /// the SYSVOL files.
        /// </summary>
        internal void Save()
        {
            string folder = Path.Combine(backupDir, ID);
            Directory.CreateDirectory(folder);
            using (XmlWriter writer = XmlWriter.Create(Path.Combine(folder, InfoFile), new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement("BackupInst");
                writer.WriteElementString("ID", ID);
                writer.WriteElementString("GPOGuid", GPOID);
                writer.WriteElementString("GPODomain", GPODomain);
                writer.WriteElementString("GPODisplayName", GPODisplayName);
                writer.WriteElementString("Comment", Comment);
                writer.WriteElementString("BackupTime", Timestamp.ToString("o", CultureInfo.InvariantCulture));
                foreach (GPMPermission permission in Permissions)
                {
                    writer.WriteStartElement("Permission");
                    writer.WriteAttributeString("trustee", permission.Trustee);
                    writer.WriteAttributeString("type", ((int)permission.Permission).ToString(CultureInfo.InvariantCulture));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>The backup a folder holds, or null when it holds none.</summary>
        internal static GPMBackup Load(string backupDir, string folder)
        {
            string file = Path.Combine(folder, InfoFile);
            if (!File.Exists(file))
            {
                return null;
            }
            XmlDocument document = new XmlDocument();
            document.Load(file);
            XmlElement root = document.DocumentElement;
            List<GPMPermission> permissions = new List<GPMPermission>();
            foreach (XmlElement permission in root.SelectNodes("Permission"))
            {
                permissions.Add(new GPMPermissionClass(permission.GetAttribute("trustee"), (GPMPermissionType)int.Parse(permission.GetAttribute("type"), CultureInfo.InvariantCulture), false));
            }
            return new GPMBackup(backupDir, root["ID"].InnerText, root["GPOGuid"].InnerText, root["GPODomain"].InnerText, root["GPODisplayName"].InnerText, root["Comment"].InnerText,
                DateTime.Parse(root["BackupTime"].InnerText, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind), permissions);
        }
    }
}
