/*
 * Wraps a tracked workflow instance as a WPF dependency object, so a tree view can bind to it and
 * to its latest event. It keeps the instance's event records and sets LastEvent to the newest
 * record whose event appears in the UI tracking profile. For a Running, Created or Suspended
 * instance it also subscribes through designerLib to live event notifications at the server's IPv4
 * address. Each notification is marshalled to the UI thread, appended to the records, and
 * LastEvent is recomputed. Dispose unsubscribes using the same address resolution.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DependencyObject = System.Windows.DependencyObject;
using DependencyProperty = System.Windows.DependencyProperty;
using System.Collections.ObjectModel;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Tracking;

using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using Obrotro.WorkflowStudio.Helpers;
using WFSDesignerLibrary;
using System.Net;
using System.Net.Sockets;

namespace Obrotro.WorkflowStudio.WFSJobInspection
{
    /// <summary>
    /// Class to represents a TrackingWorkflowInstance for Using in the bnidng of the TreeView
    /// This is required specifically not to subscribe to WpfCustomControlLibrary and to avoid cross-dependency
    /// </summary>
    public class TrackingWorkflowInstanceWrapper : DependencyObject, IWorkflowEventClientCallback, IDisposable
    {

        #region Fields
        /// <summary>
        /// All four values are dependency properties, so bindings in the tree see changes, above
        /// all to LastEvent as notifications arrive.
        /// </summary>
        public static readonly DependencyProperty GALRETIATrackingWorkflowInstanceProperty = DependencyProperty.Register("GALRETIATrackingWorkflowInstance",
            typeof(GALRETIATrackingWorkflowInstance), typeof(TrackingWorkflowInstanceWrapper));
        public static readonly DependencyProperty LastEventProperty = DependencyProperty.Register("LastEvent",
            typeof(TrackingWorkflowEvent), typeof(TrackingWorkflowInstanceWrapper));
        public static readonly DependencyProperty ChildWorkflowInstancesProperty = DependencyProperty.Register("ChildWorkflowInstances",
            typeof(ObservableCollection<TrackingWorkflowInstanceWrapper>), typeof(TrackingWorkflowInstanceWrapper));
        public static readonly DependencyProperty ChildWorkflowCollectionsProperty = DependencyProperty.Register("ChildWorkflowCollections",
            typeof(ObservableCollection<NamedObservableCollection>), typeof(TrackingWorkflowInstanceWrapper));
        #endregion

        GALRETIATrackingWorkflowInstance ctxTrackingWorkflowInstance;

        /// <summary>
        /// Holds the records taken from the tracked instance at construction plus those pushed by
        /// live notifications; LastEvent is always recomputed from this list.
        /// </summary>
        List<WorkflowEventNotificationRecord> instanceWorkflowEvents = new List<WorkflowEventNotificationRecord>();

        WorkflowEventNotificationRecord lastWorkflowEventNotificationRecord;

        string SubscriptionServiceName;
        object SubscriptionServiceImpl;
        string SubsriptionServer;

        WFSDesignerLib designerLib = new WFSDesignerLib();

        /// <summary>
        /// Serializes handling of incoming notifications, so appending to the records and
        /// recomputing LastEvent happen one at a time.
        /// </summary>
        object eventNotificationLock = new object();

        /// <summary>
        /// Decides which workflow events count for LastEvent: an event absent from every workflow
        /// track point is never shown.
        /// </summary>
        TrackingProfile uiTrackingProfile;

        public TrackingWorkflowInstanceWrapper(GALRETIATrackingWorkflowInstance ctxTrackingWorkflowInstance, TrackingProfile uiTrackingProfile)
        {
            this.GALRETIATrackingWorkflowInstance = ctxTrackingWorkflowInstance;
            // Both child collections start empty here; this class itself adds nothing to them.
            this.ChildWorkflowInstances = new ObservableCollection<TrackingWorkflowInstanceWrapper>();
            this.ChildWorkflowCollections = new ObservableCollection<NamedObservableCollection>();
            this.uiTrackingProfile = uiTrackingProfile;
            Initialize();
        }

        #region Properties
        public GALRETIATrackingWorkflowInstance GALRETIATrackingWorkflowInstance
        {
            get { return GetValue(GALRETIATrackingWorkflowInstanceProperty) as GALRETIATrackingWorkflowInstance; }
            set { SetValue(GALRETIATrackingWorkflowInstanceProperty, value); }
        }

        public TrackingWorkflowEvent LastEvent
        {
            get { return (TrackingWorkflowEvent)GetValue(LastEventProperty); }
            set { SetValue(LastEventProperty, value); }
        }

        public ObservableCollection<TrackingWorkflowInstanceWrapper> ChildWorkflowInstances
        {
            get { return GetValue(ChildWorkflowInstancesProperty) as ObservableCollection<TrackingWorkflowInstanceWrapper>; }
            set { SetValue(ChildWorkflowInstancesProperty, value); }
        }

        public ObservableCollection<NamedObservableCollection> ChildWorkflowCollections
        {
            get { return GetValue(ChildWorkflowCollectionsProperty) as ObservableCollection<NamedObservableCollection>; }
            set { SetValue(ChildWorkflowCollectionsProperty, value); }
        }
        #endregion

        private void Initialize()
        {
            // Initialize the events from GALRETIATrackingWorkflowInstance
            // WorkflowEvents will be each WorkflowEventNotificationRecordof WorkflowInstance
            if (GALRETIATrackingWorkflowInstance.WorkflowStatus == WorkflowStatus.Running ||
                GALRETIATrackingWorkflowInstance.WorkflowStatus == WorkflowStatus.Created || 
                GALRETIATrackingWorkflowInstance.WorkflowStatus == WorkflowStatus.Suspended)
            {
                this.instanceWorkflowEvents.AddRange(GALRETIATrackingWorkflowInstance.WorkflowEvents);
                SetLatEventValue();
                // The server name is resolved, and if no addresses come back, no subscription is
                // made.
                System.Net.IPHostEntry hostEntry = Dns.GetHostEntry(GALRETIATrackingWorkflowInstance.WorkflowRuntime.ServerName);
                if (hostEntry != null && hostEntry.AddressList.Length > 0)
                {
                    string serverAddress = GALRETIATrackingWorkflowInstance.WorkflowRuntime.ServerName;
                    // The first IPv4 address wins: with an IPv6 address followed by an IPv4 one,
                    // the IPv4 text is used, and with no IPv4 address the server name is kept.
                    foreach (IPAddress address in hostEntry.AddressList)
                    {
                        if (address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            serverAddress = address.ToString();
                            break;
                        }
                    }
                    // The wrapper passes itself as the callback together with its Dispatcher, so
                    // notifications can be brought back to the UI thread.
                    designerLib.SubscribeToWorkflowEvents(GALRETIATrackingWorkflowInstance.WorkflowInstanceId, GALRETIATrackingWorkflowInstance.WorkflowRuntime.ServiceName, this, serverAddress, this.Dispatcher);
                }
                // These fields are set for every live instance, and Dispose treats a non-empty
                // service name as its cue to unsubscribe.
                this.SubscriptionServiceName = GALRETIATrackingWorkflowInstance.WorkflowRuntime.ServiceName;
                this.SubscriptionServiceImpl = this;
                this.SubsriptionServer = GALRETIATrackingWorkflowInstance.WorkflowRuntime.ServerName;
            }
            else
            {
                this.instanceWorkflowEvents.AddRange(GALRETIATrackingWorkflowInstance.WorkflowEvents);
                SetLatEventValue();
            }
        }

        private void SetLatEventValue()
        {
            // Collects every event named in any workflow track point of the profile, with
            // duplicates across track points collapsed.
            HashSet<TrackingWorkflowEvent> workflowEventsToMatch = new HashSet<TrackingWorkflowEvent>();
            foreach (WorkflowTrackPoint workflowTrackPoint in uiTrackingProfile.WorkflowTrackPoints)
            {
                foreach (TrackingWorkflowEvent trackingWorkflowEvent in workflowTrackPoint.MatchingLocation.Events)
                {
                    workflowEventsToMatch.Add(trackingWorkflowEvent);
                }
            }

            // Sorting by EventOrder and reversing puts the newest record first, and the first one
            // in the set becomes LastEvent. Example: records 1 Created, 2 Started, 3 Idle with a
            // profile tracking Created and Started give Started. If none match, LastEvent keeps
            // its previous value.
            foreach (WorkflowEventNotificationRecord workflowEventNotificationRecord in
                            (from record in instanceWorkflowEvents
                             orderby record.EventOrder ascending
                             select record).Reverse())
            {
                if (workflowEventsToMatch.Contains(workflowEventNotificationRecord.WorkflowEvent))
                {
                    this.LastEvent = workflowEventNotificationRecord.WorkflowEvent;
                    break;
                }
            }
        }
        
        #region IWorkflowEventClientCallback

        delegate void EventNotificationDelegate(EventNotificationRequest eventNotificationRequest);
        public void EventNotification(EventNotificationRequest eventNotificationRequest)
        {
            // Invoke blocks the calling thread until the UI thread has run the handler, since
            // LastEvent is a dependency property and may only be set on the thread that owns this
            // object.
            this.Dispatcher.Invoke(new EventNotificationDelegate(EventNotificationDelegateMethod), eventNotificationRequest);
        }

        private void EventNotificationDelegateMethod(EventNotificationRequest eventNotificationRequest)
        {
            lock (this.eventNotificationLock)
            {
                TraceHelper.TraceEnter(SourceNameConstants.MUI);

                // Activity records are ignored on purpose; only workflow records change the list
                // and LastEvent.
                if (eventNotificationRequest.EventNotificationRecord is ActivityEventNotificationRecord) //No handling for ActivityEventNotificationRecord as this is already handled WorkflowEvents
                {

                }
                else if (eventNotificationRequest.EventNotificationRecord is WorkflowEventNotificationRecord)
                {
                    WorkflowEventNotificationRecord workflowEventNotificationRecord = eventNotificationRequest.EventNotificationRecord as WorkflowEventNotificationRecord;
                    // The new record joins the list, and SetLatEventValue re-sorts by EventOrder,
                    // so a record that arrives out of order still ranks by its order value.
                    this.instanceWorkflowEvents.Add(workflowEventNotificationRecord);
                    SetLatEventValue();
                }
                TraceHelper.TraceExit(SourceNameConstants.DUI);
            }
        }
        #endregion

        #region IDisposable implementation
        public void Dispose()
        {
            // Unsubscribing repeats the host lookup and IPv4 choice from Initialize, so it reaches
            // the same address as the subscription as long as the lookup returns the same result.
            if (!string.IsNullOrEmpty(this.SubscriptionServiceName))
            {
                System.Net.IPHostEntry hostEntry = Dns.GetHostEntry(this.SubsriptionServer);
                if (hostEntry != null && hostEntry.AddressList.Length > 0)
                {
                    string serverAddress = this.SubsriptionServer;
                    foreach (IPAddress address in hostEntry.AddressList)
                    {
                        if (address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            serverAddress = address.ToString();
                            break;
                        }
                    }
                    designerLib.UnSubscribeToWorkflowEvents(this.SubscriptionServiceName, this.SubscriptionServiceImpl, serverAddress);
                }
            }
        }
        #endregion
    }
}
