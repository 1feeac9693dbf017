/*
 * Keeps in-memory subscriptions so that tracking records raised by one workflow instance can be
 * routed to interested parties, which are either external client callbacks or other workflow
 * instances. Each subscription is a TrackingProfileDictionary that maps tracked instance IDs to
 * serialized tracking profiles, and InternalTrackingProfileDictionary parses those profiles once
 * when the subscription is made. Subscribe stores the parsed dictionary under the subscriber and
 * adds the subscriber to a reverse list for each instance it tracks. The GetExternalSubscribers
 * and GetWorkflowSubscribers overloads use those reverse lists to find candidates, then test the
 * incoming workflow, activity or user record against each candidate's profile for that instance.
 * The unsubscribe methods undo either side of this bookkeeping.
 */
using System;
using System.Collections.Generic;

using System.Workflow.Runtime.Hosting;
using System.Workflow.Runtime.Tracking;

using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;

namespace Obrotro.WorkflowStudio.Services.WWFServices
{
    /// <summary>
    /// Runs as a WorkflowRuntimeService so it can be added to the workflow runtime's services; all
    /// subscription state lives in the four dictionaries below and is held in memory only.
    /// </summary>
    public class SubscriptionService : WorkflowRuntimeService
    {
        // Each client subscription consists of a Callback and a TrackingProfileDictionary.
        // The TrackingProfileDictionary is a Dictionary<WorkflowInstanceID, TrackingProfile>.
        // Subscriptions are kept in two different Dictionaries: dictCallbackToTPD (callbacks to Tracking Profiles) and
        // dictWorkflowInstanceIDToTPD (WorkflowInstanceIDs and Tracking Profiles).
        // The additional Dictionary dictWorkflowInstanceToCallbackList is a dictionary of callbacks that track each WorkflowInstanceID and the
        // Dictionary dictWorkflowInstanceToWorkflowInstanceList is a dictionary of WorkflowInstanceID's that track another WorkflowInstanceID.
        private Dictionary<IWorkflowEventClientCallback, InternalTrackingProfileDictionary> dictCallbackToTPD = new Dictionary<IWorkflowEventClientCallback, InternalTrackingProfileDictionary>();
        /// <summary>
        /// Holds, for each observing workflow instance, the profiles it registered; this is the
        /// workflow-subscriber counterpart of dictCallbackToTPD.
        /// </summary>
        private Dictionary<Guid, InternalTrackingProfileDictionary> dictWorkflowInstanceIDToTPD = new Dictionary<Guid, InternalTrackingProfileDictionary>();
        /// <summary>
        /// Reverse index used by GetExternalSubscribers. Lists are emptied by UnsubscribeClient but
        /// their keys stay until UnsubscribeAllFromWorkflow removes them.
        /// </summary>
        private Dictionary<Guid, List<IWorkflowEventClientCallback>> dictWorkflowInstanceToCallbackList = new Dictionary<Guid, List<IWorkflowEventClientCallback>>();
        /// <summary>
        /// Reverse index used by GetWorkflowSubscribers. Each key is a tracked instance, and its
        /// list holds the observer IDs whose dictionaries contain that key.
        /// </summary>
        private Dictionary<Guid, List<Guid>> dictWorkflowInstanceToWorkflowInstanceList = new Dictionary<Guid, List<Guid>>();

        #region Public Methods

        public SubscriptionService()
        {
        }

        // PUBLIC METHODS

