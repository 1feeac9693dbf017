using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Data.SqlClient;
using System.Diagnostics;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Cmdlets.WFStore.Properties;
using DAL;

namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    /// <summary>
    /// <para type="synopsis">										
    /// Sets the status of an project.									
    /// </para>
    /// 
    /// <para type="description">
    ///<code>
    /// Set-ProjectStatus -DataStore (Get-DBConnection -ConnectionString "Data Source=.\WFEXPRESS; Initial Catalog=WFMgmtSvc; Integrated Security=True; User Instance=False" -DataStoreType WorkflowSQLExpress) -ProjectID 6 -NewStatus 0 											
    /// </code>
    ///</para>
    ///<para type="description">
    ///Sets the status of the project with the ID: 6 to 0.									
    ///</para>
    ///<para type="description">
    ///<code>
    /// $inputWorkflow | Set-ProjectStatus -NewStatus 0										
    /// </code>
    ///</para>
    ///<para type="description">
    ///Pipe a project in and sets its status to 0 using Set-ProjectStatus.									
    ///</para>
    /// </summary>
    /// 
    [Cmdlet("Set", "ProjectStatus")]
    public class SetProjectStatusCommand : PSCmdlet
    {
        #region "Parameter"
        /// <summary>
        /// <para type="description">
        /// Project(Workflow) whose status is to be updated. This could be created or obtained by other WorkflowStudio cmdlets.
        /// </para>
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = false)]
        [Alias("pj")]
        public Workflow[] WFProject
        {
            get { return this.wfProject; }
            set { this.wfProject = value; }
        }
        private Workflow[] wfProject;

        /// <summary>
        /// <para>
        /// Datastore provider that is used to access workflow data, 
        /// this could be created from DataStore\Open-Connection.
        /// Default connectionstring is read from global variable $DataStore,
        /// which could be set from DataStore\Set-Connection.
        /// </para>
        /// </summary>
        [Parameter]
        [Alias("ds")]
        public IDALProvider DataStore
        {
            get { return this.datastore; }
            set { this.datastore = value; }
        }
        private IDALProvider datastore;

        /// <summary>
        /// <para type="description">
        /// Name of the project whose status is to be updated.
        /// Wildcard characters are permitted in name.		
        /// </para>
        /// </summary>
        [Parameter]
        public string[] Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        private string[] name;

        /// <summary>
        /// <para type="description">
        /// Gets or sets the project ID to be searched in the database, or the set of projects with a status to be updated.
        /// Alternative Alias is id.
        /// </para>
        /// </summary>
        [Parameter]
        [Alias("id")]
        public int?[] ProjectID
        {
            get { return this.projectID; }
            set { this.projectID = value; }
        }
        private int?[] projectID;

        /// <summary>
        /// <para type="description">
        /// Gets or sets the CategoryIDs that contain the projects whose status are to be updated. Effectively
        /// allows cmdlet to update the status of all the projects in this category.
        /// Alternative Alias is cid
        /// </para>
        /// </summary>
        [Parameter]
        [Alias("cid")]
        public int?[] CategoryID
        {
            get { return this.categoryID; }
            set { this.categoryID = value; }
        }
        private int?[] categoryID;

        /// <summary>
        /// <para type="description">
        /// The project will switch to this status.
        /// </para>
        /// </summary>
        [Alias("nst")]
        [Parameter(Mandatory = true), ValidateNotNullOrEmpty]
        public int? NewStatus
        {
            get { return this.newstatus; }
            set { this.newstatus = value; }
        }
        private int? newstatus = null;

        /// <summary>
        /// <para type="description">
        /// Gets or sets the category of the projects that need to be updated.
        /// </para>
        /// </summary>
        [Alias("cat")]
        [Parameter()]
        public WorkflowCategory[] WFCategory
        {
            get { return this.wfCategory; }
            set { this.wfCategory = value; }
        }

        private WorkflowCategory[] wfCategory;          

        #endregion

        #region "Cmdlet Overrides"

        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);
            // Activity ID 1526 must match the one stopped in EndProcessing.
            TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, 1526);
            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, 1526);
            base.EndProcessing();
        }

        /// <summary>
        /// Runs once per pipeline input. At least one of WFProject, Name, ProjectID, CategoryID or
        /// WFCategory must be non-empty; otherwise a non-terminating error is written and the
        /// record is skipped before any connection is made.
        /// </summary>
        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);
            #region "Input processing"
            if (WFProject == null || WFProject.Length == 0)
            {
                if (Name == null || Name.Length == 0)
                {
                    if (ProjectID == null || ProjectID.Length == 0)
                    {
                        if (CategoryID == null || CategoryID.Length == 0)
                        {
                            if (WFCategory == null || WFCategory.Length == 0)
                            {
                                ErrorRecord err1 = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NOSRCPROJ_SETPROJSTATUS, ErrorCategory.InvalidArgument, null);
                                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NOSRCPROJ_SETPROJSTATUS, err1.ToString());
                                WriteError(err1);
                                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                                return;
                            }
                        }
                    }
                }
            }            

            // NewStatus is mandatory and validated by PowerShell. This check keeps the (int) cast
            // below from ever meeting a null.
            if (!NewStatus.HasValue)
            {
                ErrorRecord err12 = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NOSTAT_SETPROJSTATUS, ErrorCategory.InvalidArgument, NewStatus);
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NOSTAT_SETPROJSTATUS, err12.ToString());
                WriteError(err12);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            // With no provider given, one is built from two session variables named in resources.
            // Storing it in DataStore lets later pipeline records reuse it.
            if (DataStore == null)
            {
                string dsType = null;
                string dsConnectStr = null;
                dsType = (string)SessionState.PSVariable.GetValue(Resources.DS_CONN_DBNAME);
                dsConnectStr = (string)SessionState.PSVariable.GetValue(Resources.DS_CONN_DATASTORE);

                if (dsType == null || dsConnectStr == null)
                {
                    ErrorRecord err15 = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NODSCONNSTR_SETPROJSTATUS, ErrorCategory.InvalidArgument, DataStore);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NODSCONNSTR_SETPROJSTATUS, err15.ToString());
                    WriteError(err15);
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                DataStore = CommonCmdletFunctions.GetProvider(dsType, dsConnectStr);
            }
            #endregion

            try
            {
                DataStore.Open();
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, System.Diagnostics.TraceEventType.Error, ex, EventID.GeneralError);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                throw ex;
            }

            Workflows source = new Workflows(DataStore);
			// Loads every project so that matching, updating and the final output all work on this
			// one collection. A load failure is traced and written as an error record.
			source.QueryAll();

            if (source.Errors.Count > 0)
            {               
                ErrorRecord errLoad = new ErrorRecord(new System.Exception(source.Errors[0].Message), Resources.ERR_SPERROR, ErrorCategory.NotSpecified, null);
                errLoad.ErrorDetails = new ErrorDetails(source.Errors[0].Message);
                WriteError(errLoad);
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12314, source.Errors[0].Message);
                DataStore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            // All five inputs go to a single lookup, so projects given by object, name, ID or
            // category are updated in one pass.
            List<Workflow> projects = CommonCmdletFunctions.GetWorkflowProjects(DataStore, source, WFProject, Name, ProjectID, CategoryID, WFCategory, null); //Get the projects from the database

            if (projects == null || projects.Count == 0)
            {
                ErrorRecord err = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NOMATCHINGPROJECTS_FOUND_SETPROJSTATUS, ErrorCategory.InvalidArgument, null);
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NOMATCHINGPROJECTS_FOUND_SETPROJSTATUS, err.ToString());
                WriteError(err);
                DataStore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13061, projects.Count);
            List<int> updatedProjIDs = new List<int>();
            // Status changes stay in memory until SubmitChanges. The IDs are collected so the
            // output can be taken from the collection after the submit.
            foreach (Workflow item in projects)
            {
                TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13515, item.Name, item.Status, NewStatus);
                // Every match gets the same value. For example, ProjectID 6 with NewStatus 0
                // leaves project 6 at status 0 once submitted.
                item.Status = (int) NewStatus; //Update the status of the project.
                updatedProjIDs.Add(item.ID);
            }

            source.SubmitChanges();
            if (source.Errors.Count > 0)
            {
                ErrorRecord err = new ErrorRecord(new System.Exception(source.Errors[0].Message), Resources.ERR_SPERROR, ErrorCategory.NotSpecified, null);
                // ErrorDetails makes PowerShell show the store's message as the error text; the
                // resource string serves only as the error ID.
                err.ErrorDetails = new ErrorDetails(source.Errors[0].Message);
                WriteError(err);
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12316, source.Errors[0].Message);
                DataStore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }
            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13062, projects.Count);

            List<Workflow> updatedProjList = null;
            // Re-selects from source the entries whose IDs were updated, so the output is the
            // collection's entries after the submit rather than the list built before it.
            var matchCollection = from n in source
                                  where updatedProjIDs.Contains(n.ID)
                                  select n;

            if (matchCollection != null && matchCollection.Count() > 0)
            {
                updatedProjList = matchCollection.ToList();
            }

            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13063, null);
            // With enumeration on, each project is written to the pipeline as a separate object.
            WriteObject(updatedProjList, true);
            DataStore.Close();
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
        }

        #endregion
    }
}
