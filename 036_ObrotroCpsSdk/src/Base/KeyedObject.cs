/*
 * Acts as the base for server objects that are found by a typed key inside a farm connection, and
 * whose properties are split into numbered groups that load lazily and save group by group. A
 * property getter calls OnPropertyAccessed, which goes through OnGroupAccessed or
 * OnAnyGroupAccessed into InternalLoadPropertyGroups, and from there into LoadGroups and the
 * per-group LoadGroup override. A setter calls OnPropertyModified, which marks the property's
 * groups dirty. InternalSave then hands each dirty group to SaveGroup. Loaded, dirty and
 * currently-loading group flags, plus the dictionaries of dirty names and bound child properties,
 * are shared by all these paths. Load, refresh, unload and save each take one per-object lock.
 */
using System;
using System.IO;
using System.Xml.XPath;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;

using Obrotro.CpsSdk.Framework;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CpsSdk.Diagnostics;
using Obrotro.CpsSdk.Localisation;

namespace Obrotro.CpsSdk.Base
{
    /// <summary>
    /// Implements IPropertyParent so that bound child properties can report accesses and changes to
    /// their groups back here. Implements the COM IKeyedObject interface explicitly, and forwards
    /// its calls by member name.
    /// </summary>
    [Serializable]
    abstract public class KeyedObject : IPropertyParent, ComInterop.IKeyedObject, ISerializable
    {
        #region members

        /// <summary>
        /// Not serialized, so a clone or a deserialized copy has no connection until CloneObj
        /// assigns one.
        /// </summary>
        [NonSerialized()]
        private FarmConnection m_farmConnection;

        /// <summary>
        /// Built once in the connection constructor from the connection's FarmName, using "Name" as
        /// the key field.
        /// </summary>
        private readonly TypedKey<Farm> m_farmKey;
        /// <summary>
        /// Null for a new object until InternalSave stores the key returned by SaveNewObject.
        /// </summary>
        private TypedKeyBase m_key;
        /// <summary>
        /// The exact runtime type; CopyFrom accepts only a source of this same type, not a subclass
        /// or base.
        /// </summary>
        private readonly Type m_type;

        /// <summary>
        /// Serializes load, refresh, unload and save on this instance. C# locks are re-entrant, so
        /// a nested load on the same thread, such as InternalRefresh calling
        /// InternalLoadPropertyGroups, does not block itself.
        /// </summary>
        private object m_loadSaveLock = new object();

        /// <summary>
        /// Not serialized; the parameterless constructor fills it again, and deserialization
        /// reaches it through the chained constructor, as does Initialise.
        /// </summary>
        [NonSerialized()]
        private ReflectionCache.KeyedObjectInfo m_metadata;

        /// <summary>
        /// The member variable for currently Loaded property groups
        /// </summary>
        private Flags m_groupLoadedFlags = Flags.Empty;

        /// <summary>
        /// The member variable for dirty property groups
        /// </summary>
        private Flags m_groupDirtyFlags = Flags.Empty;

        /// <summary>
        /// The groups currently being loaded.  This is a form of recursion
        /// protection in the event that we need to load a group while
        /// loading that group (via a property etc).
        /// </summary>
        private Flags m_currentlyLoadingGroups = Flags.Empty;

        /// <summary>
        /// A dictionary of dirty properties.
        /// </summary>
        private Dictionary<string, object> m_dirtyProperties = new Dictionary<string,object>();

        /// <summary>
        /// A dictionary of bound properties.
        /// </summary>
        private Dictionary<string, IProperty> m_boundProperties = new Dictionary<string,IProperty>();


        /// <summary>
        /// Is this a new object pending a save?
        /// </summary>
        private bool m_isNewObject = false;

        #endregion

        #region construction and initialization

        /// <summary>
        /// Every other constructor chains here, so the per-type reflection metadata is in place
        /// before any group flags are touched.
        /// </summary>
        protected KeyedObject()
        {
            m_metadata = ReflectionCache.Instance.GetKeyedObjectInfo(this.GetType());
        }

