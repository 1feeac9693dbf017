/*
 * Removes server or workflow categories from a workflow datastore as a PowerShell cmdlet, doing
 * one pass per pipeline record. ProcessRecord checks that some selector was given (category
 * objects, names or IDs), gets a provider from the DataStore parameter or from two session
 * variables, and opens it. It then loads the whole server or workflow category collection, passes
 * the selectors to a CommonCmdletFunctions lookup, marks each match for deletion and submits the
 * collection. Problems are written as non-terminating error records, the datastore is closed
 * before each return that follows a successful Open, and nothing is written to the pipeline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Data.SqlClient;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Cmdlets.WFStore.Properties;
using DAL;

namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    /// <summary>
    /// <para type="synopsis">										
    ///Remove a Category in the datastore
    /// </para>
    /// 
    /// <para type="description">
    ///The cmdlet removes a category from the datastore.If the optional parameter CategoryIsParent is specified, 
    ///     the category(s) represented by the ID or name parameter is searched in the parent category.
    /// </para>
    /// 
    /// <para type="description">
    ///Example1: Remove-Category –DataStore (Get-DBConnection –ConnectionString "Data Source=.\WFEXPRESS; Initial Catalog=WFMgmtSvc; Integrated Security=True; User Instance=False" -DataStoreType WorkflowSQLExpress) -CategoryID 5										
    ///</para>
    ///<para type="description">
    ///Removes the category with ID:5.									
    ///</para>
    ///
    ///<para type="description">
    ///Example2: Remove-Category –DataStore (Get-DBConnection –ConnectionString "Data Source=.\WFEXPRESS; Initial Catalog=WFMgmtSvc; Integrated Security=True; User Instance=False" -DataStoreType WorkflowSQLExpress) -CategoryID 5 -CategoryIsParent.										
    ///</para>
    ///<para type="description">
    ///Removes the child categories of the category with ID:5.									
    ///</para>
    /// </summary>
    /// 
    [Cmdlet(VerbsCommon.Remove, "Category")]
    public class RemoveCategoryCommand : PSCmdlet
    {
        #region "Parameter"
        /// <summary>
        /// <para type="description">
        /// Specifies the categories to remove, or the parent categories when CategoryIsParent is set.
        /// </para>
        /// </summary>
        /// 
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = false)]
        [Alias("cat")]
        public PSObject[] Category
        {
            get { return this.category; }
            set { this.category = value; }
        }
        /// <summary>
        /// Holds the bound or piped category objects. ProcessRecord reads the BaseObject of the
        /// first element to choose between the server and workflow branches.
        /// </summary>
        private PSObject[] category;

        /// <summary>
        /// <para>
        /// Datastore provider that is used to access workflow data. 
        /// Could be created from DataStore\Open-Connection.
        /// Default connectionstring is read from global variable $DataStore,
        /// which could be set from DataStore\Set-Connection.
        /// Alternative Alias is ds.
        /// </para>
        /// </summary>
        [Alias("ds")]
        [Parameter]
        public IDALProvider DataStore
        {
            get { return this.datastore; }
            set { this.datastore = value; }
        }
        /// <summary>
        /// Stays null unless bound. ProcessRecord then fills it from session variables, so later
        /// pipeline records in the same invocation reuse that provider.
        /// </summary>
        private IDALProvider datastore;

        /// <summary>
        /// <para>
        /// Name of the category to be removed.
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
        /// ID of the category to be removed, or of the parent category when CategoryIsParent is set.
        /// Alternative Alias is id.
        /// </para>
        /// </summary>
        [Alias("id")]
        [Parameter()]
        public int?[] CategoryID
        {
            get { return this.categoryID; }
            set { this.categoryID = value; }
        }
        /// <summary>
        /// Entries are nullable ints. With CategoryIsParent set they are passed as parent IDs;
        /// otherwise they are passed as the IDs of the categories to remove.
        /// </summary>
        private int?[] categoryID;


        /// <summary>
        /// <para type="description">
        /// This categories to be removed belong to a parent category. Cmdlet will search for categories
        /// in the parent category as specified in the 'Category' or 'CategoryID' parameters. 
        /// </para>
        /// </summary>
        [Parameter]
        [Alias("cip")]
        public SwitchParameter CategoryIsParent
        {
            get { return isParent; }
            set { this.isParent = value; }
        }
        private bool isParent = false;

        /// <summary>
        /// <para type="description">
        /// The categories that need to be removed are server categories. This command defaults to 
        /// removing workflow categories.
        /// </para>
        /// </summary>
        [Alias("sc")]
        [Parameter]
        public SwitchParameter Server
        {
            get { return serverCat; }
            set { this.serverCat = value; }
        }
        /// <summary>
        /// Backs the Server switch, but ProcessRecord overwrites it whenever Category objects
        /// arrive. Its value carries over to later pipeline records.
        /// </summary>
        private bool serverCat = false;

        #endregion

        #region "Cmdlet Overrides"

        /// <summary>
        /// Initializes the trace source and starts activity 1518. EndProcessing stops the same
        /// activity, so the two IDs must stay equal.
        /// </summary>
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, 1518);
            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, 1518);
            base.EndProcessing();
        }

        /// <summary>
        /// Runs once per pipeline input, or once in total when nothing is piped. Each early return
        /// ends only the current record.
        /// </summary>
        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);
            // The error is raised only when Category, Name and CategoryID are all null or empty.
            // For example, -Name "Temp*" on its own passes this check.
            if (Category == null || Category.Length == 0)
            {
                if (Name == null || Name.Length == 0)
                {
                    if (CategoryID == null || CategoryID.Length == 0)
                    {                        
                        // The record carries an ArgumentException with no message, and the
                        // resource string supplies the text. WriteError does not stop the
                        // pipeline.
                        ErrorRecord err1 = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NOSRCCAT_REMOVECATEGORY, ErrorCategory.InvalidArgument, null);
                        TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NOSRCCAT_REMOVECATEGORY, err1.ToString());
                        WriteError(err1);
                        TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                        return;
                    }
                }
            }            

            // With no bound provider, the type name and connection string are read from session
            // variables and turned into a provider.
            if (DataStore == null)
            {
                string dsType = null;
                string dsConnectStr = null;
                dsType = (string) SessionState.PSVariable.GetValue(Resources.DS_CONN_DBNAME);
                dsConnectStr = (string) SessionState.PSVariable.GetValue(Resources.DS_CONN_DATASTORE);

                // Both variables must be present. If either one is missing, no provider is built
                // and the record ends with an error.
                if (dsType == null || dsConnectStr == null)
                {
                    ErrorRecord err15 = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NODSCONNSTR_REMOVECATEGORY, ErrorCategory.InvalidArgument, DataStore);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NODSCONNSTR_REMOVECATEGORY, err15.ToString());
                    WriteError(err15);
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                // Assigning to the property rather than a local variable keeps this provider for
                // the next records.
                DataStore = CommonCmdletFunctions.GetProvider(dsType, dsConnectStr);
            }

            try
            {
                // A failure to open is traced and rethrown. Unlike the other checks, this stops
                // the cmdlet instead of writing an error record.
                DataStore.Open();
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, System.Diagnostics.TraceEventType.Error, ex, EventID.GeneralError);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                throw ex;
            }

            // Only the first element's type is inspected, and it overrides the Server switch.
            // Piping a ServerCategory takes the server branch even without -Server.
            if (Category != null && Category.Length > 0)
            {
                if (Category[0].BaseObject is ServerCategory)
                {
                    serverCat = true;
                }
                else if (Category[0].BaseObject is WorkflowCategory)
                {
                    serverCat = false;
                }
                else
                {
                    // Any other base type rejects the whole record. The datastore is closed here
                    // because it was already opened above.
                    ErrorRecord err = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_INVALID_CATEGORIESTYPE, ErrorCategory.InvalidArgument, Category);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_INVALID_CATEGORIESTYPE, err.ToString());
                    WriteError(err);
                    DataStore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }
            }

            // Reads serverCat through the switch property, so the value set from the first piped
            // object decides the branch.
            if ((bool) Server)
            {
                // Elements that are not ServerCategory are dropped without an error. For an input
                // of one ServerCategory followed by one WorkflowCategory, only the first is kept.
                List<ServerCategory> srcCategories = new List<ServerCategory>();		
                if (Category != null)
                {
                    foreach (PSObject input in Category)
                    {
                        ServerCategory wfInput = input.BaseObject as ServerCategory;
                        if (wfInput != null)
                        {
                            srcCategories.Add(wfInput);
                        }
                    }
                }

                // Loads every server category into one collection. Matching, marking and
                // submitting all work on this same instance.
                ServerCategories source = new ServerCategories(DataStore);
				source.QueryAll();

                // A load failure is reported as an error record, and this record ends here.
                if (source.Errors.Count > 0)
                {             
                    // Only the first entry in Errors is reported. This ends the record after
                    // closing the datastore.
                    ErrorRecord err = new ErrorRecord(new System.Exception(source.Errors[0].Message), Resources.ERR_SPERROR, ErrorCategory.NotSpecified, null);
                    WriteError(err);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12303, source.Errors[0].Message);
                    DataStore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                System.Collections.Generic.List<ServerCategory> categories = null;

                // In parent mode, CategoryID and the collected objects go into the later parent
                // arguments and the direct-match arguments are null. Name sits in the same
                // position in both calls.
                if ((bool) CategoryIsParent)
                {
                    categories = CommonCmdletFunctions.GetServerCategories(DataStore, source, null, Name, null, CategoryID, srcCategories.ToArray());                    
                }
                else
                {
                    // In direct mode, the collected objects and CategoryID are the direct-match
                    // arguments and the parent arguments are null.
                    categories = CommonCmdletFunctions.GetServerCategories(DataStore, source, srcCategories.ToArray(), Name, CategoryID, null, null);                    
                }
                
                // A null or empty result is treated the same as no match and reported with the
                // server-specific message.
                if (categories == null || categories.Count == 0)
                {
                    ErrorRecord err = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NOMATCHINGSERVERCATEGORIES_REMOVE_FOUND, ErrorCategory.InvalidArgument, null);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NOMATCHINGSERVERCATEGORIES_REMOVE_FOUND, err.ToString());
                    WriteError(err);
                    DataStore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                // Traces the match count (event 13025) before anything is marked. Event 13026
                // below repeats the count after a successful submit.
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13025, categories.Count);
                foreach (ServerCategory cat in categories)
                {
                    // Each match is marked on the collection it was read from, so the single
                    // SubmitChanges call that follows covers all of them.
                    cat.MarkForDelete();
                }

                // The outcome of the submit is read from source.Errors rather than from an
                // exception.
                source.SubmitChanges();

                // A non-empty Errors list after the submit is reported with its first message
                // under trace event 12308, and the record ends.
                if (source.Errors.Count > 0)
                {
                    ErrorRecord err = new ErrorRecord(new System.Exception(source.Errors[0].Message), Resources.ERR_SPERROR, ErrorCategory.NotSpecified, null);
                    WriteError(err);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12308, source.Errors[0].Message);
                    DataStore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13026, categories.Count);
            }
            else
            {
                // Mirrors the server branch for WorkflowCategory objects. Piped elements of any
                // other type are skipped here as well.
                List<WorkflowCategory> srcCategories = new List<WorkflowCategory>();
                if (Category != null)
                {
                    foreach (PSObject input in Category)
                    {
                        WorkflowCategory wfInput = input.BaseObject as WorkflowCategory;
                        if (wfInput != null)
                        {
                            srcCategories.Add(wfInput);
                        }
                    }
                }

                // Loads the full workflow category collection. Load failures are traced under
                // 12304, not the 12303 used in the server branch.
                WorkflowCategories source = new WorkflowCategories(DataStore);
				source.QueryAll();

                if (source.Errors.Count > 0)
                {                    
                    ErrorRecord err = new ErrorRecord(new System.Exception(source.Errors[0].Message), Resources.ERR_SPERROR, ErrorCategory.NotSpecified, null);
                    WriteError(err);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12304, source.Errors[0].Message);
                    DataStore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                System.Collections.Generic.List<WorkflowCategory> categories = null;

                // Arranges the arguments exactly as in the server branch: parent IDs and parent
                // objects in parent mode, direct IDs and objects otherwise.
                if ((bool)CategoryIsParent)
                {
                    categories = CommonCmdletFunctions.GetWorkflowCategories(DataStore, source, null, Name, null, CategoryID, srcCategories.ToArray());                    
                }
                else
                {
                    categories = CommonCmdletFunctions.GetWorkflowCategories(DataStore, source, srcCategories.ToArray(), Name, CategoryID, null, null);                    
                }                

                // No workflow categories matched, so the workflow-specific message is written and
                // the opened datastore is closed.
                if (categories == null || categories.Count == 0)
                {
                    ErrorRecord err = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NOMATCHINGWFCATEGORIES_REMOVE_FOUND, ErrorCategory.InvalidArgument, null);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NOMATCHINGWFCATEGORIES_REMOVE_FOUND, err.ToString());
                    WriteError(err);
                    DataStore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13027, categories.Count);
                // Every match is marked before one submit. A submit error is reported only through
                // the first entry of source.Errors.
                foreach (WorkflowCategory cat in categories)
                {
                    cat.MarkForDelete();
                }

                source.SubmitChanges();

                // Shares trace event 12308 with the server branch for submit failures.
                if (source.Errors.Count > 0)
                {
                    ErrorRecord err = new ErrorRecord(new System.Exception(source.Errors[0].Message), Resources.ERR_SPERROR, ErrorCategory.NotSpecified, null);
                    WriteError(err);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12308, source.Errors[0].Message);
                    DataStore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                // Event 13028 reports the workflow count after a successful submit, pairing with
                // 13027 before marking.
                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13028, categories.Count);
            }            
            // This is the success path close. Each error return after Open has its own Close call.
            DataStore.Close();

            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
        }


        #endregion
    }
}
