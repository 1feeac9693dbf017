/*
 * Fetches statistics for service group entities on a LorsaLin device through the statistics SOAP
 * service rather than the configuration one. Each pipeline record resolves the connection for NSIP
 * from the shared session variable LorsaLinConnections and requires its stat cookie. It calls
 * statservicegroupentity with Name, copies the cookie the service ends with back into the
 * connection and the variable, and writes each item of the result list.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Utilities;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    [Cmdlet(VerbsCommon.Get, "LorsaLin.LBSGEntityStatistics")]
    public class GetLorsaLinLBSGEntityStatsCommand : PSCmdlet
    {
        /// <summary>
        /// Optional and neither validated nor trimmed, unlike the name parameters of the
        /// configuration cmdlets; it goes to the service as bound.
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [Alias("na")]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        [Parameter]
        public string NSIP
        {
            get
            {
                return this._nsip;
            }
            set
            {
                this._nsip = value;
            }
        }

        protected override void BeginProcessing()
        {
            base.BeginProcessing();
        }

        protected override void ProcessRecord()
        {

            LorsaLinConnections theConnections = null;
            theConnections = (LorsaLinConnections)this.SessionState.PSVariable.GetValue("LorsaLinConnections");
            if (theConnections == null)
            {
                this.ThrowTerminatingError(
                    new ErrorRecord(new ArgumentException(),
                      "Could not find an open connection to this LorsaLin device.",
                      ErrorCategory.InvalidArgument,
                      null));
            }
            string key = this.NSIP;
            // key is passed by ref; GetConnection may rewrite it, and NSIP then takes the
            // rewritten value.
            Obrotro.WorkflowStudio.Cmdlets.LorsaLin.LorsaLinConnection conn = theConnections.GetConnection(ref key);
            if (conn == null)
            {
                this.WriteError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));
                return;
            }
            // This checks NSStatCookie, not NSConfigCookie, because the call below runs in the
            // statistics session.
            if ((conn != null) && (conn.NSStatCookie == null))
            {
                this.WriteError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device. possible causes -- you have selected \"false\" for \"StatOnly\" parameter in \"connectTOdevice\" activity.", ErrorCategory.InvalidArgument, null));
                return;
            }

            this.NSIP = key;
            NSStatService service = new NSStatService();
            service.Url = "http://" + this.NSIP + "/soap/";
            service.Cookie = conn.NSStatCookie;

            statservicegroupentityResult result = service.statservicegroupentity(Name);

            // Only the stat cookie is refreshed here; the connection's config cookie is left as it
            // was.
            conn.NSStatCookie = service.Cookie;
            theConnections.AddConnection(this.NSIP, conn);
            SessionState.PSVariable.Set("LorsaLinConnections", theConnections);
            // Each entry of List is written as a separate pipeline object.
            this.WriteObject(result.List, true);
        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }

        private string name;
        private string _nsip;

    }
}
