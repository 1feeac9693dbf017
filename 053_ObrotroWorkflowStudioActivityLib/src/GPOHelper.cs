using System;
using Obrotro.WorkflowStudio.Common;
using System.Workflow.ComponentModel.Compiler;
using GPMGMTLib;
using System.Collections.Generic;
using System.Security;
using System.Security.AccessControl;
using System.DirectoryServices;

using System.Collections.ObjectModel;
using System.Security.Principal;
using ActiveDs;

namespace Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy
{
    /// <summary>
    /// Static helper class to call GPMC API
    /// </summary>
    public static class GPOHelper
    {
        /// <summary>
        /// Validates the GPMC exist on the client
        /// </summary>
        /// <param name="errs"></param>
        public static void ValidateGPMCInstalled(ref ValidationErrorCollection errs)
        {
            try
            {
                // Creating the GPMC COM object fails when the console is not registered on this
                // machine. Any exception is reported as GPMC missing.
                GPMClass gpm = new GPMClass();
            }
            catch
            {
                errs.Add(new ValidationError("This activity requires Microsoft Group Policy Management Console (GPMC) to be installed.", 101));
            }
        }

        /// <summary>
        /// Gets the string version of the security descriptor for the GPO
        /// </summary>
        /// <param name="gpo"></param>
        /// <returns></returns>
        public static string GetStringSecurityDescriptor(GPMGMTLib.GPMGPO gpo)
        {
            // Get Binary version of Sec Desc
            int ALL_SECURITY_INFORMATION = 15;
            // 15 combines the owner, group, DACL and SACL flags (1, 2, 4 and 8).
            object oBinarySecDesc = gpo.GetSecurityDescriptor(ALL_SECURITY_INFORMATION);

            // Translate Security Descriptor into binary form
            ADsSecurityUtilityClass sectyUtility = new ADsSecurityUtilityClass();
            // Adapt from Active DS Type Library - ADsSDFormatEnum enumeration
            object Destination = sectyUtility.ConvertSecurityDescriptor(oBinarySecDesc, 
                                                                        1, // data format of source (ADS_SD_FORMAT_IID) 
                                                                        2  // data format of destination (ADS_SD_FORMAT_RAW) 
                                                                        );

            // Used only to parse the raw bytes into SDDL; it is not bound to any directory entry.
            ActiveDirectorySecurity ads = new ActiveDirectorySecurity();
            // !!!The binary data only contains security desc and not SACL.
            ads.SetSecurityDescriptorBinaryForm((byte[])Destination);

            // Get string version of Sec Desc
            string returnval = ads.GetSecurityDescriptorSddlForm(AccessControlSections.All);

            return returnval;
        }

        /// <summary>
        /// Attempts to convert an LDAP path to plain text domain
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetDomainDNSFromPath(string path)
        {
            string returnval = "";
            string text = path;
            // Turns the DC= components of an LDAP distinguished name into a dotted DNS name. For
            // example, "CN=Policies,CN=System,DC=corp,DC=example,DC=com" gives "corp.example.com".
            // Only components preceded by a comma are matched, so a leading DC= is not read. The
            // result is empty when neither ",DC=" nor ",dc=" occurs, and a null path throws here.
            int index = text.IndexOf(",DC=");

            if (index == -1)
            {
                // The lower-case form is searched only when no upper-case form remains in the
                // text.
                index = text.IndexOf(",dc=");
            }

            while (index != -1)
            {
                // Skip the four characters of ",DC=" so the text starts at the component value.
                text = text.Substring(index + 4);

                index = text.IndexOf(",DC=");

                if (index == -1)
                {
                    index = text.IndexOf(",dc=");
                }

                // While another component follows, this one is appended with a dot. The last
                // component is appended bare, and index is then -1, which ends the loop.
                if (index != -1)
                {
                    returnval += text.Substring(0, index);
                    returnval += ".";
                }
                else
                {
                    returnval += text;
                }
            }

            return returnval;
        }

