using System;
using System.IO;
using System.Collections.Generic;
using System.Management.Automation;
using System.ServiceModel;
using System.ServiceProcess;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Globalization;
using System.ComponentModel;
using System.Diagnostics;
using System.Resources;
using System.Net.Sockets;

using Obrotro.WorkflowStudio.Cmdlets.Properties;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using Obrotro.WorkflowStudio.Services.Clients;
using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
using System.DirectoryServices;
using System.Management;


namespace Obrotro.WorkflowStudio.Cmdlets
{
    /// <summary>
    /// Locates the workflow runtime hosts registered in the active directory
    /// </summary>
    
    [Cmdlet(VerbsCommon.Get, CmdletConstants.WORKFLOW_RUNTIME
       )]
    public class GetWorkflowRuntimeCommand : Cmdlet, IDisposable
    {
        /// <summary>
        /// Field order and marshalling must match the native service-configuration layout exactly,
        /// because the struct is filled by copying from the unmanaged buffer. The strings are read
        /// as pointers into that same buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class QUERY_SERVICE_CONFIG
        {
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 dwServiceType;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 dwStartType;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 dwErrorControl;
            [MarshalAs(UnmanagedType.LPWStr)]
            public String lpBinaryPathName;
            [MarshalAs(UnmanagedType.LPWStr)]
            public String lpLoadOrderGroup;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 dwTagID;
            [MarshalAs(UnmanagedType.LPWStr)]
            public String lpDependencies;
            [MarshalAs(UnmanagedType.LPWStr)]
            public String lpServiceStartName;
            [MarshalAs(UnmanagedType.LPWStr)]
            public String lpDisplayName;
        }
        const int SC_MANAGER_ALL_ACCESS = 0xf003f;
        const int SC_MANAGER_CONNECT = 0x0001;
        const int SC_MANAGER_ENUMERATE_SERVICE = 0x0004;
        const int SERVICE_QUERY_CONFIG = 0x0001;

        /// <summary>
        /// SetLastError is set so that Marshal.GetLastWin32Error returns the error from this call.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "QueryServiceConfig", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool QueryServiceConfig(IntPtr hService, IntPtr intPtrQueryConfig, uint cbBufSize, out uint pcbBytesNeeded);
        [DllImport("advapi32.dll", EntryPoint = "OpenSCManager", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern nint OpenSCManager(String lpMachineName, string lpDatabaseName, uint dwDesiredAccess);
        [DllImport("advapi32.dll", EntryPoint = "OpenService", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern nint OpenService(nint hSCManager, String lpServiceName, uint dwDesiredAccess);
        [DllImport("advapi32.dll", EntryPoint = "CloseServiceHandle", SetLastError = true)]
        public static extern bool CloseServiceHandle(nint hValue);

         /// <summary>
        /// Gets and sets the host server name(s)
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        public string[] HostServer
        {
            get
            {
                return servers;
            }

            set
            {
                servers = value;
            }
        }

        /// <summary>
        /// Gets and sets whether to return the installed workflow services as an additional filter
        /// </summary>
        [Parameter]
        public SwitchParameter Service
        {
            get
            {
                return service;
            }

            set
            {
                service = value;
            }
        }
        /// <summary>
        /// Gets and sets whether to return the running workflow Host Services as an additional filter
        /// </summary>
        [Parameter]
        public SwitchParameter Running
        {
            get
            {
                return running;
            }

            set
            {
                running = value;
            }
        }
        /// <summary>
        /// Gets and sets whether to find the workflow runtimes listed in the active directory as an additional filter
        /// </summary>
        [Parameter]
        public SwitchParameter Network
        {
            get
            {
                return network;
            }

            set
            {
                network = value;
            }
        }

         /// <summary>
        /// Gets and sets ServiceName as a additional filter.
        /// </summary>
        [Parameter]
        public string ServiceName
        {
            get
            {
                return serviceName;
            }

            set
            {
                serviceName = value;
            }
        }

        /// <summary>
        /// Gets and sets workflow runtime id as a additional filter.
        /// </summary>
        [Parameter]
        public int? Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }

        /// <summary>
        /// Gets and sets the active directory credentials.
        /// </summary>
        [Alias("cred")]
        [Parameter]
        public PSCredential SecurityADCredentials
        {
            get
            {
                return securityADCredentials;
            }

            set
            {
                securityADCredentials = value;
            }
        }

        /// <summary>
        /// Gets and sets the domain controller host
        /// </summary>
        [Parameter]
        [Alias("dc")]
        [ValidateNotNullOrEmpty]
        public string DomainController
        {
            get
            {
                return domainController;
            }

            set
            {
                domainController = value;
            }
        }

        /// <summary>
        /// Called first in command lifecycle
        /// </summary>
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, TraceEventID.GetWorkflowRuntimeCommandActivity);
            
            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, TraceEventID.GetWorkflowRuntimeCommandActivity);
            
            base.EndProcessing();
        }

