using System;
using System.Collections.Generic;
using System.Threading;
using Obrotro.CpsSdk.Base;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.DiscoveryManager;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;
using Obrotro.CpsSdk.Events;
using System.Collections.Specialized;
using Obrotro.CMI.DWExtension.CmoTypes.Server;

namespace Obrotro.CMI.DWExtension.COM
{
    /// <summary>
    /// Queues SDK object events from any thread and, on a timer thread, applies them to the farm's
    /// object tree in batches grouped by event kind and SDK type name.
    /// </summary>
    internal class EventBatching : IDisposable
    {
        /// <summary>
        /// Delay in milliseconds between the end of one processing pass and the start of the next.
        /// </summary>
        const int c_batchTime = 4000;
        const string c_monitoringProfile = "MonitoringProfile";
        const string c_monitoringProfileFolder = "MonitoringProfileFolder";
        const string c_server = "Server";
        //This queue contains the saved events until we process them
        private Queue<object> m_eventQueue = new Queue<object>();

        //Supported CPSSDK event types
        private Dictionary<Type, object> m_supportedEventTypes = new Dictionary<Type, object>();

        //Farm cmo that the discovery scope belongs to
        private CmoTypes.Farm.Cmo m_farmCmo;

        /// <summary>
        /// m_eventLock guards only the queue and is held briefly, so AddEvent never waits on batch
        /// processing. m_processingLock serializes ProcessEvents.
        /// </summary>
        private object m_eventLock = new object();
        private object m_processingLock = new object();
      
        private System.Threading.Timer m_timer;
        bool m_disposed = false;

        /// <summary>
        /// Keys are compared with TypedKey.Type.Name. An event whose type name has no entry for its
        /// kind is dropped.
        /// </summary>
        private static Dictionary<string, Interfaces.AddCmos> s_sdkTypeToAddCmosMap = new Dictionary<string, Interfaces.AddCmos>();
        private static Dictionary<string, Interfaces.UpdateCmos> s_sdkTypeToUpdateCmosMap = new Dictionary<string, Interfaces.UpdateCmos>();
        private static Dictionary<string, Interfaces.DeleteCmos> s_sdkTypeToDeleteCmosMap = new Dictionary<string, Interfaces.DeleteCmos>();
        private static Dictionary<string, Interfaces.MoveCmos> s_sdkTypeToMoveCmosMap = new Dictionary<string, Interfaces.MoveCmos>();
        private static Dictionary<string, string> s_sdkTypesSupported = new Dictionary<string, string>();

        // Static method to associate the addCmosDelegate with the cpsSdkType
        static EventBatching()
        {
            s_sdkTypesSupported.Add(c_monitoringProfile, "");
            s_sdkTypesSupported.Add(c_monitoringProfileFolder, "");
            s_sdkTypesSupported.Add(c_server, "");
       
            // "Server" has only an update delegate, so server add, delete and move events are
            // dropped.
            RegisterAddCmosDelegate(c_monitoringProfile, MonitoringProfileCmo.AddCmos);
            RegisterAddCmosDelegate(c_monitoringProfileFolder, MonitoringProfileFolderCmo.AddCmos);
      
            RegisterUpdateCmosDelegate(c_monitoringProfile, MonitoringProfileCmo.UpdateCmos);
            RegisterUpdateCmosDelegate(c_monitoringProfileFolder, MonitoringProfileFolderCmo.UpdateCmos);
            RegisterUpdateCmosDelegate(c_server, CmoTypes.Server.Cmo.UpdateCmos);
      
            RegisterDeleteCmosDelegate(c_monitoringProfile, MonitoringProfileCmo.DeleteCmos);
            RegisterDeleteCmosDelegate(c_monitoringProfileFolder, MonitoringProfileFolderCmo.DeleteCmos);

            // For MonitoringProfile and MonitoringProfileFolder move operations
            RegisterMoveCmosDelegate(c_monitoringProfile, MonitoringProfileFolderCmo.MoveCmos);
            // Both profile and folder moves go through the folder type's MoveCmos.
            RegisterMoveCmosDelegate(c_monitoringProfileFolder, MonitoringProfileFolderCmo.MoveCmos);
        }

