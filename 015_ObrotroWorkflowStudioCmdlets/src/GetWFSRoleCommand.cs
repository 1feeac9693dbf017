/*
 * Lists the authorization roles of workflow runtimes as GALRETIARoleInfo objects, taken from one
 * of three sources. With no runtime given, it reads the local XML role store of the host service
 * that sits next to this assembly. For a runtime whose flags include Service, it finds the role
 * store in Active Directory through the given domain controller. For any other runtime, it asks
 * the runtime's service over WCF. AzMan results are copied field by field into GALRETIARoleInfo,
 * with each operation cast to AzmanOpDefs. Trace activity 1538 brackets all records.
 */
namespace Obrotro.WorkflowStudio.Cmdlets
{
    using System;
    using System.Management.Automation;
    using System.Management.Automation.Runspaces;
    using System.Reflection;
    using System.ServiceModel;
    using Obrotro.WorkflowStudio.Cmdlets.Properties;
    using Obrotro.WorkflowStudio.Helpers;
    using Obrotro.WorkflowStudio.Services;
    using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
    using IWCFWorkflowService = Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator.WorkflowManagementV2_0Channel;
    using Obrotro.WorkflowStudio.Services.Security;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;

	[Cmdlet(VerbsCommon.Get, "WFSRole")]
	public class GetWFSRoleCommand : Cmdlet, IDisposable
	{
    #region private members...
    private GALRETIAWorkflowRuntime[] workflowRT;
    private PSCredential securityADCredentials;
    private string domainController;
    #endregion

    #region Properties...
    [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
    [Alias("wfrt")]
    public GALRETIAWorkflowRuntime[] WorkflowRuntime
    {
      get { return workflowRT; }
      set { workflowRT = value; }
    }

    /// <summary>
    /// When set, its user name and its plain-text password from GetNetworkCredential are passed to
    /// both directory lookups, and the credential itself is given to the role store helper.
    /// </summary>
    [Alias("cred")]
    [Parameter]
    public PSCredential SecurityADCredentials
    {
      get
      {
        return securityADCredentials;
      }
      set
      {
        securityADCredentials = value;
      }
    }

    /// <summary>
    /// Fully qualified name of the Domain Controller
    /// </summary>
    [Alias("dc")]
    [Parameter]
    [ValidateNotNullOrEmpty()]
    public string DomainController
    {
      get { return domainController; }
      set { domainController = value; }
    }
    #endregion
    #region Cmdlet overrides...
    protected override void BeginProcessing()
    {
      TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile,
        SourceNameConstants.CMDLETS);

      //trace track start
      TraceHelper.StartActivity(SourceNameConstants.CMDLETS, 1538);

      base.BeginProcessing();
    }

    protected override void EndProcessing()
    {
      //trace track stop
      TraceHelper.StopActivity(SourceNameConstants.CMDLETS, 1538);
      base.EndProcessing();
    }

