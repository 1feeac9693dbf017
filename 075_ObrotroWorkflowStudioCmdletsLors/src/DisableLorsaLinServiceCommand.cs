/*
 * Disables a named service on a device through its SOAP configuration service, optionally after a
 * delay. Names can arrive from the pipeline, so ProcessRecord runs the whole sequence once per
 * name. That sequence validates the name, loads the shared connection collection from the session,
 * resolves a connection, and sends the call with the stored cookie. The returned cookie is then
 * saved back before the result code is checked.
 */
using System;
using System.Linq;
using System.Management.Automation;
using System.Web.Services.Protocols;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Properties;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    [Cmdlet(VerbsLifecycle.Disable, "LorsaLin.Service")]
    public class DisableLorsaLinServiceCommand : PSCmdlet
    {
        private String name;
        /// <summary>
        /// Because it binds from the pipeline, three piped names mean three lookups, three SOAP
        /// calls and three session updates.
        /// </summary>
        [Parameter(Position=0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
       [ValidateNotNullOrEmpty]
        [Alias("na")]
        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Unsigned and optional; when omitted, 0 is sent.
        /// </summary>
        private uint delay;
        [Parameter]
        [Alias("de")]
        public UInt32 Delay
        {
            get { return delay; }
            set { delay = value; }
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
            if ((Name == null) || (Name.Trim().Length == 0))
            {
                // ValidateNotNullOrEmpty already rejects null and empty strings at binding, so in
                // practice this branch catches whitespace-only names.
                WriteError(new ErrorRecord(new ArgumentException(), Resources.ERR_DisableLorsaLinServiceCommand_ServiceNameReqd, ErrorCategory.InvalidArgument, null));
                return;
            }
            //Get LorsaLinConnections from PowerShell SessionState
            LorsaLinConnections ncs = null;
            ncs = (LorsaLinConnections)SessionState.PSVariable.GetValue("LorsaLinConnections");
            if (ncs == null) //LorsaLinConnection failure is a terminating failure
                ThrowTerminatingError(
                    new ErrorRecord(
                        new ArgumentException(), Resources.ERR_NoOpenConnection, ErrorCategory.InvalidArgument, null));

            //Get LorsaLinConnection (either based on NSIP or Default)
            String nsip = NSIP;
            // The lookup may fill in the address when NSIP is unset; that value is what the URL
            // and the saved connection use.
            LorsaLinConnection nsc = ncs.GetConnection(ref nsip);
            if (nsc == null)
            {
                WriteError(new ErrorRecord(new ArgumentException(), Resources.ERR_NoOpenConnection, ErrorCategory.InvalidArgument, null));
                return;
            }
            else if ((nsc != null) && (nsc.NSConfigCookie == null))
            {
                WriteError(new ErrorRecord(new ArgumentException(), String.Format(Resources.ERR_ConfigOnlyMissing), ErrorCategory.InvalidArgument, null));
                return;
            }
            NSIP = nsip;

            //Invoke
            NSConfigService service = new NSConfigService();
            service.Url = "http://" + NSIP.ToString() + "/soap/";
            service.Cookie = nsc.NSConfigCookie;
            // Name is trimmed here, while Delay is passed unchanged.
            simpleResult r = service.disableservice(Name.Trim(), Delay);

            //Update the LorsaLinConnection
            nsc.NSConfigCookie = service.Cookie;
            // Saving the refreshed cookie before checking rc means even a failed disable leaves
            // the session's connection updated.
            ncs.AddConnection(NSIP, nsc);
            SessionState.PSVariable.Set("LorsaLinConnections", ncs);

            // Non-zero rc ends the pipeline, so any names still waiting upstream are not
            // processed.
            if (r.rc != 0)
                ThrowTerminatingError(new ErrorRecord(new UnauthorizedAccessException(r.message), r.rc.ToString(), ErrorCategory.InvalidOperation, service));

            // Emitting the untrimmed name lets the next command in a pipeline receive the same
            // value that came in.
            WriteObject(Name, true);
           
        }

        private void LogProgress(String TaskName, int RunResult, String LastError, String Notes)
        {
        }
    }
}
