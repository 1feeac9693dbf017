/*
 * Looks up IP address entries on a LorsaLin device through the configuration SOAP service. For
 * each pipeline record it resolves the connection for NSIP from the shared session variable
 * LorsaLinConnections and calls getnsip with IPAddress under the connection's config cookie. It
 * stores the updated cookie back into the connection and the variable, then writes each item of
 * the result's List to the pipeline.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Utilities;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    [Cmdlet(VerbsCommon.Get, "LorsaLin.IP")]
    public class GetLorsaLinIPCommand : PSCmdlet
    {
        /// <summary>
        /// Optional and positional; it is passed to getnsip exactly as bound, with no trimming or
        /// check.
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [Alias("addr")]
        public string IPAddress
        {
            get
            {
                return this.ipAddress;
            }
            set
            {
                this.ipAddress = value;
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
            // GetConnection receives key by ref and may change it; the value it leaves becomes
            // NSIP below.
            Obrotro.WorkflowStudio.Cmdlets.LorsaLin.LorsaLinConnection conn = theConnections.GetConnection(ref key);
            if (conn == null)
            {
                this.WriteError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));
                return;
            }
            // A connection without a config cookie cannot run this query, so this record fails and
            // the pipeline continues.
            if ((conn != null) && (conn.NSConfigCookie == null))
            {
                this.WriteError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device. possible causes -- you have selected false for \"ConfigOnly\" parameter in \"connectTOdevice\" activity.", ErrorCategory.InvalidArgument, null));
                return;
            }

            this.NSIP = key;
            NSConfigService service = new NSConfigService();
            service.Url = "http://" + this.NSIP + "/soap/";
            service.Cookie = conn.NSConfigCookie;

            getnsipResult result = service.getnsip(this.ipAddress);

            // Saving the cookie and setting the variable again keeps the session current for the
            // next cmdlet.
            conn.NSConfigCookie = service.Cookie;
            theConnections.AddConnection(this.NSIP, conn);
            SessionState.PSVariable.Set("LorsaLinConnections", theConnections);

            // enumerateCollection is true, so each entry of List is written separately.
            this.WriteObject(result.List, true);

        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }

        private string ipAddress;
        private string _nsip;
    }
}
