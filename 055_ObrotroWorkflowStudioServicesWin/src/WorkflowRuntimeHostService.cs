/*
 * Runs one named instance of the workflow runtime as a Windows service that hosts a WCF workflow
 * service. The constructor captures the instance name, the instance id string and whether the
 * instance also listens on the default channel. OnStart builds the service and host and copies
 * each configured endpoint with the instance name put into its URL. It keeps the original
 * endpoints only for the default-channel instance, attaches the runtime extension and opens the
 * host. A background thread then records the instance in the runtime data store and logs the
 * account it runs under. OnStop closes the host that OnStart opened.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using System.Security.Principal;

using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Description;

using System.Globalization;

using Obrotro.WorkflowStudio.Helpers;

using System.Configuration;

using Obrotro.WorkflowStudio.Services.WorkflowContracts;

using Obrotro.WorkflowStudio.Services.WindowsService;
using Obrotro.WorkflowStudio.Services.WCFServiceTypes;

using System.Threading;
using Obrotro.WorkflowStudio.Services.Extensions;
using Obrotro.WorkflowStudio.Services.WWFServices;
using Obrotro.WorkflowStudio.Services.Security;

using System.Configuration.Install;
using Microsoft.Win32;


namespace Obrotro.WorkflowStudio.Services.WindowsService
{
    public class WorkflowRuntimeHostService : ServiceBase
    {
        private IContainer components;
        /// <summary>
        /// Created and opened in OnStart, and closed in OnStop when set.
        /// </summary>
        ServiceHost serviceHost;
        /// <summary>
        /// instance name
        /// </summary>
        string instanceName;
        /// <summary>
        /// instance id = 1
        /// </summary>
        string instanceID;
        /// <summary>
        /// flag: support invoke with default address
        /// </summary>
        bool listenOnDefaultChannel;



        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is released only on explicit disposal, and only if it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initalize
        /// </summary>
        private void InitializeComponent()
        {

            this.ServiceName = "WorkflowRuntimeHostService";
        }

        /// <summary>
        /// contructor
        /// </summary>
        public WorkflowRuntimeHostService()
        {
            // This constructor leaves the instance name and id empty and the default channel off.
            InitializeComponent();

            // Initalize properties.
            this.serviceHost = null;
            this.instanceName = "";
            this.instanceID = "";
            this.listenOnDefaultChannel = false;
            
        }

        /// <summary>
        /// contructor
        /// </summary>
        /// <param name="serviceName"></param>
        /// <param name="instanceID"></param>
        /// <param name="bDefault"></param>
        public WorkflowRuntimeHostService(string serviceName, string instanceID, bool bDefault)
        {

            // InitializeComponent still sets the fixed ServiceName. The per-instance name is kept
            // separately in instanceName, and that name is what goes into endpoint URLs and the
            // data store.
            InitializeComponent();
            // Initalize properties.
            this.serviceHost = null;
			// Kept as a string: OnStart parses it leniently, while GetServiceInfo uses
			// Int32.Parse, which throws on a non-numeric id.
			this.instanceID = instanceID;
            this.instanceName = serviceName;


            this.listenOnDefaultChannel = bDefault;

        }





        /// <summary>
        /// Create the data storage service for the given runtime id.
        /// </summary>
        /// <returns></returns>
        protected static RuntimeDataStorageService GetRuntimeDataStorageService(string runtimeID)
        {

            // Uses the same XML/SQL selection and fallbacks as
            // ServiceInstallHelpers.GetRuntimeDataStorageService, with two differences. It reads
            // this process's own appSettings and traces each choice. It also passes runtimeID to
            // the store constructor.
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            string storeType = ConfigurationManager.AppSettings[EnglishOnly.AppSetting_RuntimeDataStoreFormat];
            bool bUseXML = false;
            string storeLocation = "";

            // A missing or non-SQL format selects XML, with a blank location falling back to a
            // folder under CommonApplicationData.
            if (storeType == null || String.Compare(storeType, EnglishOnly.AppSettingValue_SQL, System.StringComparison.OrdinalIgnoreCase) != 0)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, (int)EventLogIds.RUNTIME.RuntimeUsingXMLStore);

                bUseXML = true;

                // Name of folder where the files XML files are to be stored.
                storeLocation = ConfigurationManager.AppSettings[EnglishOnly.AppSetting_RuntimeDataStoreLocation];
                if (storeLocation == null || (storeLocation.Trim().Length == 0))
                {
                    storeLocation = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + EnglishOnly.STORE_FOLDER;
                }
                else
                {
                    storeLocation = Obrotro.WorkflowStudio.Helpers.Helpers.GetDefaultPath(storeLocation);
                }

                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, (int)EventLogIds.RUNTIME.RuntimeDataStorage, storeLocation);

            }
            else
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, (int)EventLogIds.RUNTIME.RuntimeUsingSQLStore);
                bUseXML = false;
                // Name of connection string in configuartion file.
                storeLocation = ConfigurationManager.AppSettings[EnglishOnly.AppSetting_RuntimeDataStoreLocation];
                // In SQL mode, only a missing setting falls back to the default connection-string
                // name.
                if (storeLocation == null)
                {
                    storeLocation = EnglishOnly.CONNECTION_STRING;
                }
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, (int)EventLogIds.RUNTIME.RuntimeDataStorage, storeLocation);
            }

            string configStoreType = ConfigurationManager.AppSettings[EnglishOnly.AppSetting_ConfigurationDataStoreFormat];
            bool bConfigUseXML = false;
            string configStoreLocation = "";

            if (configStoreType == null || String.Compare(configStoreType, EnglishOnly.AppSettingValue_SQL, System.StringComparison.OrdinalIgnoreCase) != 0)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, (int)EventLogIds.RUNTIME.ConfigurationUsingXMLStore);

                bConfigUseXML = true;

                // Name of folder where the files XML files are to be stored.
                configStoreLocation = ConfigurationManager.AppSettings[EnglishOnly.AppSetting_ConfigurationDataStoreLocation];
                if (configStoreLocation == null || (configStoreLocation.Trim().Length == 0))
                {
                    configStoreLocation = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + EnglishOnly.CONFIGURATIONSTORE_FILENAME;
                }
                else
                {
                    configStoreLocation = Obrotro.WorkflowStudio.Helpers.Helpers.GetDefaultPath(configStoreLocation);
                }

                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, (int)EventLogIds.RUNTIME.ConfigurationDataStorage, configStoreLocation);

            }
            else
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, (int)EventLogIds.RUNTIME.ConfigurationUsingSQLStore);
                bConfigUseXML = false;
                // Name of connection string in configuartion file.
                configStoreLocation = ConfigurationManager.AppSettings[EnglishOnly.AppSetting_ConfigurationDataStoreLocation];
                if (configStoreLocation == null)
                {
                    configStoreLocation = EnglishOnly.CONNECTION_STRING;
                }
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, (int)EventLogIds.RUNTIME.ConfigurationDataStorage, configStoreLocation);
            }

            // The flags mean "use SQL", so they are negated, and the configuration store pair
            // comes before the runtime store pair.
            RuntimeDataStorageService dataStorage = new RuntimeDataStorageService(!bConfigUseXML, configStoreLocation, !bUseXML, storeLocation, runtimeID);
            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            return dataStorage;
        }





        /// <summary>
        /// Get the row in the database for this instance
        /// </summary>
        /// <returns></returns>
        protected GALRETIAWorkflowRuntime GetServiceInfo()
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);
			
			// Looks up this instance's stored runtime record by its id. It creates the record if
			// there is none and writes it back only when something has changed.
			RuntimeDataStorageService dataStore = GetRuntimeDataStorageService(this.instanceID);

            if (dataStore == null)
            {
				TraceHelper.TraceError(SourceNameConstants.RUNTIME, (int)EventLogIds.RUNTIME.DataSourceFailedInit);
                return null;
            }
            
			GALRETIAWorkflowRuntime myListener = dataStore.GetLocalRuntimeInstance(this.instanceID);

            string serviceName = this.instanceName;
			
            if (myListener != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, (int)EventLogIds.RUNTIME.ListenerSettingsFound, serviceName);
            }
            else
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, (int)EventLogIds.RUNTIME.ListenerSettingsNotFound, serviceName);
            }

            // Update the database
            string thisuser = Environment.UserDomainName + "\\" + Environment.UserName;

            // On a first start no record exists. The new record takes this machine, the instance
            // name and the numeric id, and throws if instanceID is not a number.
            if (myListener == null)
            {
                myListener = new GALRETIAWorkflowRuntime();

                // Fill out the info using the this.instanceName;
                myListener.ServerName = System.Environment.MachineName;
                myListener.ServiceName = serviceName;
				myListener.WindowsServiceId = Int32.Parse(this.instanceID, CultureInfo.InvariantCulture);

            }

            // The stored flags hold only ListenOnDefaultChannel, taken from the constructor
            // argument, so any other bits in a stored record count as a mismatch.
            RuntimeFlags flags = 0;

            if (this.listenOnDefaultChannel)
            {
                flags |= RuntimeFlags.ListenOnDefaultChannel;
            }

            if (
                (myListener.ServiceUsername == null) ||
                (myListener.ServiceUsername.Equals(thisuser) == false) ||
                (myListener.ServiceName != serviceName)  ||
                (myListener.RuntimeFlags != flags)
            )
            {
                myListener.ServiceUsername = thisuser;
                myListener.ServiceName = serviceName;
                myListener.RuntimeFlags = flags;
                dataStore.AddRuntime(myListener);
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);

            return myListener;
        }


        /// <summary>
        /// OnStart
        /// </summary>
        /// <param name="args"></param>
        protected override void OnStart(string[] args)
        {
            TraceHelper.InitializeSource(LogNameConstants.RuntimeServiceLogFile, SourceNameConstants.RUNTIME);
            TraceHelper.StartActivity(SourceNameConstants.RUNTIME, (int)KnownTaskIds.ServiceStart);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);


            string serviceName = instanceName;

            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, (int)EventLogIds.RUNTIME.InstanceDetails, serviceName, instanceID);
			
			int id;
			// A non-numeric instanceID leaves id at 0 rather than failing the start.
			int.TryParse(this.instanceID, out id);

            //setup for invoking with default address
            WCFWorkflowService service = new WCFWorkflowService(serviceName, id);

            // The host wraps this single service object, so every request reaches the same
            // instance.
            this.serviceHost = new ServiceHost(service);

            // Create the Service Authorization Manager 
            try
            {
                // The service needs the host's authorization manager as an InternalSecurityHelper.
                // If the cast fails, the error is traced and start-up continues without it.
                service.SetInternalSecurityHelper((InternalSecurityHelper)serviceHost.Authorization.ServiceAuthorizationManager);
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, ex, (int)EventLogIds.RUNTIME.ErrorSettingAuthManager);
            }

            ServiceDescription sd = this.serviceHost.Description;

            List<ServiceEndpoint> replacedEndpoints = new List<ServiceEndpoint>();
            TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, (int)EventLogIds.RUNTIME.RuntimeEndpoints);
            // New endpoints are collected first and added after the loop, because sd.Endpoints
            // cannot be changed while it is being enumerated.
            foreach (ServiceEndpoint endpoint in sd.Endpoints)
            {
                // For each endpoint contract, we use as new address URL,
                // where the instance name is the suffix of the URL 
				        EndpointAddress address = endpoint.Address;
                string svcURL = address.Uri.OriginalString;
                TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, (int)EventLogIds.RUNTIME.RuntimeEndpointURI, svcURL);
                // The placeholder service name in the configured URL is replaced by the instance
                // name, so each instance gets its own address.
                svcURL = svcURL.Replace(EnglishOnly.WCF_SERVICE_NAME, serviceName);
              

                // The copy keeps the original identity, headers and metadata/extension readers,
                // and changes only the URI.
                EndpointAddress epNEW = new EndpointAddress(new Uri(svcURL), address.Identity, address.Headers, address.GetReaderAtMetadata(), address.GetReaderAtExtensions());
                ServiceEndpoint endpointNEW = new ServiceEndpoint(endpoint.Contract, endpoint.Binding, epNEW);

                replacedEndpoints.Add(endpointNEW);
            }

            //by default, we don't support invoking with default address
            //so we need to set up the settings for invoking with default address here
            //default, no default channel
            if (!listenOnDefaultChannel)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, (int)EventLogIds.RUNTIME.RuntimeNoDefaultChannels, this.ServiceName);
                // Non-default instances drop the configured shared endpoints and keep only their
                // instance-specific ones. The default instance keeps both sets.
                sd.Endpoints.Clear();
            }
            else //with default channel
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, (int)EventLogIds.RUNTIME.RuntimeShareDefaultChannels, this.ServiceName);
            }

            foreach (ServiceEndpoint endpoint in replacedEndpoints)
            {
                // Add this endpoint to ones current in the service
                sd.Endpoints.Add(endpoint);
            }

            if (serviceHost != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, (int)EventLogIds.RUNTIME.RuntimeRegisterEvent);
                
                // The extension gets the service's event log, the numeric id and the instance
                // name, and it is added before Open.
                WorkflowRuntimeExtension runtimeExtension = new WorkflowRuntimeExtension(EventLog, id, serviceName);
                serviceHost.Extensions.Add(runtimeExtension);
                // Open takes place on the service start path, so a failure to open propagates out
                // of OnStart.
                serviceHost.Open();
            }

         

            // separate thread，does not block the ui
            Thread initTask = new Thread(() => DoInitializationTasks());
            // Data store access and identity checks run on a separate thread so OnStart can return
            // without waiting on them. Their exceptions are caught inside DoInitializationTasks.
            initTask.Start();

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);

        }

        /// <summary>
        /// DoInitializationTasks
        /// </summary>
        protected void DoInitializationTasks()
        {
            try
            {
                // Fetch the info from the DB and assert if we need to update it.
                GALRETIAWorkflowRuntime listenerInfo = GetServiceInfo();
                // A missing record is only logged. The host opened in OnStart keeps running.
                if (listenerInfo == null)
                {
                    TraceHelper.TraceError(SourceNameConstants.RUNTIME, (int)EventLogIds.RUNTIME.NoRuntimeInstanceFound);
                }

                WindowsIdentity identity = WindowsIdentity.GetCurrent();

                if (null != identity)
                {
                    TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, (int)EventLogIds.RUNTIME.AccountRunAsIdentity, identity.Name);

                    // OS version 5.1 running under the system account is reported as an
                    // unsupported configuration, and the service is not stopped.
                    if ((identity.IsSystem) && (System.Environment.OSVersion.Version.Major == 5) && (System.Environment.OSVersion.Version.Minor == 1))
                    {
                        // WinXP does not support running a service as network service.
                        TraceHelper.TraceEvent(SourceNameConstants.RUNTIME, TraceEventType.Error, (int)EventLogIds.RUNTIME.UnsupportedRunAsSystem, ServiceName);
                    }
                }

                TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            }
            catch (Exception exception)
            {
                // Any failure in this background work, including a non-numeric instance id in
                // GetServiceInfo, is traced as a start failure and not rethrown.
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, exception, (int)EventLogIds.RUNTIME.ServiceStartFailed);
            }

        }

        /// <summary>
        /// OnStop
        /// </summary>
        protected override void OnStop()
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);
            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, (int)EventLogIds.RUNTIME.ServiceStop, this.instanceName, this.instanceID);

            // Close the ServiceHost.

            if (serviceHost != null)
            {
              
                // Null when OnStart never created the host, in which case there is nothing to
                // close.
                serviceHost.Close();
            }


            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            // Ends the tracing activity begun in OnStart.
            TraceHelper.StopActivity(SourceNameConstants.RUNTIME, (int)KnownTaskIds.ServiceStop);
        }
    }

    
}
