/*
 * Turns raw IMA farm notifications, each named by a subsystem and event ID pair and carrying a
 * byte payload, into four SDK events: ObjectAdded, ObjectDeleted, ObjectChanged and ObjectMoved,
 * always raised with the FarmConnection as sender. GetEventTypes lists the subsystem/event pairs
 * this queue manager deals with. Each SDK event's add accessor subscribes its IMA handlers when
 * the first listener arrives, and its remove accessor unsubscribes them when the last one leaves.
 * Each IMA handler parses the payload, builds a TypedKey for the affected object (a uid, the farm
 * name or a string tag) plus an optional change hint, and hands it to a raiser. Several IMA events
 * feed more than one SDK event, so handlers filter the parsed payload and drop cases that belong
 * to a sibling handler, and one lock, m_eventLock, guards the delegate fields and every raise.
 */
using System;
using System.Collections.Generic;

using Conts = Obrotro.CpsSdk.Constants;
using Diag = Obrotro.CpsSdk.Diagnostics;
using Exc = Obrotro.CpsSdk.Exceptions;
using Ima = Obrotro.CpsSdk.Connections;

namespace Obrotro.CpsSdk.Events
{
    /// <summary>
    /// Builds on EventQueueManager, using its CreateEventType, Subscribe and Unsubscribe and its
    /// FarmConnection, and keeps one delegate per SDK event so IMA subscriptions exist only while
    /// someone listens.
    /// </summary>
    [Serializable]
    class FarmEvents : EventQueueManager
    {
        // MPS
        protected const ushort COMMON_APP_PUBLISHED = 0x1103;
        protected const ushort COMMON_APP_CHANGED = 0x1104;
        protected const ushort COMMON_APP_UNPUBLISHED = 0x1105;
        protected const ushort MF_SERVER_ADDED_OR_DELETED = 0x0097;
        protected const ushort MF_SERVER_UPDATED = 0x029D;
        protected const ushort MF_SERVER_FARM_UPDATED = 0x029E;
        protected const ushort FARM_BROWSER_UPDATED = 10;
        protected const ushort COMMON_FARM_UPDATED = 0x100D;

        //INI file events
        protected const ushort ENABLE_AIE = 79;

        // Server Settings
        protected const ushort SRV_PRINTERBW_UPDATED = 0x0303;

        protected const ushort SRV_BROWSER_UPDATED = 9;



        // Sma events
        protected const ushort SMA_Event_Notify_AlertsSnoozeDisabledStateChange = 0x000b;
        protected const ushort SMA_Event_Notify_SMALoaded = 0x0012;

        // Monitoring Profile events 
        protected const ushort SMA_PROFILE_CHANGED = 0x012E;
        protected const ushort SMA_PROFILE_FOLDER_CHANGED = 0x012D;
        protected const ushort MP_Event_ServersAssignedToProfile = 0x012F;

        // App Publishing events
        protected const ushort COMAPP_FOLDER_ADDED = 0x1000;
        protected const ushort COMAPP_FOLDER_RENAMED = 0x1001;
        protected const ushort COMAPP_FOLDER_MOVED = 0x1002;
        protected const ushort COMAPP_APP_MOVED = 0x1003;
        protected const ushort COMAPP_FOLDER_DELETED = 0x1004;


        // Server publishing events
        protected const ushort COMSRV_FOLDER_ADDED = 0x1000;
        protected const ushort COMSRV_FOLDER_RENAMED = 0x1001;
        protected const ushort COMSRV_FOLDER_MOVED = 0x100C;
        protected const ushort COMSRV_SERVER_MOVED = 0x100B;
        protected const ushort COMSRV_FOLDER_DELETED = 0x1003;
        protected const ushort COMSRV_SCHEDULED_REBOOT_UPDATED = 0x1010;
        protected const ushort COMSRV_FARM_REBOOT_SETTINGS_UPDATED = 0x1011;

        // CRMS events
        protected const ushort Crms_Master_Monitor_Changed = 0x1000;
        protected const ushort Crms_Master_SecondaryChangedNotify = 0x101B;

        // AdminTool
        protected const ushort AdminTool_AdminChanged = 0x0063;
        protected const ushort AdminTool_UpdateObjects = 81;    // EventStreamer_Events.h: EventAdminToolUpdateObjects
        protected const ushort AdminTool_UpdateObjects2 = 95;   // EventStreamer_Events.h: EventAdminToolUpdateObjects2

        /// <summary>
        /// Passes the name "FarmEvents" to the base queue manager along with the connection that
        /// owns the events; no IMA subscription is made here, only when a listener is added.
        /// </summary>
        internal FarmEvents(FarmConnection conn)
            : base(conn, "FarmEvents")
        {
        }

        // Convert a MF UID of an app to a common UID
        private Int64 ConvertMfAppUIDToCommonAppUID(Int64 suid)
        {
            // Stays 0 when the server call throws a ServerException, so callers receive 0 rather
            // than an exception in that case.
            Int64 comuid = 0;
            // The using block disposes the interface wrapper whether the lookup succeeds or
            // throws.
            using (Ima.InterfaceWrapper<ObrotroIMACOM.IIMAApplication> wrapper = FarmConnection.ImaCoreConnection.GetInterface<ObrotroIMACOM.IIMAApplication>())
            {
                try
                {
                    int[] ids;
                    // The COM call works on arrays, so the single uid is wrapped in a one-element
                    // array and the answer is read back from index 0; for example, app uid 42
                    // becomes { 42 } and comUids[0] holds its common uid.
                    UInt64[] suids = { (UInt64)suid };
                    UInt64[] comUids = wrapper.Interface.GetComUIDsByAppUIDs(suids, out ids);

                    // Checks the per-item result codes in ids against the requested uids before
                    // comUids[0] is trusted; a ServerException raised here is caught below, while
                    // any other exception type leaves the method.
                    Ima.ImaUtil.ProcessImaResults(suids, ids, true);

                    comuid = (Int64)comUids[0];
                }
                catch (Exc.ServerException e)
                {
                    Diag.Tracer.Instance.TraceErr("Unable to convert app uid");
                    Diag.Tracer.Instance.TraceErr(e.Message);
                }
            }

            return comuid;
        }

