/*
 * Hosts a Windows Workflow Foundation runtime as a WCF service-host extension. When attached, it
 * builds a WorkflowRuntime and adds services chosen from appSettings: data exchange, tracking,
 * subscription, optional SQL or XML tracking, SQL or file persistence, event-log tracking, file
 * workflow storage and a runtime data store. It then hooks an assembly resolver and starts the
 * runtime. The resolver answers assembly-load misses by asking the runtime data store service that
 * Attach creates, so that service is state shared between the two. Detach unhooks the resolver and
 * stops the runtime, and Dispose releases it. A runtime ID of -1 forces file-based runtime storage
 * in a subfolder named after the runtime.
 */
using System;
using System.Collections.Specialized;
using System.ServiceModel;
using System.Workflow.Activities;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;
using System.Workflow.Runtime.Tracking;
using System.Diagnostics;
using System.IO;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.WWFServices;
using System.Configuration;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using System.Workflow.ComponentModel.Serialization;
using System.Reflection;

namespace Obrotro.WorkflowStudio.Services.Extensions
{
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;
    using Obrotro.WorkflowStudio.Common;

    /// <summary>
    /// Attached to a ServiceHostBase, which calls Attach and Detach; the runtime only exists
    /// between Attach and Dispose.
    /// </summary>
    public class WorkflowRuntimeExtension : IExtension<ServiceHostBase>, IDisposable
    {
        /// <summary>
        /// Created in Attach rather than the constructor, so it is null until the extension is
        /// attached.
        /// </summary>
        private WorkflowRuntime workflowRuntime;
        /// <summary>
        /// Assigned near the end of Attach; appDomain_AssemblyResolve calls it to look up deployed
        /// workflow assemblies.
        /// </summary>
        private RuntimeDataStorageService runtimeDataStoreService;
        /// <summary>
        /// Passed to the event-log tracking service when that service is enabled.
        /// </summary>
        private EventLog eventLog;
        /// <summary>
        /// The value -1 has special meaning in Attach: it forces a file-based runtime store and
        /// passes the runtime name to the storage services.
        /// </summary>
        private int runtimeID;
        /// <summary>
        /// Only used when runtimeID is -1, to name the storage subfolder and the workflow storage
        /// service.
        /// </summary>
        private string runtimeName;

        public WorkflowRuntime WorkflowRuntime
        {
            get { return this.workflowRuntime; }
        }

        /// <summary>
        /// Serializes resolve lookups, because AssemblyResolve can be raised on any thread that
        /// fails to load an assembly.
        /// </summary>
        private object extLock = new object();
        
        /// <summary>
        /// Only stores the arguments; the runtime and its services are built later, in Attach.
        /// </summary>
        public WorkflowRuntimeExtension(EventLog eventLog, int rtID, string rtName)
        {
            this.workflowRuntime = null;
            this.eventLog = eventLog;
            this.runtimeID = rtID;
            this.runtimeName = rtName;
        }

        /// <summary>
        /// First asks the runtime data store for a deployed workflow whose strong name equals the
        /// requested one, and loads it by LoadFile from the recorded path. Failing that, it
        /// refreshes AssemblyResolver and loads by LoadFrom from its name-to-path dictionary. A
        /// null return tells the AppDomain the assembly was not resolved here.
        /// </summary>
        public System.Reflection.Assembly appDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            System.Reflection.Assembly asm = null;
            //Invoke a method on the runtime data store service to find out if the strongnamed assembly for the workflow type is available
            lock (extLock)
            {
                // The request wraps exactly one DeployedWorkflowsInRuntime holding a one-element
                // name array set to the full requested assembly name.
                GetDeployedWorkflowRequest request = new GetDeployedWorkflowRequest();
                DeployedWorkflowsInRuntime[] workflowinRuntime = new DeployedWorkflowsInRuntime[1];
                DeployedWorkflowsInRuntime wfinRuntime = new DeployedWorkflowsInRuntime();
                wfinRuntime.WorkflowStrongName = new string[1];
                wfinRuntime.WorkflowStrongName[0] = args.Name;
                workflowinRuntime[0] = wfinRuntime;
                request.Workflows = workflowinRuntime;
                GetDeployedWorkflowResponse requestResponse = this.runtimeDataStoreService.GetDeployedWorkflow(request, this.runtimeID);
                // Only the first returned deployed instance is used, even if several match.
                if (requestResponse.DeployedWorkflowInstance != null && requestResponse.DeployedWorkflowInstance.Length > 0)
                {
                    //Load the workflow assembly from workflow path.
                    asm = System.Reflection.Assembly.LoadFile(requestResponse.DeployedWorkflowInstance[0].WorkflowPath);
                }
                else
                {
                    //Invoke a refresh of the assemblyresolver to determine if the assembly has been installed in the GAC after this service started.
                    AssemblyResolver.Instance.Refresh();
                    //Check in the <stronganame, assemblyfilepath> dictionary of assemblyresolver.
                    if (AssemblyResolver.Instance.AsmDictionary.ContainsKey(wfinRuntime.WorkflowStrongName[0]))
                    {
                        //Load the assembly from the assembly path.
                        asm = System.Reflection.Assembly.LoadFrom(AssemblyResolver.Instance.AsmDictionary[wfinRuntime.WorkflowStrongName[0]]);
                    }
                }
            }
            // Stays null when neither the data store nor the resolver dictionary knows the name.
            return asm;
        }
        

