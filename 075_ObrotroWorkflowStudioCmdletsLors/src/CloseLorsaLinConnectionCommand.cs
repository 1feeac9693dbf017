/*
 * Ends the SOAP sessions of one LorsaLin connection and drops it from the shared session variable
 * LorsaLinConnections. For each pipeline record it resolves the connection for NSIP and logs out
 * of the configuration service if a config cookie is held, then out of the statistics service if a
 * stat cookie is held. Only after both succeed does it remove the entry under the resolved key and
 * write NSIP out. A failed logout stops the pipeline before the entry is removed.
 */
using System;
using System.Management.Automation;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Utilities;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    [Cmdlet(VerbsCommon.Close, "LorsaLin.Connection")]
    public class CloseLorsaLinConnectionCommand : PSCmdlet
    {
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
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
                      Properties.Resources.ERR_NoOpenConnection,
                      ErrorCategory.InvalidArgument,
                      null));
            }
            string key = this.NSIP;
            // key is passed by ref and may be changed by GetConnection; NSIP takes that value so
            // that RemoveConnection targets the entry that was found.
            Obrotro.WorkflowStudio.Cmdlets.LorsaLin.LorsaLinConnection conn = theConnections.GetConnection(ref key);
            if (conn == null)
            {
                this.WriteError(new ErrorRecord(new ArgumentException(), LorsaLin.Properties.Resources.ERR_NoOpenConnection, ErrorCategory.InvalidArgument, null));
                return;
            }
            this.NSIP = key;

            // Close the LorsaLin Configuration Service Session
            simpleResult result = null;
            // Each service is logged out only if its cookie is set, since a connection may hold
            // one session without the other.
            if (conn.NSConfigCookie != null)
            {
                NSConfigService configService = new NSConfigService();
                configService.Url = "http://" + this.NSIP + "/soap/";
                configService.Cookie = conn.NSConfigCookie;
                result = configService.logout();
                // Return code 1041 is accepted like 0. Any other code terminates, which leaves the
                // stat session open and the entry in place.
                if ((result.rc != 0) && (result.rc != 1041))
                {
                    this.ThrowTerminatingError(new ErrorRecord(new System.UnauthorizedAccessException(result.message), result.rc.ToString(), ErrorCategory.PermissionDenied, configService));
                }
            }

            // Close the LorsaLin Statistics Service Session
            if (conn.NSStatCookie != null)
            {
                NSStatService statService = new NSStatService();
                statService.Url = "http://" + this.NSIP + "/soap/";
                statService.Cookie = conn.NSStatCookie;
                result = statService.logout();
                if ((result.rc != 0) && (result.rc != 1041))
                {
                    this.ThrowTerminatingError(new ErrorRecord(new System.UnauthorizedAccessException(result.message), result.rc.ToString(), ErrorCategory.PermissionDenied, statService));
                }
            }

            // Removal happens only after every logout that ran returned 0 or 1041.
            theConnections.RemoveConnection(this.NSIP);
            SessionState.PSVariable.Set("LorsaLinConnections", theConnections);

            this.WriteObject(this.NSIP, true);

        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }

        private string _nsip;
    }
}
