using System.ServiceModel;
using System.Workflow.Runtime.Tracking;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;

/// <summary>
/// IWorkflowEventClient.
/// </summary>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[ServiceContract(ConfigurationName = "IWorkflowEventClient", CallbackContract = typeof(IWorkflowEventClientCallback))]
public interface IWorkflowEventClient {

    /// <summary>
    /// SubscribeForEvents.
    /// </summary>
    [OperationContract(Action = "http://tempuri.org/IWorkflowEventClient/SubscribeForEvents", ReplyAction="http://tempuri.org/IWorkflowEventClient/SubscribeForEventsResponse")]
    void SubscribeForEvents(SubscribeForEventsRequest subscribeForEventsRequest);

    /// <summary>
    /// UnsubscribeForEvents.
    /// </summary>
    [OperationContract(Action = "http://tempuri.org/IWorkflowEventClient/UnsubscribeForEvents", ReplyAction="http://tempuri.org/IWorkflowEventClient/UnsubscribeForEventsResponse")]
    void UnsubscribeForEvents(SubscribeForEventsRequest unsubscribeForEventsRequest);
}

/// <summary>
/// IWorkflowEventClientCallback.
/// </summary>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public interface IWorkflowEventClientCallback {

    [OperationContract(IsOneWay = true, Action="http://tempuri.org/IWorkflowEventClient/EventNotification")]
    void EventNotification(EventNotificationRequest eventNotificationRequest);
}