        /// <summary>
        /// MatchesFilters - determines whether a given Workflow Runtime meets the filter
        ///     specifications given to this cmdlet invocation.
        /// </summary>
        /// <param name="rt">Runtime to evaluate</param>
        /// <returns>True if and only if the Workflow Runtime includes the given specifications</returns>
        protected bool MatchesFilters(GALRETIAWorkflowRuntime rt)
        {
            bool match = true;

            if (Running == true)
            {
                // Only the Running status passes here. The service-controller path applies its
                // own, wider running rule.
                if (rt.ServiceStatus != RuntimeStatus.Running)
                    match = false;
            }

            if ((ServiceName != null) && (ServiceName.Length > 0))
            {
                if (!ServiceName.Equals(rt.ServiceName, System.StringComparison.OrdinalIgnoreCase))
                    match = false;
            }

            // The host filter applies only with -Network. Without it, the hosts in HostServer are
            // the machines contacted, not a filter.
            if ((Network == true)&&(HostServer != null)&&(HostServer.Length>0))
            {

                bool netMatch = false;
                foreach (string host in HostServer)
                {
                    if(rt.ServerName.Equals(host, System.StringComparison.OrdinalIgnoreCase))
                    {
                        netMatch = true;
                        break;
                    }

                }
                if (!netMatch)
                {
                    match = false;
                }
            }

            // A null id means no id filter. A runtime whose id could not be parsed carries -2 and
            // only matches -Id -2.
            if (id != null)
            {
                if (id != rt.WindowsServiceId)
                    match = false;
            }

            return match;
        }

       /// <summary>
        /// ProcessRecord - perform retrieval of the workflow runtime and return data to the user of the
        ///     cmdlet
        /// </summary>
        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

            // The caller's correlation id is saved here and restored at the end, so trace records
            // from this record are grouped under their own activity.
            Guid originalActId = System.Diagnostics.Trace.CorrelationManager.ActivityId;

            Guid cmdActivityId = Guid.NewGuid();
            TraceHelper.TraceTransfer(SourceNameConstants.CMDLETS, TraceEventID.GetWorkflowRuntimeCommandTransfer,
                cmdActivityId);
            System.Diagnostics.Trace.CorrelationManager.ActivityId = cmdActivityId;

            TraceHelper.TraceEvent(SourceNameConstants.CMDLETS,
                TraceEventType.Verbose, TraceEventID.ProcessRecordActivityBegin, cmdActivityId.ToString());

            if (Network)
            {
                //Query active directory for host instances
                GetRuntimesFromAD();
                return;
            }
            else
            {
                //query servers
                if (servers == null || servers.Length == 0)
                {
                    //default to localhost, windows will route it naturally if runtime
                    // is remote
                    TraceHelper.TraceInformation(SourceNameConstants.CMDLETS, TraceEventID.HostServerUnspecified, null);

                    servers = new String[] { EnglishOnly.LOCALHOST };
                }
                // ServiceName and Id are not applied on this path. GetInstalledServices writes its
                // results without calling MatchesFilters and filters only on status.
                if (!Service)
                {
                    //use service control to get the native service and query config.
                    //don't need to talk to the workflow service.
                    GetInstalledServices(this.Running);
                }
                else
                {
                    //query servers using WCF
                    WCFChannelGenerator channelGenerator = new WCFChannelGenerator();
                    // HostServer returns the same array as servers, so the localhost default set
                    // above is included.
                    foreach (string server in HostServer)
                    {
                        TraceHelper.TraceInformation(SourceNameConstants.CMDLETS,
                            TraceEventID.ContactingServer,
                            server);

                        IWCFWorkflowService wf = null;

                        // A null channel skips the server without writing an error.
                        wf = channelGenerator.GetWorkflowServiceChannel(server,null );

                        if (wf != null)
                        {
                            TraceHelper.TraceInformation(SourceNameConstants.CMDLETS,
                                TraceEventID.ServerExecutionMessage,
                                "GetWorkflowRuntime", server, WindowsIdentity.GetCurrent().Name);
                            GetWorkflowRuntimeResponse response = wf.GetWorkflowRuntime();
                            
                            // A null or empty runtime list writes nothing for this server, but the
                            // channel is still closed.
                            if ((response.WorkflowRuntime != null) && (response.WorkflowRuntime.Length > 0))
                            {
                                foreach (GALRETIAWorkflowRuntime runtime in response.WorkflowRuntime)
                                {
                                    //check filter
                                    if (MatchesFilters(runtime))
                                    {
                                        WriteObject(runtime);
                                    }
                                }
                            }
                            ((ICommunicationObject)wf).Close();
                        }
                    }                  
                }
            }