        public void Subscribe(IWorkflowEventClientCallback clientCallback, TrackingProfileDictionary trackingProfileDictionary)
        {
            // Clearing first makes Subscribe a replacement rather than an addition. The old
            // profiles and every reverse-list entry for this callback go away, so the callback is
            // listed at most once per instance and never under instances it no longer tracks.
            UnsubscribeClient(clientCallback);

            // If a profile string fails to deserialize, the exception leaves Subscribe after the
            // old subscription was already removed, so the callback ends with no subscription at
            // all.
            InternalTrackingProfileDictionary internalTPD = new InternalTrackingProfileDictionary(trackingProfileDictionary);
            dictCallbackToTPD[clientCallback] = internalTPD;

            // Example: a dictionary with keys A and B puts the callback into the lists for A and
            // B. A later record from A then finds the callback through A's list, and A is
            // guaranteed to be a key in its profile dictionary.
            foreach (Guid workflowInstanceID in internalTPD.DeserializedProfileDictionary.Keys)
            {
                if (dictWorkflowInstanceToCallbackList.ContainsKey(workflowInstanceID))
                {
                    List<IWorkflowEventClientCallback> callbackList = dictWorkflowInstanceToCallbackList[workflowInstanceID];
                    callbackList.Add(clientCallback);
                }
                else
                {
                    List<IWorkflowEventClientCallback> callbackList = new List<IWorkflowEventClientCallback>();
                    callbackList.Add(clientCallback);
                    dictWorkflowInstanceToCallbackList[workflowInstanceID] = callbackList;
                }
            }
        }


        /// <summary>
        /// In this overload, workflowInstanceID is the observer, and the keys of the dictionary are
        /// the instances it observes. The steps mirror the callback overload, including replacing
        /// any earlier subscription.
        /// </summary>
        public void Subscribe(Guid workflowInstanceID, TrackingProfileDictionary trackingProfileDictionary)
        {
            UnsubscribeClient(workflowInstanceID);

            InternalTrackingProfileDictionary internalTPD = new InternalTrackingProfileDictionary(trackingProfileDictionary);
            dictWorkflowInstanceIDToTPD[workflowInstanceID] = internalTPD;

            foreach (Guid trackedWorkflowInstanceID in internalTPD.DeserializedProfileDictionary.Keys)
            {
                if (dictWorkflowInstanceToWorkflowInstanceList.ContainsKey(trackedWorkflowInstanceID))
                {
                    List<Guid> workflowInstanceList = dictWorkflowInstanceToWorkflowInstanceList[trackedWorkflowInstanceID];
                    workflowInstanceList.Add(workflowInstanceID);
                }
                else
                {
                    List<Guid> workflowInstanceList = new List<Guid>();
                    workflowInstanceList.Add(workflowInstanceID);
                    dictWorkflowInstanceToWorkflowInstanceList[trackedWorkflowInstanceID] = workflowInstanceList;
                }
            }
        }


        /// <summary>
        /// Returns the callbacks whose profile for workflowInstanceID has a workflow track point
        /// listing the record's event. The result is an empty list, not null, when nothing is
        /// registered or nothing matches.
        /// </summary>
        public List<IWorkflowEventClientCallback> GetExternalSubscribers(Guid workflowInstanceID, WorkflowTrackingRecord workflowTrackingRecord)
        {
            List<IWorkflowEventClientCallback> externalSubscribers = new List<IWorkflowEventClientCallback>();
            if (dictWorkflowInstanceToCallbackList.ContainsKey(workflowInstanceID))
            {
                List<IWorkflowEventClientCallback> callbackList = dictWorkflowInstanceToCallbackList[workflowInstanceID];

                foreach (IWorkflowEventClientCallback callback in callbackList)
                {
                    // Skips callbacks that appear in a reverse list but no longer have profiles.
                    // The indexer below relies on Subscribe having added the callback only to
                    // lists for keys in its own dictionary.
                    if (dictCallbackToTPD.ContainsKey(callback))
                    {
                        InternalTrackingProfileDictionary internalTPD = dictCallbackToTPD[callback];
                        if (Match(internalTPD.DeserializedProfileDictionary[workflowInstanceID], workflowTrackingRecord))
                        {
                            externalSubscribers.Add(callback);
                        }
                    }
                }
            }
            return externalSubscribers;
        }