        /// <summary>
        ///  Breaks down the GPO backups into sorted lists of their distinct values
        /// </summary>
        /// <param name="backupDir"></param>
        /// <param name="backupDomains"></param>
        /// <param name="backupNames"></param>
        /// <param name="backupGuids"></param>
        /// <param name="backupComments"></param>
        /// <param name="backupDates"></param>
        /// <param name="backupIds"></param>
        public static void GetListEntriesForBackups(string backupDir, ref string[] backupDomains, ref string[] backupNames, ref string[] backupGuids, ref string[] backupComments, ref string[] backupDates, ref string[] backupIds)
        {

            // With no directory the ref arrays are left exactly as passed in.
            if (string.IsNullOrEmpty(backupDir))
            {
                return;
            }

            List<string> domains = new List<string>();
            List<string> names = new List<string>();
            List<string> guids = new List<string>();
            List<string> comments = new List<string>();
            List<string> dates = new List<string>();
            List<string> ids = new List<string>();

            // GetBackupList swallows failures, so an unreadable directory gives empty arrays
            // rather than an exception.
            Collection<GPMBackup> gpmBackupList = GetBackupList(backupDir);

            foreach (GPMBackup backup in gpmBackupList)
            {
                // Contains is case-sensitive, so values that differ only in case are listed
                // separately.
                if (!comments.Contains(backup.Comment))
                {
                    comments.Add(backup.Comment);
                }

                if (!dates.Contains(backup.Timestamp.ToShortDateString()))
                {
                    dates.Add(backup.Timestamp.ToShortDateString());
                }

                if (!domains.Contains(backup.GPODomain))
                {
                    domains.Add(backup.GPODomain);
                }

                if (!guids.Contains(backup.GPOID))
                {
                    guids.Add(backup.GPOID);
                }

                if (!ids.Contains(backup.ID))
                {
                    ids.Add(backup.ID);
                }

                if (!names.Contains(backup.GPODisplayName))
                {
                    names.Add(backup.GPODisplayName);
                }
            }


            domains.Sort();
            backupDomains = domains.ToArray();

            names.Sort();
            backupNames = names.ToArray();

            guids.Sort();
            backupGuids = guids.ToArray();

            comments.Sort();
            backupComments = comments.ToArray();

            // The dates are already short date strings, so they sort as text, not chronologically.
            dates.Sort();
            backupDates = dates.ToArray();


            ids.Sort();
            backupIds = ids.ToArray();
        }