            TraceHelper.TraceTransfer(SourceNameConstants.CMDLETS,
                TraceEventID.GetWorkflowRuntimeCommandTransfer,
                originalActId);

            TraceHelper.TraceEvent(SourceNameConstants.CMDLETS,
                TraceEventType.Verbose, TraceEventID.ProcessRecordActivityEnd,
                cmdActivityId.ToString());

            System.Diagnostics.Trace.CorrelationManager.ActivityId = originalActId;
            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        }

        private void LogProgress(String TaskName, Int32 RunResult, String LastError, String Notes)
        {
        }


        #region IDisposable Members

        public void Dispose()
        {

        }

        #endregion

        #region Local functions
        /// <summary>
        /// Fills the logon account, service id and default flag from the native service
        /// configuration. The service control manager of the machine the service belongs to is
        /// opened, and the service is looked up there by name.
        /// </summary>
        protected static void GetServiceInfo(ServiceController svc, ref GALRETIAWorkflowRuntime rt)
        {
            var hSCM = OpenSCManager(svc.MachineName == "." ? null : svc.MachineName, null, SC_MANAGER_CONNECT | SC_MANAGER_ENUMERATE_SERVICE);

            if (hSCM == IntPtr.Zero)
            {
                throw new InvalidOperationException(Resources.ERR_SCMGR_GETWFRUNTIME);
            }


            var hService = OpenService(hSCM, svc.ServiceName, SERVICE_QUERY_CONFIG);
            if (hService == IntPtr.Zero)
            {
                throw new InvalidOperationException(
                    String.Format(CultureInfo.CurrentUICulture, Resources.ERR_OPENSERVICE_GETWFRUNTIME,
                                  svc.ServiceName));
            }

            UInt32 pcbBytesNeeded = 0;
            // The first attempt uses 4096 bytes. If the call fails and reports a larger size, for
            // example 5000, the buffer is freed and reallocated to exactly 5000 for one retry.
            IntPtr ipBuf = Marshal.AllocHGlobal(4096);
            bool ret = QueryServiceConfig(hService, ipBuf, 4096, out pcbBytesNeeded);

            if (!ret)
            {
                // The error is captured before any further call can overwrite it. If the retry
                // also fails, this first error is the one thrown.
                int lastError = Marshal.GetLastWin32Error();
                // if buffer was insuffciant then pcbBytesNeeded will be set with expected size. Use that and try again.
                // allocate memory accordingly and try again.
                if (pcbBytesNeeded > 4096)
                {
                    Marshal.FreeHGlobal(ipBuf);
                    ipBuf = Marshal.AllocHGlobal((int)pcbBytesNeeded);
                    ret = QueryServiceConfig(hService, ipBuf, pcbBytesNeeded, out pcbBytesNeeded);
                }

                if (!ret)
                {
                    throw new Win32Exception(lastError);
                }
            }


            QUERY_SERVICE_CONFIG qsconfig = new QUERY_SERVICE_CONFIG();

            // This must run before FreeHGlobal. It copies the strings out of the unmanaged buffer
            // into managed strings, so freeing afterwards leaves the struct intact.
            Marshal.PtrToStructure(ipBuf, qsconfig);

            Marshal.FreeHGlobal(ipBuf);
            
            rt.ServiceUsername = qsconfig.lpServiceStartName;
            //convert '.' to computername
            if (rt.ServiceUsername.StartsWith(EnglishOnly.DOT_CHAR+EnglishOnly.SUBFOLDER_CHAR,StringComparison.Ordinal))
            {
                // Only the leading character is replaced by the name of the service's machine, and
                // the rest of the account, including the separator, is kept.
                rt.ServiceUsername = (svc.MachineName == "." ? Environment.MachineName : svc.MachineName) + rt.ServiceUsername.Substring(1);
            }

            String imagePath = qsconfig.lpBinaryPathName;
            // The service id is taken as the number after the last space in the image path. For
            // "...host.exe 3", Substring gives " 3", and int.Parse accepts the leading space and
            // yields 3.
            int space = imagePath.LastIndexOf(' ');
            try
            {
                rt.WindowsServiceId = int.Parse(imagePath.Substring(space), CultureInfo.InvariantCulture);
            }
            catch
            {
                // -2 marks an id that could not be read. This covers a path with no space
                // (LastIndexOf gives -1 and Substring throws) and a last token that is not a
                // number.
                rt.WindowsServiceId = -2;
            }

            // The match is a case-sensitive substring test on the whole image path, including any
            // directory part.
            if (imagePath.Contains(EnglishOnly.DEFAULT_RUNTIME))
            {
                rt.RuntimeFlags = RuntimeFlags.IsDefault;
            }
            else
            {
                rt.RuntimeFlags = RuntimeFlags.None;
            }
            
            // A failure while closing the handles does not discard the configuration already
            // copied into rt.
            try 
            {
                CloseServiceHandle(hService);
                CloseServiceHandle(hSCM);
            }
            catch
            {}
        }

