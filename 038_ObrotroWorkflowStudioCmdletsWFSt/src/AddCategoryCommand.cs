namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    #region Using Directives
    using System;
    using System.Data.SqlClient;
    using System.Management.Automation;
    using DAL;
    using Obrotro.WorkflowStudio.Cmdlets.WFStore.Properties;
    using Obrotro.WorkflowStudio.Helpers;
    using System.Diagnostics;
    #endregion

    /// <summary>
    /// Used to add new Workflow or Server categories to an existing Store
    /// </summary>
    [Cmdlet(VerbsCommon.Add, ObjectNouns.Category)]
    public class AddCategoryCommand : PSCmdlet
    {
        #region Private fields
        /// <summary>
        /// Object carries the datastore details to use
        /// </summary>
        private DAL.IDALProvider datastore;

        /// <summary>
        /// Category names 
        /// </summary>
        private string[] name;

        /// <summary>
        /// Object encapsulates either a workflow category or server category
        /// under which a new category is to be created
        /// </summary>
        private PSObject parentCat;

        /// <summary>
        /// Create server category if true, else a workflow category
        /// </summary>
        private bool serverCat;

        /// <summary>
        /// ID of the parent category
        /// </summary>
        private int? parentID = null;
        #endregion Private fields

        #region Cmdlet Parameters

        /// <summary>
        /// Accepts DataStore object as argument which should be passed when multiple
        /// cmdlets are to be executed.
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true)]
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
        /// Accepts a string array of category names
        /// </summary>
        [Parameter(Mandatory = true)]
        [ValidateNotNullOrEmpty]
        public string[] Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Accepts the Category ID for the parent category under which
        /// the new category is to be created
        /// </summary>
        [Parameter]
        [Alias("pid")]
        public int? ParentCategoryID
        {
            get
            {
                return this.parentID;
            }

            set
            {
                this.parentID = value;
            }
        }

        /// <summary>
        /// Accepts the parent category (workflow or server) under which
        /// the new category is to be created
        /// </summary>
        [Parameter]
        [Alias("pcat")]
        public PSObject ParentCategory
        {
            get
            {
                return this.parentCat;
            }

            set
            {
                this.parentCat = value;
            }
        }
        
        /// <summary>
        /// Accepts a switch to create server categories instead of workflow categories
        /// </summary>
        [Parameter]
        [Alias("sc")]
        public SwitchParameter Server 
        {
            get
            {
                return this.serverCat;
            }

            set
            {
                this.serverCat = value;
            }
        }
        #endregion Cmdlet Parameters
        #region Cmdlet Functions 
        /// <summary>
        /// Starts trace activity 1517. EndProcessing stops the same ID, so the two numbers must
        /// stay equal.
        /// </summary>
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(
                LogNameConstants.DSCmdletLogFile,
                SourceNameConstants.DSCMDLETS);

            TraceHelper.StartActivity(
                SourceNameConstants.DSCMDLETS,
                1517);

            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(
                SourceNameConstants.DSCMDLETS,
                1517);

            base.EndProcessing();
        }

        /// <summary>
        /// WFDS Cmdlet process record
        /// </summary>
        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);
            // We always need a category name
            if (null == this.Name || this.Name.Length == 0)
            {
                ErrorRecord none = new ErrorRecord(
                    new ArgumentException(),
                    Resources.ERR_PARAM_NOCATNAME_ADDCATEGORY,
                    ErrorCategory.InvalidArgument,
                    this.Name);
                TraceHelper.TraceError(
                    SourceNameConstants.DSCMDLETS,
                    12300,
                    Resources.ERR_PARAM_NOCATNAME_ADDCATEGORY,
                    none.ToString());
                
                this.WriteError(none);

                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            // DataStore can arrive through the pipeline with each record. When it is absent, a
            // provider is built from the session variables and kept in DataStore for later
            // records.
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
                        Resources.ERR_PARAM_NODSCONNSTR_ADDCATEGORY,
                        ErrorCategory.InvalidArgument,
                        this.DataStore);
                    TraceHelper.TraceError(
                        SourceNameConstants.DSCMDLETS,
                        12300,
                        Resources.ERR_PARAM_NODSCONNSTR_ADDCATEGORY,
                        error.ToString());

                    this.WriteError(error);
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }
                else
                {
                    this.DataStore = CommonCmdletFunctions.GetProvider(dbName, ds);
                }
            }

            // An open failure is logged and rethrown, which ends the command. Every return after
            // this point closes the store first.
            try
            {
                this.datastore.Open();
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, TraceEventType.Error, ex, EventID.GeneralError);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                throw;
            }
            #region Determining Parent Category
            // Stays 0 when neither ParentCategory nor ParentCategoryID is supplied.
            int? parentCategoryID = 0;

            // If user has specified a parent category object; try to extract underlying Server/Workflow Category object
            // This overrides the -Server switch
            if (null != this.ParentCategory)
            {
                // The server category type is tested first. A wrapped object of neither kind is
                // rejected below.
                DAL.ServerCategory serverParent =
                       this.ParentCategory.BaseObject as DAL.ServerCategory;

                DAL.WorkflowCategory workflowParent =
                       this.ParentCategory.BaseObject as DAL.WorkflowCategory;

                if (null != serverParent)
                {
                    parentCategoryID = serverParent.ID;
                    // serverCat backs the Server property, so this also changes what Server
                    // reports for the rest of the command.
                    this.serverCat = true;
                }
                else if (null != workflowParent)
                {
                    parentCategoryID = workflowParent.ID;
                    this.serverCat = false;
                }
                else
                {
                    // The store is already open at this point, so it is closed before returning.
                    ErrorRecord error = new ErrorRecord(
                       new ArgumentException(),
                       Resources.ERR_PARAM_INVALID_PARENTCATEGORYTYPE,
                       ErrorCategory.InvalidArgument,
                       this.ParentCategory);
                    TraceHelper.TraceError(
                        SourceNameConstants.DSCMDLETS,
                        12300,
                        Resources.ERR_PARAM_INVALID_PARENTCATEGORYTYPE,
                        error.ToString());

                    this.WriteError(error);
                    this.datastore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                } // End else
            } // End if

            // Extract workflow category ID specified
            if (this.ParentCategoryID.HasValue)
            {
                // An explicit ParentCategoryID replaces the ID taken from ParentCategory, but not
                // the kind it chose. For example, a server category with ID 5 plus
                // -ParentCategoryID 9 creates server categories under 9.
                parentCategoryID = this.ParentCategoryID;
            } // End if
            #endregion Determining Parent Category
            
            TraceHelper.TraceInformation(
                SourceNameConstants.DSCMDLETS,
                13051,
                parentCategoryID);

            // Specialize for server/workflow category
            if (this.serverCat)
            {
                // This branch is chosen by serverCat, which holds either the -Server switch or the
                // kind of ParentCategory.
                TraceHelper.TraceInformation(
                    SourceNameConstants.DSCMDLETS,
                    13021,
                    this.Name.Length);
                
                DAL.ServerCategories serverCategories;
                serverCategories = new DAL.ServerCategories(this.DataStore);

                // Each name becomes its own pending item, and duplicate names are not filtered.
                // All items are sent together by the single SubmitChanges below.
                foreach (string catName in this.Name)
                {
                    DAL.ServerCategory target = new DAL.ServerCategory();

                    target.Name = catName;
                    target.ParentID = parentCategoryID.Value;

                    serverCategories.AddNew(target);
                    
                    TraceHelper.TraceVerbose(
                        SourceNameConstants.DSCMDLETS,
                        13512,
                        catName);
                }

                System.Collections.ObjectModel.ObservableCollection<DALDataItem> output =
                    serverCategories.SubmitChanges();

                #region Check for errors and Write Output to PowerShell Pipeline
                // A failed submit is traced and reported to the caller as an error record.
                if (serverCategories.Errors.Count > 0)
                {
                    TraceHelper.TraceError(
                        SourceNameConstants.DSCMDLETS,
                        12307,
                        serverCategories.Errors[0].Message);
                    this.WriteError(new ErrorRecord(
                        new InvalidOperationException(serverCategories.Errors[0].Message),
                        "SubmitChangesFailed",
                        ErrorCategory.WriteError,
                        this.Name));
                    this.datastore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }
                else
                {
                    TraceHelper.TraceInformation(
                        SourceNameConstants.DSCMDLETS,
                        13020);

                    // Every returned item is written. The cast to ServerCategory throws
                    // if an item is of another type.
                    foreach (DALDataItem item in output)
                    {
                        this.WriteObject((ServerCategory)item);
                    }
                }
                #endregion Check for errors and Write Output to PowerShell Pipeline
            }
            else
            {
                TraceHelper.TraceInformation(
                    SourceNameConstants.DSCMDLETS,
                    13023,
                    this.Name.Length);
                DAL.WorkflowCategories workflowCategories;
                workflowCategories = new DAL.WorkflowCategories(this.DataStore);

                // Each name becomes its own pending item, and duplicate names are not filtered.
                // All items are sent together by the single SubmitChanges below.
                foreach (string catName in this.Name)
                {
                    DAL.WorkflowCategory target = new DAL.WorkflowCategory();

                    target.Name = catName;
                    target.ParentID = parentCategoryID.Value;
                     
                    workflowCategories.AddNew(target);
                    TraceHelper.TraceVerbose(
                        SourceNameConstants.DSCMDLETS,
                        13512,
                        catName);
                }

                System.Collections.ObjectModel.ObservableCollection<DALDataItem> output =
                    workflowCategories.SubmitChanges();

                #region Check for errors and Write Output to PowerShell Pipeline
                // A failed submit is traced and reported to the caller as an error record.
                if (workflowCategories.Errors.Count > 0)
                {
                    TraceHelper.TraceError(
                        SourceNameConstants.DSCMDLETS,
                        12307,
                        workflowCategories.Errors[0].Message);
                    this.WriteError(new ErrorRecord(
                        new InvalidOperationException(workflowCategories.Errors[0].Message),
                        "SubmitChangesFailed",
                        ErrorCategory.WriteError,
                        this.Name));
                    this.datastore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }
                else
                {
                    TraceHelper.TraceInformation(
                        SourceNameConstants.DSCMDLETS,
                        13020);

                    // Every returned item is written. The cast to WorkflowCategory throws
                    // if an item is of another type.
                    foreach (DALDataItem item in output)
                    {
                        this.WriteObject((WorkflowCategory)item);
                    }
                }
                #endregion Check for errors and Write Output to PowerShell Pipeline
            }

            // Reached only on the success paths. Each earlier return after Open closes the store
            // itself.
            this.datastore.Close();
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
        }
        #endregion Cmdlet Functions
    }
}