        /// <summary>
        /// Filters the GPO Backup list based on the parameters
        /// </summary>
        /// <param name="gpmBackupList"></param>
        /// <param name="backupDomain"></param>
        /// <param name="backupName"></param>
        /// <param name="backupGuid"></param>
        /// <param name="backupComment"></param>
        /// <param name="backupDateTime"></param>
        /// <param name="backupId"></param>
        /// <returns></returns>
        public static Collection<GPMBackup> FilterBackupList(Collection<GPMBackup> gpmBackupList, string backupDomain, string backupName, string backupGuid, string backupComment, string backupDateTime, string backupId)
        {
            // A null list throws here rather than returning empty.
            if (gpmBackupList.Count == 0)
            {
                return new Collection<GPMBackup>();
            }

            Collection<GPMBackup> filteredList = new Collection<GPMBackup>();

            foreach (GPMBackup backup in gpmBackupList)
            {
                bool meetsFilterCriteria = true;

                // Check domain
                if (!string.IsNullOrEmpty(backupDomain))
                {
                    // Each non-empty filter must match exactly, ignoring case. Empty or null
                    // filters are skipped.
                    if (string.Compare(backupDomain, backup.GPODomain, true) != 0)
                    {
                        meetsFilterCriteria = false;
                    }
                }

                // Check name
                if (!string.IsNullOrEmpty(backupName))
                {
                    if (string.Compare(backupName, backup.GPODisplayName, true) != 0)
                    {
                        meetsFilterCriteria = false;
                    }
                }

                // Check guid
                if (!string.IsNullOrEmpty(backupGuid))
                {
                    if (string.Compare(backupGuid, backup.GPOID, true) != 0)
                    {
                        meetsFilterCriteria = false;
                    }
                }

                // Check comment
                if (!string.IsNullOrEmpty(backupComment))
                {
                    if (string.Compare(backupComment, backup.Comment, true) != 0)
                    {
                        meetsFilterCriteria = false;
                    }
                }

                // Check id
                if (!string.IsNullOrEmpty(backupId))
                {
                    if (string.Compare(backupId, backup.ID, true) != 0)
                    {
                        meetsFilterCriteria = false;
                    }
                }

                // Check date
                if (!string.IsNullOrEmpty(backupDateTime))
                {
                    meetsFilterCriteria = false;

                    DateTime backupDateTimeFilter = DateTime.Now;
                    DateTime backupDateTimeBackup = DateTime.Now;

                    bool filterDateTimeSet = false;
                    bool backupDateTimeSet = false;

                    try
                    {
                        backupDateTimeFilter = System.DateTime.Parse(backupDateTime);
                        filterDateTimeSet = true;
                    }
                    catch
                    {
                        // Just noop - can't parse the filter date - don't include item
                    }

                    try
                    {
                        // Timestamp is read from the COM object and may throw. A backup whose time
                        // cannot be read never matches a date filter.
                        backupDateTimeBackup = backup.Timestamp;
                        backupDateTimeSet = true;
                    }
                    catch
                    {
                        // Just noop - can't get backup time - don't include item - might not have permissions
                    }

                    if (backupDateTimeSet)
                    {
                        if (filterDateTimeSet)
                        {
                            // Both sides are reduced to the current culture's short date string,
                            // so the time of day is ignored. The filter text is also parsed with
                            // the current culture.
                            if (string.Compare(backupDateTimeBackup.ToShortDateString(), backupDateTimeFilter.ToShortDateString()) == 0)
                            {
                                meetsFilterCriteria = true;
                            }

                        }
                    }
                }

                // Only the newest backup of each GPO id is kept, with ids compared ignoring case.
                // A later backup with an equal or older timestamp is dropped, so ties keep the one
                // seen first.
                if (meetsFilterCriteria)
                {
                    // Keep only the most recent backup of each GPO
                    int replaceIndex = -1;
                    bool found = false;
                    bool addBackup = true;

                    for (int index = 0; index < filteredList.Count && !found; index++)
                    {
                        GPMBackup existing = filteredList[index];

                        if (string.Compare(existing.GPOID, backup.GPOID, true) == 0)
                        {
                            found = true;

                            if (DateTime.Compare(existing.Timestamp, backup.Timestamp) < 0)
                            {
                                replaceIndex = index;
                            }
                            else
                            {
                                addBackup = false;
                            }
                        }
                    }

                    if (replaceIndex != -1)
                    {
                        // The older backup is removed and the newer one appended at the end, so
                        // the result is not in input order.
                        filteredList.RemoveAt(replaceIndex);
                    }

                    if (addBackup)
                    {
                        // We meet it
                        filteredList.Add(backup);
                    }
                }
            }

            return filteredList;
        }

        /// <summary>
        /// Returns all the GPOs within a specific Backup Dir
        /// </summary>
        /// <param name="backupDir"></param>
        /// <returns></returns>
        public static Collection<GPMBackup> GetBackupList(string backupDir)
        {
            Collection<GPMBackup> list = new Collection<GPMBackup>();

            // Every failure, including a missing directory or absent GPMC, is swallowed. The
            // caller receives whatever backups were collected before the error, possibly none.
            try
            {
                if (string.IsNullOrEmpty(backupDir))
                {
                    return new Collection<GPMBackup>();
                }
              
                // Use GPMC to open the backup directory
                GPMClass gm = new GPMClass();
                GPMBackupDir gpmBackupDir = gm.GetBackupDir(backupDir);

                // Criteria with no conditions match every backup in the directory.
                GPMSearchCriteriaClass gsc = (GPMSearchCriteriaClass)gm.CreateSearchCriteria();

                GPMBackupCollection backupList = gpmBackupDir.SearchBackups(gsc);

                foreach (GPMBackup backup in backupList)
                {
                    list.Add(backup);
                }
            }
            catch
            {
            }

            return list;
        }