        /// <summary>
        /// Finds candidates the same way as the workflow-record overload, but tests them with the
        /// activity Match, which honours excluded locations and conditions.
        /// </summary>
        public List<IWorkflowEventClientCallback> GetExternalSubscribers(Guid workflowInstanceID, ActivityTrackingRecord activityTrackingRecord)
        {
            List<IWorkflowEventClientCallback> externalSubscribers = new List<IWorkflowEventClientCallback>();
            if (dictWorkflowInstanceToCallbackList.ContainsKey(workflowInstanceID))
            {
                List<IWorkflowEventClientCallback> callbackList = dictWorkflowInstanceToCallbackList[workflowInstanceID];

                foreach (IWorkflowEventClientCallback callback in callbackList)
                {
                    if (dictCallbackToTPD.ContainsKey(callback))
                    {
                        InternalTrackingProfileDictionary internalTPD = dictCallbackToTPD[callback];
                        if (Match(internalTPD.DeserializedProfileDictionary[workflowInstanceID], activityTrackingRecord))
                        {
                            externalSubscribers.Add(callback);
                        }
                    }
                }
            }
            return externalSubscribers;
        }

        /// <summary>
        /// Finds candidates the same way as the workflow-record overload, but tests them with the
        /// user-data Match, which compares key names and activity types.
        /// </summary>
        public List<IWorkflowEventClientCallback> GetExternalSubscribers(Guid workflowInstanceID, UserTrackingRecord userTrackingRecord)
        {
            List<IWorkflowEventClientCallback> externalSubscribers = new List<IWorkflowEventClientCallback>();
            if (dictWorkflowInstanceToCallbackList.ContainsKey(workflowInstanceID))
            {
                List<IWorkflowEventClientCallback> callbackList = dictWorkflowInstanceToCallbackList[workflowInstanceID];

                foreach (IWorkflowEventClientCallback callback in callbackList)
                {
                    if (dictCallbackToTPD.ContainsKey(callback))
                    {
                        InternalTrackingProfileDictionary internalTPD = dictCallbackToTPD[callback];
                        if (Match(internalTPD.DeserializedProfileDictionary[workflowInstanceID], userTrackingRecord))
                        {
                            externalSubscribers.Add(callback);
                        }
                    }
                }
            }
            return externalSubscribers;
        }

        /// <summary>
        /// Does the same as GetExternalSubscribers, but for observing workflow instances, and
        /// returns their IDs rather than callbacks.
        /// </summary>
        public List<Guid> GetWorkflowSubscribers(Guid workflowInstanceID, WorkflowTrackingRecord workflowTrackingRecord)
        {
            List<Guid> workflowSubscribers = new List<Guid>();

            if (dictWorkflowInstanceToWorkflowInstanceList.ContainsKey(workflowInstanceID))
            {
                List<Guid> workflowInstanceList = dictWorkflowInstanceToWorkflowInstanceList[workflowInstanceID];
                foreach (Guid obsWorkflowInstanceID in workflowInstanceList)
                {
                    if (dictWorkflowInstanceIDToTPD.ContainsKey(obsWorkflowInstanceID))
                    {
                        InternalTrackingProfileDictionary internalTPD = dictWorkflowInstanceIDToTPD[obsWorkflowInstanceID];
                        // Looks up the observer's profile under the tracked instance's ID, because
                        // one observer may hold different profiles for different tracked
                        // instances.
                        if (Match(internalTPD.DeserializedProfileDictionary[workflowInstanceID], workflowTrackingRecord))
                        {
                            workflowSubscribers.Add(obsWorkflowInstanceID);
                        }
                    }
                }
            }
            return workflowSubscribers;

        }

        /// <summary>
        /// Finds observing instances through the reverse list, then filters them with the activity
        /// Match.
        /// </summary>
        public List<Guid> GetWorkflowSubscribers(Guid workflowInstanceID, ActivityTrackingRecord activityTrackingRecord)
        {
            List<Guid> workflowSubscribers = new List<Guid>();

            if (dictWorkflowInstanceToWorkflowInstanceList.ContainsKey(workflowInstanceID))
            {
                List<Guid> workflowInstanceList = dictWorkflowInstanceToWorkflowInstanceList[workflowInstanceID];
                foreach (Guid obsWorkflowInstanceID in workflowInstanceList)
                {
                    if (dictWorkflowInstanceIDToTPD.ContainsKey(obsWorkflowInstanceID))
                    {
                        InternalTrackingProfileDictionary internalTPD = dictWorkflowInstanceIDToTPD[obsWorkflowInstanceID];
                        if (Match(internalTPD.DeserializedProfileDictionary[workflowInstanceID], activityTrackingRecord))
                        {
                            workflowSubscribers.Add(obsWorkflowInstanceID);
                        }
                    }
                }
            }
            return workflowSubscribers;
        }

