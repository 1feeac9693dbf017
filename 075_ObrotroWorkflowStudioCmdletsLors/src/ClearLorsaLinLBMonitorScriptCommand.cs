/*
 * Clears the script setting of one load-balancing monitor on a LorsaLin device through its
 * configuration SOAP service. For each pipeline record it looks up the open connection for NSIP in
 * the session variable LorsaLinConnections, which the module's other cmdlets also read and write.
 * It sends the trimmed Name and MonitorType under that connection's config cookie, then writes the
 * cookie the service ends with back into the connection and the variable. A nonzero return code
 * stops the pipeline; otherwise the name is written out.
 */
using System;
using System.Management.Automation;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Utilities;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    [Cmdlet(VerbsCommon.Clear, "LorsaLin.LBMonitorScript")]
    public class ClearLorsaLinLBMonitorScriptCommand : PSCmdlet
    {
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [Alias("na")]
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

        /// <summary>
        /// Defaults to HTTP, so a call that omits MonitorType sends HTTP along with the name.
        /// </summary>
        private monitortypeEnum monitorType = monitortypeEnum.HTTP;

        [Alias("mt")]
        [Parameter]
        public monitortypeEnum MonitorType
        {
            get
            {
                return monitorType;
            }
            set
            {
                this.monitorType = value;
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
                // Binding already rejects null and empty names, so this only catches
                // whitespace-only ones, e.g. "  " trims to length 0. WriteError plus return skips
                // only this record, so later pipeline input is still processed.
                this.WriteError(
                    new ErrorRecord(new ArgumentException(),
                      "You must provide the Name of the monitor whose script you want to clear.",
                      ErrorCategory.InvalidArgument,
                      null));
                return;
            }
            LorsaLinConnections theConnections = null;
            theConnections = (LorsaLinConnections)this.SessionState.PSVariable.GetValue("LorsaLinConnections");
            if (theConnections == null)
            {
                // ThrowTerminatingError throws, so nothing below runs with a null collection and
                // the whole pipeline stops, not just this record.
                this.ThrowTerminatingError(
                    new ErrorRecord(new ArgumentException(),
                      "Could not find an open connection to this LorsaLin device.",
                      ErrorCategory.InvalidArgument,
                      null));
            }
            string key = this.NSIP;
            // key goes by ref, so GetConnection may replace it; whatever value it leaves becomes
            // NSIP for the URL and for the re-stored entry.
            Obrotro.WorkflowStudio.Cmdlets.LorsaLin.LorsaLinConnection conn = theConnections.GetConnection(ref key);
            if (conn == null)
            {
                this.WriteError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));
                return;
            }
            if ((conn != null) && (conn.NSConfigCookie == null))
            {
                // The connection exists but holds no config session, which this cmdlet needs, so
                // only this record fails.
                this.WriteError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device. possible causes -- you have selected false for \"ConfigOnly\" parameter in \"connectTOdevice\" activity.", ErrorCategory.InvalidArgument, null));
                return;
            }

            this.NSIP = key;
            NSConfigService service = new NSConfigService();
            service.Url = "http://" + this.NSIP + "/soap/";
            service.Cookie = conn.NSConfigCookie;
            simpleResult result = service.unsetlbmonitor_scriptname(this.Name.Trim(), this.MonitorType);
            // The cookie is saved before rc is checked, so even a failed call leaves the stored
            // connection with the service's latest cookie.
            conn.NSConfigCookie = service.Cookie;
            theConnections.AddConnection(this.NSIP, conn);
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
