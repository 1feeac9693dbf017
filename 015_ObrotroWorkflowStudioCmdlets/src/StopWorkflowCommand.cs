/*
 * Stops workflow instances on the servers that host them. ProcessRecord first groups the given
 * instances by server. For each instance it then opens a WCF channel to that server and the
 * instance's runtime service, and sends a stop request carrying the Terminate switch and Message.
 * It writes the returned workflows and closes the channel. BeginProcessing and EndProcessing start
 * and stop a trace activity around all records of one invocation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Resources;
using System.Security.Principal;


using Obrotro.WorkflowStudio.Cmdlets.Properties;
using Obrotro.WorkflowStudio.Helpers;

using Obrotro.WorkflowStudio.Services.WorkflowContracts;

namespace Obrotro.WorkflowStudio.Cmdlets
{
    [Cmdlet(VerbsLifecycle.Stop, CmdletConstants.WORKFLOW
        )]
    public class StopWorkflowCommand : Cmdlet
    {
        /// <summary>
        /// Gets and sets workflow instance wf
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = false)]
        [Alias("wfi")]
        [ValidateNotNullOrEmpty]
        public GALRETIAWorkflowInstance[] WorkflowInstance
        {
            get
            {
                return workflowInstance;
            }
            set
            {
                workflowInstance = value;
            }
        }

        /// <summary>
        /// Gets and sets the message sent with the stop request
        /// </summary>
        [Alias("msg")]
        [Parameter]
        [ValidateNotNullOrEmpty]
        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }


        /// <summary>
        /// Gets and sets whether to terminate the workflow instead of aborting it.
        /// </summary>
        [Alias("term")]
        [Parameter]
        public SwitchParameter Terminate
        {
            get
            {
                return terminateVersusAbort;
            }

            set
            {
                terminateVersusAbort = value;
            }
        }

        protected override void BeginProcessing()
        {
            TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS);
            // The activity started here is the one that EndProcessing stops, so both must use the
            // same source and event id.
            TraceHelper.StartActivity(SourceNameConstants.CMDLETS, TraceEventID.StopWorkflowCommandActivity);
            
            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            TraceHelper.StopActivity(SourceNameConstants.CMDLETS, TraceEventID.StopWorkflowCommandActivity);
            
            base.EndProcessing();
        }

        /// <summary>
        /// Stops the given workflow instances on the servers that host them.
        /// </summary>
        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.CMDLETS);

            // if there are no workflows specified, error exit
            if ((WorkflowInstance == null) || (WorkflowInstance.Length == 0))
            {
                WriteError(new ErrorRecord(
                    new ArgumentException(),
                    Resources.ERR_PARAM_NOWORKFLOW_STOPWF,
                    ErrorCategory.InvalidArgument, WorkflowInstance));
                TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
                
                return;
            }

            // The helper fills this map from server name to that server's instances, and the keys
            // become the channel targets below.
            IDictionary<String, IList<GALRETIAWorkflowInstance>> byServerList = new Dictionary<String, IList<GALRETIAWorkflowInstance>>();
            CommonCmdletFunctions.OrientWorkflowsByServer(WorkflowInstance, ref byServerList);

            // call client generator to generate appropriate Service instance
            Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator.WCFChannelGenerator channelGenerator =
                new Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator.WCFChannelGenerator();

            foreach (KeyValuePair<String, IList<GALRETIAWorkflowInstance>> serverPair in byServerList)
            {
                foreach (GALRETIAWorkflowInstance instance in serverPair.Value)
                {
                    IWCFWorkflowService wf = null;
                    // A channel is opened per instance, not per server, because the service name
                    // comes from each instance's own runtime, so instances on one server may live
                    // in different host services.
                    wf = channelGenerator.GetWorkflowServiceChannel(serverPair.Key, instance.WorkflowRuntime.ServiceName);

                    // When no channel is obtained, the instance is skipped without writing any
                    // error or output.
                    if (wf != null)
                    {
                        StopWorkflowRequest request = new StopWorkflowRequest(null, Terminate, Message);

                        // The constructor already takes Terminate and Message; the properties are
                        // set again here, and the null instance argument is replaced so each
                        // request carries exactly one instance.
                        request.Terminate = Terminate;
                        request.TerminateMessage = Message;
                        request.WorkflowInstance =
                            new GALRETIAWorkflowInstance[] { instance };
                        
                        StopWorkflowResponse response = wf.StopWorkflow(request);
                        // Passing true enumerates the response collection, so each stopped
                        // workflow reaches the pipeline as a separate object.
                        WriteObject(response.Workflow, true);

                        ((System.ServiceModel.ICommunicationObject)wf).Close();
                    }
                }
            }

            TraceHelper.TraceExit(SourceNameConstants.CMDLETS);
        }

        GALRETIAWorkflowInstance[] workflowInstance;
        /// <summary>
        /// Used when -Message is not given; ValidateNotNullOrEmpty on the property keeps an
        /// explicit empty value from replacing it.
        /// </summary>
        String message = Resources.STOPWORKFLOW_DEFAULT_MSG;
        /// <summary>
        /// False, the default, asks for an abort; true asks the service to terminate the workflow
        /// instead.
        /// </summary>
        bool terminateVersusAbort;
    }
}