        /// <summary>
        /// Returns all GPO IDs
        /// </summary>
        /// <param name="gpoObjects"></param>
        /// <returns></returns>
        public static string[] GetListEntriesForGuids(Collection<GPMGMTLib.GPMGPO> gpoObjects)
        {
            if (gpoObjects.Count == 0)
            {
                return new string[0];
            }

            // Create an array of object ids
            IList<string> itemList = new List<string>();
            foreach (GPMGMTLib.GPMGPO item in gpoObjects)
            {
                // Ids are not de-duplicated, unlike names.
                itemList.Add(item.ID);

            }
            // Return the list in an array sorted
            string[] arrItemList = new string[itemList.Count];
            itemList.CopyTo(arrItemList, 0);
            // Array.Sort orders the strings by the current culture's rules.
            Array.Sort(arrItemList);
            return arrItemList;
        }

        /// <summary>
        /// Returns all GPO names
        /// </summary>
        /// <param name="gpoObjects"></param>
        /// <returns></returns>
        public static string[] GetListEntriesForNames(Collection<GPMGMTLib.GPMGPO> gpoObjects)
        {
            if (gpoObjects.Count == 0)
            {
                return new string[0];
            }

            // Create an array of object names
            IList<string> itemList = new List<string>();
            foreach (GPMGMTLib.GPMGPO item in gpoObjects)
            {
                // Names are de-duplicated case-sensitively, so two GPOs with the same display name
                // give one entry.
                if (!itemList.Contains(item.DisplayName))
                {
                    itemList.Add(item.DisplayName);
                }
            }
            // Return the list in an array sorted by name
            string[] arrItemList = new string[itemList.Count];
            itemList.CopyTo(arrItemList, 0);
            Array.Sort(arrItemList);
            return arrItemList;
        }

        /// <summary>
        /// Calls GetGPOList with null name and guid
        /// </summary>
        /// <param name="domain"></param>
        /// <returns></returns>
        public static Collection<GPMGPO> GetGPOList(string domain)
        {
            return GetGPOList(domain, null, null);
        }
            
        /// <summary>
        /// Returns all domain GPOs, optionally filtered by name or guid
        /// </summary>
        /// <param name="domain"></param>
        /// <param name="name"></param>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static Collection<GPMGPO> GetGPOList(string domain, string name, string guid)
        {
            Collection<GPMGPO> list = new Collection<GPMGPO>();
            // Errors such as an unreachable domain are swallowed and give an empty list, which
            // GetGPO then reports as no GPO found.
            try
            {
                if (String.IsNullOrEmpty(domain))
                {
                    return new Collection<GPMGPO>();
                }

                // Use GPMC to find the domain the GPOs are in
                GPMClass gpm = new GPMClass();

                // UseAnyDC lets GPMC bind to any available domain controller.
                GPMDomainClass gpmDomain = (GPMDomainClass)gpm.GetDomain(domain, string.Empty, gpm.GetConstants().UseAnyDC);

                GPMSearchCriteriaClass gsc = (GPMSearchCriteriaClass)gpm.CreateSearchCriteria();

                // If the user was looking for a particular guid or name, return that - GUID overrides Display Name if they pass both
                if (!string.IsNullOrEmpty(guid))
                {
                    // Only one condition is added, so a guid search ignores the name entirely.
                    gsc.Add(GPMSearchProperty.gpoID, GPMSearchOperation.opEquals, guid);
                }
                else if (!string.IsNullOrEmpty(name))
                {
                    gsc.Add(GPMSearchProperty.gpoDisplayName, GPMSearchOperation.opEquals, name);
                }

                // Now get list, return objects for lower level calls to fill rest of properties
                GPMGPOCollectionClass gpmGPOCollection = (GPMGPOCollectionClass)gpmDomain.SearchGPOs(gsc);

                System.Collections.IEnumerator enumGPOCollection = gpmGPOCollection.GetEnumerator();
                while (enumGPOCollection.MoveNext())
                {
                    list.Add((GPMGPO)enumGPOCollection.Current);
                }
            }
            catch
            {
            }

            return list;

        }


        /// <summary>
        ///  Returns a GPO based - MUST specify a display name or a guid (the guid takes precedence if both are specified)
        /// </summary>
        /// <param name="domain"></param>
        /// <param name="name"></param>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static GPMGPO GetGPO(string domain, string name, string guid)
        {
            // First, see if they specified a guid and/or a name
            if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(guid))
            {
                throw new ArgumentException(string.Format("You must specify a name or a Guid to find a matching GPO"));
            }