        /// <summary>
        /// Collects every subsystem/event pair that any of the four SDK events may subscribe to, as
        /// EventType records built by CreateEventType; adding a new Subscribe call normally means
        /// adding its pair here too.
        /// </summary>
        protected override ObrotroIMACOM.EventType[] GetEventTypes()
        {
            // A List is filled and then copied out with ToArray, so the order of the Add calls is
            // the order of the returned array.
            List<ObrotroIMACOM.EventType> subset = new List<ObrotroIMACOM.EventType>();

            subset.Add(CreateEventType(Conts.Subsystem.MFCOMMON, MF_SERVER_ADDED_OR_DELETED));
            subset.Add(CreateEventType(Conts.Subsystem.MFCOMMON, MF_SERVER_UPDATED));
            subset.Add(CreateEventType(Conts.Subsystem.MFCOMMON, MF_SERVER_FARM_UPDATED));
            subset.Add(CreateEventType(Conts.Subsystem.BROWSERCOMMON, FARM_BROWSER_UPDATED));
            subset.Add(CreateEventType(Conts.Subsystem.COMMONCOMMON, COMMON_FARM_UPDATED));
            subset.Add(CreateEventType(Conts.Subsystem.SRV, SRV_PRINTERBW_UPDATED));
            subset.Add(CreateEventType(Conts.Subsystem.MFINI, ENABLE_AIE));
            subset.Add(CreateEventType(Conts.Subsystem.BROWSERINI, SRV_BROWSER_UPDATED));


            subset.Add(CreateEventType(Conts.Subsystem.COMMONAPP, COMMON_APP_PUBLISHED));
            subset.Add(CreateEventType(Conts.Subsystem.COMMONAPP, COMMON_APP_CHANGED));
            subset.Add(CreateEventType(Conts.Subsystem.COMMONAPP, COMMON_APP_UNPUBLISHED));

            subset.Add(CreateEventType(Conts.Subsystem.SMACOMMON, SMA_PROFILE_CHANGED));
            subset.Add(CreateEventType(Conts.Subsystem.SMACOMMON, SMA_PROFILE_FOLDER_CHANGED));
            subset.Add(CreateEventType(Conts.Subsystem.SMACOMMON, SMA_Event_Notify_AlertsSnoozeDisabledStateChange));
            subset.Add(CreateEventType(Conts.Subsystem.SMACOMMON, MP_Event_ServersAssignedToProfile));
            subset.Add(CreateEventType(Conts.Subsystem.SMACOMMON, SMA_Event_Notify_SMALoaded));

            subset.Add(CreateEventType(Conts.Subsystem.COMAPP, COMAPP_FOLDER_ADDED));
            subset.Add(CreateEventType(Conts.Subsystem.COMAPP, COMAPP_FOLDER_RENAMED));
            subset.Add(CreateEventType(Conts.Subsystem.COMAPP, COMAPP_FOLDER_MOVED));
            subset.Add(CreateEventType(Conts.Subsystem.COMAPP, COMAPP_APP_MOVED));
            subset.Add(CreateEventType(Conts.Subsystem.COMAPP, COMAPP_FOLDER_DELETED));

            subset.Add(CreateEventType(Conts.Subsystem.COMSRV, COMSRV_FOLDER_ADDED));
            subset.Add(CreateEventType(Conts.Subsystem.COMSRV, COMSRV_FOLDER_RENAMED));
            subset.Add(CreateEventType(Conts.Subsystem.COMSRV, COMSRV_FOLDER_MOVED));
            subset.Add(CreateEventType(Conts.Subsystem.COMSRV, COMSRV_SERVER_MOVED));
            subset.Add(CreateEventType(Conts.Subsystem.COMSRV, COMSRV_FOLDER_DELETED));
            subset.Add(CreateEventType(Conts.Subsystem.COMSRV, COMSRV_SCHEDULED_REBOOT_UPDATED));
            subset.Add(CreateEventType(Conts.Subsystem.COMSRV, COMSRV_FARM_REBOOT_SETTINGS_UPDATED));

            subset.Add(CreateEventType(Conts.Subsystem.CRMSCONFIG, Crms_Master_Monitor_Changed));
            subset.Add(CreateEventType(Conts.Subsystem.CRMSCONFIG, Crms_Master_SecondaryChangedNotify));

            subset.Add(CreateEventType(Conts.Subsystem.ADMINTOOL, AdminTool_AdminChanged));
            subset.Add(CreateEventType(Conts.Subsystem.ADMINTOOL, AdminTool_UpdateObjects));
            subset.Add(CreateEventType(Conts.Subsystem.ADMINTOOL, AdminTool_UpdateObjects2));

            return subset.ToArray();
        }

        /// <summary>
        /// One multicast delegate per SDK event; null means no listeners, and in that state the
        /// matching IMA handlers are not subscribed.
        /// </summary>
        private ObjectAddedEventHandler m_objectAdded;
        private ObjectDeletedEventHandler m_objectDeleted;
        private ObjectChangedEventHandler m_objectChanged;
        private ObjectMovedEventHandler m_objectMoved;

        /// <summary>
        /// Shared by all four events, for both changing the delegates and invoking them. Monitor
        /// locks are reentrant, so a handler that already holds it can call a raiser that takes it
        /// again on the same thread.
        /// </summary>
        private object m_eventLock = new Object();

        #region ObjectAdded