        public EventBatching(CmoTypes.Farm.Cmo farmCmo)
        {
            m_farmCmo = farmCmo;

            // AddEvent matches the exact runtime type, so a class derived from one of these is
            // rejected.
            m_supportedEventTypes.Add(typeof(ObjectChangedEventArgs), null);
            m_supportedEventTypes.Add(typeof(ObjectAddedEventArgs), null);
            m_supportedEventTypes.Add(typeof(ObjectMovedEventArgs), null);
            m_supportedEventTypes.Add(typeof(ObjectDeletedEventArgs), null);

            // One-shot timer (period Infinite). DequeueEvents re-arms it after each pass, so
            // passes never overlap.
            m_timer = new System.Threading.Timer(DequeueEvents, null, c_batchTime, Timeout.Infinite);
        }


        /// <summary>
        /// Adds the evnt to our queue.
        /// </summary>
        /// <param name="evnt">Event to be queued</param>
        public void AddEvent(Object evnt)
        {
            String message;

            // If evnt is not supported then bailout
            if (!m_supportedEventTypes.ContainsKey(evnt.GetType()))
            {
                message = String.Format("EventBatching: The following type is not supported and will not be added > {0}",
                    evnt.GetType());
                DwTrace.WriteLine(message);
                return;
            }

            //First we must lock the event queue
            lock (m_eventLock)
            {
                // The timer thread copies and clears this queue concurrently, so enqueue only
                // under m_eventLock.
                m_eventQueue.Enqueue(evnt);
            }
        }


        /// <summary>
        /// This is our timer callback function responsible for Dequeuing, aggregating and dispatching events to appropriate discovery managers
        /// </summary>
        /// <param name="random">This is passed in from the system timer but we are not using it</param>
        private void DequeueEvents(object random)
        {
            try
            {
                Object[] copyOfEventQueue = null;
                //We will lock our queue while we copy and empty it
                lock (m_eventLock)
                {
                    // Dispose off the timer if disposed flag is set
                    if (m_disposed)
                    {
                        // Disposal finishes here on the timer thread, up to c_batchTime after
                        // Dispose. Events still queued are discarded. A null m_timer keeps the
                        // finally block from re-arming.
                        m_timer.Dispose();
                        m_timer = null;
                        m_farmCmo = null;
                        return;
                    }

                    // An empty queue skips processing, and the finally block still re-arms the
                    // timer.
                    if (m_eventQueue.Count == 0)
                        return;

                    if (m_eventQueue.Count > 0)
                    {
                        DwTrace.WriteLine("Dequeue Events : Total events in queue {0}", m_eventQueue.Count);
                        // Copy the queue so we can process them out of the lock
                        copyOfEventQueue = new Object[m_eventQueue.Count];
                        // The copy and the clear happen under the same lock, so no event is lost
                        // or handled twice.
                        m_eventQueue.CopyTo(copyOfEventQueue, 0);

                        //Empty the queue
                        m_eventQueue.Clear();
                    }
                }

                //Now all the events we got are in our copyOfEvent queue.
                //At this point there is no dependency on the m_eventQueue so we are free to process the queue while events
                //continue to stream into the m_eventQueue.
                ProcessEvents(copyOfEventQueue);
            }
            finally // setup the next timer so that we keep getting called
            {
                if (m_timer != null)
                    m_timer.Change(c_batchTime, Timeout.Infinite);
            }
        }

