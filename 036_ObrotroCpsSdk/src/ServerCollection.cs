using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CpsSdk.Monitoring;
using Obrotro.CpsSdk.Sessions;
using Obrotro.CpsSdk.ComInterop;

namespace Obrotro.CpsSdk
{
    /// <summary>
    /// Hidden from COM. COM clients reach this collection through ServerCollectionWrapper, which
    /// GetComWrapper returns.
    /// </summary>
    [ComVisible(false)]
    public class ServerCollection : KeyedObjectCollection<Server>, ILoadable, IComWrappable, ISaveable
    {    
        #region Constructors
        ///<summary>
        ///<para>Initializes a new instance of the ServerCollection class.</para>
        ///</summary>
        public ServerCollection() : base() {}
        #endregion
  
        #region Methods
        /// <summary>
        /// <para>Queries the Farm for all sessions associated with the servers in 
        /// the current ServerCollection object, and returns them as a SessionCollection.</para>
        /// </summary>
        /// <returns>Session information for all sessions associated with the servers.</returns>
 	    virtual public Obrotro.CpsSdk.SessionCollection QuerySessions()
        {
            // An empty collection returns a new empty SessionCollection, never null. Otherwise the
            // whole list goes out in one call over the first server's farm connection.
            if (this.Items.Count > 0)
            {
                return Session.EnumServerObjects(
                    this.Items[0].FarmConnection, 
                    this.GetItemsList(),
                    false,
                    true);
            }

            return new SessionCollection();
        }

        /// <summary>
        /// <para>Queries the Farm for a sesssion count of all sessions associated with the servers in 
        /// the current ServerCollection object, and returns that count.</para>
        /// </summary>
        /// <returns>Session count for all sessions associated with the servers.</returns>
 	    virtual public int QuerySessionCount()
        {
            // The whole Items list is passed, including an empty one.
            return Obrotro.CpsSdk.Server.InternalQuerySessionCount(this.Items);
        }

        /// <summary>
        /// Permanently removes the servers from the farm and reserves them in 
        /// the IMA Database so they cannot be added again until after the database
        /// is cleared.
        /// </summary>
        virtual public void RemoveFromFarm()
        {
            // Removing from an empty collection does nothing and needs no farm connection.
            if (this.Items.Count > 0)
            {
                Server.RemoveServersFromFarm(this.Items[0].FarmConnection, GetItemsList(), true);
            }
        }

        /// <summary>
        /// <para>Returns a ServerMetricCollector object that is pre-set to collect server
        /// metrics on the given server.  </para>
        /// </summary>
        /// <returns>The ServerMetricCollector object.</returns>
        /// <remarks>This method does not add the collector to the collection's associated
        /// IMetricCollectionService object.</remarks>
        virtual public ServerMetricCollector GetMetricCollector()
        {
            // Unlike the query methods, an empty collection throws here, because the collector
            // needs the first item's farm connection.
            if (this.Items.Count == 0)
            {
                throw new InvalidOperationException(Localisation.LocalisedStrings.GetString("ERROR_EMPTY_COLLECTION"));
            }

            // Checked before the collector is built, so an unsupported farm throws without
            // creating one.
            this.Items[0].FarmConnection.RaiseExceptionIfMonitoringNotSupported();
            return new ServerMetricCollector(this, this.Items[0].FarmConnection);
        }
        #endregion



        #region ILoadable Members
        ///<summary>
        ///<para>Loads information for all managed objects into the 
        /// ManagedObject collection.</para>
        ///</summary>
        [ComVisible(false)]
        virtual public void Load()
        {
            // Same as Load(false).
            InternalLoad(false);            
        }

        ///<summary>
        ///<para>Loads information for all managed objects into the 
        /// ManagedObject collection.</para>
        ///</summary>
        ///<param name="refresh">
        ///<para>
        /// Indicates whether to return updated information.
        ///</para>
        ///</param>
        virtual public void Load(bool refresh)
        {
            InternalLoad(refresh);
        }