        /// <summary>
        /// The IMA subscriptions are tied to the delegate going from null to non-null and back, so
        /// the base class receives each Subscribe once no matter how many listeners attach.
        /// </summary>
        internal event ObjectAddedEventHandler ObjectAdded
        {
            add
            {
                lock(m_eventLock)
                {
                    if (m_objectAdded == null)
                    {
                        // OnAdded<App> and the other generic handlers are distinct delegate
                        // instances per type argument, and Unsubscribe below passes the same
                        // method group so the pair matches.
                        Subscribe(Conts.Subsystem.COMMONAPP, COMMON_APP_PUBLISHED, OnAdded<App>);
                        Subscribe(Conts.Subsystem.MFCOMMON, MF_SERVER_ADDED_OR_DELETED, OnServerAdded);
                        // The same two SMA events are also subscribed by ObjectDeleted,
                        // ObjectChanged and ObjectMoved; OnMonitoringProfileOrFolderAdded reacts
                        // only to payloads whose change type is Added.
                        Subscribe(Conts.Subsystem.SMACOMMON, SMA_PROFILE_CHANGED, OnMonitoringProfileOrFolderAdded);
                        Subscribe(Conts.Subsystem.SMACOMMON, SMA_PROFILE_FOLDER_CHANGED, OnMonitoringProfileOrFolderAdded);
                        Subscribe(Conts.Subsystem.COMAPP, COMAPP_FOLDER_ADDED, OnAdded<AppFolder>);
                        Subscribe(Conts.Subsystem.COMSRV, COMSRV_FOLDER_ADDED, OnAdded<ServerFolder>);
                    }
                    // The listener is added while the lock is still held; the raisers take the
                    // same lock, so a raise on another thread waits until this assignment is done.
                    m_objectAdded += value;
                }
            }
            remove
            {
                lock(m_eventLock)
                {
                    // Removing first and then testing for null means the unsubscribe happens
                    // exactly when the last listener has gone.
                    m_objectAdded -= value;
                    if (m_objectAdded == null)
                    {
                        Unsubscribe(Conts.Subsystem.COMMONAPP, COMMON_APP_PUBLISHED, OnAdded<App>);
                        Unsubscribe(Conts.Subsystem.MFCOMMON, MF_SERVER_ADDED_OR_DELETED, OnServerAdded);
                        Unsubscribe(Conts.Subsystem.SMACOMMON, SMA_PROFILE_CHANGED, OnMonitoringProfileOrFolderAdded);
                        Unsubscribe(Conts.Subsystem.SMACOMMON, SMA_PROFILE_FOLDER_CHANGED, OnMonitoringProfileOrFolderAdded);
                        Unsubscribe(Conts.Subsystem.COMAPP, COMAPP_FOLDER_ADDED, OnAdded<AppFolder>);
                        Unsubscribe(Conts.Subsystem.COMSRV, COMSRV_FOLDER_ADDED, OnAdded<ServerFolder>);
                    }
                }
            }
        }

        /// <summary>
        /// MF_SERVER_ADDED_OR_DELETED carries both cases, and OnServerDeleted receives the same
        /// payload when ObjectDeleted has listeners; this handler raises only when the parsed event
        /// says Added.
        /// </summary>
        private void OnServerAdded(ushort subsysID, ushort eventID, byte[] data)
        {
            ServerAddedOrDeletedImaEvent ce = new ServerAddedOrDeletedImaEvent(data);

            if (ce.Added)
            {
                // Servers are keyed directly by the uid from the payload, with no conversion.
                OnObjectAdded(new ObjectAddedEventArgs( new TypedKey<Server>(ce.Uid) ));
            }
        }

        /// <summary>
        /// Shared by apps, app folders and server folders: the payload is read as a single uid and
        /// T picks the key type, so the same bytes give a TypedKey&lt;App&gt; or
        /// TypedKey&lt;AppFolder&gt; depending on the subscription.
        /// </summary>
        private void OnAdded<T>(ushort subsysID, ushort eventID, byte[] data) where T : CpsSdk.Base.KeyedObject
        {
            UidImaEvent ce = new UidImaEvent(data);
            OnObjectAdded(new ObjectAddedEventArgs( new TypedKey<T>(ce.Uid) ));
        }

        /// <summary>
        /// Raises ObjectAdded under m_eventLock with FarmConnection as sender.
        /// </summary>
        protected void OnObjectAdded(ObjectAddedEventArgs args)
        {
            lock (m_eventLock)
            {
                try
                {
                    // A multicast delegate stops at the first listener that throws, so later
                    // listeners miss that event; the exception is traced and not passed back into
                    // the IMA dispatch path.
                    m_objectAdded(FarmConnection, args);
                }
                catch (Exception e)
                {
                    Diag.Tracer.Instance.TraceMsg5("Caught exception from eventhandler: " + e);
                }
            }
        }

        #endregion

        #region ObjectDeleted