        /// <summary>
        /// Lists the workflow host services on each server through the service controller. When
        /// runningOnly is set, only services in Running, Paused or Pausing status are written.
        /// </summary>
        protected void GetInstalledServices(bool runningOnly)
        {
            String[] computers = servers;

            foreach (String computer in computers)
            {
                //have service controller return
                //all of the Windows services installed on a given computer 
                ServiceController[] allServices;
                // Localhost uses the parameterless overload, which reads the local machine without
                // a remote connection.
                if (computer.Equals(EnglishOnly.LOCALHOST, StringComparison.OrdinalIgnoreCase))
                {
                    allServices = ServiceController.GetServices();
                }
                else
                {
                    allServices = ServiceController.GetServices(computer);
                }

                //determine if this machine actually runs ADRole as well by observing what 
                // windows services are available.
                bool runsAdService = false;
                foreach (ServiceController sc in allServices)
                {
                    // This is an exact, case-sensitive name match, unlike the case-insensitive
                    // prefix match used for host services below.
                    if (sc.ServiceName.Equals(EnglishOnly.WORKFLOW_ADROLESERVICE_PREFIX))
                    {
                        runsAdService = true;
                        break;
                    }
                }

                foreach (ServiceController service in allServices)
                {
                    // If the service name begins with 'Workflow Host', then we are
                    // working with out service. Although there may be other 
                    // services that we want to interrogate. We shall simply report
                    // on these.
                    if (service.ServiceName.StartsWith(EnglishOnly.WFS_HOSTSERVICE_NAME_PREFIX, StringComparison.OrdinalIgnoreCase))
                    {
                        var rt = new GALRETIAWorkflowRuntime();

                        rt.ServerName = computer.Equals(EnglishOnly.LOCALHOST, StringComparison.OrdinalIgnoreCase) ? Environment.MachineName : computer;
                        rt.ServiceName = service.ServiceName;
                        rt.RuntimeFlags = RuntimeFlags.Service;
                        GetServiceInfo(service, ref rt);

                        if (runsAdService)
                        {
                            rt.RuntimeFlags |= RuntimeFlags.IsDefaultADRole;
                        }

                        rt.ServiceStatus = (RuntimeStatus)service.Status;

                        //We want to return all hosts if user did not specify runningOnly
                        //or if Running flag is specified, we want to return either running, paused, and pausing
                        if (!runningOnly || rt.ServiceStatus == RuntimeStatus.Running || rt.ServiceStatus == RuntimeStatus.Paused || rt.ServiceStatus == RuntimeStatus.PausePending)
                        {
                               WriteObject(rt);
                        }
                    }
                }

            }
        }

