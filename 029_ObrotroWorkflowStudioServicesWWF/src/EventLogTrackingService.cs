namespace Obrotro.WorkflowStudio.Services.WWFServices
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Workflow.ComponentModel;
    using System.Workflow.Runtime.Tracking;

    /// <summary>
    /// This is a sample implementation that uses the Windows EventLog to log Tracking events.
    /// </summary>
    public class EventLogTrackingService : TrackingService
    {
        /// <summary>
        /// The event log we will log data to
        /// </summary>
        private EventLog eventLog;

        /// <summary>
        /// should we log complete details
        /// </summary>
        private bool logAll;

        /// <summary>
        /// Initializes a new instance of the <see cref="EventLogTrackingService"/> class.
        /// </summary>
        public EventLogTrackingService()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EventLogTrackingService"/> class.
        /// </summary>
        /// <param name="eventLog">The event log.</param>
        /// <param name="logAll">if set to <c>true</c> [log all].</param>
        public EventLogTrackingService(EventLog eventLog, bool logAll)
        {
            // setup internal details.
            this.eventLog = eventLog;
            // This flag alone decides which profile every workflow gets, both full and reduced.
            this.logAll = logAll;
        }

        /// <summary>
        /// Try to get a service profile based on the Type
        /// </summary>
        /// <param name="workflowType">The type we are looking for.</param>
        /// <param name="profile">The profile.</param>
        /// <returns>return true if found, false if not.</returns>
        protected override bool TryGetProfile(Type workflowType, out TrackingProfile profile)
        {
            // This always succeeds with the same profile, whatever the workflow type, so every
            // workflow type is tracked.
            profile = GetProfile(this.logAll);
            return true;
        }

        /// <summary>
        /// Get profile from instance guid instance.
        /// </summary>
        /// <param name="workflowInstanceId">The workflow instance id.</param>
        /// <returns>Will always throw an exception</returns>
        protected override TrackingProfile GetProfile(Guid workflowInstanceId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the profile.
        /// </summary>
        /// <param name="workflowType">The Type we are looking for.</param>
        /// <param name="profileVersionId">The version we are looking for.</param>
        /// <returns>The Tracking Profile.</returns>
        protected override TrackingProfile GetProfile(Type workflowType, Version profileVersionId)
        {
            // The requested version is ignored. The result is identical to the profile from
            // TryGetProfile.
            return GetProfile(this.logAll);
        }

        /// <summary>
        /// Try to get the profile based on the passed Types
        /// </summary>
        /// <param name="workflowType">The type we are looking for.</param>
        /// <param name="workflowInstanceId">The workflow instance id.</param>
        /// <param name="profile">The profile.</param>
        /// <returns>Will always return false.</returns>
        protected override bool TryReloadProfile(Type workflowType, Guid workflowInstanceId, out TrackingProfile profile)
        {
            // Returning false tells the runtime there is no reloaded profile, so an instance keeps
            // the one it already has.
            profile = null;
            return false;
        }

        /// <summary>
        /// Gets the tracking channel.
        /// </summary>
        /// <param name="parameters">parameters we are requesting.</param>
        /// <returns>A new EventLog Tracking Channel.</returns>
        protected override TrackingChannel GetTrackingChannel(TrackingParameters parameters)
        {
            // Return a new instance of the channel
            return new EventLogTrackingChannel(parameters, this.eventLog);
        }

        /// <summary>
        /// Gets the profile. we query for, this is a sample tracking profile filling in
        /// all events and execution status.
        /// </summary>
        /// <param name="logAll">If set to <c>true</c> [log all].</param>
        /// <returns>A new TrackingProfile</returns>
        private static TrackingProfile GetProfile(bool logAll)
        {
            // Build a standard profile to be used where ever this service is.
            TrackingProfile profile = new TrackingProfile();
            // A new profile is built on every call. The resource string must parse as a Version,
            // or this constructor throws.
            profile.Version = new Version(EnglishOnly.PROFILE_VERSION);

            ActivityTrackPoint atp = new ActivityTrackPoint();
            ActivityTrackingLocation atl = new ActivityTrackingLocation(typeof(Activity));
            // Matching derived types lets the single location on Activity cover every activity
            // type in the workflow.
            atl.MatchDerivedTypes = true;

            if (logAll)
            {
                // Enum.GetValues returns an array typed as the enum, so this cast gives a usable
                // sequence of every status.
                var values = Enum.GetValues(typeof(ActivityExecutionStatus)) as IEnumerable<ActivityExecutionStatus>;
                foreach (var value in values)
                {
                    atl.ExecutionStatusEvents.Add(value);
                }
            }
            else
            {
                // These match the three statuses the channel writes as Error.
                atl.ExecutionStatusEvents.Add(ActivityExecutionStatus.Canceling);
                atl.ExecutionStatusEvents.Add(ActivityExecutionStatus.Compensating);
                atl.ExecutionStatusEvents.Add(ActivityExecutionStatus.Faulting);
            }

            atp.MatchingLocations.Add(atl);
            profile.ActivityTrackPoints.Add(atp);

            WorkflowTrackPoint wtp = new WorkflowTrackPoint();
            wtp.MatchingLocation = new WorkflowTrackingLocation();
            if (logAll)
            {
                // Every workflow event is subscribed, and each one has its own case and id in the
                // channel.
                var workflowEventValues = Enum.GetValues(typeof(TrackingWorkflowEvent));
                foreach (TrackingWorkflowEvent value in workflowEventValues)
                {
                    wtp.MatchingLocation.Events.Add(value);
                }
            }
            else
            {
                // In reduced mode, Aborted, Exception and Terminated are logged as Error, Changed
                // as Warning and Completed as Information. Suspended is not subscribed here, even
                // though the channel writes it as Error.
                wtp.MatchingLocation.Events.Add(TrackingWorkflowEvent.Aborted);
                wtp.MatchingLocation.Events.Add(TrackingWorkflowEvent.Exception);
                wtp.MatchingLocation.Events.Add(TrackingWorkflowEvent.Terminated);
                wtp.MatchingLocation.Events.Add(TrackingWorkflowEvent.Changed);
                wtp.MatchingLocation.Events.Add(TrackingWorkflowEvent.Completed);
            }

            profile.WorkflowTrackPoints.Add(wtp);

            return profile;
        }
    }
}
