/*
 * Wraps one scheduled job of a deployed workflow for display, taking most values from the
 * CTXWFScheduleInstance in ScheduledInstance. Name strips the prefix before the first dot of
 * FullName, and Version is parsed out of the assembly strong name. Status folds the Scheduled,
 * Disabled and Deleted flags into one JobStatus, which StatusText and DeployedBy then build on.
 * GetData copies the displayed values into a one-row DataTable. ID and DeploymentInstanceId read
 * ScheduledInstance without a null check, so it must be set before they or GetData are used.
 */
using System;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Tracking;
using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.Cmdlets;
using System.Text.RegularExpressions;
using DAL;
using System.Data;
using System.Globalization;
using Obrotro.WorkflowStudio.Helpers;

namespace UIHelper
{
    public class RuntimeJob : IDataConverter
    {
        private DateTime scheduledOn;
        /// <summary>
        /// Starts empty so Name can call IndexOf before FullName is set.
        /// </summary>
        private string fullname = "";
        private string deployedBy = "";

        public Guid ID { get { return ScheduledInstance.JobId; } }
        public CTXWFDeploymentInstance DeploymentInstance { get; set; }
        public Guid DeploymentInstanceId { get { return ScheduledInstance.DeploymentInstanceId; ; } }
        public string Name
        {
            get
            {
                // Defaulting to fullname if for some reason parsing not work
                int index = fullname.IndexOf('.');
                // Trims only when the first dot is past position 0. "Ns.Payroll" gives "Payroll"
                // and "A.B.C" gives "B.C", while ".Payroll" and "Payroll" come back unchanged.
                if (index > 0)
                {
                    return fullname.Substring(index + 1);
                }
                return fullname;
            }
        }

        public string FullName
        {
            get { return fullname; }
            set { fullname = value; }
        }
        
        public string Runtime { get; set; }

        /// <summary>
        /// Unlike ID, these read false when ScheduledInstance is null.
        /// </summary>
        public bool Disabled { get { return ScheduledInstance != null && ScheduledInstance.Disabled; } }
        public bool Scheduled { get { return ScheduledInstance != null && ScheduledInstance.Scheduled; } }
        public string Version
        {
            get
            {
                string pattern = @"(?<name>[^,]+),\s*Version=(?<version>[0-9.]+),\s*Culture=(?<culture>[^,]+),\s*PublicKeyToken=\S+";
                Regex r = new Regex(pattern, RegexOptions.IgnoreCase);
                Match m = r.Match(WorkflowStrongName);
                if (m.Success)
                {
                    return m.Groups["version"].Value;
                }

                return "";
            }
        }
        public byte[] ScheduledDetailBytes
        {
            get
            {
                return ScheduledInstance == null ? null : ScheduledInstance.ScheduleDetailBytes;
            }
        }

        public JobStatus Status
        {
            get
            {
                // The checks run in order, so later ones win. Deleted overrides everything,
                // Scheduled with Disabled gives Disabled, and Scheduled alone gives Scheduled.
                // Anything else, including a null ScheduledInstance, stays Deployed. Example:
                // Scheduled, Disabled and Deleted all true gives Deleted.
                JobStatus status = JobStatus.Deployed;
                if (ScheduledInstance != null)
                {
                    status = JobStatus.Deployed;
                    if (!ScheduledInstance.Scheduled)
                    {
                        status = JobStatus.Deployed;
                    }
                    if (ScheduledInstance.Scheduled && !ScheduledInstance.Disabled)
                    {
                        status = JobStatus.Scheduled;
                    }
                    if (ScheduledInstance.Scheduled && ScheduledInstance.Disabled)
                    {
                        status = JobStatus.Disabled;
                    }
                    if (ScheduledInstance.Deleted)
                    {
                        status = JobStatus.Deleted;
                    }
                }
                return status;
            }
        }

        // Scheduled; Disabled; Deployed; Deleted
        public string StatusText
        {
            get
            {
                string status = string.Empty;

                // A status without a case here yields an empty string.
                switch (Status)
                {
                    case JobStatus.Deployed:
                        status = Properties.Resources.Deployed;
                        break;
                    case JobStatus.Disabled:
                        status = Properties.Resources.Disabled;
                        break;
                    case JobStatus.Scheduled:
                        status = Properties.Resources.Scheduled;
                        break;
                    case JobStatus.Deleted:
                        status = Properties.Resources.Deleted;
                        break;
                }

                return status;
            }
        }

        public string DeployedBy
        {
            // Deleted jobs show no deployer.
            get { return Status == JobStatus.Deleted ? "" : deployedBy; }
            set { deployedBy = value; }
        }

        public DateTime ScheduledOn
        {
            get { return scheduledOn.ToLocalTime(); }
            set { scheduledOn = value; }
        }

        /// <summary>
        /// Shows the short Name wherever the job is turned into text.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        public string WorkflowStrongName { get; set; }
        public CTXWFScheduleInstance ScheduledInstance { get; set; }

        /// <summary>
        /// Builds a new one-row table on each call; the row is not added to dt.Rows. ID is stored
        /// as text, Status holds the localized StatusText rather than the enum, and ScheduledOn is
        /// in local time.
        /// </summary>
        public DataRow GetData()
        {
            DataTable dt = new DataTable();
            dt.Locale = CultureInfo.CurrentUICulture;

            dt.Columns.Add("ID", System.Type.GetType("System.String"));
            dt.Columns.Add("Name", System.Type.GetType("System.String"));
            dt.Columns.Add("Runtime", System.Type.GetType("System.String"));
            dt.Columns.Add("Status", System.Type.GetType("System.String"));
            dt.Columns.Add("DeployedBy", System.Type.GetType("System.String"));
            dt.Columns.Add("ScheduledOn", System.Type.GetType("System.DateTime"));
            DataRow dr = dt.NewRow();

            dr["ID"] = ID.ToString();
            dr["Name"] = Name;
            dr["Runtime"] = Runtime;
            dr["Status"] = StatusText;
            dr["DeployedBy"] = DeployedBy;
            dr["ScheduledOn"] = ScheduledOn;

            return dr;
        }

    }
}
