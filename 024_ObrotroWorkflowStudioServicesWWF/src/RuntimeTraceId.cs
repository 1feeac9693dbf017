/*
 * Gives each runtime trace event a fixed number. The 5200–5221 ids name steps as they happen, from
 * starting and controlling an instance to raising each workflow event. The 4811–4819 ids name
 * failures and missing configuration. Each message is looked up by its number, so a new id needs
 * its own unused number and a matching resource entry.
 */
namespace Obrotro.WorkflowStudio.Services.WWFServices
{
    /// <summary>
    /// Trace ids that InternalCommService logs under SourceNameConstants.RUNTIME. TraceHelper reads
    /// the message of each id from the helpers' resources as EVENTID_&lt;id&gt;.
    /// </summary>
    internal static class RuntimeTraceId
    {
        /// <summary>
        /// Being const, these values are built into each caller when it is compiled, so changing
        /// one needs the callers rebuilt as well.
        /// </summary>
        public const int StartWorkflowUsingGuid = 5200;
        public const int StartWorkflowUsingNewGuid = 5201;
        public const int WorkflowInstanceWasSuccessfullyCreated = 5202;
        public const int TerminatingWorkflow = 5203;
        public const int UnloadingWorkflow = 5204;
        public const int SuspendingWorkflow = 5205;
        public const int ResumingWorkflow = 5206;
        public const int InternalCommSvcSubscribeForEvents = 5207;
        public const int InternalCommSvcInternallySubscribeForEvents = 5208;
        public const int RaisingWorkflowAbortedEvent = 5209;
        public const int RaisingWorkflowChangedEvent = 5210;
        public const int RaisingWorkflowCompletedEvent = 5211;
        public const int RaisingWorkflowCreatedEvent = 5212;
        public const int RaisingWorkflowExceptionEvent = 5213;
        public const int RaisingWorkflowIdleEvent = 5214;
        public const int RaisingWorkflowLoadedEvent = 5215;
        public const int RaisingWorkflowPersistedEvent = 5216;
        public const int RaisingWorkflowResumedEvent = 5217;
        public const int RaisingWorkflowStartedEvent = 5218;
        public const int RaisingWorkflowSuspendedEvent = 5219;
        public const int RaisingWorkflowTerminatedEvent = 5220;
        public const int RaisingWorkflowUnloadedEvent = 5221;
        /// <summary>
        /// Failure ids run in a separate, lower range from the step ids above; keep the two ranges
        /// apart so no number names two messages.
        /// </summary>
        public const int StartWorkflowFailedWithValidation = 4811;
        public const int TerminatingWorkflowFailed = 4812;
        public const int UnloadingWorkflowFailed = 4813;
        public const int SuspendingWorkflowFailed = 4814;
        public const int ResumingWorkflowFailed = 4815;
        public const int GetWorkflowsMonitoringNotConfigured = 4816;
        public const int SubscribeForEventsSubscriptionServiceNull = 4817;
        public const int InternalSubscribeForEventsSubscriptionServiceNull = 4818;
        public const int WorkflowEventHandlerCallingMethodFailed = 4819;
    }
}