        internal event ObjectDeletedEventHandler ObjectDeleted
        {
            add
            {
                lock(m_eventLock)
                {
                    if (m_objectDeleted == null)
                    {
                        // Apps are reported deleted on the unpublish event, not on a separate
                        // delete event.
                        Subscribe(Conts.Subsystem.COMMONAPP, COMMON_APP_UNPUBLISHED, OnDeleted<App>);
                        Subscribe(Conts.Subsystem.MFCOMMON, MF_SERVER_ADDED_OR_DELETED, OnServerDeleted);
                        Subscribe(Conts.Subsystem.SMACOMMON, SMA_PROFILE_CHANGED, OnMonitoringProfileOrFolderDeleted);
                        Subscribe(Conts.Subsystem.SMACOMMON, SMA_PROFILE_FOLDER_CHANGED, OnMonitoringProfileOrFolderDeleted);
                        Subscribe(Conts.Subsystem.COMAPP, COMAPP_FOLDER_DELETED, OnDeleted<AppFolder>);
                        Subscribe(Conts.Subsystem.COMSRV, COMSRV_FOLDER_DELETED, OnDeleted<ServerFolder>);
                    }
                    // Same ordering as in ObjectAdded: subscribe on the first listener, then add
                    // it while still holding the lock.
                    m_objectDeleted += value;
                }
            }
            remove
            {
                lock(m_eventLock)
                {
                    // When this leaves the delegate null, every IMA handler for ObjectDeleted is
                    // released below.
                    m_objectDeleted -= value;
                    if (m_objectDeleted == null)
                    {
                        Unsubscribe(Conts.Subsystem.COMMONAPP, COMMON_APP_UNPUBLISHED, OnDeleted<App>);
                        Unsubscribe(Conts.Subsystem.MFCOMMON, MF_SERVER_ADDED_OR_DELETED, OnServerDeleted);
                        Unsubscribe(Conts.Subsystem.SMACOMMON, SMA_PROFILE_CHANGED, OnMonitoringProfileOrFolderDeleted);
                        Unsubscribe(Conts.Subsystem.SMACOMMON, SMA_PROFILE_FOLDER_CHANGED, OnMonitoringProfileOrFolderDeleted);
                        Unsubscribe(Conts.Subsystem.COMAPP, COMAPP_FOLDER_DELETED, OnDeleted<AppFolder>);
                        Unsubscribe(Conts.Subsystem.COMSRV, COMSRV_FOLDER_DELETED, OnDeleted<ServerFolder>);
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart of OnServerAdded on the same IMA event, raising only when the parsed payload
        /// says the server was not added.
        /// </summary>
        private void OnServerDeleted(ushort subsysID, ushort eventID, byte[] data)
        {
            ServerAddedOrDeletedImaEvent ce = new ServerAddedOrDeletedImaEvent(data);

            if (!ce.Added)
            {
                OnObjectDeleted(new ObjectDeletedEventArgs( new TypedKey<Server>(ce.Uid) ));
            }
        }

        /// <summary>
        /// Like OnAdded&lt;T&gt;, reads one uid and types the key by T, here for unpublished apps
        /// and deleted app and server folders.
        /// </summary>
        private void OnDeleted<T>(ushort subsysID, ushort eventID, byte[] data) where T : CpsSdk.Base.KeyedObject
        {
            UidImaEvent ce = new UidImaEvent(data);
            OnObjectDeleted(new ObjectDeletedEventArgs( new TypedKey<T>(ce.Uid) ));
        }

        /// <summary>
        /// Raises ObjectDeleted under m_eventLock with FarmConnection as sender.
        /// </summary>
        protected void OnObjectDeleted(ObjectDeletedEventArgs args)
        {
            lock (m_eventLock)
            {
                try
                {
                    // As in OnObjectAdded, a throwing listener ends the chain for this event and
                    // the error is only traced.
                    m_objectDeleted(FarmConnection, args);
                }
                catch (Exception e)
                {
                    Diag.Tracer.Instance.TraceMsg5("Caught exception from eventhandler: " + e);
                }
            }
        }

        #endregion

        #region ObjectChanged

        /// <summary>
        /// The largest set of IMA events; several handlers, OnServerDataModified and
        /// OnFarmDataModified in particular, are subscribed for more than one pair and tell the
        /// pairs apart by subsysID and eventID.
        /// </summary>
        internal event ObjectChangedEventHandler ObjectChanged
        {
            add
            {
                lock(m_eventLock)
                {
                    if (m_objectChanged == null)
                    {
                        // Both CRMS events go to OnFmsChanged, which reports a change on the farm
                        // rather than on a single object.
                        Subscribe(Conts.Subsystem.CRMSCONFIG, Crms_Master_Monitor_Changed, OnFmsChanged);
                        Subscribe(Conts.Subsystem.CRMSCONFIG, Crms_Master_SecondaryChangedNotify, OnFmsChanged);
                        Subscribe(Conts.Subsystem.COMMONAPP, COMMON_APP_CHANGED, OnChanged<App>);
                        Subscribe(Conts.Subsystem.MFCOMMON, MF_SERVER_UPDATED, OnServerDataModified);
                        Subscribe(Conts.Subsystem.MFCOMMON, MF_SERVER_FARM_UPDATED, OnFarmDataModified);
                        Subscribe(Conts.Subsystem.SMACOMMON, SMA_PROFILE_CHANGED, OnMonitoringProfileOrFolderModified);
                        Subscribe(Conts.Subsystem.SMACOMMON, SMA_PROFILE_FOLDER_CHANGED, OnMonitoringProfileOrFolderModified);
                        Subscribe(Conts.Subsystem.SMACOMMON, SMA_Event_Notify_AlertsSnoozeDisabledStateChange, OnAlertsSnoozeDisableUpdate);
                        Subscribe(Conts.Subsystem.SMACOMMON, MP_Event_ServersAssignedToProfile, OnServersAssignedToProfile);
                        Subscribe(Conts.Subsystem.SMACOMMON, SMA_Event_Notify_SMALoaded, OnSmaLoaded);
                        Subscribe(Conts.Subsystem.COMAPP, COMAPP_FOLDER_RENAMED, OnChanged<AppFolder>);
                        Subscribe(Conts.Subsystem.COMSRV, COMSRV_FOLDER_RENAMED, OnChanged<ServerFolder>);
                        Subscribe(Conts.Subsystem.SRV, SRV_PRINTERBW_UPDATED, OnServerDataModified);
                        Subscribe(Conts.Subsystem.MFINI, ENABLE_AIE, OnServerDataModified);
                        Subscribe(Conts.Subsystem.FARMBROWSER, FARM_BROWSER_UPDATED, OnFarmDataModified);
                        Subscribe(Conts.Subsystem.BROWSERINI, SRV_BROWSER_UPDATED, OnServerDataModified);
                        Subscribe(Conts.Subsystem.ADMINTOOL, AdminTool_AdminChanged, OnAdminChanged);
                        // Subscribed here under COMSRV, while GetEventTypes lists
                        // COMMON_FARM_UPDATED under COMMONCOMMON.
                        Subscribe(Conts.Subsystem.COMSRV, COMMON_FARM_UPDATED, OnFarmDataModified);
                        Subscribe(Conts.Subsystem.COMSRV, COMSRV_SCHEDULED_REBOOT_UPDATED, OnRebootScheduleModified);
                        Subscribe(Conts.Subsystem.COMSRV, COMSRV_FARM_REBOOT_SETTINGS_UPDATED, OnFarmRebootSettingsModified);
                    }
                    // The listener is added after all the subscriptions above, still inside the
                    // lock.
                    m_objectChanged += value;
                }
            }
            remove
            {
                lock(m_eventLock)
                {
                    // The Unsubscribe list below mirrors the Subscribe list in the add accessor
                    // pair for pair; a pair added to one list needs adding to the other.
                    m_objectChanged -= value;
                    if (m_objectChanged == null)
                    {
                        Unsubscribe(Conts.Subsystem.CRMSCONFIG, Crms_Master_Monitor_Changed, OnFmsChanged);
                        Unsubscribe(Conts.Subsystem.CRMSCONFIG, Crms_Master_SecondaryChangedNotify, OnFmsChanged);
                        Unsubscribe(Conts.Subsystem.COMMONAPP, COMMON_APP_CHANGED, OnChanged<App>);
                        Unsubscribe(Conts.Subsystem.MFCOMMON, MF_SERVER_UPDATED, OnServerDataModified);
                        Unsubscribe(Conts.Subsystem.MFCOMMON, MF_SERVER_FARM_UPDATED, OnFarmDataModified);
                        Unsubscribe(Conts.Subsystem.SMACOMMON, SMA_PROFILE_CHANGED, OnMonitoringProfileOrFolderModified);
                        Unsubscribe(Conts.Subsystem.SMACOMMON, SMA_PROFILE_FOLDER_CHANGED, OnMonitoringProfileOrFolderModified);
                        Unsubscribe(Conts.Subsystem.SMACOMMON, SMA_Event_Notify_AlertsSnoozeDisabledStateChange, OnAlertsSnoozeDisableUpdate);
                        Unsubscribe(Conts.Subsystem.SMACOMMON, MP_Event_ServersAssignedToProfile, OnServersAssignedToProfile);
                        Unsubscribe(Conts.Subsystem.SMACOMMON, SMA_Event_Notify_SMALoaded, OnSmaLoaded);
                        Unsubscribe(Conts.Subsystem.COMAPP, COMAPP_FOLDER_RENAMED, OnChanged<AppFolder>);
                        Unsubscribe(Conts.Subsystem.COMSRV, COMSRV_FOLDER_RENAMED, OnChanged<ServerFolder>);
                        Unsubscribe(Conts.Subsystem.SRV, SRV_PRINTERBW_UPDATED, OnServerDataModified);
                        Unsubscribe(Conts.Subsystem.MFINI, ENABLE_AIE, OnServerDataModified);
                        Unsubscribe(Conts.Subsystem.FARMBROWSER, FARM_BROWSER_UPDATED, OnFarmDataModified);
                        Unsubscribe(Conts.Subsystem.BROWSERINI, SRV_BROWSER_UPDATED, OnServerDataModified);
                        Unsubscribe(Conts.Subsystem.ADMINTOOL, AdminTool_AdminChanged, OnAdminChanged);
                        Unsubscribe(Conts.Subsystem.COMSRV, COMMON_FARM_UPDATED, OnFarmDataModified);
                        Unsubscribe(Conts.Subsystem.COMSRV, COMSRV_SCHEDULED_REBOOT_UPDATED, OnRebootScheduleModified);
                        Unsubscribe(Conts.Subsystem.COMSRV, COMSRV_FARM_REBOOT_SETTINGS_UPDATED, OnFarmRebootSettingsModified);
                    }
                }
            }
        }

        /// <summary>
        /// Reads one uid and raises a change for a key of type T, using the ObjectChangedEventArgs
        /// constructor that takes no change hint.
        /// </summary>
        private void OnChanged<T>(ushort subsysID, ushort eventID, byte[] data) where T : CpsSdk.Base.KeyedObject
        {
            UidImaEvent ce = new UidImaEvent(data);
            OnObjectChanged(new ObjectChangedEventArgs( new TypedKey<T>(ce.Uid) ));
        }

        /// <summary>
        /// Raises ObjectChanged under m_eventLock with FarmConnection as sender; several handlers
        /// call this while already holding the lock, which works because the lock is reentrant.
        /// </summary>
        protected void OnObjectChanged(ObjectChangedEventArgs args)
        {
            lock (m_eventLock)
            {
                try
                {
                    // A listener that throws is traced, and the listeners after it in the chain do
                    // not see this change.
                    m_objectChanged(FarmConnection, args);
                }
                catch (Exception e)
                {
                    Diag.Tracer.Instance.TraceMsg5("Caught exception from eventhandler: " + e);
                }
            }
        }

        private void OnServerDataModified(ushort subsysID, ushort eventID, byte[] data)
        {
            // Every event routed here starts its payload with a uid.
            UidImaEvent ce = new UidImaEvent(data);

            // If this is the farm-default, process as a farm event
            if (ce.Uid == 0)
            {
                // The same subsysID, eventID and data are forwarded, and OnFarmDataModified
                // ignores them and raises a farm change with every hint bit set.
                OnFarmDataModified(subsysID, eventID, data);
                return;
            }

            // Starts with every flag set, so any subsystem/event pair not matched below reports a
            // full change of the server.
            int changeHint = (int)CpsSdk.Framework.Flags.AllSet;
            // Only the exact pairs tested here narrow the hint; for example, MFCOMMON with
            // MF_SERVER_UPDATED gives Settings | Version, and a server uid of 5 then yields a
            // change for TypedKey<Server>(5) with those two bits.
            if (subsysID == Conts.Subsystem.MFCOMMON && eventID == MF_SERVER_UPDATED)
            {
                changeHint = (int)ServerChangeHint.MCHint_Settings | (int)ServerChangeHint.MCHint_Version;
            }
            else if (subsysID == Conts.Subsystem.FARMBROWSER && eventID == SRV_BROWSER_UPDATED)
            {
                changeHint = (int)ServerChangeHint.MCHint_BrowserElection;
            }
            else if (subsysID == Conts.Subsystem.MFINI && eventID == ENABLE_AIE)
            {
                changeHint = (int)ServerChangeHint.MCHint_IsAIE;
            }
            else if (subsysID == Conts.Subsystem.SRV && eventID == SRV_PRINTERBW_UPDATED)
            {
                changeHint = (int)ServerChangeHint.MCHint_PrinterBW;
            }

            // The hint is passed as an int so listeners can test ServerChangeHint bits.
            OnObjectChanged(new ObjectChangedEventArgs( new TypedKey<Server>(ce.Uid) , changeHint));
        }
        
        
        /// <summary>
        /// The payload is a count followed by that many uids, and each uid gets its own
        /// ObjectChanged for that server with hint 2048.
        /// </summary>
        private void OnRebootScheduleModified(ushort subsysID, ushort eventID, byte[] data)
        {
            try
            {
                ImaEvent ce = new ImaEvent(data);
                // With a count of 0 or less the loop does not run and nothing is raised.
                int count = ce.ReadInt();
                for (int i = 0; i < count; i++)
                {
                    // Use the helper function to get the next worker result
                    Int64 uid = ce.ReadUid();
                    // The key is built from the uid just read, so the uids are consumed in payload
                    // order.
                    ObjectChangedEventArgs e = new ObjectChangedEventArgs( new TypedKey<Server>(uid) , 2048);

                    // This lock is taken again inside OnObjectChanged; being reentrant, that does
                    // not block.
                    lock (m_eventLock)
                    {
                        OnObjectChanged(e);
                    }
                }
            }
            catch (Exception e)
            {
                Diag.Tracer.Instance.TraceMsg5("Caught exception processing OnRebootScheduleModified event: " + e);
            }
        }

        /// <summary>
        /// The farm key is built from the connection's FarmName rather than from the payload, and
        /// the change carries hint 512.
        /// </summary>
        private void OnFarmRebootSettingsModified(ushort subsysID, ushort eventID, byte[] data)
        {
            // uid for the farm object is 0 and we know farm name
            ObjectChangedEventArgs changeEventArgs = 
                new ObjectChangedEventArgs(new TypedKey<Farm>("Name", FarmConnection.FarmName), 512);
            lock (m_eventLock)
            {
                // Calls the delegate directly under the lock, without going through
                // OnObjectChanged.
                m_objectChanged(FarmConnection, changeEventArgs);
            }

        }
        
        
        /// <summary>
        /// Ignores subsysID, eventID and data: every route here reports the whole farm as changed,
        /// keyed by name with all hint flags set.
        /// </summary>
        private void OnFarmDataModified(ushort subsysID, ushort eventID, byte[] data)
        {
            int changeHint = (int)CpsSdk.Framework.Flags.AllSet;

            OnObjectChanged(new ObjectChangedEventArgs(new TypedKey<Farm>("Name", FarmConnection.FarmName), changeHint));
        }

        #endregion

        #region ObjectMoved

        /// <summary>
        /// Server and server-folder moves share one generic handler that reads a list of nodes; app
        /// moves need their uid converted first; app-folder moves use the plain generic handler.
        /// </summary>
        internal event ObjectMovedEventHandler ObjectMoved
        {
            add
            {
                lock(m_eventLock)
                {
                    if (m_objectMoved == null)
                    {
                        Subscribe(Conts.Subsystem.COMAPP, COMAPP_APP_MOVED, OnAppMoved);
                        Subscribe(Conts.Subsystem.COMSRV, COMSRV_SERVER_MOVED, OnServerFolderElementsMoved<Server>);
                        Subscribe(Conts.Subsystem.SMACOMMON, SMA_PROFILE_CHANGED, OnMonitoringProfileOrFolderMoved);
                        Subscribe(Conts.Subsystem.SMACOMMON, SMA_PROFILE_FOLDER_CHANGED, OnMonitoringProfileOrFolderMoved);
                        Subscribe(Conts.Subsystem.COMAPP, COMAPP_FOLDER_MOVED, OnMoved<AppFolder>);
                        Subscribe(Conts.Subsystem.COMSRV, COMSRV_FOLDER_MOVED, OnServerFolderElementsMoved<ServerFolder>);

                    }
                    // As with the other events, the first listener has already caused the
                    // subscriptions above before it is added here.
                    m_objectMoved += value;
                }
            }
            remove
            {
                lock(m_eventLock)
                {
                    // Reaching null here releases the six IMA subscriptions below.
                    m_objectMoved -= value;
                    if (m_objectMoved == null)
                    {
                        Unsubscribe(Conts.Subsystem.COMAPP, COMAPP_APP_MOVED, OnAppMoved);
                        Unsubscribe(Conts.Subsystem.COMSRV, COMSRV_SERVER_MOVED, OnServerFolderElementsMoved<Server>);
                        Unsubscribe(Conts.Subsystem.SMACOMMON, SMA_PROFILE_CHANGED, OnMonitoringProfileOrFolderMoved);
                        Unsubscribe(Conts.Subsystem.SMACOMMON, SMA_PROFILE_FOLDER_CHANGED, OnMonitoringProfileOrFolderMoved);
                        Unsubscribe(Conts.Subsystem.COMAPP, COMAPP_FOLDER_MOVED, OnMoved<AppFolder>);
                        Unsubscribe(Conts.Subsystem.COMSRV, COMSRV_FOLDER_MOVED, OnServerFolderElementsMoved<ServerFolder>);
                    }
                }
            }
        }

        /// <summary>
        /// One IMA event can move several nodes at once. Each of the NodesCount uids gets its own
        /// ObjectMoved, all with the same from and to server folders; for example, 3 servers moved
        /// from folder 10 to folder 20 give three events, each keyed 10 to 20.
        /// </summary>
        private void OnServerFolderElementsMoved<T>(ushort subsysID, ushort eventID, byte[] data) where T : CpsSdk.Base.KeyedObject
        {
            ServerFolderElementsMoved ce = new ServerFolderElementsMoved(data);

            // Only the next statement is the loop body; a payload with NodesCount of 0 raises
            // nothing.
            for (UInt32 loop = 0; (loop < ce.NodesCount); loop++)
            OnObjectMoved(new ObjectMovedEventArgs( new TypedKey<T>(ce.NodeUIDs[loop])
                                                    , new TypedKey<ServerFolder>(ce.FromFolderUID)
                                                    , new TypedKey<ServerFolder>(ce.ToFolderUID)));
        }

        private void OnAppMoved(ushort subsysID, ushort eventID, byte[] data)
        {
            ObjectMovedImaEvent ce = new ObjectMovedImaEvent(data);
            // Convert the MPS UID to a common UID before continuing, since nothing
            // else understands app UIDs

            Int64 commonUid = ConvertMfAppUIDToCommonAppUID(ce.Uid);

            // Only the moved object's uid is converted; the from and to uids are used directly as
            // AppFolder keys.
            OnObjectMoved(new ObjectMovedEventArgs( new TypedKey<App>(commonUid)
                                                    , new TypedKey<AppFolder>(ce.FromUid)
                                                    , new TypedKey<AppFolder>(ce.ToUid)));
        }


        /// <summary>
        /// Used only for app folders here: T types the moved object and both folders alike, so all
        /// three keys are AppFolder keys.
        /// </summary>
        private void OnMoved<T>(ushort subsysID, ushort eventID, byte[] data) where T : CpsSdk.Base.KeyedObject
        {
            ObjectMovedImaEvent ce = new ObjectMovedImaEvent(data);

            OnObjectMoved(new ObjectMovedEventArgs( new TypedKey<T>(ce.Uid)
                                                    , new TypedKey<T>(ce.FromUid)
                                                    , new TypedKey<T>(ce.ToUid)));
        }

        /// <summary>
        /// Raises ObjectMoved under m_eventLock with FarmConnection as sender, tracing any listener
        /// exception.
        /// </summary>
        protected void OnObjectMoved(ObjectMovedEventArgs args)
        {
            lock (m_eventLock)
            {
                try
                {
                    m_objectMoved(FarmConnection, args);
                }
                catch (Exception e)
                {
                    Diag.Tracer.Instance.TraceMsg5("Caught exception from eventhandler: " + e);
                }
            }
        }
        #endregion

        #region Change handlers for specific subsystems

        /// <summary>
        /// Both CRMS events arrive here, and the payload is not read; each one is reported as a
        /// change to the farm, keyed by FarmName, with hint 1.
        /// </summary>
        private void OnFmsChanged(ushort subsysID, ushort eventID, byte[] data)
        {
            ObjectChangedEventArgs args = new ObjectChangedEventArgs(new TypedKey<Farm>("Name", FarmConnection.FarmName), 1);

            lock (m_eventLock)
            {
                try
                {
                    // Calls the delegate directly under the lock instead of through
                    // OnObjectChanged, with its own trace message on failure.
                    m_objectChanged(FarmConnection, args);
                }
                catch (Exception e)
                {
                    Diag.Tracer.Instance.TraceMsg5("OnFmsChanged: Caught exception from ObjectChanged eventhandler: " + e);
                }
            }
        }


        private void OnMonitoringProfileOrFolderAdded(ushort subsysID, ushort eventID, byte[] data)
        {
            // The flag tells the parser whether the payload describes a profile or a profile
            // folder, decided by which SMA event delivered it.
            MonProfileAndFolderChanged ce = new MonProfileAndFolderChanged(eventID == SMA_PROFILE_CHANGED, data);
            // The same payload also reaches the deleted, modified and moved handlers when those
            // events have listeners; each handler acts only on its own change type, so one SMA
            // event yields at most one SDK event.
            if (ce.Type == MonProfileAndFolderChanged.ChangeType.Added)
            {
                // The event ID, not the payload, decides between a MonitoringProfile key and a
                // MonitoringProfileFolder key.
                if (eventID == SMA_PROFILE_CHANGED)
                {
                    OnObjectAdded(new ObjectAddedEventArgs(new TypedKey<MonitoringProfile>(ce.ObjectUid)));
                }
                else
                {
                    OnObjectAdded(new ObjectAddedEventArgs(new TypedKey<MonitoringProfileFolder>(ce.ObjectUid)));
                }
            }
        }

        private void OnMonitoringProfileOrFolderDeleted(ushort subsysID, ushort eventID, byte[] data)
        {
            // Parsed the same way as in the Added handler, but only Deleted change types go on.
            MonProfileAndFolderChanged ce = new MonProfileAndFolderChanged(eventID == SMA_PROFILE_CHANGED, data);
            if (ce.Type == MonProfileAndFolderChanged.ChangeType.Deleted)
            {
                if (eventID == SMA_PROFILE_CHANGED)
                {
                    OnObjectDeleted(new ObjectDeletedEventArgs(new TypedKey<MonitoringProfile>(ce.ObjectUid)));
                }
                else
                {
                    OnObjectDeleted(new ObjectDeletedEventArgs(new TypedKey<MonitoringProfileFolder>(ce.ObjectUid)));
                }
            }
        }

        private void OnMonitoringProfileOrFolderModified(ushort subsysID, ushort eventID, byte[] data)
        {
            // Only Modified change types go on; the parser's GroupHints becomes the change hint,
            // so listeners learn which groups of settings changed.
            MonProfileAndFolderChanged ce = new MonProfileAndFolderChanged(eventID == SMA_PROFILE_CHANGED, data);
            if (ce.Type == MonProfileAndFolderChanged.ChangeType.Modified)
            {
                if (eventID == SMA_PROFILE_CHANGED)
                {
                    OnObjectChanged(new ObjectChangedEventArgs(new TypedKey<MonitoringProfile>(ce.ObjectUid), ce.GroupHints));
                }
                else
                {
                    OnObjectChanged(new ObjectChangedEventArgs(new TypedKey<MonitoringProfileFolder>(ce.ObjectUid), ce.GroupHints));
                }
            }
        }

        private void OnMonitoringProfileOrFolderMoved(ushort subsysID, ushort eventID, byte[] data)
        {
            // Only Moved change types go on. Source and destination are always typed as
            // MonitoringProfileFolder, since both profiles and folders move between folders.
            MonProfileAndFolderChanged ce = new MonProfileAndFolderChanged(eventID == SMA_PROFILE_CHANGED, data);
            if (ce.Type == MonProfileAndFolderChanged.ChangeType.Moved)
            {
                if (eventID == SMA_PROFILE_CHANGED)
                {
                    OnObjectMoved(new ObjectMovedEventArgs(new TypedKey<MonitoringProfile>(ce.ObjectUid)
                                                                   , new TypedKey<MonitoringProfileFolder>(ce.SourceUid)
                                                                   , new TypedKey<MonitoringProfileFolder>(ce.DestinationUid)));
                }
                else
                {
                    OnObjectMoved(new ObjectMovedEventArgs(new TypedKey<MonitoringProfileFolder>(ce.ObjectUid)
                                                                   , new TypedKey<MonitoringProfileFolder>(ce.SourceUid)
                                                                   , new TypedKey<MonitoringProfileFolder>(ce.DestinationUid)));
                }
            }
        }

        // Handles the AlertsSnoozeOrDisabeStatusChange event. Only update is required. 
        private void OnAlertsSnoozeDisableUpdate(ushort subsysID, ushort eventID, byte[] data)
        {
        	// The payload names the server whose alert snooze or disable state changed.
        	AlertsSnoozeDisableEvent ce = new AlertsSnoozeDisableEvent(data);
            TypedKey<Server> key = new TypedKey<Server>(ce.ServerUid);
            // Servers get the Server.Change.UpdateAlerts value as their hint, so listeners can
            // refresh only the alert state.
            int prop = (int)Server.Change.UpdateAlerts;
            ObjectChangedEventArgs args = new ObjectChangedEventArgs(key, prop);
            // The outer lock and try sit around OnObjectChanged, which takes the lock again and
            // catches listener exceptions itself.
            lock (m_eventLock)
            {
                try
                {
                    OnObjectChanged(args);
                }
                catch (Exception e)
                {
                    Diag.Tracer.Instance.TraceMsg5("Caught exception from eventhandler: " + e);
                }
            }
        }

        // Handles SMA_Event_ServersAssignedToProfile event.
        private void OnServersAssignedToProfile(ushort subsysID, ushort eventID, byte[] data)
        {
        	// The payload holds a list of server uids, each assigned to a monitoring profile.
        	ServersAssignedToProfileEvent ce = new ServersAssignedToProfileEvent(data);
            // This notification is sent once per server, not once for the entire set.
            lock (m_eventLock)
            {
                // The lock is held across the whole loop, so all of this batch's changes are
                // raised before another raiser can run on a different thread.
                foreach (long uid in ce.ServerUids)
                {
                    // The try sits inside the loop, so a failure for one uid is traced and the
                    // remaining servers are still processed.
                    try
                    {
                        ObjectChangedEventArgs args = new ObjectChangedEventArgs(new TypedKey<Server>(uid), (int)Server.Change.MonitoringProfile);
                        OnObjectChanged(args);
                    }
                    catch (Exception e)
                    {
                        Diag.Tracer.Instance.TraceMsg("OnServersAssignedToProfile: Caught exception from eventhandler: " + e);
                    }
                }
            }
        }

        // Handles the SmaLoaded Notification.
        private void OnSmaLoaded(ushort subsysID, ushort eventID, byte[] data)
        {
        	// The payload is read as a single server uid.
        	UidImaEvent ce = new UidImaEvent(data);
            lock (m_eventLock)
            {
                try
                {
                    // Reported as a change to that server with hint 576.
                    ObjectChangedEventArgs args = new ObjectChangedEventArgs(new TypedKey<Server>(ce.Uid), 576);
                    OnObjectChanged(args);
                }
                catch (Exception e)
                {
                    Diag.Tracer.Instance.TraceMsg("OnSMALoaded: Caught exception from eventhandler: " + e);
                }
            }
        }
        #endregion

        #region Changes indirectly affecting objects

        private void OnAdminChanged(ushort subsysID, ushort eventID, byte[] data)
        {
        	// The admin uid is read from the payload and no object key is built.
        	UidImaEvent ce = new UidImaEvent(data);
        
            // The following format is 'magic'. It is also used in AdminCollection.PopulateCollections
            string tag = String.Format("Admin:Uid={0}", ce.Uid);
            
            // Uses the string-tag constructor, so this change carries a tag and no TypedKey or
            // change hint.
            OnObjectChanged(new ObjectChangedEventArgs(tag));
        }
        #endregion
    }
}
