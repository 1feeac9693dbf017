using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.ComInterop;
using Obrotro.CpsSdk.Exceptions;

namespace Obrotro.CpsSdk
{
    /// <summary>
    /// Hidden from COM. COM clients reach it through AppCollectionWrapper.
    /// </summary>
    [ComVisible(false)]
    public class AppCollection : KeyedObjectCollection<App>, ILoadable, IComWrappable, ISaveable, IDeletable
    {
        #region Methods
        /// <summary>
        /// <para>Queries the Farm for all sessions associated with the applications in 
        /// the current AppCollection object, and returns them as a SessionCollection.</para>
        /// </summary>
        /// <returns>Session information for all sessions associated with the applications.</returns>
        virtual public SessionCollection QuerySessions()
        {
            // An empty collection returns a new empty SessionCollection, never null.
            if (this.Items.Count > 0)
            {
                return Session.EnumAppObjects(this.Items[0].FarmConnection,
                    GetItemsList(), true);
            }

            return new SessionCollection();
        }

        /// <summary>
        /// <para>Queries the Farm for a sesssion count of all sessions associated with the applications in 
        /// the current AppCollection object, and returns that count.</para>
        /// </summary>
        /// <returns>Session count for all sessions associated with the applications.</returns>
        virtual public int QuerySessionCount()
        {
            // Returns 0 without contacting the farm when the collection is empty.
            if (this.Items.Count == 0)
            {
                return 0;
            }

            // The count comes from enumerating every session and taking Count, so this costs as
            // much as QuerySessions.
            App[] apps = new App[this.Items.Count];
            this.Items.CopyTo(apps, 0);
            return Session.EnumAppObjects(this.Items[0].FarmConnection, apps, true).Count;
        }
        #endregion

        #region ILoadable Members
        [ComVisible(false)]
        public virtual void Load()
        {
            // Same as Load(false).
            InternalLoad(false);
        }

        public virtual void Load(bool refresh)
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
                // All items load in one call over the first item's connection. Failures are
                // gathered in errors.
                App.LoadObjects(this.Items[0].FarmConnection,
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
            return new AppCollectionWrapper(this);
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
        internal override void SaveGroupForObjects(int groupId, List<App> objectsToSave, List<ServerErrorTracker> errors)
        {
            // The connection comes from the collection's first item. An empty collection saves
            // nothing, even if objectsToSave has entries.
            if (this.Count > 0)
            {
                FarmConnection farmRef = this[0].FarmConnection;
                App.SaveObjects(farmRef, objectsToSave, groupId, errors);
            }
        }
        #endregion

        #region IDeletable Members
        ///<summary>
        ///<para>Deletes all the applications in the collection.</para>
        ///</summary>
        public virtual void Delete()
        {
            // Deleting an empty collection does nothing. Otherwise every item is deleted in one
            // call over the first item's connection.
            if (this.Count > 0)
            {
                App.DeleteObjects(this.Items[0].FarmConnection,
                    GetItemsList(), true);
            }
        }
        #endregion

    }
}
