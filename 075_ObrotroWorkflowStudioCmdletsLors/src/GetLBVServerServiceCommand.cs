/*
 * Lists the services bound to a load-balancing virtual server on a LorsaLin device. It reads the
 * shared LorsaLinConnections session variable, selects the connection for NSIP, queries
 * getlbvserver with the configuration cookie, and emits the service names of the first vserver in
 * the reply one at a time. Afterwards the refreshed cookie and connection are stored back into the
 * session table for later cmdlets. An empty reply becomes a non-terminating error whose wording
 * depends on whether a Name was given.
 */
using System;
using System.Management.Automation;
using System.Web.Services;
using System.Collections.Generic;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Properties;
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    /// <summary>
    /// This cmdlet get the service(s) of a vserver
    /// </summary>
    [Cmdlet("Get", "LBVserver.Service")]
    public class GetLBVServerServiceCommand: PSCmdlet
    {

        string name;
        /// <summary>
        /// Optional; when it is null or blank the query is sent without a usable vserver name, and
        /// an empty reply is reported as no vservers configured instead of no vserver with this
        /// name.
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [Alias("na")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        string _nsip;
        [Parameter()]
        public string NSIP
        {
            get { return _nsip; }
            set { _nsip = value; }
        }

        protected override void BeginProcessing()
        {
            base.BeginProcessing();
        }

        protected override void ProcessRecord()
        {            
            // Get Variable
            LorsaLinConnections connections = (LorsaLinConnections)SessionState.PSVariable.GetValue("LorsaLinConnections");
            if (connections == null)
                ThrowTerminatingError(new ErrorRecord(new ArgumentException(), Resources.ERR_NoOpenConnection, ErrorCategory.InvalidArgument, null));

            // Get specific connection.
            string nsipInUse = NSIP;
            // NSIP is passed by reference so GetConnection can replace the address; the value it
            // leaves decides the URL and the key used when saving the connection back.
            LorsaLinConnection connection = connections.GetConnection(ref nsipInUse);
            if(connection == null)
            {
                WriteError(new ErrorRecord(new ArgumentException(), Resources.ERR_NoOpenConnection, ErrorCategory.InvalidArgument, null));
                return;
            }
            else if (connection.NSConfigCookie == null)
            {
                WriteError(new ErrorRecord(new ArgumentException(),
                    String.Format(Resources.ERR_ConfigOnlyMissing, new Object[] { }), ErrorCategory.InvalidArgument, null));
                return;
            }
            // Refresh nsip incase there was a load balancing.
            NSIP = nsipInUse;

            NSConfigService service = new NSConfigService();           
            service.Url = "http://" + NSIP + "/soap/"; 
            service.Cookie = connection.NSConfigCookie;

            getlbvserverResult result = service.getlbvserver(Name);
            String[] svc = null;
            if (result != null)
            {
                // A null List and a zero-length List are treated alike; for example Name "vs1"
                // with no data gives the named-vserver error, while a blank Name gives the
                // no-vservers error.
                if (result.List == null || (result.List != null && result.List.Length == 0))
                {
                    if (Name != null && Name.Trim().Length > 0)
                    {
                        // If user provides name of a single vserver got no data
                        WriteError(new ErrorRecord(new ArgumentException(), String.Format(Resources.ERR_GetLBVServerServiceCommand_NoLBVServerwithName, Name), ErrorCategory.InvalidArgument, null));
                        return;
                    }
                    else
                    {
                        // No configured vservers in lorsalin.
                        WriteError(new ErrorRecord(new ArgumentException(), String.Format(Resources.ERR_GetLBVServerServiceCommand_NoLBVServer, new Object[] { }), ErrorCategory.InvalidArgument, null));
                        return;
                    }

                }
            }

            if (result != null && result.List != null && result.List.Length != 0)
            {
                // Only the first entry of List is read, so when several vservers come back just
                // the first one's services are emitted; a null or empty servicename array leaves
                // svc null.
                if (result.List[0].servicename != null && result.List[0].servicename.Length != 0)
                {
                    svc = new string[result.List[0].servicename.Length];
                    svc = result.List[0].servicename;
                }

            }

            //save the cookies back into our connections
            connection.NSConfigCookie = service.Cookie;
            connections.AddConnection(NSIP, connection);

            // Save back to PowerShell session state.
            SessionState.PSVariable.Set("LorsaLinConnections", connections);

            // With enumeration on, each service name in the array becomes its own pipeline object.
            WriteObject(svc, true);

        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }
    }  
    
}
