/*
 * Lists server categories or workflow categories from the data store as a PowerShell cmdlet,
 * filtered by name, category ID, parent ID and parent category objects. ProcessRecord resolves and
 * opens a connection, then decides which kind of category to query. It loads all categories of
 * that kind, hands them with the filters to CommonCmdletFunctions, and writes each match to the
 * pipeline before closing the store. The type of the first ParentCategory object overrides the
 * -Server switch, and parents of the other kind are then ignored. BeginProcessing and
 * EndProcessing wrap every record in a single trace activity.
 */
using System;

using System.Management.Automation;
using Obrotro.WorkflowStudio.Cmdlets.WFStore.Properties;
using Obrotro.WorkflowStudio.Helpers;
using DAL;
using System.Collections.Generic;

namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    /// <summary>
    /// Get Category Command
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "Category")]
    public class GetCategoryCommand : PSCmdlet
    {
        /// <summary>
        /// Connection for the query; when null, ProcessRecord resolves it from session variables.
        /// </summary>
        private IDALProvider datastore;

        private string[] name;

        private int?[] categoryID;

        private int?[] parentID;

        /// <summary>
        /// Typed as PSObject so that both ServerCategory and WorkflowCategory instances can be
        /// passed in; the wrapped BaseObject is inspected.
        /// </summary>
        private PSObject[] parentCat = null;

        /// <summary>
        /// Backing field of Server. ProcessRecord may overwrite it from the ParentCategory type,
        /// and the new value remains for the rest of this invocation.
        /// </summary>
        private bool serverCat = false;

        /// <summary>
        /// Gets or sets the DataStore connection.
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = false)]
        [Alias("ds")]
        public IDALProvider DataStore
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

        [Parameter]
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

        [Parameter, Alias("id")]
        public int?[] CategoryID
        {
            get
            {
                return this.categoryID;
            }

            set
            {
                this.categoryID = value;
            }
        }

        [Parameter, Alias("pid")]
        public int?[] ParentCategoryID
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

        [Parameter, Alias("pcat")]
        public PSObject[] ParentCategory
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

        [Parameter, Alias("sc")]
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

        /// <summary>
        /// Initialize the cmdlet and trace source.
        /// </summary>
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, EventID.WSCategoryGet);
            base.BeginProcessing();
        }

        /// <summary>
        /// End Cmdlet
        /// </summary>
        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, EventID.WSCategoryGet);
            base.EndProcessing();
        }

        /// <summary>
        /// Process records
        /// </summary>
        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);
            if (this.DataStore == null)
            {
                // Fallback connection: both session variables must be set, and the string casts
                // throw if either holds a non-string value.
                string ds = (string) this.SessionState.PSVariable.GetValue(Resources.DS_CONN_DBNAME);
                string dsn = (string) this.SessionState.PSVariable.GetValue(Resources.DS_CONN_DATASTORE);
                if (ds == null || dsn == null)
                {
                    ErrorRecord e = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NODSCONNSTR_GETCATEGORY, ErrorCategory.InvalidArgument, this.DataStore);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NODSCONNSTR_GETCATEGORY, e.ToString());
                    this.WriteError(e);
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                this.DataStore = CommonCmdletFunctions.GetProvider(ds, dsn);
            }

            try
            {
                this.DataStore.Open();
            }
            catch (Exception e)
            {
                // Open failures are traced and rethrown as terminating errors, without first
                // writing an error record.
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, System.Diagnostics.TraceEventType.Error, e, EventID.GeneralError);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                throw e;
            }

            // Only element 0 is checked. A ServerCategory forces the server branch, a
            // WorkflowCategory forces the workflow branch, and any other type ends the record with
            // an error after closing the store. For example, -Server with a WorkflowCategory
            // parent still lists workflow categories.
            if (this.ParentCategory != null && this.ParentCategory.Length > 0)
            {
                ServerCategory sc = this.ParentCategory[0].BaseObject as ServerCategory;
                WorkflowCategory wc = this.ParentCategory[0].BaseObject as WorkflowCategory;
                if (sc != null)
                {
                    this.serverCat = true;
                }
                else if (wc != null)
                {
                    this.serverCat = false;
                }
                else
                {
                    ErrorRecord er = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_INVALID_PARENTCATEGORYTYPE, ErrorCategory.InvalidArgument, this.ParentCategory);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_INVALID_PARENTCATEGORYTYPE, er.ToString());
                    this.WriteError(er);
                    this.DataStore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }
            }

            // Reads serverCat through the property, so the value set just above is what picks the
            // branch.
            if (this.Server)
            {
                // Parents that are not ServerCategory objects are skipped silently.
                List<ServerCategory> parents = new List<ServerCategory>();
                if (this.ParentCategory != null)
                {
                    foreach (PSObject src in this.ParentCategory)
                    {
                        ServerCategory s = src.BaseObject as ServerCategory;
                        if (s != null)
                        {
                            parents.Add(s);
                        }
                    }
                }

                ServerCategories serverCategories = new ServerCategories(this.DataStore);
                // Loads every server category. On a query error only the first message is traced;
                // no error record is written and nothing is output.
                serverCategories.QueryAll();
                if (serverCategories.Errors.Count > 0)
                {
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.WSCategoryGetServerCategoriesQueryFailed, serverCategories.Errors[0].Message);
                    this.DataStore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                // The third argument is passed as null. The name, ID and parent-ID arrays are
                // forwarded exactly as bound, including when they are null.
                List<ServerCategory> result = CommonCmdletFunctions.GetServerCategories(this.DataStore, serverCategories, null, this.Name, this.CategoryID, this.ParentCategoryID, parents.ToArray());
                // No match ends the record quietly, with no error record.
                if (result == null || result.Count == 0)
                {
                    this.DataStore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.InvokeFromWSCategoryGetSucceeded);
                // Passing true for enumerateCollection writes each category as its own pipeline
                // object instead of one list.
                this.WriteObject(result, true);
            }
            else
            {
                List<WorkflowCategory> parents = new List<WorkflowCategory>();
                if (this.ParentCategory != null)
                {
                    foreach (PSObject src in this.ParentCategory)
                    {
                        // Parents that are not WorkflowCategory objects are skipped silently.
                        WorkflowCategory s = src.BaseObject as WorkflowCategory;
                        if (s != null)
                        {
                            parents.Add(s);
                        }
                    }
                }

                WorkflowCategories workflowCategories = new WorkflowCategories(this.DataStore);
                // Loads every workflow category; a query error is only traced, and nothing is
                // output.
                workflowCategories.QueryAll();
                if (workflowCategories.Errors.Count > 0)
                {
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.WSCategoryGetWorkflowCategoriesQueryFailed, workflowCategories.Errors[0].Message);
                    this.DataStore.Close();
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                List<WorkflowCategory> result = CommonCmdletFunctions.GetWorkflowCategories(this.DataStore, workflowCategories, null, this.Name, this.CategoryID, this.ParentCategoryID, parents.ToArray());
                // An empty or null result closes the store and returns without output or an error
                // record.
                if (result == null || result.Count == 0)
                {
                    this.DataStore.Close();
                    return;
                }

                TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.InvokeFromWSCategoryGetSucceeded);
                this.WriteObject(result, true);
            }

            // Normal exit after output; each early return above does its own Close.
            this.DataStore.Close();
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
        }
    }
}
