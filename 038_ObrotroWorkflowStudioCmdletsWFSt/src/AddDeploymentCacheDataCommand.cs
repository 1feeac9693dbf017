/*
 * Adds a caller-supplied list of deployment cache items to the data store as new rows.
 * ProcessRecord rejects a null or empty list. When no DataStore is passed, it builds a provider
 * from two session variables. It then opens the store, marks each item as Added, puts it in a
 * collection bound to that provider and submits the collection. After submitting, it checks the
 * collection's Errors list, and it closes the store on both the success path and the
 * submit-failure path. BeginProcessing and EndProcessing wrap every pipeline record in one trace
 * activity.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Management.Automation;
    using Obrotro.WorkflowStudio.Helpers;
    using Obrotro.WorkflowStudio.Cmdlets.WFStore.Properties;

    /// <summary>
    /// Add Deployment Manager Cache Data
    /// </summary>
    [Cmdlet(VerbsCommon.Add, "DeploymentCacheData")]
    public class AddDeploymentCacheDataCommand : PSCmdlet
    {
        /// <summary>
        /// Comes from the parameter or the pipeline; when it is null, ProcessRecord assigns a
        /// provider built from session variables through the DataStore property, so later records
        /// in the same pipeline reuse that provider.
        /// </summary>
        private DAL.IDALProvider datastore;
        /// <summary>
        /// Binding requires the parameter, but an empty list still binds, so ProcessRecord checks
        /// Count itself.
        /// </summary>
        private List<DAL.DeploymentCacheItem> cacheItems;

        /// <summary>
        /// Gets or sets the DataStore property for cmdlet.  Used to specify the connection to the DataStore.
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = false)]
        public DAL.IDALProvider DataStore
        {
            get { return this.datastore; }
            set { this.datastore = value; }
        }

        /// <summary>
        /// Specifies the cache items to be added
        /// </summary>
        [Parameter(Mandatory = true)]
        public List<DAL.DeploymentCacheItem> CacheItems
        {
            get { return this.cacheItems; }
            set { this.cacheItems = value; }
        }

        /// <summary>
        /// Runs the initialization functionality for the cmdlet
        /// </summary>
        protected override void BeginProcessing()
        {
            // PowerShell calls BeginProcessing once before any ProcessRecord call, so the activity
            // started here spans every record, and EndProcessing stops it with the same activity
            // number.
            TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, 1524);
            base.BeginProcessing();
        }

        /// <summary>
        /// Runs cleanup functionality for the cmdlet
        /// </summary>
        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, 1524);
            base.EndProcessing();
        }

        /// <summary>
        /// Runs main functionality for construction of the object and its persistence
        /// </summary>
        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);
            // A null or empty list is reported as a non-terminating error and the method returns
            // before the store is touched, so nothing needs closing.
            if (this.cacheItems == null || this.cacheItems.Count == 0)
            {
                var errornoname = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NONAME_ADDPROJECT, ErrorCategory.InvalidArgument, null);
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NONAME_ADDPROJECT, errornoname.ToString());
                this.WriteError(errornoname);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            if (this.DataStore == null)
            {
                string dataStoreName = null;
                string dataStoreServer = null;
                dataStoreName = (string)this.SessionState.PSVariable.GetValue(Resources.DS_CONN_DBNAME);
                dataStoreServer = (string)this.SessionState.PSVariable.GetValue(Resources.DS_CONN_DATASTORE);
                // Both session variables must be set; if either is missing, no provider is built
                // and nothing is opened.
                if (dataStoreName == null || dataStoreServer == null)
                {
                    var errornopsvariables = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NODSCONNSTR_ADDPROJECT, ErrorCategory.InvalidArgument, this.DataStore);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NODSCONNSTR_ADDPROJECT, errornopsvariables.ToString());
                    this.WriteError(errornopsvariables);
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                this.DataStore = CommonCmdletFunctions.GetProvider(dataStoreName, dataStoreServer);
            }

            try
            {
                // A failure to open is traced and rethrown, so it leaves ProcessRecord as an
                // exception instead of an error record.
                this.DataStore.Open();
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, System.Diagnostics.TraceEventType.Error, ex, EventID.GeneralError);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                throw ex;
            }

            DAL.DeploymentCacheItems collection = new DAL.DeploymentCacheItems(this.DataStore);

            foreach (DAL.DeploymentCacheItem cacheItem in this.cacheItems)
            {
                // The caller's own item objects get the Added state, so they stay changed even if
                // the submission below reports errors.
                cacheItem.RowState = DataRowState.Added;
                collection.Add(cacheItem);
            }

            collection.SubmitChanges();
            // On failure an error record is traced and written, then the store is closed.
            if (collection.Errors.Count > 0)
            {
                var errorsubmit = new ErrorRecord(new InvalidOperationException("One or more deployment cache items could not be saved."), "AddDeploymentCacheDataFailed", ErrorCategory.WriteError, this.cacheItems);
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, "AddDeploymentCacheDataFailed", errorsubmit.ToString());
                this.WriteError(errorsubmit);
                this.DataStore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            // Success path: trace, then close the store that was opened above.
            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13059, null);
            this.DataStore.Close();
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
        }
    }
}
