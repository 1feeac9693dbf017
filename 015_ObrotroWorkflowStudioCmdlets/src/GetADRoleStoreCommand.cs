/*
 * Looks up authorization role store entries in Active Directory and writes each entry to the
 * pipeline as a string. BeginProcessing starts a trace activity and EndProcessing stops it. Each
 * ProcessRecord call resolves a domain controller, using a default one when none is given. It then
 * reads that controller's domain naming context and asks ADHelper for the role stores under it.
 * Around the lookups, the correlation activity id is switched to a fresh GUID and restored before
 * the method returns.
 */
using System;
using System.Diagnostics;
using System.Management.Automation;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.Helpers;

namespace Obrotro.WorkflowStudio.Cmdlets
{
    [Cmdlet("Get", "ADRoleStore")]
    public class GetADRoleStoreCommand : Cmdlet, IDisposable
    {
        /// <summary>
        /// Filled in by ProcessRecord when null. A later record that binds no value keeps reusing
        /// the controller found for the first one.
        /// </summary>
        string domainController;
        [Parameter(ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, Position = 0)]
        [Alias("dc")]
        public string DomainController
        {
            get { return domainController; }
            set { domainController = value; }
        }

        PSCredential credential;
        [Parameter(ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, Position = 1)]
        [Alias("cred")]
        public PSCredential Credential
        {
            get { return credential; }
            set { credential = value; }
        }

        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);

            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, CmdletEventId.GET_AZMAN_ROOT);

            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, CmdletEventId.GET_AZMAN_ROOT);

            base.EndProcessing();
        }

        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

            // The previous activity id is kept so it can be restored at the end. The transfer
            // event links the old activity to the new GUID.
            Guid oldGuid = Trace.CorrelationManager.ActivityId;
            Guid newGuid = Guid.NewGuid();
            TraceHelper.TraceTransfer(SourceNameConstants.CMDLETS, (CmdletEventId)1513, newGuid);
            Trace.CorrelationManager.ActivityId = newGuid;            
            TraceHelper.TraceEvent(SourceNameConstants.CMDLETS, System.Diagnostics.TraceEventType.Start, 1503, newGuid.ToString());

            string userName = null;
            string userPassword = null;
            // Without a credential, null user name and password are passed to every ADHelper call.
            if (Credential != null)
            {
                userName = Credential.UserName;
                // GetNetworkCredential exposes the SecureString password as plain text for the
                // ADHelper calls.
                userPassword = Credential.GetNetworkCredential().Password;
            }
            if (DomainController == null)
            {
                DomainController = ADHelper.GetDefaultDC(userName, userPassword);
            }

            string appDN = ADHelper.GetDomainNC(domainController, userName, userPassword);
            // The transfer back and the Stop event are written before the role store lookup. The
            // ambient ActivityId stays on the new GUID until the reset at the end.
            TraceHelper.TraceTransfer(SourceNameConstants.CMDLETS, (CmdletEventId)1513, oldGuid);
            TraceHelper.TraceEvent(SourceNameConstants.CMDLETS, System.Diagnostics.TraceEventType.Stop, 1504, newGuid.ToString());

            string[] scope = Obrotro.WorkflowStudio.Helpers.ADHelper.GetAzmanRoleStore(appDN, domainController, userName, userPassword);
            // A null result writes nothing for this record.
            if (scope != null)
            {
                foreach (string s in scope)
                {
                    WriteObject(s, true);
                }
            }
            Trace.CorrelationManager.ActivityId = oldGuid;

            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        }


        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }

        public void Dispose()
        {
            return;
        }
    }
}
