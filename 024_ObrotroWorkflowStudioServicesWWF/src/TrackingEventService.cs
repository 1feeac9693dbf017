/*
 * Acts as a tracking service for the workflow runtime and tracks every workflow type and instance
 * with the one profile from XMLTrackingService.GetProfile. The runtime asks it for a channel per
 * instance. Each channel forwards workflow, activity and user records for that instance to
 * InternalCommService, which it looks up again on every record through the runtime's
 * ExternalDataExchangeService. No profile is ever reloaded.
 */
namespace Obrotro.WorkflowStudio.Services.WWFServices
{
    using System;
    using System.Workflow.Activities;
    using System.Workflow.Runtime.Tracking;

    /// <summary>
    /// Tracking service that hands every tracking record of every workflow to the runtime's
    /// InternalCommService, which passes it on to the clients and workflows subscribed to that
    /// workflow (each subscriber's own profile filters what it gets).
    /// </summary>
    public class TrackingEventService : TrackingService
    {
        /// <summary>
        /// Returning true for every type makes the runtime track every workflow with the shared
        /// profile.
        /// </summary>
        protected override bool TryGetProfile(Type workflowType, out TrackingProfile profile)
        {
            profile = XMLTrackingService.GetProfile();
            return true;
        }

        protected override TrackingProfile GetProfile(Guid workflowInstanceId)
        {
            return XMLTrackingService.GetProfile();
        }

        protected override TrackingProfile GetProfile(Type workflowType, Version profileVersionId)
        {
            return XMLTrackingService.GetProfile();
        }

        /// <summary>
        /// Returning false tells the runtime there is no newer profile, so a running instance keeps
        /// the profile it started with.
        /// </summary>
        protected override bool TryReloadProfile(Type workflowType, Guid workflowInstanceId, out TrackingProfile profile)
        {
            profile = null;
            return false;
        }

        protected override TrackingChannel GetTrackingChannel(TrackingParameters parameters)
        {
            // The instance id travels with the channel so that each record is raised against the
            // workflow it came from.
            return new TrackingEventChannel(this, parameters.InstanceId);
        }

        /// <summary>
        /// The InternalCommService registered with the runtime's data exchange service, or null
        /// while none is.
        /// </summary>
        internal InternalCommService CommService
        {
            get
            {
                // Looked up on each read, so a service registered after the runtime started is
                // still found; with no data exchange service this yields null.
                ExternalDataExchangeService eds = this.Runtime.GetService<ExternalDataExchangeService>();
                return eds == null ? null : eds.GetService(typeof(InternalCommService)) as InternalCommService;
            }
        }

        private class TrackingEventChannel : TrackingChannel
        {
            private readonly TrackingEventService service;
            private readonly Guid instanceId;

            public TrackingEventChannel(TrackingEventService service, Guid instanceId)
            {
                this.service = service;
                this.instanceId = instanceId;
            }

            protected override void Send(TrackingRecord record)
            {
                InternalCommService commService = this.service.CommService;
                if (commService == null)
                {
                    // Records that arrive while no service is registered are dropped, not kept for
                    // later.
                    return;
                }
                // Record types other than these three are ignored.
                if (record is WorkflowTrackingRecord)
                {
                    commService.RaiseWorkflowEvent(this.instanceId, (WorkflowTrackingRecord)record);
                }
                else if (record is ActivityTrackingRecord)
                {
                    commService.RaiseActivityEvent(this.instanceId, (ActivityTrackingRecord)record);
                }
                else if (record is UserTrackingRecord)
                {
                    commService.RaiseUserEvent(this.instanceId, (UserTrackingRecord)record);
                }
            }

            /// <summary>
            /// The channel holds no state to release when the instance ends.
            /// </summary>
            protected override void InstanceCompletedOrTerminated()
            {
            }
        }
    }
}
