/*
 * Removes the binding between a service and a load balancing virtual server on a LorsaLin device
 * through its SOAP configuration service. Each record is checked for both names and matched to a
 * stored session connection by NSIP. It is then sent with unbindlbvserver_service using that
 * connection's cookie. The refreshed cookie is stored back in the session-wide collection before
 * the return code decides between a terminating error and echoing the virtual server name.
 */
using System;
using System.Management.Automation;
using System.Web;
using System.Security.Permissions;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Properties;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    /// <summary>
    /// <para>
    /// The Unbind-LorsaLin.LBVServerFromServiceCommand cmdlet is used to unbind a load balancing virtual server from a service on a LorsaLin device.
    /// </para>
    /// </summary>
    /// <example>
    ///    <code>C:\PS> Unbind-LorsaLin.LBVServerFromService -Name "test_lb_vserver"</code>
    ///    <para>Unbind a service from the load balancing virtual server named test_lb_vserver on the default connected LorsaLin device</para>
    /// </example>
    /// <example>
    ///    <code>C:\PS> Unbind-LorsaLin.LBVServerFromService -Name "test_lb_vserver" -NSIP = 192.168.1.25</code>
    ///    <para>Unbind a service from the load balancing virtual server named test_lb_vserver on the LorsaLin device at 192.168.1.25</para>
    /// </example>
    [Cmdlet("Unbind", "LorsaLin.LBVServerFromService")]
    public class UnbindLorsaLinLBVServerFromServiceCommand : System.Management.Automation.PSCmdlet
    {
        /// <summary>
        /// Name is filled from the pipeline for each record; ServiceName has to be given on the
        /// command line, since it does not bind from the pipeline.
        /// </summary>
        private string name;
        private string serviceName;

        private string _nsip;
        
        /// <summary>
        /// <para type="description">The name of the load balancing virtual server to unbind the service from</para>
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
        /// <para type="description">The name of the service to unbind</para>
        /// </summary>
        [Alias("svn")]
        [Parameter(Mandatory = true)]
        public string ServiceName
        {
            get { return serviceName; }
            set { serviceName = value; }
        }

        /// <summary>
        /// <para type="description">The LorsaLin system IP address which is used to identify which LorsaLin device connection to unbind the load balancing virtual server from the service for.</para>
        /// </summary>
        [Parameter]
        public string NSIP
        {
            get { return _nsip; }
            set { _nsip = value; }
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
            // One error covers both names. If either is null or only whitespace, e.g. ServiceName
            // " " with Name "vs1", nothing is sent and only this record is skipped.
            if ((this.ServiceName == null) || (this.ServiceName.Trim().Length == 0) ||
            (this.Name == null) || (this.Name.Trim().Length == 0))
            {
                WriteError(new ErrorRecord(
                        new ArgumentException(),
                        Resources.ERR_UnbindLorsaLinLBVServerFromServiceCommand_LBVSErver_and_ServiceNameReqd, ErrorCategory.InvalidArgument, null
                    ));
                return;
            }

            LorsaLinConnections connections = null;
            connections = (LorsaLinConnections)SessionState.PSVariable.GetValue("LorsaLinConnections");

            if (connections == null)
            {
                // No collection in the session means no record can succeed, so the pipeline stops
                // here.
                ThrowTerminatingError(new ErrorRecord(
                        new ArgumentException(),
                        Resources.ERR_NoOpenConnection, ErrorCategory.InvalidArgument, null
                    ));
            }

            string ip = NSIP;
            // The ref argument lets GetConnection fill in the address of the connection it chose,
            // for example when NSIP is null; a null connection skips the record.
            LorsaLinConnection connection = connections.GetConnection(ref ip);

            if (connection == null)
            {
                WriteError(new ErrorRecord(
                        new ArgumentException(),
                        Resources.ERR_NoOpenConnection, ErrorCategory.InvalidArgument, null
                    ));
                return;
            }
            // Configuration calls need the config cookie, so a connection without one is refused.
            if (connection != null && connection.NSConfigCookie == null)
            {
                WriteError(new ErrorRecord(
                        new ArgumentException(),
                        string.Format(Resources.ERR_ConfigOnlyMissing), ErrorCategory.InvalidArgument, null
                    ));
                return;
            }
            // The resolved address is kept in NSIP so that the URL and the AddConnection key
            // match.
            NSIP = ip;

            NSConfigService ns = new NSConfigService();
            ns.Url = "http://" + NSIP + "/soap/";
            ns.Cookie = connection.NSConfigCookie;
                  

            // Both names are trimmed, so " vs1 " and "svc1 " are sent as "vs1" and "svc1".
            simpleResult response = ns.unbindlbvserver_service(Name.Trim(), ServiceName.Trim());

            // The session is updated before rc is checked, so the newest cookie survives a failed
            // unbind.
            connection.NSConfigCookie = ns.Cookie;
            connections.AddConnection(NSIP, connection);
            SessionState.PSVariable.Set("LorsaLinConnections", connections);

            if (response.rc != 0)
            {

                // A nonzero rc ends the pipeline with a PermissionDenied error that carries the
                // device's message and uses rc as the error id.
                ThrowTerminatingError(new ErrorRecord(
                        new UnauthorizedAccessException(response.message),
                        response.rc.ToString(),
                        ErrorCategory.PermissionDenied,
                        ns
                    ));
                
            } 
            // Emits the virtual server name as supplied, without trimming.
            WriteObject(Name,true);           
            
        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }
    }
}
