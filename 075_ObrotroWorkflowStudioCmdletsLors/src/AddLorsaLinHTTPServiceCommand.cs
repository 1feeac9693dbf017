/*
 * Registers an HTTP service on a LorsaLin device through its SOAP configuration service, run as a
 * PowerShell cmdlet. ProcessRecord first checks the name, and checks that an IP address or a
 * server name is given. It then looks up a connection in the session-wide LorsaLinConnections
 * variable, which an earlier connect step must already have filled with a config cookie. It calls
 * addservice through an NSConfigService aimed at the device and writes the possibly refreshed
 * cookie back into that shared variable. Only after that does it inspect the device's result code.
 * On success the service name goes to the pipeline.
 */
using System;
using System.Management.Automation;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Properties;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Utilities;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    /// <summary>
    /// Adds a HTTP service to the LorsaLin system.
    /// </summary>
    [Cmdlet("Add", "LorsaLin.HTTPService")]
    public class AddLorsaLinHTTPServiceCommand : PSCmdlet
    {
        private uint port = 80;
        /// <summary>
        /// Nothing in this class assigns ctPort, so addservice always receives null for it.
        /// </summary>
        private System.Nullable<int> ctPort = null;

        /// <summary>
        /// cacheType and state hold loose values until ProcessRecord converts them through
        /// EnumWrapper. These strings are what reach the device when the caller omits CacheType or
        /// State.
        /// </summary>
        private object cacheType = "Regular Server";
        private object state = "Enabled";

        /// <summary>
        /// No parameter sets this field, so every service this cmdlet creates is sent as
        /// servicetypeEnum.HTTP.
        /// </summary>
        private servicetypeEnum serviceType = servicetypeEnum.HTTP;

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
        /// Gets or sets the name by which the HTTP service is identified by the LorsaLin.
        /// </summary>
        /// <value>The name of the HTTP service.</value>
        [Parameter(Mandatory = true)]
        [Alias("na")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string ipAddress;
        /// <summary>
        /// Gets or sets the IP address of the HTTP Service.
        /// </summary>
        /// <value>The IP address of the HTTP service.</value>
        [Parameter]
        [Alias("addr")]
        public string IPAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }

        private bool enableCacheRedirectionProperty;
        /// <summary>
        /// Gets or sets the switch to enable cache redirection on the LorsaLin.
        /// </summary>
        /// <value>Indicates if the cache redirection should be enabled on the LorsaLin device.</value>
        [Parameter]
        [Alias("isc")]
        public SwitchParameter EnableCacheRedirectionProperty
        {
            get { return enableCacheRedirectionProperty; }
            set { enableCacheRedirectionProperty = value; }
        }

        private string server;
        /// <summary>
        /// Gets or sets the server name of the HTTP Service.
        /// </summary>
        /// <value>The Server name  address of the HTTP Service.</value>
        [Parameter]
        [Alias("sv")]
        public string Server
        {
            get { return server; }
            set { server = value; }
        }

        /// <summary>
        /// Gets or sets the port for the HTTP service.
        /// </summary>
        /// <value>The port for the new HTTP service.</value>
        [Parameter(Mandatory = true)]
        [Alias("po")]
        public uint Port
        {
            get { return port; }
            set { port = value; }
        }

        /// <summary>
        /// Gets or sets the cache type for the service on the LorsaLin. This is limited to "Server" or "Cache".
        /// </summary>
        /// <value>Indicates if LorsaLin should treat this HTTP service as a "Server" or a "Cache".</value>
        [Parameter()]
        public object CacheType
        {
            get { return cacheType; }
            set { cacheType = value; }
        }

        /// <summary>
        /// Gets or sets the 'state' of the HTTP Service. This is limited to "Enabled" or "Disabled".
        /// </summary>
        /// <value>Indicates if the service is 'Enabled' or 'Disabled on the LorsaLin.</value>
        [Parameter()]
        public object State
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// Prepares the HTTP service for the operation by setting variables and values.
        /// </summary>
        protected override void BeginProcessing()
        {
            base.BeginProcessing();
        }

        /// <summary>
        /// Runs the operation to add a HTTP service to the LorsaLin.
        /// </summary>
        protected override void ProcessRecord()
        {

            // Mandatory only forces a value to be supplied, so this check also rejects
            // whitespace-only names. The error is non-terminating: this record is skipped and
            // later pipeline input still runs.
            if (Name == null || Name.Trim().Length == 0)
            {
                WriteError(new ErrorRecord(new ArgumentException(), String.Format(Resources.ERR_AddLorsaLinHTTPServiceCommand_Name_Reqd), ErrorCategory.InvalidArgument, null));
                return;
            }


            // At least one of IPAddress or Server must be non-blank, and either one alone is
            // enough. For example, Server "web01" with no IPAddress passes.
            if (IPAddress == null || IPAddress.Trim().Length == 0) 
            {
                if ( Server == null || Server.Trim().Length == 0)
                {
                    WriteError(new ErrorRecord(new ArgumentException(), Resources.ERR_AddLorsaLinHTTPServiceCommand_ServerNameIp_Reqd, ErrorCategory.InvalidArgument, null));
                    return;
                }
            }

            string ipaddr = null;
            string servername = null;

            if (IPAddress != null && IPAddress.Trim().Length > 0)
                ipaddr = IPAddress.Trim();
            else
                ipaddr = null;

            if (Server != null && Server.Trim().Length > 0)
                servername = Server.Trim();
            else
                servername = null;


            // Retrieve a reference to the PowerShell Connection manager (aka LorsaLinConnections object) 
            // from the SessionState.
            LorsaLinConnections conns = null;
            // If the session holds no connection collection, ThrowTerminatingError stops the
            // cmdlet, so conns is never dereferenced as null below.
            conns = (LorsaLinConnections)SessionState.PSVariable.GetValue("LorsaLinConnections");
            if (conns == null)
            {
                ThrowTerminatingError(new ErrorRecord(new ArgumentException(), Resources.ERR_NoOpenConnection, ErrorCategory.InvalidArgument, null));
            }

            // Retrieve the open connection to the LorsaLin device
            String nsHasKeyValue = NSIP;
            // nsHasKeyValue goes by ref, so GetConnection can change the key it resolved. That
            // resolved value, not the raw NSIP parameter, is later used for the URL and for
            // storing the connection back.
            LorsaLinConnection nsConn = conns.GetConnection(ref nsHasKeyValue);
            if (nsConn == null)
            {
                WriteError(new ErrorRecord(new ArgumentException(), Resources.ERR_NoOpenConnection, ErrorCategory.InvalidArgument, null));
                return;
            }

            // A connection without a config cookie cannot carry the configuration session, so the
            // record ends here with a non-terminating error.
            if (nsConn != null && nsConn.NSConfigCookie == null)
            {
                WriteError(new ErrorRecord(new ArgumentException(), String.Format(Resources.ERR_ConfigOnlyMissing), ErrorCategory.InvalidArgument, null));
                return;
            }

            // If no IP passed for device, assign it here to use default when
            // retrieving proper configcookie/sessionid. Always explicit in VBS.
            NSIP = nsHasKeyValue;


            // Create a handle to the Configuration Service of the LorsaLin device.
            NSConfigService _NSCS = new NSConfigService();
            // Each record builds its own proxy. The endpoint is the resolved device address plus
            // the /soap/ path, and the stored cookie supplies the session.
            _NSCS.Url = "http://" + NSIP + "/soap/";
            _NSCS.Cookie = nsConn.NSConfigCookie;

            simpleResult rval;
            // Name is trimmed for the device call, while CacheType and State are turned from their
            // object form into the SOAP enums here.
            rval = _NSCS.addservice(Name.Trim(), ipaddr, servername, serviceType, Port, ctPort, Utilities.EnumWrapper.getCachTypeEnum(CacheType), Utilities.EnumWrapper.getStateTypeEnum(State));

            // Update configcookie/sessionid if CookieContainer.GetCookies changes it
            // or cached one expires and needs to be refreshed...
            nsConn.NSConfigCookie = _NSCS.Cookie;
            // The cookie is saved and the collection is stored again before rc is checked. A
            // refreshed cookie therefore survives even when the device rejects the request, and
            // later cmdlets in the session reuse it.
            conns.AddConnection(NSIP, nsConn);
            SessionState.PSVariable.Set("LorsaLinConnections", conns);

            // Check the result.  rc=0 is a success.
            if (rval.rc != 0) 
            {
                // A non-zero rc ends the pipeline with the device's message. The rc text becomes
                // the error id, and the proxy is attached as the target object.
                ThrowTerminatingError(new ErrorRecord(
                new UnauthorizedAccessException(rval.message),
                    rval.rc.ToString(),
                    ErrorCategory.AuthenticationError,
                    _NSCS));
            }

            // Emits Name as supplied, untrimmed, so the next command in a pipeline can act on the
            // new service.
            WriteObject(Name, true);
        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
            
        }
    }
}
