/*
 * Declares farm change notifications as typed events: apps, app folders, servers and server
 * folders each have added, deleted, moved and changed events, farms and admins have changed
 * events, and alerts have their own event. Every object event carries a CpsEventArgs that pairs
 * the SDK object type with the kind of change. The event groups line up with the members of
 * CpsObjectType, and the change kinds line up with those of CpsEventType. Farms join and leave
 * through RegisterFarm and UnregisterFarm, and the dispatcher is IDisposable.
 */
using System;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Utils.Dispatcher;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Events;

namespace Obrotro.CMI.PSE.Interfaces
{
    /// <summary>
    /// Provides a dispatch interface for updates related to objects in farms.
    /// </summary>
    public interface IEventDispatcher : IDisposable
    {
        // Dispatchers ----------------------------
        bool DispatcherSuspended { get; set; }

        // Application dispatchers ----------------
        event System.EventHandler<CpsEventArgs<App, ObjectAddedEventArgs>> AppCreated;
        event System.EventHandler<CpsEventArgs<App, ObjectDeletedEventArgs>> AppDeleted;
        event System.EventHandler<CpsEventArgs<App, ObjectMovedEventArgs>> AppMoved;
        event System.EventHandler<CpsEventArgs<App, ObjectChangedEventArgs>> AppUpdated;

        // Application folder dispatchers ---------
        event System.EventHandler<CpsEventArgs<AppFolder, ObjectAddedEventArgs>> AppFolderCreated;
        event System.EventHandler<CpsEventArgs<AppFolder, ObjectDeletedEventArgs>> AppFolderDeleted;
        event System.EventHandler<CpsEventArgs<AppFolder, ObjectMovedEventArgs>> AppFolderMoved;
        event System.EventHandler<CpsEventArgs<AppFolder, ObjectChangedEventArgs>> AppFolderUpdated;
        
        // Server dispatchers ---------------------
        event System.EventHandler<CpsEventArgs<Server, ObjectAddedEventArgs>> ServerCreated;
        event System.EventHandler<CpsEventArgs<Server, ObjectDeletedEventArgs>> ServerDeleted;
        event System.EventHandler<CpsEventArgs<Server, ObjectMovedEventArgs>> ServerMoved;
        event System.EventHandler<CpsEventArgs<Server, ObjectChangedEventArgs>> ServerUpdated;

        // Server folder dispatchers --------------
        event System.EventHandler<CpsEventArgs<ServerFolder, ObjectAddedEventArgs>> ServerFolderCreated;
        event System.EventHandler<CpsEventArgs<ServerFolder, ObjectDeletedEventArgs>> ServerFolderDeleted;
        event System.EventHandler<CpsEventArgs<ServerFolder, ObjectMovedEventArgs>> ServerFolderMoved;
        event System.EventHandler<CpsEventArgs<ServerFolder, ObjectChangedEventArgs>> ServerFolderUpdated;

        // Farm dispatchers -----------------------
        event System.EventHandler<CpsEventArgs<Farm, ObjectChangedEventArgs>> FarmUpdated;        
        /// <summary>
        /// AdminUpdated has the same argument type as FarmUpdated, so a handler can tell which of
        /// the two fired only from the event it subscribed to.
        /// </summary>
        event System.EventHandler<CpsEventArgs<Farm, ObjectChangedEventArgs>> AdminUpdated;        

        // Alert dispatchers ----------------------
        event System.EventHandler<CpsAlertEventArgs> Alerted;

        // Typically called by a farm object to register itself with the dispatcher.
        void RegisterFarm(FarmCmo farmCmo);
        /// <summary>
        /// Pairs with RegisterFarm; both methods take the FarmCmo object itself rather than an
        /// identifier.
        /// </summary>
        void UnregisterFarm(FarmCmo farmCmo);
    }
}
