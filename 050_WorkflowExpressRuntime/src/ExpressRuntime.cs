/*
 * Hosts a WCF workflow service in a console process, named by an optional first argument, and
 * rewrites each configured endpoint address to use that name. Main builds the service and its
 * host, attaches a workflow runtime extension, opens the host, then blocks on a manual-reset
 * handle. Only when the second argument is "AutoExit" does a background thread watch the
 * extension's workflow runtime. That thread sets the handle once a workflow completes or
 * terminates and no workflow stays loaded; otherwise the process waits indefinitely.
 */
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.Extensions;
using Obrotro.WorkflowStudio.Services.Security;
using Obrotro.WorkflowStudio.Services.WCFServiceTypes;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using System.Workflow.Runtime;
using System.Linq;


namespace WorkflowExpressRuntime
{
    class ExpressRuntime
    {
        static void Main(string[] args)
        {
            string serviceInstance = "WFSLocalHost";
            bool autoExitOnCompletion = false;
            // Arguments are positional: the first is the instance name, defaulting to
            // "WFSLocalHost", and the second turns on auto exit, compared case-insensitively.
            if ((args != null) && (args.Count() > 0))
                serviceInstance = args[0];

            if ((args != null) && (args.Count() > 1) && args[1].Equals("AutoExit", StringComparison.OrdinalIgnoreCase))
                autoExitOnCompletion = true;

            //Initializes the trace source used by the wf runtime
            TraceHelper.InitializeSource(LogNameConstants.RuntimeServiceLogFile, SourceNameConstants.RUNTIME);
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);
            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5000, new object[] { serviceInstance, -1 });

            WCFWorkflowService wcfService = new WCFWorkflowService(serviceInstance, -1);
            // Create a ServiceHost for the WCFWorkflowService instance.
            ServiceHost serviceHost = new ServiceHost(wcfService);
            try
            {
                // If the authorization manager is not an InternalSecurityHelper the cast gives
                // null; any exception here is traced with id 1002 and startup goes on.
                wcfService.SetInternalSecurityHelper(serviceHost.Authorization.ServiceAuthorizationManager as InternalSecurityHelper);
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, ex, 1002);
            }

            // Change the endpoints for the ServiceHost to use the serviceInstance name
            ServiceDescription serviceDescription = serviceHost.Description;
            List<ServiceEndpoint> newEndpointList = new List<ServiceEndpoint>();

            TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, 5500, null);

            foreach (ServiceEndpoint endpoint in serviceDescription.Endpoints)
            {
                EndpointAddress address = endpoint.Address;
                string newUri = address.Uri.OriginalString;
                TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, 5501, new object[] { newUri });

                newUri = newUri.Replace("WCFWorkflowService", serviceInstance);
                EndpointAddress newAddress = new EndpointAddress(new Uri(newUri), address.Identity, address.Headers, address.GetReaderAtMetadata(), address.GetReaderAtExtensions());
                ServiceEndpoint newEndpoint = new ServiceEndpoint(endpoint.Contract, endpoint.Binding, newAddress);
                newEndpointList.Add(newEndpoint);
            }
            // New endpoints are gathered first and swapped in afterwards so the collection is not
            // modified while it is being enumerated; this has to finish before Open.
            serviceDescription.Endpoints.Clear();
            foreach (ServiceEndpoint endpoint in newEndpointList)
            {
                serviceDescription.Endpoints.Add(endpoint);
            }

            if (serviceHost != null)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5002, null);
                //Set custom extension
                EventLog eventLog = new EventLog("Application");
                WorkflowRuntimeExtension myRuntimeExtension = new WorkflowRuntimeExtension(eventLog, -1, serviceInstance);
                // The extension must be added here, because the auto-exit setup below finds it by
                // type to reach its WorkflowRuntime.
                serviceHost.Extensions.Add(myRuntimeExtension);
                // Note: serviceHost.Open() is not wrapped in a try{} catch{} so that fault exceptions are not swallowed.
                serviceHost.Open();
            }

            // Set the application path for the AppDomain to Common Application Data
            string privatebin = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Obrotro\Workflow Studio\ReferenceAssemblies";
            AppDomain.CurrentDomain.AppendPrivatePath(privatebin);
           
            // Starts unsignalled and only the auto-exit thread sets it, so without AutoExit the
            // process never leaves the wait below.
            EventWaitHandle exiting = new EventWaitHandle(false, EventResetMode.ManualReset);

            // If in AutoExit mode, exit once completion is signalled
            if (autoExitOnCompletion)
            {
                Thread t = new Thread(new ParameterizedThreadStart(WaitForCompletion));
                // The array order must match the casts in WaitForCompletion: the handle at index
                // 0, the runtime at index 1.
                t.Start(new object[] { exiting, serviceHost.Extensions.Find<WorkflowRuntimeExtension>().WorkflowRuntime });
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
            exiting.WaitOne();
        }

        /// <summary>
        /// Sets the exit handle once a workflow has ended, completed or terminated, and no
        /// workflow is left loaded in the runtime.
        /// </summary>
        public static void WaitForCompletion(object data)
        {
            EventWaitHandle exitEvent = (EventWaitHandle)((object[])data)[0];
            WorkflowRuntime runtime = (WorkflowRuntime)((object[])data)[1];
            // The first completion or termination releases this wait, but only events raised after
            // these handlers are attached are seen.
            ManualResetEvent ended = new ManualResetEvent(false);
            runtime.WorkflowCompleted += delegate { ended.Set(); };
            runtime.WorkflowTerminated += delegate { ended.Set(); };
            ended.WaitOne();
            // Polls once a second so that workflows still loaded after the first one ends can
            // finish before exit is signalled.
            while (runtime.GetLoadedWorkflows().Count > 0)
                Thread.Sleep(1000);
            exitEvent.Set();
        }

    }

}
