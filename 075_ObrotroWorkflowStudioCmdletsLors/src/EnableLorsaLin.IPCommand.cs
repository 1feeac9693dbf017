/*
 * Enables an SNIP address on a LorsaLin device through its SOAP configuration service, taking
 * addresses from the pipeline one record at a time. Each record is checked and matched to a stored
 * connection by NSIP, then sent with enablensip using that connection's cookie. The refreshed
 * cookie is saved back into the session-wide connection collection before the device's return code
 * is examined.
 */
using System;
using System.Management.Automation;
using System.Web;
using System.Security.Permissions;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    /// <summary>
    /// <para>
    /// The Enable-LorsaLin.IPCommand cmdlet is used to enable an SNIP on a LorsaLin device.
    /// </para>
    /// </summary>
    /// <example>
    ///    <code>C:\PS> Enable-LorsaLin.IP -IPAddress 192.168.0.123</code>
    ///    <para>Enable the SNIP as the ip address 192.168.0.123 on the default connected LorsaLin device </para>
    /// </example>
    /// <example>
    ///    <code>C:\PS> Enable-LorsaLin.IP -IPAddress 192.168.0.123 -NSIP 192.168.1.25</code>
    ///    <para>Enable the SNIP as the ip address 192.168.0.123 on the LorsaLin device at 192.168.1.25</para>
    /// </example>
    [Cmdlet("Enable", "LorsaLin.IP")]
    public class EnableLorsaLinIPCommand : System.Management.Automation.PSCmdlet
    {

        /// <summary>
        /// This field is set again for every pipeline record, because the parameter binds from the
        /// pipeline both by value and by property name.
        /// </summary>
        private string ipAddress;
      
        private string _nsip;

        /// <summary>
        /// <para type="description">IP address of the SNIP to be enabled.</para>
        /// </summary>
        [Alias("addr")]
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory = true,ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, Position = 0)]
        public string IPAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }
  
        /// <summary>
        /// <para type="description">The LorsaLin system IP address which is used to identify which LorsaLin device connection to enable the SNIP for.</para>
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
            // ValidateNotNullOrEmpty lets whitespace through, so an address of " " ends here as a
            // non-terminating error and the next piped address is still handled.
            if ((this.IPAddress == null) || (this.IPAddress.Trim().Length == 0))
            {
                WriteError(new ErrorRecord(
                        new ArgumentException(),
                        "You must provide the IP Address for the LorsaLin device that will be enabled.", ErrorCategory.InvalidArgument, null
                    ));
                return;
            }

            LorsaLinConnections connections = null;
            connections = (LorsaLinConnections)SessionState.PSVariable.GetValue("LorsaLinConnections");

            if (connections == null)
            {
                // This error is terminating: without any stored connections every later record
                // would fail the same way.
                ThrowTerminatingError(new ErrorRecord(
                        new ArgumentException(),
                        "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null
                    ));
            }

            string ip = NSIP;
            // GetConnection may rewrite ip through the ref argument, e.g. filling in the address
            // of the connection it picks when NSIP is null; a null connection skips only this
            // record.
            LorsaLinConnection connection = connections.GetConnection(ref ip);

            if (connection == null)
            {
                WriteError(new ErrorRecord(
                        new ArgumentException(),
                        "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null
                    ));
                return;
            }
            // Without a config cookie the request below could not be made on this connection, so
            // the record is refused here.
            if (connection != null && connection.NSConfigCookie == null)
            {
                WriteError(new ErrorRecord(
                        new ArgumentException(),
                        "Could not find an open connection to this LorsaLin device. possible causes -- you have selected false for \"ConfigOnly\" parameter in \"connectTOdevice\" activity.", ErrorCategory.InvalidArgument, null
                    ));
                return;
            }
            // The address GetConnection settled on replaces NSIP, so the URL and the stored key
            // agree.
            NSIP = ip;

            NSConfigService ns = new NSConfigService();
            ns.Url = "http://" + NSIP + "/soap/";
            ns.Cookie = connection.NSConfigCookie;
                  

          
            simpleResult response = ns.enablensip(IPAddress.Trim());

            // The cookie and the collection are saved before rc is checked, so the session keeps
            // the newest cookie even if enabling fails.
            connection.NSConfigCookie = ns.Cookie;
            connections.AddConnection(NSIP, connection);
            SessionState.PSVariable.Set("LorsaLinConnections", connections);

            if (response.rc != 0)
            {

                // A failure here ends the pipeline, so addresses later in the input are not
                // processed.
                ThrowTerminatingError(new ErrorRecord(
                        new UnauthorizedAccessException(response.message),
                        response.rc.ToString(),
                        ErrorCategory.PermissionDenied,
                        ns
                    ));
                
            } 
            // Outputs the address as it was received, spaces included.
            WriteObject(IPAddress,true);           
            
        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }
    }
}
