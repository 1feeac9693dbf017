/*
 * Copies a workflow project in the store under a new name. The source comes from a piped Workflow,
 * a Name or a ProjectID. ProcessRecord checks that at least one of these is present, opens the
 * provider and loads every workflow, then lets CommonCmdletFunctions.GetWorkflowProject pick the
 * source. It then adds a workflow with the source's category and the new name, submits it, finds
 * it again by name, writes it out and copies the source's project bytes onto it. Each failure
 * after the store is open writes an error record, traces it, closes the store and returns.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    using System.Collections.Generic;
    using System.Management.Automation;
    using System;
    using System.Linq;
    using DAL;
    using Obrotro.WorkflowStudio.Helpers;
    using System.Diagnostics;

    [Cmdlet(VerbsCommon.Copy, "Project")]
    public class CopyProjectCommand : PSCmdlet
    {
        private DAL.Workflow wfProject;
        private DAL.IDALProvider datastore;
        private string name;
        /// <summary>
        /// This field is nullable so that "not given" can be told apart from an ID of 0, and the
        /// source check below depends on that.
        /// </summary>
        private int? projectID = null;
        private string newname;

        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = false)]
        [Alias("pj")]
        public DAL.Workflow WFProject { get { return wfProject; } set { wfProject = value; } }

        [Alias("ds")]
        [Parameter]
        public IDALProvider DataStore
        {
            get { return this.datastore; }
            set { this.datastore = value; }
        }

        [Parameter]
        public string Name { get { return name; } set { name = value; } }

        [Alias("id")]
        [Parameter]
        public int? ProjectID { get { return projectID; } set { projectID = value; } }

        [Alias("nn")]
        [Parameter]
        public string NewName { get { return newname; } set { newname = value; } }

        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, EventID.CopyProjectBegin);
            base.BeginProcessing();
        }


        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, EventID.CopyProjectEnd);
            base.EndProcessing();
        }
        
        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);
            // The error is raised only when all three sources are missing: WFProject is null, Name
            // is null or empty, and ProjectID is null. For example, Name "" with ProjectID 5
            // passes the check.
            if (this.WFProject == null)
            {
                if (this.Name == null || this.Name.Length == 0)
                {
                    if (this.ProjectID == null)
                    {
                        ErrorRecord er = new ErrorRecord(new ArgumentException(), WFStore.Properties.Resources.ERR_PARAM_NOSRCPROJ_COPYPROJECT, ErrorCategory.InvalidArgument, null);
                        TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.GetProjectNoDSConnection, WFStore.Properties.Resources.ERR_PARAM_NOSRCPROJ_COPYPROJECT, er.ToString());
                        WriteError(er);
                        TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                        return;
                    }
                }
            }

            // This uses the same fallback as the other store cmdlets: a provider is built from the
            // two session variables and kept in DataStore for later records.
            if (this.DataStore == null)
            {
                string dbname, dataStore;
                dbname = (string)SessionState.PSVariable.GetValue(WFStore.Properties.Resources.DS_CONN_DBNAME);
                dataStore = (string)SessionState.PSVariable.GetValue(WFStore.Properties.Resources.DS_CONN_DATASTORE);

                if (dbname == null || dataStore == null)
                {
                    ErrorRecord er = new ErrorRecord(new System.ArgumentException(), WFStore.Properties.Resources.ERR_PARAM_NODSCONNSTR_COPYPROJECT, ErrorCategory.InvalidArgument, this.DataStore);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.GetProjectNoDSConnection,
                                                         WFStore.Properties.Resources.ERR_PARAM_NODSCONNSTR_COPYPROJECT,
                                                        er.ToString());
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

            // QueryAll loads every workflow into wfs. That list is what GetWorkflowProject
            // searches, and its errors are checked before any search.
            Workflows wfs = new Workflows(this.DataStore);
            wfs.QueryAll();

            if (wfs.Errors.Count > 0)
            {
                ErrorRecord er = new ErrorRecord(new Exception(), wfs.Errors[0].Message, ErrorCategory.InvalidOperation, null);
                er.ErrorDetails = new ErrorDetails(wfs.Errors[0].Message);
                WriteError(er);
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.CopyProjectListWFProjectsFailed, wfs.Errors[0].Message);
                this.DataStore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            // A null result means none of the given sources matched a workflow in the list.
            Workflow copiedWfProject = CommonCmdletFunctions.GetWorkflowProject(this.DataStore, wfs, this.WFProject, this.Name, this.ProjectID);
            
            if (copiedWfProject == null)
            {
                ErrorRecord er = new ErrorRecord(new ArgumentException(), WFStore.Properties.Resources.ERR_PARAM_NOMATCHINGPROJECT_FOUND_COPYPROJECT, ErrorCategory.InvalidArgument, null);
                er.ErrorDetails = new ErrorDetails(WFStore.Properties.Resources.ERR_PROJECTNOTFOUND);
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.GetProjectNoDSConnection,
                                                     WFStore.Properties.Resources.ERR_PARAM_NOMATCHINGPROJECT_FOUND_COPYPROJECT, 
                                                    er.ToString());
                WriteError(er);
                this.DataStore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            Workflows newlyCopiedWorkflows = new Workflows(this.DataStore);
            string copyName = "";
            DAL.Workflow addWf = new DAL.Workflow();
            // Only CategoryID and Name are set on the new workflow. Every other field keeps
            // whatever the Workflow constructor gave it.
            addWf.CategoryID = copiedWfProject.CategoryID;
            // The name is chosen here. For example, with NewName null and a source named "Orders",
            // the copy is named Copy_Name_Prefix followed by "Orders".
            if (this.NewName != null && this.NewName.Length > 0)
            {
                copyName = this.NewName;
            }
            else
            {
                copyName = WFStore.Properties.Resources.Copy_Name_Prefix + copiedWfProject.Name;
            }
            addWf.Name = copyName;

            newlyCopiedWorkflows.AddNew(addWf);
            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.CopyProjectCopyProject, new object[]{copyName});
            newlyCopiedWorkflows.SubmitChanges();
            
            if (newlyCopiedWorkflows.Errors.Count > 0)
            {
                // The error ID is empty, and the store's message is carried in ErrorDetails.
                ErrorRecord er = new ErrorRecord(new Exception(), "", ErrorCategory.InvalidOperation, null);
                er.ErrorDetails = new ErrorDetails(newlyCopiedWorkflows.Errors[0].Message);
                WriteError(er);
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.CopyProjectSubmitChangeFailed,
                                                     newlyCopiedWorkflows.Errors[0].Message);
                this.DataStore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }
            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.CopyProjectSubmitChangeSuccess, null);
            Workflow copiedWf = null;
            IEnumerable<Workflow> wfll = null;

            // The new workflow is found again in newlyCopiedWorkflows by matching copyName. If
            // several entries share that name, the first one is taken. If none match, copiedWf
            // stays null, and that null is what gets written and passed on.
            wfll = newlyCopiedWorkflows.Where(n => n.Name == copyName);

            if (wfll != null && wfll.Count() > 0)
            {
                copiedWf = wfll.First();
            }
            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.CopyProjectQueryNewlyCopiedProjectSuccess, null);

            // Passing false writes copiedWf as a single object. This happens before the project
            // content is copied onto it below.
            base.WriteObject(copiedWf, false);
            // These bytes are read from the source project and then stored on the new workflow by
            // SetWorkflowProject. The store is closed only after that.
            byte[] projectContent = newlyCopiedWorkflows.GetWorkflowProject(copiedWfProject);

            newlyCopiedWorkflows.SetWorkflowProject(copiedWf, projectContent);

            this.DataStore.Close();
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
        }

    }
}
