namespace Obrotro.WorkflowStudio.Cmdlets
{
    using Obrotro.WorkflowStudio.Helpers;
    using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;
    using System;
    using System.Security.Cryptography.X509Certificates;
    using System.Management.Automation;
    using WorkflowContracts = Obrotro.WorkflowStudio.Services.WorkflowContracts;
    using Obrotro.WorkflowStudio.Common;
    using System.Security.Cryptography;

    /// <summary>
    /// Lists certificates from the store of the given runtime service, or from the current user's
    /// store when no runtime is given. -PrivateKeyRequired keeps only certificates with a private
    /// key.
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "LocalCert")]
    public class GetLocalCertCommand :  Cmdlet, IDisposable
    {
        #region Properties

        /// <summary>
        /// A runtime object
        /// </summary>
        private GALRETIAWorkflowRuntime wfrt;

        /// <summary>
        /// Private key required
        /// </summary>
        private bool privateKeyReqd = false;

        /// <summary>
        /// Workflow Runtime
        /// </summary>
        [Parameter(Position = 0, Mandatory = false, ValueFromPipeline = true)]
        [Alias(new string[] { "wfrt"})]
        public GALRETIAWorkflowRuntime WorkflowRuntime
        {
            get { return wfrt; }
            set { wfrt = value; }
        }


        [Parameter()]
        [Alias(new string[] { "pk" }) ]
        public SwitchParameter PrivateKeyRequired
        {
            get { return privateKeyReqd; }
            set { privateKeyReqd = value; }
        }

        #endregion //Properties

        #region Command Implementation
        /// <summary>
        /// The trace source is set up first, then activity 1590 starts. EndProcessing stops that
        /// same activity.
        /// </summary>
        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, 1590);

            base.BeginProcessing();
        }

        /// <summary>
        /// EndProcessing()
        /// </summary>
        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, 1590);
            base.EndProcessing();
        }


        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

            X509Certificate[] certs;

            if (wfrt != null)
            {
                string certPath = EnglishOnly.ServicesCert_Path;
                certPath += wfrt.ServiceName + EnglishOnly.CertStore_My;
                // With a runtime, the helper is given only the service name and chooses the store
                // itself.
                certs = CertificateHelper.GetCertificates(wfrt.ServiceName);
            }
            else
            {
                // With no runtime, certificates come from the CurrentUser store of the account
                // running PowerShell.
                certs = CertificateHelper.GetCertificates(StoreLocation.CurrentUser);
            }

            foreach (X509Certificate curCert in certs)
            {
                // The certificate is wrapped as X509Certificate2 because the base type has no
                // PrivateKey property. The wrapper is what gets written out.
                X509Certificate2 workflowCert = new X509Certificate2(curCert);

                // Without the switch every certificate is written. With it, only certificates
                // that have a private key are written.
                if ((!PrivateKeyRequired) || workflowCert.HasPrivateKey)
                {
                    this.WriteObject(workflowCert);
                }
            }


            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        }

        /// <summary>
        /// Api to log the progress of this handler.
        /// </summary>
        /// <param name="TaskName">TaskName that started the handler.</param>
        /// <param name="RunResult">RunResult of running the handler.</param>
        /// <param name="LastError">LastError got when running the command.</param>
        /// <param name="Notes">Any notes about the run.</param>
        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
        }
        #endregion

        public void Dispose()
        {
        }
    }
}
