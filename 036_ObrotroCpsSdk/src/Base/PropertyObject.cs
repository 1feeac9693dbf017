/*
 * Gives settable objects change tracking, with group-aware notices passed up a chain of
 * IPropertyParent links to a KeyedObject. A type whose metadata declares group flags is a grouped
 * object: its dirty state is read from the keyed object's DirtyGroups, and each property reports
 * its own group. Any other object keeps a local dirty flag and reports changes under the group id
 * it was bound in. Bind records child IProperty values per group in m_boundProperties, which
 * NotifyLoaded, NotifyUnloaded and NotifySaved then walk before clearing the group's dirty
 * entries. Serialisation and COM access go to helper classes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Obrotro.CpsSdk.Framework;
using Obrotro.CpsSdk.ComInterop;
using Obrotro.CpsSdk.Localisation;
using static Obrotro.CpsSdk.Framework.ReflectionCache;

namespace Obrotro.CpsSdk.Base
{
    /// <summary>
    /// Base class for CPSSDK mutable objects that support change tracking, group-centric
    /// property access, strongly-typed collections, serialisation and deserialisation.
    /// </summary>
    [Serializable]
    public abstract class PropertyObject : IProperty, IPropertyParent, IPropertyObject, ISerializable
    {

        /// <summary>
        /// Not serialised; the deserialising constructor chains to the default one, which looks it
        /// up again before any fields are restored.
        /// </summary>
        [NonSerialized]
        private readonly PropertyObjectInfo m_metadata;

        private IPropertyParent m_parent = null;

        private Boolean m_dirty = false;            // if no parent/grouped, we hold the dirty state.
                                                    // otherwise, the IsDirty implementation links into the parent's DirtyGroups.

        private int m_containingGroupId;            // if bound, this is the group ID whose jurisdiction we are
                                                    // in

        /// <summary>
        /// For all bound objects, parent keeps track of what properties are dirty, not the group ID.
        /// We get the group IDs through metadata with this keyed on property name.
        /// </summary>
        private Dictionary<String, Object> m_dirtyProperties = new Dictionary<String, Object>();

        /// <summary>
        /// The items loaded by the last time the group was refreshed. The property name is the
        /// key, while the property value is the *IProperty*.
        /// </summary>
        private Dictionary<String, IProperty> m_boundProperties = new Dictionary<String, IProperty>();

        /// <summary>
        /// Constructor.
        /// </summary>
        protected PropertyObject()
        {
            // Keyed by the runtime type, so each subclass gets its own group and property
            // metadata.
            m_metadata = ReflectionCache.Instance.GetPropertyObjectInfo(this.GetType());
        }

        #region Serialization Support

        protected PropertyObject(SerializationInfo info, StreamingContext context)
            : this()
        {
            // Runs after this() has filled m_metadata, which the serialisation helper can then
            // rely on.
            Serialisation.SetObjectData(this, info, context);
        }

        [ComVisible(false)]
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Serialisation.GetObjectData(this, info, context);
        }

        #endregion 

        #region Implementation of IProperty

        void IProperty.NotifyLoaded(Int32 groupId)
        {
            // Children are notified first; after that, this object's own dirty entries for the
            // group's leaf properties are dropped.
            PropagateActionToGroup(groupId, delegate(IProperty child) { child.NotifyLoaded(groupId); });

            // other clear (since we're no longer dirty)
            foreach (PropertyInfo propInfo in GetLeafPropertiesInGroup(groupId))
            {
                m_dirtyProperties.Remove(propInfo.Name);
            }

            // A grouped object keeps no local flag; its IsDirty is read from the keyed object's
            // DirtyGroups.
            if (!IsGroupedObject)
            {
                m_dirty = false;
            }
        }

        void IProperty.NotifyUnloaded(Int32 groupId)
        {
            // Same sequence as NotifyLoaded; for an ungrouped object the leaf set is always that
            // of group 0, whatever groupId is passed.
            PropagateActionToGroup(groupId, delegate(IProperty child) { child.NotifyUnloaded(groupId); });

            // other clear (since we're no longer dirty)
            foreach (PropertyInfo propInfo in GetLeafPropertiesInGroup(groupId))
            {
                m_dirtyProperties.Remove(propInfo.Name);
            }

            if (!IsGroupedObject)
            {
                m_dirty = false;
            }
        }

        void IProperty.NotifySaved(Int32 groupId)
        {
            PropagateActionToGroup(groupId, delegate(IProperty child) { child.NotifySaved(groupId); });

            // other clear (since we're no longer dirty)
            foreach (PropertyInfo propInfo in GetLeafPropertiesInGroup(groupId))
            {
                m_dirtyProperties.Remove(propInfo.Name);
            }

            if (!IsGroupedObject)
            {
                m_dirty = false;
            }
        }

        void IProperty.CopyFrom(object source)
        {
            if (source == null)
            {
                throw new ArgumentNullException();
            }

            // Types must match exactly, so each of this type's reflected properties can be read
            // from source.
            if (source.GetType() != this.GetType())
            {
                throw new ArgumentException(LocalisedStrings.GetString("ERROR_SOURCE_TYPE_NOT_SAME"));
            }

            foreach (PropertyInfo sourceProp in this.m_metadata.PropertyGroupInfo.PropertyInfo.Keys)
            {
                if (!this.IsSupported(sourceProp))
                {
                    continue;
                }

                // Properties marked NoCopy, including through inherited attributes, keep their
                // current value.
                if (sourceProp.GetCustomAttributes(typeof(NoCopyAttribute), true).Length > 0)
                {
                    continue;
                }

                // If the property is IProperty, try to recursively copy. if not, at least assign the reference (only works on latest).

                if (sourceProp.PropertyType.GetInterface("IProperty") != null)
                {
                    // The existing child on this object receives the copy; when that child is null
                    // the property is skipped, not assigned. GetInterface matches the interface by
                    // name.
                    IProperty targetProp = (IProperty)sourceProp.GetValue(this, new Object[0]);

                    if (targetProp != null)
                    {
                        targetProp.CopyFrom(sourceProp.GetValue(source, new Object[0]));
                    }
                }
                else
                {
                    // Only a public setter is used; a property without one is skipped.
                    MethodInfo sourceSetter = sourceProp.GetSetMethod(false);

                    // Assign all WRITEABLE non-IProperty sourceProps.
                    // ModificationMonitor will follow and take care of tracking things.
                    if (sourceSetter != null)
                    {
                        sourceSetter.Invoke(this, new Object[] { sourceProp.GetValue(source, new Object[0]) });
                    }
                }
            }
        }

        void IProperty.Bind(Int32 groupId, IPropertyParent parent)
        {
            m_parent = parent;

            // Only ungrouped objects store the group, since OnModified reports under it; a grouped
            // object reports each property's own group instead.
            if (!this.IsGroupedObject)
            {
                m_containingGroupId = groupId;
            }

            this.BindChildProperties(groupId);
        }

        void IProperty.Unbind(Int32 groupId)
        {
            // A grouped object keeps its parent here; only UnbindAsGroupedObject clears it.
            if (!this.IsGroupedObject)
            {
                m_parent = null;
                m_containingGroupId = 0;
            }

            this.UnbindChildProperties(groupId);
        }

        internal virtual void BindChildProperties(Int32 groupId)
        {
            foreach (PropertyInfo childProp in this.GetChildPropertiesInGroup(groupId))
            {
                if (!this.IsSupported(childProp))
                {
                    continue;
                }

                // Null values are recorded too, so the name exists in m_boundProperties but no
                // child is bound.
                IProperty boundProperty = (IProperty) childProp.GetValue(this, null);

                if (boundProperty != null)
                {
                    boundProperty.Bind(groupId, this);
                }

                m_boundProperties[childProp.Name] = boundProperty;
            }
        }

        internal virtual void UnbindChildProperties(Int32 groupId)
        {
            foreach (PropertyInfo childProp in this.GetChildPropertiesInGroup(groupId))
            {
                if (!this.IsSupported(childProp))
                {
                    continue;
                }

                IProperty boundProperty;

                if (m_boundProperties.TryGetValue(childProp.Name, out boundProperty))
                {
                    if (boundProperty != null)
                    {
                        boundProperty.Unbind(groupId);
                    }
                }

                // remove the bindings if we're about to release them
                if (m_metadata.PropertyGroupInfo.PropertyInfo[childProp].GroupId.IsSingle)
                {
                    // Entries for properties in several groups stay in the map, so unbinding one
                    // of their groups leaves them reachable for calls about the others.
                    m_boundProperties.Remove(childProp.Name);
                }
            }
        }

        internal virtual void PropagateActionToGroup(Int32 groupId, ChildActionDelegate action)
        {
            // Only properties recorded by an earlier Bind and holding a non-null value receive the
            // action; any property never bound is passed over.
            foreach (PropertyInfo p in this.GetChildPropertiesInGroup(groupId))
            {
                // don't bind nor refresh unknown objects
                if (!IsSupported(p))
                {
                    continue;
                }

                IProperty childProperty;

                // Only set the bound property if it exists
                if (this.m_boundProperties.TryGetValue(p.Name, out childProperty))
                {
                    if (childProperty != null)
                    {
                        action(childProperty);
                    }
                }
            }
        }

        /// <summary>
        /// Is the specified reflected property to be included in the Binding/Refresh/Commit/Discard calls?
        /// </summary>
        /// <returns>True if the property should be tracked, False if it should be ignored.</returns>
        protected virtual Boolean IsSupported(PropertyInfo prop)
        {
            // An override returning false keeps the property out of binding, notification
            // propagation and CopyFrom.
            return true;
        }

        #endregion

        #region Implementation of IPropertyObject

        public virtual void CopyFrom([MarshalAs(UnmanagedType.IDispatch)] PropertyObject source)
        {
            ((IProperty) this).CopyFrom(source);
        }

        #endregion

        #region Implementation of IPropertyParent

        public virtual KeyedObject GetKeyedObject()
        {
            // Calls the explicit IPropertyParent implementation below, which walks the parent
            // chain.
            return ((IPropertyParent) this).GetKeyedObject();
        }

        #endregion

        internal Boolean IsPropertyDirty(String propertyName)
        {
            // For a plain property, dirtiness means its name was recorded by OnPropertyModified.
            // For an IProperty-typed one it is the bound child's own IsDirty, and false when the
            // child is unbound or null.
            PropertyInfo prop = this.m_metadata.PropertyGroupInfo.PropertyNames[propertyName];

            if (prop.PropertyType.GetInterface("IProperty") == null)
            {
                return this.m_dirtyProperties.ContainsKey(propertyName);
            }
            IProperty boundProperty;

            if (!this.m_boundProperties.TryGetValue(propertyName, out boundProperty) || boundProperty == null)
            {
                return false;
            }

            return boundProperty.IsDirty;
        }

        #region Dirty Properties/Tracking

        /// <summary>
        /// Is this object dirty?
        /// </summary>
        public Boolean IsDirty
        {
            get
            {
                if (IsGroupedObject)
                {
                    // True when any bit overlaps: DirtyGroups 0b0101 and this type's flags 0b0110
                    // AND to 0b0100, so the object is dirty. It needs a bound parent chain.
                    return ((Int32) m_parent.GetKeyedObject().DirtyGroups & (Int32) m_metadata.PropertyGroupInfo.GroupFlags) > 0;
                }
                else
                {
                    return m_dirty;
                }
            }
        }

        internal IPropertyParent Parent
        {
            get
            {
                return m_parent;
            }
        }

        private void OnModified()
        {
            // Reached only for ungrouped objects, where IsDirty is m_dirty. Only the change from
            // clean to dirty notifies the parent, so repeated edits send a single notice under
            // ContainingGroupId.
            bool wasDirty = IsDirty;

            m_dirty = true;

            if (!wasDirty)
            {
                OnGroupModified(this.ContainingGroupId);
            }
        }

        private void OnGroupModified(Int32 groupId)
        {
            if (m_parent != null)
            {
                m_parent.NotifyGroupModified(groupId);
            }
        }

        protected virtual void OnPropertyModified(String propertyName)
        {
            // The dictionary serves as a set of names; the stored value is always null.
            m_dirtyProperties[propertyName] = null;

            if (IsGroupedObject)
            {
                PropertyInfo propInfo = m_metadata.PropertyGroupInfo.PropertyNames[propertyName];

                // A grouped object notifies the parent on every modification, not just the first,
                // using the group of that property.
                Int32 targetGroup = (Int32) m_metadata.PropertyGroupInfo.PropertyInfo[propInfo].GroupId;

                OnGroupModified(targetGroup);
            }
            else
            {
                OnModified();
            }
        }

        private void OnGroupAccessed(Int32 groupId)
        {
            if (m_parent != null)
            {
                m_parent.NotifyGroupAccessed(groupId);
            }
        }

        private void OnAnyGroupAccessed(Int32 groupId, Int32 defaultGroup)
        {
            if (m_parent != null)
            {
                m_parent.NotifyAnyGroupAccessed(groupId, defaultGroup);
            }
        }

        protected virtual void OnPropertyAccessed(String propertyName)
        {
            // Ungrouped objects report no access. A single-group property reports its group, and a
            // multi-group plain property reports its groups plus the default. A multi-group
            // IProperty reports nothing here.
            if (IsGroupedObject)
            {
                PropertyInfo propInfo = m_metadata.PropertyGroupInfo.PropertyNames[propertyName];

                PropertyInfoEx propertyInfoEx = m_metadata.PropertyGroupInfo.PropertyInfo[propInfo];
                Int32 targetGroup = (Int32) propertyInfoEx.GroupId;

                if (propertyInfoEx.GroupId.IsSingle)
                {
                    OnGroupAccessed(targetGroup);
                }
                else if (propInfo.PropertyType.GetInterface("IProperty") == null)
                {
                    OnAnyGroupAccessed(targetGroup, (Int32) propertyInfoEx.DefaultGroupId);
                }
            }
        }

        #endregion

        #region Metadata methods

        /// <summary>
        /// Returns the parent's group we are in (or if we're the parent of a group, the specified group)
        /// </summary>
        private Int32 ContainingGroupId
        {
            get
            {
                return m_containingGroupId;
            }
        }

        private ICollection<PropertyInfo> GetChildPropertiesInGroup(Int32 groupId)
        {
            // An ungrouped object keeps all its properties under group 0, so the groupId passed in
            // is ignored; the leaf lookup below follows the same rule.
            if (IsGroupedObject)
            {
                return m_metadata.PropertyGroupInfo.GroupInfo[groupId].ChildProperties;
            }
            else
            {
                return m_metadata.PropertyGroupInfo.GroupInfo[0].ChildProperties;
            }
        }

        private ICollection<PropertyInfo> GetLeafPropertiesInGroup(Int32 groupId)
        {
            if (IsGroupedObject)
            {
                return m_metadata.PropertyGroupInfo.GroupInfo[groupId].LeafProperties;
            }
            else
            {
                return m_metadata.PropertyGroupInfo.GroupInfo[0].LeafProperties;
            }
        }

        #endregion

        #region Implementation of IPropertyParent

        void IPropertyParent.NotifyGroupModified(Int32 propertyGroup)
        {
            // For a grouped object, a child's change is passed upward with its group. An ungrouped
            // object treats it as its own change and reports under its containing group instead of
            // propertyGroup.
            if (IsGroupedObject)
            {
                OnGroupModified(propertyGroup);
            }
            else
            {
                OnModified();
            }
        }

        void IPropertyParent.NotifyGroupAccessed(Int32 propertyGroup)
        {
            OnGroupAccessed(propertyGroup);
        }

        void IPropertyParent.NotifyAnyGroupAccessed(Int32 propertyGroup, Int32 defaultGroup)
        {
            OnAnyGroupAccessed(propertyGroup, defaultGroup);
        }

        KeyedObject IPropertyParent.GetKeyedObject()
        {
            // Each level forwards to its parent until one returns the keyed object; a level with
            // no parent throws InvalidOperationException.
            ThrowIfNotBound();

            return m_parent.GetKeyedObject();
        }

        private void ThrowIfNotBound()
        {
            if (m_parent == null)
            {
                throw new InvalidOperationException(LocalisedStrings.GetString("ERROR_UNBOUND_OBJECT"));
            }
        }

        #endregion

        #region Normal Property Object (with groups)

        /// <summary>
        /// Checks if this contains property group members (mandatory).
        /// </summary>
        internal Boolean IsGroupedObject
        {
            get
            {
                // Grouped means the metadata declares at least one group flag.
                return !m_metadata.PropertyGroupInfo.GroupFlags.IsEmpty();
            }
        }

        internal void BindAsGroupedObject(IPropertyParent parent)
        {
            m_parent = parent;

            // Bind all of its child property objects if they exist.                     
            foreach (PropertyInfo prop in this.m_metadata.PropertyGroupInfo.PropertyInfo.Keys)
            {
                Flags propInGroup = this.m_metadata.PropertyGroupInfo.PropertyInfo[prop].GroupId;

                // Only PropertyObject-typed properties that belong to more than one group are
                // bound this way; single-group and group-less ones are skipped.
                if (!typeof(PropertyObject).IsAssignableFrom(prop.PropertyType) || propInGroup.IsSingle || (propInGroup == (Flags) 0))
                {
                    continue;
                }

                PropertyObject propertyObject = (PropertyObject) prop.GetValue(this, new Object[0]);

                if (propertyObject != null)
                {
                    // Recursing with this object as parent chains nested grouped objects up to the
                    // same keyed object.
                    propertyObject.BindAsGroupedObject(this);
                }
            }
        }

        internal void UnbindAsGroupedObject()
        {
            // Only this object's parent is cleared; grouped children bound by BindAsGroupedObject
            // still point at this object.
            m_parent = null;
        }

        #endregion

        #region Implementation of IPropertyObject

        String IPropertyObject.GetStringProp(String propertyName)
        {
            // Each typed accessor below resolves the named member on this object at run time
            // through ComInvokeHelper; the generic argument is the type read or written.
            return ComInvokeHelper.InvokeGetProp<String>(this, propertyName);
        }

        Int32 IPropertyObject.GetInt32Prop(String propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<Int32>(this, propertyName);
        }

        Int64 IPropertyObject.GetInt64Prop(String propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<Int64>(this, propertyName);
        }

        Boolean IPropertyObject.GetBoolProp(String propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<Boolean>(this, propertyName);
        }

        Object IPropertyObject.GetVarProp(String propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<Object>(this, propertyName);
        }

        void IPropertyObject.SetVarProp(String propertyName, Object value)
        {
            ComInvokeHelper.InvokeSetProp<Object>(this, propertyName, value);
        }

        IStringCollection IPropertyObject.GetStringCollProp(String propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IStringCollection>(this, propertyName);
        }

        Object IPropertyObject.GetInt32CollProp(String propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<Object>(this, propertyName);
        }

        IPropertyObject IPropertyObject.GetObjectProp(String propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IPropertyObject>(this, propertyName);
        }

        void IPropertyObject.SetStringProp(String propertyName, String value)
        {
            ComInvokeHelper.InvokeSetProp<String>(this, propertyName, value);
        }

        void IPropertyObject.SetInt32Prop(String propertyName, Int32 value)
        {
            ComInvokeHelper.InvokeSetProp<Int32>(this, propertyName, value);
        }

        void IPropertyObject.SetBoolProp(String propertyName, Boolean value)
        {
            ComInvokeHelper.InvokeSetProp<Boolean>(this, propertyName, value);
        }

        IPropertyObjectCollection IPropertyObject.GetObjectCollProp(String propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IPropertyObjectCollection>(this, propertyName);
        }

        IValueCollection IPropertyObject.GetValueCollProp(String propertyName)
        {
            return ComInvokeHelper.InvokeGetProp<IValueCollection>(this, propertyName);
        }

        Object IPropertyObject.ExecMethod(String methodName, params Object[] args)
        {
            return ComInvokeHelper.InvokeMethod(this, methodName, args);
        }

        #endregion

        /// <summary>
        /// Callback that PropagateActionToGroup applies to each bound, non-null child.
        /// </summary>
        internal delegate void ChildActionDelegate(IProperty child);
    }
}