        // This method is the major aggregator
        // We will collect the added and then do a batch add. The changed and moved events will be processed inpidually
        // All other events are processed individually
        private void ProcessEvents(object[] copyOfEventQueue)
        {
            // Taken so two passes can never interleave their tree changes.
            lock (m_processingLock)
            {
                List<Object> events = new List<object>();
                Dictionary<String, List<ObjectChangedEventArgs>> objectUpdateEvents = new Dictionary<string, List<ObjectChangedEventArgs>>();
                // Kind and type name of the run currently collected in events. A run is flushed
                // when either changes.
                EventType currentEvent = EventType.None;
                String currentKeyType = String.Empty;

                // Gets called when we need to send aggregated list to extension discovery managers
                foreach (object obj in copyOfEventQueue)
                {
                    EventType eventType = EventType.None;
                    String cpsSdkKeyName = String.Empty;
                    GetObjectTypeNameAndEventType(obj, out eventType, out cpsSdkKeyName);


                    // Events with a null type name, or with no delegate for their kind and type,
                    // are dropped without trace.
                    if (EventTypeSupported(eventType, cpsSdkKeyName) && cpsSdkKeyName != null)
                    {
                        // Updates are grouped by type name and applied after all other batches,
                        // whatever their queue position. For queue [Add Profile a, Update x, Add
                        // Profile b], a and b form one add batch and x follows it.
                        if (eventType == EventType.Update)
                        {
                            if (!objectUpdateEvents.ContainsKey(cpsSdkKeyName))
                                objectUpdateEvents.Add(cpsSdkKeyName, new List<ObjectChangedEventArgs>());

                            objectUpdateEvents[cpsSdkKeyName].Add(obj as ObjectChangedEventArgs);
                        }
                        else
                        {
                            // Only consecutive runs are merged, which keeps the order between
                            // adds, moves and deletes. [Add Folder f, Add Profile p, Add Folder g]
                            // gives three batches, not two.
                            if ((currentEvent != eventType) || (currentKeyType != cpsSdkKeyName)) // Call add for all events as multiple dependancies exist in add cmos
                            {
                                if (events.Count > 0)
                                {
                                    ProcessBatch(events, currentEvent);
                                    events.Clear();
                                }

                            }
                            currentEvent = eventType;
                            currentKeyType = cpsSdkKeyName;
                            events.Add(obj);
                        }
                    }

                }

                // If there are left over events call process batch
                if (events.Count > 0)
                    ProcessBatch(events, currentEvent);

                // ProcessBatchupdate to send over grouped events
                if (objectUpdateEvents.Count > 0)
                    ProcessBatchUpdate(objectUpdateEvents);

            }
        }

        // Method to process aggregated events of same type
        private void ProcessBatch(List<object> events, EventType eventType)
        {
            // Update is handled separately and never reaches this switch.
            switch (eventType)
            {
                case EventType.Add:
                    ProcessBatchAdd(events);
                    break;
                case EventType.Move:
                    ProcessBatchMove(events);
                    break;
                case EventType.Delete:
                    ProcessBatchDelete(events);
                    break;
                default:
                    break;
            }


        }


