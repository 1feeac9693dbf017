/*
 * Suspends workflow instances by calling the workflow service on the server that hosts each one.
 * Instances are first grouped by server through CommonCmdletFunctions. Each instance then gets its
 * own channel and a suspend request that names only that instance. The workflow returned in each
 * response is written to the pipeline. BeginProcessing and EndProcessing bracket the run with a
 * trace activity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Management.Automation.Host;
using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.Cmdlets.Properties;

namespace Obrotro.WorkflowStudio.Cmdlets
{
    [Cmdlet("Suspend", "Workflow")]
    public class SuspendWorkflowCommand : Cmdlet
    {
        GALRETIAWorkflowInstance[] workflowInstance;
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = false)]
        [Alias("wfi")]
        [ValidateNotNullOrEmpty]
        public GALRETIAWorkflowInstance[] WorkflowInstance
        {
            get { return workflowInstance; }
            set { workflowInstance = value; }
        }
        /// <summary>
        /// The default comes from the resource file and is used when -Message is not supplied.
        /// </summary>
        string message = Properties.Resources.SUSPENDWORKFLOW_DEFAULT_MSG;
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [Alias("msg")]        
        [ValidateNotNullOrEmpty]
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);

            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, CmdletEventId.SUSPEND_WF);

            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, CmdletEventId.SUSPEND_WF);

            base.EndProcessing();
        }

        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

            // An empty or null input writes a non-terminating error with the bad value as its
            // target and ends the record.
            if (WorkflowInstance == null || WorkflowInstance.Length == 0)
            {
                WriteError(new ErrorRecord(new ArgumentException(), Properties.Resources.ERR_PARAM_NOWORKFLOW_SUSPENDWF, ErrorCategory.InvalidArgument, WorkflowInstance));
                TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
                return;
            }

            IDictionary<string, IList<GALRETIAWorkflowInstance>> workflowsByServer = new Dictionary<string, IList<GALRETIAWorkflowInstance>>();
            // Fills the dictionary passed by reference, keyed by server name, so instances on the
            // same server are grouped together.
            CommonCmdletFunctions.OrientWorkflowsByServer(WorkflowInstance, ref workflowsByServer);

            WCFChannelGenerator wcfChannelService = new WCFChannelGenerator();
            IWCFWorkflowService workflowServiceChannel = null;
            foreach (KeyValuePair<string, IList<GALRETIAWorkflowInstance>> server in workflowsByServer)
            {
                foreach (GALRETIAWorkflowInstance instance in server.Value)
                {
                    workflowServiceChannel = null;
                    // A new channel is opened for every instance. It uses the group's server key
                    // together with the service name of that instance's runtime.
                    workflowServiceChannel = wcfChannelService.GetWorkflowServiceChannel(server.Key, instance.WorkflowRuntime.ServiceName);

                    if (workflowServiceChannel != null)
                    {
                        // The message is passed to the constructor and also assigned to
                        // SuspendMessage, so the request carries it either way.
                        SuspendWorkflowRequest suspendWorkflowRequest = new SuspendWorkflowRequest(null, Message);
                        suspendWorkflowRequest.SuspendMessage = Message;
                        // The request carries the current instance only.
                        suspendWorkflowRequest.WorkflowInstance = new GALRETIAWorkflowInstance[] { instance };

                        SuspendWorkflowResponse suspendWorkflowResponse = workflowServiceChannel.SuspendWorkflow(suspendWorkflowRequest);

                        // The returned workflow is enumerated into the pipeline when it is a
                        // collection.
                        WriteObject(suspendWorkflowResponse.Workflow, true);

                        ((System.ServiceModel.ICommunicationObject)workflowServiceChannel).Close();
                    } //if (workflowServiceChannel != null)
                }
            }



            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        }
    }
}
