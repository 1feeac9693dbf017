/*
 * Reads server definitions from a LorsaLin device through its SOAP configuration service and
 * writes them to the pipeline one by one. For each record it finds the stored connection for NSIP
 * in the session variable and calls getserver with the optional name and the Internal switch. It
 * then writes the possibly renewed cookie back into the session collection. An empty result
 * becomes a non-terminating error whose text depends on whether a name was given.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Web;
using System.Security.Permissions;


namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    /// <summary>
    /// <para>
    /// Uses the required parameters to get the server from the LorsaLin device which is used to identify which LorsaLin device connection to get the server from.
    /// </para>
    /// </summary>
    /// <example>
    ///    <code>C:\PS> Get-LorsaLin.Server testVserver </code>
    ///    <para>Get the server named testVserver</para>
    /// </example>
    /// <example>
    ///    <code>C:\PS> Get-LorsaLin.Server -Name "test_lb_vserver" </code>
    ///    <para>Get the server named test_lb_vserver</para>
    /// </example>
    [Cmdlet("Get", "LorsaLin.Server")]
    public class GetLorsaLinServerCommand : System.Management.Automation.PSCmdlet
    {
        private string name;
        /// <summary>
        /// Backs the Internal switch. SwitchParameter converts to and from bool implicitly, so this
        /// is false unless the switch is given.
        /// </summary>
        private bool _internal ;
        private string _nsip;
        

        /// <summary>
        /// <para type="description">Name of the server.</para>
        /// </summary>
        [ Alias("na")]
        [ Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        public string Name
        {
            // Optional. When it is absent, null goes to getserver, and the name only decides which
            // not-found message is written.
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// <para type="description">Includes the internally created server.</para>
        /// </summary>
        [Alias("in")]
        [ Parameter]
        public SwitchParameter Internal
        {
            get { return _internal; }
            set { _internal = value; }
        }

        /// <summary>
        /// <para type="description">The LorsaLin system IP address which is used to identify which LorsaLin device connection to get the servers from.</para>
        /// </summary>
        [ Parameter]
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
            

            LorsaLinConnections connections = null;
            connections = (LorsaLinConnections)SessionState.PSVariable.GetValue("LorsaLinConnections");

            if (connections == null)
            {
                // Missing connections stop the whole pipeline, since no record could be served.
                ThrowTerminatingError(new ErrorRecord(
                        new ArgumentException(),
                        "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null
                    ));
            }
             string ip = NSIP;
            // The ref argument lets GetConnection supply the address of the connection it chose
            // when NSIP is null.
            LorsaLinConnection connection = connections.GetConnection(ref ip);

            if (connection == null)
            {
                WriteError(new ErrorRecord(
                        new ArgumentException(),
                        "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null
                    ));
                return;
            }
            // A connection with no config cookie cannot query the configuration service, so this
            // record is skipped.
            if (connection != null && connection.NSConfigCookie == null)
            {
                WriteError(new ErrorRecord(
                        new ArgumentException(),
                        "Could not find an open connection to this LorsaLin device. possible causes -- you have selected false for \"ConfigOnly\" parameter in \"connectTOdevice\" activity.", ErrorCategory.InvalidArgument, null
                    ));
                return;
            }
            // NSIP takes the resolved address so that the URL below targets the chosen device.
            NSIP = ip;

            NSConfigService ns = new NSConfigService();         
            ns.Url = "http://"+NSIP+"/soap/";                       
            ns.Cookie = connection.NSConfigCookie; 
                  

            // Name is passed untrimmed, while the messages below use its trimmed form; Internal is
            // passed along as given.
            getserverResult response = ns.getserver(Name, Internal);

            // The cookie and the collection are written back before the result is inspected.
            connection.NSConfigCookie = ns.Cookie;
            connections.AddConnection(NSIP, connection);
            SessionState.PSVariable.Set("LorsaLinConnections", connections);

            if (response != null)
            {
                // A null List and an empty List are treated alike. Name " web1 " yields "No Server
                // was found with the name web1.", while a null or blank Name yields "No Servers
                // were found."
                if (response.List == null || (response.List != null && response.List.Length == 0))
                {
                    if (Name != null && Name.Trim().Length > 0)
                    {
                        WriteError(new ErrorRecord(
                                new ArgumentException(),
                                String.Format("No Server was found with the name {0}.", Name.Trim()),
                                ErrorCategory.InvalidArgument,
                                null));
                        return;
                    }
                    else
                    {
                        WriteError(new ErrorRecord(
                                new ArgumentException(),
                                "No Servers were found.",
                                ErrorCategory.InvalidArgument,
                                null));
                        return;
                    }
                }
            }
            // The true flag enumerates the array, so each server reaches the pipeline as its own
            // object.
            WriteObject(response.List,true);                  
            
        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }

      }
}
