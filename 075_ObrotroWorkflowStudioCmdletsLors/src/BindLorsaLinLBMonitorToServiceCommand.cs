/*
 * Binds a load-balancing monitor to a service on a LorsaLin device, with a given state and weight.
 * Name can arrive from the pipeline, so ProcessRecord runs once for each incoming monitor name.
 * Each time, it looks up the shared connection in the LorsaLinConnections session variable and
 * calls bindlbmonitor_service with the stored config cookie. The refreshed cookie is saved back to
 * the session before the device's result code is checked, so later calls in the same session keep
 * a current cookie.
 */
using System;
using System.Management.Automation;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Utilities;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Properties;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    /// <summary>
    /// Attach the specified monitor with a LorsaLin device to finish the activating of this monitor.
    /// </summary>
    [Cmdlet("Bind", "LorsaLin.LBMonitorToService")]
    public class BindLorsaLinLBMonitorToServiceCommand : PSCmdlet
    {
        /// <summary>
        /// Name binds by position or from the pipeline, either by value or from a Name property.
        /// One invocation can therefore bind several monitors to the same ServiceName.
        /// </summary>
        private string name;
        /// <summary>
        /// Gets or sets the name of the monitor being bound to the service.
        /// </summary>
        /// <value>The monitor name.</value>
        [ValidateNotNullOrEmpty()]
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, Mandatory = true)]
        [Alias("na")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// ServiceName has no validation attribute, so only the check in ProcessRecord keeps blank
        /// values away from the device.
        /// </summary>
        private string serviceName;
        /// <summary>
        /// Gets or sets the name of the service to which the monitor is being bound.
        /// </summary>
        /// <value>The service name.</value>
        [Parameter(Mandatory = true)]
        [Alias("svn")]
        public string ServiceName
        {
            get { return serviceName; }
            set { serviceName = value; }
        }

        /// <summary>
        /// Sent unchanged as the binding weight whenever the caller leaves Weight out.
        /// </summary>
        private uint weight = 1; // 1 is the NSLB Monitor default
        /// <summary>
        /// Gets or sets the weight that is applied when the monitor is bound to the service.
        /// </summary>
        /// <value>The weight value for the monitor to service binding.</value>
        [Parameter]
        [Alias("wt")]
        public uint Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        private string _nsip;
        /// <summary>
        /// Gets or sets the NSIP Address of the LorsaLin device.
        /// </summary>
        /// <value>The Internet Protocol (IP) address of the LorsaLin device.</value>
        [Parameter]
        public string NSIP
        {
            get { return _nsip; }
            set { _nsip = value; }
        }

        /// <summary>
        /// State stays an object until EnumWrapper converts it at call time, so parameter binding
        /// accepts any value here.
        /// </summary>
        private object state = "Enabled"; // Enabled is the NSLB Monitor default
        /// <summary>
        /// Gets or sets the 'state' of the Monitor. This is limited to "Enabled" or "Disabled".
        /// </summary>
        /// <value>Indicates if the monitor is 'Enabled' or 'Disabled on the LorsaLin.</value>
        [Parameter()]
        public object State
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// Prepares the monitor for the operation by setting variables and values.
        /// </summary>
        protected override void BeginProcessing()
        {
            base.BeginProcessing();
        }

        /// <summary>
        /// Runs the operation to bind the monitor to the virtual service on the LorsaLin device.
        /// </summary>
        protected override void ProcessRecord()
        {
            // ValidateNotNullOrEmpty lets whitespace through, so this check still matters for Name
            // as well as for ServiceName. A failure skips only the current pipeline record.
            if (ServiceName == null || ServiceName.Trim().Length == 0 ||
                Name == null || Name.Trim().Length == 0)
            {
                WriteError(new ErrorRecord(new ArgumentException(), "You must provide the Name of the monitor and the Name of the service to bind together on the LorsaLin device.", ErrorCategory.InvalidArgument, null));
                return;
            }

            // Retrieve a reference to the PowerShell Connection manager (aka LorsaLinConnections object) 
            // from the SessionState.
            LorsaLinConnections conns = null;
            // A missing connection collection is terminating and ends all remaining pipeline
            // input, while the per-record checks below skip just one record.
            conns = (LorsaLinConnections)SessionState.PSVariable.GetValue("LorsaLinConnections");
            if (conns == null)
            {
                ThrowTerminatingError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));
            }

            // Retrieve the open connection to the LorsaLin device
            String nsHasKeyValue = NSIP;
            // The key goes by ref, and GetConnection may replace it with the address it resolved.
            // That resolved address is what NSIP takes next.
            LorsaLinConnection nsConn = conns.GetConnection(ref nsHasKeyValue);
            if (nsConn == null)
            {
                WriteError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));
                return;
            }

            // Configuration calls need the config cookie, so a connection without one cannot bind
            // anything and the record stops here.
            if (nsConn != null && nsConn.NSConfigCookie == null)
            {
                WriteError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device. possible causes -- you have selected false for \"ConfigOnly\" parameter in \"connectTOdevice\" activity.", ErrorCategory.InvalidArgument, null));
                return;
            }

            // If no IP passed for device, assign it here to use default when
            // retrieving proper configcookie/sessionid. Always explicit in VBS.
            NSIP = nsHasKeyValue;
            
            // Create a handle to the Configuration Service of the LorsaLin device.
            NSConfigService _NSCS = new NSConfigService();
            // A fresh proxy for this record points at the resolved device address and carries the
            // stored cookie.
            _NSCS.Url = "http://" + NSIP + "/soap/";
            _NSCS.Cookie = nsConn.NSConfigCookie;

            // Bind the monitor on the LorsaLin device to the service.
            simpleResult rval;
            // Both names are trimmed, State is converted through EnumWrapper, and Weight is sent
            // as is.
            rval = _NSCS.bindlbmonitor_service(Name.Trim(),ServiceName.Trim(),EnumWrapper.getStateTypeEnum(State),Weight);

            // Update configcookie/sessionid if CookieContainer.GetCookies changes it
            // or cached one expires and needs to be refreshed...
            nsConn.NSConfigCookie = _NSCS.Cookie;
            // The updated cookie is written back and the collection is stored under the resolved
            // address before rc is examined, so a renewed session is not lost on failure.
            conns.AddConnection(NSIP, nsConn);
            SessionState.PSVariable.Set("LorsaLinConnections", conns);

            // Check the result.  rc=0 is a success.
            if (rval.rc != 0) // 0: Ok
            {
                // A non-zero rc halts the pipeline, carrying the device's message, the rc as the
                // error id and the proxy as the target.
                ThrowTerminatingError(new ErrorRecord(
                new UnauthorizedAccessException(rval.message),
                    rval.rc.ToString(),
                    ErrorCategory.AuthenticationError,
                    _NSCS));
            }

            // Emits the monitor name untrimmed, once for each successful binding.
            WriteObject(Name, true);
        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
            
        }
    }
}
