using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Diagnostics;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Cmdlets.WFStore.Properties;
using DAL;

namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    /// <summary>
    /// This cmdlet is used to remove workflow projects from the DB.
    /// </summary>	
    /// <para type="link" uri="(about_dataserviceConstants)">       
    /// </para> 
    /// <example>
    /// <para>
    /// C:PS>Remove-Project -dataStore $dataStoreProvider -Name "SomeWorkflowProject"
    /// </para>
    /// <para>
    /// This command removes a specified workflow project entity SomeWorkflowProject 
    /// from the workflow project entities table in the database. 
    /// </para>
    /// </example>
    /// 
    /// <example>
    /// <para>
    /// C:PS>Remove-Project -dataStore $dataStoreProvider -CategoryID 1 -ProjectID 277,278
    /// </para>
    /// <para>
    /// Removes the workflow projects with IDs 277 and 278 from a workflow category with id 1.
    /// </para>
    /// </example>
    [Cmdlet(VerbsCommon.Remove, "Project")]
    public class RemoveProjectCommand : PSCmdlet
    {
        /// <summary>
        /// Workflow projects that need to be removed.
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = false)]
        [Alias("pj")]		
        public DAL.Workflow[] WFProject { get; set; }        
        
        [Parameter]
        [Alias("ds")]
        public IDALProvider DataStore { get; set; }

        /// <summary>
        /// Name of the project that needs to be removed
        /// </summary>
        [Parameter]
        public string[] Name { get; set; }       

        /// <summary>
        /// Unique ID of the workflow project that needs to be removed
        /// </summary>
        [Alias("id")]
        [Parameter]
        public int?[] ProjectID { get; set; }

        /// <summary>
        /// Workflow project category ID that the project that needs to be removed belongs to.
        /// </summary>
        [Parameter]
        [Alias("cid")]
        public int?[] CategoryID { get; set; }

        /// <summary>
        /// Workflow categories of the projects that need to be removed
        /// </summary>
        [Parameter]
        [Alias("cat")]
        public DAL.WorkflowCategory[] WFCategory { get; set; }

        /// <summary>
        /// Status of the projects that need to be removed
        /// </summary>       
        [Parameter]
        [Alias("st")]
        public int?[] Status { get; set; }

        /// <summary>
        /// Starts the activity trace function for this command.
        /// </summary>        
        protected override void BeginProcessing()
        {
            // The trace source is initialized before the activity starts. The activity covers all
            // piped records and is stopped in EndProcessing.
            TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile,SourceNameConstants.DSCMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, EventID.ProjectRemovalOperation);
            base.BeginProcessing();
        }

        /// <summary>
        /// Stops the activity trace function of this command. Called when the cmdlet is going to finish
        /// </summary>        
        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, EventID.ProjectRemovalOperation);
            base.EndProcessing();
        }

        /// <summary>
        /// Removes a workflow project(s) from specified workflow category.
        /// </summary>        
        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);                  

            //argument null check
            if (WFProject == null || WFProject.Length == 0)
            {
                // The nested checks reject the call only when WFProject and all five selectors
                // (Name, ProjectID, CategoryID, WFCategory, Status) are null or empty. Any one of
                // them is enough to proceed. This runs before the store is opened, so a call
                // without selectors never reaches the database.
                if (Name == null || Name.Length == 0)
                {
                    if (ProjectID == null || ProjectID.Length == 0)
                    {
                        if (CategoryID == null || CategoryID.Length == 0)
                        {
                            if (WFCategory == null || WFCategory.Length == 0)
                            {
                                if (Status == null || Status.Length == 0)
                                {
                                    ErrorRecord err = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NOSRCPROJ_REMOVEPROJECT, ErrorCategory.InvalidArgument, null);
                                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.DSConnectionStringNotFoundError,new object[]{Resources.ERR_PARAM_NOSRCPROJ_REMOVEPROJECT, err.ToString()});
                                    WriteError(err);
                                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                                    return;
                                }
                            }

                        }

                    }

                }

            }
            // Falls back to the session's current store, built from the variables named by
            // DS_CONN_DBNAME and DS_CONN_DATASTORE. The provider is kept in DataStore, so later
            // piped projects in the same invocation reuse it.
            if (DataStore == null)
            {
                string dbName = null;
                string dsInstance = null;
                dbName = (string)this.SessionState.PSVariable.GetValue(Resources.DS_CONN_DBNAME);
                dsInstance = (string)this.SessionState.PSVariable.GetValue(Resources.DS_CONN_DATASTORE);
                if (dbName == null || dsInstance == null)
                {
                    ErrorRecord err = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NODSCONNSTR_REMOVEPROJECT, ErrorCategory.InvalidArgument, DataStore);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.DSConnectionStringNotFoundError, new object[] { Resources.ERR_PARAM_NODSCONNSTR_REMOVEPROJECT, err.ToString() });
                    WriteError(err);
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }
                DataStore =  CommonCmdletFunctions.GetProvider(dbName, dsInstance);  

            }

            //Open the dataStore connection
            try
            {
                
                // Rethrowing turns an open failure into a terminating error that stops the whole
                // pipeline, not just this record.
                DataStore.Open();
            }
            catch(Exception e)
            {
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, TraceEventType.Error, e,EventID.GeneralError);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                throw e;                    
            }

            // Instantiate a workflow projects table wrapper instance and query all workflow project entities
            DAL.Workflows table = new DAL.Workflows(DataStore);
            // The full projects table is loaded so GetWorkflowProjects can select from it. The
            // same instance is submitted below to apply the deletions.
            table.QueryAll();
            if (table.Errors.Count > 0)
            {
                
                // Only the first table error is reported. ERR_SPERROR serves as the error ID here
                // and is not formatted; ErrorDetails carries the raw message that PowerShell
                // displays.
                ErrorRecord typeError = new ErrorRecord(new Exception(table.Errors[0].Message), Resources.ERR_SPERROR, ErrorCategory.NotSpecified, null);
                typeError.ErrorDetails = new ErrorDetails(table.Errors[0].Message);
                WriteError(typeError);
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.ProjectsNotRetrievedError, new object[] { table.Errors[0].Message });
                DataStore.Close();            
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            //Get the list of matching specific projects 
            List<DAL.Workflow> svRet = CommonCmdletFunctions.GetWorkflowProjects(DataStore, table, WFProject, Name, ProjectID, CategoryID, WFCategory, Status);

            //Validate whether object exists
            if (svRet == null || svRet.Count == 0)
            {
                // Unlike an empty result in Get-Server, finding nothing to remove is a
                // non-terminating error. Nothing is marked or submitted, and the store is closed.
                ErrorRecord err = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NOMATCHINGPROJECTS_FOUND_REMOVEPROJECT, ErrorCategory.InvalidArgument, null);
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.DSConnectionStringNotFoundError, new object[] { Resources.ERR_PARAM_NOMATCHINGPROJECTS_FOUND_REMOVEPROJECT, err.ToString() });
                WriteError(err);
                DataStore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            // Mark each project entity in the retrieved set for deletion
            foreach (Workflow wf in svRet)
            {
                // Every match is marked before the single SubmitChanges call, so all selected
                // projects go out in one submission.
                wf.MarkForDelete();
                
            }

            // Call SubmitChanges on the workflows table to apply the deletion
            table.SubmitChanges();

            // Check for errors
            if (table.Errors.Count > 0)
            {                
                // Write a non-terminating error
                ErrorRecord typeError = new ErrorRecord(new Exception(table.Errors[0].Message), Resources.ERR_SPERROR, ErrorCategory.NotSpecified, null);
                // As with the query, only the first submission error is surfaced. The store is
                // still closed before returning.
                typeError.ErrorDetails = new ErrorDetails(table.Errors[0].Message);
                WriteError(typeError);
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.ProjectRemovalOperationError,new object[]{table.Errors[0].Message});
                DataStore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }
            // Trace how many rows were deleted
            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.ProjectRemovalSuccessful, new object[]{svRet.Count});
            // The logged count is the number of projects marked for deletion. This line is reached
            // only when SubmitChanges reported no errors.
            DataStore.Close();            
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
        }

     }

}
