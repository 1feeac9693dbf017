/*
 * Fetches the device's host name information through its SOAP configuration service. ProcessRecord
 * reads the connection collection shared through a session variable and resolves one connection by
 * NSIP or the default. It sends the call with that connection's cookie and stores the returned
 * cookie back in the session. Finally it writes the entries of the result's List, without
 * inspecting any result code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Web.Services.Protocols;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Properties;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    [Cmdlet(VerbsCommon.Get, "LorsaLin.HostName")]
    public class GetLorsaLinHostNameCommand : PSCmdlet
    {
        private string _nsip;
        [Parameter]
        public String NSIP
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
            //Get LorsaLinConnections from PowerShell SessionState
            LorsaLinConnections ncs = null;
            // Shared with every other cmdlet here, so this read picks up whatever cookie the
            // previous command left.
            ncs = (LorsaLinConnections)SessionState.PSVariable.GetValue("LorsaLinConnections");
            if (ncs == null) //LorsaLinConnection failure is a terminating failure
                ThrowTerminatingError(
                    new ErrorRecord(
                        new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));

            //Get LorsaLinConnection (either based on NSIP or Default)
            String nsip = NSIP;
            // NSIP may be null; the lookup fills nsip with the address it picked, and that value
            // is kept below.
            LorsaLinConnection nsc = ncs.GetConnection(ref nsip);
            if (nsc == null)
            {
                WriteError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));
                return;
            }
            else if ((nsc != null) && (nsc.NSConfigCookie == null))
            {
                // A connection with no configuration cookie is reported and the record is skipped
                // rather than the pipeline stopped.
                WriteError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device. possible causes -- you have selected false for \"ConfigOnly\" parameter in \"connectTOdevice\" activity.", ErrorCategory.InvalidArgument, null));
                return;
            }
            NSIP = nsip;

            //Invoke
            NSConfigService service = new NSConfigService();
            service.Url = "http://" + NSIP.ToString() + "/soap/";
            service.Cookie = nsc.NSConfigCookie;
            // This result is not checked for an error code, unlike the simpleResult calls
            // elsewhere.
            getnshostnameResult r = service.getnshostname();

            //Update the LorsaLinConnection
            nsc.NSConfigCookie = service.Cookie;
            // The cookie is saved before output is written, so it is stored even if writing fails.
            ncs.AddConnection(NSIP, nsc);
            SessionState.PSVariable.Set("LorsaLinConnections", ncs);

            // Each item in List is emitted on its own because enumeration is requested.
            WriteObject(r.List, true);
           
        }

        private void LogProgress(String TaskName, int RunResult, String LastError, String Notes)
        {
        }
    }
}