        /// <summary>
        /// This sets up the object from an existing key (and farm)
        /// </summary>
        /// <param name="farmConnection"></param>
        /// <param name="key"></param>
        internal KeyedObject(FarmConnection farmConnection, TypedKeyBase key)
            : this()
        {
            Tracer.Instance.TraceEntryExit("KeyedObject constructor called.");
            m_farmConnection = farmConnection;
            // The farm connection must not be null, because FarmName is read from it to build the
            // farm key.
            m_farmKey = new TypedKey<Farm>("Name", farmConnection.FarmName);
            m_key = key;
            m_type = this.GetType();
            Tracer.Instance.TraceEntryExit("KeyedObject constructor returning.");
        }

        /// <summary>
        /// We use this constructor if we are acting in "new" mode.
        /// This constructor is used if we have to create a new object
        /// In this situation all property groups are flagged as dirty.
        /// </summary>
        /// <param name="farmConnection"></param>
        internal KeyedObject(FarmConnection farmConnection)
            : this(farmConnection, null)
        {
            Tracer.Instance.TraceEntryExit("KeyedObject constructor (new object) called.");
            // A new object has nothing on the server yet: it is flagged new, its key stays null,
            // and OnGroupAccessed never loads for it.
            m_isNewObject = true;
            // Set all metadata group flags as dirty
            m_groupDirtyFlags.SetTrue(m_metadata.PropertyGroupInfo.GroupFlags);
            Tracer.Instance.TraceEntryExit("KeyedObject constructor (new object) returning.");
        }

        /// <summary>
        /// Metadata comes from the chained constructor, and Serialisation.SetObjectData restores
        /// the fields; the farm connection is not restored.
        /// </summary>
        protected KeyedObject(SerializationInfo info, StreamingContext context)
            : this()
        {
            Serialisation.SetObjectData(this, info, context);
        }

        /// <summary>
        /// Hands serialization to the shared Serialisation helper; the permission attributes limit
        /// callers to code holding the serialization formatter permission.
        /// </summary>
        [ComVisible(false)]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Serialisation.GetObjectData(this, info, context);
        }

        /// <summary>
        /// Rebuilds metadata and rebinds child properties after a copy has been made by
        /// deserialization; CloneObj calls it once the connection is set.
        /// </summary>
        protected void Initialise()
        {
            m_metadata = ReflectionCache.Instance.GetKeyedObjectInfo(this.GetType());

            if (this.IsNew)
            {   // if it's a new obj, init all groups
                // For a new object no group was loaded, so the children of every group are bound
                // up front, which lets edits on them reach this parent.
                foreach (int x in m_metadata.PropertyGroupInfo.GroupFlags)
                    BindChildProperties(x);
            }
            else
            {
                // If we deserialize LoadedGroups will be a subset of GroupFlags.
                // Need to reconstruct any grouped objects (ignoring defaults groups for now hence the check against IsSingle.
                foreach (PropertyInfo pinfo in m_metadata.PropertyGroupInfo.PropertyInfo.Keys)
                {
					// Rebinds only PropertyObject properties whose group id spans several groups
					// and that this type supports; single-group children are bound again on their
					// next OnGroupLoaded.
					if (typeof(PropertyObject).IsAssignableFrom(pinfo.PropertyType) && !m_metadata.PropertyGroupInfo.PropertyInfo[pinfo].GroupId.IsSingle && IsSupported(pinfo))
                    {
                        PropertyObject propObj = (PropertyObject)pinfo.GetValue(this, new object[] { });
                        propObj.BindAsGroupedObject(this);
                    }
                }
            }
        }
        #endregion

        #region public properties

        public abstract string ObjectName { get; }
        public virtual string Key 
        { 
            // String form of TypedKey, produced through the TypedKeyBase.NullableToString helper.
            get { return TypedKeyBase.NullableToString(this.TypedKey); }
        }

        [ComVisible(false)] 
        public virtual TypedKeyBase TypedKey 
        { 
            get { return m_key; } 
        }

        /// <summary>
        /// Replaces the key directly, without going through SaveNewObject.
        /// </summary>
        internal void SetKey(TypedKeyBase key)
        {
            m_key = key;
        }

        /// <summary>
        /// NoCopy makes CopyFrom skip this property, so the copy keeps its own farm identity.
        /// </summary>
        [NoCopy, ComVisible(false)]
        public virtual TypedKey<Farm> FarmTypedKey 
        { 
            get { return m_farmKey; }
        }