        /// <summary>
        /// Finds observing instances through the reverse list, then filters them with the user-data
        /// Match.
        /// </summary>
        public List<Guid> GetWorkflowSubscribers(Guid workflowInstanceID, UserTrackingRecord userTrackingRecord)
        {
            List<Guid> workflowSubscribers = new List<Guid>();

            if (dictWorkflowInstanceToWorkflowInstanceList.ContainsKey(workflowInstanceID))
            {
                List<Guid> workflowInstanceList = dictWorkflowInstanceToWorkflowInstanceList[workflowInstanceID];
                foreach (Guid obsWorkflowInstanceID in workflowInstanceList)
                {
                    if (dictWorkflowInstanceIDToTPD.ContainsKey(obsWorkflowInstanceID))
                    {
                        InternalTrackingProfileDictionary internalTPD = dictWorkflowInstanceIDToTPD[obsWorkflowInstanceID];
                        if (Match(internalTPD.DeserializedProfileDictionary[workflowInstanceID], userTrackingRecord))
                        {
                            workflowSubscribers.Add(obsWorkflowInstanceID);
                        }
                    }
                }
            }
            return workflowSubscribers;
        }


        /// <summary>
        /// Removes the callback's profiles, then scans every reverse list, so the cost grows with
        /// the number of tracked instances. Only list contents change during the scan, never the
        /// dictionary itself, so the enumerator stays valid.
        /// </summary>
        public void UnsubscribeClient(IWorkflowEventClientCallback clientCallback)
        {
            dictCallbackToTPD.Remove(clientCallback);

            Dictionary<Guid, List<IWorkflowEventClientCallback>>.Enumerator wfICCEnum = dictWorkflowInstanceToCallbackList.GetEnumerator();
            while (wfICCEnum.MoveNext())
            {
                List<IWorkflowEventClientCallback> callbackList = wfICCEnum.Current.Value;
                // List.Remove drops only the first occurrence. That is enough here, because
                // Subscribe clears the callback before adding it, so it appears at most once per
                // list.
                callbackList.Remove(clientCallback);
            }
        }

        /// <summary>
        /// This is the observer counterpart: it drops the observer's profiles and removes its ID
        /// from every reverse list.
        /// </summary>
        public void UnsubscribeClient(Guid workflowInstanceID)
        {
            dictWorkflowInstanceIDToTPD.Remove(workflowInstanceID);

            Dictionary<Guid, List<Guid>>.Enumerator wfIwfIEnum = dictWorkflowInstanceToWorkflowInstanceList.GetEnumerator();
            while (wfIwfIEnum.MoveNext())
            {
                List<Guid> workflowInstanceList = wfIwfIEnum.Current.Value;
                workflowInstanceList.Remove(workflowInstanceID);
            }
        }


        /// <summary>
        /// Clears only the reverse lists for the tracked instance, so its later records find no
        /// subscribers. The subscribers' own profile dictionaries still contain the instance until
        /// they unsubscribe or subscribe again.
        /// </summary>
        public void UnsubscribeAllFromWorkflow(Guid workflowInstanceID)
        {
            dictWorkflowInstanceToCallbackList.Remove(workflowInstanceID);
            dictWorkflowInstanceToWorkflowInstanceList.Remove(workflowInstanceID);
        }
        #endregion Public Methods

        #region Protected Methods
        // OVERRIDE METHODS
        protected override void OnStarted()
        {
            // The start and stop overrides only forward to the base class. Subscriptions are
            // neither created nor cleared here, so they survive a stop and restart of the service.
            base.OnStarted();
        }
        protected override void OnStopped()
        {
            base.OnStopped();
        }
        #endregion Protected Methods

