/*
 * Records one history entry, a workflow ID plus a description, in the workflow store through a
 * PowerShell cmdlet. ProcessRecord gets a provider, either the one already in DataStore or one
 * built from two session variables. It opens the provider, adds a single new item and submits it,
 * then writes the collection to the pipeline. BeginProcessing and EndProcessing wrap the run in
 * one trace activity, and both returns that come after a successful Open close the store.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    using System.Management.Automation;
    using DAL = DAL;
    using System;
    using DAL;
    using Obrotro.WorkflowStudio.Helpers;
    using System.Diagnostics;

    [Cmdlet(VerbsCommon.Add, "WorkflowHistory")]
    public class AddWorkflowHistoryCommand : PSCmdlet
    {
        private IDALProvider datastore;
        private int workflowID;
        private string description = string.Empty;

        /// <summary>
        /// This property has no Parameter attribute, so it is not a cmdlet parameter. When it is
        /// null, ProcessRecord builds a provider and stores it here, and later records in the same
        /// run reuse that provider.
        /// </summary>
        public IDALProvider DataStore
        {
            get { return this.datastore; }
            set { this.datastore = value; }
        }

        [Parameter(Mandatory = true)]
        [Alias("id")]
        public int WorkflowID { get { return workflowID; } set { workflowID = value; } }

        [Parameter(Mandatory = true)]
        public string Description { get { return description; } set { description = value; } }


        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, EventID.AddWorkflowHistoryBegin);
            base.BeginProcessing();
        }


        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, EventID.AddWorkflowHistoryEnd);
            base.EndProcessing();
        }


        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);
            // The fallback needs both session variables to be set. If either is null, an error
            // record is written and the record is skipped before any connection is attempted.
            if (this.DataStore == null)
            {
                string dbname, dataStore;
                dbname = (string)SessionState.PSVariable.GetValue(WFStore.Properties.Resources.DS_CONN_DBNAME);
                dataStore = (string)SessionState.PSVariable.GetValue(WFStore.Properties.Resources.DS_CONN_DATASTORE);

                if (dbname == null || dataStore == null)
                {
                    ErrorRecord er = new ErrorRecord(new ArgumentException(), WFStore.Properties.Resources.ERR_PARAM_NODSCONNSTR_GETPROJECT, ErrorCategory.InvalidArgument, this.DataStore);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.GetProjectNoDSConnection, WFStore.Properties.Resources.ERR_PARAM_NODSCONNSTR_GETPROJECT, er.ToString());
                    WriteError(er);
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                this.DataStore = CommonCmdletFunctions.GetProvider(dbname, dataStore);
            }

            try
            {
                // If Open fails, the exception is traced and thrown again, so the cmdlet stops
                // with a terminating error. Nothing has been opened yet, so there is nothing to
                // close.
                this.DataStore.Open();
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, TraceEventType.Error, ex, EventID.GeneralError);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                throw ex;
            }
            DAL.WorkflowHistoryItems whis = new WorkflowHistoryItems(DataStore);
            WorkflowHistoryItem wi = new WorkflowHistoryItem();
            wi.WorkflowID = workflowID;
            wi.Description = description;
            // RowState takes System.Data.DataRowState values, and Added flags the item as a new
            // row for the collection that SubmitChanges works on.
            wi.RowState = System.Data.DataRowState.Added;
            whis.Add(wi);
            whis.SubmitChanges();
            // Only the first submit error is traced and written to the error stream. Nothing
            // goes to the pipeline, but the store is still closed.
            if (whis.Errors.Count > 0)
            {
                //write to system log
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.SaveWorkflowError, (whis.Errors[0].Message));
                WriteError(new ErrorRecord(new Exception(whis.Errors[0].Message), EventID.SaveWorkflowError.ToString(), ErrorCategory.WriteError, wi));

                this.DataStore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }
            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.SaveWorkflowSuccess, null);

            // Passing true enumerates the collection, so each item in whis becomes its own
            // pipeline object instead of one collection object.
            base.WriteObject(whis, true);

            this.DataStore.Close();
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
        }      
    }
}
