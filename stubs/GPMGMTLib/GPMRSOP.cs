// Stand-in for GPMGMTLib's resultant set of policy (RSoP) object. Planning mode works out, from
// the in-memory domains, which linked policy objects would reach the given containers (domain root
// first, the container itself last); security filtering is not weighed, as no directory resolves
// the accounts' groups. Logging mode reads logged data of this machine only: its one user is the
// account running the process; any other computer cannot be reached.
using System;
using System.Collections.Generic;

namespace GPMGMTLib
{
    public interface IGPMRSOP
    {
        string PlanningComputer { get; set; }
        string PlanningComputerSOM { get; set; }
        string PlanningDomainController { get; set; }
        string PlanningSiteName { get; set; }
        string PlanningUser { get; set; }
        string PlanningUserSOM { get; set; }
        int PlanningFlags { get; set; }
        string LoggingComputer { get; set; }
        string LoggingUser { get; set; }
        int LoggingFlags { get; set; }
        object LoggingEnumerateUsers();
        void CreateQueryResults();
        void ReleaseQueryResults();
        GPMResult GenerateReportToFile(GPMReportType type, string path);
    }

    public class GPMTrustee
    {
        public string TrusteeName { get; internal set; }
        public string TrusteeDomain { get; internal set; }
        public string TrusteeSid { get; internal set; }
        public int TrusteeType { get; internal set; }
        public string TrusteeDSPath { get; internal set; }
    }

    public class GPMRSOPClass : IGPMRSOP
    {
        private const int NoComputer = 0x10000;
        private const int NoUser = 0x20000;
        private readonly GPMRSOPMode mode;
        private List<KeyValuePair<string, string>> results;

        internal GPMRSOPClass(GPMRSOPMode mode)
        {
            this.mode = mode;
        }

        public string PlanningComputer { get; set; }
        public string PlanningComputerSOM { get; set; }
        public string PlanningDomainController { get; set; }
        public string PlanningSiteName { get; set; }
        public string PlanningUser { get; set; }
        public string PlanningUserSOM { get; set; }
        public int PlanningFlags { get; set; }
        public string LoggingComputer { get; set; }
        public string LoggingUser { get; set; }
        public int LoggingFlags { get; set; }

        private void CheckLoggingComputer()
        {
            string computer = LoggingComputer;
            if (!string.IsNullOrEmpty(computer) && computer != "." && !string.Equals(computer, "localhost", StringComparison.OrdinalIgnoreCase)
                && !string.Equals(computer.Split('.')[0], Environment.MachineName, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException(string.Format("The computer '{0}' cannot be reached for its logged policy data.", computer));
            }
        }

        public object LoggingEnumerateUsers()
        {
            CheckLoggingComputer();
            // TrusteeSid and TrusteeDSPath are left empty here, while the library's trustees carry
            // the account's SID and directory path.
            GPMTrustee user = new GPMTrustee { TrusteeName = Environment.UserName, TrusteeDomain = Environment.UserDomainName, TrusteeSid = string.Empty, TrusteeType = 1, TrusteeDSPath = string.Empty };
            return new object[] { user };
        }

        public void CreateQueryResults()
        {
            List<KeyValuePair<string, string>> rows = new List<KeyValuePair<string, string>>();
            if (mode == GPMRSOPMode.rsopLogging)
            {
                CheckLoggingComputer();
                rows.Add(new KeyValuePair<string, string>("Computer", string.IsNullOrEmpty(LoggingComputer) ? Environment.MachineName : LoggingComputer));
                rows.Add(new KeyValuePair<string, string>("User", LoggingUser));
                rows.Add(new KeyValuePair<string, string>("Computer settings", ((LoggingFlags & NoComputer) == 0).ToString()));
                rows.Add(new KeyValuePair<string, string>("User settings", ((LoggingFlags & NoUser) == 0).ToString()));
            }
            else
            {
                rows.Add(new KeyValuePair<string, string>("Domain controller", PlanningDomainController));
                rows.Add(new KeyValuePair<string, string>("Site", PlanningSiteName));
                rows.Add(new KeyValuePair<string, string>("Slow link", ((PlanningFlags & 0x1) != 0).ToString()));
                rows.Add(new KeyValuePair<string, string>("Loopback", (PlanningFlags & 0x2) != 0 ? "Merge" : (PlanningFlags & 0x4) != 0 ? "Replace" : "None"));
                if ((PlanningFlags & NoComputer) == 0)
                {
                    AddPlanned(rows, "Computer", PlanningComputer, PlanningComputerSOM);
                }
                if ((PlanningFlags & NoUser) == 0)
                {
                    AddPlanned(rows, "User", PlanningUser, PlanningUserSOM);
                }
            }
            results = rows;
        }

        /// <summary>Lists the GPOs linked from the domain root down to the container, in the order they apply.</summary>
        private void AddPlanned(List<KeyValuePair<string, string>> rows, string side, string account, string som)
        {
            rows.Add(new KeyValuePair<string, string>(side, account));
            string domainName = !string.IsNullOrEmpty(som) ? GPMDomainClass.DomainOf(som)
                : PlanningDomainController != null && PlanningDomainController.Contains(".") ? PlanningDomainController.Substring(PlanningDomainController.IndexOf('.') + 1) : null;
            GPMDomainClass domain = GPMClass.FindDomain(domainName);
            if (domain == null)
            {
                return;
            }
            string path = !string.IsNullOrEmpty(som) ? som : "DC=" + domainName.Replace(".", ",DC=");
            // Only links on the containers from the domain root down to the given container are
            // gathered. Site links, enforced links, blocked inheritance and WMI filters, which
            // real planning weighs, play no part.
            foreach (GPMSOM container in domain.SomsAbove(path))
            {
                foreach (GPMGPO gpo in container.Links.ToArray())
                {
                    rows.Add(new KeyValuePair<string, string>(side + " policy", gpo.DisplayName + " " + gpo.ID));
                }
            }
        }

        public void ReleaseQueryResults()
        {
            results = null;
        }

        public GPMResult GenerateReportToFile(GPMReportType type, string path)
        {
            if (results == null)
            {
                return new GPMResultClass(null, "There are no query results: CreateQueryResults has not been called.");
            }
            return ReportWriter.Write(type, path, mode == GPMRSOPMode.rsopPlanning ? "Group Policy Modeling" : "Group Policy Results", results);
        }
    }
}
