using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Data.SqlClient; 
using System.ComponentModel; 
using System.Diagnostics;
using Obrotro.WorkflowStudio.Cmdlets.WFStore;
using Obrotro.WorkflowStudio.Helpers;
using System.Collections;
using DAL;

namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
        /// <summary>
        /// <para>This cmdlet as its name implies renames the category of the specified workflow category object or specified by its name or ID. </para>
        /// </summary>
        [Cmdlet(VerbsCommon.Rename, "Category")]
        public class RenameCategoryCommand : PSCmdlet
        {
            #region input parameters

            /// <summary>
            /// <para> Object of workflow or server category. e.g. $newCat   = New-Category -Name "New Category" -Datastore $ds</para>  
            /// </summary>
            [Alias("cat")]
            [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = false)]
            public PSObject Category
            {
                get { return category; }
                set { category = value; }
            }

            /// <summary>
            /// <para> IDalprovider object. e.g. $dsprovider = New-DatastoreObject -server "dbserver.example" -Database "WorkflowStore" -auth 0 -Username "user" -Password "&lt;password&gt;"</para>  
            /// </summary>
            [Alias("ds")]
            [Parameter]
            public IDALProvider DataStore
            {
                get { return datastore; }
                set { datastore = value; }
            }

            /// <summary>
            /// <para>Name of the category while creating which has to be used to get workflow or server category object.</para>  
            /// </summary>
            [Parameter]
            public string Name
            {
                get { return name; }
                set { name = value; }
            }

            /// <summary>
            /// <para> ID of the category which has to be used to get workflow or server category object.</para>  
            /// </summary>
            [Parameter]
            [Alias("id")]
            public int? CategoryID
            {
                get { return categoryID; }
                set { categoryID = value; }
            }

            /// <summary>
            /// <para>  New Name of the category. Its a valid string. e.g. $newCat is the category object whose name is to be modified.    $newcat | Rename-Category -NewName "New Modified Category"
            /// </para>
            /// </summary>
            [Alias("nn")]
            [ValidateNotNullOrEmpty]
            [Parameter(Mandatory = true)]
            public string NewName
            {
                get { return newName; }
                set { newName = value; }
            }

            /// <summary>
            /// <para> This ensures that the server category is renamed instead of the workflow category.  </para> 
            /// </summary>
            [Alias("sc")]
            [Parameter]
            public SwitchParameter Server
            {
                get { return serverCat; }
                set { serverCat = value; }
            }

            #endregion

            /// <summary>
            /// The trace source and activity are set up once per pipeline, before any record is
            /// processed. EndProcessing stops the same activity.
            /// </summary>
            protected override void BeginProcessing()
            {
                //write the diagrnostic messages to trace source
                TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);
                TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, EventID.CmdletEntry);
                base.BeginProcessing();
            }

            protected override void EndProcessing()
            {
                TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, EventID.CmdletEntry);
                base.EndProcessing();
            }

            /// <summary>
            /// This runs once per input object. The data store is opened for each record and closed
            /// on every path after a successful Open.
            /// </summary>
            protected override void ProcessRecord()
            {
                #region validate inputs
                TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);

                //GET server category or workflow category from Name or ID and then rename it.
                if (Category == null)
                {
                    //Object is not provided. Try to get them using name or ID

                    if ((Name == null || Name.Length == 0) && (!CategoryID.HasValue))
                    {
                        // With no object, name or ID there is nothing to look up. A
                        // non-terminating error is written and only this record is skipped.
                        ErrorRecord errRecord = new ErrorRecord(new ArgumentException(), Properties.Resources.ERR_PARAM_NOSRCCAT_RENAMECATEGORY, ErrorCategory.InvalidArgument, null);

                        TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.MissingParameter, Properties.Resources.ERR_PARAM_NOSRCCAT_RENAMECATEGORY, errRecord.ToString());

                        //The error is written to PowerShell. Any cmdlet or function that reads from the command pipeline can handle the error and continue processing objects in the command pipeline.                         
                        WriteError(errRecord);
                        TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                        return;
                    }
                }

                // ValidateNotNullOrEmpty already rejects these values at parameter binding. This
                // check covers the property being set without binding.
                if (NewName == null || NewName.Length == 0)
                {
                    ErrorRecord err = new ErrorRecord(new ArgumentException(), Properties.Resources.ERR_PARAM_NONEWCATNAME_RENAMECATEGORY, ErrorCategory.InvalidArgument, NewName);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.MissingParameter, Properties.Resources.ERR_PARAM_NONEWCATNAME_RENAMECATEGORY, err.ToString());
                    WriteError(err);
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }

                //If DataStore itself is not provided then use the default environment which may be provided by user when using new-dbconnection cmdlet
                //Get the environment variables
                if (DataStore == null)
                {
                    string databaseName = null;
                    // Both session variables must be set to build a provider. If either is
                    // missing, the record fails with an error.
                    string dataStoreType = null;
                    //check if environment variables are defined
                    databaseName = (string)SessionState.PSVariable.GetValue(Properties.Resources.DS_CONN_DBNAME);
                    dataStoreType = (string)SessionState.PSVariable.GetValue(Properties.Resources.DS_CONN_DATASTORE);

                    // The provider built here is stored in the DataStore field. Later records in
                    // the same pipeline reuse it and skip this lookup.
                    if (databaseName == null || dataStoreType == null)
                    {
                        ErrorRecord errRecord = new ErrorRecord(new ArgumentException(), Properties.Resources.ERR_PARAM_NODSCONNSTR_RENAMECATEGORY, ErrorCategory.InvalidArgument, DataStore);

                        TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.MissingParameter, Properties.Resources.ERR_PARAM_NODSCONNSTR_RENAMECATEGORY, errRecord.ToString());
                        WriteError(errRecord);
                        TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                        return;
                    }
                    else 
                    {
                        //Get DAL Provider object from DataStore configuration
                        DataStore = CommonCmdletFunctions.GetProvider(databaseName, dataStoreType);
                    }
                }

                // An Open failure is traced and then rethrown. This ends the pipeline, unlike the
                // non-terminating errors written elsewhere.
                try
                {
                    DataStore.Open();
                }
                catch (Exception ex)
                {
                    TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, TraceEventType.Error, ex, EventID.GeneralError);
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    throw ex;

                }

                //Check whether the object provided is of server category or workflow category
                if (Category != null)
                {
                    //Check whether the PSObject provided is of server category or workflow category
                    if (Category.BaseObject is ServerCategory)
                    {
                        //Set the ServerCategory Flag value
                        serverCat = true;
                    }
                    else if (Category.BaseObject is WorkflowCategory)
                    {
                        // The piped object's type decides the branch and overrides the -Server
                        // switch. A WorkflowCategory clears it and a ServerCategory sets it.
                        serverCat = false;
                    }
                    else
                    {

                        // The object is neither kind of category. The store is already open here,
                        // so it is closed before skipping the record.
                        ErrorRecord errRecord = new ErrorRecord(new ArgumentException(), Properties.Resources.ERR_PARAM_INVALID_CATEGORYTYPE, ErrorCategory.InvalidArgument, Category);
                        TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.MissingParameter, Properties.Resources.ERR_PARAM_INVALID_CATEGORYTYPE, errRecord.ToString());
                        WriteError(errRecord);

                        DataStore.Close();
                        TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                        return;
                    }
                }
                #endregion
                // The ID is kept so that the entry can be found again in the collection after the
                // changes are submitted.
                int? catID = null;

                // This reads serverCat, which may have been set above from the piped object's type
                // rather than from the switch.
                if (Server)
                {
                    #region Validate and get Server Category
                    ServerCategory svrCat = null;

                    if (Category != null)
                    {
                        svrCat = Category.BaseObject as ServerCategory;
                    }

                    ServerCategories svrCatObj = new ServerCategories(DataStore);
                    // All server categories are loaded into svrCatObj. The lookup and
                    // SubmitChanges both work on this collection.
                    svrCatObj.QueryAll();
                    if (svrCatObj.Errors.Count > 0)
                    {
                        // A query failure is written as an error and traced. Nothing goes to the
                        // output, and the record is skipped.
                        ErrorRecord qErr = new ErrorRecord(new InvalidOperationException(svrCatObj.Errors[0].Message), System.String.Empty, System.Management.Automation.ErrorCategory.ReadError, null);
                        WriteError(qErr);
                        TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.ErrorQueryingData, svrCatObj.Errors[0].Message);
                        DataStore.Close();
                        TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                        return;
                    }

                    // A null result means that nothing in the loaded collection matched the given
                    // object, name or ID.
                    ServerCategory cat = CommonCmdletFunctions.GetServerCategory(DataStore, svrCatObj, svrCat, Name, CategoryID);
                    if (cat == null)
                    {
                        ErrorRecord errRec = new ErrorRecord(new ArgumentException(), Properties.Resources.ERR_NOCATEGORYFOUND, ErrorCategory.InvalidArgument, null);
                        TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.parameterInvalid, null);
                        WriteError(errRec);
                        DataStore.Close();
                        TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                        return;
                    }
                    #endregion
                    catID = cat.ID;
                    #region Rename Server Category
                    //Rename SvrCat
                    cat.Name = NewName;
                    // The rename is persisted through the collection. Failures are checked through
                    // Errors after the call.
                    svrCatObj.SubmitChanges();

                    if (svrCatObj.Errors.Count > 0)
                    {
                        ErrorRecord err = new ErrorRecord(new ArgumentException(svrCatObj.Errors[0].Message), System.String.Empty, System.Management.Automation.ErrorCategory.InvalidArgument, null);
                        WriteError(err);
                        TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.ErrorUpdatingData, svrCatObj.Errors[0].Message);
                        DataStore.Close();
                        TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                        return;
                    }
                    // cat.Name was already set to NewName, so both values traced here are the new
                    // name.
                    TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.PrintServerCategoryRenamed, cat.Name, NewName);

                    ServerCategory newsvrCat = null;
                    System.Collections.Generic.IEnumerable<ServerCategory> qServerCat = null;

                    // This re-reads the entry by its saved ID from the in-memory collection.
                    // newsvrCat stays null if no entry has that ID.
                    qServerCat = from n in svrCatObj
                                 where n.ID == catID
                                 select n;
                    if (qServerCat != null)
                    {
                        if (qServerCat.Count() > 0)
                        {
                            newsvrCat = qServerCat.First();
                        }

                    }

                    TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.PrintWorkflowCategories, null);
                    //write the renamed object to pipeline
                    WriteObject(newsvrCat, true);

                    #endregion
                }
                else //No Server option
                {
                    #region Validate and get Workflow Category

                    WorkflowCategory wrkflowCat = null;

                    if (Category != null)
                    {
                        wrkflowCat = Category.BaseObject as WorkflowCategory;
                    }

                    WorkflowCategories wrkflwCatObj = new WorkflowCategories(DataStore);
                    // This mirrors the server branch, loading every workflow category before the
                    // lookup and the rename.
                    wrkflwCatObj.QueryAll();
                    if (wrkflwCatObj.Errors.Count > 0)
                    {
                        // As in the server branch, a query failure is written as an error and
                        // traced, and produces no output.
                        ErrorRecord qErr = new ErrorRecord(new InvalidOperationException(wrkflwCatObj.Errors[0].Message), System.String.Empty, System.Management.Automation.ErrorCategory.ReadError, null);
                        WriteError(qErr);
                        TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.ErrorQueryingWorkflowCategories, wrkflwCatObj.Errors[0].Message);
                        DataStore.Close();
                        TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                        return;
                    }

                    WorkflowCategory cat = CommonCmdletFunctions.GetWorkflowCategory(DataStore, wrkflwCatObj, wrkflowCat, Name, CategoryID);
                    if (cat == null)
                    {
                        ErrorRecord errRec = new ErrorRecord(new ArgumentException(), Properties.Resources.ERR_NOCATEGORYFOUND, ErrorCategory.InvalidArgument, null);
                        TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.parameterInvalid, null);
                        WriteError(errRec);
                        DataStore.Close();
                        TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                        return;
                    }

                    #endregion
                    catID = cat.ID;
                    #region Rename Workflow Category
                    //Rename WrkFlowCategory
                    cat.Name = NewName;
                    // The new name is stored only when SubmitChanges is called on the same
                    // collection the category came from.
                    wrkflwCatObj.SubmitChanges();

                    if (wrkflwCatObj.Errors.Count > 0)
                    {
                        ErrorRecord err = new ErrorRecord(new ArgumentException(wrkflwCatObj.Errors[0].Message), System.String.Empty, System.Management.Automation.ErrorCategory.InvalidArgument, null);
                        WriteError(err);
                        TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.ErrorUpdatingData, wrkflwCatObj.Errors[0].Message);
                        DataStore.Close();
                        TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                        return;
                    }
                    // cat.Name already holds NewName at this point, so both traced values are the
                    // new name.
                    TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.PrintWorkflowCategoryRenamed, cat.Name, NewName);

                    WorkflowCategory newwrkflwCat = null;
                    System.Collections.Generic.IEnumerable<WorkflowCategory> qwrkflwCat = null;

                    // This finds the renamed entry again by its saved ID. newwrkflwCat stays null
                    // if it is absent.
                    qwrkflwCat = from n in wrkflwCatObj
                                 where n.ID == catID
                                 select n;
                    if (qwrkflwCat != null)
                    {
                        if (qwrkflwCat.Count() > 0)
                        {
                            newwrkflwCat = qwrkflwCat.First();
                        }

                    }

                    TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.PrintWorkflowCategories, null);
                    //write the renamed object to pipeline
                    WriteObject(newwrkflwCat, true);

                    #endregion
                }


                // This is the success path for both branches. Every early return above closes the
                // store itself.
                DataStore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
            }

            #region private variables

            /// <summary>
            /// These fields keep their values across ProcessRecord calls in one pipeline, including
            /// a provider resolved from the session.
            /// </summary>
            private PSObject category;
            private IDALProvider datastore;
            private string name;
            private int? categoryID = null;
            private string newName;
            private bool serverCat;
            #endregion


        }
    }
