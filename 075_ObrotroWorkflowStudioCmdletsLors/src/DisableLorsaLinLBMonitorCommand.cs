/*
 * Disables a load-balancing monitor bound to a service or service group on a LorsaLin device
 * through its SOAP configuration interface, once per pipeline record. Each ProcessRecord checks
 * the target, reads the shared LorsaLinConnections table from the PowerShell session variable,
 * picks the connection for NSIP, and calls disablelbmonitor with that connection's configuration
 * cookie. The cookie the service returns is written back into the connection, which is re-added
 * under the possibly updated NSIP and stored in the session again so later cmdlets reuse it. A
 * nonzero return code stops the pipeline; otherwise the target name is emitted.
 */
using System;
using System.Management.Automation;
using System.Web.Services;
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    [Cmdlet(VerbsLifecycle.Disable, "LorsaLin.LBMonitor")]
    public class DisableLorsaLinLBMonitorCommand : PSCmdlet
    {
        string name;
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [Alias("na")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        string serviceName;
        [Parameter()]
        [Alias("svn")]
        public string ServiceName
        {
            get { return serviceName; }
            set { serviceName = value; }
        }

        string serviceGroupName;
        [Parameter()]
        [Alias("sgn")]
        public string ServiceGroupName
        {
            get { return serviceGroupName; }
            set { serviceGroupName = value; }
        }

        string _nsip;
        [Parameter()]
        public string NSIP
        {
            get { return _nsip; }
            set { _nsip = value; }
        }

        protected override void BeginProcessing()
        {
            base.BeginProcessing();
        }

        protected override void ProcessRecord()
        {
            // Only one of the two targets is needed, and the error fires only when both are null
            // or whitespace; for example ServiceName null with ServiceGroupName "sg1" passes.
            // WriteError is non-terminating, so after the return the next piped Name is still
            // processed.
            if (ServiceName == null || ServiceName.Trim().Length == 0)
            {
                if (ServiceGroupName == null || ServiceGroupName.Trim().Length == 0)
                {
                    WriteError(new ErrorRecord(new ArgumentException(), "You must provide the Name of the service or service group that the monitor is bound to.", ErrorCategory.InvalidArgument, null));
                    return;
                }                
            }

            // Get Variable
            LorsaLinConnections connections = (LorsaLinConnections)SessionState.PSVariable.GetValue("LorsaLinConnections");
            if (connections == null)
                ThrowTerminatingError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));

            // Get specific connection.
            string nsipInUse = NSIP;
            // NSIP is copied and passed by reference so GetConnection can replace the address, and
            // the value it leaves is what the URL and the write-back below use.
            LorsaLinConnection connection = connections.GetConnection(ref nsipInUse);
            if (connection == null)
            {
                WriteError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));
                return;
            }
            else if (connection.NSConfigCookie == null)
            {
                WriteError(new ErrorRecord(new ArgumentException(),
                    "Could not find an open connection to this LorsaLin device. possible causes -- you have selected false for \"ConfigOnly\" parameter in \"connectTOdevice\" activity.", ErrorCategory.InvalidArgument, null));
                return;
            }
            // Refresh nsip incase there was a load balancing.
            NSIP = nsipInUse;

            NSConfigService service = new NSConfigService();
            service.Url = "http://" + NSIP + "/soap/"; 
            service.Cookie = connection.NSConfigCookie;
            
            // ServiceName and ServiceGroupName are sent untrimmed and either may be null here;
            // Name, the monitor, is not required by this cmdlet.
            simpleResult result = service.disablelbmonitor(ServiceName,ServiceGroupName,Name);
            
            //save the cookies back into our connections
            connection.NSConfigCookie = service.Cookie;
            // The cookie is saved before the return code is checked, so the session keeps the
            // latest cookie even when the device rejects the call and the terminating error below
            // is raised.
            connections.AddConnection(NSIP, connection);

            // Save back to PowerShell session state.
            SessionState.PSVariable.Set("LorsaLinConnections", connections);

            // A nonzero rc becomes a terminating error that ends the whole pipeline, carrying the
            // device's message, the code as the error id and the service proxy as the target
            // object.
            if (result.rc != 0)
                ThrowTerminatingError(new ErrorRecord(new UnauthorizedAccessException(result.message), result.rc.ToString(), ErrorCategory.InvalidOperation, service));
            // The emitted value is the target that was used: ServiceName when it is non-empty,
            // otherwise ServiceGroupName, e.g. "sg1" in the case above.
            if (ServiceName != null && ServiceName.Length > 0)
                WriteObject(ServiceName, true);
            else
                WriteObject(ServiceGroupName, true);
        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }
    }

}
