/*
 * Removes an IP address from a device through its SOAP configuration service, once per address
 * piped in. For each address, ProcessRecord checks for a non-blank value and loads the shared
 * connection collection from the session. It resolves a connection by NSIP or the default and
 * sends the trimmed address with that connection's cookie. The returned cookie is saved back
 * before a non-zero result code stops the pipeline. Otherwise the address is written out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Web.Services.Protocols;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Properties;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    [Cmdlet(VerbsCommon.Remove, "LorsaLin.IP")]
    public class RemoveLorsaLinIPCommand : PSCmdlet
    {
        private string ipAddress;
        /// <summary>
        /// Bound from the pipeline, so every incoming address triggers its own connection lookup
        /// and SOAP call.
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [Alias("addr")]
        public String IPAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }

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
            //validate input
            if ((IPAddress == null) || (IPAddress.Trim().Length == 0))
            {
                // Null and empty values are already refused at binding, so this branch catches
                // addresses made only of whitespace.
                WriteError(new ErrorRecord(new ArgumentException(), "You must provide the IP Address for the LorsaLin device that will be removed.", ErrorCategory.InvalidArgument, null));
                return;
            }

            //Get LorsaLinConnections from PowerShell SessionState
            LorsaLinConnections ncs = null;
            ncs = (LorsaLinConnections)SessionState.PSVariable.GetValue("LorsaLinConnections");
            if (ncs == null) //LorsaLinConnection failure is a terminating failure
                ThrowTerminatingError(
                    new ErrorRecord(
                        new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));

            //Get LorsaLinConnection (either based on NSIP or Default)
            String nsip = NSIP;
            // The ref argument lets the lookup fill in the address when NSIP is unset, so the URL
            // and saved key match the device used.
            LorsaLinConnection nsc = ncs.GetConnection(ref nsip);
            if (nsc == null)
            {
                WriteError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));
                return;
            }
            else if ((nsc != null) && (nsc.NSConfigCookie == null))
            {
                WriteError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device. possible causes -- you have selected false for \"ConfigOnly\" parameter in \"connectTOdevice\" activity.", ErrorCategory.InvalidArgument, null));
                return;
            }
            NSIP = nsip;

            //Invoke
            NSConfigService service = new NSConfigService();
            service.Url = "http://" + NSIP.ToString() + "/soap/";
            service.Cookie = nsc.NSConfigCookie;
            // The address is trimmed before sending, while the output below keeps the caller's
            // original value.
            simpleResult r = service.rmnsip(IPAddress.Trim());

            //Update the LorsaLinConnection
            nsc.NSConfigCookie = service.Cookie;
            // Updating the session before the rc check keeps the newest cookie even when the
            // removal fails.
            ncs.AddConnection(NSIP, nsc);
            SessionState.PSVariable.Set("LorsaLinConnections", ncs);

            // A non-zero code stops the pipeline, with the device's message as the exception text
            // and the code as the error id.
            if (r.rc != 0)
                ThrowTerminatingError(new ErrorRecord(new UnauthorizedAccessException(r.message), r.rc.ToString(), ErrorCategory.InvalidOperation, service));

            // Echoing the address allows the next pipeline stage to act on it.
            WriteObject(IPAddress, true);
           
        }

        private void LogProgress(String TaskName, int RunResult, String LastError, String Notes)
        {
        }
    }
}