        private void ProcessBatchAdd(List<object> events)
        {
            try
            {
                DwTrace.WriteLine("ProcessBatchAdd : {0}", events.Count);
                List<KeyedObject> keyedObjects = new List<KeyedObject>();
                string typeName = string.Empty;

                // Gets called when we need to send aggregated list to extension discovery managers
                foreach (ObjectAddedEventArgs evnt in events)
                {
                    try
                    {
                        // Every event in a batch shares one type name, so the first event decides
                        // the delegate.
                        if (typeName == string.Empty)
                            typeName = evnt.TypedKey.Type.Name;

                        // A failing lookup is reported without UI and skipped, so the rest of the
                        // batch is still added. A null result is skipped too.
                        KeyedObject model = (KeyedObject)m_farmCmo.SdkObject.GetObject(evnt.Key);
                        if (model != null)
                        {
                            DwTrace.WriteLine("Batch Add: {0}", model.Key);
                            keyedObjects.Add(model);
                        }
                    }
                    catch (Exception e)
                    {
                        m_farmCmo.Extension.SDKErrorHandler.HandleSdkException(e, false);
                    }

                }

                // We don't need to check for the count here as that check is already done in the parent method. This check is mainly for safety.
                if (keyedObjects.Count > 0)
                {

                    // A new aggregator per batch. The delegate lookup cannot miss, because
                    // EventTypeSupported already checked the key.
                    AddNodeAggregator nodeAggregator = new AddNodeAggregator(m_farmCmo.Extension.DiscoveryManager);

                    // At this point we know whats the type of event that we can process. Process only if we have a delegate attached to the sdkType
                    s_sdkTypeToAddCmosMap[typeName](keyedObjects, m_farmCmo, nodeAggregator);
                    // Now lets dispatch our batch events from this discover scope

                    // If node aggregator has nodes then send our add request
                    nodeAggregator.PerformBatchAdd();
                }
            }
            catch (Exception e)
            {
                m_farmCmo.Extension.SDKErrorHandler.HandleSdkException(e, false);

            }
        }

        private void ProcessBatchUpdate(Dictionary<String, List<ObjectChangedEventArgs>> events)
        {
            try
            {
                DwTrace.WriteLine("ProcessBatchUpdate : {0}", events.Count);

                foreach (string key in events.Keys)
                {

                    // Each type name gets its own set of changed objects and its own dispatch.
                    Dictionary<ICmo, int> changedCmos = new Dictionary<ICmo, int>();

                    // Gets called when we need to send aggregated list to extension discovery managers
                    foreach (ObjectChangedEventArgs evnt in events[key])
                    {
                        ICmo cmo = m_farmCmo.DiscoveredObjectsLookup.GetCmo(evnt.TypedKey);
                        if (cmo != null)
                        {
                            // Several changes to one object become one entry with the hints OR-ed
                            // together. For example, 0x1 and 0x4 give 0x5.
                            if (!changedCmos.ContainsKey(cmo))
                                changedCmos.Add(cmo, evnt.PropertyGroupsHint);
                            else
                                changedCmos[cmo] = changedCmos[cmo] | evnt.PropertyGroupsHint;

                            DwTrace.WriteLine("Batch Update: {0}, {1}", cmo.Name, changedCmos[cmo]);
                        }

                    }

                    if (changedCmos.Count > 0)
                    {
                        ChangeNodeAggregator nodeAggregator = new ChangeNodeAggregator(m_farmCmo.Extension.DiscoveryManager);

                        // At this point we know whats the type of event that we can process. Process only if we have a delegate attached to the sdkType
                        s_sdkTypeToUpdateCmosMap[key](changedCmos, m_farmCmo, nodeAggregator);

                        // Now lets dispatch our batch events from this discover scope
                        // If node aggregator has nodes then send our change request
                        nodeAggregator.PeformBatchChange();
                    }

                }

            }
            catch (Exception e)
            {
                m_farmCmo.Extension.SDKErrorHandler.HandleSdkException(e, false);
            }
        }

