/*
 * Moves provisioning servers, chosen by name, into another server category. ProcessRecord resolves
 * and opens the data store the same way as the other store cmdlets: from the parameter, or else
 * from two session variables. It loads every server and keeps those whose name matches an entry in
 * Name. Matching ignores case and runs after each entry is trimmed and stripped of enclosing
 * double quotes. It sets each match's CategoryID and submits the whole server collection. The
 * submitted output is written to the pipeline one element at a time. The target ID is
 * NewCategoryID if given, else the ID of the piped SVCategory, else 0.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    using System;
    using System.Collections.Generic;
    using System.Management.Automation;
    using Obrotro.WorkflowStudio.Helpers;
    using Obrotro.WorkflowStudio.Cmdlets.WFStore.Properties;

    /// <summary>
    /// Move a Provisioning Server to a different category
    /// </summary>
    [Cmdlet(VerbsCommon.Move, "Server")]
    public class MoveServerCommand : PSCmdlet
    {
        /// <summary>
        /// Can be piped in; ProcessRecord reads its ID only when NewCategoryID is null.
        /// </summary>
        private DAL.ServerCategory svCategory;

        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = false)]
        [Alias(new string[] { "cat" })]
        public DAL.ServerCategory SVCategory
        {
            get { return this.svCategory; }
            set { this.svCategory = value; }
        }

        /// <summary>
        /// Null by default, which tells ProcessRecord to fall back to SVCategory or to 0.
        /// </summary>
        private int? categoryID = null;

        private DAL.IDALProvider datastore;

        /// <summary>
        /// Data Store Connection
        /// </summary>
        [Parameter]
        [Alias(new string[] { "ds" })]
        public DAL.IDALProvider DataStore
        {
            get { return this.datastore; }
            set { this.datastore = value; }
        }

        private string[] name;

        /// <summary>
        /// Specifies the name of the provisioning server(s) to be moved
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory = true)]
        public string[] Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Gets or sets the NewCategoryID property for cmdlet.  Used to specify the ID of the provisioning server category this server should be moved to.
        /// </summary>
        [Parameter]
        [Alias(new string[] { "cid" })]
        public int? NewCategoryID
        {
            get { return this.categoryID; }
            set { this.categoryID = value; }
        }

        /// <summary>
        /// Runs the initialization functionality for the cmdlet
        /// </summary>
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, 1521);
            base.BeginProcessing();
        }

        /// <summary>
        /// Runs cleanup functionality for the cmdlet
        /// </summary>
        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, 1521);
            base.EndProcessing();
        }

        /// <summary>
        /// Strips the enclosing double quotes from the server name passed
        /// </summary>
        /// <param name="Input">
        /// A string representing the server name of which string needs to be stripped
        /// </param>
        /// <returns>
        /// A string representing the name of the server which is stripped
        /// </returns>
        private string StripDoubleQuotes(string Input)
        {
            // Trimming first lets quotes behind spaces be found. Each end loses at most one quote,
            // independently, so an unbalanced quote is also removed. For example, ` "web01" `
            // becomes `"web01"`, then `web01"`, then `web01`.
            string result = Input.Trim();
            if (result.StartsWith(EnglishOnly.DOUBLEQUOTE_CHAR, StringComparison.Ordinal))
            {
                // Drops the first character. For an input of a lone quote, this leaves an empty
                // string, which the end check below leaves as is.
                result = result.Substring(1, result.Length - 1);
            }

            if (result.EndsWith(EnglishOnly.DOUBLEQUOTE_CHAR, StringComparison.Ordinal))
            {
                result = result.Substring(0, result.Length - 1);
            }

            return result;
        }

        /// <summary>
        /// Runs main functionality for construction of the object and its persistence
        /// </summary>
        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);
            // Without names there is nothing to match, so the method returns before any store
            // access.
            if (this.Name == null || this.Name.Length == 0)
            {
                var errornoname = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NOSERVERNAME_ADDSERVER, ErrorCategory.InvalidArgument, this.Name);
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NOSERVERNAME_ADDSERVER, errornoname.ToString());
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
                    var errornopsvariables = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NODSCONNSTR_ADDSERVER, ErrorCategory.InvalidArgument, this.DataStore);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NODSCONNSTR_ADDSERVER, errornopsvariables.ToString());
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

            // Picks the target category by precedence. For example, with NewCategoryID 5 and a
            // piped category whose ID is 3, the value is 5; with neither, it stays 0.
            int? CategoryIDOut = 0;
            if (null != this.NewCategoryID)
            {
                CategoryIDOut = this.NewCategoryID;
            }
            else if (null != this.SVCategory)
            {
                CategoryIDOut = this.SVCategory.ID;
            }

            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13052, CategoryIDOut);

            DAL.Servers servers = new DAL.Servers(this.DataStore);
            // Failures arrive in servers.Errors rather than as exceptions. Only the first one is
            // traced and written to the error stream.
            servers.QueryAll();
            if (servers.Errors.Count > 0)
            {
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12310, servers.Errors[0].Message);
                this.WriteError(new ErrorRecord(new InvalidOperationException(servers.Errors[0].Message), "QueryServersFailed", ErrorCategory.ReadError, null));
                this.DataStore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            List<DAL.Server> srvs = new List<DAL.Server>();

            // Compares every loaded server against every name, stripping quotes again for each
            // pair. If two entries name the same server, for example web01 and "WEB01", that
            // server is added to srvs twice. The order of srvs follows the order of the loaded
            // collection, not the order of Name.
            foreach (DAL.Server srv in servers)
            {
                foreach (string server in this.Name)
                {
                    if (0 == string.Compare(this.StripDoubleQuotes(server), srv.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        srvs.Add(srv);
                    }
                }
            }

            // The store is already open, so each branch below closes it before returning.
            if (srvs == null || srvs.Count == 0)
            {
                // Because && binds tighter than ||, the test reads: Name has entries, or
                // NewCategoryID is set.
                if (this.Name != null && this.Name.Length > 0 || this.NewCategoryID != null)
                {
                    var erroruknownserver = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NOMATCHINGSERVERS_FOUND, ErrorCategory.InvalidArgument, null);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NOMATCHINGSERVERS_FOUND, erroruknownserver.ToString());
                    this.WriteError(erroruknownserver);
                }
                else
                {
                    var errornullserver = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NOSERVERS_FOUND, ErrorCategory.InvalidArgument, null);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NOSERVERS_FOUND, errornullserver.ToString());
                    this.WriteError(errornullserver);
                }

                this.DataStore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            foreach (DAL.Server srv in srvs)
            {
                // Traced before the assignment, so the log records each server's previous
                // category.
                TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13516, srv.Name, srv.CategoryID, this.NewCategoryID);
                // Only the matched servers are changed in memory; a server listed twice just gets
                // the same value twice.
                srv.CategoryID = CategoryIDOut.Value;
            }

            // Submits the whole queried collection, not only srvs, and its return value is what
            // the cmdlet outputs.
            var outputList = servers.SubmitChanges();
            // As with the query, only the first reported error is traced and written, and the
            // store is closed before returning.
            if (servers.Errors.Count > 0)
            {
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12311, servers.Errors[0].Message);
                this.WriteError(new ErrorRecord(new InvalidOperationException(servers.Errors[0].Message), "SubmitServersFailed", ErrorCategory.WriteError, null));
                this.DataStore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            // Passing true enumerates the returned collection, so each element reaches the
            // pipeline as a separate object.
            this.WriteObject(outputList, true);
            // Closed only after output is written, so the store stays open while the objects are
            // emitted.
            this.DataStore.Close();
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
        }
    }
}
