namespace Obrotro.WorkflowStudio.Cmdlets
{
	using System;
	using System.Globalization;
	using System.Management.Automation;
	using System.Management.Automation.Runspaces;
	using Obrotro.WorkflowStudio.Helpers;
	using Obrotro.WorkflowStudio.Cmdlets.Properties;
	using resS = Obrotro.WorkflowStudio.Cmdlets.Properties.Resources;

	[Cmdlet(VerbsCommon.Remove, "ADRoleStore", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
	public class RemoveADRoleStore : Cmdlet, IDisposable
  {
	  private const string AZMAN_COPY_SCRIPT_SIMPLE = "filter Copy_Azman_Store{{\n" +
													"param([string]$conn1=\"{0}\",[string]$conn2=\"{1}\")\n" +
													"new-azmanapp -conn $conn2 -appName WFS\n" +
													"get-azmanoperation -conn $conn1 | " +
													"new-azmanoperation -conn $conn2\n" +
													
													"get-azmantask -conn $conn1 | " +
													"new-azmantask -conn $conn2\n" +
													"get-azmanrole -conn $conn1 | " +
													"new-azmanrole -conn $conn2\n" +
													"get-azmanscope -conn $conn1 | " +
													"new-azmanscope -conn $conn2\n" +

													"}";
	  /// <summary>
	  /// These are composite format strings: {0} and {1} become the source and target connections,
	  /// and doubled braces become literal braces. This version passes a $cred variable that must
	  /// exist in the scope where the script runs.
	  /// </summary>
	  private const string AZMAN_COPY_SCRIPT_WITH_CREDS = "function Copy_Azman_Store\n{{" +
															"\nparam([string]$conn1=\"{0}\",[string]$conn2=\"{1}\")" +
															"\nnew-azmanapp -conn $conn2 -appName WFS -cred $cred" +
															"\nget-azmanoperation -conn $conn1 | " +
																"new-azmanoperation -conn $conn2 -cred $cred" +
															"\nget-azmantask -conn $conn1 | " +
																"new-azmantask -conn $conn2 -cred $cred" +
															"\nget-azmanrole -conn $conn1 | " +
																"new-azmanrole -conn $conn2 -cred $cred" +
															"\nget-azmanscope -conn $conn1 | " +
																"new-azmanscope -conn $conn2 -cred $cred" +	
															"\n}}\n";

	  private string domainController;
		private string containerDN;
		private PSCredential securityADCredentials;

		/// <summary>
		/// Fully qualified name of the Domain Controller
		/// </summary>
		[Alias("dc")]
		[Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
		[ValidateNotNullOrEmpty()]
		public string DomainController
		{
			get { return domainController; }
			set { domainController = value; }
		}

		/// <summary>
		/// For example: 
		/// CN=Program Data,DC=subdomain,DC=mydomain,DC=com
		/// </summary>
		[Parameter(Mandatory = true)]
		[ValidateNotNullOrEmpty()]
		public string ContainerDN
		{
			get { return containerDN; }
			set { containerDN = value; }
		}

		/// <summary>
		/// PSCredential to use for security of connection
		/// </summary>
		[Alias("cred")]
		[Parameter]
		public PSCredential SecurityADCredentials
		{
			get { return securityADCredentials; }
			set { securityADCredentials = value; }
		}

		#region Cmdlet overrides
		protected override void BeginProcessing()
		{
			TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile,
				SourceNameConstants.CMDLETS);

			TraceHelper.StartActivity(SourceNameConstants.CMDLETS, 1542);

			base.BeginProcessing();
		}

		protected override void EndProcessing()
		{
			TraceHelper.StopActivity(SourceNameConstants.CMDLETS, 1542);

			base.EndProcessing();
		}

		protected override void ProcessRecord()
		{
			TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

			// Fills in a default container built from a fixed prefix and the domain naming context
			// of DomainController.
			if ((ContainerDN == null) || (ContainerDN.Length == 0))
			{
				// Set to default container
				containerDN = EnglishOnly.ADSTORE_CONTAINER_PROGDATA_PART +
					ADHelper.GetDomainNC(DomainController);
			}

			// Use PowerShell constructs to remove the store using whatif if needed.
			CultureInfo culture = CultureInfo.CurrentUICulture;
			string format = resS.WARNING_REMOVEADROLESTORE_FORMAT;
      // The prompt text is the resource format filled with ContainerDN. If the user declines or
      // -WhatIf is set, the method traces its exit and returns without removing anything.
      if (!ShouldProcess(string.Format(culture, format, ContainerDN)))
      {
        TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        return;
      }

		  // The snap-in is loaded into this separate runspace, and the finally block disposes it
		  // whether or not the removal throws.
		  Runspace runspace = RunspaceFactory.CreateRunspace();
		  try
		  {
		  runspace.Open();
		    
		  // The first pipeline only adds the role store snap-in, and it is invoked to completion
		  // before the removal command is built.
		  Pipeline pipeline = runspace.CreatePipeline();
		  Command cmdLetSetMsxml = new Command(EnglishOnly.CMDLET_ADD_PSSNAPIN);
		  cmdLetSetMsxml.Parameters.Add(EnglishOnly.CMDLET_PARAM_NAME,
		                                EnglishOnly.OBROTRO_WF_SNAPIN_AZMAN);
		  pipeline.Commands.Add(cmdLetSetMsxml);
		  pipeline.Invoke();
		  
			Command cmdLetAdStore = new Command(EnglishOnly.CMDLET_REMOVE_AZMAN_STORE);
			string conn = null;
			if (ContainerDN.StartsWith("MSLDAP://", StringComparison.OrdinalIgnoreCase))
			{
				conn = ContainerDN;
			}
			else
			{
				conn = string.Format(CultureInfo.InvariantCulture,
				                     EnglishOnly.LDAP_PATH_FORMAT,
				                     domainController,
				                     containerDN);
			}

			// The credential parameter is added only when one was supplied.
			if (securityADCredentials != null)
			{
				cmdLetAdStore.Parameters.Add(EnglishOnly.CMDLET_PARAM_CRED,
				                            securityADCredentials);
			}
			cmdLetAdStore.Parameters.Add(EnglishOnly.CMDLET_PARAM_CONN, conn);
      Pipeline pipeline2 = runspace.CreatePipeline();
      pipeline2.Commands.Add(cmdLetAdStore);
      // On failure, the exit is traced before a bare throw rethrows, which keeps the original
      // stack trace, and the outer finally still disposes the runspace.
      try
      {
        pipeline2.Invoke();

      }
      catch (Exception)
      {
        TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        throw;
      }
		  }
		  finally
		  {
		    runspace.Dispose();
		  }

      TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
		}

		private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
		{
			
		}
		#endregion
    #region IDiposable Members
    public void Dispose()
    {
    }
    #endregion
  }
}
