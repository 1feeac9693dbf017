namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    using System;
    using System.Collections.Generic;
    using System.Management.Automation;
    using Obrotro.WorkflowStudio.Helpers;
    using Obrotro.WorkflowStudio.Cmdlets.WFStore.Properties;
    using DAL;

    /// <summary>
    /// Get Workflow history from datastore
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "WorkflowHistory")]
    public class GetWorkflowHistoryCommand : PSCmdlet
    {
        private int? workflowID = null;

        /// <summary>
        /// Gets or sets datastore object type
        /// </summary>      
        public IDALProvider DataStore { get; set; }

        /// <summary>
        /// Gets or sets an id of workflow  
        /// </summary>
        [Alias("id")]
        [Parameter(Mandatory = false)]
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

        /// <summary>
        /// This method will handle pre-processing functionality for the cmdlet
        /// </summary>
        protected override void BeginProcessing()
        {
            // Setting up logging information
            TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);

            // Tracing the start of the new activity
            TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, 1523);

            base.BeginProcessing();
        }

        /// <summary>
        /// This method will handle preprocessing for the cmdlet functionality for each record
        /// </summary>
        protected override void EndProcessing()
        {
            // Tracing the start of the new activity
            TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, 1523);

            base.EndProcessing();
        }

        /// <summary>
        /// Process record of this cmdlet
        /// </summary>
        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);

            if (this.DataStore == null)
            {
                string dbName = null, dsName = null;

                dbName = (string)SessionState.PSVariable.GetValue(Resources.DS_CONN_DBNAME);
                dsName = (string)SessionState.PSVariable.GetValue(Resources.DS_CONN_DATASTORE);

                if (dbName == null || dsName == null)
                {
                    ArgumentException argumentException = new ArgumentException();
                    ErrorRecord errorRecord = new ErrorRecord(
                                              argumentException,
                                              Resources.ERR_PARAM_NODSCONNSTR_GETPROJECT,
                                              ErrorCategory.InvalidArgument,
                                              this.DataStore);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NODSCONNSTR_GETPROJECT, errorRecord.ToString());
                    this.WriteError(errorRecord);
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);

                    return;
                }

                this.DataStore = CommonCmdletFunctions.GetProvider(dbName, dsName);
            }

            try
            {
                this.DataStore.Open();
            }
            catch (Exception e)
            {
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, System.Diagnostics.TraceEventType.Error, e, EventID.GeneralError);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                throw e;
            }

            DAL.WorkflowHistoryItems historyItems = new DAL.WorkflowHistoryItems(this.DataStore);
            Dictionary<string, string> queryParmas = new Dictionary<string, string>();
            queryParmas.Add(EnglishOnly.Cmdlet_Param_WFID_GetWFHistory, this.workflowID.ToString());
            historyItems.Query(queryParmas);

            if (historyItems.Errors.Count > 0)
            {
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12303, historyItems.Errors[0].Message);
                this.DataStore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13056, null);
            this.WriteObject(historyItems, true);
            this.DataStore.Close();
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
        }
    }
}
