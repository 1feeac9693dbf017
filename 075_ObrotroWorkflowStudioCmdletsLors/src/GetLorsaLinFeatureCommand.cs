/*
 * Reads the feature settings of a LorsaLin device through the configuration SOAP service and
 * writes them out as CustomNSFeature objects. It resolves the connection for NSIP from the shared
 * session variable LorsaLinConnections and calls getnsfeature under that connection's config
 * cookie. It converts the first entry of the result with CustomNSFeatureBuilder, then saves the
 * updated cookie back into the connection and the variable.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Utilities;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    [Cmdlet(VerbsCommon.Get, "LorsaLin.Feature")]
    public class GetLorsaLinFeatureCommand : PSCmdlet
    {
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
            // key goes by ref, so GetConnection can swap in another key; NSIP adopts it for the
            // URL and for AddConnection.
            Obrotro.WorkflowStudio.Cmdlets.LorsaLin.LorsaLinConnection conn = theConnections.GetConnection(ref key);
            if (conn == null)
            {
                this.WriteError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));
                return;
            }
            // This call needs a config session, so a connection without a config cookie fails this
            // record.
            if ((conn != null) && (conn.NSConfigCookie == null))
            {
                this.WriteError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device. possible causes -- you have selected false for \"ConfigOnly\" parameter in \"connectTOdevice\" activity.", ErrorCategory.InvalidArgument, null));
                return;
            }

            this.NSIP = key;
            NSConfigService service = new NSConfigService();
            service.Url = "http://" + this.NSIP + "/soap/";
            service.Cookie = conn.NSConfigCookie;


            getnsfeatureResult result = service.getnsfeature();
            // The cookie the service ends with replaces the stored one, so later cmdlets continue
            // the same session.
            conn.NSConfigCookie = service.Cookie;

            CustomNSFeatureBuilder builder = new CustomNSFeatureBuilder();
            // Only List[0] of the result is converted into the feature list.
            List<CustomNSFeature> objects = builder.BuildCustomNSFeature(result.List[0]);

            theConnections.AddConnection(this.NSIP, conn);
            SessionState.PSVariable.Set("LorsaLinConnections", theConnections);
            // With enumeration on, each CustomNSFeature goes down the pipeline as its own object
            // rather than as one list.
            this.WriteObject(objects, true);
        }

        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }

        private string _nsip;

    }
}