        private void ProcessBatchMove(List<object> events)
        {
            try
            {
                DwTrace.WriteLine("ProcessBatchMove : {0}", events.Count);
                // Parallel lists: parentNodes[i] is the destination of nodesToMove[i].
                List<ICmo> nodesToMove = new List<ICmo>();
                List<ICmo> parentNodes = new List<ICmo>();
                string typeName = string.Empty;

                // Gets called when we need to send aggregated list to extension discovery managers
                foreach (ObjectMovedEventArgs evnt in events)
                {
                    if (typeName == string.Empty)
                        typeName = evnt.TypedKey.Type.Name;

                    ICmo nodeToMove = m_farmCmo.DiscoveredObjectsLookup.GetCmo(evnt.TypedKey);
                    ICmo parentNode = m_farmCmo.DiscoveredObjectsLookup.GetCmo(evnt.ToTypedKey);

                    // A move is kept only when both the object and its destination are in the
                    // lookup.
                    if (parentNode != null && nodeToMove != null)
                    {
                        DwTrace.WriteLine("BatchMove : Cmo {0}, Destination {1}", nodeToMove.Name, parentNode.Name);
                        nodesToMove.Add(nodeToMove);
                        parentNodes.Add(parentNode);
                    }


                }

                // If we have valid nodes
                if (nodesToMove.Count > 0)
                {
                    MoveNodeAggregator nodeAggregator = new MoveNodeAggregator(m_farmCmo.Extension.DiscoveryManager);

                    // At this point we know whats the type of event that we can process. Process only if we have a delegate attached to the sdkType
                    s_sdkTypeToMoveCmosMap[typeName](nodesToMove, parentNodes, m_farmCmo, nodeAggregator);

                    // Now lets dispatch our batch events from this discover scope
                    // If node aggregator has nodes then send our move request
                    nodeAggregator.PerformBatchMove();
                }

            }
            catch (Exception e)
            {
                m_farmCmo.Extension.SDKErrorHandler.HandleSdkException(e, false);
            }
        }



        private void ProcessBatchDelete(List<object> events)
        {
            try
            {
                DwTrace.WriteLine("ProcessBatchDelete : {0}", events.Count);
                List<ICmo> nodesToDelete = new List<ICmo>();
                string typeName = string.Empty;

                // Gets called when we need to send aggregated list to extension discovery managers
                foreach (ObjectDeletedEventArgs evnt in events)
                {
                    if (typeName == string.Empty)
                        typeName = evnt.TypedKey.Type.Name;

                    // Objects not in the lookup are already absent from the tree and are skipped.
                    ICmo model = m_farmCmo.DiscoveredObjectsLookup.GetCmo(evnt.TypedKey);
                    if (model != null)
                    {
                        DwTrace.WriteLine("Batch Delete: {0}", model.Name);
                        nodesToDelete.Add(model);
                    }
                }

                // We don't need to check for the count here as that check is already done in the parent method. This check is mainly for safety.
                if (nodesToDelete.Count > 0)
                {
                    DeleteNodeAggregator nodeAggregator = new DeleteNodeAggregator(m_farmCmo.Extension.DiscoveryManager);

                    // At this point we know whats the type of event that we can process. Process only if we have a delegate attached to the sdkType
                    s_sdkTypeToDeleteCmosMap[typeName](nodesToDelete, m_farmCmo, nodeAggregator);

                    // Now lets dispatch our batch events from this discover scope
                    // If node aggregator has nodes then send our delete request
                    nodeAggregator.PerformBatchDelete();
                }

            }
            catch (Exception e)
            {
                m_farmCmo.Extension.SDKErrorHandler.HandleSdkException(e, false);
            }


        }





        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so each type can be registered only once per
        /// kind.
        /// </summary>
        static void RegisterAddCmosDelegate(string cpsSdkType, Interfaces.AddCmos addCmosDelegate)
        {
            s_sdkTypeToAddCmosMap.Add(cpsSdkType, addCmosDelegate);
        }

        static void RegisterUpdateCmosDelegate(string cpsSdkType, Interfaces.UpdateCmos updateCmosDelegate)
        {
            s_sdkTypeToUpdateCmosMap.Add(cpsSdkType, updateCmosDelegate);
        }

        static void RegisterDeleteCmosDelegate(string cpsSdkType, Interfaces.DeleteCmos deleteCmosDelegate)
        {
            s_sdkTypeToDeleteCmosMap.Add(cpsSdkType, deleteCmosDelegate);
        }
        
        static void RegisterMoveCmosDelegate(string cpsSdkType, Interfaces.MoveCmos moveCmosDelegate)
        {
            s_sdkTypeToMoveCmosMap.Add(cpsSdkType, moveCmosDelegate);
        }

