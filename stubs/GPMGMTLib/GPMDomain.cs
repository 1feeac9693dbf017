// Stand-in for GPMGMTLib's domain side: GPMDomain (the domain's group policy objects, searches,
// restores and scopes of management), GPMGPO (one group policy object with its display name,
// permissions, backup, copy and report) and GPMSOM (a container that policy objects are linked to).
// The objects are held in memory; nothing is written to a directory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;

namespace GPMGMTLib
{
    public interface GPMDomain
    {
        string Domain { get; }
        GPMGPO CreateGPO();
        GPMGPOCollection SearchGPOs(GPMSearchCriteria criteria);
        GPMResult RestoreGPO(GPMBackup backup, int flags, ref object progress, ref object cancel);
        GPMSOM GetSOM(string path);
    }

    public class GPMDomainClass : GPMDomain
    {
        private readonly List<GPMGPO> gpos = new List<GPMGPO>();
        private readonly Dictionary<string, GPMSOM> soms = new Dictionary<string, GPMSOM>(StringComparer.OrdinalIgnoreCase);

        internal GPMDomainClass(string domain)
        {
            Domain = domain;
        }

        public string Domain { get; private set; }

        public GPMGPO CreateGPO()
        {
            return Add(Guid.NewGuid().ToString("B").ToUpperInvariant(), "New Group Policy Object");
        }

        internal GPMGPO Add(string id, string displayName)
        {
            GPMGPO gpo = new GPMGPO(this, id, displayName);
            lock (gpos)
            {
                gpos.Add(gpo);
            }
            return gpo;
        }

        public GPMGPOCollection SearchGPOs(GPMSearchCriteria criteria)
        {
            GPMGPOCollectionClass found = new GPMGPOCollectionClass();
            lock (gpos)
            {
                foreach (GPMGPO gpo in gpos)
                {
                    if (criteria == null || ((GPMSearchCriteriaClass)criteria).Matches(gpo.ID, gpo.DisplayName))
                    {
                        found.Items.Add(gpo);
                    }
                }
            }
            return found;
        }

        /// <summary>Puts a backup's name and permissions back on the GPO of the same ID, creating it when gone.</summary>
        public GPMResult RestoreGPO(GPMBackup backup, int flags, ref object progress, ref object cancel)
        {
            // Only the display name and permissions come back, because the backup holds no
            // settings. The flags, progress and cancel arguments are never read here. The real
            // RestoreGPO takes flags and can run asynchronously when given a progress object.
            GPMSearchCriteriaClass byId = new GPMSearchCriteriaClass();
            byId.Add(GPMSearchProperty.gpoID, GPMSearchOperation.opEquals, backup.GPOID);
            GPMGPO gpo = null;
            foreach (GPMGPO existing in ((GPMGPOCollectionClass)SearchGPOs(byId)).Items)
            {
                gpo = existing;
            }
            if (gpo == null)
            {
                gpo = Add(backup.GPOID, backup.GPODisplayName);
            }
            gpo.DisplayName = backup.GPODisplayName;
            gpo.SetSecurityInfo(new GPMSecurityInfoClass(backup.Permissions));
            return new GPMResultClass(gpo);
        }

        /// <summary>A container of this domain, named by its distinguished name ("OU=x,DC=corp,DC=com").</summary>
        public GPMSOM GetSOM(string path)
        {
            if (path == null || !string.Equals(DomainOf(path), Domain, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException(string.Format("The container '{0}' is not in the domain '{1}'.", path, Domain));
            }
            string key = path.Replace(" ", string.Empty);
            lock (soms)
            {
                GPMSOM som;
                if (!soms.TryGetValue(key, out som))
                {
                    som = new GPMSOM(path);
                    soms.Add(key, som);
                }
                return som;
            }
        }

        /// <summary>The containers from the domain root down to the given one that already have links.</summary>
        internal List<GPMSOM> SomsAbove(string path)
        {
            List<GPMSOM> chain = new List<GPMSOM>();
            string key = path.Replace(" ", string.Empty);
            lock (soms)
            {
                while (key.Length > 0)
                {
                    GPMSOM som;
                    if (soms.TryGetValue(key, out som))
                    {
                        chain.Insert(0, som);
                    }
                    int comma = key.IndexOf(',');
                    key = comma < 0 ? string.Empty : key.Substring(comma + 1);
                }
            }
            return chain;
        }

        /// <summary>The DNS name that the DC= parts of a distinguished name spell.</summary>
        internal static string DomainOf(string distinguishedName)
        {
            List<string> parts = new List<string>();
            foreach (string part in distinguishedName.Split(','))
            {
                string trimmed = part.Trim();
                if (trimmed.StartsWith("DC=", StringComparison.OrdinalIgnoreCase))
                {
                    parts.Add(trimmed.Substring(3));
                }
            }
            return string.Join(".", parts.ToArray());
        }
    }

    public interface GPMGPOCollection : IEnumerable
    {
    }

    public class GPMGPOCollectionClass : GPMGPOCollection
    {
        internal readonly List<GPMGPO> Items = new List<GPMGPO>();

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    /// <summary>A container that group policy objects are linked to, in link order.</summary>
    public class GPMSOM
    {
        internal readonly List<GPMGPO> Links = new List<GPMGPO>();

        internal GPMSOM(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }

