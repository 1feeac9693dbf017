/*
 * Creates a load-balancing virtual server on a LorsaLin device through the addlbvserver SOAP call.
 * ProcessRecord checks that a name and an IP address are non-blank. It then resolves the device
 * connection from the session's LorsaLinConnections variable and sends the request with the stored
 * config cookie. The cookie returned by the proxy is written back into the shared variable before
 * the result code is examined, and a non-zero code ends the pipeline. On success the virtual
 * server name is written out.
 */
using System;
using System.Management.Automation;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Utilities;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Properties;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    /// <summary>
    /// Adds a virtual server to the LorsaLin system.  
    /// </summary>
    [Cmdlet("Add", "LorsaLin.LBVServer")]
    public class AddLorsaLinLBVServerCommand : PSCmdlet
    {
        /// <summary>
        /// vserviceType and state start as strings and become SOAP enums through EnumWrapper only
        /// at call time. These are the values used when the caller omits VServiceType or State.
        /// </summary>
        private object vserviceType = "HTTP";
        private uint port = 1;
        /// <summary>
        /// Range defaults to 1 when it is not supplied and is passed to the device next to Port,
        /// unchanged.
        /// </summary>
        private uint range = 1;
        private object state = "Enabled";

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

        private string name;
        /// <summary>
        /// Gets or sets the name by which the server is identified by the LorsaLin.
        /// </summary>
        /// <value>The name of the server.</value>
        [Parameter(Mandatory = true)]
        [Alias("na")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string ipAddress;
        /// <summary>
        /// Gets or sets the IP address the virtual server uses to represent the collection of nodes on the LorsaLin.
        /// </summary>
        /// <value>The IP address of the server.</value>
        [Parameter(Mandatory = true)]
        [Alias("addr")]
        public string IPAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }

        /// <summary>
        /// Gets or sets the service type for the virtual server on the LorsaLin. This is limited to "HTTP", "FTP", TCP", "UDP", "SSL", or "DNS".
        /// </summary>
        /// <value>Indicates the service type for the virtual server.</value>
        [Parameter()]
        [Alias("vst")]
        public object VServiceType
        {
            get { return vserviceType; }
            set { vserviceType = value; }
        }

        /// <summary>
        /// Gets or sets the port for the virtual server, representing all nodes on the LorsaLin.
        /// </summary>
        /// <value>The port for the server.</value>
        [Parameter(Mandatory = true)]
        [Alias("po")]
        public uint Port
        {
            get { return port; }
            set { port = value; }
        }

        /// <summary>
        /// Gets or sets the port range for the virtual server representing all nodes on the LorsaLin.
        /// </summary>
        /// <value>The port range for the server.</value>
        [Parameter()]
        [Alias("rg")]
        public uint Range
        {
            get { return range; }
            set { range = value; }
        }

        /// <summary>
        /// Gets or sets the 'state' of the Virtual Server. This is limited to "Enabled" or "Disabled".
        /// </summary>
        /// <value>Indicates if the Virtual Server is 'Enabled' or 'Disabled'.</value>
        [Parameter()]
        public object State
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// Prepares the virtual service for the operation by setting variables and values.
        /// </summary>
        protected override void BeginProcessing()
        {
            base.BeginProcessing();
        }

        /// <summary>
        /// Runs the operation to add the LB virtual service to the LorsaLin.
        /// </summary>
        protected override void ProcessRecord()
        {

            // One combined check covers both required strings and catches whitespace-only values
            // that parameter binding lets through. Failing it skips only the current record.
            if (IPAddress == null || IPAddress.Trim().Length == 0 || Name == null || Name.Trim().Length == 0)
            {
                WriteError(new ErrorRecord(new ArgumentException(), "You must provide the Name and IP Address of the virtual server you want to add to the LorsaLin device.", ErrorCategory.InvalidArgument, null));
                return;
            }

            // Retrieve a reference to the PowerShell Connection manager (aka LorsaLinConnections object) 
            // from the SessionState.
            LorsaLinConnections conns = null;
            // When the session has no connection collection, ThrowTerminatingError halts the
            // cmdlet before conns is used.
            conns = (LorsaLinConnections)SessionState.PSVariable.GetValue("LorsaLinConnections");
            if (conns == null)
            {
                ThrowTerminatingError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));
            }

            // Retrieve the open connection to the LorsaLin device
            String nsHasKeyValue = NSIP;
            // GetConnection takes the key by ref and may replace it. After this call nsHasKeyValue
            // holds the address under which the connection was found.
            LorsaLinConnection nsConn = conns.GetConnection(ref nsHasKeyValue);
            if (nsConn == null)
            {
                WriteError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));
                return;
            }

            // A found connection still needs a config cookie for configuration calls. Without one
            // the record is abandoned with a non-terminating error.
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
            // The proxy targets the resolved device address, and the saved cookie provides the
            // authenticated session.
            _NSCS.Url = "http://" + NSIP + "/soap/";
            _NSCS.Cookie = nsConn.NSConfigCookie;

            simpleResult rval;
            // Name and IPAddress are both trimmed before sending, and the final argument is always
            // null in this cmdlet.
            rval = _NSCS.addlbvserver(Name.Trim(), Utilities.EnumWrapper.getVServiceTypeEnum(VServiceType), IPAddress.Trim(), Port, Range, Utilities.EnumWrapper.getStateTypeEnum(State), null);

            // Update configcookie/sessionid if CookieContainer.GetCookies changes it
            // or cached one expires and needs to be refreshed...
            nsConn.NSConfigCookie = _NSCS.Cookie;
            // The connection is stored under the resolved NSIP and the session variable is set
            // again before the rc check. A renewed cookie is therefore kept even when the add
            // fails.
            conns.AddConnection(NSIP, nsConn);
            SessionState.PSVariable.Set("LorsaLinConnections", conns);

            // Check the result.  rc=0 is a success. 
            if (rval.rc != 0) // 0: Ok
            {
                // Any non-zero rc stops the pipeline with the device's message, using the rc text
                // as the error id and the proxy as the target.
                ThrowTerminatingError(new ErrorRecord(
                new UnauthorizedAccessException(rval.message),
                    rval.rc.ToString(),
                    ErrorCategory.AuthenticationError,
                    _NSCS));
            }

            // Writes the untrimmed Name so that a downstream command can take the new virtual
            // server from the pipeline.
            WriteObject(Name, true);

        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
          
        }
    }
}