        protected void GetRuntimesFromAD()
        {
            String AD_basePoint = null;

            //SCWorkflow1.1: added AD credentials
            if (SecurityADCredentials != null)
            {
                // The credential is passed only when one was given. Otherwise the current logon
                // identity is used, both here and for the search.
                AD_basePoint = Helpers.ADHelper.GetDomainNC(domainController, SecurityADCredentials.UserName,
                    SecurityADCredentials.GetNetworkCredential().Password);
            }
            else
            {
                AD_basePoint = Helpers.ADHelper.GetDomainNC(domainController);
            }

            if (DomainController != null)
            {
                AD_basePoint = "LDAP://" + DomainController + "/" + AD_basePoint;
            }
            else
            {
                AD_basePoint = "LDAP://" + AD_basePoint;
            }

            GALRETIAWorkflowRuntime[] runtimes = FindWorkflowRuntimes(AD_basePoint);
            foreach (GALRETIAWorkflowRuntime runtime in runtimes)
            {
                // Directory results go through MatchesFilters, so -HostServer together with
                // -Network narrows them by ServerName.
                if (MatchesFilters(runtime))
                {
                    WriteObject(runtime);
                }
            }
        }

        /// <summary>
        /// Queries active directory for service connection points in the specified domain controller
        /// </summary>
        /// <param name="basePoint">Active Directory base point</param>
        /// <returns>Array of workflow runtimes</returns>
        public GALRETIAWorkflowRuntime[] FindWorkflowRuntimes(String basePoint)
        {
            DirectoryEntry workflowServCont = null;
            if (SecurityADCredentials!=null)
            {
                //using SecurityADCredentials to access Active Directory
                workflowServCont = new DirectoryEntry(basePoint,
                    SecurityADCredentials.UserName, SecurityADCredentials.GetNetworkCredential().Password);
            }
            else
            {
                //using current logonId identity to access Active Directory
                workflowServCont = new DirectoryEntry(basePoint);
            }
            
            // perform the actual search for Workflow service connection points.
            DirectorySearcher ds = new DirectorySearcher(workflowServCont, EnglishOnly.ADSearch_ServiceConnPoint);
            List<GALRETIAWorkflowRuntime> runtimes = new List<GALRETIAWorkflowRuntime>();

            // Subtree scope finds service connection points at any depth below the base point.
            ds.SearchScope = SearchScope.Subtree;
            foreach (SearchResult result in ds.FindAll())
            {
                DirectoryEntry de = result.GetDirectoryEntry();

                GALRETIAWorkflowRuntime runtime = new GALRETIAWorkflowRuntime();
                runtime.ServerName = de.Properties[EnglishOnly.ServiceConnPoint_Name_Prop].Value.ToString();
                runtime.ServiceName = de.Properties[EnglishOnly.ServiceConnPoint_BindingInfo_Prop].Value.ToString();
                runtime.ServiceUsername = de.Properties[EnglishOnly.ServiceConnPoint_NameType_Prop].Value.ToString();

                runtimes.Add(runtime);
            }

            // return service endpoints as array
            GALRETIAWorkflowRuntime[] rtArray = new GALRETIAWorkflowRuntime[runtimes.Count];
            runtimes.CopyTo(rtArray);
            return rtArray;
        }

        /// <summary>
        /// Reads only the local machine and fills only ServiceName and ServiceStatus. No
        /// configuration query is made, so the id, account and flags keep their defaults, and no
        /// cmdlet filters are applied.
        /// </summary>
        public static GALRETIAWorkflowRuntime[] GetInstalledRuntimes()
        {
            ServiceController[] scservices;
            scservices = ServiceController.GetServices();

            List<GALRETIAWorkflowRuntime> rtList = new List<GALRETIAWorkflowRuntime>();

            foreach (ServiceController service in scservices)
            {
                // If the service name begins with 'Workflow Host', then we are
                // working with out service. Although there may be other 
                // services that we want to interrogate. We shall simply report
                // on these.
                if (service.ServiceName.StartsWith(EnglishOnly.WFS_HOSTSERVICE_NAME_PREFIX, StringComparison.OrdinalIgnoreCase))
                {
                    GALRETIAWorkflowRuntime rt = new GALRETIAWorkflowRuntime();

                    rt.ServiceName = service.ServiceName;
                    rt.ServiceStatus= (RuntimeStatus)service.Status;
                    rtList.Add(rt);
                }
            }

            return rtList.ToArray();
        }

        #endregion

        String[] servers; 
        bool service,running, network;
        String serviceName;
        int? id;
        PSCredential securityADCredentials;
        String domainController;
     }
}
