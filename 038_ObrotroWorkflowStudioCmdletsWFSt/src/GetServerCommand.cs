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
     /// This cmdlet is used to retrieve the server info from DB.
     /// </summary>
     /// <param name="SVCategory"> Used to specify the workflow server category from which workflow servers need to be listed.</param>
     /// <para type="link" uri="(about_dataserviceConstants)">       
     /// </para> 
    /// <example>
    /// <para>
    /// C:\PS>Get-Server -dataStore $dataStoreProvider
    /// </para>
    /// <para>
    /// Get a list of all server entities in a data store.
    /// </para>
    /// </example>

    /// <example>
    /// <para>
    /// C:\PS>Get-Server -dataStore $dataStoreProvider -CategoryID $cat1.serviceCategoryID
    /// </para>    
    /// <para>
    /// Get a list of servers from a server category. The cmdlet gets all servers for all server categories
    /// that have the specified ID.
    /// </para>
    /// </example>
    /// <example>
    /// <para>
    /// C:\PS>Get-Server -dataStore $dataStoreProvider -SVCategory $cat1
    /// </para>    
    /// <para>
    /// Get a list of servers from a server category. The cmdlet gets a list of all the servers that are added to the server category specified.
    /// </para>
    /// </example>
    /// <example>
    /// <para>
    /// C:\PS>Get-Server -dataStore $dataStoreProvider -SVCategory $cat1,$cat2
    /// </para>    
    /// <para>
    /// Get a list of servers from multiple server categories. The cmdlet gets a list of all the servers that are added to the server categories specified.
    /// </para>
    /// </example>
    [Cmdlet(VerbsCommon.Get, "Server")]
    public class GetServerCommand : PSCmdlet
    {   
        /// <summary>
        /// Bound from the pipeline, so each piped category triggers its own ProcessRecord call,
        /// which opens and closes the store again.
        /// </summary>
        [Alias("cat")]
        [Parameter(Position=0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = false)]		
        public DAL.ServerCategory[] SVCategory { get; set; }
		

        [Alias("ds")]
        [Parameter]
        public IDALProvider DataStore { get; set; }

        [Parameter]
        public string[] Name { get; set; }

        [Alias("cid")]
        [Parameter]
        public int?[] CategoryID { get; set; }

        /// <summary>
        /// Starts the activity trace function of this command.
        /// </summary>        
        protected override void BeginProcessing()
        {
            // The trace source must be initialized before the activity starts. BeginProcessing
            // runs once per invocation, so the activity spans every piped record and is stopped in
            // EndProcessing.
            TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, EventID.ServerRetrievalOperation);
            base.BeginProcessing();
        }

        /// <summary>
        /// Stops the activity trace function of this command. Called when the cmdlet is going to finish
        /// </summary>        
        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, EventID.ServerRetrievalOperation);
            base.EndProcessing();
        }

        /// <summary>
        /// Gets the server info from DB.
        /// </summary>       
        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);           
            // The fallback reads two session variables whose names come from DS_CONN_DBNAME and
            // DS_CONN_DATASTORE. The provider built here is stored in DataStore, so later piped
            // records in the same invocation reuse it instead of rereading the session.
            if (DataStore == null)
            {
                // If a custom dataStore connection string is not provided use String that points to the current workflow dataStore
                string dbName = null;
                string dsInstance = null;
                dbName = (string)this.SessionState.PSVariable.GetValue(Resources.DS_CONN_DBNAME);
                dsInstance = (string)this.SessionState.PSVariable.GetValue(Resources.DS_CONN_DATASTORE);
                // If either variable is missing, this is a non-terminating error. Only this record
                // is skipped and the pipeline continues.
                if (dbName == null || dsInstance == null)
                {
                    ErrorRecord err = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NODSCONNSTR_GETSERVER, ErrorCategory.InvalidArgument, DataStore);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.DSConnectionStringNotFoundError, new object[] { Resources.ERR_PARAM_NODSCONNSTR_GETSERVER, err.ToString() });
                    WriteError(err);
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                    return;
                }
                DataStore = CommonCmdletFunctions.GetProvider(dbName, dsInstance);  
                
            }
            // Open the dataStore connection
            try
            {
                // An open failure is rethrown after tracing, which makes it a terminating error
                // for the whole command rather than for this record alone.
                DataStore.Open();
            }
            catch (Exception e)
            {
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, TraceEventType.Error, e, EventID.GeneralError);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                throw e;
            }

            // Instantiate a servers table wrapper instance and query all server entities
            DAL.Servers table = new DAL.Servers(DataStore);
            // All servers are loaded first. Filtering by Name, CategoryID and SVCategory happens
            // afterwards in GetWorkflowServers against this table.
            table.QueryAll();
            // A query failure is only traced, with its first message. Nothing is written to the
            // error stream, so the caller just sees no output.
            if (table.Errors.Count > 0)
            {
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, EventID.NoMatchingServersError, new object[] { table.Errors[0].Message });
                DataStore.Close();                
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            //Get the list of servers from the categories        
            List<DAL.Server> svRet = CommonCmdletFunctions.GetWorkflowServers(DataStore, table, null, Name, CategoryID, SVCategory);

            //Validate whether object exists
            if (svRet == null || svRet.Count == 0)
            {
                // An empty match is not reported as an error here; the command writes nothing for
                // this record.
                DataStore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            // Write out the returned instance. The instance will contain a collection of materialized database
            // entities.
            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, EventID.NoOfServersRetrieved, null);
            //Write to Pipeline with multiple objects
            WriteObject(svRet, true);
            // WriteObject enumerates the list, so each Server goes down the pipeline as a separate
            // object. Every return path after Open closes the store.
            DataStore.Close();
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
        }
    }
} 
