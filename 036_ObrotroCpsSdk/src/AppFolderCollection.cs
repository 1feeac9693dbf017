using System.Collections.Generic;
using System.Runtime.InteropServices;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CpsSdk.Sessions;
using Obrotro.CpsSdk.ComInterop;

namespace Obrotro.CpsSdk
{
    /// <summary>
    /// Hidden from COM. COM clients reach it through AppFolderCollectionWrapper.
    /// </summary>
    [ComVisible(false)]
    public class AppFolderCollection : KeyedObjectCollection<AppFolder>, ILoadable, IComWrappable, ISaveable, IDeletable
    {
        #region Methods

        /// <summary>
        /// <para>Queries the Farm for all sessions associated with the folders in 
        /// the current AppFolderCollection object, and returns them as a SessionCollection.</para>
        /// </summary>
        /// <returns>Session information for all sessions associated with the folders.</returns>
        virtual public SessionCollection QuerySessions()
        {
            // The item list is handed on as it is, including an empty one.
            return AppFolder.InternalQuerySessions(this.Items);
        }

        /// <summary>
        /// <para>Queries the Farm for a sesssion count of all sessions associated with the folders in 
        /// the current AppFolderCollection object, and returns that count.</para>
        /// </summary>
        /// <returns>Session count for all sessions associated with the folders.</returns>
        virtual public int QuerySessionCount()
        {
            return AppFolder.InternalQuerySessionCount(this.Items);
        }
        #endregion

        #region ILoadable Members
        [ComVisible(false)]
        virtual public void Load()
        {
            // Same as Load(false).
            InternalLoad(false);
        }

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

        public virtual void Refresh()
        {
            InternalRefresh();
        }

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
            // An empty collection skips both the farm load and the base step.
            if (this.Items.Count > 0)
            {
                // Items itself is passed as a non-generic IList, not the list from GetItemsList. A
                // reference cast does not copy, so the load works on the live item list.
                AppFolder.LoadObjects(this.Items[0].FarmConnection,
                    (System.Collections.IList)this.Items, groupId, errors);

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
            return new AppFolderCollectionWrapper(this);
        }
        #endregion

        #region ISaveable Members
        public virtual void Save()
        {
            InternalSave();
        }

        /// <summary>
        /// Actually saves the property group.
        /// </summary>
        /// <param name="groupId">The group to load.</param>
        /// <param name="errors">A ManagedObjectLoadException to throw any errors in.</param>
        internal override void SaveGroupForObjects(int groupId, List<AppFolder> objectsToSave, List<ServerErrorTracker> errors)
        {
            // The connection comes from the collection's first item. An empty collection saves
            // nothing, even if objectsToSave has entries.
            if (this.Count > 0)
            {
                FarmConnection farmRef = this[0].FarmConnection;
                AppFolder.SaveObjects(farmRef, objectsToSave, groupId, errors);
            }
        }
        #endregion

        #region IDeletable Members
        public virtual void Delete()
        {
            // Deleting an empty collection does nothing. Otherwise every folder is deleted in one
            // call over the first folder's connection.
            if (this.Count > 0)
            {
                AppFolder.DeleteObjects(this.Items[0].FarmConnection,
                    GetItemsList(), true);
            }
        }
        #endregion
    }
}
