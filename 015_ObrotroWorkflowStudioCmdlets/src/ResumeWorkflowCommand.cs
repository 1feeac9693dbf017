/*
 * Resumes workflow instances received as the parameter or from the pipeline. ProcessRecord groups
 * them by server, opens a service channel for each instance, and sends a resume request holding
 * just that instance. It writes the returned workflows to the pipeline. BeginProcessing and
 * EndProcessing bracket the run with the same trace activity id.
 */
using System;
using System.Management.Automation;
using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using System.Collections.Generic;
using Obrotro.WorkflowStudio.Helpers;

namespace Obrotro.WorkflowStudio.Cmdlets
{
	#region Resume Workflow

	/// <summary>
	/// Resume a running workflow
	/// </summary>
	[Cmdlet(VerbsLifecycle.Resume, Nouns.Workflow)]
	public class ResumeWorkflowCommand : Cmdlet
	{
		#region Properties

		// The workflow to resume
		private GALRETIAWorkflowInstance[] workflowInstance;

		// Parameter marked with Mandatory = true
		[ValidateNotNullOrEmpty]
		[Alias("wfi")]
		[Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = false)]
		public GALRETIAWorkflowInstance[] WorkflowInstance
		{
			get { return this.workflowInstance; }
			set { this.workflowInstance = value; }
		}

		#endregion


		/// <summary>
		/// calls trace functions to mark beginning of this cmdlet's execution
		/// </summary>
		protected override void BeginProcessing()
		{
			TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
			// The id 1545 must match the StopActivity call in EndProcessing so the trace activity
			// is closed.
			TraceHelper.StartActivity(SourceNameConstants.CMDLETS, 1545);

			base.BeginProcessing();
		}


		/// <summary>
		/// calls trace functions to mark ending of this cmdlet's execution
		/// </summary>
		protected override void EndProcessing()
		{
			TraceHelper.StopActivity(SourceNameConstants.CMDLETS, 1545);
			
			base.EndProcessing();
		}

		
		/// <summary>
		/// This is where all action occurs
		/// </summary>
		protected override void ProcessRecord()
		{
			TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

			// An empty array is reported as a non-terminating error, and TraceExit still runs to
			// pair with TraceEnter.
			if ((this.WorkflowInstance == null) || (this.WorkflowInstance.Length < 1))
			{
				this.WriteError(new ErrorRecord(new ArgumentException(), Properties.Resources.ERR_PARAM_NOINSTANCE_RESUMEWF,
					ErrorCategory.InvalidArgument, WorkflowInstance));
				TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
				return;
			}

			IDictionary<string, IList<GALRETIAWorkflowInstance>> instancesByServer =
				new Dictionary<string, IList<GALRETIAWorkflowInstance>>();
			// The dictionary is passed by ref, so the helper can fill or replace it. Each key is
			// then used as the server name when a channel is opened.
			CommonCmdletFunctions.OrientWorkflowsByServer(workflowInstance, ref instancesByServer);

			WCFChannelGenerator wcfClientChannelGenerator = new WCFChannelGenerator();

			foreach(KeyValuePair<string,IList<GALRETIAWorkflowInstance>> pair in instancesByServer)
			{
				foreach(GALRETIAWorkflowInstance wfInstance in pair.Value)
				{
					IWCFWorkflowService serviceChannel = null;
					// A channel is opened for each instance, not each server, because the service
					// name comes from that instance's runtime. A null channel skips the instance
					// with no error.
					serviceChannel = wcfClientChannelGenerator.GetWorkflowServiceChannel(pair.Key, wfInstance.WorkflowRuntime.ServiceName);
					if (serviceChannel != null)
					{
						ResumeWorkflowRequest request =	new ResumeWorkflowRequest(null);
						request.WorkflowInstance = new GALRETIAWorkflowInstance[] { wfInstance };
						ResumeWorkflowResponse response = serviceChannel.ResumeWorkflow(request);
						// Passing true enumerates response.Workflow, so each workflow goes to the
						// pipeline as its own object.
						this.WriteObject(response.Workflow, true);
					
						((System.ServiceModel.Channels.IChannel)serviceChannel).Close();
					}
				}
			}
			
			// Pairs with TraceEnter at the start of ProcessRecord.
			TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
		}


	}



	#endregion
}
