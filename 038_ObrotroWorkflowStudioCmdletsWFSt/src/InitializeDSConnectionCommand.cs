/*
 * Checks that a database name and data store string can be opened as a connection, then saves both
 * strings as session variables so that later cmdlets in the same session can connect without them.
 * ProcessRecord builds a provider through CommonCmdletFunctions.GetProvider, opens and closes it
 * as a test, sets the variables, and writes the closed provider to the pipeline. BeginProcessing
 * and EndProcessing open and close trace activity 1514 around this.
 */
using System;
using System.Management.Automation;
using DAL;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Cmdlets.WFStore.Properties;

namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    [Cmdlet(VerbsData.Initialize, "DSConnection")]
    public class InitializeDSConnectionCommand : PSCmdlet
    {
        #region parameters

        [Parameter(Mandatory = true)]
        [ValidateNotNullOrEmpty]
        [Alias("dbn")]
        public string DatabaseName
        {
            get { return dbName; }
            set { dbName = value; }
        }
        private string dbName;

        [Parameter(Mandatory = true)]
        [ValidateNotNullOrEmpty]
        [Alias("ds")]
        public string DataStore
        {
            get { return datastore; }
            set { datastore = value; }
        }
        private string datastore;

        #endregion


        protected override void BeginProcessing()
        {
            //Trace log initialization.
            TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);
            // Activity id 1514 must match the StopActivity call in EndProcessing, or the trace
            // activity is left open.
            TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, 1514);
            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, 1514);
            base.EndProcessing();
        }

        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);

            // Both parameters are mandatory and carry ValidateNotNullOrEmpty, so this is a second
            // guard; on failure it writes a non-terminating error and returns before any session
            // state changes.
            if (DatabaseName == null || DatabaseName.Length == 0 || DataStore == null || DataStore.Length == 0)
            {                
                ErrorRecord err = new ErrorRecord(new ArgumentException(), Resources.ERR_PARAM_NODSCONNSTR, ErrorCategory.InvalidArgument, null);
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NODSCONNSTR, err.ToString());
                WriteError(err);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return;
            }

            // The provider is only built here, not opened; its connection is tested in the try
            // block below.
            IDALProvider provider = CommonCmdletFunctions.GetProvider(DatabaseName, DataStore);

            try
            {
                provider.Open();
            }
            catch (Exception ex)
            {
                //Opening connection - Probable cause - Invalid DB or incorrect creds etc.
                ErrorRecord err = new ErrorRecord(new Exception(ex.Message), Resources.ERR_PARAM_NODSCONNSTR, ErrorCategory.InvalidArgument, null);
                // The original exception message is copied into ErrorDetails so the host shows it
                // instead of the generic resource text.
                err.ErrorDetails = new ErrorDetails(ex.Message);
                WriteError(err);
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, System.Diagnostics.TraceEventType.Error, ex, EventID.GeneralError);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                // Rethrowing makes the failure terminating, so the session variables below are
                // never set for a connection that did not open.
                throw ex;
            }
           
            // The provider is closed before it is written out, so anyone using it from the
            // pipeline must open it again.
            provider.Close();
            // MoveCategoryCommand reads these two variables whenever it is called without a
            // DataStore.
            SessionState.PSVariable.Set(Resources.DS_CONN_DBNAME, DatabaseName);
            SessionState.PSVariable.Set(Resources.DS_CONN_DATASTORE, DataStore);
            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13003, null);
            // False writes the provider as a single object, not as an enumeration.
            WriteObject(provider, false);
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
        }
    }
}
