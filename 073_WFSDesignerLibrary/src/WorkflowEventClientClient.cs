using System.ServiceModel;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;

namespace WFSDesignerLibrary
{
    /// <summary>
    /// Duplex client of the runtime's IWorkflowEventClient service: subscriptions are sent through
    /// it and events come back to the callback object of its InstanceContext.
    /// </summary>
    public class WorkflowEventClientClient : DuplexClientBase<IWorkflowEventClient>, IWorkflowEventClient
    {
        public WorkflowEventClientClient(InstanceContext callbackInstance)
            : base(callbackInstance)
        {
        }

        public void SubscribeForEvents(SubscribeForEventsRequest subscribeForEventsRequest)
        {
            base.Channel.SubscribeForEvents(subscribeForEventsRequest);
        }

        public void UnsubscribeForEvents(SubscribeForEventsRequest unsubscribeForEventsRequest)
        {
            base.Channel.UnsubscribeForEvents(unsubscribeForEventsRequest);
        }
    }
}