        /// <summary>
        /// <para>Loads specified property groups into the item objects of
        /// the collection.</para>
        /// </summary>
        /// <param name="groupIds">The group(s) to load.</param>
        /// <remarks>
        /// <para>This method operates to the granularity of the LoadLevel enumeration.  Some methods
        /// such as those provided by the ICpsSession interface operate with the groups specified in 
        /// the CpsSessionLoadLevel enumeration.  If you use one of these values to specify the groups to load,
        /// the PartialLoad method will not work.
        /// </para>
        /// </remarks>
        [ComVisible(false)]
        virtual public void LoadPropertyGroups(int groupIds)
        {
            InternalLoadPropertyGroups(groupIds, false);         
        }

        /// <summary>
        /// <para>Loads specified property groups into the item objects of
        /// the collection.</para>
        /// </summary>
        /// <param name="groupIds">The group(s) to load.</param>
        /// <param name="refresh">
        ///<para>
        /// Indicates whether to return updated information.
        ///</para>
        ///</param>
        /// <remarks>
        /// <para>This method operates to the granularity of the LoadLevel enumeration.  Some methods
        /// such as those provided by the ICpsSession interface operate with the groups specified in 
        /// the CpsSessionLoadLevel enumeration.  If you use one of these values to specify the groups to load,
        /// the PartialLoad method will not work.
        /// </para>
        /// </remarks>
        virtual public void LoadPropertyGroups(int groupIds, bool refresh)
        {
            InternalLoadPropertyGroups(groupIds, refresh);
        }

        ///<summary>
        ///<para>Refreshes information for all managed objects in the collection.</para>
        ///</summary>
        public virtual void Refresh()
        {
            InternalRefresh();
        }

        ///<summary>
        ///<para>Unloads information for all managed objects in the collection.</para>
        ///</summary>
        public virtual void Unload()
        {
            InternalUnload();
        }
      
        /// <summary>
        /// Actually loads the property group.
        /// </summary>
        /// <param name="groupId">The group to load.</param>
        /// <param name="errors">A ManagedObjectLoadException to throw any errors in.</param>
        internal override void LoadGroup(int groupId, List<ServerErrorTracker> errors)
        {
            // An empty collection skips both the farm call and the base call.
            if (this.Items.Count > 0)
            {
                // All items load in one call over the first item's connection. Per-server failures
                // are gathered in errors rather than thrown here.
                Server.LoadObjects(this.Items[0].FarmConnection,
                    GetItemsList(), groupId, errors);

                // The base step runs after the farm load and is skipped along with it when the
                // collection is empty.
                base.LoadGroup(groupId, errors);
            }
        }
        #endregion

        #region ISmaCreatable Members
        /// <summary>
        /// Explicit implementation, so the COM wrapper is reachable only through IComWrappable.
        /// </summary>
        object IComWrappable.GetComWrapper()
        {
            return new ServerCollectionWrapper(this);
        }
        #endregion

        #region ISaveable Members

        ///<summary>
        ///<para>Saves changes to the properties of all objects in the 
        /// collection.</para>
        ///</summary>
        public virtual void Save()
        {
            InternalSave();
        }

        /// <summary>
        /// Actually saves the property group.
        /// </summary>
        /// <param name="groupId">The group to load.</param>
        /// <param name="errors">A ManagedObjectLoadException to throw any errors in.</param>
        internal override void SaveGroupForObjects(int groupId, List<Server> objectsToSave, List<ServerErrorTracker> errors)
        {
            // The connection comes from the collection's first item, not from objectsToSave. An
            // empty collection therefore saves nothing, even if objectsToSave has entries.
            if (this.Count > 0)
            {
                FarmConnection farmRef = this[0].FarmConnection;
                Server.SaveObjects(farmRef, objectsToSave, groupId, errors);
            }
        }
 
        #endregion
    }
}
