/*
 * Gets statistics for load-balanced services from a LorsaLin device via the SOAP statistics
 * service. Each record takes the connection for NSIP from the shared LorsaLinConnections session
 * variable, requires its statistics cookie, and calls statservice with Name. The cookie that comes
 * back replaces the stored one, the connection is re-added and the table saved to the session, and
 * the result list is then written out item by item.
 */
using System;
using System.Management.Automation;
using System.Web.Services;
using System.Collections.Generic;
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    [Cmdlet(VerbsCommon.Get, "LorsaLin.NSServiceStatistics")]
    public class GetLorsaLinNSServiceStatsCommand : PSCmdlet
    {
 

        string name;
        /// <summary>
        /// Name can come from the pipeline, so each piped value triggers one statservice call; it
        /// is sent unchanged, including null.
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
                ThrowTerminatingError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));

            // Get specific connection.
            string nsipInUse = NSIP;
            // Passed by reference so GetConnection can swap the address, which NSIP then takes
            // before the URL is built.
            LorsaLinConnection connection = connections.GetConnection(ref nsipInUse);
            if (connection == null)
            {
                WriteError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));
                return;
            }
            else if (connection.NSStatCookie == null)
            {
                // A connection opened without a statistics session has no statistics cookie, so
                // this record is skipped with a non-terminating error.
                WriteError(new ErrorRecord(new ArgumentException(),
                    "Could not find an open connection to this LorsaLin device. possible causes -- you have selected \"false\" for \"StatOnly\" parameter in \"connectTOdevice\" activity.", ErrorCategory.InvalidArgument, null));
                return;
            }
            // Refresh nsip incase there was a load balancing.
            NSIP = nsipInUse;

            NSStatService service = new NSStatService();
            service.Url = "http://" + NSIP + "/soap/"; 
            service.Cookie = connection.NSStatCookie;

            statserviceResult result = service.statservice(Name);

            //save the cookies back into our connections
            connection.NSStatCookie = service.Cookie;
            connections.AddConnection(NSIP, connection);

            // Save back to PowerShell session state.
            SessionState.PSVariable.Set("LorsaLinConnections", connections);

            // With enumeration on, each statistics entry becomes a separate pipeline object.
            WriteObject(result.List, true);
        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }
    }

}