        /// <summary>
        /// When the runtime service opens, open and start up the workflow runtime, and load data services.
        /// </summary>
        /// <param name="owner"></param>
        void IExtension<ServiceHostBase>.Attach(ServiceHostBase owner)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);
            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5035);

            // Every service below is added before StartRuntime, because the runtime rejects core
            // services such as persistence and tracking once it is running.
            this.workflowRuntime = new WorkflowRuntime();
            if (this.workflowRuntime == null)
            {
                TraceHelper.TraceCritical(SourceNameConstants.RUNTIME, 4000);
                return;
            }

            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5036);
            // Registered before any local services are added to it, so activities can exchange
            // data with the host.
            ExternalDataExchangeService dataService = new ExternalDataExchangeService();
            this.workflowRuntime.AddService(dataService);

            //Add in-box tracking service
            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5037);
            TrackingEventService trackingEventService = new TrackingEventService();
            this.workflowRuntime.AddService(trackingEventService);
            //Add the subscription monitoring service to the Workflow runtime
            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5038);

            SubscriptionService subscriptionService = new SubscriptionService();
            this.workflowRuntime.AddService(subscriptionService);

            // is the SQL tracking service enabled?
            NameValueCollection settings = ConfigurationManager.AppSettings;
            // SQL tracking is added only when this key equals "Use", ignoring case; a missing key
            // or any other value leaves it out.
            string sqlTrackingService = settings["SqlTrackingService0"];
            if ((sqlTrackingService != null) &&
               (string.Compare(sqlTrackingService, "Use", true) == 0))
            {
                // load the connection string
                string sqlTrackingConnectionString = "";
                // Without an explicit connection string, the default targets a local
                // WorkflowTrackingStore database with Windows authentication.
                if (settings["SqlTrackingDBConnection0"] != null)
                    sqlTrackingConnectionString = settings["SqlTrackingDBConnection0"];
                else
                    sqlTrackingConnectionString = "Initial Catalog=WorkflowTrackingStore;Data Source=localhost;Integrated Security=SSPI;";

                // create the tracking service
                SqlTrackingService sqlTrackingService1 = new SqlTrackingService(sqlTrackingConnectionString);

                // The same variable is reused for the transactional flag; only "False", in any
                // case, turns transactions off, and any other value keeps the service default.
                sqlTrackingService = settings["SqlTrackingService0_Transactional"];
                if ((sqlTrackingService != null) &&
                    (string.Compare(sqlTrackingService, "False", true) == 0))
                {
                    sqlTrackingService1.IsTransactional = false;
                }

                // add it to the WorkflowRuntime
                workflowRuntime.AddService(sqlTrackingService1);
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5039, sqlTrackingConnectionString);
            }


            // XML tracking is on whenever this key is non-blank; the value is resolved through
            // GetDefaultPath and tagged with runtimeID.
            string xmlTrackingService = settings["XMLTrackingService"];
            if (xmlTrackingService != null && xmlTrackingService.Trim().Length > 0)
            {
                xmlTrackingService = Helpers.Helpers.GetDefaultPath(xmlTrackingService);
                XMLTrackingService xmlTrackingService1 = new XMLTrackingService(xmlTrackingService, runtimeID);
                workflowRuntime.AddService(xmlTrackingService1);
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5040, xmlTrackingService, runtimeID);
            }

            // is the SQL persistence service enabled?
            string sqlPersistenceService = settings["SqlPersistenceService0"];
            // SQL persistence and file persistence are mutually exclusive: the file option is only
            // read when SQL persistence is not set to "Use".
            if ((sqlPersistenceService != null) && (string.Compare(sqlPersistenceService, "Use", true) == 0))
            {
                // load the connection string
                string sqlPersistenceConnectionString = "";
                if (settings["SqlPersistenceDBConnection0"] != null)
                    sqlPersistenceConnectionString = settings["SqlPersistenceDBConnection0"];
                else
                    sqlPersistenceConnectionString = "Initial Catalog=WorkflowPersistenceStore;Data Source=localhost;Integrated Security=SSPI;";


                // create the addition service
                bool unloadOnIdle = true;
                // Passed as the instance ownership duration, so a loaded instance's lock never
                // expires on its own.
                TimeSpan expireRunningAfter = TimeSpan.MaxValue;
                // The service checks for expired timers every two minutes.
                TimeSpan loadingInterval = new TimeSpan(0, 2, 0);

                // Using constructor to retain backwards compatibility
                SqlWorkflowPersistenceService sqlPersistence = new SqlWorkflowPersistenceService(sqlPersistenceConnectionString, unloadOnIdle, expireRunningAfter, loadingInterval);

                // add it to the WorkflowRuntime
                workflowRuntime.AddService(sqlPersistence);
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5041, sqlPersistenceConnectionString);
            }

                //is the FileBasedPersistence service enabled?
            else
            {

                // A missing or blank directory here leaves the runtime with no persistence service
                // at all.
                string filePersistenceDirectory = settings["FilePersistenceDirectory"];
                if (filePersistenceDirectory != null && filePersistenceDirectory.Trim().Length > 0)
                {
                    filePersistenceDirectory = Helpers.Helpers.GetDefaultPath(filePersistenceDirectory);
                    FilePersistenceService filePersistenceService = new FilePersistenceService(true, filePersistenceDirectory);
                    workflowRuntime.AddService(filePersistenceService);
                    TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5042, filePersistenceDirectory);
                }
            }

            string eventLogTrackingService = settings["EventLogTrackingService0"];
            // Event-log tracking is on by default: it is skipped only when the key equals
            // "DontUse", ignoring case, so a missing key still enables it.
            if (eventLogTrackingService == null || string.Compare(eventLogTrackingService, "DontUse", StringComparison.OrdinalIgnoreCase) != 0)
            {
                // <add key="EventLogTrackingService0" value="DontUse|Activity|All"/>
                bool allworkflows = false;
                // Only "All" tracks all workflows; "Activity", any other value or a missing key
                // gives false, since comparing null with "All" is non-zero.
                if (String.Compare(eventLogTrackingService, "All", StringComparison.OrdinalIgnoreCase) == 0)
                    allworkflows = true;

                EventLogTrackingService eventLogService1 = new EventLogTrackingService(this.eventLog, allworkflows);
                workflowRuntime.AddService(eventLogService1);
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5043);
            }

            // Stays null for any runtime ID other than -1, so only the -1 runtime passes its name
            // to the storage service.
            string rtName = null;
            if (runtimeID == -1)
            {
                rtName = this.runtimeName;
            }

            FileWorkflowStorageService workflowStorageService = new FileWorkflowStorageService(rtName);
            workflowRuntime.AddService(workflowStorageService);
            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5044);


            //Setup file\SQL based runtime store service with workflow runtime
            //Check whether we are using SQL or file as a storage for Data Service
            string el = settings["RuntimeDataStoreFormat"];
            bool enableLocalStoreService = false;
            string runtimeConnectionString = "";
            // File storage is used when the format is absent or not "SQL"; a runtime ID of -1
            // forces file storage even when "SQL" is configured.
            if (el == null || string.Compare(el, "SQL", true) != 0 || this.runtimeID == -1)
            {
                //its not SQL then by default it must be file based
                enableLocalStoreService = true;
                runtimeConnectionString = settings["RuntimeDataStoreLocation"];
                if (runtimeConnectionString == null || runtimeConnectionString.Trim().Length == 0)
                {
                    // The default store folder sits under the machine-wide CommonApplicationData
                    // folder and ends with a separator, so it is read as a directory.
                    runtimeConnectionString = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\Obrotro\Workflow Studio\Store\";
                }
                else
                {
                    runtimeConnectionString = Helpers.Helpers.GetDefaultPath(runtimeConnectionString);
                }

                if (this.runtimeID == -1)
                {
                    // Appends the runtime name as a subfolder with a trailing separator, so the -1
                    // runtime keeps its own store.
                    runtimeConnectionString = runtimeConnectionString + "\\" + this.runtimeName + "\\";
                }

                // Because the path ends with a separator, GetDirectoryName returns the store
                // folder itself; for example, "C:\Data\Store\" gives "C:\Data\Store", which is
                // created if missing.
                string runtimeDir = System.IO.Path.GetDirectoryName(runtimeConnectionString);
                if (!Directory.Exists(runtimeDir))
                {
                    Directory.CreateDirectory(runtimeDir);
                    TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5051, runtimeDir);
                }

                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5046, runtimeConnectionString);
            }
            else
            {
                enableLocalStoreService = false;
                runtimeConnectionString = settings["RuntimeDataStoreLocation"];
                // Only a missing key falls back to the default; an empty value is passed through
                // as is.
                if (runtimeConnectionString == null)
                {
                    runtimeConnectionString = "Initial Catalog=WorkflowRuntimeStore;Data Source=localhost;Integrated Security=SSPI;";
                }

                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5047, runtimeConnectionString);
            }

            //Check wheter we are using SQL or file as storage for configuration store
            el = settings["ConfigurationDataStoreFormat"];
            bool enableLocalConfigStoreService = false;
            string configStoreConnectionString = "";
            // Unlike the runtime store, the configuration store has no override for runtime ID -1.
            if (el == null || string.Compare(el, "SQL", true) != 0)
            {
                //its not SQL then by default it must be file based
                enableLocalConfigStoreService = true;
                configStoreConnectionString = settings["ConfigurationDataStoreLocation"];
                if (configStoreConnectionString == null || configStoreConnectionString.Trim().Length == 0)
                {
                    // Here the default names a file, ConfigDataStore.xml, not a folder.
                    configStoreConnectionString = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\Obrotro\Workflow Studio\Store\ConfigDataStore.xml";
                }
                else
                {
                    configStoreConnectionString = Helpers.Helpers.GetDefaultPath(configStoreConnectionString);
                }

                // For a file path, GetDirectoryName yields the containing folder, which is created
                // so the XML file can be written there.
                string configStoreDir = System.IO.Path.GetDirectoryName(configStoreConnectionString);
                if (!Directory.Exists(configStoreDir))
                {
                    Directory.CreateDirectory(configStoreDir);
                    TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5051, configStoreDir);
                }

                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5048, configStoreConnectionString);
            }
            else
            {
                enableLocalConfigStoreService = false;
                configStoreConnectionString = settings["ConfigurationDataStoreLocation"];
                if (configStoreConnectionString == null)
                {
                    // The default SQL configuration store uses the same WorkflowRuntimeStore
                    // catalog as the default SQL runtime store.
                    configStoreConnectionString = "Initial Catalog=WorkflowRuntimeStore;Data Source=localhost;Integrated Security=SSPI;";
                }

                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5049, configStoreConnectionString);
            }

            // Detach removes this handler with a new delegate, which works because delegates
            // compare equal by target and method.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(appDomain_AssemblyResolve);
            // The flags are inverted here: the constructor gets true for a SQL store and false for
            // a file store; the runtime ID is passed as a string.
            runtimeDataStoreService = new RuntimeDataStorageService(!enableLocalConfigStoreService, configStoreConnectionString, !enableLocalStoreService, runtimeConnectionString, this.runtimeID.ToString());
            this.workflowRuntime.AddService(runtimeDataStoreService);
            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5045);


            //Register the C# folder activities surrogates needed for WCF 3.5
            ActivitySurrogateSelector.Default.ChainSelector(new PSObjectSurrogateSelector());
            // ChainSelector runs on the shared Default selector, so these surrogates apply to
            // serialization for every runtime in the AppDomain.
            ActivitySurrogateSelector.Default.ChainSelector(new PSObjectCollectionSurrogateSelector());

            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5050);
            // Starting happens last, so every configured service is registered before any workflow
            // runs.
            workflowRuntime.StartRuntime();
            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
        }

        /// <summary>
        /// Relies on Attach having created the runtime; the resolver is removed before the runtime
        /// stops.
        /// </summary>
        void IExtension<ServiceHostBase>.Detach(ServiceHostBase owner)
        {
            AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(appDomain_AssemblyResolve);
            this.workflowRuntime.StopRuntime();
        }

        /// <summary>
        /// Relies on Attach having created the runtime.
        /// </summary>
        public void Dispose()
        {
            this.workflowRuntime.Dispose();
        }
    }
}