        /// <summary>Links the GPO at a 1-based position, or last for -1; a second link of one GPO fails.</summary>
        public void CreateGPOLink(int position, GPMGPO gpo)
        {
            // The real CreateGPOLink returns the new GPMGPOLink object. This one returns nothing,
            // so a caller gets no link to read or change afterwards.
            lock (Links)
            {
                foreach (GPMGPO linked in Links)
                {
                    if (GPMSearchCriteriaClass.SameId(linked.ID, gpo.ID))
                    {
                        throw new COMException("Cannot create a file when that file already exists.", unchecked((int)0x800700B7));
                    }
                }
                if (position == -1)
                {
                    Links.Add(gpo);
                }
                else if (position >= 1 && position <= Links.Count + 1)
                {
                    Links.Insert(position - 1, gpo);
                }
                else
                {
                    throw new ArgumentOutOfRangeException("position");
                }
            }
        }
    }

    public class GPMGPO
    {
        private readonly GPMDomainClass domain;
        private List<GPMPermission> permissions = new List<GPMPermission>();

        internal GPMGPO(GPMDomainClass domain, string id, string displayName)
        {
            this.domain = domain;
            ID = id;
            DisplayName = displayName;
        }

        public string ID { get; private set; }
        public string DisplayName { get; set; }
        public string DomainName { get { return domain.Domain; } }

        internal List<GPMPermission> Permissions
        {
            get { lock (this) { return new List<GPMPermission>(permissions); } }
        }

        public GPMSecurityInfo GetSecurityInfo()
        {
            return new GPMSecurityInfoClass(Permissions);
        }

        public void SetSecurityInfo(GPMSecurityInfo securityInfo)
        {
            lock (this)
            {
                permissions = new List<GPMPermission>(((GPMSecurityInfoClass)securityInfo).Entries);
            }
        }

        /// <summary>
        /// The GPO's security as a descriptor (owner and group Administrators, one allow entry per
        /// permission); the flags pick the parts as in SECURITY_INFORMATION (1 owner, 2 group, 4 DACL).
        /// </summary>
        public object GetSecurityDescriptor(int securityInformation)
        {
            SecurityIdentifier admins = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
            RawAcl dacl = null;
            if ((securityInformation & 4) != 0)
            {
                dacl = new RawAcl(GenericAcl.AclRevisionDS, permissions.Count);
                foreach (GPMPermission permission in Permissions)
                {
                    dacl.InsertAce(dacl.Count, new CommonAce(AceFlags.None, AceQualifier.AccessAllowed, AccessMask(permission.Permission), new SecurityIdentifier(permission.Trustee), false, null));
                }
            }
            ControlFlags control = ControlFlags.SelfRelative | (dacl != null ? ControlFlags.DiscretionaryAclPresent : ControlFlags.None);
            return new RawSecurityDescriptor(control, (securityInformation & 1) != 0 ? admins : null, (securityInformation & 2) != 0 ? admins : null, null, dacl);
        }

        private static int AccessMask(GPMPermissionType permission)
        {
            const int read = 0x20094;
            switch (permission)
            {
                case GPMPermissionType.permGPOApply: return read | 0x100;
                case GPMPermissionType.permGPOEdit: return read | 0x2F;
                case GPMPermissionType.permGPOEditSecurityAndDelete: return 0xF01FF;
                default: return read;
            }
        }

        /// <summary>Writes a backup into its own folder under backupDir; fails when backupDir is missing.</summary>
        public GPMResult Backup(string backupDir, string comment, ref object progress, ref object cancel)
        {
            if (string.IsNullOrEmpty(backupDir) || !Directory.Exists(backupDir))
            {
                return new GPMResultClass(null, string.Format("The backup folder '{0}' does not exist.", backupDir));
            }
            GPMBackup backup = new GPMBackup(backupDir, Guid.NewGuid().ToString("B").ToUpperInvariant(), ID, DomainName, DisplayName, comment, DateTime.Now, Permissions);
            backup.Save();
            return new GPMResultClass(backup);
        }

        /// <summary>
        /// Makes a new GPO in the target domain with this one's settings; flag 2 also copies the
        /// permissions. The new name is the given one, or "Copy of" this name.
        /// </summary>
        public GPMResult CopyTo(int flags, GPMDomain target, ref object displayName, ref object migrationTable, ref object progress, ref object cancel)
        {
            // The copy gets only a new ID, the name and, with flag 2, the permissions. No policy
            // settings are copied, and the migration table, progress and cancel arguments are
            // ignored. The real CopyTo copies the settings and applies a migration table when one
            // is given.
            string name = displayName as string;
            GPMGPO copy = ((GPMDomainClass)target).Add(Guid.NewGuid().ToString("B").ToUpperInvariant(), string.IsNullOrEmpty(name) ? "Copy of " + DisplayName : name);
            if ((flags & 2) != 0)
            {
                copy.SetSecurityInfo(GetSecurityInfo());
            }
            return new GPMResultClass(copy);
        }

        public GPMResult GenerateReportToFile(GPMReportType type, string path)
        {
            // The report holds only the name, identifier, domain and one row per permission. The
            // real GPO report also describes the policy settings and the GPO's links.
            return ReportWriter.Write(type, path, DisplayName, Describe(ID, DomainName, DisplayName, Permissions));
        }

        internal static List<KeyValuePair<string, string>> Describe(string id, string domain, string name, IEnumerable<GPMPermission> permissions)
        {
            List<KeyValuePair<string, string>> rows = new List<KeyValuePair<string, string>>();
            rows.Add(new KeyValuePair<string, string>("Name", name));
            rows.Add(new KeyValuePair<string, string>("Identifier", id));
            rows.Add(new KeyValuePair<string, string>("Domain", domain));
            foreach (GPMPermission permission in permissions)
            {
                rows.Add(new KeyValuePair<string, string>(permission.Trustee, permission.Permission.ToString()));
            }
            return rows;
        }
    }
}
