/*
 * Gives the Windows Workflow Foundation runtime a tracking service that records everything. Every
 * profile request, whatever the workflow type, instance or version, gets a freshly built copy of
 * one catch-all profile from the static GetProfile. The tracking data itself goes through
 * XMLTrackingChannel, which the runtime requests per tracked instance and which receives the file
 * path and runtime ID given to the constructor. Both values are set only at construction and are
 * only read afterwards.
 */
using System;
using System.Collections.Generic;
using System.Workflow.Runtime.Hosting;
using System.Workflow.Runtime.Tracking;
using System.Workflow.ComponentModel;
using Obrotro.Diagnostics;
using System.Linq;

namespace Obrotro.WorkflowStudio.Services.WWFServices
{
    public class XMLTrackingService : TrackingService
    {
        string xmlFile;
        /// <summary>
        /// Stays -1, with xmlFile left null, when the parameterless constructor is used, and both
        /// values are still passed on to every channel.
        /// </summary>
        int runtimeID = -1;

        /// <summary>
        /// With this constructor, the channels this service creates get a null file path and a
        /// runtime ID of -1.
        /// </summary>
        public XMLTrackingService()
        {
        }

        public string XMLFile
        {
            get
            {
                return this.xmlFile;
            }
        }

        public int RuntimeID
        {
            get
            {
                return this.runtimeID;
            }
        }

        public XMLTrackingService(string xml, int rID)
        {
            this.xmlFile = xml;
            this.runtimeID = rID;
        }

        protected override bool TryGetProfile(Type workflowType, out TrackingProfile profile)
        {
            profile = GetProfile();
            return true;
        }

        protected override TrackingProfile GetProfile(Guid workflowInstanceId)
        {
            return GetProfile();
        }

        protected override TrackingProfile GetProfile(Type workflowType, Version profileVersionId)
        {
            return GetProfile();
        }

        /// <summary>
        /// Returning false tells the runtime there is no updated profile, so a running instance
        /// keeps the profile it started with.
        /// </summary>
        protected override bool TryReloadProfile(Type workflowType, Guid workflowInstanceId, out TrackingProfile profile)
        {
            profile = null;
            return false;
        }

        /// <summary>
        /// Every channel created here is a new object, but all of them share this service's file
        /// path and runtime ID.
        /// </summary>
        protected override TrackingChannel GetTrackingChannel(TrackingParameters parameters)
        {
            return new XMLTrackingChannel(parameters, this.xmlFile, this.runtimeID);
        }

        /// <summary>
        /// Builds a new profile object on each call, so callers never share or mutate a common
        /// instance.
        /// </summary>
        internal static TrackingProfile GetProfile()
        {
            TrackingProfile trackProfile = new TrackingProfile();
            // The Version string constructor throws if the constant cannot be parsed as a version.
            trackProfile.Version = new Version(EnglishOnly.TrackingProfileVersion);

            // Track any activity type, including derived ones
            ActivityTrackPoint trackPoint = new ActivityTrackPoint();
            ActivityTrackingLocation trackLocation = new ActivityTrackingLocation(typeof(Activity));
            trackLocation.MatchDerivedTypes = true;
            // For all execution events
            foreach (ActivityExecutionStatus status in Enum.GetValues(typeof(ActivityExecutionStatus)) as IEnumerable<ActivityExecutionStatus>)
            {
                trackLocation.ExecutionStatusEvents.Add(status);
            }
            trackPoint.MatchingLocations.Add(trackLocation);
            trackProfile.ActivityTrackPoints.Add(trackPoint);

            // Emit events from any WF (workflow tracking location left unspecified to match with all WF instances)
            WorkflowTrackPoint wfTrackPoint = new WorkflowTrackPoint();
            wfTrackPoint.MatchingLocation = new WorkflowTrackingLocation();
            // For all possible WF events
            foreach (TrackingWorkflowEvent evt in Enum.GetValues(typeof(TrackingWorkflowEvent)))
            {
                wfTrackPoint.MatchingLocation.Events.Add(evt);
            }
            trackProfile.WorkflowTrackPoints.Add(wfTrackPoint);

            // Enable user track by activity and argument types
            UserTrackPoint userTrackPoint = new UserTrackPoint();
            UserTrackingLocation userLocation = new UserTrackingLocation();
            userLocation.ActivityType = typeof(Activity);
            userLocation.MatchDerivedActivityTypes = true;
            // Matching object with derived types accepts user-tracked data of any payload type.
            userLocation.ArgumentType = typeof(Object);
            userLocation.MatchDerivedArgumentTypes = true;
            userTrackPoint.MatchingLocations.Add(userLocation);
            trackProfile.UserTrackPoints.Add(userTrackPoint);

            return trackProfile;
        }		
    }
}
