/*
 * Sets the enabled or disabled state of a load balancing monitor on a LorsaLin device through its
 * SOAP configuration service. Each piped name is checked and matched to a stored connection by
 * NSIP, then sent with setlbmonitor_state together with the monitor type and the target state. The
 * connection's cookie is refreshed in the session-wide collection before the device's return code
 * is checked.
 */
using System;
using System.Management.Automation;
using System.Web;
using System.Security.Permissions;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    /// <summary>
    /// <para>
    /// The Set-LorsaLin.LBMonitorStateCommand cmdlet is used to set the monitor state on a LorsaLin device.
    /// </para>
    /// </summary>
    /// <example>
    ///    <code>C:\PS> Set-LorsaLin.LBMonitorState -Name "test_monitor"</code>
    ///    <para>Sets the monitor state for test_monitor on the default connected LorsaLin device as enabled</para>
    /// </example>
    /// <example>
    ///    <code>C:\PS> Set-LorsaLin.LBMonitorState -Name "test_monitor" -NSIP = 192.168.1.25</code>
    ///    <para>Set the monitor state for test_monitor on the LorsaLin device at 192.168.1.25 as enabled</para>
    /// </example>
    [Cmdlet("Set", "LorsaLin.LBMonitorState")]
    public class SetLorsaLinLBMonitorStateCommand : System.Management.Automation.PSCmdlet
    {
        private string name;
        /// <summary>
        /// HTTP is sent as the monitor type unless MonitorType is supplied.
        /// </summary>
        private monitortypeEnum monitorType = monitortypeEnum.HTTP;
       
        private string _nsip;
        /// <summary>
        /// Without a State argument this holds the enum's default (zero) value, and that value is
        /// what gets sent.
        /// </summary>
        private enabledisabledEnum state;

        /// <summary>
        /// <para type="description">The name of the LorsaLin load balancing monitor whose state to set</para>
        /// </summary>
        [Alias("na")]
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory = true,ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, Position = 0)]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// <para type="description">The monitor type of the LorsaLin load balancing monitor that we are setting state for</para>
        /// </summary>
        [Alias("mt")]
        [Parameter]
        public monitortypeEnum MonitorType
        {
            get { return monitorType; }
            set { monitorType = value; }
        }

        /// <summary>
        /// <para type="description">The LorsaLin system IP address which is used to identify which LorsaLin device connection to set the monitor state on the LorsaLin device for.</para>
        /// </summary>
        [Parameter]
        public string NSIP
        {
            get { return _nsip; }
            set { _nsip = value; }
        }

        /// <summary>
        /// <para type="description">State to set the load balancing monitor to</para>
        /// </summary>
        [Parameter]
        public enabledisabledEnum State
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
            // Names made only of whitespace pass ValidateNotNullOrEmpty, so they are rejected here
            // and only this record is skipped.
            if ((this.Name == null) || (this.Name.Trim().Length == 0))
            {
                WriteError(new ErrorRecord(
                        new ArgumentException(),
                        "You must provide the Name of the monitor whose state you want to set.", ErrorCategory.InvalidArgument, null
                    ));
                return;
            }

            LorsaLinConnections connections = null;
            connections = (LorsaLinConnections)SessionState.PSVariable.GetValue("LorsaLinConnections");

            if (connections == null)
            {
                // With no connection collection in the session, the whole pipeline stops.
                ThrowTerminatingError(new ErrorRecord(
                        new ArgumentException(),
                        "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null
                    ));
            }

            string ip = NSIP;
            // ip is passed by ref so GetConnection can replace it with the address of the
            // connection it selects, for example when NSIP is null.
            LorsaLinConnection connection = connections.GetConnection(ref ip);

            if (connection == null)
            {
                WriteError(new ErrorRecord(
                        new ArgumentException(),
                        "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null
                    ));
                return;
            }
            // The monitor call needs the config cookie, so a connection without one is refused for
            // this record.
            if (connection != null && connection.NSConfigCookie == null)
            {
                WriteError(new ErrorRecord(
                        new ArgumentException(),
                        "Could not find an open connection to this LorsaLin device. possible causes -- you have selected false for \"ConfigOnly\" parameter in \"connectTOdevice\" activity.", ErrorCategory.InvalidArgument, null
                    ));
                return;
            }
            // NSIP now holds the resolved address, which the URL and the stored key below both
            // use.
            NSIP = ip;

            NSConfigService ns = new NSConfigService();
            ns.Url = "http://" + NSIP + "/soap/";
            ns.Cookie = connection.NSConfigCookie;
                  

          
            // Only Name is trimmed; the monitor type and the state are enum values passed straight
            // through.
            simpleResult response = ns.setlbmonitor_state(Name.Trim(), MonitorType, State);

            // The cookie and the collection are saved before rc is examined, so the session keeps
            // them even if the device rejects the change.
            connection.NSConfigCookie = ns.Cookie;
            connections.AddConnection(NSIP, connection);
            SessionState.PSVariable.Set("LorsaLinConnections", connections);

            if (response.rc != 0)
            {

                // A nonzero rc is raised as a terminating PermissionDenied error carrying the
                // device's message, with rc as the error id.
                ThrowTerminatingError(new ErrorRecord(
                        new UnauthorizedAccessException(response.message),
                        response.rc.ToString(),
                        ErrorCategory.PermissionDenied,
                        ns
                    ));
                
            } 
            // The monitor name is emitted untrimmed on success.
            WriteObject(Name,true);           
            
        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }
    }
}
