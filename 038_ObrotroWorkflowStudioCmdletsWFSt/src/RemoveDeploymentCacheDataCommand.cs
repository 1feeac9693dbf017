/*
 * Deletes all deployment cache entries stored for one server name, through a data store provider.
 * BeginProcessing and EndProcessing wrap the invocation in a trace activity. ProcessRecord runs
 * once per pipeline input: it checks the server name and resolves the provider from the DataStore
 * parameter or from two session variables. It then opens the store, runs
 * DeploymentCacheItems.DeleteAllDeploymentCacheForServer and closes the store again. Problems with
 * the server name, the connection variables or the delete are reported as non-terminating errors,
 * while a failure to open the store is rethrown.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    using System;
    using System.Diagnostics;
    using System.Management.Automation;
    using Obrotro.WorkflowStudio.Cmdlets.WFStore.Properties;
    using DAL;
    using Obrotro.WorkflowStudio.Helpers;

    /// <summary>
    /// Removes the deployment cache data of a server.
    /// </summary>
    [Cmdlet(VerbsCommon.Remove, ObjectNouns.DeploymentCacheData)]
    public class RemoveDeploymentCacheDataCommand : PSCmdlet
    {
        /// <summary>
        /// Bound from the pipeline or position 0, so each piped provider is handled by its own
        /// ProcessRecord call.
        /// </summary>
        private IDALProvider datastore;
        private string server;

        /// <summary>
        /// Gets or sets DataStore
        /// </summary>
        [Parameter(ValueFromPipeline = true, ValueFromPipelineByPropertyName = false, Position = 0)]
        public IDALProvider DataStore
        {
            get { return this.datastore; }
            set { this.datastore = value; }
        }

        /// <summary>
        /// Gets or sets server name.
        /// </summary>
        [Parameter(Mandatory = true)]
        public string Server
        {
            get { return this.server; }
            set { this.server = value; }
        }

        /// <summary>
        /// Calls before first processing of Remove-DeploymentCacheData command
        /// </summary>
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, EventID.RemoveDSDownloadedDataCmdletBeginProcessing);

            base.BeginProcessing();
        }

        /// <summary>
        /// Calls after last record processing by cmdlet
        /// </summary>
        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, EventID.RemoveDSDownloadedDataCmdletBeginProcessing);

            base.EndProcessing();
        }

        /// <summary>
        /// Handles each records.
        /// </summary>
        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);

            // A null or empty server name is refused before any data store work, so nothing is
            // opened for it.
            if (null == this.Server || this.Server.Length == 0)
            {
                ErrorRecord error1 = new ErrorRecord(
                    new ArgumentException(),
                    Resources.ERR_PARAM_NONAME_ADDPROJECT,
                    ErrorCategory.InvalidArgument,
                    this.Server);
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, TraceMessageID.CmdletParameterError, Resources.ERR_PARAM_NONAME_ADDPROJECT, error1.ToString());
                this.WriteError(error1);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }
            if (this.DataStore == null)
            {
                string dbName = null;
                string dbDataStore = null;

                // The explicit casts throw an InvalidCastException if a session variable holds a
                // value that is not a string.
                dbName = (string)this.SessionState.PSVariable.GetValue(Resources.DS_CONN_DBNAME);
                dbDataStore = (string)this.SessionState.PSVariable.GetValue(Resources.DS_CONN_DATASTORE);

                // Both variables must be set; if either is missing, the record ends with a
                // non-terminating error and the next record is still processed.
                if ((null == dbName || null == dbDataStore))
                {
                    ErrorRecord error1 = new ErrorRecord(
                        new ArgumentException(),
                        Resources.ERR_PARAM_NODSCONNSTR_ADDPROJECT,
                        ErrorCategory.InvalidArgument,
                        this.DataStore);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, TraceMessageID.CmdletParameterError, Resources.ERR_PARAM_NODSCONNSTR_ADDPROJECT, error1.ToString());
                    this.WriteError(error1);

                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }
                else
                {
                    // Saved in DataStore, so later records in this invocation that do not bind a
                    // provider reuse this one instead of reading the session variables again.
                    this.DataStore = CommonCmdletFunctions.GetProvider(dbName, dbDataStore);
                }
            }
            try
            {
                // A failure here is traced and rethrown, which turns it into a terminating error
                // for the whole command.
                this.DataStore.Open();
            }
            catch (Exception exception)
            {
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, TraceEventType.Error, exception, EventID.GeneralError);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                throw;
            }
            DeploymentCacheItems cacheItems = new DeploymentCacheItems(this.DataStore);
            // Every cache entry for the server is removed in one call, and the code reads the
            // outcome from cacheItems.Errors, not from a return value.
            cacheItems.DeleteAllDeploymentCacheForServer(this.server);
            // On failure, the store is closed and a non-terminating error is reported. The success
            // path below writes no output, only a trace entry.
            if (cacheItems.Errors.Count > 0)
            {
                this.DataStore.Close();

                // The server name is the error's target object, so the failing server can be
                // identified from the error record.
                ErrorRecord error1 = new ErrorRecord(
                    new InvalidOperationException("Deployment cache data for the server could not be removed."),
                    "RemoveDeploymentCacheDataFailed",
                    ErrorCategory.WriteError,
                    this.Server);
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, TraceEventType.Error, error1.Exception, EventID.GeneralError);
                this.WriteError(error1);

                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, TraceMessageID.RemoveSuccess, null);

            this.DataStore.Close();
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
        }
    }
}
