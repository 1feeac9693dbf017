/*
 * Starts a self-hosted WCF workflow service under a caller-chosen instance name. It builds the
 * service and host, gives the service the host's authorization manager, and rewrites every
 * configured endpoint address so that the text "WCFWorkflowService" becomes the instance name. It
 * then attaches a runtime extension that writes to the Application event log and opens the host.
 * Finally, it adds a shared reference-assemblies folder to the current AppDomain's probing path.
 */
using System;
using System.ServiceModel;
using System.Collections.Generic;
using System.ServiceModel.Description;
using Obrotro.WorkflowStudio.Services.WCFServiceTypes;
using System.Diagnostics;
using Obrotro.WorkflowStudio.Services.Extensions;
using Obrotro.WorkflowStudio.Services.Security;
using Obrotro.WorkflowStudio.Helpers;


namespace Obrotro.WorkflowStudio.WFSDesignerRuntimeHelper
{
    public static class RuntimeHelper
    {
        public static void StartExpressRuntime(string instanceName)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);

            TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5000, instanceName, -1);
            // The host wraps this one service object, so calls go to this single instance; the
            // same -1 is passed to WorkflowRuntimeExtension below.
            WCFWorkflowService wcfDevService = new WCFWorkflowService(instanceName, -1);

            //Create Service Host
            ServiceHost devHost = new ServiceHost(wcfDevService);

            try
            {
                // A direct cast: if the authorization manager is another type,
                // InvalidCastException is traced with id 1002 and startup continues without the
                // helper being set.
                wcfDevService.SetInternalSecurityHelper((InternalSecurityHelper)devHost.Authorization.ServiceAuthorizationManager);
            }
            catch (Exception exc)
            {
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, exc, 1002);
            }

            //Get the Service Description
            ServiceDescription description = devHost.Description;


            // Replacements are collected here because the endpoint collection cannot be modified
            // while the foreach below enumerates it.
            List<ServiceEndpoint> removedReplacedEndPointList = new List<ServiceEndpoint>();
            TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, 5500, null);
            //Go thourgh the Endpoints
            foreach (ServiceEndpoint endpoint in description.Endpoints)
            {

                //Get the endpoints adress
                EndpointAddress address = endpoint.Address;
                string addressWithRightName = address.Uri.OriginalString;

                //Print the old name
                TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, 5501, addressWithRightName);

                addressWithRightName = addressWithRightName.Replace("WCFWorkflowService", instanceName);

                //------------ creating new end point       
                EndpointAddress endPointAddress = new EndpointAddress(new Uri(addressWithRightName),
                address.Identity, address.Headers, address.GetReaderAtMetadata(), address.GetReaderAtExtensions());

                //Block1 - Modify the uri
                ServiceEndpoint replacedEndpoint = new ServiceEndpoint(endpoint.Contract,
                endpoint.Binding, endPointAddress);

                removedReplacedEndPointList.Add(replacedEndpoint);
            }


            // The old endpoints are swapped for the rebuilt ones before Open, so the host listens
            // on the renamed addresses.
            description.Endpoints.Clear();
            foreach (ServiceEndpoint endpoint in removedReplacedEndPointList)
            {

                description.Endpoints.Add(endpoint);
            }  

            if (null != devHost)
            {
                TraceHelper.TraceInformation(SourceNameConstants.RUNTIME, 5002, null);

                EventLog log = new EventLog("Application");


                WorkflowRuntimeExtension runtimeExtension = new WorkflowRuntimeExtension(log, -1, instanceName);
                // The extension gets the Application log, -1 and the instance name, and is
                // registered before the host opens.
                devHost.Extensions.Add(runtimeExtension);

                //Open the host
                devHost.Open();
            }
            string referenceAssembliesPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Obrotro\\Workflow Studio\\ReferenceAssemblies";
            AppDomain.CurrentDomain.AppendPrivatePath(referenceAssembliesPath);                
            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
        }
    }
}