        [NoCopy] // Already copied as FarmTypedKey
        public virtual string FarmKey 
        { 
            get { return TypedKeyBase.NullableToString(m_farmKey); } 
        }

        [NoCopy]
        public virtual FarmConnection FarmConnection 
        { 
            get { return m_farmConnection; }
            // The protected setter is how CloneObj reattaches the live connection to a
            // deserialized copy.
            protected set { m_farmConnection = value; }
        }

        [NoCopy]
        public virtual int GroupsLoaded
        {
            // Loaded-group flags cast to an int bitfield, so external callers can test which
            // groups are present.
            get { return (int)m_groupLoadedFlags; }
        }

        [NoCopy]
        public virtual int GroupsModified
        {
            // Dirty-group flags cast to an int bitfield; these groups are the ones InternalSave
            // will send.
            get { return (int)m_groupDirtyFlags; }
        }

        #endregion

        #region methods

        /// <summary>
        /// Refreshes all currently loaded data and flags any dirty data as timestamp-clash.
        /// Called by a client via the SDK.
        /// </summary>
        internal virtual void InternalRefresh()
        {
            // Refresh reloads exactly the groups loaded now, with refresh set. Each of those
            // groups is first unloaded, which drops its uncommitted changes, and then loaded
            // again.
            if (IsNew)
                throw new InvalidOperationException(LocalisedStrings.GetString("ERROR_INVALID_OPERATION_ON_NEW_OBJECT"));
            lock (m_loadSaveLock)
            {
                InternalLoadPropertyGroups((int)m_groupLoadedFlags, true);
            }
        }

        /// <summary>
        /// Unloads all of the currently loaded properties.
        /// </summary>
        internal virtual void InternalUnload()
        {
            if (IsNew)
                throw new InvalidOperationException(LocalisedStrings.GetString("ERROR_INVALID_OPERATION_ON_NEW_OBJECT"));
            lock (m_loadSaveLock)
            {
                // Unloads every loaded group, which clears their dirty state and pending property
                // changes and unbinds their children.
                UnloadGroups(m_groupLoadedFlags);
            }
        }

        internal virtual void InternalLoad()
        {
            InternalLoad(false);
        }

        internal virtual void InternalLoad(bool refresh)
        {
            if (IsNew)
                throw new InvalidOperationException(LocalisedStrings.GetString("ERROR_INVALID_OPERATION_ON_NEW_OBJECT"));
            // Asks for every group the type defines; with refresh false, only groups not yet
            // loaded are fetched.
            InternalLoadPropertyGroups((int)m_metadata.PropertyGroupInfo.GroupFlags, refresh);
        }

        internal virtual void InternalLoadPropertyGroups(int groupIds)
        {
            InternalLoadPropertyGroups(groupIds, false);
        }

        internal virtual void InternalLoadPropertyGroups(int groupIds, bool refresh)
        {
            if (IsNew)
                throw new InvalidOperationException(LocalisedStrings.GetString("ERROR_INVALID_OPERATION_ON_NEW_OBJECT"));

            // Group ids outside this type's metadata are masked off. If nothing is left, the
            // method returns before taking the lock.
            Flags loadGroupFlags = new Flags(groupIds);
            loadGroupFlags = loadGroupFlags.And(m_metadata.PropertyGroupInfo.GroupFlags);

            if (loadGroupFlags.IsEmpty())
                return;

            lock (m_loadSaveLock)
            {
                if (refresh)
                {
                    // Refresh first unloads only the requested groups that are loaded now, and
                    // then loads the whole requested set.
                    UnloadGroups(loadGroupFlags.And(m_groupLoadedFlags));
                }
                else
                {
                    // Without refresh, groups already loaded are removed. If that leaves nothing,
                    // LoadGroups still runs, loads nothing, and raises no errors.
                    loadGroupFlags.SetFalse(m_groupLoadedFlags);
                    if (!loadGroupFlags.IsEmpty())
                    {
                        Tracer.Instance.TraceMsg("Loading groups after refresh = false. Group = " + groupIds.ToString());
                    }
                }
                try
                {
                    // Recording the groups in flight stops OnGroupAccessed and OnAnyGroupAccessed
                    // from starting a nested load of the same groups while a LoadGroup override
                    // reads its own properties.
                    m_currentlyLoadingGroups = loadGroupFlags;
                    LoadGroups(loadGroupFlags);
                }
                finally
                {
                    // Cleared in finally, so a failed load does not leave groups marked as
                    // loading, and a later access can try again.
                    m_currentlyLoadingGroups.Clear();
                }
            }
        }

