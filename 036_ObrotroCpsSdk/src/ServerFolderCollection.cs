using System.Collections.Generic;
using System.Runtime.InteropServices;

using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CpsSdk.Sessions;
using Obrotro.CpsSdk.ComInterop;

namespace Obrotro.CpsSdk
{
    /// <summary>
    /// Hidden from COM. COM clients reach it through ServerFolderCollectionWrapper.
    /// </summary>
    [ComVisible(false)]
    public class ServerFolderCollection : KeyedObjectCollection<ServerFolder>, ILoadable, IComWrappable, ISaveable, IDeletable
    {
        #region Methods

        /// <summary>
        /// <para>Queries the Farm for all sessions associated with the folders in 
        /// the current ServerFolderCollection object, and returns them as a SessionCollection.</para>
        /// </summary>
        /// <returns>Session information for all sessions associated with the folders.</returns>
        /// <remarks>
        /// This method is identical to calling QuerySessions(false).
        /// </remarks>
        virtual public SessionCollection QuerySessions()
        {
            // Subfolders are excluded. Use the overload that takes true to include them.
            return ServerFolder.InternalQuerySessions(this.Items, /*includeSubfolders*/false);
        }

        /// <summary>
        /// <para>Queries the Farm for a sesssion count of all sessions associated with the folders in 
        /// the current ServerFolderCollection object, and returns that count.</para>
        /// </summary>
        /// <returns>Session count for all sessions associated with the folders.</returns>
        /// <remarks>
        /// This method is identical to calling QuerySessionCount(false).
        /// </remarks>
        virtual public int QuerySessionCount()
        {
            // Subfolders are excluded, so sessions on servers in child folders are not counted.
            return ServerFolder.InternalQuerySessionCount(this.Items, /*includeSubfolders*/false);
        }

        /// <summary>
        /// <para>Queries the Farm for all sessions associated with the folders in 
        /// the current ServerFolderCollection object (and optionally all  
        /// folder's child folders), and returns them as a SessionCollection.</para>
        /// </summary>
        /// <param name="includeSubfolders">If True, the method queries the current
        /// collection folders and any child folders. If False, the method queries
        /// only the current collection folders.</param>
        /// <returns>Session information for all sessions associated with the folders.</returns>
        virtual public SessionCollection QuerySessions(bool includeSubfolders)
        {
            // The item list is handed on as it is, including an empty one.
            return ServerFolder.InternalQuerySessions(this.Items, includeSubfolders);
        }

        /// <summary>
        /// <para>Queries the Farm for a sesssion count of all sessions associated with the folders in 
        /// the current ServerFolderCollection object, and returns that count.</para>
        /// </summary>
        /// <param name="includeSubfolders">If True, the method queries the current
        /// collection folders and any child folders. If False, the method queries
        /// only the current collection folders.</param>
        /// <returns>Session count for all sessions associated with the folders.</returns>
        virtual public int QuerySessionCount(bool includeSubfolders)
        {
            // The item list is handed on as it is, including an empty one.
            return ServerFolder.InternalQuerySessionCount(this.Items, includeSubfolders);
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
        internal override void LoadGroup(int groupId,List<ServerErrorTracker> errors)
        {
            // An empty collection skips both the farm load and the base step.
            if (this.Items.Count > 0)
            {
                // All folders load in one call over the first folder's connection. Failures are
                // gathered in errors.
                ServerFolder.LoadObjects(this.Items[0].FarmConnection,
                    GetItemsList(), groupId, errors);

                base.LoadGroup(groupId, errors);
            }
        }
        #endregion

        #region ISmaCreatable Members
        /// <summary>
        /// Explicit implementation, so the wrapper is reachable only through IComWrappable.
        /// </summary>
        object IComWrappable.GetComWrapper()
        {
            return new ServerFolderCollectionWrapper(this);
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
        internal override void SaveGroupForObjects(int groupId, List<ServerFolder> objectsToSave, List<ServerErrorTracker> errors)
        {
            // The connection comes from the collection's first item. An empty collection saves
            // nothing, even if objectsToSave has entries.
            if (this.Count > 0)
            {
                FarmConnection farmRef = this[0].FarmConnection;
                ServerFolder.SaveObjects(farmRef, objectsToSave, groupId, errors);
            }
        }
        #endregion

        #region IDeletable Members

        ///<summary>
        ///<para>Permanently deletes all objects in the 
        /// collection.</para>
        ///</summary>
        public virtual void Delete()
        {
            // Deleting an empty collection does nothing. Otherwise every folder is deleted in one
            // call over the first folder's connection.
            if (this.Count > 0)
            {
                ServerFolder.DeleteObjects(this.Items[0].FarmConnection, this.GetItemsList(),
                    true);
            }
        }

        #endregion
    }
}
