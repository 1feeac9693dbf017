/*
 * Reassigns stored workflows to another workflow category as a PowerShell cmdlet. ProcessRecord
 * checks the parameters, takes the datastore from the DataStore parameter or builds it from two
 * session variables, opens it, and loads every workflow twice. The first load is edited and
 * submitted. The second is used to pick out the workflows to move. IsSelected reads the source
 * parameters' fields and is used on both loads, so both passes pick the same IDs. After a
 * successful submit, the moved workflows are read back from the edited load and written out. The
 * store is closed before each return that follows a successful Open.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Management.Automation;
    using DAL;
    using Obrotro.WorkflowStudio.Cmdlets.WFStore.Properties;
    using System.Data;
    using System.Diagnostics;
    using Obrotro.WorkflowStudio.Helpers;
    #endregion

    /// <summary>
    /// This cmdlet moves a workflow project to another category.
    /// </summary>
    [Cmdlet(VerbsCommon.Move, ObjectNouns.Project)]
    public class MoveProjectCommand : PSCmdlet
    {
        #region Private fields
        /// <summary>
        /// Workflows taken from the pipeline or by position; IsSelected matches them by ID, and
        /// null entries are skipped.
        /// </summary>
        private Workflow[] wfProject;

        private DAL.IDALProvider datastore;

        /// <summary>
        /// Source category IDs. A workflow whose CategoryID equals any entry that has a value is
        /// selected, so one entry can select many workflows.
        /// </summary>
        private int?[] categoryID;

        /// <summary>
        /// A single workflow ID that IsSelected compares with each loaded workflow's ID.
        /// </summary>
        private int? workflowID = null;
        /// <summary>
        /// Target category ID. It is used only when NewWFCategory is null.
        /// </summary>
        private int? newcatID = null;

        /// <summary>
        /// Source category objects. A workflow is selected when its CategoryID equals a non-null
        /// entry's ID.
        /// </summary>
        private DAL.WorkflowCategory[] wfCategory;

        /// <summary>
        /// Target category object. Its ID takes precedence over NewCategoryID.
        /// </summary>
        private DAL.WorkflowCategory newwfCategory;
        #endregion

        #region Cmdlet Parameters

        /// <summary>
        /// Accepts workflow objects to move
        /// </summary>
        [Parameter(
            Position = 0,
            ValueFromPipeline = true,
            ValueFromPipelineByPropertyName = false)]
        [Alias("pj")]
        public Workflow[] WFProject
        {
            get
            {
                return this.wfProject;
            }

            set
            {
                this.wfProject = value;
            }
        }   

        /// <summary>
        /// Accepts DataStore object as argument which should be passed when multiple
        /// cmdlets are to be executed.
        /// </summary>
        [Parameter]
        [Alias("ds")]
        public DAL.IDALProvider DataStore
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

        /// <summary>
        /// Selects one workflow by ID. It can be combined with the other source parameters, and
        /// their matches add up.
        /// </summary>
        [Parameter(ValueFromPipeline = false)]
        [System.Management.Automation.AliasAttribute(new string[] {
                "wid"})]
        public System.Nullable<int> WorkflowID {
            get {
                return workflowID;
            }
            set {
                workflowID = value;
            }
        }

        /// <summary>
        /// Selects every workflow in any of the listed categories.
        /// </summary>
        [Parameter(ValueFromPipeline = false)]
        [Alias("cid")]
        public int?[] CategoryID
        {
            get
            {
                return categoryID;
            }

            set
            {
                this.categoryID = value;
            }
        }
        
        /// <summary>
        /// Like CategoryID, but it takes category objects and reads their ID.
        /// </summary>
        [Parameter(ValueFromPipeline = false)]
        [Alias("cat")]
        public DAL.WorkflowCategory[] WFCategory
        {
            get
            {
                return wfCategory;
            }

            set
            {
                this.wfCategory = value;
            }
        }
        /// <summary>
        /// Target category given by ID. Either this or NewWFCategory must be supplied, or
        /// ProcessRecord stops with an error.
        /// </summary>
        [Alias("ncid")]
        [System.Management.Automation.ParameterAttribute]
        public System.Nullable<int> NewCategoryID {
            get {
                return newcatID;
            }
            set {
                newcatID = value;
            }
        }

        /// <summary>
        /// Target category given as an object, for example the output of another cmdlet.
        /// </summary>
        [Parameter(ValueFromPipeline = false)]
        [Alias("ncat")]
        public DAL.WorkflowCategory NewWFCategory
        {
            get
            {
                return newwfCategory;
            }

            set
            {
                this.newwfCategory = value;
            }
        }
        #endregion

        #region Cmdlet Functions
        /// <summary>
        /// Sets up the shared trace source once per invocation and opens activity 1527.
        /// EndProcessing stops the same ID, so the two numbers must stay equal.
        /// </summary>
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(
                LogNameConstants.DSCmdletLogFile,
                SourceNameConstants.DSCMDLETS);

            TraceHelper.StartActivity(
                SourceNameConstants.DSCMDLETS,
                1527);

            base.BeginProcessing();
        }

        /// <summary>
        /// Closes the trace activity that BeginProcessing started. ProcessRecord may have run many
        /// times in between, once per pipeline input.
        /// </summary>
        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(
                SourceNameConstants.DSCMDLETS,
                1527);

            base.EndProcessing();
        }

        /// <summary>
        /// WFDS Cmdlet process record
        /// </summary>
        protected override void ProcessRecord()
        {
            // mc is edited and submitted, sourceMC is only searched, outWF holds the selected
            // workflows and later the output, and query is reused for both searches.
            DAL.Workflows mc;
            DAL.Workflows sourceMC;
            List<Workflow> outWF;
            IEnumerable<Workflow> query;

            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);

            // Passes when at least one of the four source parameters and a new category are
            // supplied. The error is non-terminating, so later pipeline input is still processed.
            if (((null == this.WFProject || this.WFProject.Length == 0) &&
                 !this.WorkflowID.HasValue &&
                (null == this.CategoryID || this.CategoryID.Length == 0) &&
                (null == this.WFCategory || this.WFCategory.Length == 0)) ||
                (null == this.NewWFCategory && !this.NewCategoryID.HasValue))
            {
                ErrorRecord error = new ErrorRecord(
                    new ArgumentException(),
                    Resources.ERR_PARAM_NOSRCPROJ_MOVEPROJECT,
                    ErrorCategory.InvalidArgument,
                    null);
                TraceHelper.TraceError(
                    SourceNameConstants.DSCMDLETS,
                    12300,
                    Resources.ERR_PARAM_NOSRCPROJ_MOVEPROJECT,
                    error.ToString());

                this.WriteError(error);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            // Without an explicit DataStore, the connection comes from two session variables. Both
            // must be set, or the record is rejected with an error.
            if (null == this.DataStore)
            {
                // Get the SQL Server connection string
                // First check if user has connnected to a datastore
                string dbName = null;
                string ds = null;

                dbName = (string)this.SessionState
                                      .PSVariable
                                      .GetValue(Resources.DS_CONN_DBNAME);

                ds = (string)this.SessionState
                                 .PSVariable
                                 .GetValue(Resources.DS_CONN_DATASTORE);

                if (null == dbName || null == ds)
                {
                    ErrorRecord error = new ErrorRecord(
                        new ArgumentException(),
                        Resources.ERR_PARAM_NODSCONNSTR_MOVEPROJECT,
                        ErrorCategory.InvalidArgument,
                        this.DataStore);
                    TraceHelper.TraceError(
                        SourceNameConstants.DSCMDLETS,
                        12300,
                        Resources.ERR_PARAM_NODSCONNSTR_MOVEPROJECT,
                        error.ToString());

                    this.WriteError(error);
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }
                else
                {
                    // The provider is stored in the DataStore property, so it is not rebuilt for
                    // the next pipeline record.
                    this.DataStore = CommonCmdletFunctions.GetProvider(dbName, ds);
                }
            }

            // An Open failure is traced and rethrown, which ends the whole pipeline. Close is not
            // called on this path.
            try
            {
                this.datastore.Open();
            }
            catch (Exception e)
            {
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, TraceEventType.Error, e, EventID.GeneralError);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                throw;
            }

            #region Query for WFDS
            // mc is the collection that gets edited and submitted. sourceMC below is a second full
            // load, used only to find the selected workflows and their IDs.
            mc = new Workflows(this.DataStore);
            mc.QueryAll();

            // A failed load is only traced and the store closed. No error record reaches the
            // caller, who simply gets no output.
            if (mc.Errors.Count > 0)
            {
                TraceHelper.TraceError(
                    SourceNameConstants.DSCMDLETS,
                    12314,
                    mc.Errors[0].Message);
                this.datastore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }
            #endregion Query for WFDS

            #region Query for the Origin object mc
            sourceMC = new Workflows(this.DataStore); 
            sourceMC.QueryAll();

            if (sourceMC.Errors.Count > 0)
            {
                TraceHelper.TraceError(
                    SourceNameConstants.DSCMDLETS,
                    12310,
                    sourceMC.Errors[0].Message);
                this.datastore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }
            #endregion Query for the Origin object mc

            #region Query for the requested Origin Object mc
            outWF = null;
            query = null;
            // Matches on WorkflowID, piped workflows and source categories. When nothing matches,
            // the move ends here, again with only a trace entry.
            query = Enumerable.Where(sourceMC, n => this.IsSelected(n));
            // ToList runs the selection at once, so outWF is a fixed list before mc is changed.
            outWF = Enumerable.ToList(query);
            if (outWF.Count == 0)
            {
                TraceHelper.TraceError(
                    SourceNameConstants.DSCMDLETS,
                    12310,
                    this.workflowID);
                this.datastore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }
            #endregion Query for the requested Origin Object mc


            #region Identify TargetCategoryID 
            // NewWFCategory wins when both are set: a category object with ID 4 and
            // -NewCategoryID 7 sends the workflow to 4.
            int? targetCategoryID;
            // The 0 is always replaced, because the parameter check already ensured that
            // NewWFCategory or NewCategoryID is set.
            targetCategoryID = 0;

            if (this.NewWFCategory != null)
            {
                targetCategoryID = this.NewWFCategory.ID;
            }
            else if (this.NewCategoryID.HasValue)
            {
                targetCategoryID = this.NewCategoryID;
            }
            
            TraceHelper.TraceInformation(
                                    SourceNameConstants.DSCMDLETS,
                                    13066,
                                    targetCategoryID);
            #endregion Identify TargetCategoryID 

            // Every loaded workflow that the source parameters select gets the new category.
            // Nothing reaches the store until SubmitChanges.
            foreach (DAL.Workflow d in mc)
            {
                if (this.IsSelected(d))
                {
                    d.CategoryID = targetCategoryID.Value;
                }
            }

            // The returned collection is not used. Failures are read from mc.Errors below.
            mc.SubmitChanges();

            #region Check for Errors and Write Output to PowerShell Pipeline
            if (mc.Errors.Count > 0)
            {
                // Only the first store error is reported. Any further errors in mc.Errors are not
                // written out.
                ErrorRecord errorOP = new ErrorRecord(
                    new Exception(mc.Errors[0].Message),
                    Resources.ERR_SPERROR,
                    ErrorCategory.NotSpecified,
                    null);
                // ErrorDetails makes PowerShell show the store's message text rather than the
                // exception's default wording.
                errorOP.ErrorDetails = new ErrorDetails(mc.Errors[0].Message);

                this.WriteError(errorOP);
                TraceHelper.TraceError(
                        SourceNameConstants.DSCMDLETS,
                        12317,
                        mc.Errors[0].Message);
                this.datastore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }
            else
            {
                #region requery after update for proper output
                // The output is re-read from mc after the submit by the IDs found before the move,
                // as a moved workflow no longer matches its source category, so the emitted
                // workflows carry the new CategoryID. outWF stays null when nothing matches.
                List<Workflow> movedWF = outWF;
                outWF = null;
                // The lambda captures movedWF, not outWF. outWF is set to null just above, so a
                // lambda over it would find no IDs. For example, if workflows 3 and 8 were moved,
                // this yields mc's 3 and 8 with their new CategoryID.
                query = Enumerable.Where(mc, n => movedWF.Exists(m => m.ID.Equals(n.ID)));
                if (query != null && Enumerable.Count(query) > 0)
                {
                    outWF = query.ToList<Workflow>();
                }
                #endregion requery after update for proper output

                TraceHelper.TraceInformation(
                        SourceNameConstants.DSCMDLETS,
                        13068);

                // With enumerateCollection set to true, each workflow is written to the pipeline
                // as its own object, not as one list.
                this.WriteObject(outWF, true);
                this.datastore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
            }
            #endregion Check for Errors and Write Output to PowerShell Pipeline
        }

        /// <summary>
        /// Returns true when any one of the four source criteria matches; they are ORed. For
        /// example, -WorkflowID 5 -CategoryID 2 selects workflow 5 and every workflow in category
        /// 2. Null array entries and category IDs without a value never match.
        /// </summary>
        private bool IsSelected(Workflow n)
        {
            return n.ID.Equals(workflowID) ||
                (this.wfProject != null && this.wfProject.Any(p => p != null && n.ID.Equals(p.ID))) ||
                (this.categoryID != null && this.categoryID.Any(c => c.HasValue && n.CategoryID.Equals(c.Value))) ||
                (this.wfCategory != null && this.wfCategory.Any(c => c != null && n.CategoryID.Equals(c.ID)));
        }
        #endregion Cmdlet Functions
    }
}
