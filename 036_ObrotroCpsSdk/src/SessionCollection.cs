using System.Runtime.InteropServices;
using System.Collections.Generic;

using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.ComInterop;
using Obrotro.CpsSdk.Exceptions;

namespace Obrotro.CpsSdk
{
    /// <summary>
    /// Hidden from COM. COM clients reach it through SessionCollectionWrapper.
    /// </summary>
    [ComVisible(false)]
    public class SessionCollection : KeyedObjectCollection<Session>, ILoadable, IComWrappable
    {
        #region Constructors
        /// <summary>
        ///<para>Initializes a new instance of the SessionCollection class.</para>
        ///</summary>
        public SessionCollection() : base() {}
        #endregion

        #region Methods
        /// <summary>
        /// <para>Terminates all sessions in the collection.</para>
        /// </summary>
        /// <remarks>
        /// <para>
        /// This function is identical to Session.Logoff.
        /// </para>
        /// </remarks>
        virtual public void Logoff()
        {
            // An empty collection does nothing. Otherwise all sessions are closed in one call over
            // the first session's farm connection.
            if (this.Items.Count > 0)
            {
                Obrotro.CpsSdk.Sessions.CpsSession.CloseSessions(
                    this.Items[0].FarmConnection,
                    this.GetItemsList(),
                    false,  //Not disconnect,resets
                    true);  //No reset (logoff)       
            }
        }

        /// <summary>
        /// <para>Resets all sessions in the collection.</para>
        /// </summary>
        virtual public void Reset()
        {
            if (this.Items.Count > 0)
            {
                Obrotro.CpsSdk.Sessions.CpsSession.CloseSessions(
                    this.Items[0].FarmConnection,
                    this.GetItemsList(),
                    false,  //Not disconnect,resets
                    true);  //No reset (logoff)  
            }
        }

        /// <summary>
        /// <para>Disconnects all sessions in the collection.</para>
        /// </summary>
        virtual public void Disconnect()
        {
            // Disconnect is the only operation here that passes true as the third argument. An
            // empty collection does nothing.
            if (this.Items.Count > 0)
            {
                Obrotro.CpsSdk.Sessions.CpsSession.CloseSessions(
                    this.Items[0].FarmConnection,
                    this.GetItemsList(),
                    true,  //disconnect
                    true);
            }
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
        virtual public void Refresh()
        {
            InternalRefresh();
        }

        ///<summary>
        ///<para>Unloads information for all managed objects in the collection.</para>
        ///</summary>
        virtual public void Unload()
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
            Session.LoadObjects(this.Items[0].FarmConnection,
                GetItemsList(), groupId, errors);
            base.LoadGroup(groupId, errors);
        }
        #endregion

        #region ISmaCreatable Members
        /// <summary>
        /// Explicit implementation, so the wrapper is reachable only through IComWrappable.
        /// </summary>
        object IComWrappable.GetComWrapper()
        {
            return new SessionCollectionWrapper(this);
        }
        #endregion
    }
}
