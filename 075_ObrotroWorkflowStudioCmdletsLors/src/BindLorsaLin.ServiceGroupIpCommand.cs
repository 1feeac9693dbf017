/*
 * Binds a member, given by IP address or by server name, to a service group on a LorsaLin device
 * through its SOAP configuration service. ProcessRecord checks the group name and reads the
 * session-wide LorsaLinConnections collection from a PowerShell variable. It then picks a
 * connection by NSIP and calls bindservicegroup_ip with that connection's config cookie.
 * Afterwards the cookie, which may have been renewed, is written back and the collection is stored
 * in the variable again, so later cmdlets in the same session reuse it. A nonzero return code from
 * the device ends the pipeline.
 */
using System;
using System.Management.Automation;
using System.Web;
using System.Security.Permissions;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Properties;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Utilities;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    /// <summary>
    /// <para>
    /// The Bind-LorsaLin.ServiceGroupIpCommand cmdlet is used to bind a service group on the LorsaLin device.
    /// </para>
    /// </summary>
    /// <example>
    ///    <code>C:\PS> Bind-LorsaLin.ServiceGroupIp -Name "test_lb_vserver"</code>
    ///    <para>Binds the service group named test_lb_vserver on the default connected LorsaLin device</para>
    /// </example>
    /// <example>
    ///    <code>C:\PS> Bind-LorsaLin.ServiceGroupIp -Name "test_lb_vserver" -NSIP = 192.168.1.25</code>
    ///    <para>Binds a service group named test_lb_vserver on the LorsaLin device at 192.168.1.25</para>
    /// </example>
    [Cmdlet("Bind", "LorsaLin.ServiceGroupIp")]
    public class BindLorsaLinServiceGroupIpCommand : System.Management.Automation.PSCmdlet
    {
        /// <summary>
        /// Null when the caller omits NSIP; ProcessRecord overwrites it with whatever address
        /// GetConnection leaves in its ref argument.
        /// </summary>
        private string _nsip;

        private string name;
        private string ipAddress;
        private string server;
        private uint port = 80;
        /// <summary>
        /// These are the values sent to the device when Weight, ServerId or State are not supplied;
        /// State is an object that holds the string "Enabled" until a caller sets it.
        /// </summary>
        private uint weight = 1;
        private uint serverId = 1;
        private object state = "Enabled";


        /// <summary>
        /// <para type="description">The LorsaLin system IP address which is used to identify which LorsaLin device connection to bind to the service group on the LorsaLin device.</para>
        /// </summary>
        [Parameter]
        public string NSIP
        {
            get { return _nsip; }
            set { _nsip = value; }
        }

        /// <summary>
        /// <para type="description">Name of the service group to be bound.</para>
        /// </summary>
        [Alias("na")]
        [Parameter(Mandatory = true)]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// <para type="description">IP address of the service to be bound.</para>
        /// </summary>
        [Alias("addr")]
        [Parameter]
        public string IPAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }

        /// <summary>
        /// <para type="description">IP address or hostname of the service to be bound.</para>
        /// </summary>
        [Parameter]
        [Alias("sv")]
        public string Server
        {
            get { return this.server; }
            set { this.server = value; }
        }

        /// <summary>
        /// <para type="description">Server port on which the load balanced service is running.</para>
        /// </summary>
        [Alias("po")]
        [Parameter(Mandatory = true)]
        public uint Port
        {
            get { return port; }
            set { port = value; }
        }

        /// <summary>
        /// <para type="description">The weight (1 to 100) to assign to the server.</para>
        /// </summary>
        [Alias("wt")]
        [Parameter]
        public uint Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        /// <summary>
        /// <para type="description"> server identifier attached to the service. Used when defining Cluster setup. Applicable to only TCP services.</para>
        /// </summary>
        [Parameter]
        public uint ServerId
        {
            get { return serverId; }
            set { serverId = value; }
        }

        /// <summary>
        /// <para type="description">Initial state of the service after binding.</para>
        /// </summary>
        [Parameter]
        public object State
        {
            get { return state; }
            set { state = value; }
        }


        protected override void BeginProcessing()
        {
            base.BeginProcessing();
        }

        /// <summary>        
        /// Record the identity for each object.
        /// </summary>
        protected override void ProcessRecord()
        {
            // Mandatory rejects a missing or empty value, but a name made only of spaces, such as
            // "  ", still gets here. The trim test reports it as a non-terminating error and skips
            // only this record.
            if ((this.Name == null) || (this.Name.Trim().Length == 0))
            {
                WriteError(new ErrorRecord(
                        new ArgumentException(),
                        Resources.ERR_BindLorsaLinServiceGroupIpCommand_ServiceGroupReqd, ErrorCategory.InvalidArgument, null
                    ));
                return;
            }

            LorsaLinConnections connections = null;
            // The collection lives in the session variable LorsaLinConnections, so an earlier
            // connect step in the same session must have stored it there; the cast expects that
            // type.
            connections = (LorsaLinConnections)SessionState.PSVariable.GetValue("LorsaLinConnections");

            if (connections == null)
            {
                // With no collection at all no record can succeed, so this stops the whole
                // pipeline instead of skipping one record.
                ThrowTerminatingError(new ErrorRecord(
                        new ArgumentException(),
                        Resources.ERR_NoOpenConnection, ErrorCategory.InvalidArgument, null
                    ));
            }

            string ip = NSIP;
            // ip is passed by ref so GetConnection can give back the address of the connection it
            // chose, for example when NSIP was left null. A null result means no matching device,
            // and only this record is skipped.
            LorsaLinConnection connection = connections.GetConnection(ref ip);

            if (connection == null)
            {
                WriteError(new ErrorRecord(
                        new ArgumentException(),
                        Resources.ERR_NoOpenConnection, ErrorCategory.InvalidArgument, null
                    ));
                return;
            }
            // A connection without a config cookie cannot be used with the configuration service,
            // so it is refused before any request is built.
            if (connection != null && connection.NSConfigCookie == null)
            {
                WriteError(new ErrorRecord(
                        new ArgumentException(),
                        string.Format(Resources.ERR_ConfigOnlyMissing), ErrorCategory.InvalidArgument, null
                    ));
                return;
            }
            // The resolved address is copied back so that the URL below and the AddConnection key
            // use the same value.
            NSIP = ip;

            NSConfigService ns = new NSConfigService();
            ns.Url = "http://" + NSIP + "/soap/";
            ns.Cookie = connection.NSConfigCookie;

            // Only Name is trimmed. IPAddress and Server are sent as given and either may be null,
            // since neither is mandatory. State goes through EnumWrapper.getStateTypeEnum before
            // the call.
            simpleResult response = ns.bindservicegroup_ip(Name.Trim(), IPAddress, Server, Port, Weight, ServerId, EnumWrapper.getStateTypeEnum(State));

            // The cookie is copied back, the connection is re-registered under the resolved
            // address and the collection is saved, all before the return code is checked. The
            // session therefore keeps the latest cookie even when the call fails.
            connection.NSConfigCookie = ns.Cookie;
            connections.AddConnection(NSIP, connection);
            SessionState.PSVariable.Set("LorsaLinConnections", connections);

            // A nonzero rc becomes a terminating PermissionDenied error. Its error id is rc as
            // text, its exception message is the device's message, and its target object is the
            // service proxy.
            if (response.rc != 0)
            {

                ThrowTerminatingError(new ErrorRecord(
                        new UnauthorizedAccessException(response.message),
                        response.rc.ToString(),
                        ErrorCategory.PermissionDenied,
                        ns
                    ));
                
            }
            // On success the group name is emitted as supplied, untrimmed.
            WriteObject(Name, true);
            
        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }
    }
}