        /// <summary>
        /// Internal load group method.  Calls out to sub classes.
        /// <b>Note:</b> Not all property groups are supported by all objects.
        /// Overridden in all derived classes to use the NumericPropertyGroup enumeration.
        /// </summary>
        /// <param name="groupIds">The bitfield of the  groups to load.</param>
        internal virtual void LoadGroups(Flags groupIds)
        {
            // Server errors from each group are collected, so every requested group is tried
            // before one combined exception is thrown.
            List<ServerErrorTracker> serverErrors = new List<ServerErrorTracker>();
            foreach (int group in groupIds)
            {
                LoadGroup(group, serverErrors);
            }
            ServerErrorTracker.ThrowIfErrors(serverErrors, false);
        }

        /// <summary>
        /// Internal load group method.  Calls out to sub classes.
        /// <b>Note:</b> Not all property groups are supported by all objects.
        /// Overridden in all derived classes to use the NumericPropertyGroup enumeration.
        /// </summary>
        /// <param name="groupIds">The bitfield of the  groups to load.</param>
        internal virtual void LoadGroup(int groupId, List<ServerErrorTracker> errors)
        {
        }

        /// <summary>
        /// Internal unload function
        /// </summary>
        /// <param name="group"></param>
        internal virtual void UnloadGroups(Flags groupIds)
        {
            // Unloads group by group through the overridable UnloadGroup.
            foreach (int group in groupIds)
            {
                UnloadGroup(group);
            }
        }

        /// <summary>
        /// Internal Unload Property Group Method which Unloads each group by group.
        /// Called by UnloadGroups()
        /// </summary>
        /// <param name="group">Property Group to be unloaded.</param>
        internal virtual void UnloadGroup(int groupId)
        {
            // Clears the loaded and dirty bits, then drops pending changes for this group's
            // supported leaf properties. Children are notified before they are unbound, because
            // PropagateActionToGroup reaches only children still held in m_boundProperties.
            m_groupLoadedFlags.SetFalse(groupId);
            m_groupDirtyFlags.SetFalse(groupId);
            foreach (PropertyInfo pi in m_metadata.PropertyGroupInfo.GroupInfo[groupId].LeafProperties)
            {
                if (IsSupported(pi))
                {
                    // Discard the uncommitted changes too.
                    m_dirtyProperties.Remove(pi.Name);
                }
            }
            PropagateActionToGroup(groupId, delegate(IProperty child) { child.NotifyUnloaded(groupId); });
            UnbindChildProperties(groupId);
        }

        /// <summary>
        /// Overrides can exclude properties. An excluded property is skipped by binding, unbinding,
        /// notification, unloading and CopyFrom.
        /// </summary>
        protected virtual bool IsSupported(PropertyInfo prop)
        {
            return true;
        }


        /// <summary>
        /// Reads each child property through its getter and stores the instance, even a null one,
        /// under the property name. Only a non-null child is bound to the group, with this object
        /// as its parent.
        /// </summary>
        internal virtual void BindChildProperties(int groupId)
       	{
            foreach (PropertyInfo prop in this.m_metadata.PropertyGroupInfo.GroupInfo[groupId].ChildProperties)
            {
                if (!IsSupported(prop))
                    continue;
                // We may want to consider caching this information in the ReflectionCache
                IProperty child = (IProperty)prop.GetValue(this, null);
                m_boundProperties[prop.Name] = child;
                if (child != null)
                {
                    child.Bind(groupId, this);
                }
            }
        }

        /// <summary>
        /// Uses the stored bound instance rather than calling the getter again, so the action
        /// reaches the same object that Bind was called on.
        /// </summary>
        internal virtual void PropagateActionToGroup(int groupId, ChildActionDelegate action)
        {
            foreach (PropertyInfo prop in this.m_metadata.PropertyGroupInfo.GroupInfo[groupId].ChildProperties)
            {
                if (!IsSupported(prop))
                    continue;
                // Get the bound property (not the actual value) if it exists.
                IProperty child;
                if (m_boundProperties.TryGetValue(prop.Name, out child) && child != null)
                {
                    action(child);
                }
            }
        }

