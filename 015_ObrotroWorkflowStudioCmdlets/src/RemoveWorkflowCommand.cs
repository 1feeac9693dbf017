using System;
using System.Management.Automation;
using System.ServiceModel;
using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using System.Collections.Generic;
using Obrotro.WorkflowStudio.Helpers;

namespace Obrotro.WorkflowStudio.Cmdlets
{
	#region Remove Workflow (undeploy)

	/// <summary>
	/// Removes a workflow from the runtime
	/// </summary>
	[Cmdlet(VerbsCommon.Remove, Nouns.Workflow)]
	public class RemoveWorkflowCommand : Cmdlet, IDisposable
	{
		#region Properties

		// The runtime from which to undeploy the workflow
		private GALRETIAWorkflowRuntime[] workflowRT;

		// The deployment instance ID
		private CTXWFDeploymentInstance deploymentInstance;

		// When passed in place of deploymentInstanceID, this is used to undeploy a workflow known by this key
		private Guid wfDeploymentID = Guid.Empty;

		// When undeploying, you can specify the name of the assembly (with the GUID) rather than the whole instance
		private String workflowStrongName;

		// When undeploying, you can specify only the name of the (root) workflow rather than the whole deployment instance
		private String workflowName;

		#region Public Properties
		/// <summary>
		/// sets/gets property
		/// </summary>
		// Parameter marked with Mandatory = true
		[ValidateNotNullOrEmpty]
		[Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
		[Alias("wfrt")]
		public GALRETIAWorkflowRuntime[] WorkflowRuntime
		{
			get { return this.workflowRT; }
			set { this.workflowRT = value; }
		}

		/// <summary>
		/// sets/gets property
		/// </summary>
		[Parameter]
		// Alias = the name of the parameter is shortened
		[Alias("inst")]
		[ValidateNotNullOrEmpty]
		public CTXWFDeploymentInstance DeploymentInstance
		{
			get { return this.deploymentInstance; }
			set { this.deploymentInstance = value; }
		}

		/// <summary>
		/// sets/gets property
		/// </summary>
		[ValidateNotNullOrEmpty]
		// Alias = the name of the parameter is shortened
		[Alias("did")]
		[Parameter]
		public Guid WorkflowDeploymentID
		{
			get { return this.wfDeploymentID; }
			set { this.wfDeploymentID = value; }
		}


		/// <summary>
		/// sets/gets property
		/// </summary>
		// Alias = the name of the parameter is shortened
		[Alias("wsn")]
		[ValidateNotNullOrEmpty]
		[Parameter]
		public String WorkflowStrongName
		{
			get { return this.workflowStrongName; }
			set { this.workflowStrongName = value; }
		}

		/// <summary>
		/// sets/gets property
		/// </summary>
		[Parameter]
		[ValidateNotNullOrEmpty]
		// Alias = the name of the parameter is shortened
		[Alias("name")]
		public String WorkflowName
		{
			get { return this.workflowName; }
			set { this.workflowName = value; }
		}

		#endregion
		#endregion
		/// <summary>
		/// Begin
		/// </summary>
		protected override void BeginProcessing()
		{
			TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);

			// Activity 1574 must be stopped with the same id in EndProcessing.
			TraceHelper.StartActivity(SourceNameConstants.CMDLETS, 1574);

			base.BeginProcessing();
		}


		/// <summary>
		/// calls trace functions
		/// </summary>
		protected override void EndProcessing()
		{
			TraceHelper.StopActivity(SourceNameConstants.CMDLETS, 1574);
			
			base.EndProcessing();
		}

		
		/// <summary>
		/// This is where all the action takes place
		/// </summary>
		protected override void ProcessRecord()
		{
			TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

			// Reports a non-terminating error and returns, so other pipeline records are still
			// processed.
			if ((this.WorkflowRuntime == null))
			{
				this.WriteError(new ErrorRecord(new ArgumentException(), Properties.Resources.ERR_PARAM_NORUNTIME_REMOVEWF, ErrorCategory.InvalidArgument, null));
				TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
				return;
			}

			// At least one identifier is required. Guid.Empty counts as no deployment ID, and
			// strings that are empty or only whitespace count as absent.
			if ((this.DeploymentInstance == null) && (this.WorkflowDeploymentID == Guid.Empty)
				&& ((this.WorkflowStrongName == null) || this.WorkflowStrongName.Trim().Length < 1)
				&& ((this.WorkflowName == null) || this.WorkflowName.Trim().Length < 1))
			{
				this.WriteError(new ErrorRecord(new ArgumentException(), Properties.Resources.ERR_PARAM_NOWORKFLOW_REMOVEWF, ErrorCategory.InvalidArgument, null));
				TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
				return;
			}
			WCFChannelGenerator wcfClientChannelGenerator = new WCFChannelGenerator();
			foreach (GALRETIAWorkflowRuntime tempWFRuntime in WorkflowRuntime)
			{
				IWCFWorkflowService serviceChannel = null;
				serviceChannel = wcfClientChannelGenerator.GetWorkflowServiceChannel(tempWFRuntime.ServerName, tempWFRuntime.ServiceName);

				if (serviceChannel != null)
				{
					UndeployWorkflowRequest request = new UndeployWorkflowRequest();
					// A one-element runtime array matches the single runtime this channel was
					// opened for.
					request.WorkflowRuntime = new GALRETIAWorkflowRuntime[1];
					request.WorkflowRuntime[0] = tempWFRuntime;

					if (this.DeploymentInstance != null)
					{
						request.DeploymentInstanceId = this.DeploymentInstance.DeploymentInstanceId;
					}
					// When both DeploymentInstance and WorkflowDeploymentID are given, the ID wins
					// because it is assigned second.
					if (this.WorkflowDeploymentID != Guid.Empty)
					{
						request.DeploymentInstanceId = this.WorkflowDeploymentID;
					}
					// Strong name and workflow name are set independently of the ID, so one
					// request can carry several identifiers at once.
					if (this.WorkflowStrongName != null && this.WorkflowStrongName.Trim().Length > 0)
					{
						request.WorkflowStrongName = this.WorkflowStrongName;
					}
					if (this.WorkflowName != null && this.WorkflowName.Trim().Length > 0)
					{
						String tempWorkflowName = this.WorkflowName;
						int position = tempWorkflowName.IndexOf('.');
						if (position == -1)
						{
							// Same rule as Send-Workflow: a name without a dot is repeated after
							// EnglishOnly.DOT_CHAR. The untrimmed value is used.
							tempWorkflowName += EnglishOnly.DOT_CHAR + tempWorkflowName;
						}
						request.WorkflowName = tempWorkflowName;
					}
					serviceChannel.UndeployWorkflow(request);
					// Writes the input runtime rather than a service result, so output can be
					// piped on. An exception from UndeployWorkflow stops the cmdlet before this
					// line.
					this.WriteObject(tempWFRuntime);

					((System.ServiceModel.Channels.IChannel)serviceChannel).Close();
				}
			}
			
			TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
		}


		private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
		{
		}

		#region IDisposable Members

		/// <summary>
		/// Dispose object
		/// </summary>
		public void Dispose()
		{
		}

		#endregion
	}

	#endregion

}