    protected override void ProcessRecord()
    {
      TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);
      if (WorkflowRuntime == null)
      {
        // The host service path is built from this assembly's folder. For example,
        // C:\App\Cmdlets.dll becomes C:\App and then C:\App\WorkflowRuntimeHostService.exe. If the
        // location has no backslash, the name is appended to the whole location.
        string apFile = Assembly.GetExecutingAssembly().Location;
        
            int pos = apFile.LastIndexOf('\\');

            if (pos != -1)
            {
                apFile = apFile.Substring(0, pos);
            }

            apFile += "\\WorkflowRuntimeHostService.exe";

        // InstallHelpers derives the role store file name from the service executable path.
        string storeName = InstallHelpers.GetAzmanRoleStoreFilename(apFile);

        WFSAzmanHelper uh = new WFSAzmanHelper();
        uh.Initialize("msxml://" + storeName);
        AzmanRoleInfo[] retVals = uh.GetSecurityRoles2(storeName, null);

        foreach (AzmanRoleInfo roleInfo in retVals)
        {
          GALRETIARoleInfo galretiaRoleInfo = new GALRETIARoleInfo();
          galretiaRoleInfo.RoleName = roleInfo.RoleName;
          galretiaRoleInfo.RoleDescription = roleInfo.RoleDescription;

          // A new array is sized to the source operations and each entry is cast, so a role with
          // zero operations gets an empty RoleOperations array.
          galretiaRoleInfo.RoleOperations = new AzmanOpDefs[roleInfo.RoleOperations.Length];
          for (int i = 0; i < roleInfo.RoleOperations.Length; i++)
          {
              galretiaRoleInfo.RoleOperations[i] = (AzmanOpDefs) roleInfo.RoleOperations[i];
          }
          WriteObject(galretiaRoleInfo, true);
        }
      }
      else
      {
        foreach (GALRETIAWorkflowRuntime wfrt in WorkflowRuntime)
        {
			
            // first run locally...
			if ((wfrt.RuntimeFlags & RuntimeFlags.Service) != 0)
			{
				string domainNc;
				// The domain naming context is resolved first because the role store search takes
				// it as input. When credentials are given, they are used for both lookups.
				if (SecurityADCredentials != null)
				{
					domainNc = ADHelper.GetDomainNC(DomainController, 
					                                SecurityADCredentials.UserName, 
					                                SecurityADCredentials.GetNetworkCredential().Password);
				}
				else
				{
					domainNc = ADHelper.GetDomainNC(DomainController);
				}
				
				string[] results;
				if (SecurityADCredentials != null)
				{
					results = ADHelper.GetAzmanRoleStore(domainNc, 
					                                     DomainController, 
					                                     SecurityADCredentials.UserName, 
					                                     SecurityADCredentials.GetNetworkCredential().Password);
				}
				else
				{
					results = ADHelper.GetAzmanRoleStore(domainNc, 
					                                     DomainController, 
					                                     null, null);
				}

				// Only the first store path returned is used, both to initialize the helper and to
				// read roles. A null result writes nothing for this runtime.
				if (results != null)
				{
					WFSAzmanHelper uh = new WFSAzmanHelper();

					if (SecurityADCredentials != null)
					{
						// The credential is assigned before Initialize is called on results[0].
						uh.Credential = SecurityADCredentials;
					}
					uh.Initialize(results[0]);
					AzmanRoleInfo[] retVals = uh.GetSecurityRoles2(results[0], null);

					foreach (AzmanRoleInfo roleInfo in retVals)
					{
						GALRETIARoleInfo galretiaRoleInfo = new GALRETIARoleInfo();
						galretiaRoleInfo.RoleDescription = roleInfo.RoleDescription;
						galretiaRoleInfo.RoleName = roleInfo.RoleName;
						galretiaRoleInfo.RoleOperations = new AzmanOpDefs[roleInfo.RoleOperations.Length];

						for (int i = 0; i < roleInfo.RoleOperations.Length; i++)
						{
							galretiaRoleInfo.RoleOperations[i] = (AzmanOpDefs)roleInfo.RoleOperations[i];
						}

						WriteObject(galretiaRoleInfo, true);
					}
				}
			}
			else
			{
        WCFChannelGenerator generator = new WCFChannelGenerator();
        IWCFWorkflowService channel;
        channel = null;

        channel = generator.GetWorkflowServiceChannel(wfrt.ServerName, wfrt.ServiceName);
        if (channel != null)
        {
          // The request is built from the whole WorkflowRuntime array, set both through the
          // constructor and through the property, while the channel targets only the current wfrt.
          GetSecurityRolesRequest req = new GetSecurityRolesRequest(WorkflowRuntime);
			req.WorkflowRuntime = WorkflowRuntime;
          GetSecurityRolesResponse resp = channel.GetSecurityRoles(req);
          // A null response or a null role list writes nothing, and the channel is still closed
          // below.
          if ((resp != null) && (resp.Roles != null))
          {
            // The roles already arrive as GALRETIARoleInfo and are written exactly as returned.
            foreach (GALRETIARoleInfo roleInfo in resp.Roles)
            { 
              WriteObject(roleInfo, true);
            }
          }
          channel.Close();
        }
			}
        }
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