        /// <summary>
        /// Unbinds each stored child from this group only. A child whose group id spans several
        /// groups keeps its dictionary entry, so notifications for the other groups still reach it.
        /// </summary>
        internal virtual void UnbindChildProperties(int groupId)
        {
            foreach (PropertyInfo prop in this.m_metadata.PropertyGroupInfo.GroupInfo[groupId].ChildProperties)
            {
                if (!IsSupported(prop))
                    continue;
                IProperty child;
                if (m_boundProperties.TryGetValue(prop.Name, out child) && child != null)
                {
                    child.Unbind(groupId);
                }
                if (this.m_metadata.PropertyGroupInfo.PropertyInfo[prop].GroupId.IsSingle)
                {
                    // Unnecessary members created by the various Initialise functions.
                    m_boundProperties.Remove(prop.Name);
                }
            }
        }

		/// <summary>
		/// Binds a property object that spans several groups to this parent; Initialise makes the
		/// same call for each such property.
		/// </summary>
		internal virtual void BindGroupedPropertyObject(PropertyObject prop)
		{
			prop.BindAsGroupedObject(this);
		}
	
		internal virtual void UnbindGroupedPropertyObject(PropertyObject prop)
		{
			prop.UnbindAsGroupedObject();
		}

        /// <summary>
        /// Loads a group on first access only when the object is not new, the group is not loaded
        /// and the group is not already being loaded.
        /// </summary>
        private void OnGroupAccessed(int groupId)
        {
            if (!IsNew && !m_groupLoadedFlags.AreTrue(groupId)
                && !m_currentlyLoadingGroups.AreTrue(groupId))
                InternalLoadPropertyGroups(groupId);
        }

        /// <summary>
        /// Checks whether any of the property's groups is loaded. For a property in groups A and B
        /// with default A: if B is loaded nothing happens, and if neither is loaded only A is
        /// fetched.
        /// </summary>
        private void OnAnyGroupAccessed(int groupId, int defaultGroup)
        {
            if (!IsNew && !m_groupLoadedFlags.AnyAreTrue(groupId)
                && !m_currentlyLoadingGroups.AnyAreTrue(groupId))
                InternalLoadPropertyGroups(defaultGroup);
        }

