/*
 * Exports the stored project package of one workflow from the data store as a PowerShell cmdlet.
 * It either writes the raw bytes to a file or unpacks them into a directory. BeginProcessing and
 * EndProcessing start and stop a trace activity around ProcessRecord. ProcessRecord resolves a
 * connection, opens it, looks the workflow up among all queried workflows, and closes the store at
 * the end. When no DataStore is bound, the connection is built from two session variables; if
 * either is missing, an error is written and nothing is opened.
 */
using System;

using System.Collections.Generic;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Linq;
using Obrotro.WorkflowStudio.Cmdlets.WFStore.Properties;
using Obrotro.WorkflowStudio.Helpers;
using DAL;
using System.IO;
namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    /// <summary>
    /// Export Project Command
    /// </summary>
    [Cmdlet(VerbsData.Export, "Project")]
    public class ExportProjectCommand : PSCmdlet
    {
        /// <summary>
        /// Connection used for the whole export; when left null, ProcessRecord fills it in from
        /// session variables.
        /// </summary>
        private IDALProvider datastore;

        /// <summary>
        /// Stays null unless the caller passes -WorkflowID; ProcessRecord then searches for ID 0
        /// instead.
        /// </summary>
        private int? workflowID = null;

        /// <summary>
        /// An empty value means nothing is written when Decompress is off.
        /// </summary>
        private string targetFile = string.Empty;

        private string targetDirectory = string.Empty;

        /// <summary>
        /// When true, the package is extracted into TargetDirectory instead of being written to
        /// TargetFile.
        /// </summary>
        private bool decompress = false;
        /// <summary>
        /// Gets or sets the DataStore connection.
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = false)]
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

        [Parameter, Alias("id")]
        public int? WorkflowID
        {
            get
            {
                return this.workflowID;
            }

            set
            {
                this.workflowID = value;
            }
        }

        [Parameter, Alias("File")]
        public string TargetFile
        {
            get
            {
                return this.targetFile;
            }

            set
            {
                this.targetFile = value;
            }
        }

        [Parameter, Alias("Dir")]
        public string TargetDirectory
        {
            get
            {
                return this.targetDirectory;
            }

            set
            {
                this.targetDirectory = value;
            }
        }

        [Parameter]
        public SwitchParameter Decompress
        {
            get
            {
                return this.decompress;
            }

            set
            {
                this.decompress = value;
            }
        }
        /// <summary>
        /// Initialize the cmdlet and trace source.
        /// </summary>
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, EventID.GetProjectExportStart);
            base.BeginProcessing();
        }

        /// <summary>
        /// End Cmdlet
        /// </summary>
        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, EventID.GetProjectExportStart);
            base.EndProcessing();
        }

        /// <summary>
        /// Process records
        /// </summary>
        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);
            if (this.DataStore == null)
            {
                // Fallback connection: both session variables must be set, and the string casts
                // throw if either holds a non-string value.
                string ds = (string) this.SessionState.PSVariable.GetValue(Resources.DS_CONN_DBNAME);
                string dsn = (string) this.SessionState.PSVariable.GetValue(Resources.DS_CONN_DATASTORE);
                if (ds == null || dsn == null)
                {
                    ErrorRecord e = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NODSCONNSTR_ADDPROJECT, ErrorCategory.InvalidArgument, this.DataStore);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NODSCONNSTR_ADDPROJECT, e.ToString());
                    this.WriteError(e);
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                // Assigning through the property means the rest of this call uses the resolved
                // provider.
                this.DataStore = CommonCmdletFunctions.GetProvider(ds, dsn);
            }

            try
            {
                this.DataStore.Open();
            }
            catch (Exception e)
            {
                // The open failure is first written as a non-terminating error and traced, then
                // rethrown so the pipeline stops.
                ErrorRecord ex = new ErrorRecord(new Exception(e.Message), string.Empty, ErrorCategory.NotSpecified, null);
                ex.ErrorDetails = new ErrorDetails(e.Message);
                this.WriteError(ex);
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, System.Diagnostics.TraceEventType.Error, e, EventID.GeneralError);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                throw e;
            }

            // Starts at 0 rather than null, so workflowId.HasValue in the query below is always
            // true. A call without -WorkflowID therefore looks for a workflow with ID 0.
            int? workflowId = 0;
            if (this.WorkflowID.HasValue)
            {
                workflowId = this.WorkflowID;
            }

            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.InvokeFromProjectExportingWorkflowId, workflowId);
            Workflows workflows = new Workflows(this.DataStore);
            // Loads every workflow; the LINQ query below filters the loaded collection in memory.
            workflows.QueryAll();
            IEnumerable<Workflow> searchQuery = (from n in workflows where n.ID == workflowId.GetValueOrDefault() && workflowId.HasValue select n);
            // Count enumerates the query, and ElementAt(0) enumerates it again to take the first
            // match, so a repeated ID exports only the first workflow.
            int count = searchQuery.Count();
            if (count > 0)
            {
                Workflow workflow = searchQuery.ElementAt(0);
                Byte[] buffer = workflows.GetWorkflowProject(workflow);
                // With a null buffer nothing is written and no error record is produced.
                if (buffer != null)
                {
                   
                    if (decompress)
                    {
                        CompressionHelper helper = new CompressionHelper();                        
                        // Extraction goes to TargetDirectory as given; TargetFile is ignored on
                        // this path.
                        helper.ExtractFromStream(buffer, this.TargetDirectory);
                    }
                    else
                    {
                        // Without -TargetFile the bytes are fetched but not saved anywhere.
                        if (targetFile.Length != 0)
                        {
                            File.WriteAllBytes(this.targetFile, buffer);
                        }
                    }

                }
            }
            else
            {
                // Zero matches is only a non-terminating error, so execution still falls through
                // to the trace and Close below.
                ErrorRecord e = new ErrorRecord(new Exception(Resources.ERR_PARAM_WORKFLOWNOTEXIST_EXPORTPROJ), string.Empty, ErrorCategory.NotSpecified, null);
                e.ErrorDetails = new ErrorDetails(Resources.ERR_PARAM_WORKFLOWNOTEXIST_EXPORTPROJ);
                this.WriteError(e);
            }

            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.InvokeFromProjectExportProjectSucceeded);
            // Reached on both the found and the not-found paths, but not when the connection could
            // not be resolved or opened.
            this.DataStore.Close();
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
        }
    }
}