        /// <summary>
        /// This method returns true if we can handle the specified event with the appropriate sdk type
        /// </summary>
        private bool EventTypeSupported(EventType eventType, String cpsSdkKeyName)
        {
            // A null name means the event had no TypedKey.
            if (cpsSdkKeyName == null)
                return false;

            switch (eventType)
            {
                case EventType.Add:
                    return s_sdkTypeToAddCmosMap.ContainsKey(cpsSdkKeyName);
                case EventType.Delete:
                    return s_sdkTypeToDeleteCmosMap.ContainsKey(cpsSdkKeyName);
                case EventType.Move:
                    return s_sdkTypeToMoveCmosMap.ContainsKey(cpsSdkKeyName);
                case EventType.Update:
                    return s_sdkTypeToUpdateCmosMap.ContainsKey(cpsSdkKeyName);
                default:
                    return false;
            }
        }

        /// <summary>
        /// This method will do the Cast, assign type name and return the EventType based on the passed CPSSDK type
        /// </summary>
        private void GetObjectTypeNameAndEventType(object evnt, out EventType eventType, out String cpsSdkKeyName)
        {
            // Stays null when the event has no TypedKey, so EventTypeSupported rejects the event.
            cpsSdkKeyName = null;

            if (evnt is ObjectChangedEventArgs)
            {
                eventType = EventType.Update;
                ObjectChangedEventArgs eventArgs = evnt as ObjectChangedEventArgs;
                if (eventArgs.TypedKey != null)
                    cpsSdkKeyName = eventArgs.TypedKey.Type.Name;
            }
            else if (evnt is ObjectAddedEventArgs)
            {
                eventType = EventType.Add;
                ObjectAddedEventArgs eventArgs = evnt as ObjectAddedEventArgs;
                if (eventArgs.TypedKey != null)
                    cpsSdkKeyName = eventArgs.TypedKey.Type.Name;
            }
            else if (evnt is ObjectDeletedEventArgs)
            {
                eventType = EventType.Delete;
                ObjectDeletedEventArgs eventArgs = evnt as ObjectDeletedEventArgs;
                if (eventArgs.TypedKey != null)
                    cpsSdkKeyName = eventArgs.TypedKey.Type.Name;
            }
            else
            {
                // Any other object is treated as a move. This relies on AddEvent admitting only
                // the four supported types.
                eventType = EventType.Move;
                ObjectMovedEventArgs eventArgs = evnt as ObjectMovedEventArgs;
                if (eventArgs.TypedKey != null)
                    cpsSdkKeyName = eventArgs.TypedKey.Type.Name;
            }
        }

        public void Dispose()
        {
            // Only sets the flag. The timer and farm reference are released on the next tick.
            m_disposed = true;
        }
    }


    /// <summary>
    /// This node aggregator aggregates together move requests. The batch is then sent to the MoveNodes method of the discovery manager.
    /// </summary>
    internal class MoveNodeAggregator
    {
        /// <summary>
        /// Collects node/destination path pairs in call order and dispatches them in one call.
        /// </summary>
        private FeatureDiscoveryManager m_discoveryManager;
        private List<PathPair> m_nodesToMove = new List<PathPair>();


        internal MoveNodeAggregator(FeatureDiscoveryManager discoveryManager)
        {
            m_discoveryManager = discoveryManager;
        }


        /// <summary>
        /// This method batches node move requests
        /// </summary>
        internal void MoveNode(StringCollection pathOfNodeToMove, StringCollection pathOfDestination)
        {
            m_nodesToMove.Add(new PathPair(pathOfNodeToMove, pathOfDestination));
        }


        /// <summary>
        /// This method dispatches the batch move for the discovery manager to process
        /// </summary>
        internal void PerformBatchMove()
        {
            // An empty batch makes no call to the discovery manager.
            if (m_nodesToMove.Count > 0)
                m_discoveryManager.MoveNodes(m_nodesToMove.ToArray());
        }
    }
}
