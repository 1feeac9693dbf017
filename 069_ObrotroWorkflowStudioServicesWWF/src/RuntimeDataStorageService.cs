/*
 * Persists workflow deployments, schedules, job instances and a deployment audit trail, plus this
 * machine's registered runtimes and their certificates, in SQL Server tables or in an XML file
 * holding a typed DataSet. Each public method builds a fresh dataset, fills it through
 * SqlDataAdapters or loads the file through a bound XmlDataDocument, edits rows in memory, then
 * saves through command-builder updates or a full WriteXml with schema. Workflow data at
 * WFDataStore is serialized by the per-instance storeLock, and runtime configuration at
 * RuntimeConfigStore by the named mutex storeLock2, which other processes share. Nothing is cached
 * between calls, and schedule removals are also pushed to SchedHelper.
 */
namespace Obrotro.WorkflowStudio.Services.WWFServices
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Workflow.Runtime.Hosting;
    using System.Xml;
    using System.Data.SqlClient;
    using System.Data;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Text;
    using System.Threading;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.ComponentModel;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;

    using Obrotro.WorkflowStudio.Helpers;
    using Obrotro.WorkflowStudio.Services.Security;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;

    /// <summary>
    /// Runtime service used to store the workflows deployed on 
    /// the workflow runtime, as well as any schedules associated
    /// with the deployed workflows.
    /// </summary>
    /// <remarks>
    /// Tables in the workflow data store include the following:
    /// Account - Stores account names and SIDs of users using the service
    /// Deployment History - Stores entries of what actions have been performed on a deployed workflow
    /// Deployed Workflow - Stores information concerning each workflow deployed
    /// Workflow Name - Stores the strongName and workflowName that pair to a deployed workflow
    /// Workflow Schedule - Stores information about the deployed workflows schedule
    /// </remarks>
    public class RuntimeDataStorageService: WorkflowRuntimeService
    {
        #region Class Data

        /// <summary>
        /// Lock object used to synchronize access to the data store
        /// </summary>
        private object storeLock = new object();
        /// <summary>
        /// Named mutex opened under EnglishOnly.DataSet_Mutex_Name. A named Mutex is system-wide,
        /// so every process that opens the same name waits on the same object. Every
        /// runtime-configuration method (RuntimeName and RuntimeCertificate tables) wraps its load
        /// and save in a MutexObj built on it. The workflow-data methods take only storeLock, which
        /// keeps apart threads that call this one object and nothing else.
        /// </summary>
        private Mutex storeLock2;
        /// <summary>
        /// Location of the runtime data store, either SQL or XML file on disk
        /// </summary>
        private string _runtimeConfigStore = "";
        /// <summary>
        /// Location of the WF data store, either SQL or XML file on disk
        /// </summary>
        private string _wfDataStore = "";
        /// <summary>
        /// Picks the branch for every runtime-configuration method. When true, RuntimeConfigStore
        /// is a connection string and tables are filled by adapters. When false, it is a file path
        /// that is loaded through XmlDataDocument and rewritten with WriteXml.
        /// </summary>
        private bool _useSQLStoreForRuntimeConfig = false;
        /// <summary>
        /// Same switch for the workflow-data methods. It decides whether WFDataStore is used as a
        /// SqlConnection string or as the XML file path that Path.GetDirectoryName, File.Exists and
        /// WriteXml are called on.
        /// </summary>
        private bool _useSQLStoreForWFData = false;
        /// <summary>
        /// Unique ID of the runtime engine
        /// </summary>
        private string RuntimeID;

        /// <summary>
        /// Whether the runtime data store is a SQL database rather than an XML file on disk
        /// </summary>
        public bool UseSQLStoreForRuntimeConfig
        {
            get { return _useSQLStoreForRuntimeConfig; }
            set { _useSQLStoreForRuntimeConfig = value; }
        }
        /// <summary>
        /// Whether the WF data store is a SQL database rather than an XML file on disk
        /// </summary>
        public bool UseSQLStoreForWFData
        {
            get { return _useSQLStoreForWFData; }
            set { _useSQLStoreForWFData = value; }
        }
        /// <summary>
        /// In XML mode the methods call Path.GetDirectoryName on this value and create that folder
        /// when the file is missing, so it must be a full file path. In SQL mode it goes straight
        /// to new SqlConnection.
        /// </summary>
        public string RuntimeConfigStore
        {
            get { return _runtimeConfigStore; }
            set { _runtimeConfigStore = value; }
        }
        /// <summary>
        /// Built by the constructors from the caller's base value plus a file-name constant. The
        /// default constructor leaves it empty, so it must be assigned before any workflow-data
        /// method runs.
        /// </summary>
        public string WFDataStore
        {
            get { return _wfDataStore; }
            set { _wfDataStore = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a default instance of the RuntimeDataStorageService.
        /// </summary>
        public RuntimeDataStorageService()
            :
            base()
        {
            // Leaves both store flags false and both store strings empty, so both locations must
            // be set through the properties before any store method is used. Here only the shared
            // mutex is prepared, and unlike in the other constructors an exception while opening
            // it or changing its ACL is not caught.
            bool createdNew = false;
            // initiallyOwned is false, so constructing the service never blocks or takes the
            // mutex. The call opens the mutex if another process already created it and creates it
            // otherwise; createdNew reports which happened. Only the creator rewrites the ACL
            // below, and a process that merely opens an existing mutex keeps the creator's ACL.
            storeLock2 = new Mutex(false, EnglishOnly.DataSet_Mutex_Name, out createdNew);
            // Grant permission to this mutex to everyone, since the same Mutex must be used by different users
            if (createdNew)
            {
                // Get the security settings for the mutex
                MutexSecurity mSec = storeLock2.GetAccessControl();

                // Create the rule
                MutexAccessRule rule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                                                            MutexRights.FullControl,
                                                            AccessControlType.Allow);

                // Add the rule to the mutex
                mSec.AddAccessRule(rule);

                // Set the changed acl to the mutex
                storeLock2.SetAccessControl(mSec);
            }
        }

        /// <summary>
        /// Creates an instance of the RuntimeDataStorageService,
        /// using the sql dataset or dataset xml file at the 
        /// given path.
        /// </summary>
        /// <param name="useSQLStoreForRuntimeConfig">Whether to use a SQL Database to store the runtime configuration</param>
        /// <param name="runtimeConfigStore">In SQL case, the connection string for the runtime configuration SQL Database, otherwise the file path for the runtime configuration XML</param>
        /// <param name="useSQLStoreForWFData">Whether to use a SQL Database to store the workflow data</param>
        /// <param name="wfDataStore">In SQL case, the connection string for the workflow data SQL Database, otherwise the file path for workflow data XML</param>
        public RuntimeDataStorageService(bool useSQLStoreForRuntimeConfig, string runtimeConfigStore, bool useSQLStoreForWFData, string wfDataStore)
        {
            this.UseSQLStoreForRuntimeConfig = useSQLStoreForRuntimeConfig;
            this.UseSQLStoreForWFData = useSQLStoreForWFData;
            // The workflow-data location is the caller's base with EnglishOnly.Zero_DataStoreName
            // appended, and no separator is inserted. The runtime-config location is stored
            // exactly as given. RuntimeID is not set by this constructor, so the certificate
            // methods, which resolve RuntimeID through GetRuntimeIDGuid, have no runtime to look
            // up.
            this.WFDataStore = wfDataStore + EnglishOnly.Zero_DataStoreName;
            this.RuntimeConfigStore = runtimeConfigStore;

            // Opening the mutex or replacing its ACL can throw. The exception goes to TraceHelper
            // and is swallowed, so construction always completes. If the Mutex constructor itself
            // threw, storeLock2 stays null for every later runtime-configuration call.
            try
            {
                bool createdNew = false;
                // Same open-or-create as the default constructor, so every instance in every
                // process ends up on the one named mutex.
                storeLock2 = new Mutex(false, EnglishOnly.DataSet_Mutex_Name, out createdNew);
                // Grant permission to this mutex to everyone, since the same Mutex must be used by different users
                if (createdNew)
                {
                    // Get the security settings for the mutex
                    MutexSecurity mSec = storeLock2.GetAccessControl();

                    // Create the rule
                    MutexAccessRule rule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                                                                MutexRights.FullControl,
                                                                AccessControlType.Allow);

                    // Add the rule to the mutex
                    mSec.AddAccessRule(rule);

                    // Set the changed acl to the mutex
                    storeLock2.SetAccessControl(mSec);
                }
            }
            catch (Exception ex)
            {
                Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceException(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME,
                    TraceEventType.Error, ex, 4301);
            }
        }

        /// <summary>
        /// Creates an instance of the RuntimeDataStorageService,
        /// using the sql dataset or dataset xml file at the 
        /// given path.
        /// </summary>
        /// <param name="useSQLStoreForRuntimeConfig">Whether to use a SQL Database to store the runtime configuration</param>
        /// <param name="runtimeConfigStore">In SQL case, the connection string for the runtime configuration SQL Database, otherwise the file path for the runtime configuration XML</param>
        /// <param name="useSQLStoreForWFData">Whether to use a SQL Database to store the workflow data</param>
        /// <param name="wfDataStore">In SQL case, the connection string for the workflow data SQL Database, otherwise the file path for workflow data XML</param>
        /// <param name="runtimeID">The identifier for the runtime that owns this instance of the datastore</param>
        public RuntimeDataStorageService(bool useSQLStoreForRuntimeConfig, string runtimeConfigStore, bool useSQLStoreForWFData, string wfDataStore, string runtimeID)
        {
            this.UseSQLStoreForRuntimeConfig = useSQLStoreForRuntimeConfig;
            this.UseSQLStoreForWFData = useSQLStoreForWFData;
            // Ordinal comparison that ignores case. When runtimeID equals
            // EnglishOnly.Runtime_ID_Minus1, the ID is left out of the path. Otherwise it is
            // concatenated with no separator: a base of C:\Store\ and runtimeID 2 gives C:\Store\2
            // followed by EnglishOnly.RuntimeDataStore_Filename. A base without a trailing
            // separator would merge into the ID.
            if (string.Compare(runtimeID, EnglishOnly.Runtime_ID_Minus1, StringComparison.OrdinalIgnoreCase) == 0)
            {
                this.WFDataStore = wfDataStore + EnglishOnly.RuntimeDataStore_Filename;
            }
            else
            {
                this.WFDataStore = wfDataStore + runtimeID + EnglishOnly.RuntimeDataStore_Filename;
            }
            this.RuntimeConfigStore = runtimeConfigStore;
            // Only this constructor fills RuntimeID. GetLocalRuntimeInstance falls back to it when
            // passed null, and AddCertificate, GetRuntimeCertificates and RemoveCertificate turn
            // it into a RuntimeID Guid through GetRuntimeIDGuid.
            this.RuntimeID = runtimeID;

            try
            {
                bool createdNew = false;
                // The open-or-create and ACL steps are the same as in the other constructors, and
                // failures are handled the same way: traced and swallowed.
                storeLock2 = new Mutex(false, EnglishOnly.DataSet_Mutex_Name, out createdNew);
                // Grant permission to this mutex to everyone, since the same Mutex must be used by different users
                if (createdNew)
                {
                    // Get the security settings for the mutex
                    MutexSecurity mSec = storeLock2.GetAccessControl();

                    // Create the rule
                    MutexAccessRule rule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                                                                MutexRights.FullControl,
                                                                AccessControlType.Allow);

                    // Add the rule to the mutex
                    mSec.AddAccessRule(rule);

                    // Set the changed acl to the mutex
                    storeLock2.SetAccessControl(mSec);
                }
            }
            catch (Exception ex)
            {
                Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceException(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME,
                    TraceEventType.Error, ex, 4301);
            }
        }
        #endregion

        #region Interface Implementations

        /// <summary>
        /// Remove all data associated with this runtime
        /// </summary>
        public void CleanUpRuntime()
        {
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);
            // Recursively deletes the whole folder that contains the workflow data file, including
            // any other files and subfolders in it. Neither storeLock nor storeLock2 is taken, so
            // a concurrent call may be reading or writing that file, and Directory.Delete throws
            // if the folder does not exist.
            Directory.Delete(Path.GetDirectoryName(this.WFDataStore), true);
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);
        }

        /// <summary>
        /// Writes information about the deployed workflow to the SQL dataset.
        /// </summary>
        public void RegisterDeployedWorkflow(ref CTXWFDeploymentInstance deployment, bool alreadyLocal)
        {
            // Inside one storeLock, this method finds or adds the deploying account and the
            // WorkflowName row for the strong name and name pair, updates or adds its
            // DeployedWorkflow child, and writes a history row before saving. deployment is passed
            // by ref because DeployedOn and, for a new or known pair, DeploymentInstanceId are
            // written back to the caller.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            // A new, empty typed dataset on every call. No rows carry over from earlier calls, so
            // the store is always re-read and the save below writes what this call saw plus its
            // own changes.
            WFDataDataSet dataSet = new WFDataDataSet();
            XmlDataDocument xmlWFDataDoc = null;

            SqlConnection connection = null;
            SqlDataAdapter adapter_DepW = null;
            SqlDataAdapter adapter_Acct = null;
            SqlDataAdapter adapter_DepHist = null;
            SqlDataAdapter adapter_Schedule = null;
            SqlDataAdapter adapter_WfName = null;

            // storeLock is an instance field. It serializes calls made through this object only:
            // another service instance, or another process, on the same workflow store is not kept
            // out, unlike the configuration methods that use the named mutex.
            lock (storeLock)
            {
                if (this.UseSQLStoreForWFData)
                {
                    // The connection is only handed to the adapters. When SqlDataAdapter.Fill
                    // finds it closed, Fill opens and closes it itself, so no explicit Open is
                    // needed.
                    connection = new SqlConnection(this.WFDataStore);

                    // One adapter per table, each with SELECT *. They are kept in locals because
                    // the same adapter objects later receive SqlCommandBuilders and run Update.
                    // Each table is read whole, so every row of the store is loaded on every call.
                    adapter_DepW = new SqlDataAdapter("SELECT * FROM DeployedWorkflow", connection);
                    adapter_DepW.Fill(dataSet, "DeployedWorkflow");
                    adapter_Acct = new SqlDataAdapter("SELECT * FROM Account", connection);
                    adapter_Acct.Fill(dataSet, "Account");
                    adapter_DepHist = new SqlDataAdapter("SELECT * FROM DeploymentHistory", connection);
                    adapter_DepHist.Fill(dataSet, "DeploymentHistory");
                    adapter_Schedule = new SqlDataAdapter("SELECT * FROM WorkflowSchedule", connection);
                    adapter_Schedule.Fill(dataSet, "WorkflowSchedule");
                    adapter_WfName = new SqlDataAdapter("SELECT * FROM WorkflowName", connection);
                    adapter_WfName.Fill(dataSet, "WorkflowName");
                    
                    // Associate the XmlDataDoc with the DataSet object.
                    xmlWFDataDoc = new XmlDataDocument(dataSet);
                }
                else
                {
                    // The XmlDataDocument is bound to the dataset before Load, so loading the file
                    // fills the typed tables. When the file is missing, the tables stay empty and
                    // only its folder is created; the file itself first appears at the WriteXml at
                    // the end.
                    xmlWFDataDoc = new XmlDataDocument(dataSet);

                    if (File.Exists(this.WFDataStore))
                    {
                        xmlWFDataDoc.Load(this.WFDataStore);
                    }
                    else
                    {
                        // Create directory if it does not exist
                        Directory.CreateDirectory(Path.GetDirectoryName(this.WFDataStore));
                    }
                }

                WFDataDataSet.AccountRow account = null;
                // Accounts are matched by name only, and the first match wins. Its stored SID is
                // kept even if deployment.DeployedBy_SID differs. EscapeFilterValue doubles single
                // quotes so a name such as it's cannot end the quoted filter literal early.
                DataRow[] results = dataSet.Account.Select(string.Format(CultureInfo.InvariantCulture, "AccountName = '{0}'", EscapeFilterValue(deployment.DeployedBy_Name)));
                if (results.Length > 0)
                {
                    account = (WFDataDataSet.AccountRow)results[0];
                }
                else
                {
                    // An unknown name gets a new Account row carrying the caller's SID. Like every
                    // other change here, it reaches the store only at the save step at the end.
                    account = dataSet.Account.NewAccountRow();
                    account["AccountName"] = deployment.DeployedBy_Name;
                    account["AccountSID"] = deployment.DeployedBy_SID;
                    dataSet.Account.AddAccountRow(account);
                }

                // One UTC timestamp, reused for the DeployedWorkflow, WorkflowSchedule and
                // DeploymentHistory rows, so all three carry the same time. It is also returned to
                // the caller through the ref parameter.
                deployment.DeployedOn = DateTime.UtcNow;

                // Check our data to see if we have stored this particular strongname/workflowname combination
                // in the data store previously.  If we have not, we store this new information, including getting the
                // DeployedWorkflowID
                WFDataDataSet.WorkflowNameRow wfName = null;
                // Both the strong name and the workflow name must match. A hit reuses the
                // deployment id stored on that pair, so redeploying the same pair keeps the same
                // DeploymentInstanceId that the other methods filter on.
                results = dataSet.WorkflowName.Select(string.Format(CultureInfo.InvariantCulture, "WorkflowStrongName = '{0}' AND WorkflowName = '{1}'",
                    EscapeFilterValue(deployment.WorkflowStrongName), EscapeFilterValue(deployment.WorkflowName)));

                if ((null != results) && (0 < results.Length))
                {
                    wfName = (WFDataDataSet.WorkflowNameRow)results[0];
                    object deployedWFID = wfName["DeployedWorkflow_ID"];

                    // A null DeployedWorkflow_ID leaves deployment.DeploymentInstanceId as the
                    // caller supplied it.
                    if (deployedWFID is DBNull == false)
                    {
                        deployment.DeploymentInstanceId = (Guid)deployedWFID;
                    }
                }
                else
                {
                    // For a pair never seen before, one fresh Guid becomes both the caller's
                    // DeploymentInstanceId and the WorkflowName row's DeployedWorkflow_ID.
                    // Unregister, schedule and query calls all select by this value.
                    deployment.DeploymentInstanceId = Guid.NewGuid();
                    wfName = dataSet.WorkflowName.NewWorkflowNameRow();
                    wfName["DeployedWorkflow_ID"] = deployment.DeploymentInstanceId;
                    wfName["WorkflowStrongName"] = deployment.WorkflowStrongName;
                    wfName["WorkflowName"] = deployment.WorkflowName;
                    dataSet.WorkflowName.AddWorkflowNameRow(wfName);
                }

                // Now we are checking to see if this version of strongname/workflowname has been deployed
                results = wfName.GetChildRows("WorkflowName_DeployedWorkflow");

                // This case should not happen, any time a new wfName row is created, we enter in its DeployedWorkflow child.
                // that child cannot overwritten, new deployments will be added.
                if (results.Length > 0)
                {
                    // An existing child is updated in place rather than joined by a new row. The
                    // store keeps one DeployedWorkflow row per WorkflowName row, holding only the
                    // latest paths, deployer, time and AlreadyLocal flag. No new schedule row is
                    // added on this path.
                    WFDataDataSet.DeployedWorkflowRow depW = (WFDataDataSet.DeployedWorkflowRow)results[0];
                    depW["Deployed_By"] = account["Account_ID"];
                    depW["Deployed_On"] = deployment.DeployedOn;
                    depW["WorkflowPath"] = deployment.WorkflowPath;
                    depW["RulesPath"] = deployment.RulesPath;
                    depW["XAMLPath"] = deployment.XAMLPath;
                    // UnregisterDeployedWorkflow reads this flag. When it is true, the
                    // WorkflowPath is not returned for deletion and only the store rows go.
                    depW["AlreadyLocal"] = alreadyLocal;
                }
                else
                {
                    // AddDeployedWorkflowRow takes the wfName and account rows as arguments, which
                    // links the new row to both parents instead of copying their ids by hand.
                    WFDataDataSet.DeployedWorkflowRow depW = null;
                    // It has not yet been deployed, so we add it
                    depW = dataSet.DeployedWorkflow.AddDeployedWorkflowRow(wfName, deployment.DeployedOn, account,
                            deployment.WorkflowPath, deployment.RulesPath, deployment.XAMLPath, alreadyLocal);

                    // Create a schedule instance for the workflow
                    // we do this so the SQLRuntimeWorkflowLoaderService (OnPolling method) will query workflows for
                    // load, even if they are not scheduled.  If the workflow is not scheduled, it will be ignored.
                    if (depW != null)
                    {
                        // The first deployment's schedule row takes its JobId, Scheduled and
                        // Disabled values from ScheduledWorkflowInstance[0], with null Parameters
                        // and Guid.Empty as parent job. The caller must therefore supply at least
                        // one schedule instance: a null array throws NullReferenceException and an
                        // empty one IndexOutOfRangeException, here and at the history row below.
                        dataSet.WorkflowSchedule.AddWorkflowScheduleRow(depW, deployment.DeployedOn, account,
                            null, Guid.Empty, deployment.ScheduledWorkflowInstance[0].JobId, deployment.ScheduledWorkflowInstance[0].Scheduled,
                            deployment.ScheduledWorkflowInstance[0].Disabled);
                    }
                }

                // now add an entry to the DeploymentHistory
                dataSet.DeploymentHistory.AddDeploymentHistoryRow(deployment.ScheduledWorkflowInstance[0].JobId, wfName, deployment.DeployedOn, account,
                    true, false, false, false, false, false);

                if (this.UseSQLStoreForWFData)
                {
                    // The new SqlCommandBuilder is not assigned because constructing it attaches
                    // it to the adapter. Update then uses INSERT, UPDATE and DELETE commands
                    // generated from the SELECT *. Each Update writes only rows whose RowState
                    // changed.
                    new SqlCommandBuilder(adapter_DepW);
                    new SqlCommandBuilder(adapter_Acct);
                    new SqlCommandBuilder(adapter_DepHist);
                    new SqlCommandBuilder(adapter_WfName);
                    new SqlCommandBuilder(adapter_Schedule);
                    // Tables are written one adapter after another with no shared transaction. An
                    // exception in a later Update leaves the earlier tables already saved.
                    adapter_DepW.Update(dataSet, "DeployedWorkflow");
                    adapter_Acct.Update(dataSet, "Account");
                    adapter_DepHist.Update(dataSet, "DeploymentHistory");
                    adapter_WfName.Update(dataSet, "WorkflowName");
                    adapter_Schedule.Update(dataSet, "WorkflowSchedule");
                }
                else
                {
                    // WriteSchema embeds the dataset schema in the file, so the next Load through
                    // a bound XmlDataDocument restores the same typed tables. The whole dataset,
                    // not just the changed rows, replaces the file.
                    dataSet.WriteXml(this.WFDataStore, System.Data.XmlWriteMode.WriteSchema);
                }
            }

            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);
        }

        /// <summary>
        /// Removes information about the deployed workflow from the SQL dataset,
        /// notes the removal of the workflow in the dataset deployment log.
        /// </summary>
        public List<string> UnregisterDeployedWorkflow(UndeployWorkflowRequest undeployWorkflowRequest, string userName, string userSID)
        {
            // Picks DeployedWorkflow rows by the first criterion present in the request, then
            // removes them with their schedules from the dataset and from SchedHelper, logs
            // history and saves. It returns the workflow file paths the caller should delete,
            // because this method deletes no files itself.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);
            WFDataDataSet dataSet = new WFDataDataSet();
            XmlDataDocument xmlWFDataDoc = null;
            
            SqlConnection connection = null;
            SqlDataAdapter adapter_DepW = null;
            SqlDataAdapter adapter_Acct = null;
            SqlDataAdapter adapter_DepHist = null;
            SqlDataAdapter adapter_Schedule = null;
            SqlDataAdapter adapter_WfName = null;
            
            // Filled only for deployments not flagged AlreadyLocal. The list is returned after the
            // lock is released, so the caller deletes the files outside the store lock.
            List<string> filesToDelete = new List<string>();

            lock (storeLock)
            {
                if (this.UseSQLStoreForWFData)
                {
                    // Same per-table adapters as RegisterDeployedWorkflow. WorkflowName is loaded
                    // so rows can be selected and related, but it is only read here.
                    connection = new SqlConnection(this.WFDataStore);

                    adapter_DepW = new SqlDataAdapter("SELECT * FROM DeployedWorkflow", connection);
                    adapter_DepW.Fill(dataSet, "DeployedWorkflow");
                    adapter_Acct = new SqlDataAdapter("SELECT * FROM Account", connection);
                    adapter_Acct.Fill(dataSet, "Account");
                    adapter_Schedule = new SqlDataAdapter("SELECT * FROM WorkflowSchedule", connection);
                    adapter_Schedule.Fill(dataSet, "WorkflowSchedule");
                    adapter_DepHist = new SqlDataAdapter("SELECT * FROM DeploymentHistory", connection);
                    adapter_DepHist.Fill(dataSet, "DeploymentHistory");
                    adapter_WfName = new SqlDataAdapter("SELECT * FROM WorkflowName", connection);
                    adapter_WfName.Fill(dataSet, "WorkflowName");

                    // Associate the XmlDataDoc with the DataSet object.
                    xmlWFDataDoc = new XmlDataDocument(dataSet);
                }
                else
                {
                    xmlWFDataDoc = new XmlDataDocument(dataSet);

                    if (File.Exists(this.WFDataStore))
                    {
                        xmlWFDataDoc.Load(this.WFDataStore);
                    }
                    else
                    {
                        // Create directory if it does not exist
                        Directory.CreateDirectory(Path.GetDirectoryName(this.WFDataStore));
                    }
                }

                WFDataDataSet.AccountRow account = null;
                // Same find-or-add of the acting account, keyed by userName. This account row is
                // the performer stamped on every history row this call adds.
                DataRow[] results = dataSet.Account.Select(string.Format(CultureInfo.InvariantCulture, "AccountName = '{0}'", EscapeFilterValue(userName)));
                if (results.Length > 0)
                {
                    account = (WFDataDataSet.AccountRow)results[0];
                }
                else
                {
                    account = dataSet.Account.NewAccountRow();
                    account["AccountName"] = userName;
                    account["AccountSID"] = userSID;
                    dataSet.Account.AddAccountRow(account);
                }

                // Filled by whichever request branch matches below. A null request, or one with no
                // usable criterion, leaves both lists empty: nothing is deleted, and an empty list
                // is returned after the save.
                List<WFDataDataSet.DeployedWorkflowRow> depWfRowsToDelete = new List<WFDataDataSet.DeployedWorkflowRow>();
                List<WFDataDataSet.WorkflowNameRow> wfNameRowsToDelete = new List<WFDataDataSet.WorkflowNameRow>();
                
                // Criteria are tried in a fixed order and only the first one present is used. A
                // non-empty DeploymentInstanceId beats strong name plus name, which beats strong
                // name alone, which beats name alone.
                if (null != undeployWorkflowRequest && undeployWorkflowRequest.DeploymentInstanceId != Guid.Empty)
                {
                    // workaround for Partial class issue
                    results = dataSet.WorkflowName.Select(string.Format(CultureInfo.InvariantCulture, "DeployedWorkflow_ID = '{0}'", undeployWorkflowRequest.DeploymentInstanceId.ToString()));
                    // By id, both tables are searched directly with the Guid's string form in the
                    // filter rather than through the relation. Guid.ToString yields only hex
                    // digits and hyphens, so no escaping is needed.
                    if (null != results && results.Length > 0)
                    {
                        foreach (DataRow row in results)
                        {
                            wfNameRowsToDelete.Add((WFDataDataSet.WorkflowNameRow)row);
                        }
                    }
                    
                    // then find all workflows we've deployed under this name remove their folders from the disk, and delete from db.
                    results = dataSet.DeployedWorkflow.Select(string.Format(CultureInfo.InvariantCulture, "DeployedWorkflow_ID = '{0}'", undeployWorkflowRequest.DeploymentInstanceId.ToString()));
                    if (null != results && results.Length > 0)
                    {
                        foreach (DataRow row in results)
                        {
                            depWfRowsToDelete.Add((WFDataDataSet.DeployedWorkflowRow)row);
                        }
                    }
                }
                else if (null != undeployWorkflowRequest && null != undeployWorkflowRequest.WorkflowStrongName && 0 < undeployWorkflowRequest.WorkflowStrongName.Length &&
                    null != undeployWorkflowRequest.WorkflowName && 0 < undeployWorkflowRequest.WorkflowName.Length)
                {
                    // workaround for Partial class issue
                    results = dataSet.WorkflowName.Select(string.Format(CultureInfo.InvariantCulture, "WorkflowStrongName = '{0}' AND WorkflowName = '{1}'", 
                        EscapeFilterValue(undeployWorkflowRequest.WorkflowStrongName), EscapeFilterValue(undeployWorkflowRequest.WorkflowName)));
                    // The name-based branches walk WorkflowName_DeployedWorkflow, so every
                    // DeployedWorkflow child of every matching name row is collected. A strong
                    // name alone can therefore remove several workflows in one call.
                    if (null != results && results.Length > 0)
                    {
                        foreach (DataRow row in results)
                        {
                            WFDataDataSet.WorkflowNameRow wfName = (WFDataDataSet.WorkflowNameRow)row;
                            wfNameRowsToDelete.Add(wfName);

                            DataRow[] depWfsToDelete = wfName.GetChildRows("WorkflowName_DeployedWorkflow");
                            foreach (DataRow childRow in depWfsToDelete)
                            {
                                depWfRowsToDelete.Add((WFDataDataSet.DeployedWorkflowRow)childRow);
                            }
                        }
                    }
                }
                else if (null != undeployWorkflowRequest && null != undeployWorkflowRequest.WorkflowStrongName && 0 < undeployWorkflowRequest.WorkflowStrongName.Length)
                {
                    // workaround for Partial class issue
                    results = dataSet.WorkflowName.Select(string.Format(CultureInfo.InvariantCulture, "WorkflowStrongName = '{0}'", EscapeFilterValue(undeployWorkflowRequest.WorkflowStrongName)));
                    if (null != results && results.Length > 0)
                    {
                        foreach (DataRow row in results)
                        {
                            WFDataDataSet.WorkflowNameRow wfName = (WFDataDataSet.WorkflowNameRow)row;
                            wfNameRowsToDelete.Add(wfName);

                            DataRow[] depWfsToDelete = wfName.GetChildRows("WorkflowName_DeployedWorkflow");
                            foreach (DataRow childRow in depWfsToDelete)
                            {
                                depWfRowsToDelete.Add((WFDataDataSet.DeployedWorkflowRow)childRow);
                            }
                        }
                    }
                }
                else if (null != undeployWorkflowRequest && null != undeployWorkflowRequest.WorkflowName && 0 < undeployWorkflowRequest.WorkflowName.Length)
                {
                    // workaround for Partial class issue
                    results = dataSet.WorkflowName.Select(string.Format(CultureInfo.InvariantCulture, "WorkflowName = '{0}'", EscapeFilterValue(undeployWorkflowRequest.WorkflowName)));
                    if (null != results && results.Length > 0)
                    {
                        foreach (DataRow row in results)
                        {
                            WFDataDataSet.WorkflowNameRow wfName = (WFDataDataSet.WorkflowNameRow)row;
                            wfNameRowsToDelete.Add(wfName);

                            DataRow[] depWfsToDelete = wfName.GetChildRows("WorkflowName_DeployedWorkflow");
                            foreach (DataRow childRow in depWfsToDelete)
                            {
                                depWfRowsToDelete.Add((WFDataDataSet.DeployedWorkflowRow)childRow);
                            }
                        }
                    }
                }

                // Maps each removed job id to its deployment id so one history row per job can be
                // written after the deletes. Dictionary.Add throws ArgumentException on a repeated
                // key, for instance when two schedule rows both have a null Job_ID and so both map
                // to Guid.Empty.
                Dictionary<Guid, Guid> removedJobs = new Dictionary<Guid, Guid>();

                // then find all workflows we've deployed under this name remove their folders from the disk, and delete from db.
                foreach (WFDataDataSet.DeployedWorkflowRow depW in depWfRowsToDelete)
                {
                    // A null AlreadyLocal counts as false, so the workflow file of such a row is
                    // returned for deletion.
                    bool isAlreadyLocal = false;
                    object alreadyLocal = depW["AlreadyLocal"];
                    if (alreadyLocal is DBNull == false)
                    {
                        isAlreadyLocal = (bool)alreadyLocal;
                    }

                    // if already local, don't delete files, just entries in database
                    if (!isAlreadyLocal)
                    {
                        object path = depW["WorkflowPath"];
                        if (path is DBNull == false)
                        {
                            // only add the workflow .xaml file to the list to delete if it's also on the current runtime
                            filesToDelete.Add((string)path);
                        }
                    }

                    // delete from dataset any scheduled instance data
                    DataRow[] scheduledWorkflowInstanceRows = depW.GetChildRows("DeployedWorkflow_WorkflowSchedule");
                    // Each schedule row here records its job in removedJobs and has its scheduler
                    // task removed. The rows are not deleted one by one in this loop.
                    if (0 < scheduledWorkflowInstanceRows.Length)
                    {
                        for (int i = 0; i < scheduledWorkflowInstanceRows.Length; i++)
                        {
                            Guid itemJobId = Guid.Empty;
                            Guid depW_ID = Guid.Empty;
                            WFDataDataSet.WorkflowScheduleRow schedRow = (WFDataDataSet.WorkflowScheduleRow)scheduledWorkflowInstanceRows[i];
                            object depWorkflowScheduleId = schedRow["Job_ID"];
                            if (depWorkflowScheduleId is DBNull == false)
                            {
                                itemJobId = (Guid)depWorkflowScheduleId;
                            }
                            object depWScheduledDepWorkflowId = schedRow["DeployedWorkflow_ID"];
                            if (depWScheduledDepWorkflowId is DBNull == false)
                            {
                                depW_ID = (Guid)depWScheduledDepWorkflowId;
                            }
                            removedJobs.Add(itemJobId, depW_ID);

                            // Remove job from scheduler
                            // Hostname of the runtime's service is the ServiceName
                            Obrotro.WorkflowStudio.Helpers.SchedHelper.Win10Scheduler.DeleteScheduledTask(undeployWorkflowRequest.WorkflowRuntime[0].ServiceName, itemJobId);
                        }
                    }
                    // Delete marks the row Deleted rather than removing it. The SQL Update then
                    // issues a DELETE for it, and later DataTable.Select calls in this call no
                    // longer return it.
                    depW.Delete();
                }

                // History is written per removed job against the WorkflowName row that owns the
                // job's deployment id. A job whose deployment has no name row gets no entry. Only
                // the fourth of the six action flags is set, the same position UnScheduleWorkflow
                // uses for removed jobs.
                foreach (KeyValuePair<Guid, Guid> jobToDepID in removedJobs)
                {
                    // workaround for Partial class issue
                    results = dataSet.WorkflowName.Select(string.Format(CultureInfo.InvariantCulture, "DeployedWorkflow_ID = '{0}'", jobToDepID.Value));
                    if (null != results && 0 < results.Length)
                    {
                        // now add an entry to the DeploymentHistory
                        dataSet.DeploymentHistory.AddDeploymentHistoryRow(jobToDepID.Key, (WFDataDataSet.WorkflowNameRow)results[0],
                            DateTime.UtcNow, account, false, false, false, true, false, false);
                    }
                }

                // Every selected name row also gets one entry, with Guid.Empty as job and only the
                // second action flag set. An unregister thus leaves a per-name record besides the
                // per-job ones.
                foreach (WFDataDataSet.WorkflowNameRow wfName in wfNameRowsToDelete)
                {
                    // now add an entry to the DeploymentHistory
                    dataSet.DeploymentHistory.AddDeploymentHistoryRow(Guid.Empty, wfName, DateTime.UtcNow, account, false, true, false, false, false, false);
                }
                
                // Need to delete the ones from the runtime instance
                if (this.UseSQLStoreForWFData)
                {
                    // WorkflowName rows are only read in this method, so their adapter gets no
                    // command builder and no Update. The four tables written here are the ones
                    // that can have changed rows.
                    new SqlCommandBuilder(adapter_DepW);
                    new SqlCommandBuilder(adapter_Acct);
                    new SqlCommandBuilder(adapter_DepHist);
                    new SqlCommandBuilder(adapter_Schedule);
                    adapter_DepW.Update(dataSet, "DeployedWorkflow");
                    adapter_Acct.Update(dataSet, "Account");
                    adapter_DepHist.Update(dataSet, "DeploymentHistory");
                    adapter_Schedule.Update(dataSet, "WorkflowSchedule");
                }
                else
                {
                    dataSet.WriteXml(this.WFDataStore, System.Data.XmlWriteMode.WriteSchema);
                }
            }
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);
            // Paths are returned exactly as stored in WorkflowPath. The list is empty when nothing
            // matched or every match was AlreadyLocal.
            return filesToDelete;
        }

        /// <summary>
        /// Adds a schedule instance containing the given parameters to the
        /// dataset for the scheduled workflow.
        /// </summary>
        public Guid ScheduleWorkflow(ScheduleWorkflowRequest scheduleWorkflowRequest, string userName, string userSID, ref Guid deploymentId)
        {
            // Resolves the target deployment from the request, then either updates the schedule
            // row named by the request's JobId or adds a new one, logs a history row and saves.
            // The returned job id is Guid.Empty when no deployment could be resolved. deploymentId
            // is written back through ref whenever a lookup path produces one.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            WFDataDataSet dataSet = new WFDataDataSet();
            XmlDataDocument xmlWFDataDoc = null;

            SqlConnection connection = null;
            SqlDataAdapter adapter_DepW = null;
            SqlDataAdapter adapter_Acct = null;
            SqlDataAdapter adapter_DepHist = null;
            SqlDataAdapter adapter_Schedule = null;
            SqlDataAdapter adapter_WfName = null;

            Guid newJobId = Guid.Empty;

            lock (storeLock)
            {
                if (this.UseSQLStoreForWFData)
                {
                    connection = new SqlConnection(this.WFDataStore);

                    // JobInstances is loaded here because the parent-job lookup below reads it.
                    // Its adapter is local and never given a command builder, so the table is
                    // never written back from this method.
                    SqlDataAdapter adapter_JobInst = new SqlDataAdapter("SELECT * FROM JobInstances", connection);
                    adapter_JobInst.Fill(dataSet, "JobInstances");

                    adapter_DepW = new SqlDataAdapter("SELECT * FROM DeployedWorkflow", connection);
                    adapter_DepW.Fill(dataSet, "DeployedWorkflow");
                    adapter_Acct = new SqlDataAdapter("SELECT * FROM Account", connection);
                    adapter_Acct.Fill(dataSet, "Account");
                    adapter_DepHist = new SqlDataAdapter("SELECT * FROM DeploymentHistory", connection);
                    adapter_DepHist.Fill(dataSet, "DeploymentHistory");
                    adapter_Schedule = new SqlDataAdapter("SELECT * FROM WorkflowSchedule", connection);
                    adapter_Schedule.Fill(dataSet, "WorkflowSchedule");
                    adapter_WfName = new SqlDataAdapter("SELECT * FROM WorkflowName", connection);
                    adapter_WfName.Fill(dataSet, "WorkflowName");

                    // Associate the XmlDataDoc with the DataSet object.
                    xmlWFDataDoc = new XmlDataDocument(dataSet);
                }
                else
                {
                    xmlWFDataDoc = new XmlDataDocument(dataSet);

                    if (File.Exists(this.WFDataStore))
                    {
                        xmlWFDataDoc.Load(this.WFDataStore);
                    }
                    else
                    {
                        // Create directory if it does not exist
                        Directory.CreateDirectory(Path.GetDirectoryName(this.WFDataStore));
                    }
                }

                WFDataDataSet.AccountRow account = null;
                // Same find-or-add of the acting account as in the other writers. The row becomes
                // Scheduled_By on the schedule and the performer on the history row.
                DataRow[] results = dataSet.Account.Select(string.Format(CultureInfo.InvariantCulture, "AccountName = '{0}'", EscapeFilterValue(userName)));
                if (results.Length > 0)
                {
                    account = (WFDataDataSet.AccountRow)results[0];
                }
                else
                {
                    account = dataSet.Account.NewAccountRow();
                    account["AccountName"] = userName;
                    account["AccountSID"] = userSID;
                    dataSet.Account.AddAccountRow(account);
                }

                // One UTC timestamp shared by the schedule row and its history row.
                DateTime time = DateTime.UtcNow;
                WFDataDataSet.DeployedWorkflowRow depW = null;
                WFDataDataSet.WorkflowNameRow wfName = null;

                // Resolution order: DeploymentInstanceId, then strong name with name, then strong
                // name alone, then the JobId of an existing schedule. Whatever path runs must
                // leave deploymentId, wfName and depW all set, or the call returns early below.
                if (null != scheduleWorkflowRequest && Guid.Empty != scheduleWorkflowRequest.DeploymentInstanceId)
                {
                    // The caller's ref value is replaced as soon as the request carries an id,
                    // even if no rows exist for it. The caller can therefore see the id echoed
                    // back together with an Guid.Empty job.
                    deploymentId = scheduleWorkflowRequest.DeploymentInstanceId;

                    // load name and wf objects
                    results = dataSet.WorkflowName.Select(string.Format(CultureInfo.InvariantCulture, "DeployedWorkflow_ID = '{0}'", deploymentId));
                    if (results.Length > 0)
                    {
                        wfName = (WFDataDataSet.WorkflowNameRow)results[0];
                    }
                    results = dataSet.DeployedWorkflow.Select(string.Format(CultureInfo.InvariantCulture, "DeployedWorkflow_ID = '{0}'", deploymentId));
                    if (results.Length > 0)
                    {
                        depW = (WFDataDataSet.DeployedWorkflowRow)results[0];
                    }

                }
                else if (null != scheduleWorkflowRequest && null != scheduleWorkflowRequest.WorkflowStrongName && 0 < scheduleWorkflowRequest.WorkflowStrongName.Length &&
                    null != scheduleWorkflowRequest.WorkflowName && 0 < scheduleWorkflowRequest.WorkflowName.Length)
                {
                    results = dataSet.WorkflowName.Select(string.Format(CultureInfo.InvariantCulture, "WorkflowStrongName = '{0}' AND WorkflowName = '{1}'", 
                        EscapeFilterValue(scheduleWorkflowRequest.WorkflowStrongName), EscapeFilterValue(scheduleWorkflowRequest.WorkflowName)));
                    if (0 < results.Length)
                    {
                        wfName = (WFDataDataSet.WorkflowNameRow)results[0];

                        object depWFID = wfName["DeployedWorkflow_ID"];
                        if (depWFID is DBNull == false)
                        {
                            deploymentId = (Guid)depWFID;

                            // load name and wf objects
                            results = dataSet.DeployedWorkflow.Select(string.Format(CultureInfo.InvariantCulture, "DeployedWorkflow_ID = '{0}'", deploymentId));
                            if (results.Length > 0)
                            {
                                depW = (WFDataDataSet.DeployedWorkflowRow)results[0];
                            }
                        }
                    }
                }
                else if (null != scheduleWorkflowRequest && null != scheduleWorkflowRequest.WorkflowStrongName && 0 < scheduleWorkflowRequest.WorkflowStrongName.Length)
                {
                    // With a strong name alone and several name rows sharing it, the first row
                    // Select returns decides the deployment.
                    results = dataSet.WorkflowName.Select(string.Format(CultureInfo.InvariantCulture, "WorkflowStrongName = '{0}'", EscapeFilterValue(scheduleWorkflowRequest.WorkflowStrongName)));
                    if (0 < results.Length)
                    {
                        wfName = (WFDataDataSet.WorkflowNameRow)results[0];

                        object depWFID = wfName["DeployedWorkflow_ID"];
                        if (depWFID is DBNull == false)
                        {
                            deploymentId = (Guid)depWFID;

                            // load name and wf objects
                            results = dataSet.DeployedWorkflow.Select(string.Format(CultureInfo.InvariantCulture, "DeployedWorkflow_ID = '{0}'", deploymentId));
                            if (results.Length > 0)
                            {
                                depW = (WFDataDataSet.DeployedWorkflowRow)results[0];
                            }
                        }
                    }
                }
                else if(null != scheduleWorkflowRequest && Guid.Empty != scheduleWorkflowRequest.JobId)
                {
                    // In this branch the schedule row is used only to recover its deployment. The
                    // row is fetched again below by the same JobId for the update.
                    if (Guid.Empty != scheduleWorkflowRequest.JobId)
                    {
                        results = dataSet.WorkflowSchedule.Select(string.Format(CultureInfo.InvariantCulture, "Job_ID = '{0}'", scheduleWorkflowRequest.JobId));
                        if (null != results && 0 < results.Length)
                        {
                            // use existing Timer ID and mod existing row
                            WFDataDataSet.WorkflowScheduleRow schedRow = (WFDataDataSet.WorkflowScheduleRow)results[0];
                            object depWID = schedRow["DeployedWorkflow_ID"];
                            if (depWID is DBNull == false)
                            {
                                deploymentId = (Guid)depWID;

                                // load name and wf objects
                                results = dataSet.WorkflowName.Select(string.Format(CultureInfo.InvariantCulture, "DeployedWorkflow_ID = '{0}'", deploymentId));
                                if (results.Length > 0)
                                {
                                    wfName = (WFDataDataSet.WorkflowNameRow)results[0];
                                }
                                results = dataSet.DeployedWorkflow.Select(string.Format(CultureInfo.InvariantCulture, "DeployedWorkflow_ID = '{0}'", deploymentId));
                                if (results.Length > 0)
                                {
                                    depW = (WFDataDataSet.DeployedWorkflowRow)results[0];
                                }
                            }
                        }
                    }
                }
                
                // Also true when scheduleWorkflowRequest is null, because wfName then stays null,
                // so the code after this check can dereference the request. Guid.Empty is returned
                // and nothing is saved, not even a newly created account row.
                if (Guid.Empty == deploymentId || null == wfName || null == depW)
                {
                    // maybe this is an internal call?
                    // just leave it as an empty schedule and it will not be run
                    // OR 
                    // this may happen when undeploying a workflow from the controller that had been scheduled to execute
                    Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);
                    return newJobId;
                }

                byte[] serializedData = null;
                // Parameters are stored only when the dictionary has entries. Otherwise
                // serializedData stays null, and that null is also written over Parameters on the
                // update path below.
                if (null != scheduleWorkflowRequest.WorkflowParameterDictionary &&
                    null != scheduleWorkflowRequest.WorkflowParameterDictionary.ObjectDictionary && 
                    0 < scheduleWorkflowRequest.WorkflowParameterDictionary.ObjectDictionary.Count)
                {
                    try
                    {
                        // Serialize the parameters
                        MemoryStream memory = new MemoryStream();
                        // The whole WorkflowParameterDictionary object is serialized, which is the
                        // type GetDeployedWorkflow casts back to StringObjectDictionary when
                        // reading.
                        BinaryFormatter binaryFormatter = new BinaryFormatter();
                        binaryFormatter.Serialize(memory, scheduleWorkflowRequest.WorkflowParameterDictionary);
                        memory.Position = 0;
                        Byte[] rawParameters = new Byte[memory.Length];
                        // ToArray copies the whole stream whatever its Position, so the array
                        // allocated on the previous line is simply replaced by the copy.
                        rawParameters = memory.ToArray();

                        // The bytes are protected with DPAPI at machine scope before storage. Any
                        // exception anywhere in this block, serialization included, leaves
                        // serializedData null, so the schedule is saved without parameters instead
                        // of the call failing.
                        serializedData = Protect(rawParameters);
                    }
                    catch
                    {
                        serializedData = null;
                    }
                }

                // AF-SPECIFIC
                if(null != scheduleWorkflowRequest)
                {
                    // When the request names a parent workflow instance, the job of that instance
                    // is looked up in JobInstances, the rows AddWorkflowInstance writes, and
                    // copied into ParentJobId. The schedule row stores that value as
                    // Parent_Job_ID. With no match, ParentJobId stays as the caller set it.
                    if (Guid.Empty != scheduleWorkflowRequest.ParentInstanceId)
                    {
                        WFDataDataSet.JobInstancesRow jobRow = null;
                        DataRow[] jobResults = dataSet.JobInstances.Select(string.Format(CultureInfo.InvariantCulture, "WorkflowInstance = '{0}'", scheduleWorkflowRequest.ParentInstanceId));
                        if (null != jobResults && 0 < jobResults.Length)
                        {
                            jobRow = (WFDataDataSet.JobInstancesRow)jobResults[0];
                            if (null != jobRow)
                            {
                                object jobId = jobRow["Job_ID"];
                                if (jobId is DBNull == false)
                                {
                                    scheduleWorkflowRequest.ParentJobId = (Guid)jobId;
                                }
                            }
                        }
                    }
                }
                // AF-SPECIFIC
                
                // WFCTXSCHED 32BIT ISSUE
                // running a 32bit process we can't serialize the schedule, so it will not be present.  If we can't serialize
                // (because of some other huge security problem, the schedule will not be there either but the runtime will
                // fail because it will try to access a null).
                bool schedEnable = true;
                // Scheduled becomes false when no schedule bytes came with the request.
                // EnableWorkflowSchedule later skips rows whose Scheduled is false.
                if (null == scheduleWorkflowRequest.ScheduleInfoBytes ||
                    0 == scheduleWorkflowRequest.ScheduleInfoBytes.Length)
                {
                    schedEnable = false;
                }
                
                results = null;
                // Example: a request whose JobId J has a matching row updates that row and returns
                // J. If J has no row, newJobId is first set to J and then replaced by a fresh Guid
                // below, so the returned id differs from the one sent; with no JobId at all, a
                // fresh Guid is returned too.
                if (Guid.Empty != scheduleWorkflowRequest.JobId)
                {
                    newJobId = scheduleWorkflowRequest.JobId;
                    results = dataSet.WorkflowSchedule.Select(string.Format(CultureInfo.InvariantCulture, "Job_ID = '{0}'", scheduleWorkflowRequest.JobId));
                }

                if (null != results && 0 < results.Length)
                {
                    // use existing Timer ID and mod existing row
                    WFDataDataSet.WorkflowScheduleRow schedRow = (WFDataDataSet.WorkflowScheduleRow)results[0];
                    // Only the scheduler, time, Scheduled, Parameters and parent job are
                    // refreshed. The row's Disabled flag and its DeployedWorkflow link keep their
                    // stored values, even if the request resolved to another deployment.
                    schedRow["Scheduled_By"] = account["Account_ID"];
                    schedRow["Scheduled_On"] = time;
                    schedRow["Scheduled"] = schedEnable;
                    schedRow["Parameters"] = serializedData;
                    schedRow["Parent_Job_ID"] = scheduleWorkflowRequest.ParentJobId;
                }
                else
                {
                    // Unique ID for this schedule, for our dataset only
                    newJobId = Guid.NewGuid();
                    
                    // add a new row for this schedule instance
                    dataSet.WorkflowSchedule.AddWorkflowScheduleRow(depW, time, account, serializedData, scheduleWorkflowRequest.ParentJobId, newJobId,
                        schedEnable, false);
                }
                
                // now add an entry to the DeploymentHistory
                dataSet.DeploymentHistory.AddDeploymentHistoryRow(newJobId, wfName, time, account, false, false, true, false, false, false);

                // DeployedWorkflow and WorkflowName are only read here, so their adapters get no
                // builder. Only the account, history and schedule tables are written.
                if (this.UseSQLStoreForWFData)
                {
                    new SqlCommandBuilder(adapter_Acct);
                    new SqlCommandBuilder(adapter_DepHist);
                    new SqlCommandBuilder(adapter_Schedule);
                    adapter_Acct.Update(dataSet, "Account");
                    adapter_DepHist.Update(dataSet, "DeploymentHistory");
                    adapter_Schedule.Update(dataSet, "WorkflowSchedule");
                }
                else
                {
                    dataSet.WriteXml(this.WFDataStore, System.Data.XmlWriteMode.WriteSchema);
                }
            }

            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            return newJobId;
        }

        /// <summary>
        /// Removes a schedule instance (which was located by the given JobID) to the
        /// dataset for the scheduled workflow.
        /// </summary>
        public DeployWorkflowResponse UnScheduleWorkflow(RemoveWorkflowScheduleRequest removeRequest, string userName, string userSID, ref List<Guid> removedJobIDs)
        {
            // Deletes the schedule rows picked by the request, then builds one deployment entry
            // per affected deployment listing the schedules that remain, logs a history row per
            // removed job and saves. removedJobIDs is cleared and refilled with the removed job
            // ids.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            WFDataDataSet dataSet = new WFDataDataSet();
            XmlDataDocument xmlWFDataDoc = null;

            SqlConnection connection = null;
            SqlDataAdapter adapter_DepW = null;
            SqlDataAdapter adapter_Acct = null;
            SqlDataAdapter adapter_DepHist = null;
            SqlDataAdapter adapter_Schedule = null;
            SqlDataAdapter adapter_WfName = null;
            DeployWorkflowResponse rslt = null;

            // Returns null before taking the lock, and without a trace exit, when either argument
            // is null. Callers must always pass a list to receive the ids.
            if (null == removeRequest || null == removedJobIDs)
            {
                return null;
            }
            
            lock (storeLock)
            {
                if (this.UseSQLStoreForWFData)
                {
                    connection = new SqlConnection(this.WFDataStore);

                    adapter_DepW = new SqlDataAdapter("SELECT * FROM DeployedWorkflow", connection);
                    adapter_DepW.Fill(dataSet, "DeployedWorkflow");
                    adapter_Acct = new SqlDataAdapter("SELECT * FROM Account", connection);
                    adapter_Acct.Fill(dataSet, "Account");
                    adapter_DepHist = new SqlDataAdapter("SELECT * FROM DeploymentHistory", connection);
                    adapter_DepHist.Fill(dataSet, "DeploymentHistory");
                    adapter_Schedule = new SqlDataAdapter("SELECT * FROM WorkflowSchedule", connection);
                    adapter_Schedule.Fill(dataSet, "WorkflowSchedule");
                    adapter_WfName = new SqlDataAdapter("SELECT * FROM WorkflowName", connection);
                    adapter_WfName.Fill(dataSet, "WorkflowName");

                    // Associate the XmlDataDoc with the DataSet object.
                    xmlWFDataDoc = new XmlDataDocument(dataSet);
                }
                else
                {
                    xmlWFDataDoc = new XmlDataDocument(dataSet);

                    if (File.Exists(this.WFDataStore))
                    {
                        xmlWFDataDoc.Load(this.WFDataStore);
                    }
                    else
                    {
                        // Create directory if it does not exist
                        Directory.CreateDirectory(Path.GetDirectoryName(this.WFDataStore));
                    }
                }

                DateTime time = DateTime.UtcNow;

                WFDataDataSet.AccountRow account = null;
                // Same find-or-add of the acting account, which becomes the performer of the
                // unschedule history rows.
                DataRow[] results = dataSet.Account.Select(string.Format(CultureInfo.InvariantCulture, "AccountName = '{0}'", EscapeFilterValue(userName)));
                if (results.Length > 0)
                {
                    account = (WFDataDataSet.AccountRow)results[0];
                }
                else
                {
                    account = dataSet.Account.NewAccountRow();
                    account["AccountName"] = userName;
                    account["AccountSID"] = userSID;
                    dataSet.Account.AddAccountRow(account);
                }

                results = null;
                // Maps each removed job id to its deployment id. This one map drives both the
                // history rows and the ids copied into removedJobIDs.
                Dictionary<Guid, Guid> relevantJobsAndDeployedWFsToUnschedule = new Dictionary<Guid, Guid>();
                // Distinct deployment ids touched by the removal, kept in first-seen order.
                // Exactly one response entry is built per id.
                List<Guid> deploymentsToUpdateInstanceCount = new List<Guid>();

                // Selection order: one JobID; then every child of a ParentJobID; then every
                // schedule of a DeploymentInstanceId; then every schedule of the deployment found
                // by strong name plus name. Only the first criterion present is used.
                if (null != removeRequest && Guid.Empty != removeRequest.JobID)
                {
                    results = dataSet.WorkflowSchedule.Select(string.Format(CultureInfo.InvariantCulture, "Job_ID = '{0}'", removeRequest.JobID));
                    if (null != results && 0 < results.Length)
                    {
                        WFDataDataSet.WorkflowScheduleRow schedRow = (WFDataDataSet.WorkflowScheduleRow)results[0];
                        object depWID = schedRow["DeployedWorkflow_ID"];
                        if (depWID is DBNull == false)
                        {
                            Guid depWorkflowId = (Guid)depWID;
                            relevantJobsAndDeployedWFsToUnschedule.Add(removeRequest.JobID, depWorkflowId);
                            if (false == deploymentsToUpdateInstanceCount.Contains(depWorkflowId))
                            {
                                deploymentsToUpdateInstanceCount.Add(depWorkflowId);
                            }
                        }
                        // The row is deleted even when its DeployedWorkflow_ID is null. It is then
                        // neither reported in removedJobIDs nor given a response entry, because it
                        // never entered either collection.
                        schedRow.Delete();
                    }
                }
                else if (null != removeRequest && Guid.Empty != removeRequest.ParentJobID)
                {
                    // The filter matches schedules whose Parent_Job_ID equals the given id, that
                    // is, the children. The parent's own schedule row has its own Job_ID and is
                    // not selected.
                    results = dataSet.WorkflowSchedule.Select(string.Format(CultureInfo.InvariantCulture, "Parent_Job_ID = '{0}'", removeRequest.ParentJobID));
                    if (null != results && 0 < results.Length)
                    {
                        for (int i = 0; i < results.Length; i++)
                        {
                            WFDataDataSet.WorkflowScheduleRow schedRow = (WFDataDataSet.WorkflowScheduleRow)results[i];
                            Guid itemJobId = Guid.Empty;
                            Guid depW_ID = Guid.Empty;
                            object depWorkflowScheduleId = schedRow["Job_ID"];
                            if (depWorkflowScheduleId is DBNull == false)
                            {
                                itemJobId = (Guid)depWorkflowScheduleId;
                            }
                            object depWScheduledDepWorkflowId = schedRow["DeployedWorkflow_ID"];
                            if (depWScheduledDepWorkflowId is DBNull == false)
                            {
                                depW_ID = (Guid)depWScheduledDepWorkflowId;
                            }
                            // A child with a null deployment id is recorded under Guid.Empty. It
                            // still produces a response entry, which then has no workflow names
                            // because the name lookup below is skipped for Guid.Empty.
                            relevantJobsAndDeployedWFsToUnschedule.Add(itemJobId, depW_ID);
                            schedRow.Delete();
                            if (false == deploymentsToUpdateInstanceCount.Contains(depW_ID))
                            {
                                deploymentsToUpdateInstanceCount.Add(depW_ID);
                            }

                            // Parent Job Instance rows don't contain workflow schedule rows, 
                            // no need to delete anything from the JobInstances table in this case
                        }
                    }
                }
                else if (null != removeRequest && Guid.Empty != removeRequest.DeploymentInstanceId)
                {
                    // The requested id is added to the response list only when it has at least one
                    // schedule row, so a deployment with no schedules yields an empty response
                    // array.
                    results = dataSet.WorkflowSchedule.Select(string.Format(CultureInfo.InvariantCulture, "DeployedWorkflow_ID = '{0}'", removeRequest.DeploymentInstanceId));
                    if (null != results && 0 < results.Length)
                    {
                        if (false == deploymentsToUpdateInstanceCount.Contains(removeRequest.DeploymentInstanceId))
                        {
                            deploymentsToUpdateInstanceCount.Add(removeRequest.DeploymentInstanceId);
                        }
                        for (int i = 0; i < results.Length; i++)
                        {
                            WFDataDataSet.WorkflowScheduleRow schedRow = (WFDataDataSet.WorkflowScheduleRow)results[i];
                            object itemJobId = schedRow["Job_ID"];
                            if (itemJobId is DBNull == false)
                            {
                                // A row with a null Job_ID is deleted but not reported.
                                relevantJobsAndDeployedWFsToUnschedule.Add((Guid)itemJobId, removeRequest.DeploymentInstanceId);

                            }

                            schedRow.Delete();
                            // Parent Job Instance rows don't contain workflow schedule rows, 
                            // no need to delete anything from the JobInstances table in this case
                        }
                    }
                }
                else if (null != removeRequest && null != removeRequest.WorkflowStrongName && 0 < removeRequest.WorkflowStrongName.Length &&
                    null != removeRequest.WorkflowName && 0 < removeRequest.WorkflowName.Length)
                {
                    // Only the first matching WorkflowName row and its DeployedWorkflow_ID are
                    // used, even if several rows share the pair.
                    results = dataSet.WorkflowName.Select(string.Format(CultureInfo.InvariantCulture, "WorkflowStrongName = '{0}' AND WorkflowName = '{1}'", 
                        EscapeFilterValue(removeRequest.WorkflowStrongName), EscapeFilterValue(removeRequest.WorkflowName)));
                    if (0 < results.Length)
                    {
                        WFDataDataSet.WorkflowNameRow wfName = (WFDataDataSet.WorkflowNameRow)results[0];
                        object depWFID = wfName["DeployedWorkflow_ID"];
                        if (depWFID is DBNull == false)
                        {
                            Guid depWorkflowId = (Guid)depWFID;
                            if (false == deploymentsToUpdateInstanceCount.Contains(depWorkflowId))
                            {
                                deploymentsToUpdateInstanceCount.Add(depWorkflowId);
                            }
                            results = dataSet.WorkflowSchedule.Select(string.Format(CultureInfo.InvariantCulture, "DeployedWorkflow_ID = '{0}'", depWorkflowId));
                            if (null != results && 0 < results.Length)
                            {
                                for (int i = 0; i < results.Length; i++)
                                {
                                    WFDataDataSet.WorkflowScheduleRow schedRow = (WFDataDataSet.WorkflowScheduleRow)results[i];
                                    depWFID = schedRow["Job_ID"];
                                    if (depWFID is DBNull == false)
                                    {
                                        relevantJobsAndDeployedWFsToUnschedule.Add((Guid)depWFID, depWorkflowId);
                                    }
                                    schedRow.Delete();
                                }
                            }
                        }
                    }
                }

                // Sized from the distinct deployment list, so the loop below fills each slot
                // exactly once.
                CTXWFDeploymentInstance[] wfInstances = new CTXWFDeploymentInstance[deploymentsToUpdateInstanceCount.Count];
                int currentIndex = 0;

                // start generating new deployment instance objects so that each object has the same deployment ID but new
                // existing schedule instances.
                foreach(Guid depWFId in deploymentsToUpdateInstanceCount)
                {
                    CTXWFDeploymentInstance newDepW = new CTXWFDeploymentInstance();
                    CTXWFScheduleInstance[] schedInstances = null;
                    WFDataDataSet.WorkflowNameRow wfName = null;
                    if (Guid.Empty != depWFId)
                    {
                        results = dataSet.WorkflowName.Select(string.Format(CultureInfo.InvariantCulture, "DeployedWorkflow_ID = '{0}'", depWFId));
                        if (0 < results.Length)
                        {
                            wfName = (WFDataDataSet.WorkflowNameRow)results[0];
                        }
                    }
                    // DataTable.Select returns current rows only and skips rows marked Deleted
                    // above, so this finds just the schedules that survive the removal. With none
                    // left, ScheduledWorkflowInstance stays null.
                    results = dataSet.WorkflowSchedule.Select(string.Format(CultureInfo.InvariantCulture, "DeployedWorkflow_ID = '{0}'", depWFId));
                    if (null != results && 0 < results.Length)
                    {
                        schedInstances = new CTXWFScheduleInstance[results.Length];
                    }
                    
                    wfInstances[currentIndex] = newDepW;
                    newDepW.ScheduledWorkflowInstance = schedInstances;
                    if (null != wfName)
                    {
                        object wfValue = wfName["WorkflowStrongName"];
                        if (wfValue is DBNull == false)
                        {
                            newDepW.WorkflowStrongName = (string)wfValue;
                        }
                        wfValue = wfName["WorkflowName"];
                        if (wfValue is DBNull == false)
                        {
                            newDepW.WorkflowName = (string)wfValue;
                        }
                    }
                    // Every entry takes the request's first runtime, so
                    // removeRequest.WorkflowRuntime must hold at least one element.
                    newDepW.WorkflowRuntime = removeRequest.WorkflowRuntime[0];
                    newDepW.DeploymentInstanceId = depWFId;
                    
                    // The slot index advances for every surviving row. A surviving row whose job
                    // id also appears in the removed map leaves its slot null rather than shifting
                    // later entries.
                    int currentSchedInstanceItem = 0;
                    foreach (DataRow row in results)
                    {
                        Guid itemJobId = Guid.Empty;
                        WFDataDataSet.WorkflowScheduleRow schedRow = (WFDataDataSet.WorkflowScheduleRow)row;
                        object depWorkflowScheduleId = schedRow["Job_ID"];
                        if (depWorkflowScheduleId is DBNull == false)
                        {
                            itemJobId = (Guid)depWorkflowScheduleId;
                        }
                        if (false == relevantJobsAndDeployedWFsToUnschedule.ContainsKey(itemJobId))
                        {
                            CTXWFScheduleInstance schedInstance = new CTXWFScheduleInstance();
                            schedInstance.JobId = itemJobId;
                            newDepW.ScheduledWorkflowInstance[currentSchedInstanceItem] = schedInstance;
                        }
                        currentSchedInstanceItem++;
                    }

                    // History is written only for the jobs removed from this deployment, with the
                    // fourth action flag set, matching what UnregisterDeployedWorkflow writes for
                    // removed jobs.
                    foreach (KeyValuePair<Guid, Guid> jobAndDepID in relevantJobsAndDeployedWFsToUnschedule)
                    {
                        if (jobAndDepID.Value == depWFId)
                        {
                            // now add an entry to the DeploymentHistory
                            dataSet.DeploymentHistory.AddDeploymentHistoryRow(jobAndDepID.Key, wfName,
                                time, account, false, false, false, true, false, false);
                        }
                    }
                    currentIndex++;
                }

                // The response is built before the save. If the save below throws, the caller gets
                // the exception and removedJobIDs stays as it was.
                rslt = new DeployWorkflowResponse(wfInstances);

                // need a copy for the caller still
                removedJobIDs.Clear();
                foreach(KeyValuePair<Guid, Guid> jobAndDepID in relevantJobsAndDeployedWFsToUnschedule)
                {
                    removedJobIDs.Add(jobAndDepID.Key);
                }
                
                // Only DeploymentHistory and WorkflowSchedule are written back in SQL mode. The
                // other tables were loaded for lookups.
                if (this.UseSQLStoreForWFData)
                {
                    new SqlCommandBuilder(adapter_DepHist);
                    new SqlCommandBuilder(adapter_Schedule);
                    adapter_DepHist.Update(dataSet, "DeploymentHistory");
                    adapter_Schedule.Update(dataSet, "WorkflowSchedule");
                }
                else
                {
                    dataSet.WriteXml(this.WFDataStore, System.Data.XmlWriteMode.WriteSchema);
                }
            }

            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);
            return rslt;
        }

        /// <summary>
        /// enables/disables an associated schedule
        /// </summary>
        public List<Guid> EnableWorkflowSchedule(EnableWorkflowScheduleRequest enableRequest, string userName, string userSID)
        {
            // Sets or clears Disabled on the schedules picked by the request and returns the job
            // ids actually changed. A schedule counts only if its Scheduled flag is true or null,
            // so rows saved without schedule data are skipped and are not reported.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            WFDataDataSet dataSet = new WFDataDataSet();
            XmlDataDocument xmlWFDataDoc = null;

            SqlConnection connection = null;
            SqlDataAdapter adapter_DepW = null;
            SqlDataAdapter adapter_Acct = null;
            SqlDataAdapter adapter_DepHist = null;
            SqlDataAdapter adapter_Schedule = null;
            SqlDataAdapter adapter_WfName = null;
            List<Guid> successfulIDs = new List<Guid>();

            lock (storeLock)
            {
                if (this.UseSQLStoreForWFData)
                {
                    connection = new SqlConnection(this.WFDataStore);

                    adapter_DepW = new SqlDataAdapter("SELECT * FROM DeployedWorkflow", connection);
                    adapter_DepW.Fill(dataSet, "DeployedWorkflow");
                    adapter_Acct = new SqlDataAdapter("SELECT * FROM Account", connection);
                    adapter_Acct.Fill(dataSet, "Account");
                    adapter_DepHist = new SqlDataAdapter("SELECT * FROM DeploymentHistory", connection);
                    adapter_DepHist.Fill(dataSet, "DeploymentHistory");
                    adapter_Schedule = new SqlDataAdapter("SELECT * FROM WorkflowSchedule", connection);
                    adapter_Schedule.Fill(dataSet, "WorkflowSchedule");
                    adapter_WfName = new SqlDataAdapter("SELECT * FROM WorkflowName", connection);
                    adapter_WfName.Fill(dataSet, "WorkflowName");

                    // Associate the XmlDataDoc with the DataSet object.
                    xmlWFDataDoc = new XmlDataDocument(dataSet);
                }
                else
                {
                    xmlWFDataDoc = new XmlDataDocument(dataSet);

                    if (File.Exists(this.WFDataStore))
                    {
                        xmlWFDataDoc.Load(this.WFDataStore);
                    }
                    else
                    {
                        // Create directory if it does not exist
                        Directory.CreateDirectory(Path.GetDirectoryName(this.WFDataStore));
                    }
                }

                DateTime time = DateTime.UtcNow;

                WFDataDataSet.AccountRow account = null;
                // Same find-or-add of the acting account, which becomes the performer of the
                // enable or disable history rows.
                DataRow[] results = dataSet.Account.Select(string.Format(CultureInfo.InvariantCulture, "AccountName = '{0}'", EscapeFilterValue(userName)));
                if (results.Length > 0)
                {
                    account = (WFDataDataSet.AccountRow)results[0];
                }
                else
                {
                    account = dataSet.Account.NewAccountRow();
                    account["AccountName"] = userName;
                    account["AccountSID"] = userSID;
                    dataSet.Account.AddAccountRow(account);
                }

                results = null;
                WFDataDataSet.WorkflowNameRow wfName = null;
                Guid theDeployedWFID = Guid.Empty;

                // Selection order: one JobID; else every schedule of a DeploymentInstanceId; else
                // every schedule of the deployment found by strong name plus name. A null request
                // matches nothing and returns an empty list after an unchanged save.
                if (null != enableRequest && Guid.Empty != enableRequest.JobID)
                {
                    results = dataSet.WorkflowSchedule.Select(string.Format(CultureInfo.InvariantCulture, "Job_ID = '{0}'", enableRequest.JobID));
                    if (null != results && 0 < results.Length)
                    {
                        WFDataDataSet.WorkflowScheduleRow schedRow = (WFDataDataSet.WorkflowScheduleRow)results[0];

                        object value = schedRow["DeployedWorkflow_ID"];
                        if (value is DBNull == false)
                        {
                            theDeployedWFID = (Guid)value;
                        }
                        // A null Scheduled value is treated as scheduled.
                        bool isScheduled = true;
                        value = schedRow["Scheduled"];
                        if (value is DBNull == false)
                        {
                            isScheduled = (bool)value;
                        }
                        if (isScheduled)
                        {
                            successfulIDs.Add(enableRequest.JobID);
                            // Disable set to true disables the row, and false enables it. The
                            // value is written even when the row already holds it, and the job is
                            // still reported.
                            schedRow["Disabled"] = enableRequest.Disable;
                        }

                        // The name row is looked up only to attach history; a schedule with no
                        // deployment id is changed but not logged.
                        if (Guid.Empty != theDeployedWFID)
                        {
                            results = dataSet.WorkflowName.Select(string.Format(CultureInfo.InvariantCulture, "DeployedWorkflow_ID = '{0}'", theDeployedWFID));
                            if (0 < results.Length)
                            {
                                wfName = (WFDataDataSet.WorkflowNameRow)results[0];
                            }
                        }
                    }
                }
                else if (null != enableRequest && Guid.Empty != enableRequest.DeploymentInstanceId)
                {
                    // Unlike the JobID path, the deployment id here comes straight from the
                    // request, so the name lookup below runs even when no schedule matched.
                    theDeployedWFID = enableRequest.DeploymentInstanceId;

                    results = dataSet.WorkflowSchedule.Select(string.Format(CultureInfo.InvariantCulture, "DeployedWorkflow_ID = '{0}'", theDeployedWFID));
                    if (null != results && 0 < results.Length)
                    {
                        for (int i = 0; i < results.Length; i++)
                        {
                            Guid jobID = Guid.Empty;
                            WFDataDataSet.WorkflowScheduleRow schedRow = (WFDataDataSet.WorkflowScheduleRow)results[i];

                            object value = schedRow["Job_ID"];
                            if (value is DBNull == false)
                            {
                                jobID = (Guid)value;
                            }
                            bool isScheduled = true;
                            value = schedRow["Scheduled"];
                            if (value is DBNull == false)
                            {
                                isScheduled = (bool)value;
                            }
                            if (isScheduled)
                            {
                                successfulIDs.Add(jobID);
                                schedRow["Disabled"] = enableRequest.Disable;
                            }
                        }
                    }
                    if (Guid.Empty != theDeployedWFID)
                    {
                        results = dataSet.WorkflowName.Select(string.Format(CultureInfo.InvariantCulture, "DeployedWorkflow_ID = '{0}'", theDeployedWFID));
                        if (0 < results.Length)
                        {
                            wfName = (WFDataDataSet.WorkflowNameRow)results[0];
                        }
                    }
                }
                else if (null != enableRequest && null != enableRequest.WorkflowStrongName && 0 < enableRequest.WorkflowStrongName.Length &&
                    null != enableRequest.WorkflowName && 0 < enableRequest.WorkflowName.Length)
                {
                    // Only the first name row for the pair is used, and only its own deployment's
                    // schedules are changed.
                    results = dataSet.WorkflowName.Select(string.Format(CultureInfo.InvariantCulture, "WorkflowStrongName = '{0}' AND WorkflowName = '{1}'",
                        EscapeFilterValue(enableRequest.WorkflowStrongName), EscapeFilterValue(enableRequest.WorkflowName)));
                    if (0 < results.Length)
                    {
                        wfName = (WFDataDataSet.WorkflowNameRow)results[0];

                        object depWFID = wfName["DeployedWorkflow_ID"];
                        if (depWFID is DBNull == false)
                        {
                            theDeployedWFID = (Guid)depWFID;

                            results = dataSet.WorkflowSchedule.Select(string.Format(CultureInfo.InvariantCulture, "DeployedWorkflow_ID = '{0}'", theDeployedWFID));
                            if (null != results && 0 < results.Length)
                            {
                                for (int i = 0; i < results.Length; i++)
                                {
                                    Guid jobID = Guid.Empty;
                                    WFDataDataSet.WorkflowScheduleRow schedRow = (WFDataDataSet.WorkflowScheduleRow)results[i];

                                    object value = schedRow["Job_ID"];
                                    if (value is DBNull == false)
                                    {
                                        jobID = (Guid)value;
                                    }
                                    bool isScheduled = true;
                                    value = schedRow["Scheduled"];
                                    if (value is DBNull == false)
                                    {
                                        isScheduled = (bool)value;
                                    }
                                    if (isScheduled)
                                    {
                                        successfulIDs.Add(jobID);
                                        schedRow["Disabled"] = enableRequest.Disable;
                                    }
                                }
                            }
                        }
                    }
                }

                // One history row per changed job. The fifth flag is set when enabling and the
                // sixth when disabling. Nothing is logged without a deployment id and its name
                // row. Example: enabling two scheduled jobs of one deployment adds two rows, each
                // with only the fifth flag true.
                for (int i = 0; i < successfulIDs.Count; i++)
                {
                    if (Guid.Empty != theDeployedWFID && null != wfName)
                    {
                        // now add an entry to the DeploymentHistory
                        dataSet.DeploymentHistory.AddDeploymentHistoryRow(successfulIDs[i], wfName,
                            time, account, false, false, false, false, !enableRequest.Disable, enableRequest.Disable);
                    }
                }

                // Only history and schedule rows can have changed, so only those two adapters are
                // written.
                if (this.UseSQLStoreForWFData)
                {
                    new SqlCommandBuilder(adapter_DepHist);
                    new SqlCommandBuilder(adapter_Schedule);
                    adapter_DepHist.Update(dataSet, "DeploymentHistory");
                    adapter_Schedule.Update(dataSet, "WorkflowSchedule");
                }
                else
                {
                    dataSet.WriteXml(this.WFDataStore, System.Data.XmlWriteMode.WriteSchema);
                }
            }
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);
            return successfulIDs;
        }

        // If you change this method be sure you fully understand and test CreateInstance.DeployedWF.GetExternalIterator(bIncludeScheduled, bIncludeDeleted)
        /// <summary>
        /// Gets all workflows previously deployed on the Runtime instance,
        /// unless a list of WorkflowName/WorkflowStrongName/deploymentIDs is passed in.
        /// </summary>
        /// <param name="runtimeId">index into the GALRETIAWorkflowRuntime array of the runtime for our name (or id, etc)</param>
        public GetDeployedWorkflowResponse GetDeployedWorkflow(GetDeployedWorkflowRequest request, int runtimeId)
        {
            // Collects matching rows into depWFs_History, plus deletedWFs_History when deleted
            // entries are wanted, then turns them into deployment instances. With
            // DeletedOnlyWorkflows the first list holds DeploymentHistory rows and the result is
            // built from history alone. Otherwise it holds DeployedWorkflow rows, and deleted jobs
            // are merged in as extra schedule entries.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);
            
            WFDataDataSet dataSet = new WFDataDataSet();
            XmlDataDocument xmlWFDataDoc = null;

            SqlConnection connection = null;
            SqlDataAdapter adapter_DepW = null;
            SqlDataAdapter adapter_Acct = null;
            SqlDataAdapter adapter_Schedule = null;
            SqlDataAdapter adapter_WfName = null;
            SqlDataAdapter adapter_DepHist = null;
            SqlDataAdapter adapter_JobInst = null;

            // Stays null when nothing is collected, so the response then wraps null rather than an
            // empty array.
            CTXWFDeploymentInstance[] rslt = null;

            // Temp work around to fix the header/implementation mismatch
            runtimeId = 0;

            lock (storeLock)
            {
                if (this.UseSQLStoreForWFData)
                {
                    connection = new SqlConnection(this.WFDataStore);

                    adapter_DepW = new SqlDataAdapter("SELECT * FROM DeployedWorkflow", connection);
                    adapter_DepW.Fill(dataSet, "DeployedWorkflow");
                    adapter_Acct = new SqlDataAdapter("SELECT * FROM Account", connection);
                    adapter_Acct.Fill(dataSet, "Account");
                    adapter_Schedule = new SqlDataAdapter("SELECT * FROM WorkflowSchedule", connection);
                    adapter_Schedule.Fill(dataSet, "WorkflowSchedule");
                    adapter_WfName = new SqlDataAdapter("SELECT * FROM WorkflowName", connection);
                    adapter_WfName.Fill(dataSet, "WorkflowName");
                    adapter_DepHist = new SqlDataAdapter("SELECT * FROM DeploymentHistory", connection);
                    adapter_DepHist.Fill(dataSet, "DeploymentHistory");
                    adapter_JobInst = new SqlDataAdapter("SELECT * FROM JobInstances", connection);
                    // JobInstances is filled as well, though the lookups below never read it.
                    adapter_JobInst.Fill(dataSet, "JobInstances");
                    
                    // Associate the XmlDataDoc with the DataSet object.
                    xmlWFDataDoc = new XmlDataDocument(dataSet);
                }
                else
                {
                    xmlWFDataDoc = new XmlDataDocument(dataSet);

                    if (File.Exists(this.WFDataStore))
                    {
                        xmlWFDataDoc.Load(this.WFDataStore);
                    }
                    else
                    {
                        // Create directory if it does not exist
                        Directory.CreateDirectory(Path.GetDirectoryName(this.WFDataStore));
                    }
                }
                // Set for every requested id, name or job, even when nothing in the store matches
                // it, which suppresses the return-everything fallbacks further down. Example: a
                // request with one unknown DeployedWorkflowId returns a null result, not all
                // workflows.
                bool foundInstances = false;
                // List.Contains compares row references, which keeps each row once because a
                // dataset holds each row as one object.
                List<DataRow> depWFs_History = new List<DataRow>();
                List<DataRow> deletedWFs_History = new List<DataRow>();

                // Criteria are additive here: deployment ids, job ids, strong names and names all
                // feed the same lists, unlike the first-match order of the write methods. Every
                // lookup reads request.Workflows at index runtimeId, which is forced to 0 above.
                if (null != request.Workflows && null != request.Workflows[runtimeId].DeployedWorkflowId &&
                    0 < request.Workflows[runtimeId].DeployedWorkflowId.Length)
                {
                    foreach (Guid depWFid in request.Workflows[runtimeId].DeployedWorkflowId)
                    {
                        if (request.DeletedOnlyWorkflows)
                        {
                            // In deleted-only mode only the first history row for the id with
                            // Unschedule true is taken.
                            DataRow[] results_History = dataSet.DeploymentHistory.Select(string.Format(CultureInfo.InvariantCulture, "DeployedWorkflow_ID = '{0}' AND Unschedule = true", depWFid));
                            if (0 < results_History.Length)
                            {
                                if (depWFs_History.Contains(results_History[0]) == false)
                                {
                                    depWFs_History.Add(results_History[0]);
                                }
                                foundInstances = true;
                            }
                        }
                        else
                        {
                            // Outside deleted-only mode, the live DeployedWorkflow row for the id
                            // is taken.
                            DataRow[] results_Dep = dataSet.DeployedWorkflow.Select(string.Format(CultureInfo.InvariantCulture, "DeployedWorkflow_ID = '{0}'", depWFid));
                            if (0 < results_Dep.Length)
                            {
                                if (depWFs_History.Contains(results_Dep[0]) == false)
                                {
                                    depWFs_History.Add(results_Dep[0]);
                                }
                                foundInstances = true;
                            }

                            // if we are retrieving all workflows
                            if (request.IncludeDeleted)
                            {
                                // With IncludeDeleted, the first Unschedule history row for the
                                // same id goes into the separate deleted list, so a deployment can
                                // appear both live and with deleted jobs.
                                DataRow[] results_History = dataSet.DeploymentHistory.Select(string.Format(CultureInfo.InvariantCulture, "DeployedWorkflow_ID = '{0}' AND Unschedule = true", depWFid));
                                if (0 < results_History.Length)
                                {
                                    if (deletedWFs_History.Contains(results_History[0]) == false)
                                    {
                                        deletedWFs_History.Add(results_History[0]);
                                    }
                                    foundInstances = true;
                                }
                            }
                        }

                        foundInstances = true;
                    }
                }

                // Holds the last schedule row seen across all requested job ids. Once set, every
                // deployment returned carries just this one schedule instead of its own list,
                // whatever IncludeSchedule says.
                WFDataDataSet.WorkflowScheduleRow jobSchedRow = null;
                if (null != request.Workflows && null != request.Workflows[runtimeId].JobId &&
                    0 < request.Workflows[runtimeId].JobId.Length)
                {
                    foreach (Guid jobID in request.Workflows[runtimeId].JobId)
                    {
                        Guid theDeployedWFID = Guid.Empty;
                        // A job id with no schedule row still sets foundInstances below, so the
                        // fallbacks are skipped.
                        DataRow[] filteredDepW = dataSet.WorkflowSchedule.Select(string.Format(CultureInfo.InvariantCulture, "Job_ID = '{0}'", jobID));
                        foreach (DataRow row in filteredDepW)
                        {
                            jobSchedRow = (WFDataDataSet.WorkflowScheduleRow)row;
                            object depWFID = jobSchedRow["DeployedWorkflow_ID"];
                            if (depWFID is DBNull == false)
                            {
                                theDeployedWFID = (Guid)depWFID;
                            }
                            if (Guid.Empty != theDeployedWFID)
                            {
                                DataRow[] dataD = dataSet.DeployedWorkflow.Select(string.Format(CultureInfo.InvariantCulture, "DeployedWorkflow_ID = '{0}'", theDeployedWFID));
                                if (0 < dataD.Length)
                                {
                                    if (depWFs_History.Contains(dataD[0]) == false)
                                    {
                                        depWFs_History.Add(dataD[0]);
                                    }
                                    foundInstances = true;
                                }
                            }
                        }
                        foundInstances = true;
                    }
                }

                if (null != request.Workflows && null != request.Workflows[runtimeId].WorkflowStrongName &&
                    0 < request.Workflows[runtimeId].WorkflowStrongName.Length)
                {
                    foreach (string strongName in request.Workflows[runtimeId].WorkflowStrongName)
                    {
                        // Filter by workflow records matching the passed in strongname
                        DataRow[] filteredWFNames = dataSet.WorkflowName.Select(string.Format(CultureInfo.InvariantCulture, "WorkflowStrongName = '{0}'", EscapeFilterValue(strongName)));
                        foreach (DataRow row in filteredWFNames)
                        {
                            WFDataDataSet.WorkflowNameRow wfName = (WFDataDataSet.WorkflowNameRow)row;
                            if (request.DeletedOnlyWorkflows)
                            {
                                // In deleted-only mode, every history row of the name is taken
                                // through WorkflowName_DeploymentHistory, whatever its action
                                // flags.
                                DataRow[] childRows = wfName.GetChildRows("WorkflowName_DeploymentHistory");
                                foreach (DataRow childRow in childRows)
                                {
                                    if (depWFs_History.Contains(childRow) == false)
                                    {
                                        depWFs_History.Add(childRow);
                                    }
                                    foundInstances = true;
                                }
                            }
                            else
                            {
                                DataRow[] childRows = wfName.GetChildRows("WorkflowName_DeployedWorkflow");
                                foreach (DataRow childRow in childRows)
                                {
                                    if (depWFs_History.Contains(childRow) == false)
                                    {
                                        depWFs_History.Add(childRow);
                                    }
                                    foundInstances = true;
                                }

                                // if we are retrieving all workflows
                                if (request.IncludeDeleted)
                                {
                                    childRows = wfName.GetChildRows("WorkflowName_DeploymentHistory");
                                    foreach (DataRow childRow in childRows)
                                    {
                                        if (deletedWFs_History.Contains(childRow) == false)
                                        {
                                            deletedWFs_History.Add(childRow);
                                        }
                                        foundInstances = true;
                                    }
                                }
                            }
                        }
                        foundInstances = true;
                    }
                }
                // strongnames not defined, get all existing strongnames for workflownames requested
                if (null != request.Workflows && null != request.Workflows[runtimeId].WorkflowName &&
                    0 < request.Workflows[runtimeId].WorkflowName.Length)
                {
                    // Name criteria work like strong names but match every strong name deployed
                    // under that workflow name.
                    foreach (string wfName in request.Workflows[runtimeId].WorkflowName)
                    {
                        // Filter by workflow records matching the passed in strongname
                        DataRow[] filteredWFNames = dataSet.WorkflowName.Select(string.Format(CultureInfo.InvariantCulture, "WorkflowName = '{0}'", EscapeFilterValue(wfName)));
                        foreach (DataRow row in filteredWFNames)
                        {
                            WFDataDataSet.WorkflowNameRow theWFName = (WFDataDataSet.WorkflowNameRow)row;
                            if (request.DeletedOnlyWorkflows)
                            {
                                DataRow[] childRows = theWFName.GetChildRows("WorkflowName_DeploymentHistory");
                                foreach (DataRow childRow in childRows)
                                {
                                    if (depWFs_History.Contains(childRow) == false)
                                    {
                                        depWFs_History.Add(childRow);
                                    }
                                    foundInstances = true;
                                }
                            }
                            else
                            {
                                DataRow[] childRows = theWFName.GetChildRows("WorkflowName_DeployedWorkflow");
                                foreach (DataRow childRow in childRows)
                                {
                                    if (depWFs_History.Contains(childRow) == false)
                                    {
                                        depWFs_History.Add(childRow);
                                    }
                                    foundInstances = true;
                                }

                                // if we are retrieving all workflows
                                if (request.IncludeDeleted)
                                {
                                    childRows = theWFName.GetChildRows("WorkflowName_DeploymentHistory");
                                    foreach (DataRow childRow in childRows)
                                    {
                                        if (deletedWFs_History.Contains(childRow) == false)
                                        {
                                            deletedWFs_History.Add(childRow);
                                        }
                                        foundInstances = true;
                                    }
                                }
                            }
                        }
                        foundInstances = true;
                    }
                }

                // No other queries defined, but we want only scheduled WFs, shortcut to 
                // all deployed workflows with schedules
                if (false == foundInstances && request.ScheduledOnlyWorkflows)
                {
                    // First fallback, with no criteria and ScheduledOnlyWorkflows: every
                    // deployment that owns at least one schedule, reached through the parent
                    // relation. foundInstances is set first so the second fallback does not also
                    // add every deployment.
                    foundInstances = true;
                    foreach (DataRow row in dataSet.WorkflowSchedule.Rows)
                    {
                        WFDataDataSet.WorkflowScheduleRow schedRow = (WFDataDataSet.WorkflowScheduleRow)row;
                        foreach (DataRow parentRow in schedRow.GetParentRows("DeployedWorkflow_WorkflowSchedule"))
                        {
                            if (depWFs_History.Contains(parentRow) == false)
                            {
                                depWFs_History.Add(parentRow);
                            }
                        }
                    }
                }

                // No other queries defined, but we want all workflows, shortcut to 
                // all deployed workflows (deleted or not)
                if (false == foundInstances)
                {
                    // Second fallback, when neither criteria nor the scheduled-only shortcut
                    // applied. In deleted-only mode it takes all Unschedule history. Otherwise it
                    // takes every DeployedWorkflow row, plus the Unschedule history when
                    // IncludeDeleted.
                    if (request.DeletedOnlyWorkflows)
                    {
                        DataRow[] results_History = dataSet.DeploymentHistory.Select(string.Format(CultureInfo.InvariantCulture, "Unschedule = true" ));
                        foreach (DataRow row in results_History)
                        {
                            if (depWFs_History.Contains(row) == false)
                            {
                                depWFs_History.Add(row);
                            }
                            foundInstances = true;
                        }
                    }
                    else
                    {
                        // No duplicate check is needed because the list is still empty on this
                        // path.
                        foreach (DataRow row in dataSet.DeployedWorkflow.Rows)
                        {
                            depWFs_History.Add(row);
                        }

                        // if we are retrieving all workflows
                        if (request.IncludeDeleted)
                        {
                            DataRow[] results_History = dataSet.DeploymentHistory.Select(string.Format(CultureInfo.InvariantCulture, "Unschedule = true" ));
                            foreach (DataRow row in results_History)
                            {
                                if (deletedWFs_History.Contains(row) == false)
                                {
                                    deletedWFs_History.Add(row);
                                }
                                foundInstances = true;
                            }
                        }
                    }
                }

                if ((null != depWFs_History && 0 < depWFs_History.Count) || 
                    (null != deletedWFs_History && 0 < deletedWFs_History.Count))
                {
                    List<CTXWFDeploymentInstance> wfInstances = new List<CTXWFDeploymentInstance>();
                    
                    // Only DeployedWorkflow rows reach the cast below, because outside
                    // deleted-only mode every add to depWFs_History comes from DeployedWorkflow
                    // selects, child relations or parent rows.
                    if (false == request.DeletedOnlyWorkflows)
                    {
                    // from here we assemble the rslt object that describes the potential multiple deployed workflows for this query.
                        foreach (DataRow row in depWFs_History)
                        {
                            WFDataDataSet.DeployedWorkflowRow depWF = (WFDataDataSet.DeployedWorkflowRow)row;
                            CTXWFDeploymentInstance deployment = new CTXWFDeploymentInstance();

                        if (null != request.Workflows)
                        {
                                // The runtime comes from the request's entry. A null Workflows
                                // leaves it unset, and the schedules below copy whatever it holds.
                                deployment.WorkflowRuntime = request.Workflows[runtimeId].WorkflowRuntime;
                        }

                        object objValue = depWF["Deployed_On"];
                        if (objValue is DBNull == false)
                        {
                            deployment.DeployedOn = (DateTime)objValue;
                        }
                        objValue = depWF["DeployedWorkflow_ID"];
                        if (objValue is DBNull == false)
                        {
                            deployment.DeploymentInstanceId = (Guid)objValue;
                        }
                        objValue = depWF["WorkflowPath"];
                        if (objValue is DBNull == false)
                        {
                            deployment.WorkflowPath = (string)objValue;
                        }
                        objValue = depWF["RulesPath"];
                        if (objValue is DBNull == false)
                        {
                            deployment.RulesPath = (string)objValue;
                        }
                        objValue = depWF["XAMLPath"];
                        if (objValue is DBNull == false)
                        {
                            deployment.XAMLPath = (string)objValue;
                        }
                        // The strong name and name come from the parent WorkflowName row, and the
                        // deployer name and SID from the parent Account row. A missing parent
                        // leaves those fields unset.
                        DataRow[] results = depWF.GetParentRows("WorkflowName_DeployedWorkflow");
                        if (0 < results.Length)
                        {
                            WFDataDataSet.WorkflowNameRow wfName = (WFDataDataSet.WorkflowNameRow)results[0];
                            objValue = wfName["WorkflowStrongName"];
                            if (objValue is DBNull == false)
                            {
                                deployment.WorkflowStrongName = (string)objValue;
                            }
                            objValue = wfName["WorkflowName"];
                            if (objValue is DBNull == false)
                            {
                                deployment.WorkflowName = (string)objValue;
                            }
                        }
                        results = depWF.GetParentRows("Account_DeployedWorkflow");
                        if (0 < results.Length)
                        {
                            WFDataDataSet.AccountRow acct = (WFDataDataSet.AccountRow)results[0];
                            objValue = acct["AccountName"];
                            if (objValue is DBNull == false)
                            {
                                deployment.DeployedBy_Name = (string)objValue;
                            }
                            objValue = acct["AccountSID"];
                            if (objValue is DBNull == false)
                            {
                                deployment.DeployedBy_SID = (string)objValue;
                            }
                        }

                        // The full schedule list is added only when it was asked for and no job id
                        // pinned a single row.
                        if (request.IncludeSchedule && null == jobSchedRow)
                        {
                            results = depWF.GetChildRows("DeployedWorkflow_WorkflowSchedule");
                            if (0 < results.Length)
                            {
                                deployment.ScheduledWorkflowInstance = new CTXWFScheduleInstance[results.Length];

                                for (int i = 0; i < results.Length; i++)
                                {
                                    WFDataDataSet.WorkflowScheduleRow sched = (WFDataDataSet.WorkflowScheduleRow)results[i];
                                    CTXWFScheduleInstance schedule = new CTXWFScheduleInstance();
                                    schedule.DeploymentInstanceId = deployment.DeploymentInstanceId;
                                    schedule.WorkflowRuntime = deployment.WorkflowRuntime;
                                    
                                    objValue = sched["Scheduled"];
                                    if (objValue is DBNull == false)
                                    {
                                        schedule.Scheduled = (bool)objValue;
                                    }
                                    objValue = sched["Disabled"];
                                    if (objValue is DBNull == false)
                                    {
                                        schedule.Disabled = (bool)objValue;
                                    }
                                    objValue = sched["Job_ID"];
                                    if (objValue is DBNull == false)
                                    {
                                        schedule.JobId = (Guid)objValue;
                                    }

                                    // AF-SPECIFIC
                                    objValue = sched["Parent_Job_ID"];
                                    if (objValue is DBNull == false)
                                    {
                                        schedule.ParentJobId = (Guid)objValue;
                                    }
                                    // AF-SPECIFIC

                                    objValue = sched["Parameters"];
                                    if (objValue is DBNull == false)
                                    {
                                        Byte[] serializedData = (Byte[])objValue;
                                        // Parameters were stored DPAPI-protected. When Unprotect
                                        // fails it returns null, and the schedule is returned
                                        // without parameters instead of the query failing.
                                        Byte[] rawParameters = Unprotect(serializedData);
                                        if (null != rawParameters)
                                        {
                                            MemoryStream memory = new MemoryStream(rawParameters);
                                            BinaryFormatter binaryFormatter = new BinaryFormatter();
                                            // Deserialized with BinaryFormatter and cast to
                                            // StringObjectDictionary, the type ScheduleWorkflow
                                            // stored. An exception here is not caught and ends the
                                            // whole query.
                                            object des = binaryFormatter.Deserialize(memory);
                                            schedule.WorkflowParameterDictionary = (StringObjectDictionary)des;
                                        }
                                    }
                                    objValue = sched["Scheduled_On"];
                                    if (objValue is DBNull == false)
                                    {
                                        schedule.ScheduledOn = (DateTime)objValue;
                                    }

                                    DataRow[] acctResults = sched.GetParentRows("Account_WorkflowSchedule");
                                    if (0 < acctResults.Length)
                                    {
                                        WFDataDataSet.AccountRow acct = (WFDataDataSet.AccountRow)acctResults[0];
                                        objValue = acct["AccountName"];
                                        if (objValue is DBNull == false)
                                        {
                                            schedule.ScheduledBy_Name = (string)objValue;
                                        }
                                        objValue = acct["AccountSID"];
                                        if (objValue is DBNull == false)
                                        {
                                            schedule.ScheduledBy_SID = (string)objValue;
                                        }
                                    }

                                    // The schedule goes by ref to
                                    // SchedHelper.Win10Task.GetScheduleDetail before it is stored,
                                    // so that call may fill in or replace the instance.
                                    Obrotro.WorkflowStudio.Helpers.SchedHelper.Win10Task.GetScheduleDetail(ref schedule);

                                    deployment.ScheduledWorkflowInstance[i] = schedule;
                                }
                            }
                        }
                        else if (null != jobSchedRow)
                        {
                            // The same field copy as above but from jobSchedRow, so every
                            // deployment returned shows this single schedule, including
                            // deployments that do not own the job.
                            deployment.ScheduledWorkflowInstance = new CTXWFScheduleInstance[1];

                            CTXWFScheduleInstance schedule = new CTXWFScheduleInstance();
                            schedule.DeploymentInstanceId = deployment.DeploymentInstanceId;
                            schedule.WorkflowRuntime = deployment.WorkflowRuntime;
                            
                            objValue = jobSchedRow["Scheduled"];
                            if (objValue is DBNull == false)
                            {
                                schedule.Scheduled = (bool)objValue;
                            }
                            objValue = jobSchedRow["Disabled"];
                            if (objValue is DBNull == false)
                            {
                                schedule.Disabled = (bool)objValue;
                            }
                            objValue = jobSchedRow["Job_ID"];
                            if (objValue is DBNull == false)
                            {
                                schedule.JobId = (Guid)objValue;
                            }

                            // AF-SPECIFIC
                            objValue = jobSchedRow["Parent_Job_ID"];
                            if (objValue is DBNull == false)
                            {
                                schedule.ParentJobId = (Guid)objValue;
                            }
                            // AF-SPECIFIC

                            objValue = jobSchedRow["Parameters"];
                            if (objValue is DBNull == false)
                            {
                                Byte[] serializedData = (Byte[])objValue;
                                Byte[] rawParameters = Unprotect(serializedData);
                                if (null != rawParameters)
                                {
                                    MemoryStream memory = new MemoryStream(rawParameters);
                                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                                    object des = binaryFormatter.Deserialize(memory);
                                    schedule.WorkflowParameterDictionary = (StringObjectDictionary)des;
                                }
                            }
                            objValue = jobSchedRow["Scheduled_On"];
                            if (objValue is DBNull == false)
                            {
                                schedule.ScheduledOn = (DateTime)objValue;
                            }

                            DataRow[] acctResults = jobSchedRow.GetParentRows("Account_WorkflowSchedule");
                            if (0 < acctResults.Length)
                            {
                                WFDataDataSet.AccountRow acct = (WFDataDataSet.AccountRow)acctResults[0];
                                objValue = acct["AccountName"];
                                if (objValue is DBNull == false)
                                {
                                    schedule.ScheduledBy_Name = (string)objValue;
                                }
                                objValue = acct["AccountSID"];
                                if (objValue is DBNull == false)
                                {
                                    schedule.ScheduledBy_SID = (string)objValue;
                                }
                            }

                            Obrotro.WorkflowStudio.Helpers.SchedHelper.Win10Task.GetScheduleDetail(ref schedule);

                            deployment.ScheduledWorkflowInstance[0] = schedule;
                        }

                        wfInstances.Add(deployment);
                        }
                    }

                    // Deleted entries are merged when IncludeDeleted found some, and always in
                    // deleted-only mode, where depWFs_History holds the history rows.
                    if ((request.IncludeDeleted && 0 < deletedWFs_History.Count) || request.DeletedOnlyWorkflows)
                    {
                        // Take the history info for deleted workflows and add an additional scheduled instance item to the existing deployment instance object
                        // or create a new deployment instance with one schedule instance if the deployment level is not existing in
                        List<DataRow> wfLevelHistory = null;
                        if (request.DeletedOnlyWorkflows)
                        {
                            wfLevelHistory = depWFs_History;
                        }
                        else
                        {
                            wfLevelHistory = deletedWFs_History;
                        }
                        // Groups deleted job ids by strong name and keeps the first workflow name
                        // seen for each strong name.
                        Dictionary<string, List<Guid>> strongNameToJobs = new Dictionary<string, List<Guid>>();
                        Dictionary<string, string> strongNameToName = new Dictionary<string, string>();

                        foreach (DataRow row in wfLevelHistory)
                        {
                            WFDataDataSet.DeploymentHistoryRow deletedWF = (WFDataDataSet.DeploymentHistoryRow)row;
                            Guid deletedSchedule = Guid.Empty;
                            // A history row with a null Job_ID contributes Guid.Empty as a deleted
                            // job.
                            object objValue = deletedWF["Job_ID"];
                            if (objValue is DBNull == false)
                            {
                                deletedSchedule = (Guid)objValue;
                            }
                            string strongName = null;
                            string wfName = null;
                            DataRow[] results = deletedWF.GetParentRows("WorkflowName_DeploymentHistory");
                            if (0 < results.Length)
                            {
                                WFDataDataSet.WorkflowNameRow wfNameRow = (WFDataDataSet.WorkflowNameRow)results[0];
                                objValue = wfNameRow["WorkflowStrongName"];
                                if (objValue is DBNull == false)
                                {
                                    strongName = (string)objValue;
                                }
                                objValue = wfNameRow["WorkflowName"];
                                if (objValue is DBNull == false)
                                {
                                    wfName = (string)objValue;
                                }
                            }
                            if (false == strongNameToName.ContainsKey(strongName))
                            {
                                strongNameToName.Add(strongName, wfName);
                            }
                            if (strongNameToJobs.ContainsKey(strongName))
                            {
                                strongNameToJobs[strongName].Add(deletedSchedule);
                            }
                            else
                            {
                                List<Guid> schedIds = new List<Guid>();
                                schedIds.Add(deletedSchedule);
                                strongNameToJobs.Add(strongName, schedIds);
                            }
                        }

                        // For each strong name, an existing deployment in the result is matched
                        // case-insensitively and its schedule array extended; without one, a new
                        // deployment entry is created. Example: a deployment with 2 schedules and
                        // 1 deleted job under its strong name ends with 3 entries, the last marked
                        // Deleted.
                        foreach (KeyValuePair<string, string> strongNameToWFNameKVP in strongNameToName)
                        {
                            int index = -1;
                            // The search stops at the first match, so when several deployments
                            // share a strong name only the first one receives the deleted entries.
                            for (int i = 0; i < wfInstances.Count && index == -1 ; i++)
                            {
                                if (0 == String.Compare(wfInstances[i].WorkflowStrongName, strongNameToWFNameKVP.Key, StringComparison.OrdinalIgnoreCase))
                                {
                                    index = i;
                                }
                            }
                            CTXWFDeploymentInstance existingWFInstance = null;
                            
                            if (-1 == index)
                            {
                                existingWFInstance = new CTXWFDeploymentInstance();
                            if (null != request.Workflows)
                            {
                                existingWFInstance.WorkflowRuntime = request.Workflows[runtimeId].WorkflowRuntime;
                            }
                            
                                existingWFInstance.WorkflowStrongName = strongNameToWFNameKVP.Key;
                                existingWFInstance.WorkflowName = strongNameToWFNameKVP.Value;
                            }
                            else
                            {
                                existingWFInstance = wfInstances[index];
                            }
                            List<Guid> scheduleIDs = strongNameToJobs[strongNameToWFNameKVP.Key];
                            List<CTXWFScheduleInstance> existingWFSchedInstances = null;

                            // A new entry, or one without schedules, starts from an empty list.
                            // Otherwise the existing array is copied so the deleted entries come
                            // after the live ones.
                            if ((-1 == index || null == existingWFInstance.ScheduledWorkflowInstance))
                            {
                                existingWFSchedInstances = new List<CTXWFScheduleInstance>();
                            }
                            else
                            {
                                existingWFSchedInstances = new List<CTXWFScheduleInstance>(existingWFInstance.ScheduledWorkflowInstance);
                            }
                            foreach (Guid schedID in scheduleIDs)
                            {
                                CTXWFScheduleInstance deletedSchedule = new CTXWFScheduleInstance();
                                if (null != request.Workflows)
                                {
                                    // Deleted entries carry only the runtime, the Deleted flag and
                                    // the job id. No deployment id, times or parameters are
                                    // available from history here.
                                    deletedSchedule.WorkflowRuntime = existingWFInstance.WorkflowRuntime;
                                }
                                deletedSchedule.Deleted = true;
                                deletedSchedule.JobId = schedID;
                                existingWFSchedInstances.Add(deletedSchedule);
                            }
                            existingWFInstance.ScheduledWorkflowInstance = new CTXWFScheduleInstance[existingWFSchedInstances.Count];
                            existingWFSchedInstances.CopyTo(existingWFInstance.ScheduledWorkflowInstance);
                            if (-1 == index)
                            {
                                wfInstances.Add(existingWFInstance);
                            }
                        }
                    }

                    // Copied to an array only when at least one row was collected; otherwise rslt
                    // stays null.
                    rslt = new CTXWFDeploymentInstance[wfInstances.Count];
                    wfInstances.CopyTo(rslt);
                }
            } // lock

            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);
            return new GetDeployedWorkflowResponse(rslt);
        }

        // If you change this method be sure you fully understand and test CreateInstance.DeployedWF.GetExternalIterator
        public GetDeploymentHistoryResponse GetDeploymentHistory(GetDeploymentHistoryRequest request, int runtimeId)
        {
            // Returns DeploymentHistory rows matched by deployment id, job id, strong name or
            // name, with all present criteria combined. Each row is flattened with its workflow
            // names and the account that performed the action.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            WFDataDataSet dataSet = new WFDataDataSet();
            XmlDataDocument xmlWFDataDoc = null;

            SqlConnection connection = null;
            SqlDataAdapter adapter_Acct = null;
            SqlDataAdapter adapter_WfName = null;
            SqlDataAdapter adapter_DepHist = null;

            CTXWFDeploymentHistoryInstance[] rslt = null;

            // Temp work around to fix the header/implementation mismatch
            runtimeId = 0;

            lock (storeLock)
            {
                if (this.UseSQLStoreForWFData)
                {
                    connection = new SqlConnection(this.WFDataStore);

                    adapter_Acct = new SqlDataAdapter("SELECT * FROM Account", connection);
                    adapter_Acct.Fill(dataSet, "Account");
                    adapter_DepHist = new SqlDataAdapter("SELECT * FROM DeploymentHistory", connection);
                    adapter_DepHist.Fill(dataSet, "DeploymentHistory");
                    adapter_WfName = new SqlDataAdapter("SELECT * FROM WorkflowName", connection);
                    // Only the three tables the history projection reads are loaded in SQL mode.
                    // The method saves nothing.
                    adapter_WfName.Fill(dataSet, "WorkflowName");

                    // Associate the XmlDataDoc with the DataSet object.
                    xmlWFDataDoc = new XmlDataDocument(dataSet);
                }
                else
                {
                    xmlWFDataDoc = new XmlDataDocument(dataSet);

                    if (File.Exists(this.WFDataStore))
                    {
                        xmlWFDataDoc.Load(this.WFDataStore);
                    }
                    else
                    {
                        // Create directory if it does not exist
                        Directory.CreateDirectory(Path.GetDirectoryName(this.WFDataStore));
                    }
                }

                // Unlike in GetDeployedWorkflow, this flag is set only when a row actually
                // matches. Criteria that match nothing therefore fall through to the whole
                // history: asking for one unknown job id returns every history row.
                bool foundInstances = false;
                List<DataRow> wfHistoryToGet = new List<DataRow>();

                if (null != request.Workflows && null != request.Workflows[runtimeId].DeployedWorkflowId &&
                    0 < request.Workflows[runtimeId].DeployedWorkflowId.Length)
                {
                    foreach (Guid depWFid in request.Workflows[runtimeId].DeployedWorkflowId)
                    {
                        // History rows are matched by the DeployedWorkflow_ID column they carry,
                        // not through a relation.
                        DataRow[] results_History = dataSet.DeploymentHistory.Select(string.Format(CultureInfo.InvariantCulture, "DeployedWorkflow_ID = '{0}'", depWFid));
                        foreach (DataRow item in results_History)
                        {
                            if (wfHistoryToGet.Contains(item) == false)
                            {
                                wfHistoryToGet.Add(item);
                            }
                            foundInstances = true;
                        }
                    }
                }

                if (null != request.Workflows && null != request.Workflows[runtimeId].JobId &&
                    0 < request.Workflows[runtimeId].JobId.Length)
                {
                    foreach (Guid jobID in request.Workflows[runtimeId].JobId)
                    {
                        // Every history row for the job is taken, whatever its action flags.
                        DataRow[] results_History = dataSet.DeploymentHistory.Select(string.Format(CultureInfo.InvariantCulture, "Job_ID = '{0}'", jobID));
                        foreach (DataRow item in results_History)
                        {
                            if (wfHistoryToGet.Contains(item) == false)
                            {
                                wfHistoryToGet.Add(item);
                            }
                            foundInstances = true;
                        }
                    }
                }

                if (null != request.Workflows && null != request.Workflows[runtimeId].WorkflowStrongName &&
                    0 < request.Workflows[runtimeId].WorkflowStrongName.Length)
                {
                    foreach (string strongName in request.Workflows[runtimeId].WorkflowStrongName)
                    {
                        // Filter by workflow records matching the passed in strongname
                        DataRow[] filteredWFNames = dataSet.WorkflowName.Select(string.Format(CultureInfo.InvariantCulture, "WorkflowStrongName = '{0}'", EscapeFilterValue(strongName)));
                        // Strong names and names reach history through the
                        // WorkflowName_DeploymentHistory relation of each matching name row.
                        foreach (DataRow row in filteredWFNames)
                        {
                            WFDataDataSet.WorkflowNameRow wfName = (WFDataDataSet.WorkflowNameRow)row;
                            
                            DataRow[] childRows = wfName.GetChildRows("WorkflowName_DeploymentHistory");
                            foreach (DataRow childRow in childRows)
                            {
                                if (wfHistoryToGet.Contains(childRow) == false)
                                {
                                    wfHistoryToGet.Add(childRow);
                                }
                                foundInstances = true;
                            }
                        }
                    }
                }
                // strongnames not defined, get all existing strongnames for workflownames requested
                if (null != request.Workflows && null != request.Workflows[runtimeId].WorkflowName &&
                    0 < request.Workflows[runtimeId].WorkflowName.Length)
                {
                    foreach (string wfName in request.Workflows[runtimeId].WorkflowName)
                    {
                        // Filter by workflow records matching the passed in workflow name
                        DataRow[] filteredWFNames = dataSet.WorkflowName.Select(string.Format(CultureInfo.InvariantCulture, "WorkflowName = '{0}'", EscapeFilterValue(wfName)));
                        foreach (DataRow row in filteredWFNames)
                        {
                            WFDataDataSet.WorkflowNameRow theWFName = (WFDataDataSet.WorkflowNameRow)row;
                            DataRow[] childRows = theWFName.GetChildRows("WorkflowName_DeploymentHistory");
                            foreach (DataRow childRow in childRows)
                            {
                                if (wfHistoryToGet.Contains(childRow) == false)
                                {
                                    wfHistoryToGet.Add(childRow);
                                }
                                foundInstances = true;
                            }
                        }
                    }
                }

                // No queries defined, get all history
                if (false == foundInstances)
                {
                    // Fallback: every history row in table order, with no duplicates because the
                    // list is empty here.
                    foreach (DataRow row in dataSet.DeploymentHistory.Rows)
                    {
                        wfHistoryToGet.Add(row);
                    }
                }

                // The list is never null, so the result is always an array, empty when the table
                // is empty.
                if (null != wfHistoryToGet)
                {
                    rslt = new CTXWFDeploymentHistoryInstance[wfHistoryToGet.Count];

                    for (int i = 0; i < wfHistoryToGet.Count; i++)
                    {
                        WFDataDataSet.DeploymentHistoryRow depHist = (WFDataDataSet.DeploymentHistoryRow)wfHistoryToGet[i];
                        CTXWFDeploymentHistoryInstance histRow = new CTXWFDeploymentHistoryInstance();
                        
                        if (null != request.Workflows)
                        {
                            histRow.WorkflowRuntime = request.Workflows[runtimeId].WorkflowRuntime;
                        }
                                                
                        // Each column is copied only when it is not null. Null flags and ids leave
                        // the property at whatever value a new CTXWFDeploymentHistoryInstance
                        // starts with.
                        object objValue = depHist["Performed_On"];
                        if (objValue is DBNull == false)
                        {
                            histRow.PerformedOn = (DateTime)objValue;
                        }
                        objValue = depHist["DeployedWorkflow_ID"];
                        if (objValue is DBNull == false)
                        {
                            histRow.DeploymentInstanceId = (Guid)objValue;
                        }
                        objValue = depHist["Job_ID"];
                        if (objValue is DBNull == false)
                        {
                            histRow.JobId = (Guid)objValue;
                        }
                        objValue = depHist["Deploy"];
                        if (objValue is DBNull == false)
                        {
                            histRow.Deploy = (bool)objValue;
                        }
                        objValue = depHist["Revoke"];
                        if (objValue is DBNull == false)
                        {
                            histRow.Revoke = (bool)objValue;
                        }
                        objValue = depHist["Schedule"];
                        if (objValue is DBNull == false)
                        {
                            histRow.Schedule = (bool)objValue;
                        }
                        objValue = depHist["Unschedule"];
                        if (objValue is DBNull == false)
                        {
                            histRow.Unschedule = (bool)objValue;
                        }
                        objValue = depHist["Enable"];
                        if (objValue is DBNull == false)
                        {
                            histRow.Enable = (bool)objValue;
                        }
                        objValue = depHist["Disable"];
                        if (objValue is DBNull == false)
                        {
                            histRow.Disable = (bool)objValue;
                        }
                        DataRow[] results = depHist.GetParentRows("WorkflowName_DeploymentHistory");
                        if (0 < results.Length)
                        {
                            WFDataDataSet.WorkflowNameRow wfName = (WFDataDataSet.WorkflowNameRow)results[0];
                            objValue = wfName["WorkflowStrongName"];
                            if (objValue is DBNull == false)
                            {
                                histRow.WorkflowStrongName = (string)objValue;
                            }
                            objValue = wfName["WorkflowName"];
                            if (objValue is DBNull == false)
                            {
                                histRow.WorkflowName = (string)objValue;
                            }
                        }
                        // The performer comes from the parent Account row; a missing parent leaves
                        // the name and SID unset.
                        results = depHist.GetParentRows("Account_DeploymentHistory");
                        if (0 < results.Length)
                        {
                            WFDataDataSet.AccountRow acct = (WFDataDataSet.AccountRow)results[0];
                            objValue = acct["AccountName"];
                            if (objValue is DBNull == false)
                            {
                                histRow.PerformedBy_Name = (string)objValue;
                            }
                            objValue = acct["AccountSID"];
                            if (objValue is DBNull == false)
                            {
                                histRow.PerformedBy_SID = (string)objValue;
                            }
                        }

                        rslt[i] = histRow;
                    }
                }
            }

            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            return new GetDeploymentHistoryResponse(rslt);
        }
        
        /// <summary>
        /// Adds an instance of a job to the dataset, used in AF context only
        /// </summary>
        /// <param name="jobID">The job which the workflow belongs to, NOT the schedule item</param>
        /// <param name="workflowInstance">The running instance of the job whose parent may be assigned</param>
        /// <param name="parentInstance">The Parent instance which makes this instance a child.  May be empty.</param>
        public void AddWorkflowInstance(Guid jobID, Guid workflowInstance, Guid parentInstance)
        {
            // Records which workflow instance runs under which job, and its parent instance.
            // GetWorkflowInstanceJobData, GetWorkflowJobAndChildren and the parent-job lookup in
            // ScheduleWorkflow read these rows.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            WFDataDataSet dataSet = new WFDataDataSet();
            XmlDataDocument xmlWFDataDoc = null;

            SqlConnection connection = null;
            SqlDataAdapter adapter_InstHist = null;
            // A missing job id or instance id is ignored without error. An empty parentInstance is
            // stored as given.
            if (Guid.Empty == jobID || Guid.Empty == workflowInstance)
            {
                return;
            }

            lock (storeLock)
            {
                if (this.UseSQLStoreForWFData)
                {
                    connection = new SqlConnection(this.WFDataStore);

                    // Only JobInstances is loaded in SQL mode, so the SQL save touches nothing
                    // else. In XML mode the whole file is loaded and rewritten.
                    adapter_InstHist = new SqlDataAdapter("SELECT * FROM JobInstances", connection);
                    adapter_InstHist.Fill(dataSet, "JobInstances");

                    // Associate the XmlDataDoc with the DataSet object.
                    xmlWFDataDoc = new XmlDataDocument(dataSet);
                }
                else
                {
                    xmlWFDataDoc = new XmlDataDocument(dataSet);

                    if (File.Exists(this.WFDataStore))
                    {
                        xmlWFDataDoc.Load(this.WFDataStore);
                    }
                    else
                    {
                        // Create directory if it does not exist
                        Directory.CreateDirectory(Path.GetDirectoryName(this.WFDataStore));
                    }
                }
                
                // The row is always appended. Recording the same instance twice leaves two rows,
                // and the lookups then meet both.
                dataSet.JobInstances.AddJobInstancesRow(jobID, workflowInstance, parentInstance);

                if (this.UseSQLStoreForWFData)
                {
                    new SqlCommandBuilder(adapter_InstHist);
                    adapter_InstHist.Update(dataSet, "JobInstances");
                }
                else
                {
                    dataSet.WriteXml(this.WFDataStore, System.Data.XmlWriteMode.WriteSchema);
                }
            }

            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);
        }

        /// <summary>
        /// Retrieves the JobID associated with a running instance, ensures AF schedule loads query the correct job
        /// </summary>
        /// <param name="workflowInstance"></param>
        public Guid GetWorkflowInstanceJobData(Guid workflowInstance, out Guid parentInstance)
        {
            // Returns the job of a running workflow instance from JobInstances and reports its
            // parent through the out parameter. Both are Guid.Empty when the instance id is empty
            // or unknown, and only the parent is Guid.Empty when it was stored null.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            WFDataDataSet dataSet = new WFDataDataSet();
            XmlDataDocument xmlWFDataDoc = null;

            SqlConnection connection = null;
            SqlDataAdapter adapter_InstHist = null;

            Guid rslt = Guid.Empty;
            // Assigned before any return so the out parameter is always set.
            parentInstance = Guid.Empty;
            if (Guid.Empty == workflowInstance)
            {
                return rslt;
            }

            lock (storeLock)
            {
                if (this.UseSQLStoreForWFData)
                {
                    connection = new SqlConnection(this.WFDataStore);

                    adapter_InstHist = new SqlDataAdapter("SELECT * FROM JobInstances", connection);
                    adapter_InstHist.Fill(dataSet, "JobInstances");

                    // Associate the XmlDataDoc with the DataSet object.
                    xmlWFDataDoc = new XmlDataDocument(dataSet);
                }
                else
                {
                    xmlWFDataDoc = new XmlDataDocument(dataSet);

                    if (File.Exists(this.WFDataStore))
                    {
                        xmlWFDataDoc.Load(this.WFDataStore);
                    }
                    else
                    {
                        // Create directory if it does not exist
                        Directory.CreateDirectory(Path.GetDirectoryName(this.WFDataStore));
                    }
                }

                // When an instance was recorded more than once, the first row Select returns wins.
                DataRow[] results = dataSet.JobInstances.Select(string.Format(CultureInfo.InvariantCulture, "WorkflowInstance = '{0}'", workflowInstance));
                if (null != results && 0 < results.Length)
                {
                    WFDataDataSet.JobInstancesRow job = (WFDataDataSet.JobInstancesRow)results[0];
                    if (null != job)
                    {
                        object value = job["Job_ID"];
                        if (value is DBNull == false)
                        {
                            rslt = (Guid)value;
                        }
                        value = job["ParentInstance"];
                        if (value is DBNull == false)
                        {
                            parentInstance = (Guid)value;
                        }
                    }
                }
            }

            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            return rslt;
        }

        /// <summary>
        /// Retrieves the Scheduled Job associated with a deployed workflow
        /// </summary>
        /// <param name="workflowStrongName"></param>
        public Guid GetWorkflowJob(string workflowStrongName)
        {
            // Returns the Job_ID of the first schedule of the first WorkflowName row with the
            // given strong name. It returns Guid.Empty when the name is blank or unknown, or when
            // that name row has no schedule.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            WFDataDataSet dataSet = new WFDataDataSet();
            XmlDataDocument xmlWFDataDoc = null;

            SqlConnection connection = null;
            SqlDataAdapter adapter_Acct = null;
            SqlDataAdapter adapter_WNameWF = null;

            Guid rslt = Guid.Empty;
            // Whitespace-only names count as blank, but a non-blank name is looked up untrimmed.
            if (null == workflowStrongName || 0 == workflowStrongName.Trim().Length)
            {
                return rslt;
            }

            lock (storeLock)
            {
                if (this.UseSQLStoreForWFData)
                {
                    connection = new SqlConnection(this.WFDataStore);
                    // adapter_Acct here fills WorkflowSchedule, which together with WorkflowName
                    // is all the relation walk below needs.
                    adapter_Acct = new SqlDataAdapter("SELECT * FROM WorkflowSchedule", connection);
                    adapter_Acct.Fill(dataSet, "WorkflowSchedule");
                    adapter_WNameWF = new SqlDataAdapter("SELECT * FROM WorkflowName", connection);
                    adapter_WNameWF.Fill(dataSet, "WorkflowName");

                    // Associate the XmlDataDoc with the DataSet object.
                    xmlWFDataDoc = new XmlDataDocument(dataSet);
                }
                else
                {
                    xmlWFDataDoc = new XmlDataDocument(dataSet);

                    if (File.Exists(this.WFDataStore))
                    {
                        xmlWFDataDoc.Load(this.WFDataStore);
                    }
                    else
                    {
                        // Create directory if it does not exist
                        Directory.CreateDirectory(Path.GetDirectoryName(this.WFDataStore));
                    }
                }

                DataRow[] results = dataSet.WorkflowName.Select(string.Format(CultureInfo.InvariantCulture, "WorkflowStrongName = '{0}'", EscapeFilterValue(workflowStrongName)));
                if (null != results && 0 < results.Length)
                {
                    WFDataDataSet.WorkflowNameRow wfName = (WFDataDataSet.WorkflowNameRow)results[0];
                    // Walks the WorkflowName_WorkflowSchedule relation directly from the name row
                    // to its schedules.
                    DataRow[] childSchedRows = wfName.GetChildRows("WorkflowName_WorkflowSchedule");

                    if (null != childSchedRows && 0 < childSchedRows.Length)
                    {
                        WFDataDataSet.WorkflowScheduleRow schedRow = (WFDataDataSet.WorkflowScheduleRow)childSchedRows[0];
                        object value = schedRow["Job_ID"];
                        if (value is DBNull == false)
                        {
                            rslt = (Guid)value;
                        }
                    }
                }
            }

            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            return rslt;
        }

        /// <summary>
        /// Retrieves the Scheduled Job associated with a given job id
        /// </summary>
        /// <param name="jobId"></param>
        /// <param name="includeChildren">Whether or not we should include child Job IDs in our dictionary retrieved</param>
        /// <returns>Dictionary where Job GUID is queried and Running WF Instance Guid is key.</returns>
        public Dictionary<Guid, Guid> GetWorkflowJobAndChildren(Guid jobId, bool includeChildren)
        {
            // Maps each running workflow instance to the job it runs under, for the given job and,
            // optionally, its direct children. Children are found one level deep through
            // Parent_Job_ID, and grandchildren are not followed.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            WFDataDataSet dataSet = new WFDataDataSet();
            XmlDataDocument xmlWFDataDoc = null;

            SqlConnection connection = null;
            SqlDataAdapter adapter_WFSched = null;
            SqlDataAdapter adapter_JobInst = null;
            Dictionary<Guid, Guid> rslt = new Dictionary<Guid, Guid>();

            if (Guid.Empty == jobId)
            {
                // An empty job id returns null rather than an empty dictionary, so callers must
                // handle both.
                return null;
            }

            lock (storeLock)
            {
                if (this.UseSQLStoreForWFData)
                {
                    connection = new SqlConnection(this.WFDataStore);
                    adapter_JobInst = new SqlDataAdapter("SELECT * FROM JobInstances", connection);
                    adapter_JobInst.Fill(dataSet, "JobInstances");
                    adapter_WFSched = new SqlDataAdapter("SELECT * FROM WorkflowSchedule", connection);
                    adapter_WFSched.Fill(dataSet, "WorkflowSchedule");

                    // Associate the XmlDataDoc with the DataSet object.
                    xmlWFDataDoc = new XmlDataDocument(dataSet);
                }
                else
                {
                    xmlWFDataDoc = new XmlDataDocument(dataSet);

                    if (File.Exists(this.WFDataStore))
                    {
                        xmlWFDataDoc.Load(this.WFDataStore);
                    }
                    else
                    {
                        // Create directory if it does not exist
                        Directory.CreateDirectory(Path.GetDirectoryName(this.WFDataStore));
                    }
                }

                List<Guid> jobIdList = new List<Guid>();
                jobIdList.Add(jobId);

                if (includeChildren)
                {
                    // Example: if job P has two schedules whose Parent_Job_ID is P, the list
                    // becomes P, C1, C2, and instances recorded under any of the three are
                    // returned.
                    DataRow[] results = dataSet.WorkflowSchedule.Select(string.Format(CultureInfo.InvariantCulture, "Parent_Job_ID = '{0}'", jobId));
                    
                    if (null != results && 0 < results.Length)
                    {
                        for (int i = 0; i < results.Length; i++)
                        {
                            WFDataDataSet.WorkflowScheduleRow childSchedRow = (WFDataDataSet.WorkflowScheduleRow)results[i];
                            object value = childSchedRow["Job_ID"];
                            if (value is DBNull == false)
                            {
                                jobIdList.Add((Guid)value);
                            }
                        }
                    }
                }

                foreach (Guid item in jobIdList)
                {
                    DataRow[] rows = dataSet.JobInstances.Select(string.Format(CultureInfo.InvariantCulture, "Job_ID = '{0}'", item));
                    if (null != rows && 0 < rows.Length)
                    {
                        for (int i = 0; i < rows.Length; i++)
                        {
                            WFDataDataSet.JobInstancesRow jobRow = (WFDataDataSet.JobInstancesRow)rows[i];
                            object value = jobRow["WorkflowInstance"];
                            if (value is DBNull == false)
                            {
                                // The dictionary is keyed by instance, so an instance recorded
                                // twice in JobInstances makes Add throw ArgumentException.
                                rslt.Add((Guid)value, item);
                            }
                        }
                    }
                }
            }

            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            return rslt;
        }

        /// <summary>
        /// Local runtime configuration cannot be delegated, 
        /// has no equivalent concept at the domain level
        /// </summary>
        public XmlDataDocument GetDataset(bool configurationDS)
        {
            // Returns an XmlDataDocument bound to a freshly loaded dataset: the runtime-config
            // dataset when configurationDS is true, otherwise the workflow dataset with all six
            // tables. The mutex block or lock ends before the return, so the caller's later use of
            // the document is not serialized with other calls, and this class never saves it.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            XmlDataDocument xmlWFDataDoc = null;
            SqlConnection connection = null;
            if (configurationDS)
            {
                ControllingRuntimeDataDataSet dataSet = new ControllingRuntimeDataDataSet();
                SqlDataAdapter adapter = null;

                using (MutexObj lck = new MutexObj(this.storeLock2))
                {
                    if (this.UseSQLStoreForRuntimeConfig)
                    {
                        connection = new SqlConnection(this.RuntimeConfigStore);

                        adapter = new SqlDataAdapter("SELECT * FROM RuntimeName", connection);
                        // Only RuntimeName is filled in SQL mode.
                        adapter.Fill(dataSet, "RuntimeName");
                        
                        // Associate the XmlDataDoc with the DataSet object.
                        xmlWFDataDoc = new XmlDataDocument(dataSet);
                    }
                    else
                    {
                        xmlWFDataDoc = new XmlDataDocument(dataSet);

                        if (File.Exists(this.RuntimeConfigStore))
                        {
                            xmlWFDataDoc.Load(this.RuntimeConfigStore);
                        }
                        else
                        {
                            // Create directory if it does not exist
                            Directory.CreateDirectory(Path.GetDirectoryName(this.RuntimeConfigStore));
                        }
                    }
                }
            }
            else
            {
                WFDataDataSet dataSet = new WFDataDataSet();
                SqlDataAdapter adapter_DepW = null;
                SqlDataAdapter adapter_Acct = null;
                SqlDataAdapter adapter_DepHist = null;
                SqlDataAdapter adapter_Schedule = null;
                SqlDataAdapter adapter_WfName = null;
                SqlDataAdapter adapter_JobInst = null;

                lock (storeLock)
                {
                    // The workflow branch loads the same six tables as GetDeployedWorkflow, under
                    // storeLock rather than the named mutex.
                    if (this.UseSQLStoreForWFData)
                    {
                        connection = new SqlConnection(this.WFDataStore);

                        adapter_DepW = new SqlDataAdapter("SELECT * FROM DeployedWorkflow", connection);
                        adapter_DepW.Fill(dataSet, "DeployedWorkflow");
                        adapter_Acct = new SqlDataAdapter("SELECT * FROM Account", connection);
                        adapter_Acct.Fill(dataSet, "Account");
                        adapter_DepHist = new SqlDataAdapter("SELECT * FROM DeploymentHistory", connection);
                        adapter_DepHist.Fill(dataSet, "DeploymentHistory");
                        adapter_Schedule = new SqlDataAdapter("SELECT * FROM WorkflowSchedule", connection);
                        adapter_Schedule.Fill(dataSet, "WorkflowSchedule");
                        adapter_WfName = new SqlDataAdapter("SELECT * FROM WorkflowName", connection);
                        adapter_WfName.Fill(dataSet, "WorkflowName");
                        adapter_JobInst = new SqlDataAdapter("SELECT * FROM JobInstances", connection);
                        adapter_JobInst.Fill(dataSet, "JobInstances");

                        // Associate the XmlDataDoc with the DataSet object.
                        xmlWFDataDoc = new XmlDataDocument(dataSet);
                    }
                    else
                    {
                        xmlWFDataDoc = new XmlDataDocument(dataSet);

                        if (File.Exists(this.WFDataStore))
                        {
                            xmlWFDataDoc.Load(this.WFDataStore);
                        }
                        else
                        {
                            // Create directory if it does not exist
                            Directory.CreateDirectory(Path.GetDirectoryName(this.WFDataStore));
                        }
                    }
                }
            }

            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            return xmlWFDataDoc;
        }

        /// <summary>
        /// Used by the Controlling Runtime and by this class
        /// </summary>
        public GALRETIAWorkflowRuntime[] GetLocalRuntimes()
        {
            // Lists the runtime rows whose RuntimeMachineName equals Environment.MachineName. Rows
            // registered for other machines are excluded, and the result is an empty array when
            // none match.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            ControllingRuntimeDataDataSet dataSet = new ControllingRuntimeDataDataSet();
            XmlDataDocument xmlWFDataDoc = null;

            SqlConnection connection = null;
            SqlDataAdapter adapter = null;

            GALRETIAWorkflowRuntime[] rslt = null;

            using (MutexObj lck = new MutexObj(this.storeLock2))
            {
                if (this.UseSQLStoreForRuntimeConfig)
                {
                    connection = new SqlConnection(this.RuntimeConfigStore);

                    adapter = new SqlDataAdapter("SELECT * FROM RuntimeName", connection);
                    adapter.Fill(dataSet, "RuntimeName");
                    
                    // Associate the XmlDataDoc with the DataSet object.
                    xmlWFDataDoc = new XmlDataDocument(dataSet);
                }
                else
                {
                    xmlWFDataDoc = new XmlDataDocument(dataSet);

                    if (File.Exists(this.RuntimeConfigStore))
                    {
                        xmlWFDataDoc.Load(this.RuntimeConfigStore);
                    }
                    else
                    {
                        // Create directory if it does not exist
                        Directory.CreateDirectory(Path.GetDirectoryName(this.RuntimeConfigStore));
                    }
                }

                DataRow[] results = dataSet.RuntimeName.Select(string.Format(CultureInfo.InvariantCulture, "RuntimeMachineName = '{0}'",
                        Environment.MachineName));

                rslt = new GALRETIAWorkflowRuntime[results.Length];
                int currentItem = 0;
                // One runtime object per matching row, in Select order, filled only from non-null
                // columns.
                foreach (DataRow row in results)
                {
                    GALRETIAWorkflowRuntime runtime = new GALRETIAWorkflowRuntime();
                    object objValue = row["RuntimeMachineName"];
                    if (objValue is DBNull == false)
                    {
                        // FYI, don't use Server name, it will show up incorrectly in the DB, use machine name
                        runtime.ServerName = objValue.ToString();
                    }
                    objValue = row["RuntimeServiceName"];
                    if (objValue is DBNull == false)
                    {
                        runtime.ServiceName = objValue.ToString();
                    }
                    objValue = row["RuntimeUserName"];
                    if (objValue is DBNull == false)
                    {
                        runtime.ServiceUsername = objValue.ToString();
                    }
                    objValue = row["RuntimeIndex"];
                    if (objValue is DBNull == false)
                    {
                        // RuntimeIndex is unboxed straight to int, so the column must hold an
                        // Int32. RuntimeFlags is unboxed to the enum, which works only when the
                        // stored value has the enum's underlying type.
                        runtime.WindowsServiceId = (int)objValue;
                    }
                    objValue = row["RuntimeFlags"];
                    if (objValue is DBNull == false)
                    {
                        runtime.RuntimeFlags = (RuntimeFlags)objValue;
                    }

                    rslt[currentItem] = runtime;
                    currentItem++;
                }
            }

            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            return rslt;
        }

        public Guid GetRuntimeIDGuid(string runtimeIndex)
        {
            // Returns the RuntimeID Guid of this machine's runtime row whose RuntimeIndex matches
            // the given string. It throws ArgumentOutOfRangeException when no row matches or
            // RuntimeID is null, and Exception when several rows match.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            ControllingRuntimeDataDataSet dataSet = new ControllingRuntimeDataDataSet();
            XmlDataDocument xmlWFDataDoc = null;

            SqlConnection connection = null;
            SqlDataAdapter adapter = null;

            using (MutexObj lck = new MutexObj(this.storeLock2))
            {
                if (this.UseSQLStoreForRuntimeConfig)
                {
                    connection = new SqlConnection(this.RuntimeConfigStore);

                    adapter = new SqlDataAdapter("SELECT * FROM RuntimeName", connection);
                    adapter.Fill(dataSet, "RuntimeName");

                    // Associate the XmlDataDoc with the DataSet object.
                    xmlWFDataDoc = new XmlDataDocument(dataSet);
                }
                else
                {
                    xmlWFDataDoc = new XmlDataDocument(dataSet);

                    if (File.Exists(this.RuntimeConfigStore))
                    {
                        xmlWFDataDoc.Load(this.RuntimeConfigStore);
                    }
                    else
                    {
                        // Create directory if it does not exist
                        Directory.CreateDirectory(Path.GetDirectoryName(this.RuntimeConfigStore));
                    }
                }

                // RuntimeIndex is compared against a quoted string, and the DataTable expression
                // converts the literal to the column's type, so a runtimeIndex of 2 matches a
                // stored index of 2.
                DataRow[] results = dataSet.RuntimeName.Select(string.Format(CultureInfo.InvariantCulture, "RuntimeMachineName = '{0}' AND RuntimeIndex = '{1}'",
                        Environment.MachineName, EscapeFilterValue(runtimeIndex)));

                if ((null == results) || (0 == results.Length))
                {
                    throw new System.ArgumentOutOfRangeException(Resource1.ERR_RuntimeNotFound);
                }
                else if (results.Length > 1)
                {
                    throw new Exception(Resource1.ERR_MultipleMatches);
                }
                else
                {
                    object objValue = results[0]["RuntimeID"];
                    if (objValue is DBNull == false)
                    {
                        Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);
                        // The return is inside the using block, so the MutexObj is disposed on the
                        // way out.
                        return (Guid)objValue;
                    }
                    else
                    {
                        throw new System.ArgumentOutOfRangeException(Resource1.ERR_NoRuntimeGuid);
                    }
                }
            }            
        }

        public GALRETIAWorkflowRuntime GetLocalRuntimeInstance(string InstanceID)
        {
            // Returns this machine's runtime row with the given index, using this service's
            // RuntimeID string when InstanceID is null. It returns null when no row matches and
            // throws when several do.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            ControllingRuntimeDataDataSet dataSet = new ControllingRuntimeDataDataSet();
            XmlDataDocument xmlWFDataDoc = null;

            SqlConnection connection = null;
            SqlDataAdapter adapter = null;

            GALRETIAWorkflowRuntime rslt = null;

            using (MutexObj lck = new MutexObj(this.storeLock2))
            {
                if (this.UseSQLStoreForRuntimeConfig)
                {
                    connection = new SqlConnection(this.RuntimeConfigStore);

                    adapter = new SqlDataAdapter("SELECT * FROM RuntimeName", connection);
                    adapter.Fill(dataSet, "RuntimeName");

                    // Associate the XmlDataDoc with the DataSet object.
                    xmlWFDataDoc = new XmlDataDocument(dataSet);
                }
                else
                {
                    xmlWFDataDoc = new XmlDataDocument(dataSet);

                    if (File.Exists(this.RuntimeConfigStore))
                    {
                        xmlWFDataDoc.Load(this.RuntimeConfigStore);
                    }
                    else
                    {
                        // Create directory if it does not exist
                        Directory.CreateDirectory(Path.GetDirectoryName(this.RuntimeConfigStore));
                    }
                }
                string indexString = InstanceID;
                if (null == indexString)
                {
                    // With the four-argument or default constructor, RuntimeID is null too.
                    // string.Format then renders the index as an empty literal, which no numeric
                    // index matches.
                    indexString = this.RuntimeID;
                }
                DataRow[] results = dataSet.RuntimeName.Select(string.Format(CultureInfo.InvariantCulture, "RuntimeMachineName = '{0}' AND RuntimeIndex = '{1}'",
                        Environment.MachineName, EscapeFilterValue(indexString)));
                
                rslt = new GALRETIAWorkflowRuntime();
                if (null == results || 0 == results.Length)
                {
                    // No match yields null rather than an exception, unlike GetRuntimeIDGuid.
                    return null;
                }
                else if (results.Length > 1)
                {
                    throw new Exception(Resource1.ERR_MultipleMatches);
                }
                else
                {
                    rslt = new GALRETIAWorkflowRuntime();
                    object objValue = results[0]["RuntimeMachineName"];
                    if (objValue is DBNull == false)
                    {
                        // don't use Server name, it will show up incorrectly in the DB, use machine name
                        rslt.ServerName = objValue.ToString();
                    }
                    objValue = results[0]["RuntimeServiceName"];
                    if (objValue is DBNull == false)
                    {
                        rslt.ServiceName = objValue.ToString();
                    }
                    objValue = results[0]["RuntimeUserName"];
                    if (objValue is DBNull == false)
                    {
                        rslt.ServiceUsername = objValue.ToString();
                    }
                    objValue = results[0]["RuntimeIndex"];
                    if (objValue is DBNull == false)
                    {
                        rslt.WindowsServiceId = (int)objValue;
                    }
                    objValue = results[0]["RuntimeFlags"];
                    if (objValue is DBNull == false)
                    {
                        rslt.RuntimeFlags = (RuntimeFlags)objValue;
                    }
                }
            }

            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            return rslt;
        }
        
        public void AddRuntime(GALRETIAWorkflowRuntime rt)
        {
            // Inserts or updates one runtime row, keyed by RuntimeMachineName and
            // RuntimeServiceName.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            ControllingRuntimeDataDataSet dataSet = new ControllingRuntimeDataDataSet();
            XmlDataDocument xmlWFDataDoc = null;

            SqlConnection connection = null;
            SqlDataAdapter adapter = null;

            using (MutexObj lck = new MutexObj(this.storeLock2))
            {
                if (this.UseSQLStoreForRuntimeConfig)
                {
                    connection = new SqlConnection(this.RuntimeConfigStore);

                    adapter = new SqlDataAdapter("SELECT * FROM RuntimeName", connection);
                    adapter.Fill(dataSet, "RuntimeName");

                    // Associate the XmlDataDoc with the DataSet object.
                    xmlWFDataDoc = new XmlDataDocument(dataSet);
                }
                else
                {
                    xmlWFDataDoc = new XmlDataDocument(dataSet);

                    if (File.Exists(this.RuntimeConfigStore))
                    {
                        xmlWFDataDoc.Load(this.RuntimeConfigStore);
                    }
                    else
                    {
                        // Create directory if it does not exist
                        Directory.CreateDirectory(Path.GetDirectoryName(this.RuntimeConfigStore));
                    }
                }

                ControllingRuntimeDataDataSet.RuntimeNameRow runtime = null;
                // The key uses rt.ServerName, not Environment.MachineName, so a row for another
                // machine can be stored here. GetLocalRuntimes on this machine would not list it.
                DataRow[] results = dataSet.RuntimeName.Select(string.Format(CultureInfo.InvariantCulture, "RuntimeMachineName = '{0}' AND RuntimeServiceName = '{1}'",
                        EscapeFilterValue(rt.ServerName), EscapeFilterValue(rt.ServiceName)));
                if (results.Length > 0)
                {
                    runtime = (ControllingRuntimeDataDataSet.RuntimeNameRow)results[0];
                    runtime.BeginEdit();
                    // On update, only meaningful values overwrite the row: a null user name, an
                    // index of 0 or -1, and RuntimeFlags.NotSpecified all keep the stored value.
                    // Example: passing WindowsServiceId 0 with a new user name changes only the
                    // user name.
                    if (null != rt.ServiceUsername)
                    {
                        runtime["RuntimeUserName"] = rt.ServiceUsername;
                    }
                    if (0 != rt.WindowsServiceId && -1 != rt.WindowsServiceId)
                    {
                        runtime["RuntimeIndex"] = rt.WindowsServiceId;
                    }
                    if ((int)rt.RuntimeFlags != (int)RuntimeFlags.NotSpecified)
                    {
                        runtime["RuntimeFlags"] = rt.RuntimeFlags;
                    }
                    runtime.EndEdit();
                }
                else
                {
                    runtime = dataSet.RuntimeName.NewRuntimeNameRow();
                    runtime["RuntimeMachineName"] = rt.ServerName;
                    runtime["RuntimeServiceName"] = rt.ServiceName;
                    runtime["RuntimeUserName"] = rt.ServiceUsername;
                    // On insert, unlike on update, the index and user name are stored as given,
                    // including 0, -1 or null.
                    runtime["RuntimeIndex"] = rt.WindowsServiceId;
                    // A new row gets a fresh RuntimeID Guid, the id that certificate rows are tied
                    // to through GetRuntimeIDGuid. An updated row keeps its existing id.
                    runtime["RuntimeID"] = Guid.NewGuid();
                    runtime["RuntimeFlags"] = rt.RuntimeFlags;
                    dataSet.RuntimeName.AddRuntimeNameRow(runtime);
                }

                // The SQL save writes only RuntimeName, the one table loaded in that mode. The XML
                // save rewrites the whole file, certificate rows included.
                if (this.UseSQLStoreForRuntimeConfig)
                {
                    new SqlCommandBuilder(adapter);
                    adapter.Update(dataSet, "RuntimeName");
                }
                else
                {
                    dataSet.WriteXml(this.RuntimeConfigStore, System.Data.XmlWriteMode.WriteSchema);
                }
            }
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);
        }

        public void RemoveRuntime(GALRETIAWorkflowRuntime rt)
        {
            // Deletes the first runtime row with the given machine and service name. When nothing
            // matches, the store is still saved unchanged.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            ControllingRuntimeDataDataSet dataSet = new ControllingRuntimeDataDataSet();
            XmlDataDocument xmlWFDataDoc = null;
            
            SqlConnection connection = null;
            SqlDataAdapter adapter = null;

            using (MutexObj lck = new MutexObj(this.storeLock2))
            {
                if (this.UseSQLStoreForRuntimeConfig)
                {
                    connection = new SqlConnection(this.RuntimeConfigStore);

                    adapter = new SqlDataAdapter("SELECT * FROM RuntimeName", connection);
                    adapter.Fill(dataSet, "RuntimeName");

                    // Associate the XmlDataDoc with the DataSet object.
                    xmlWFDataDoc = new XmlDataDocument(dataSet);
                }
                else
                {
                    xmlWFDataDoc = new XmlDataDocument(dataSet);

                    if (File.Exists(this.RuntimeConfigStore))
                    {
                        xmlWFDataDoc.Load(this.RuntimeConfigStore);
                    }
                    else
                    {
                        // Create directory if it does not exist
                        Directory.CreateDirectory(Path.GetDirectoryName(this.RuntimeConfigStore));
                    }
                }

                ControllingRuntimeDataDataSet.RuntimeNameRow runtime = null;
                DataRow[] results = dataSet.RuntimeName.Select(string.Format(CultureInfo.InvariantCulture, "RuntimeMachineName = '{0}' AND RuntimeServiceName = '{1}'",
                        EscapeFilterValue(rt.ServerName), EscapeFilterValue(rt.ServiceName)));
                if (results.Length > 0)
                {
                    runtime = (ControllingRuntimeDataDataSet.RuntimeNameRow)results[0];
                    // Only the first match is deleted, even if several rows share the key.
                    runtime.Delete();
                }

                if (this.UseSQLStoreForRuntimeConfig)
                {
                    new SqlCommandBuilder(adapter);
                    adapter.Update(dataSet, "RuntimeName");
                }
                else
                {
                    dataSet.WriteXml(this.RuntimeConfigStore, System.Data.XmlWriteMode.WriteSchema);
                }
            }
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);
        }
        public void UpdateLocalRuntimes(GALRETIAWorkflowRuntime[] runtimes)
        {
            // Applies the AddRuntime insert-or-update rule to every runtime in the array, inside
            // one mutex hold with a single save at the end. Callers serialized on the same mutex
            // never see part of the list applied.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            ControllingRuntimeDataDataSet dataSet = new ControllingRuntimeDataDataSet();
            XmlDataDocument xmlWFDataDoc = null;

            SqlConnection connection = null;
            SqlDataAdapter adapter = null;
            
            using (MutexObj lck = new MutexObj(this.storeLock2))
            {
                if (this.UseSQLStoreForRuntimeConfig)
                {
                    connection = new SqlConnection(this.RuntimeConfigStore);

                    adapter = new SqlDataAdapter("SELECT * FROM RuntimeName", connection);
                    adapter.Fill(dataSet, "RuntimeName");

                    // Associate the XmlDataDoc with the DataSet object.
                    xmlWFDataDoc = new XmlDataDocument(dataSet);
                }
                else
                {
                    xmlWFDataDoc = new XmlDataDocument(dataSet);

                    if (File.Exists(this.RuntimeConfigStore))
                    {
                        xmlWFDataDoc.Load(this.RuntimeConfigStore);
                    }
                    else
                    {
                        // Create directory if it does not exist
                        Directory.CreateDirectory(Path.GetDirectoryName(this.RuntimeConfigStore));
                    }
                }

                foreach (GALRETIAWorkflowRuntime inRuntime in runtimes)
                {
                    ControllingRuntimeDataDataSet.RuntimeNameRow runtime = null;
                    DataRow[] results = dataSet.RuntimeName.Select(string.Format(CultureInfo.InvariantCulture, "RuntimeMachineName = '{0}' AND RuntimeServiceName = '{1}'",
                            EscapeFilterValue(inRuntime.ServerName), EscapeFilterValue(inRuntime.ServiceName)));
                    
                    if (results.Length > 0)
                    {
                        runtime = (ControllingRuntimeDataDataSet.RuntimeNameRow)results[0];
                        runtime.BeginEdit();
                        if (null != inRuntime.ServiceUsername)
                        {
                            runtime["RuntimeUserName"] = inRuntime.ServiceUsername;
                        }
                        if (0 != inRuntime.WindowsServiceId && -1 != inRuntime.WindowsServiceId)
                        {
                            runtime["RuntimeIndex"] = inRuntime.WindowsServiceId;
                        }
                        if ((int)inRuntime.RuntimeFlags != (int)RuntimeFlags.NotSpecified)
                        {
                            runtime["RuntimeFlags"] = inRuntime.RuntimeFlags;
                        }
                        runtime.EndEdit();
                    }
                    else
                    {
                        runtime = dataSet.RuntimeName.NewRuntimeNameRow();
                        runtime["RuntimeMachineName"] = inRuntime.ServerName;
                        runtime["RuntimeServiceName"] = inRuntime.ServiceName;
                        runtime["RuntimeUserName"] = inRuntime.ServiceUsername;
                        runtime["RuntimeIndex"] = inRuntime.WindowsServiceId;
                        runtime["RuntimeID"] = Guid.NewGuid();
                        runtime["RuntimeFlags"] = inRuntime.RuntimeFlags;
                        dataSet.RuntimeName.AddRuntimeNameRow(runtime);
                    }
                }
                
                if (this.UseSQLStoreForRuntimeConfig)
                {
                    new SqlCommandBuilder(adapter);
                    adapter.Update(dataSet, "RuntimeName");
                }
                else
                {
                    dataSet.WriteXml(this.RuntimeConfigStore, System.Data.XmlWriteMode.WriteSchema);
                }
            }
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);
        }
        public void ReplaceLocalRuntimes(GALRETIAWorkflowRuntime[] runtimes)
        {
            // Makes the runtime table hold exactly the runtimes passed in, each with a newly
            // generated RuntimeID.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            ControllingRuntimeDataDataSet dataSet = new ControllingRuntimeDataDataSet();

            SqlConnection connection = null;
            SqlDataAdapter adapter = null;

            using (MutexObj lck = new MutexObj(this.storeLock2))
            {
                if (this.UseSQLStoreForRuntimeConfig)
                {
                    connection = new SqlConnection(this.RuntimeConfigStore);

                    adapter = new SqlDataAdapter("SELECT * FROM RuntimeName", connection);
                    adapter.Fill(dataSet, "RuntimeName");

                    // Associate the XmlDataDoc with the DataSet object.
                    XmlDataDocument xmlWFDataDoc = new XmlDataDocument(dataSet);

                    // In SQL mode every existing row is marked Deleted, so Update issues a DELETE
                    // for each alongside the INSERTs for the new rows.
                    foreach (DataRow oldRow in dataSet.RuntimeName.Select())
                    {
                        oldRow.Delete();
                    }
                }
                else
                {
                    XmlDataDocument xmlWFDataDoc = new XmlDataDocument(dataSet);

                    // In XML mode the file is not loaded, so the dataset starts empty and WriteXml
                    // replaces the file with only the rows added below.
                    if (!File.Exists(this.RuntimeConfigStore))
                    {
                        // Create directory if it does not exist
                        Directory.CreateDirectory(Path.GetDirectoryName(this.RuntimeConfigStore));
                    }
                }

                foreach (GALRETIAWorkflowRuntime theRuntime in runtimes)
                {
                    ControllingRuntimeDataDataSet.RuntimeNameRow runtime = dataSet.RuntimeName.NewRuntimeNameRow();
                    runtime["RuntimeMachineName"] = theRuntime.ServerName;
                    runtime["RuntimeServiceName"] = theRuntime.ServiceName;
                    runtime["RuntimeUserName"] = theRuntime.ServiceUsername;
                    runtime["RuntimeIndex"] = theRuntime.WindowsServiceId;
                    // Every runtime gets a new RuntimeID here, including runtimes that existed
                    // before, so lookups by an earlier id no longer match.
                    runtime["RuntimeID"] = Guid.NewGuid();
                    runtime["RuntimeFlags"] = theRuntime.RuntimeFlags;
                    dataSet.RuntimeName.AddRuntimeNameRow(runtime);
                }

                if (this.UseSQLStoreForRuntimeConfig)
                {
                    new SqlCommandBuilder(adapter);
                    adapter.Update(dataSet, "RuntimeName");
                }
                else
                {
                    dataSet.WriteXml(this.RuntimeConfigStore, System.Data.XmlWriteMode.WriteSchema);
                }
            }

            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);
        }

        public void AddCertificate(GALRETIARuntimeCertificateInfo[] certInfo)
        {
            // Records certificate thumbprints for this service's runtime, resolved through
            // GetRuntimeIDGuid(RuntimeID). Each thumbprint updates its existing row or adds one.
            // When several certificates in the array are flagged default, the last one processed
            // ends up as the default.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);
            ControllingRuntimeDataDataSet dataSet = new ControllingRuntimeDataDataSet();
            XmlDataDocument xmlWFDataDoc = null;

            SqlConnection connection = null;
            SqlDataAdapter adapter = null;

            using (MutexObj lck = new MutexObj(this.storeLock2))
            {
                if (this.UseSQLStoreForRuntimeConfig)
                {
                    connection = new SqlConnection(this.RuntimeConfigStore);

                    // Only RuntimeCertificate is loaded in SQL mode. The runtime's Guid is
                    // resolved separately through GetRuntimeIDGuid, which reads RuntimeName
                    // itself.
                    adapter = new SqlDataAdapter("SELECT * FROM RuntimeCertificate", connection);
                    adapter.Fill(dataSet, "RuntimeCertificate");

                    // Associate the XmlDataDoc with the DataSet object.
                    xmlWFDataDoc = new XmlDataDocument(dataSet);
                }
                else
                {
                    xmlWFDataDoc = new XmlDataDocument(dataSet);

                    if (File.Exists(this.RuntimeConfigStore))
                    {
                        xmlWFDataDoc.Load(this.RuntimeConfigStore);
                    }
                    else
                    {
                        // Create directory if it does not exist
                        Directory.CreateDirectory(Path.GetDirectoryName(this.RuntimeConfigStore));
                    }
                }
                
                foreach (GALRETIARuntimeCertificateInfo newCert in certInfo)
                {
                    // A certificate passed as default first clears IsDefault on every certificate
                    // of this runtime, so only one default remains after the update below.
                    if (newCert.IsDefault == true)
                    {
                        // GetRuntimeIDGuid creates its own MutexObj over storeLock2 from inside
                        // this block and re-reads the runtime table. It throws when this service's
                        // runtime is not registered, which ends the call before anything is saved.
                        DataRow[] results = dataSet.RuntimeCertificate.Select(string.Format(CultureInfo.InvariantCulture, "RuntimeID = '{0}'", GetRuntimeIDGuid(RuntimeID).ToString()));

                        if (null != results)
                        {
                            foreach (DataRow item in results)
                            {
                                ControllingRuntimeDataDataSet.RuntimeCertificateRow certRow = (ControllingRuntimeDataDataSet.RuntimeCertificateRow)item;
                                if ((bool)certRow["IsDefault"] == true)
                                {
                                    // switch off the existing default
                                    certRow.BeginEdit();
                                    certRow["IsDefault"] = false;
                                    certRow.EndEdit();
                                }
                            }
                        }

                    }

                    ControllingRuntimeDataDataSet.RuntimeCertificateRow certInf = null;
                    // Rows are matched by runtime and thumbprint, and an existing row only has its
                    // IsDefault overwritten with the value passed.
                    DataRow[] instanceintances = dataSet.RuntimeCertificate.Select(string.Format(CultureInfo.InvariantCulture, "RuntimeID = '{0}' AND CertificateThumbprint = '{1}'",
                            GetRuntimeIDGuid(RuntimeID).ToString(), EscapeFilterValue(newCert.Thumbprint)));

                    if (instanceintances.Length > 0)
                    {
                        certInf = (ControllingRuntimeDataDataSet.RuntimeCertificateRow)instanceintances[0];
                        certInf.BeginEdit();
                        certInf["IsDefault"] = newCert.IsDefault;
                        certInf.EndEdit();
                    }
                    else
                    {
                        // No existing entry for this certificate, add a new one
                        certInf = dataSet.RuntimeCertificate.NewRuntimeCertificateRow();
                        certInf["CertificateThumbprint"] = newCert.Thumbprint;
                        // first certificate added, we default to the new one
                        if (0 == dataSet.RuntimeCertificate.Rows.Count)
                        {
                            certInf["IsDefault"] = true;
                        }
                        else
                        {
                            certInf["IsDefault"] = newCert.IsDefault;
                        }
                        // Stored as the Guid itself, while the lookups above compare against its
                        // string form in the filter.
                        certInf["RuntimeID"] = GetRuntimeIDGuid(RuntimeID);

                        dataSet.RuntimeCertificate.AddRuntimeCertificateRow(certInf);
                    }
                }

                
                // The SQL path writes only RuntimeCertificate. The XML path rewrites the whole
                // file, and in that mode the file also held RuntimeName.
                if (this.UseSQLStoreForRuntimeConfig)
                {
                    new SqlCommandBuilder(adapter);
                    adapter.Update(dataSet, "RuntimeCertificate");
                }
                else
                {
                    dataSet.WriteXml(this.RuntimeConfigStore, System.Data.XmlWriteMode.WriteSchema);
                }

            }

            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);


        }

        public GALRETIARuntimeCertificateInfo[] GetRuntimeCertificates()
        {
            // Lists this runtime's certificate rows and adds each one's display name and public
            // key, taken from the certificate that the thumbprint resolves to.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            ControllingRuntimeDataDataSet dataSet = new ControllingRuntimeDataDataSet();
            XmlDataDocument xmlWFDataDoc = null;

            SqlConnection connection = null;
            SqlDataAdapter adapter = null;
            GALRETIARuntimeCertificateInfo[] inf = null;

            using (MutexObj lck = new MutexObj(this.storeLock2))
            {
                if (this.UseSQLStoreForRuntimeConfig)
                {
                    connection = new SqlConnection(this.RuntimeConfigStore);

                    adapter = new SqlDataAdapter("SELECT * FROM RuntimeCertificate", connection);
                    adapter.Fill(dataSet, "RuntimeCertificate");

                    // Associate the XmlDataDoc with the DataSet object.
                    xmlWFDataDoc = new XmlDataDocument(dataSet);
                }
                else
                {
                    xmlWFDataDoc = new XmlDataDocument(dataSet);

                    if (File.Exists(this.RuntimeConfigStore))
                    {
                        xmlWFDataDoc.Load(this.RuntimeConfigStore);
                    }
                    else
                    {
                        // Create directory if it does not exist
                        Directory.CreateDirectory(Path.GetDirectoryName(this.RuntimeConfigStore));
                    }
                }

                // Select never returns null, so the result is always an array, empty when this
                // runtime has no certificates.
                DataRow[] results = dataSet.RuntimeCertificate.Select(string.Format(CultureInfo.InvariantCulture, "RuntimeID = '{0}'", GetRuntimeIDGuid(RuntimeID).ToString()));

                if (null != results)
                {
                    inf = new GALRETIARuntimeCertificateInfo[results.Length];
                    for(int i =0; i < results.Length; i++)
                    {
                        ControllingRuntimeDataDataSet.RuntimeCertificateRow row = (ControllingRuntimeDataDataSet.RuntimeCertificateRow)results[i];
                        inf[i] = new GALRETIARuntimeCertificateInfo();
                        // Both columns are unboxed directly, so they must be non-null in every row
                        // of this runtime.
                        inf[i].Thumbprint = (string)row["CertificateThumbprint"];
                        inf[i].IsDefault = (bool)row["IsDefault"];
                        // Each call runs GetLocalRuntimeInstance, which creates another MutexObj
                        // over storeLock2 and re-reads the runtime table while this method's own
                        // MutexObj is still open.
                        GetCertificateInfoFromThumbprint(ref inf[i]);
                    }
                }
            }

            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);
            return inf;
        }

        public void RemoveCertificate(GALRETIARuntimeCertificateInfo inf, bool bDeleteFromStore) 
        {
            // Deletes this runtime's rows for the given thumbprint and saves, then, when asked,
            // removes the certificate from the CurrentUser certificate store.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME);

            ControllingRuntimeDataDataSet dataSet = new ControllingRuntimeDataDataSet();
            XmlDataDocument xmlWFDataDoc = null;

            SqlConnection connection = null;
            SqlDataAdapter adapter = null;
            
            using (MutexObj lck = new MutexObj(this.storeLock2))
            {
                if (this.UseSQLStoreForRuntimeConfig)
                {
                    connection = new SqlConnection(this.RuntimeConfigStore);

                    adapter = new SqlDataAdapter("SELECT * FROM RuntimeCertificate", connection);
                    adapter.Fill(dataSet, "RuntimeCertificate");

                    // Associate the XmlDataDoc with the DataSet object.
                    xmlWFDataDoc = new XmlDataDocument(dataSet);
                }
                else
                {
                    xmlWFDataDoc = new XmlDataDocument(dataSet);

                    if (File.Exists(this.RuntimeConfigStore))
                    {
                        xmlWFDataDoc.Load(this.RuntimeConfigStore);
                    }
                    else
                    {
                        // Create directory if it does not exist
                        Directory.CreateDirectory(Path.GetDirectoryName(this.RuntimeConfigStore));
                    }
                }
                
                // Every row matching the runtime and thumbprint is deleted, not only the first. A
                // removed default is not replaced by another certificate.
                DataRow[] results = dataSet.RuntimeCertificate.Select(string.Format(CultureInfo.InvariantCulture, "RuntimeID = '{0}' AND CertificateThumbprint = '{1}'",
                    GetRuntimeIDGuid(RuntimeID).ToString(), EscapeFilterValue(inf.Thumbprint)));
                
                if (null != results) 
                {
                    foreach (DataRow row in results)
                    {
                        ControllingRuntimeDataDataSet.RuntimeCertificateRow certInfo = (ControllingRuntimeDataDataSet.RuntimeCertificateRow)row;
                        certInfo.Delete();
                    }
                }

                if (this.UseSQLStoreForRuntimeConfig)
                {
                    new SqlCommandBuilder(adapter);
                    adapter.Update(dataSet, "RuntimeCertificate");
                }
                else
                {
                    dataSet.WriteXml(this.RuntimeConfigStore, System.Data.XmlWriteMode.WriteSchema);
                }
            }

            // The store removal runs after the mutex block, and only once the rows were saved
            // without an exception. It targets the CurrentUser store of whichever account runs
            // this code.
            if( true == bDeleteFromStore ) 
            {
                CertificateHelper.DeleteCertificateFromStore(inf.Thumbprint, StoreLocation.CurrentUser);
            }

        }

        private void GetCertificateInfoFromThumbprint(ref GALRETIARuntimeCertificateInfo inf)
        {
            // Resolves this service's own runtime row to get the service name under which the
            // certificate is looked up.
            GALRETIAWorkflowRuntime rt = GetLocalRuntimeInstance(this.RuntimeID);
            string rtNm = rt.ServiceName;
            X509Certificate2 cert = CertificateHelper.GetCertificate(inf.Thumbprint, rtNm);
            if (null != cert)
            {
                inf.DisplayName = cert.FriendlyName;
                PublicKey key = cert.PublicKey;
                if (null != key && null != key.Key)
                {
                    // ToXmlString(false) exports only the public parameters. When no certificate
                    // is found, DisplayName and PublicKey keep their previous values.
                    inf.PublicKey = key.Key.ToXmlString(false);
                }
            }
        }
        
        protected override void OnStarted()
        {
            base.OnStarted();
        }

        protected override void OnStopped()
        {
            base.OnStopped();
        }

        private byte[] Protect(byte[] data)
        {
            try
            {
                // DPAPI with LocalMachine scope and additionalEntropy: any account on this machine
                // can unprotect the bytes given the same entropy, and the bytes cannot be
                // unprotected on another machine.
                return ProtectedData.Protect(data, additionalEntropy,
                                                    DataProtectionScope.LocalMachine);
            }
            catch (CryptographicException)
            {
                // When DPAPI throws CryptographicException, the input bytes are returned as they
                // are and stored unprotected.
                return data;
            }
        }

        private byte[] Unprotect(byte[] data)
        {
            try
            {
                return ProtectedData.Unprotect(data, additionalEntropy,
                                                    DataProtectionScope.LocalMachine);
            }
            catch (CryptographicException)
            {
                // Null tells the readers in GetDeployedWorkflow to leave the schedule's parameters
                // unset instead of deserializing.
                return null;
            }
        }

        /// <summary>
        /// Escapes a value for use inside a quoted DataTable filter expression
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            // Doubles each single quote so the value stays inside the quoted literal of a
            // DataTable filter; for example, it's becomes it''s. Null stays null, and
            // string.Format then renders it as an empty literal.
            return (null == value) ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Fixed entropy shared by Protect and Unprotect. Changing these bytes makes every stored
        /// parameter blob fail to unprotect, and readers then treat those schedules as having no
        /// parameters.
        /// </summary>
        private byte[] additionalEntropy = Encoding.ASCII.GetBytes("ADDITIONAL_ENTROPY_PLACEHOLDER");
        #endregion
    }
}
