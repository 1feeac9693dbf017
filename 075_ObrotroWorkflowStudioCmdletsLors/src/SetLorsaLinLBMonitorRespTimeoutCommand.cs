/*
 * Sets the response timeout of a load-balancing monitor on a LorsaLin device through
 * setlbmonitor_resptimeout. Monitor names can be piped in. For each one, ProcessRecord resolves
 * the device connection from the LorsaLinConnections session variable and sends the name, monitor
 * type, timeout value and time units with the stored config cookie. The refreshed cookie is saved
 * back before the result code is checked, and a non-zero code ends the pipeline.
 */
using System;
using System.Management.Automation;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Utilities;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Properties;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    /// <summary>
    /// Sets the Response Timeout on the specified monitor.
    /// </summary>
    [Cmdlet("Set", "LorsaLin.LBMonitorRespTimeout")]
    public class SetLorsaLinLBMonitorRespTimeoutCommand : PSCmdlet
    {
        /// <summary>
        /// Bound by position or from the pipeline, so several monitors can get the same timeout
        /// settings in one call.
        /// </summary>
        private string name;
        /// <summary>
        /// Gets or sets the name monitor name.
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
        /// ProcessRecord reads this field directly instead of the MonitorType property, and both
        /// return the same value.
        /// </summary>
        private monitortypeEnum monitorType = monitortypeEnum.HTTP; // HTTP is the NSLB Monitor default
        /// <summary>
        /// Gets or sets the Monitor Type that is applied to the monitor.
        /// </summary>
        /// <value>The Monitor Type.</value>
        [Parameter]
        [Alias("mt")]
        public monitortypeEnum MonitorType
        {
            get { return monitorType; }
            set { monitorType = value; }
        }

        /// <summary>
        /// Sent to the device as given and read together with TimeUnits. When omitted it is 1.
        /// </summary>
        private int timeout = 1;
        /// <summary>
        /// Gets or sets the Response Timeout (RTO) for the monitor. The timeout value that you set is compared to the estimated response time for the monitored service. If the response timeout value is higher, the service performs better and if the response timeout value is lower the services performs slower.
        /// </summary>
        /// <value>The Response Timeout.</value>
        [Parameter]
        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        /// <summary>
        /// TimeUnits has no initializer, so when omitted it holds the enum's zero-valued member.
        /// </summary>
        private timeunitsEnum timeUnits;
        /// <summary>
        /// Gets or sets the Time Units that is applied to the Response Timeout (RTO) value for the monitor.
        /// </summary>
        /// <value>The Time Units that's applied to the Response Timeout (RTO).</value>
        [Parameter]
        public timeunitsEnum TimeUnits
        {
            get { return timeUnits; }
            set { timeUnits = value; }
        }

        /// <summary>
        /// Prepares the monitor for the operation by setting variables and values.
        /// </summary>
        protected override void BeginProcessing()
        {
            base.BeginProcessing();
        }

        /// <summary>
        /// Runs the operation to set the resposne timeout on the monitor in LorsaLin.
        /// </summary>
        protected override void ProcessRecord()
        {
            // Rejects whitespace-only names that ValidateNotNullOrEmpty lets through, skipping
            // only this record.
            if (Name == null || Name.Trim().Length == 0)
            {
                WriteError(new ErrorRecord(new ArgumentException(), "You must provide the Name of the monitor whose response timeout you want to set.", ErrorCategory.InvalidArgument, null));
                return;
            }
            // Retrieve a reference to the PowerShell Connection manager (aka LorsaLinConnections object) 
            // from the SessionState.
            LorsaLinConnections conns = null;
            // Missing session state ends the cmdlet, so no later record is processed.
            conns = (LorsaLinConnections)SessionState.PSVariable.GetValue("LorsaLinConnections");
            if (conns == null)
            {
                ThrowTerminatingError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));
            }

            // Retrieve the open connection to the LorsaLin device
            String nsHasKeyValue = NSIP;
            // GetConnection can replace the ref key with the address it matched, and that address
            // is reused for the URL and storage.
            LorsaLinConnection nsConn = conns.GetConnection(ref nsHasKeyValue);
            if (nsConn == null)
            {
                WriteError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));
                return;
            }

            // The configuration call needs the config cookie, so this record ends when the
            // connection has none.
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
            // Each record's proxy points at the resolved device address and carries the stored
            // cookie.
            _NSCS.Url = "http://" + NSIP + "/soap/";
            _NSCS.Cookie = nsConn.NSConfigCookie;

            // Set the resposne timeout on the monitor in LorsaLin
            simpleResult rval;
            // Only Name is trimmed; the monitor type, timeout and units go to the device as they
            // are.
            rval = _NSCS.setlbmonitor_resptimeout(Name.Trim(), monitorType, Timeout, TimeUnits);

            // Update configcookie/sessionid if CookieContainer.GetCookies changes it
            // or cached one expires and needs to be refreshed...
            nsConn.NSConfigCookie = _NSCS.Cookie;
            // The cookie is written back before the rc check, so a renewed session survives a
            // rejected update.
            conns.AddConnection(NSIP, nsConn);
            SessionState.PSVariable.Set("LorsaLinConnections", conns);

            // Check the result.  rc=0 is a success.
            if (rval.rc != 0) // 0: Ok
            {
                // A non-zero rc terminates with the device's message, the rc as the error id and
                // the proxy as the target.
                ThrowTerminatingError(new ErrorRecord(
                new UnauthorizedAccessException(rval.message),
                    rval.rc.ToString(),
                    ErrorCategory.AuthenticationError,
                    _NSCS));
            }

            // Emits the monitor name, untrimmed, after its timeout is set.
            WriteObject(Name, true);
        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
            
        }
    }
}