        #region Utility Methods
        // UTILITY METHODS

        private bool Match(TrackingProfile trackingProfile, WorkflowTrackingRecord workflowTrackingRecord)
        {
            // Returns true when any workflow track point's matching location contains the record's
            // event. Excluded locations and annotations are not consulted. Example: a point that
            // lists Completed matches a record whose event is Completed.
            bool found = false;
            foreach (WorkflowTrackPoint point in trackingProfile.WorkflowTrackPoints)
            {
                if (point.MatchingLocation.Events.Contains(workflowTrackingRecord.TrackingWorkflowEvent))
                {
                    found = true;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// Each track point is checked on its own terms. An applicable excluded location disables
        /// that point, and otherwise any applicable matching location sets found. Found is only
        /// ever OR-ed, so once it is true it stays true.
        /// </summary>
        private bool Match(TrackingProfile trackingProfile, ActivityTrackingRecord activityTrackingRecord)
        {
            bool found = false;
            foreach (ActivityTrackPoint point in trackingProfile.ActivityTrackPoints)
            {
                bool excluded = false;
                foreach (ActivityTrackingLocation location in point.ExcludedLocations)
                {
                    // A location applies only if the record's execution status is in its status
                    // list, its activity type matches, and all its conditions hold.
                    if (location.ExecutionStatusEvents.Contains(activityTrackingRecord.ExecutionStatus))
                    {
                        if (location.MatchDerivedTypes)
                        {
                            // IsSubclassOf is false for the type itself, which is why the equality
                            // test is needed as well. Example: with MatchDerivedTypes, a location
                            // typed as a base activity also applies to any activity derived from
                            // it.
                            if (location.ActivityType == activityTrackingRecord.ActivityType || activityTrackingRecord.ActivityType.IsSubclassOf(location.ActivityType))
                            {
                                // Once excluded is true, the || skips evaluating conditions for
                                // the remaining excluded locations.
                                excluded = excluded || MatchActivityTrackingConditions(location.Conditions, activityTrackingRecord);
                            }
                        }
                        else if (location.ActivityType == activityTrackingRecord.ActivityType)
                        {
                            excluded = excluded || MatchActivityTrackingConditions(location.Conditions, activityTrackingRecord);
                        }
                    }
                }
                // An exclusion disables only this track point. Another point in the same profile
                // can still match the record.
                if (!excluded)
                {
                    foreach (ActivityTrackingLocation location in point.MatchingLocations)
                    {
                        if (location.ExecutionStatusEvents.Contains(activityTrackingRecord.ExecutionStatus))
                        {
                            if (location.MatchDerivedTypes)
                            {
                                if (location.ActivityType == activityTrackingRecord.ActivityType || activityTrackingRecord.ActivityType.IsSubclassOf(location.ActivityType))
                                {
                                    found = found || MatchActivityTrackingConditions(location.Conditions, activityTrackingRecord);
                                }
                            }
                            else if (location.ActivityType == activityTrackingRecord.ActivityType)
                            {
                                found = found || MatchActivityTrackingConditions(location.Conditions, activityTrackingRecord);
                            }
                        }
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// A null KeyName matches any user-data key, and names are compared ordinally while
        /// ignoring case. Unlike activity matching, no conditions are evaluated, so the key and the
        /// activity type alone decide. Example: KeyName "Step" with the same activity type matches
        /// a record keyed "STEP".
        /// </summary>
        private bool Match(TrackingProfile trackingProfile, UserTrackingRecord userTrackingRecord)
        {
            bool found = false;
            foreach (UserTrackPoint point in trackingProfile.UserTrackPoints)
            {
                bool excluded = false;
                foreach (UserTrackingLocation location in point.ExcludedLocations)
                {
                    // A single applicable excluded location is enough to disable the point, so
                    // later excluded locations cannot undo it.
                    if ((location.KeyName == null) || location.KeyName.Equals(userTrackingRecord.UserDataKey, StringComparison.OrdinalIgnoreCase))
                    {
                        if (location.MatchDerivedActivityTypes)
                        {
                            if (location.ActivityType == userTrackingRecord.ActivityType || userTrackingRecord.ActivityType.IsSubclassOf(location.ActivityType))
                            {
                                excluded = true;
                            }
                        }
                        else if (location.ActivityType == userTrackingRecord.ActivityType)
                        {
                            excluded = true;
                        }
                    }
                }


                if (!excluded)
                {
                    foreach (UserTrackingLocation location in point.MatchingLocations)
                    {
                        if (((location.KeyName == null) || (location.KeyName.Equals(userTrackingRecord.UserDataKey, StringComparison.OrdinalIgnoreCase))))
                        {
                            if (location.MatchDerivedActivityTypes)
                            {
                                if (location.ActivityType == userTrackingRecord.ActivityType || userTrackingRecord.ActivityType.IsSubclassOf(location.ActivityType))
                                {
                                    found = true;
                                }
                            }
                            else if (location.ActivityType == userTrackingRecord.ActivityType)
                            {
                                found = true;
                            }
                        }
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// The conditions are combined with AND, and an empty collection yields true. A condition
        /// fails when its member is missing from the record body or its data is null. Values are
        /// compared as strings through ToString, and only Equals and NotEquals can succeed, so any
        /// other operator fails. Example: member "Total" with value "5" and data int 5 gives "5" ==
        /// "5", which is true.
        /// </summary>
        private bool MatchActivityTrackingConditions(TrackingConditionCollection trackingConditions, ActivityTrackingRecord activityTrackingRecord)
        {
            bool matchAllConditions = true;
            foreach (ActivityTrackingCondition condition in trackingConditions)
            {
                bool trackingConditionMatch = false;
                object data = null;
                // Uses only the first body item whose field name equals the condition's member.
                foreach (TrackingDataItem trackingDataItem in activityTrackingRecord.Body)
                {
                    if (trackingDataItem.FieldName == condition.Member)
                    {
                        data = trackingDataItem.Data;
                        break;
                    }
                }
                if (data != null)
                {
                    switch (condition.Operator)
                    {
                        case ComparisonOperator.Equals:
                            if (data.ToString() == condition.Value)
                                trackingConditionMatch = true;
                            break;
                        case ComparisonOperator.NotEquals:
                            if (data.ToString() != condition.Value)
                                trackingConditionMatch = true;
                            break;
                    }
                }
                if (!trackingConditionMatch)
                {
                    matchAllConditions = false;
                    // Stops at the first condition that fails, since one failure already makes the
                    // result false.
                    break;
                }
            }
            return matchAllConditions;
        }

        #endregion Utility Methods
    }

    /// <summary>
    /// Copies the given dictionary through the base constructor, then parses each serialized
    /// profile in the inherited ProfileDictionary into a TrackingProfile stored under the same
    /// instance ID.
    /// </summary>
    internal class InternalTrackingProfileDictionary : TrackingProfileDictionary
    {
        /// <summary>
        /// Its keys mirror ProfileDictionary once construction finishes, and the matching methods
        /// in SubscriptionService index into it by tracked instance ID.
        /// </summary>
        public Dictionary<Guid, TrackingProfile> DeserializedProfileDictionary = new Dictionary<Guid,TrackingProfile>();

        public InternalTrackingProfileDictionary(TrackingProfileDictionary trackingProfileDictionary) : base(trackingProfileDictionary)
        {
            // A single serializer instance is reused to parse every entry.
            TrackingProfileSerializer deserializer = new TrackingProfileSerializer();
            Dictionary<Guid, string>.Enumerator sprEnum = ProfileDictionary.GetEnumerator();
            while(sprEnum.MoveNext())
            {
                // Each string is read through a StringReader. An exception thrown here stops
                // construction, so a partly parsed dictionary is never returned.
                TrackingProfile trackingProfile = deserializer.Deserialize(new System.IO.StringReader(sprEnum.Current.Value));
                DeserializedProfileDictionary[sprEnum.Current.Key] = trackingProfile;
            }
        }
    }
}
