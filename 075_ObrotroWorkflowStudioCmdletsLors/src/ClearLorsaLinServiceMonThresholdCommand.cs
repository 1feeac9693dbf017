/*
 * Removes the monitoring threshold from one service on a LorsaLin device through the configuration
 * SOAP service. For each pipeline record it resolves the connection for NSIP from the shared
 * session variable LorsaLinConnections and calls the service with the trimmed Name under the
 * connection's config cookie. It saves the returned cookie back into the connection and the
 * variable before checking the return code. Any nonzero code ends the pipeline; success writes the
 * name as given, untrimmed.
 */
using System;
using System.Management.Automation;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Utilities;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    [Cmdlet(VerbsCommon.Clear, "LorsaLin.ServiceMonThreshold")]
    public class ClearLorsaLinServiceMonThresholdCommand : PSCmdlet
    {
        [Alias("na")]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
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
            // Preliminary Validation
            if (this.Name == null || this.Name.Trim().Length == 0)
            {
                // Mandatory and ValidateNotNullOrEmpty stop null and empty at binding, so this
                // only triggers on whitespace such as a tab, which trims to length 0. It fails
                // this record and lets the pipeline continue.
                this.WriteError(
                    new ErrorRecord(new ArgumentException(),
                      "You must provide the name of the service on the LorsaLin device that will have its monitoring threshold cleared.",
                      ErrorCategory.InvalidArgument,
                      null));
                return;
            }
            LorsaLinConnections theConnections = null;
            theConnections = (LorsaLinConnections)this.SessionState.PSVariable.GetValue("LorsaLinConnections");
            if (theConnections == null)
            {
                // With no connection collection in the session there is nothing to look up, so
                // this ends the pipeline rather than one record.
                this.ThrowTerminatingError(
                    new ErrorRecord(new ArgumentException(),
                      "Could not find an open connection to this LorsaLin device.",
                      ErrorCategory.InvalidArgument,
                      null));
            }
            string key = this.NSIP;
            // GetConnection takes key by ref and may rewrite it; NSIP is set to the result so that
            // the URL and AddConnection use the same key.
            Obrotro.WorkflowStudio.Cmdlets.LorsaLin.LorsaLinConnection conn = theConnections.GetConnection(ref key);
            if (conn == null)
            {
                this.WriteError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));
                return;
            }
            if ((conn != null) && (conn.NSConfigCookie == null))
            {
                this.WriteError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device. possible causes -- you have selected false for \"ConfigOnly\" parameter in \"connectTOdevice\" activity.", ErrorCategory.InvalidArgument, null));
                return;
            }

            this.NSIP = key;
            NSConfigService service = new NSConfigService();
            // The URL is built from the resolved NSIP as plain http with a /soap/ path.
            service.Url = "http://" + this.NSIP + "/soap/";
            service.Cookie = conn.NSConfigCookie;
            simpleResult result = service.unsetservice_monthreshold(this.Name.Trim());
            conn.NSConfigCookie = service.Cookie;
            theConnections.AddConnection(this.NSIP, conn);
            // Writing the variable back keeps the updated cookie visible to the next cmdlet that
            // reads LorsaLinConnections.
            SessionState.PSVariable.Set("LorsaLinConnections", theConnections);
            if (result.rc != 0)
            {
                this.ThrowTerminatingError(new ErrorRecord(new System.UnauthorizedAccessException(result.message), result.rc.ToString(), ErrorCategory.InvalidOperation, service));
            }
            this.WriteObject(this.Name, true);
        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }

        private string name;
        private string _nsip;
    }
}
