/*
 * Disables an IP address on a LorsaLin device through the disablensip SOAP call. The address to
 * disable can come from the pipeline, so each record does its own lookup of the device connection
 * in the LorsaLinConnections session variable. It then sends the request with the stored config
 * cookie and saves the refreshed cookie back before checking the result code.
 */
using System;
using System.Management.Automation;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    /// <summary>
    /// Disable the specified NS IP from providing any in-service access by a LorsaLin device.
    /// </summary>
    [Cmdlet("Disable", "LorsaLin.IP")]
    public class DisableLorsaLinIPCommand : PSCmdlet
    {
        /// <summary>
        /// IPAddress names the address to disable, while NSIP chooses which device connection to
        /// use. The two are independent, and only IPAddress may arrive from the pipeline.
        /// </summary>
        private string ipAddress;
        /// <summary>
        /// Gets or sets the name of the LorsaLin IP Address.
        /// </summary>
        /// <value>The LorsaLin IP Adress</value>
        [ValidateNotNullOrEmpty()]
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, Mandatory = true)]
        [Alias("addr")]
        public string IPAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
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
        /// Prepares the IP address for the operation by setting variables and values.
        /// </summary>
        protected override void BeginProcessing()
        {
            base.BeginProcessing();
        }

        /// <summary>
        /// Runs the operation to disable an IP address on the LorsaLin device
        /// </summary>
        protected override void ProcessRecord()
        {
            // Catches whitespace-only input that ValidateNotNullOrEmpty allows; only this record
            // is skipped.
            if (IPAddress == null || IPAddress.Trim().Length == 0)
            {
                WriteError(new ErrorRecord(new ArgumentException(), "You must provide the IP Address for the LorsaLin device that will be disabled.", ErrorCategory.InvalidArgument, null));
                return;
            }

            // Retrieve a reference to the PowerShell Connection manager (aka LorsaLinConnections object) 
            // from the SessionState.
            LorsaLinConnections conns = null;
            // With no connection collection in the session the cmdlet terminates at once.
            conns = (LorsaLinConnections)SessionState.PSVariable.GetValue("LorsaLinConnections");
            if (conns == null)
            {
                ThrowTerminatingError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));
            }

            // Retrieve the open connection to the LorsaLin device
            String nsHasKeyValue = NSIP;
            // The ref key may come back changed, giving the address the connection is stored
            // under.
            LorsaLinConnection nsConn = conns.GetConnection(ref nsHasKeyValue);
            if (nsConn == null)
            {
                WriteError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));
                return;
            }

            // Without a config cookie the connection cannot carry configuration calls, so this
            // record stops.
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
            // The proxy is aimed at the resolved device address and reuses its cookie.
            _NSCS.Url = "http://" + NSIP + "/soap/";
            _NSCS.Cookie = nsConn.NSConfigCookie;

            // Disable the specified NSIP on the LorsaLin device.
            simpleResult rval;
            // Only the trimmed address is sent.
            rval = _NSCS.disablensip(IPAddress.Trim());

            // Update configcookie/sessionid if CookieContainer.GetCookies changes it
            // or cached one expires and needs to be refreshed...
            nsConn.NSConfigCookie = _NSCS.Cookie;
            // The cookie is persisted to the session variable before rc is read, so it is kept
            // whether or not the disable succeeded.
            conns.AddConnection(NSIP, nsConn);
            SessionState.PSVariable.Set("LorsaLinConnections", conns);


            // Check the result.  rc=0 is a success.
            if (rval.rc != 0) // 0: Ok
            {
                // A non-zero rc terminates with the device's message and the rc as the error id.
                ThrowTerminatingError(new ErrorRecord(
                new UnauthorizedAccessException(rval.message),
                    rval.rc.ToString(),
                    ErrorCategory.AuthenticationError,
                    _NSCS));
            }

            // Emits the address as supplied, untrimmed.
            WriteObject(IPAddress, true);
        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
            
        }
    }
}
