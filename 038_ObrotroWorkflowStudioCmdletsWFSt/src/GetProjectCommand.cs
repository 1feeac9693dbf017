/*
 * Queries workflows from a data store and writes the matching workflow project objects to the
 * pipeline, one object per item. BeginProcessing and EndProcessing wrap the whole invocation in a
 * trace activity. ProcessRecord runs once per pipeline input: it resolves a provider from the
 * DataStore parameter or from two session variables, then opens it. It loads either all workflows
 * or the one with a given name and version. It then passes the loaded set, with the name, ID,
 * category and status filters, to CommonCmdletFunctions.GetWorkflowProjects. A provider built from
 * the session variables is kept in DataStore, so later records in the same invocation reuse it.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Management.Automation;
    using Obrotro.WorkflowStudio.Cmdlets.WFStore.Properties;
    using DAL;
    using Obrotro.WorkflowStudio.Helpers;
    using System.Linq;

    /// <summary>
    /// Gets projects from the workflow data store
    /// </summary>
    [Cmdlet(VerbsCommon.Get, ObjectNouns.Project)]
    public class GetProjectCommand : PSCmdlet
    {
        /// <summary>
        /// Bound from pipeline input or position 0, and passed to GetWorkflowProjects together with
        /// the ID and status filters.
        /// </summary>
        private WorkflowCategory[] wfCategory;
        private IDALProvider datastore;
        private string[] name;
        private string version;
        private int? [] projectID;
        private int? [] categoryID;
        private int? [] status;

        /// <summary>
        /// Gets or sets WFCategory
        /// </summary>
        [Parameter(ValueFromPipeline = true, ValueFromPipelineByPropertyName = false, Position = 0)]
        [Alias("cat")]
        public WorkflowCategory[] WFCategory
        {
            get { return this.wfCategory; }
            set { this.wfCategory = value; }
        }

        /// <summary>
        /// Gets or sets DataStore
        /// </summary>
        [Parameter]
        [Alias("ds")]
        public IDALProvider DataStore
        {
            get { return this.datastore; }
            set { this.datastore = value; }
        }

        /// <summary>
        /// Gets or sets workflow name.
        /// </summary>
        [Parameter]
        public string[] Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Gets or sets workflow version
        /// </summary>
        [Parameter]
        public string Version
        {
            get { return this.version; }
            set { this.version = value; }
        }

        /// <summary>
        /// Gets or sets project id
        /// </summary>
        [Parameter]
        [Alias("id")]
        public int? [] ProjectID
        {
            get { return this.projectID; }
            set { this.projectID = value; }
        }

        /// <summary>
        /// Gets or sets category id.
        /// </summary>
        [Parameter]
        [Alias("cid")]
        public int? [] CategoryID
        {
            get { return this.categoryID; }
            set { this.categoryID = value; }
        }

        /// <summary>
        /// Gets or sets workflow status.
        /// </summary>
        [Parameter]
        [Alias("st")]
        public int? [] Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

        /// <summary>
        /// Calls before first processing of Get-Project command
        /// </summary>
        protected override void BeginProcessing()
        {
            // Runs once per invocation, before any ProcessRecord call, so the trace source named
            // here is set up before ProcessRecord traces to it.
            TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, EventID.GetProjectCmdletBeginProcessing);

            base.BeginProcessing();
        }

        /// <summary>
        /// Calls after last record processing by cmdlet
        /// </summary>
        protected override void EndProcessing()
        {
            // Stops the activity started in BeginProcessing, using the same source and event ID.
            TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, EventID.GetProjectCmdletBeginProcessing);

            base.EndProcessing();
        }

        /// <summary>
        /// Handles each records.
        /// </summary>
        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);
            // When no provider was passed, one is built from two session variables, and both must
            // be set; for example, a database name set with a missing data store variable leads to
            // the error below.
            if (this.DataStore == null)
            {
                string dbName = null;
                string dbDataStore = null;

                // The explicit casts throw an InvalidCastException if a session variable holds a
                // value that is not a string.
                dbName = (string) this.SessionState.PSVariable.GetValue(Resources.DS_CONN_DBNAME);
                dbDataStore = (string) this.SessionState.PSVariable.GetValue(Resources.DS_CONN_DATASTORE);

                if ((null == dbName || null == dbDataStore))
                {
                    ErrorRecord error1 = new ErrorRecord(
                        new ArgumentException(),
                        Resources.ERR_PARAM_NODSCONNSTR_GETPROJECT,
                        ErrorCategory.InvalidArgument,
                        this.DataStore);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, TraceMessageID.CmdletParameterError, Resources.ERR_PARAM_NODSCONNSTR_GETPROJECT, error1.ToString());
                    // WriteError is non-terminating: this record produces no output, and the next
                    // pipeline record is still processed.
                    this.WriteError(error1);

                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }
                else
                {
                    // Stored in the DataStore property, so the next record of the same invocation
                    // skips the session-variable lookup and reuses this provider.
                    this.DataStore = CommonCmdletFunctions.GetProvider(dbName, dbDataStore);
                }
            }

            try
            {
                // An open failure is traced and rethrown, so it ends the cmdlet as a terminating
                // error rather than a per-record one.
                this.DataStore.Open();
            } 
            catch (Exception exception)
            {
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, TraceEventType.Error, exception, EventID.GeneralError);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                throw;
            }
            Workflows workflows = new Workflows(this.DataStore);
            // Without Version, every workflow is loaded and narrowing is left to
            // GetWorkflowProjects; with Version, a name-and-version query runs instead.
            if (null == this.Version)
            {
                workflows.QueryAll();
            }
            else
            {
                // Version needs a name, so -Version 1.0 without -Name is reported here, and the
                // store opened above is closed before returning.
                if (null == this.Name || 0 == this.Name.Length)
                {
                    ErrorRecord nameError = new ErrorRecord(
                        new ArgumentException("Name must be given when Version is given."),
                        "NameRequiredWithVersion",
                        ErrorCategory.InvalidArgument,
                        this.Version);
                    this.WriteError(nameError);
                    this.DataStore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                // Only the first name is used for this query, while the whole Name array is still
                // passed to the filter below; for example, -Name a,b -Version 1.0 queries workflow
                // a at version 1.0.
                workflows.QueryWorkflowWithNameAndVersion(this.Name[0], this.Version);
            }

            // Query errors are traced with the first error's message only, and the record ends
            // without output.
            if (workflows.Errors.Count > 0)
            {
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, TraceMessageID.DataStoreQueryError, workflows.Errors[0].Message);
                this.DataStore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            List<Workflow> projects = CommonCmdletFunctions.GetWorkflowProjects(this.DataStore, workflows, null, this.Name, this.ProjectID, this.CategoryID, this.WFCategory, this.Status);
            // A null or empty result writes nothing and just closes the store.
            if (null == projects || 0 == projects.Count)
            {
                this.DataStore.Close();
                return;
            }
            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, TraceMessageID.RetrieveSuccess, null);

            // The second argument enumerates the list, so each workflow reaches the pipeline as
            // its own object rather than as one list.
            this.WriteObject(projects, true);

            this.DataStore.Close();
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
        }
    }
}
