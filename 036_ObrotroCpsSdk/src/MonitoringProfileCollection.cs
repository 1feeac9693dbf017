using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Exceptions;

namespace Obrotro.CpsSdk
{
    ///<summary>
    ///     Collection of MonitoringProfile Objects. Inherits from KeyedObjectCollection.
    ///</summary>
    [ComVisible(false)]
    public class MonitoringProfileCollection : KeyedObjectCollection<Obrotro.CpsSdk.MonitoringProfile>,
        ILoadable, ISaveable, IDeletable
    {
        #region Constructors

        /// <summary>
        ///     Initializes a new instance of MonitoringProfile collections.
        /// </summary>
        public MonitoringProfileCollection()
            : base()
        {
        }
        #endregion

        #region LoadableImplementation

        /// <summary>
        /// The whole batch is loaded through the first item's FarmConnection, so all items must
        /// share one connection.
        /// </summary>
        internal override void LoadGroup(int groupId, List<ServerErrorTracker> errors)
        {
            MonitoringProfile.LoadObjects(Items[0].FarmConnection, (ICollection)Items, groupId, errors);

            base.LoadGroup(groupId, errors);

        }
        #endregion

        #region ILoadable Members
        
        ///<summary>
        ///     Reset all loaded property values of all the objects to null.
        ///</summary>
        public void Load()
        {
            // A plain Load does not refresh groups that are already loaded.
            Load(false);
        }

        /// <summary>
        ///     Reset all loaded property values of the object to null.
        /// </summary>
        public void Load(bool refresh)
        {
            InternalLoad(refresh);
        }

        /// <summary>
        ///     Load a group of properties of all of the underlying objects.
        /// </summary>
        /// <param name="groupIds">IDs of the property groups to load.</param>
        public void LoadPropertyGroups(int groupIds)
        {
            // Same as calling the two-argument overload with refresh false.
            LoadPropertyGroups(groupIds, false);
        }

        /// <summary>
        ///     Load a group of properties of all of the underlying objects.
        /// </summary>
        /// <param name="groupIds">IDs of the property groups to load.</param>
        /// <param name="refresh">Whether to refresh loaded property groups.</param>
        public void LoadPropertyGroups(int groupIds, bool refresh)
        {
            InternalLoadPropertyGroups(groupIds, refresh);
        }

        /// <summary>
        ///     Reload all objects' properties.
        /// </summary>
        public void Refresh()
        {
            InternalRefresh();
        }

        /// <summary>
        ///     Clear all the objects in-memory property data.
        /// </summary>
        public virtual void Unload()
        {
            InternalUnload();
        }
        #endregion

        #region ILoadableStuff

        /// <summary>
        ///     Save objects to the server.
        /// </summary>
        public void Save()
        {
            InternalSave();
        }

        /// <summary>
        /// An empty collection saves nothing. objectsToSave may be a subset of the collection, but
        /// it uses the first item's connection.
        /// </summary>
        internal override void SaveGroupForObjects(int groupId, List<MonitoringProfile> objectsToSave, List<ServerErrorTracker> errors)
        {
            if (Count > 0)
            {
                FarmConnection farmConnection = this[0].FarmConnection;
                MonitoringProfile.SaveObjects(farmConnection, objectsToSave, groupId, errors);
            }
        }

        #endregion

        #region IDeletable implementation

        /// <summary>
        ///     Delete all underlying objects.
        /// </summary>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ServerException"></exception>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.ObjectNotFoundException"></exception>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.InvalidItemsException"></exception>
        /// <exception cref="Obrotro.CpsSdk.Exceptions.InsufficientPrivilegesException"></exception>
        public void Delete()
        {
            // An empty collection deletes nothing, with no server call. Otherwise all profiles go
            // in one call with batch true, using the first item's connection.
            if (Count > 0)
            {
                FarmConnection farmConnection = this[0].FarmConnection;
                MonitoringProfile.DeleteObjects(farmConnection, this, true);
            }
        }

        #endregion
    }
}
