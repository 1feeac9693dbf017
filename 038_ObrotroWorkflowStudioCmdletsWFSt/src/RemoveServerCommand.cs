/*
 * Deletes WFS server records from the data store as a PowerShell cmdlet, selecting them by piped
 * Server objects, names, category IDs or ServerCategory objects. ProcessRecord first requires at
 * least one of those four selectors, then resolves and opens the connection and loads all servers.
 * It narrows them through CommonCmdletFunctions.GetWorkflowServers, marks each match for deletion
 * and submits the batch in one SubmitChanges call. Query errors are only traced, while an empty
 * match or a failed submit also writes an error record; each of these paths closes the store
 * before returning. BeginProcessing and EndProcessing wrap the run in a trace activity.
 */
using System;

using System.Management.Automation;
using Obrotro.WorkflowStudio.Cmdlets.WFStore.Properties;
using Obrotro.WorkflowStudio.Helpers;
using DAL;
using System.Collections.Generic;

namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    /// <summary>
    /// Remove WFS Server Command
    /// </summary>
    [Cmdlet(VerbsCommon.Remove, "Server")]
    public class RemoveServerCommand : PSCmdlet
    {
        /// <summary>
        /// Bound from the pipeline at position 0; it is one of the four selectors that
        /// ProcessRecord requires.
        /// </summary>
        private Server[] wfsServer;

        /// <summary>
        /// Not pipeline-bound in this cmdlet; when null, it is resolved from session variables.
        /// </summary>
        private IDALProvider datastore;

        private string[] name;

        private int?[] categoryID;

        /// <summary>
        /// Category objects used as a selector; they are forwarded to the filter helper together
        /// with CategoryID.
        /// </summary>
        private ServerCategory[] svCategory;

        /// <summary>
        /// Gets or sets the Server.
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = false)]
        [Alias("ws")]
        public Server[] WFSServer
        {
            get
            {
                return this.wfsServer;
            }

            set
            {
                this.wfsServer = value;
            }
        }

        /// <summary>
        /// Gets or sets the DataStore connection.
        /// </summary>
        [Parameter]
        [Alias("ds")]
        public IDALProvider DataStore
        {
            get
            {
                return this.datastore;
            }

            set
            {
                this.datastore = value;
            }
        }

        [Parameter]
        public string[] Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        [Parameter, Alias("cid")]
        public int?[] CategoryID
        {
            get
            {
                return this.categoryID;
            }

            set
            {
                this.categoryID = value;
            }
        }

        [Parameter, Alias("cat")]
        public ServerCategory[] SVCategory
        {
            get
            {
                return this.svCategory;
            }

            set
            {
                this.svCategory = value;
            }
        }

        /// <summary>
        /// Initialize the cmdlet and trace source.
        /// </summary>
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, EventID.WSServerRemove);
            base.BeginProcessing();
        }

        /// <summary>
        /// End Cmdlet
        /// </summary>
        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, EventID.WSServerRemove);
            base.EndProcessing();
        }

        /// <summary>
        /// Process records
        /// </summary>
        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);
            // Because of the nesting, the error fires only when all four selectors are null or
            // empty; any single non-empty selector lets processing continue.
            if (this.WFSServer == null || this.WFSServer.Length == 0)
            {
                if (this.Name == null || this.Name.Length == 0)
                {
                    if (this.CategoryID == null || this.CategoryID.Length == 0)
                    {
                        if (this.SVCategory == null || this.SVCategory.Length == 0)
                        {
                            ErrorRecord ex = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NOSRCCAT_REMOVESERVER, ErrorCategory.InvalidArgument, null);
                            TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NOSRCCAT_REMOVESERVER, ex.ToString());
                            this.WriteError(ex);
                            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                            return;
                        }
                    }
                }
            }

            if (this.DataStore == null)
            {
                // Fallback connection: both session variables must be set, and the string casts
                // throw if either holds a non-string value.
                string ds = (string) this.SessionState.PSVariable.GetValue(Resources.DS_CONN_DBNAME);
                string dsn = (string) this.SessionState.PSVariable.GetValue(Resources.DS_CONN_DATASTORE);
                if (ds == null || dsn == null)
                {
                    ErrorRecord e = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NODSCONNSTR_REMOVESERVER, ErrorCategory.InvalidArgument, this.DataStore);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NODSCONNSTR_REMOVESERVER, e.ToString());
                    this.WriteError(e);
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                this.DataStore = CommonCmdletFunctions.GetProvider(ds, dsn);
            }

            try
            {
                this.DataStore.Open();
            }
            catch (Exception e)
            {
                // Open failures are traced and rethrown as terminating errors, without first
                // writing an error record.
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, System.Diagnostics.TraceEventType.Error, e, EventID.GeneralError);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                throw e;
            }

            Servers servers = new Servers(this.DataStore);
            // All servers are loaded so the helper can pick among them; a query error is traced
            // but not written as an error record.
            servers.QueryAll();
            if (servers.Errors.Count > 0)
            {
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.WSServerRemoveQueryAllFailed, servers.Errors[0].Message);
                this.DataStore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            // The backing fields are passed directly. The returned list is exactly what gets
            // deleted, and null or empty counts as no match.
            List<Server> mservers = CommonCmdletFunctions.GetWorkflowServers(this.DataStore, servers, this.wfsServer, this.name, this.categoryID, this.svCategory);
            if (mservers == null || mservers.Count == 0)
            {
                // An empty match is reported as an invalid argument, and nothing is marked or
                // submitted.
                ErrorRecord e = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NOMATCHINGSERVERS_FOUND_REMOVESERVER, ErrorCategory.InvalidArgument, null);
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NOMATCHINGSERVERS_FOUND_REMOVESERVER, e.ToString());
                this.WriteError(e);
                this.DataStore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            foreach (Server server in mservers)
            {
                // Every match is flagged on objects taken from the servers collection, whose
                // SubmitChanges call below sends the changes.
                server.MarkForDelete();
            }

            servers.SubmitChanges();
            // Errors is checked again after the submit; the first message becomes the error record
            // and the trace text.
            if (servers.Errors.Count > 0)
            {
                ErrorRecord e = new ErrorRecord(new Exception(servers.Errors[0].Message), Resources.ERR_SPERROR, ErrorCategory.NotSpecified, null);
                this.WriteError(e);
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.InvokeFromWSServerRemoveSPErrros, servers.Errors[0].Message);
                this.DataStore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            // The logged count is the number of servers that were marked, taken from the match
            // list.
            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.InvokeFromWSServerRemoveSucceeded, mservers.Count);
            this.DataStore.Close();
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
            return;
        }
    }
}