            GPMGPO matchingGPO = null;

            Collection<GPMGPO> gpos = GetGPOList(domain, name, guid);

            // Now, depending on what they passed us, ensure that there is a unique object based on the args they passed us
            if (gpos.Count == 0)
            {
                if (string.IsNullOrEmpty(guid))
                {
                    throw new ArgumentException(string.Format("No GPO found in domain '{0}' with a display name of '{1}'.", domain, name));
                }
                else
                {
                    throw new ArgumentException(string.Format("No GPO found in domain '{0}' with a Guid of '{1}'.", domain, guid));

                }
            }
            else if (gpos.Count == 1)
            {
                // Found an object
                System.Collections.IEnumerator enumGPOCollection = gpos.GetEnumerator();
                // The collection holds exactly one item here, so the loop assigns it once.
                while (enumGPOCollection.MoveNext())
                {
                    matchingGPO = (GPMGPO)enumGPOCollection.Current;
                }
            }
            else
            {
                // Found more than one
                throw new ArgumentException(string.Format("Mulitple GPOs found in domain '{0}' with a display name of '{1}'.", domain, name));
            }

            return matchingGPO;
        }

        /// <summary>
        /// Validates the domain passed to it for a valid GPO use
        /// </summary>
        /// <param name="domain"></param>
        /// <returns></returns>
        public static bool IsValidDomain(string domain)
        {
            // Values for which StringContainsBindingString is true are rejected without contacting
            // GPMC.
            if (String.IsNullOrEmpty(domain) || Common.GlobalUtilities.StringContainsBindingString(domain))
            {
                // Don't even check GPMC if they didn't pass us a domain
                return false;
            }

            try
            {
                GPMClass gpm = new GPMClass();
                // Binding to the domain is the validity test. Any exception, such as no reachable
                // domain controller, counts as invalid.
                GPMDomainClass gpmDomain = (GPMDomainClass)gpm.GetDomain(domain, string.Empty, gpm.GetConstants().UseAnyDC);
            }
            catch
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// This class acts as type converter for Planning Options to simplify selecting the
    /// property's value in the Workflow Studio
    /// </summary>
    class RSoPPlanningOptionsConverter : System.ComponentModel.ExpandableObjectConverter
    {
        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context,
    System.Type destinationType)
        {
            if (destinationType == typeof(RSoPPlanningOptions))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context,
           System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if ((destinationType == typeof(string)) && (value is RSoPPlanningOptions))
            {
                RSoPPlanningOptions rsop = (RSoPPlanningOptions)value;
                string tempValues = "";

                if (rsop.AssumeLoopbackMerge)
                {
                    tempValues += "Assume Loopback Merge, ";
                }

                if (rsop.AssumeLoopbackReplace)
                {
                    tempValues += "Assume Loopback Replace, ";
                }

                if (rsop.AssumeSlowLink)
                {
                    tempValues += "Assume Slow Link, ";
                }

                if (rsop.ComputerSettings)
                {
                    tempValues += "Computer Settings, ";
                }

                if (rsop.UserSettings)
                {
                    tempValues += "User Settings, ";
                }

                if (tempValues.Length > 0)
                {
                    // Drops the trailing ", " left by the last flag. For example, Merge plus User
                    // Settings gives "Assume Loopback Merge, User Settings". With no flag set the
                    // result is an empty string.
                    tempValues = tempValues.Substring(0, tempValues.Length - 2);
                }

                return tempValues;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context,
          Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                string rsop = (string)value;
                RSoPPlanningOptions planningOptions = new RSoPPlanningOptions();

                // Flags are read by case-sensitive substring search, so order and separators do
                // not matter and unknown text is ignored. An empty string clears every flag.
                planningOptions.AssumeLoopbackMerge = rsop.Contains("Assume Loopback Merge");
                planningOptions.AssumeLoopbackReplace = rsop.Contains("Assume Loopback Replace");
                planningOptions.AssumeSlowLink = rsop.Contains("Assume Slow Link");
                planningOptions.ComputerSettings = rsop.Contains("Computer Settings");
                planningOptions.UserSettings = rsop.Contains("User Settings");

                return planningOptions;
            }

            return base.ConvertFrom(context, culture, value);
        }
    }
}
