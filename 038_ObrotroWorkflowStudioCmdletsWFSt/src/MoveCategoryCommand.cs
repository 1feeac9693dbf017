/*
 * Moves server categories or workflow categories under a new parent by setting ParentID on the
 * matching objects and saving the whole collection. ProcessRecord checks that some category
 * selector is given, takes its data store from the parameter or from the session variables set by
 * InitializeDSConnectionCommand, and opens it. It then picks the server or workflow path from the
 * type of the first piped category or of the new parent, and resolves the target parent ID, which
 * defaults to 0. It loads every category of that kind, filters them through CommonCmdletFunctions,
 * rewrites ParentID, submits, and writes the moved categories back out. Every early return after
 * the store is opened closes it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using DAL;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Cmdlets.WFStore.Properties;

namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    [Cmdlet(VerbsCommon.Move, "Category")]
    public class MoveCategoryCommand : PSCmdlet
    {
        #region Parameters
        /// <summary>
        /// Piped category objects bind here, and ProcessRecord runs once for each pipeline input.
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = false)]
        [Alias("cat")]
        public PSObject[] Category
        {
            get { return category; }
            set { category = value; }
        }
        private PSObject[] category;

        [Parameter]
        [Alias("ds")]
        public IDALProvider DataStore
        {
            get { return datastore; }
            set { datastore = value; }
        }
        private IDALProvider datastore;

        [Parameter]
        public string[] Name
        {
            get { return name; }
            set { name = value; }
        }
        private string[] name;

        [Parameter]
        [Alias("id")]
        public int?[] CategoryID
        {
            get { return categoryID; }
            set { categoryID = value; }
        }
        private int?[] categoryID;

        [Parameter]
        [Alias("cip")]
        public SwitchParameter CategoryIsParent
        {
            get { return isParent; }
            set { isParent = value; }
        }
        private bool isParent;

        /// <summary>
        /// Null means the parameter was not given; ProcessRecord then uses 0 unless
        /// NewParentCategory supplies an ID.
        /// </summary>
        [Parameter]
        [Alias("npid")]
        public int? NewParentID
        {
            get { return newparentID; }
            set { newparentID = value; }
        }
        private int? newparentID = null;

        [Parameter]
        [Alias("ncat")]
        public PSObject NewParentCategory
        {
            get { return newParentCategory; }
            set { newParentCategory = value; }
        }
        private PSObject newParentCategory;

        /// <summary>
        /// The switch stores into serverCat, which ProcessRecord overwrites from the types of the
        /// category objects, so the branch taken can differ from what the caller passed.
        /// </summary>
        [Parameter]
        [Alias("sc")]
        public SwitchParameter Server
        {
            get { return serverCat; }
            set { serverCat = value; }
        }
        private bool serverCat;
        #endregion

        protected override void BeginProcessing()
        {
            //Trace log initialization.
            TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, 1519);
            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, 1519);
            base.EndProcessing();
        }

        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);

            #region validate arguments

            /*
             * To move the category to another parent, At least provide the items to be moved. 
             * The other behaviours are handled inside the code body
             */
            if ((Category == null || Category.Length == 0) &&
                (Name == null || Name.Length == 0) &&
                (CategoryID == null || CategoryID.Length == 0))
            {
                // At least one of Category, Name or CategoryID must be present; without them the
                // error is written before any connection is made.
                ErrorRecord err = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NODSCONNSTR_MOVECATEGORY, ErrorCategory.InvalidArgument, null);
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NODSCONNSTR_MOVECATEGORY, err.ToString());
                WriteError(err);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            // With no explicit provider, the database name and store saved in the session are used
            // to build one.
            if (DataStore == null)
            {
                string dbName = null;
                string datastore = null;

                dbName = (string)SessionState.PSVariable.GetValue(Resources.DS_CONN_DBNAME);
                datastore = (string)SessionState.PSVariable.GetValue(Resources.DS_CONN_DATASTORE);

                // If either session variable is missing, for example when no connection was
                // initialized in this session, the error is written and nothing is opened.
                if (dbName == null || datastore == null)
                {
                    ErrorRecord err = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NODSCONNSTR_MOVECATEGORY, ErrorCategory.InvalidArgument, DataStore);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NODSCONNSTR_MOVECATEGORY, err.ToString());
                    WriteError(err);
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                // Assigning the property keeps this provider for later pipeline records, so the
                // session variables are read only once per invocation.
                DataStore = CommonCmdletFunctions.GetProvider(dbName, datastore);
            }

            try
            {
                // An open failure is traced and rethrown, which ends the pipeline instead of
                // writing a non-terminating error.
                DataStore.Open();
            }
            catch (Exception e)
            {
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, System.Diagnostics.TraceEventType.Error, e, EventID.GeneralError);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                throw e;
            }

            // If category and new parent category is specified both, check if category's type and new parents category type are same or not
            if ((Category != null && Category.Length > 0) && NewParentCategory != null)
            {
                // Only the first piped element is compared with the new parent. For example, a
                // ServerCategory moved under a WorkflowCategory fails here with the type mismatch
                // error.
                if (Category[0].BaseObject is ServerCategory && NewParentCategory.BaseObject is ServerCategory)
                    serverCat = true;
                else if (Category[0].BaseObject is WorkflowCategory && NewParentCategory.BaseObject is WorkflowCategory)
                    serverCat = false;
                else
                {
                    ErrorRecord err = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_INVALID_CATEGORYTYPEMISMATCH, ErrorCategory.InvalidArgument, null);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_INVALID_CATEGORYTYPEMISMATCH, err.ToString());
                    WriteError(err);
                    DataStore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }
            }

            // If category is specified, check if category's are server or workflow category and treat accordingly
            if (Category != null && Category.Length > 0)
            {
                // The first element alone decides the path; elements of the other type are dropped
                // later by the as casts in each branch.
                if (Category[0].BaseObject is ServerCategory)
                    serverCat = true;
                else if (Category[0].BaseObject is WorkflowCategory)
                    serverCat = false;
                else
                {
                    ErrorRecord err = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_INVALID_CATEGORIESTYPE, ErrorCategory.InvalidArgument, Category);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_INVALID_CATEGORIESTYPE, err.ToString());
                    WriteError(err);
                    DataStore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }
            }

            #endregion

            #region parameter processing

            //If no new parent is given, the parent id is 0 (root)
            int? newParentID = 0;
            // NewParentCategory takes precedence over NewParentID: if both are given, the parent
            // object's ID is used and the number is ignored. With neither, the categories move to
            // ID 0.
            if (NewParentCategory != null)
            {
                ServerCategory newParentCat = NewParentCategory.BaseObject as ServerCategory;
                WorkflowCategory newParentWFCat = NewParentCategory.BaseObject as WorkflowCategory;

                //if parent category exist just use it's parentid else write error and close and return
                if (newParentCat != null)
                {
                    // Setting serverCat here also selects the path when no Category objects were
                    // piped, so a workflow parent sends Name or ID selections down the workflow
                    // branch even with -Server.
                    serverCat = true;
                    newParentID = newParentCat.ID;
                }
                else if (newParentWFCat != null)
                {
                    serverCat = false;
                    newParentID = newParentWFCat.ID;
                }
                else
                {
                    ErrorRecord err = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_INVALID_PARENTCATEGORYTYPE, ErrorCategory.InvalidArgument, NewParentCategory);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_INVALID_PARENTCATEGORYTYPE, err.ToString());
                    WriteError(err);
                    DataStore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }
            }
            else if (NewParentID != null)
                newParentID = NewParentID;

            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13029, newParentID.ToString());

            #endregion

            #region move category

            // Records the IDs changed in memory so the saved objects can be picked out of the
            // collection after SubmitChanges.
            List<int> movedCatIDs = new List<int>();
            //move for server categories
            if (Server)
            {
                // Collects only the piped objects that are ServerCategory instances, for use as
                // filter input.
                List<ServerCategory> ofCatsToFilterParam = new List<ServerCategory>();
                if (Category != null)
                {
                    foreach (PSObject cat in Category)
                    {
                        ServerCategory servCat = cat.BaseObject as ServerCategory;
                        if (servCat != null)
                            ofCatsToFilterParam.Add(servCat);
                    }
                }

                ServerCategories srvCats = new ServerCategories(DataStore);
                // All server categories are loaded so the filter and the ParentID changes work on
                // one tracked collection; a load error is traced and returns without writing an
                // error record.
                srvCats.QueryAll();
                if (srvCats.Errors.Count > 0)
                {
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12303, srvCats.Errors[0].Message);
                    DataStore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                // Filter category based on the parameters provided
                List<ServerCategory> srverCatToProcess = null;
                // With -CategoryIsParent the piped categories and the IDs are passed in the last
                // two argument positions instead of the first and third; Name is passed in the
                // same position either way.
                if (CategoryIsParent)
                    srverCatToProcess = CommonCmdletFunctions.GetServerCategories(DataStore, srvCats, null, Name, null, CategoryID, ofCatsToFilterParam.ToArray());
                else
                    srverCatToProcess = CommonCmdletFunctions.GetServerCategories(DataStore, srvCats, ofCatsToFilterParam.ToArray(), Name, CategoryID, null, null);

                // A filter that matches nothing is reported as an error, and the store is closed
                // before nothing else is done.
                if (srverCatToProcess == null || srverCatToProcess.Count == 0)
                {
                    ErrorRecord err = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NOMATCHINGSERVERCATEGORIES_MOVE_FOUND, ErrorCategory.InvalidArgument, null);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NOMATCHINGSERVERCATEGORIES_MOVE_FOUND, err.ToString());
                    WriteError(err);
                    DataStore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13030, srverCatToProcess.Count);
                foreach (ServerCategory item in srverCatToProcess)
                {
                    TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13502, item.Name, item.ParentID, newParentID);
                    // Only the in-memory objects change here; the store is untouched until
                    // SubmitChanges.
                    item.ParentID = newParentID.Value;
                    movedCatIDs.Add(item.ID);
                }

                // On a save error, the store is closed and the first error's message is written in
                // ErrorDetails, and the moved categories are not written out.
                srvCats.SubmitChanges();
                if (srvCats.Errors.Count > 0)
                {
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12309, srvCats.Errors[0].Message);
                    DataStore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);

                    ErrorRecord error = new ErrorRecord(new ArgumentException(), String.Empty, ErrorCategory.InvalidResult, null);
                    error.ErrorDetails = new ErrorDetails(srvCats.Errors[0].Message);
                    WriteError(error);
                    return;
                }
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13031, srverCatToProcess.Count);
                // Get the updated objects
                List<ServerCategory> updatedServerCategoriesList = null;
                // Re-selects the moved categories from the submitted collection; for example,
                // moved IDs 4 and 9 yield those two objects. If none match, the list stays null.
                IEnumerable<ServerCategory> serverCatsWherePredicate = srvCats.Where(n => movedCatIDs.Contains(n.ID));
                if (serverCatsWherePredicate != null && serverCatsWherePredicate.Count() > 0)
                    updatedServerCategoriesList = serverCatsWherePredicate.ToList();
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13034, null);
                // True enumerates the list, so each category goes down the pipeline separately.
                WriteObject(updatedServerCategoriesList, true);
            }
            else
            {
                // The workflow path follows the same steps as the server path, using
                // WorkflowCategory objects and the workflow error messages.
                List<WorkflowCategory> wfCatsToFilterParam = new List<WorkflowCategory>();
                if (Category != null)
                {
                    foreach (PSObject cat in Category)
                    {
                        WorkflowCategory srvCat = cat.BaseObject as WorkflowCategory;
                        if (srvCat != null)
                            wfCatsToFilterParam.Add(srvCat);
                    }
                }

                // A load error here is traced only, with no error record, before the store is
                // closed and the method returns.
                WorkflowCategories wfCats = new WorkflowCategories(DataStore);
                wfCats.QueryAll();
                if (wfCats.Errors.Count > 0)
                {
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12304, wfCats.Errors[0].Message);
                    DataStore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                // Filter category based on the parameters provided
                List<WorkflowCategory> wfCatToProcess = null;
                // The argument positions used for -CategoryIsParent match those in the server
                // branch.
                if (CategoryIsParent)
                    wfCatToProcess = CommonCmdletFunctions.GetWorkflowCategories(DataStore, wfCats, null, Name, null, CategoryID, wfCatsToFilterParam.ToArray());
                else
                    wfCatToProcess = CommonCmdletFunctions.GetWorkflowCategories(DataStore, wfCats, wfCatsToFilterParam.ToArray(), Name, CategoryID, null, null);

                // When no workflow category matches the filters, an error is written and the
                // method returns with the store closed.
                if (wfCatToProcess == null || wfCatToProcess.Count == 0)
                {
                    ErrorRecord err = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NOMATCHINGWFCATEGORIES_MOVE_FOUND, ErrorCategory.InvalidArgument, null);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NOMATCHINGWFCATEGORIES_MOVE_FOUND, err.ToString());
                    WriteError(err);
                    DataStore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13032, wfCatToProcess.Count);
                foreach (WorkflowCategory item in wfCatToProcess)
                {
                    // ParentID changes only in memory; the save below writes all of them together.
                    item.ParentID = newParentID.Value;
                    movedCatIDs.Add(item.ID);
                    TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13503, item.Name, item.ParentID, newParentID);
                }

                // A save failure is traced and written as an error, and the moved categories are not written out.
                wfCats.SubmitChanges();
                if (wfCats.Errors.Count > 0)
                {
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12309, wfCats.Errors[0].Message);
                    DataStore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);

                    ErrorRecord error = new ErrorRecord(new ArgumentException(), String.Empty, ErrorCategory.InvalidResult, null);
                    error.ErrorDetails = new ErrorDetails(wfCats.Errors[0].Message);
                    WriteError(error);
                    return;
                }
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13033, wfCatToProcess.Count);
                // Get the updated objects
                List<WorkflowCategory> updatedWFCategoriesList = null;
                // Picks the saved workflow categories by the recorded IDs; the list stays null
                // when none are found.
                IEnumerable<WorkflowCategory> wfCatsWherePredicate = wfCats.Where(n => movedCatIDs.Contains(n.ID));
                if (wfCatsWherePredicate != null && wfCatsWherePredicate.Count() > 0)
                    updatedWFCategoriesList = wfCatsWherePredicate.ToList();
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13034, null);
                WriteObject(updatedWFCategoriesList, true);
            }
            #endregion

            // Runs only on the success paths, which close the store here after the results are
            // written.
            DataStore.Close();
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
        }

    }
}
