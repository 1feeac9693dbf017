/*
 * Creates a certificate for a workflow runtime and writes it to the pipeline with an optional
 * friendly name. The issuer defaults to a common name built from the local machine name. The
 * certificate is created in a store whose name is the runtime's service name plus a fixed suffix.
 * Trace activity 1591 brackets all records.
 */
namespace Obrotro.WorkflowStudio.Cmdlets
{
	using System;
	using System.Management.Automation;
	using Obrotro.WorkflowStudio.Cmdlets.Properties;
	using Obrotro.WorkflowStudio.Common;
	using Obrotro.WorkflowStudio.Helpers;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;
	using System.Security.Cryptography.X509Certificates;
	using resS = Obrotro.WorkflowStudio.Cmdlets.Properties.Resources;


	[Cmdlet(VerbsCommon.New, "RuntimeCert")]
	public class NewRuntimeCertCommand : Cmdlet, IDisposable
	{
		private GALRETIAWorkflowRuntime wfrt;
		private string x500Issuer;
		private string friendlyName;

		[Parameter(Position = 0, Mandatory = false, ValueFromPipeline = true)]
		[Alias("wfrt")]
		public GALRETIAWorkflowRuntime WorkflowRuntime
		{
			get { return wfrt; }
			set { wfrt = value; }
		}

		[Parameter]
		public string X500Issuer
		{
			get { return x500Issuer; }
			set { x500Issuer = value; }
		}

		[Parameter]
		public string FriendlyName
		{
			get { return friendlyName; }
			set { friendlyName = value; }
		}

		protected override void BeginProcessing()
		{
			TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile,
				SourceNameConstants.CMDLETS);

			TraceHelper.StartActivity(SourceNameConstants.CMDLETS, 1591);

			base.BeginProcessing();
		}

		protected override void EndProcessing()
		{
			TraceHelper.StopActivity(SourceNameConstants.CMDLETS, 1591);

			base.EndProcessing();
		}


		protected override void ProcessRecord()
		{
			TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

			if (wfrt == null)
			{
				// A missing runtime is a terminating error here, so no further pipeline records
				// are processed.
				throw new ArgumentNullException(resS.ERR_PARAM_NORUNTIME_NEWRUNTIMECERT);
			}

			// X500Issuer is OPTIONAL
			if (x500Issuer == null)
			{
				// The default is written back into the field, so later pipeline records reuse it.
				// On a machine named BUILD1, the issuer is CN_EQUALS followed by BUILD1.
				x500Issuer = EnglishOnly.CN_EQUALS + Environment.MachineName;
			}

			// my cert store is where we export the cert to...
			// We need it to get a cert object to return to the user
			String storeName = wfrt.ServiceName + EnglishOnly.CertStore_My;
			X509Certificate genCert = CertificateHelper.CreateCertificate(x500Issuer,
																storeName);

			// Wrapped in X509Certificate2 because the base X509Certificate type has no
			// FriendlyName property to set.
			X509Certificate2 genCert2 = new X509Certificate2(genCert);
			genCert2.FriendlyName = FriendlyName; // may be null

            WriteObject(genCert2);

            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        }

		private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
		{

		}




        #region IDiposable Members

        public void Dispose()
        {

        }
        
        #endregion
   }
}
