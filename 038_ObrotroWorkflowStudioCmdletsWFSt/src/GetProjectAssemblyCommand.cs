/*
 * Returns the stored project content of one workflow, wrapped in a CompressionContent object.
 * ProcessRecord uses the provider given on the pipeline or builds one from session variables, then
 * opens it and loads all workflows. It picks the workflow whose ID equals WorkflowID and reads its
 * bytes through Workflows.GetWorkflowProject. If no workflow matches, nothing is written and no
 * error is reported.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Management.Automation;
    using DAL;
    using Obrotro.WorkflowStudio.Helpers;
    using System.Diagnostics;

    [Cmdlet(VerbsCommon.Get, "ProjectAssembly")]
    public class GetProjectAssemblyCommand : PSCmdlet
    {
        private int? workflowID = null;
        private IDALProvider datastore;

        /// <summary>
        /// Unlike the other store cmdlets, DataStore here is positional and bound from the
        /// pipeline, so a provider object can be piped straight in.
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = false)]
        public DAL.IDALProvider DataStore
        {
            get { return this.datastore; }
            set { this.datastore = value; }
        }

        [Parameter]
        [Alias("id")]
        public int ? WorkflowID { get { return workflowID; } set { workflowID = value; } }

        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, EventID.GetProjectAssemblyBegin);
            base.BeginProcessing();
        }


        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, EventID.GetProjectAssemblyEnd);
            base.EndProcessing();
        }
        
        protected override void ProcessRecord()
        {
            // This local hides the field of the same name. Because it defaults to 0, an omitted
            // WorkflowID makes the lookup below search for ID 0.
            int? workflowID = 0;

            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);
            if (this.DataStore == null)
            {
                string dbname, dataStore;
                dbname = (string)SessionState.PSVariable.GetValue(WFStore.Properties.Resources.DS_CONN_DBNAME);
                dataStore = (string)SessionState.PSVariable.GetValue(WFStore.Properties.Resources.DS_CONN_DATASTORE);

                if (dbname == null || dataStore == null)
                {
                    ErrorRecord er = new ErrorRecord(new System.ArgumentException(), WFStore.Properties.Resources.ERR_PARAM_NODSCONNSTR_ADDPROJECT, ErrorCategory.InvalidArgument, this.DataStore);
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
            catch (System.Exception ex)
            {
                // An Open failure is written as a non-terminating error record with an empty ID
                // and is then thrown again, so the caller sees it twice.
                var er = new ErrorRecord(new System.Exception(ex.Message), "", ErrorCategory.NotSpecified, null);
                er.ErrorDetails = new ErrorDetails(ex.Message);
                WriteError(er);
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, TraceEventType.Error, ex, EventID.GeneralError);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                throw ex;
            }

            workflowID = 0;

            if (this.WorkflowID.HasValue)
            {
                workflowID = this.WorkflowID;
            }
            // The success event is traced before the lookup and carries the ID being searched for.
            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.GetProjectAssemblySuccess, workflowID);
            Workflows wflist = new Workflows(DataStore);

            wflist.QueryAll();

            IEnumerable<Workflow> reqwfs = null;

            // Where is lazy, so Count and ElementAt each walk the filtered list. For example,
            // WorkflowID 7 selects the first loaded workflow whose ID is 7.
            reqwfs = wflist.Where(n => n.ID == workflowID);

            int count = reqwfs.Count();

            if(count > 0)
            {
                Workflow wf = reqwfs.ElementAt(0);

                byte[] xamlContentresult = wflist.GetWorkflowProject(wf);

                CompressionContent cc = new CompressionContent();
                cc.Content = xamlContentresult;

                base.WriteObject(cc, true);
            }
            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.GetProjectAssemblyComplete, null);
            this.DataStore.Close();
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
        }  
    }
}
