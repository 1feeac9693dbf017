/*
 * Reports whether a named workflow version is deployed and, if it is, on which servers.
 * ProcessRecord builds and opens the provider the same way as the other store cmdlets, then asks
 * DeploymentCacheItems.IsWorkflowDeployed using WorkflowName, Version and the LatestVersion
 * switch. It writes the boolean result. When the result is true, SetDeployedToServers fills
 * DeployedToServers from a fresh query of all cache items, and that list is written as a second
 * object.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    using System.Collections.Generic;
    using System.Management.Automation;
    using System;
    using System.Diagnostics;
    using DAL;
    using Obrotro.WorkflowStudio.Helpers;

    [Cmdlet(VerbsCommon.Get, "IsWorkflowDeployed")]
    public class GetIsWorkflowDeployedCommand : PSCmdlet
    {
        private IDALProvider datastore;

        private string workflowName;
        private string version;
        /// <summary>
        /// This backs the LatestVersion switch. SwitchParameter converts to and from bool, so the
        /// getter and setter can use this field directly.
        /// </summary>
        private bool latestVersion;
        /// <summary>
        /// This is filled only by SetDeployedToServers, and only when the workflow is deployed.
        /// Otherwise it keeps its earlier value, which is null on a new instance.
        /// </summary>
        private List<string> deployedToServers;

        /// <summary>
        /// This property has no Parameter attribute, so it is set only by ProcessRecord's fallback
        /// or by code that holds the cmdlet object.
        /// </summary>
        public IDALProvider DataStore
        {
            get { return this.datastore; }
            set { this.datastore = value; }
        }

        [Parameter(Mandatory = true)]
        public string WorkflowName{ get { return this.workflowName; } set { this.workflowName = value; } }

        [Parameter(Mandatory = false)]
        public string Version { get { return this.version; } set { this.version = value; } }

        [Parameter(Mandatory = false)]
        public SwitchParameter LatestVersion { get { return this.latestVersion; } set { this.latestVersion = value; } }

        public List<string> DeployedToServers { get { return this.deployedToServers; } set { this.deployedToServers = value; } }

        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, EventID.GetProjectBegin);
            base.BeginProcessing();
        }


        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, EventID.GetProjectEnd);
            base.EndProcessing();
        }


        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);
            if (this.DataStore == null)
            {
                string dbname, dataStore;
                dbname = (string)SessionState.PSVariable.GetValue(WFStore.Properties.Resources.DS_CONN_DBNAME);
                dataStore = (string)SessionState.PSVariable.GetValue(WFStore.Properties.Resources.DS_CONN_DATASTORE);

                if (dbname == null || dataStore == null)
                {
                    ErrorRecord er = new ErrorRecord(new ArgumentException(), WFStore.Properties.Resources.ERR_PARAM_NODSCONNSTR_ADDPROJECT, ErrorCategory.InvalidArgument, this.DataStore);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.GetProjectNoDSConnection, WFStore.Properties.Resources.ERR_PARAM_NODSCONNSTR_ADDPROJECT, er.ToString());
                    WriteError(er);
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                this.DataStore = CommonCmdletFunctions.GetProvider(dbname, dataStore);
            }

            try
            {
                this.DataStore.Open();
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, TraceEventType.Error, ex, EventID.GeneralError);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                throw ex;
            }
            DeploymentCacheItems deployedProjects = new DeploymentCacheItems(DataStore);
            bool isDeployed = deployedProjects.IsWorkflowDeployed(this.workflowName, this.version, this.latestVersion);

            // If the check recorded errors, the store is closed and the record ends. Nothing is
            // written to the pipeline or to the error stream.
            if (deployedProjects.Errors.Count > 0)
            {
                this.DataStore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.GetProjectAssemblyComplete, null);

            // A bool is not a collection, so the enumerate flag changes nothing here and the value
            // goes out as one object.
            base.WriteObject(isDeployed, true);

            if (isDeployed)
            {
                SetDeployedToServers();
                // Without enumeration the whole List<string> is one pipeline object. A deployed
                // workflow therefore yields two objects: true, then the server list.
                base.WriteObject(this.deployedToServers);
            }

            this.DataStore.Close();
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
        }

        /// <summary>
        /// Collects the server of every cache item whose workflow name and version equal the
        /// requested ones, ignoring case. For example, "Billing" and "1.0" match an item with
        /// "billing" and "1.0". With LatestVersion the version is the store's latest one, which
        /// IsWorkflowDeployed checked. A null Version matches only items whose Version is also
        /// null. A server is added once for each matching item, so it can appear more than once.
        /// </summary>
        private void SetDeployedToServers()
        {
            string deployedVersion = this.version;
            if (this.latestVersion)
            {
                Workflows latest = new Workflows(DataStore);
                // The query is called on latest and also receives latest as its argument, and the
                // result is read from latest[0]. If the query returns nothing, deployedVersion
                // stays the Version parameter.
                latest.QueryForLatestVersion(latest, this.workflowName);
                if (latest.Count > 0)
                {
                    deployedVersion = latest[0].Version;
                }
            }

            DeploymentCacheItems deployedProjects = new DeploymentCacheItems(DataStore);
            deployedProjects.QueryAll();
            // The list is created anew on each call, so servers from an earlier record are
            // dropped.
            deployedToServers = new List<string>();

            foreach(DeploymentCacheItem dcItem in deployedProjects)
            {
                if(String.Compare(this.workflowName, dcItem.WorkflowName, StringComparison.OrdinalIgnoreCase) == 0 &&
                    String.Compare(deployedVersion, dcItem.Version, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    deployedToServers.Add(dcItem.Server);
                }
            }
        }

    }
}
