/*
 * Deletes a load balancing virtual server on a LorsaLin device through its SOAP configuration
 * service, one pipeline record per name. Each record is checked and matched to a stored session
 * connection by NSIP, then sent with rmlbvserver using that connection's cookie. The cookie is
 * saved back into the session-wide collection before the return code decides between a terminating
 * error and echoing the name.
 */
using System;
using System.Management.Automation;
using System.Web;
using System.Security.Permissions;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    /// <summary>
    /// <para>
    /// The Remove-LorsaLin.LBVServerCommand cmdlet is used to remove a load balancing virtual server on a LorsaLin device.
    /// </para>
    /// </summary>
    /// <example>
    ///    <code>C:\PS> Remove-LorsaLin.LBVServer -Name "test_lb_vserver"</code>
    ///    <para>Remove the load balancing virtual server named test_lb_vserver on the default connected LorsaLin device</para>
    /// </example>
    /// <example>
    ///    <code>C:\PS> Remove-LorsaLin.LBVServer -Name "test_lb_vserver" -NSIP = 192.168.1.25</code>
    ///    <para>Remove a load balancing virtual server named test_lb_vserver on the LorsaLin device at 192.168.1.25</para>
    /// </example>
    [Cmdlet("Remove", "LorsaLin.LBVServer")]
    public class RemoveLorsaLinLBVServerCommand : System.Management.Automation.PSCmdlet
    {
        /// <summary>
        /// This field is refilled for every pipeline record, because Name binds from the pipeline
        /// by value and by property name.
        /// </summary>
        private string name;
        
        private string _nsip;

        /// <summary>
        /// <para type="description">The name of the load balancing virtual server to remove</para>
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
        /// <para type="description">The LorsaLin system IP address which is used to identify which LorsaLin device connection to remove the load balancing virtual server for.</para>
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
            // ValidateNotNullOrEmpty still admits names made only of spaces; these are caught
            // here, and only the current record is skipped.
            if (Name  == null || Name .Trim().Length == 0)
            {
                WriteError(new ErrorRecord(
                        new ArgumentException(),
                        "You must provide the name of the virtual server on the LorsaLin device that will be removed.", ErrorCategory.InvalidArgument, null
                    ));
                return;
            }


            LorsaLinConnections connections = null;
            connections = (LorsaLinConnections)SessionState.PSVariable.GetValue("LorsaLinConnections");

            if (connections == null)
            {
                // The error is terminating because no later record could find a connection either.
                ThrowTerminatingError(new ErrorRecord(
                        new ArgumentException(),
                        "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null
                    ));
            }

            string ip = NSIP;
            // GetConnection may change ip through the ref argument, e.g. to the address of the
            // connection it picks when NSIP was not given.
            LorsaLinConnection connection = connections.GetConnection(ref ip);

            if (connection == null)
            {
                WriteError(new ErrorRecord(
                        new ArgumentException(),
                        "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null
                    ));
                return;
            }
            // Connections opened without a config cookie cannot issue configuration calls, so the
            // record is refused.
            if (connection != null && connection.NSConfigCookie == null)
            {
                WriteError(new ErrorRecord(
                        new ArgumentException(),
                        "Could not find an open connection to this LorsaLin device. possible causes -- you have selected false for \"ConfigOnly\" parameter in \"connectTOdevice\" activity.", ErrorCategory.InvalidArgument, null
                    ));
                return;
            }
            // The resolved address is stored in NSIP, and both the URL and the AddConnection key
            // use it.
            NSIP = ip;

            NSConfigService ns = new NSConfigService();
            ns.Url = "http://" + NSIP + "/soap/";
            ns.Cookie = connection.NSConfigCookie;
                  

            // Name is sent exactly as given; the trim above only serves the blank test, so " vs1 "
            // reaches the device with its spaces.
            simpleResult response = ns.rmlbvserver(Name);

            // The session is updated before rc is checked, so the newest cookie is kept even when
            // the removal is rejected.
            connection.NSConfigCookie = ns.Cookie;
            connections.AddConnection(NSIP, connection);
            SessionState.PSVariable.Set("LorsaLinConnections", connections);

            if (response.rc != 0)
            {

                // A nonzero rc ends the pipeline. The device's message becomes the exception text
                // and rc becomes the error id.
                ThrowTerminatingError(new ErrorRecord(
                        new UnauthorizedAccessException(response.message),
                        response.rc.ToString(),
                        ErrorCategory.PermissionDenied,
                        ns
                    ));
                
            } 
            // The name that was removed is echoed as output.
            WriteObject(Name,true);           
            
        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }
    }
}