        /// <summary>
        /// CallerMemberName fills in the calling getter's name. A single-group property loads that
        /// group. A multi-group simple property loads its default group unless one of its groups is
        /// present. A multi-group IProperty triggers no load here.
        /// </summary>
        protected virtual void OnPropertyAccessed([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyInfo pi = this.m_metadata.PropertyGroupInfo.PropertyNames[propertyName];
            ReflectionCache.PropertyInfoEx ex = this.m_metadata.PropertyGroupInfo.PropertyInfo[pi];
            if (ex.GroupId.IsSingle)
            {
                this.OnGroupAccessed(ex.GroupId);
            }
            else if (pi.PropertyType.GetInterface("IProperty") == null)
            {
                this.OnAnyGroupAccessed(ex.GroupId, ex.DefaultGroupId);
            }
        }

        /// <summary>
        /// Marks the group loaded and clean, then binds the children before notifying them, so
        /// NotifyLoaded reaches the children that were just bound.
        /// </summary>
        protected virtual void OnGroupLoaded(int groupId)
        {
            m_groupLoadedFlags.SetTrue(groupId);
            SetGroupDirty(groupId, false);
            BindChildProperties(groupId);
            PropagateActionToGroup(groupId, delegate(IProperty child) { child.NotifyLoaded(groupId); });
        }

        /// <summary>
        /// Returns true if the nominated (non-IProperty) property is modified but
        /// has not yet been saved back to the server.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        internal bool IsPropertyDirty(string propertyName)
        {
            // A simple property counts as dirty if its name is in m_dirtyProperties. An IProperty
            // defers to its bound child's IsDirty, and one that was never bound counts as clean.
            PropertyInfo pi = this.m_metadata.PropertyGroupInfo.PropertyNames[propertyName];
            // Is it not an IProperty (simple property)
            if (pi.PropertyType.GetInterface("IProperty") == null)
            {
                return m_dirtyProperties.ContainsKey(propertyName);
            }
            // Is it a bound (property) object
            IProperty child;
            if (!m_boundProperties.TryGetValue(propertyName, out child) || child == null)
            {
                // Not loaded
                return false;
            }
            return child.IsDirty;
        }

        /// <summary>
        /// Group level: true when any group is flagged dirty, which includes every new object from
        /// construction onward.
        /// </summary>
        public virtual bool IsDirty { get { return !m_groupDirtyFlags.IsEmpty(); } }

        internal void SetGroupDirty(int groupId, bool dirty)
        {
            if (dirty) m_groupDirtyFlags.SetTrue(groupId);
            else m_groupDirtyFlags.SetFalse(groupId);
        }

        private void OnGroupModified(int groupId)
        {
            SetGroupDirty(groupId, true);
        }

        protected virtual void OnPropertyModified([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // The dictionary works as a set of names, and the stored value is always null. Entries
            // are removed only by UnloadGroup, not by OnGroupSaved.
            m_dirtyProperties[propertyName] = null;
            PropertyInfo pi = this.m_metadata.PropertyGroupInfo.PropertyNames[propertyName];
            // The property's group id can cover several groups, and all of them are marked dirty.
            Flags groupId = this.m_metadata.PropertyGroupInfo.PropertyInfo[pi].GroupId;
            OnGroupModified(groupId);
        }

        /// <summary>
        /// For a new object, SaveNewObject creates it on the server, and its key is stored before
        /// SaveGroups runs, so group saves can use it. IsNew is cleared only after SaveGroups
        /// returns without throwing.
        /// </summary>
        internal virtual void InternalSave()
        {
            lock (m_loadSaveLock)
            {
                if (IsNew)
                {
                    m_key = SaveNewObject();
                    SaveGroups(m_groupDirtyFlags);
                    IsNew = false;
                }
                else
                {
                    SaveGroups(m_groupDirtyFlags);
                }
            }
        }

        /// <summary>
        /// Mirrors LoadGroups: every dirty group is attempted, and the collected server errors are
        /// thrown together at the end.
        /// </summary>
        internal virtual void SaveGroups(Flags groupIds)
        {
            List<ServerErrorTracker> serverErrors = new List<ServerErrorTracker>();
            foreach (int group in groupIds)
            {
                SaveGroup(group, serverErrors);
            }
            ServerErrorTracker.ThrowIfErrors(serverErrors, false);
        }

        internal virtual void SaveGroup(int groupId, List<ServerErrorTracker> errors)
        {
        }

        /// <summary>
        /// The base returns null; types that can be created override this to create the object and
        /// return its key.
        /// </summary>
        internal virtual TypedKeyBase SaveNewObject()
        {
            return null;
        }

        /// <summary>
        /// Clears the group's dirty bit and tells its bound children they were saved; the loaded
        /// flag is not changed.
        /// </summary>
        protected virtual void OnGroupSaved(int groupId)
        {
            SetGroupDirty(groupId, false);
            PropagateActionToGroup(groupId, delegate(IProperty child) { child.NotifySaved(groupId); });
        }

        /// <summary>
        /// Child properties report edits here, which marks the whole group dirty.
        /// </summary>
        void IPropertyParent.NotifyGroupModified(int propertyGroup)
        {
            this.OnGroupModified(propertyGroup);
	    	}
        
        /// <summary>
        /// Child properties report reads here, which can trigger a lazy load of the group.
        /// </summary>
        void IPropertyParent.NotifyGroupAccessed(int propertyGroup)
        {
            this.OnGroupAccessed(propertyGroup);
        }
        
        /// <summary>
        /// Multi-group children report reads here, so the default group is loaded when none of
        /// their groups is present.
        /// </summary>
        void IPropertyParent.NotifyAnyGroupAccessed(int propertyGroup, int defaultGroup)
        {
            this.OnAnyGroupAccessed(propertyGroup, defaultGroup);
        }

		KeyedObject IPropertyParent.GetKeyedObject()
		{
			return this;
		}

        internal Flags LoadedGroups
        {
            get { return m_groupLoadedFlags; }
        }

        internal Flags DirtyGroups
        {
            get { return m_groupDirtyFlags; }
        }

        public virtual Boolean IsNew 
        { 
            get { return m_isNewObject; }
            internal set { m_isNewObject = value; }
        }

        /// <summary>
        /// Zero names no group and is rejected. Otherwise the result is true only if every
        /// requested group is loaded.
        /// </summary>
        public virtual bool ArePropertyGroupsLoaded(int propertyGroupIds)
        {
            if (propertyGroupIds == 0)
            {
                throw new ArgumentException(LocalisedStrings.GetString("ERROR_INVALID_ARGUMENT", "propertyGroupIds"), "propertyGroupIds");
            }
            return m_groupLoadedFlags.AreTrue(propertyGroupIds);
        }

        internal Flags CurrentlyLoadingGroups
        {
            // The internal setter lets other code replace the in-flight set that guards against
            // recursive loads.
            get { return m_currentlyLoadingGroups; }
            set { m_currentlyLoadingGroups = value; }
        }

        /// <summary>
        /// Copies property by property from a source of exactly the same type. Unsupported and
        /// NoCopy properties, including inherited NoCopy attributes, are skipped. An IProperty
        /// child copies the source's value into its own existing instance, and a null child is left
        /// alone. Simple properties go through a public setter, and read-only ones are skipped.
        /// </summary>
        public virtual void CopyFrom([MarshalAs(UnmanagedType.IDispatch)] KeyedObject source)
        {
            if (source == null)
            {
                throw new ArgumentNullException();
            }
            if (source.GetType() != m_type)
            {
                throw new ArgumentException();
            }

            foreach (PropertyInfo pi in m_metadata.PropertyGroupInfo.PropertyInfo.Keys)
            {
                if (!IsSupported(pi))
                    continue;
                if (pi.GetCustomAttributes(typeof(NoCopyAttribute), true).Length > 0)
                {
                    continue;
                }
                if (pi.PropertyType.GetInterface("IProperty") != null)
                {
                    IProperty newProp = (IProperty)pi.GetValue(this, new object[] { });
                    if (newProp != null)
                        newProp.CopyFrom(pi.GetValue(source, new object[] { }));
                }
                else
                {
                    MethodInfo setMethod = pi.GetSetMethod(false);
                    if (setMethod != null)
                        setMethod.Invoke(this, new object[] { pi.GetValue(source, new object[] { }) });
                }
            }
            return;
        }

        /// <summary>
        /// Hack to serialize an object.  Note that we cannot use the existing
        /// serialization as we need to make sure that we don't serialize the
        /// object's connection to the farm.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        internal static KeyedObject Clone(KeyedObject o)
        {
            // Round-trips the object through a BinaryFormatter in memory, so the copy is built by
            // the deserialization constructor and has no farm connection.
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            bf.Serialize(ms, o);
            ms.Seek(0, SeekOrigin.Begin);
            object o2 = bf.Deserialize(ms);
            return (KeyedObject) o2;
        }

        /// <summary>
        /// Clones, reattaches this object's connection, and only then calls Initialise to rebuild
        /// metadata and child bindings on the copy.
        /// </summary>
        internal virtual KeyedObject CloneObj()
        {
            KeyedObject localObj = KeyedObject.Clone(this);
			localObj.FarmConnection = this.FarmConnection;
			localObj.Initialise();
            return localObj;
        }
        #endregion

        #region COM Interop

        #region IKeyedObject Members

        void ComInterop.IKeyedObject.Load(bool refresh)
		{
			// COM calls are forwarded to members found by name through ComInvokeHelper. Renaming a
			// target member breaks these calls at run time, not at compile time.
			ComInterop.ComInvokeHelper.InvokeMethod(this, "Load", new object[] { refresh });
		}

        void ComInterop.IKeyedObject.LoadPropertyGroups(int groupid, bool refresh)
		{
			ComInterop.ComInvokeHelper.InvokeMethod(this, "LoadPropertyGroups", new object[] { groupid, refresh });
		}

        void ComInterop.IKeyedObject.Refresh()
		{
			ComInterop.ComInvokeHelper.InvokeMethod(this, "Refresh", new object[] { });
		}

        void ComInterop.IKeyedObject.Save()
		{
			ComInterop.ComInvokeHelper.InvokeMethod(this, "Save", new object[] { });
		}

        void ComInterop.IKeyedObject.Delete()
		{
			ComInterop.ComInvokeHelper.InvokeMethod(this, "Delete", new object[] { });
		}

        string ComInterop.IKeyedObject.GetStringProp(string propertyName)
        {
			// Property getters and setters for COM are also resolved by name, and the generic
			// argument picks the value type to return or pass.
			return ComInterop.ComInvokeHelper.InvokeGetProp<string>(this, propertyName);
        }

        void ComInterop.IKeyedObject.SetStringProp(string propertyName, string value)
        {
			ComInterop.ComInvokeHelper.InvokeSetProp<string>(this, propertyName, value);
        }

        int ComInterop.IKeyedObject.GetInt32Prop(string propertyName)
        {
			return ComInterop.ComInvokeHelper.InvokeGetProp<Int32>(this, propertyName);
        }

        void ComInterop.IKeyedObject.SetInt32Prop(string propertyName, int value)
        {
			ComInterop.ComInvokeHelper.InvokeSetProp<Int32>(this, propertyName, value);
        }

        long ComInterop.IKeyedObject.GetInt64Prop(string propertyName)
        {
			return ComInterop.ComInvokeHelper.InvokeGetProp<Int64>(this, propertyName);
        }

        bool ComInterop.IKeyedObject.GetBoolProp(string propertyName)
        {
			return ComInterop.ComInvokeHelper.InvokeGetProp<bool>(this, propertyName);
        }

        void ComInterop.IKeyedObject.SetBoolProp(string propertyName, bool value)
        {
			ComInterop.ComInvokeHelper.InvokeSetProp<bool>(this, propertyName, value);
        }

        object ComInterop.IKeyedObject.GetVarProp(string propertyName)
        {
			return ComInterop.ComInvokeHelper.InvokeGetProp<object>(this, propertyName);
        }

        void ComInterop.IKeyedObject.SetVarProp(string propertyName, object value)
        {
			ComInterop.ComInvokeHelper.InvokeSetProp<object>(this, propertyName, value);
        }

        ComInterop.IStringCollection ComInterop.IKeyedObject.GetStringCollProp(string propertyName)
        {
			return ComInterop.ComInvokeHelper.InvokeGetProp<ComInterop.IStringCollection>(this, propertyName);
		}

        object ComInterop.IKeyedObject.GetInt32CollProp(string propertyName)
        {
			// Returned as a plain object, not a typed collection interface.
			return ComInterop.ComInvokeHelper.InvokeGetProp<object>(this, propertyName);
        }

        ComInterop.IPropertyObject ComInterop.IKeyedObject.GetObjectProp(string propertyName)
        {
			return ComInterop.ComInvokeHelper.InvokeGetProp<ComInterop.IPropertyObject>(this, propertyName);
        }

		ComInterop.IPropertyObjectCollection ComInterop.IKeyedObject.GetObjectCollProp(string propertyName)
		{
			return ComInterop.ComInvokeHelper.InvokeGetProp<ComInterop.IPropertyObjectCollection>(this, propertyName);
		}

        ComInterop.IValueCollection ComInterop.IKeyedObject.GetValueCollProp(string propertyName)
        {
			return ComInterop.ComInvokeHelper.InvokeGetProp<ComInterop.IValueCollection>(this, propertyName);
		}

        object ComInterop.IKeyedObject.ExecMethod(string methodName, params object[] args)
        {
			// Invokes any method named by the COM caller, with the given arguments, through the
			// same helper.
			return ComInterop.ComInvokeHelper.InvokeMethod(this, methodName, args);
        }

        string ComInterop.IKeyedObject.FarmKey
        {
            get 
            {
                // Same value as the public FarmKey, exposed through the COM interface.
                return TypedKeyBase.NullableToString(m_farmKey); 
            }
        }

        object ComInterop.IKeyedObject.FarmConnection
        {
            get
            {
                // Exposed to COM as a plain object.
                return m_farmConnection;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// The callback type PropagateActionToGroup runs once for each bound child in a group.
        /// </summary>
        internal delegate void ChildActionDelegate(IProperty child);
    }
}
