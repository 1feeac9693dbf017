/*
 * Builds and caches, per type, reflection data on the public instance properties of KeyedObject
 * and PropertyObject subclasses. One shared instance keeps a dictionary per base kind; each Get
 * method validates the type, reflects it under a lock on that dictionary on first request, and
 * returns the stored entry afterwards. Each property is filed into numbered groups taken from its
 * PropertyGroupAttribute bits, and within a group as a child property, whose type implements an
 * interface named IProperty, or as a leaf.
 */
namespace Obrotro.CpsSdk.Framework
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Obrotro.CpsSdk.Base;

    internal class ReflectionCache
    {
        public class PropertyObjectInfo
        {
            public ObjectPropertyGroupInfo PropertyGroupInfo;
        }

        public class KeyedObjectInfo
        {
            public ObjectPropertyGroupInfo PropertyGroupInfo;
        }
        
        /// <summary>
        /// Shared result for both kinds: properties by name, each property's group bits and default
        /// group, each group key's property lists, and the union of all group bits seen.
        /// </summary>
        public class ObjectPropertyGroupInfo
        {
            public Dictionary<string, PropertyInfo> PropertyNames = new Dictionary<string, PropertyInfo>();
            public Dictionary<PropertyInfo, PropertyInfoEx> PropertyInfo = new Dictionary<PropertyInfo, PropertyInfoEx>();
            public Dictionary<int, PropertyGroupInfo> GroupInfo = new Dictionary<int, PropertyGroupInfo>();
            public Flags GroupFlags = Flags.Empty;
        }

        public class PropertyGroupInfo
        {
            public List<PropertyInfo> ChildProperties = new List<PropertyInfo>();
            public List<PropertyInfo> LeafProperties = new List<PropertyInfo>();
        }

        public class PropertyInfoEx
        {
            public Flags GroupId;
            public Flags DefaultGroupId;

            public PropertyInfoEx(int groupId, int defaultGroup)
            {
                GroupId = groupId;
                DefaultGroupId = defaultGroup;
            }
        }

        private static ReflectionCache c_reflectionCache = new ReflectionCache();
        internal static ReflectionCache Instance
        {
            get { return c_reflectionCache; }
        }

        private Dictionary<Type, KeyedObjectInfo> m_keyedObjectInfos = new Dictionary<Type, KeyedObjectInfo>();
        private Dictionary<Type, PropertyObjectInfo> m_propertyObjectInfos = new Dictionary<Type, PropertyObjectInfo>();

        private ReflectionCache()
        {
        }

        internal KeyedObjectInfo GetKeyedObjectInfo(Type t)
        {
            // IsSubclassOf is false for KeyedObject itself, so only derived types pass; a null or
            // unrelated type throws ArgumentException.
            if (t == null || !t.IsSubclassOf(typeof(KeyedObject)))
            {
                throw new ArgumentException();
            }
            KeyedObjectInfo result;
            // Holding the lock through reflection means concurrent first requests for one type
            // reflect it only once.
            lock (m_keyedObjectInfos)
            {
                if (!m_keyedObjectInfos.ContainsKey(t))
                {
                    ReflectKeyedObject(t);
                }
                result = m_keyedObjectInfos[t];
            }
            return result;
        }

        internal PropertyObjectInfo GetPropertyObjectInfo(Type t)
        {
            if (t == null || !t.IsSubclassOf(typeof(PropertyObject)))
            {
                throw new ArgumentException();
            }
            PropertyObjectInfo result;
            lock (m_propertyObjectInfos)
            {
                if (!m_propertyObjectInfos.ContainsKey(t))
                {
                    ReflectPropertyObject(t);
                }
                result = m_propertyObjectInfos[t];
            }
            return result;
        }

        private void ReflectKeyedObject(Type t)
        {
            KeyedObjectInfo koInfo = new KeyedObjectInfo();
            koInfo.PropertyGroupInfo = ReflectObjectPropertyGroupInfo(t);
            m_keyedObjectInfos.Add(t, koInfo);
        }

        private void ReflectPropertyObject(Type t)
        {
            PropertyObjectInfo poInfo = new PropertyObjectInfo();
            poInfo.PropertyGroupInfo = ReflectObjectPropertyGroupInfo(t);
            m_propertyObjectInfos.Add(t, poInfo);
        }

        private static ObjectPropertyGroupInfo ReflectObjectPropertyGroupInfo(Type t)
        {
            ObjectPropertyGroupInfo koInfo = new ObjectPropertyGroupInfo();
            foreach (PropertyInfo prop in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // This KeyedObject check also runs when a PropertyObject type is reflected.
                if (prop.DeclaringType != typeof(KeyedObject))
                {
                    koInfo.PropertyNames.Add(prop.Name, prop);
                    int defaultGroup;
                    Flags groups = GetPropertyGroup(prop, 0, out defaultGroup);
                    // GroupFlags is a field of a class, so SetTrue updates the stored struct
                    // rather than a copy.
                    koInfo.GroupFlags.SetTrue(groups);
                    // Ungrouped properties go under key 0; attributes with GroupId 1 and 4 give
                    // groups 5, filing the property under keys 1 and 4.
                    if (groups.IsEmpty())
                    {
                        AddPropertyToGroupInfo(koInfo, 0, prop);
                    }
                    else
                    {
                        foreach (int group in groups)
                        {
                            AddPropertyToGroupInfo(koInfo, group, prop);
                        }
                    }
                    // defaultGroup is -1 when the property carries no group attribute.
                    koInfo.PropertyInfo.Add(prop, new PropertyInfoEx(groups, defaultGroup));
                }
            }
            return koInfo;
        }

        private static void AddPropertyToGroupInfo(ObjectPropertyGroupInfo info, int groupId, PropertyInfo prop)
        {
            if (!info.GroupInfo.ContainsKey(groupId))
            {
                info.GroupInfo[groupId] = new PropertyGroupInfo();
            }
            bool noBind = prop.GetCustomAttributes(typeof(NoBindAttribute), true).Length > 0;
            // The interface is matched by name through GetInterface; NoBindAttribute, looked up
            // including inherited declarations, forces the property into the leaves.
            if (!noBind && prop.PropertyType.GetInterface("IProperty") != null)
            {
                info.GroupInfo[groupId].ChildProperties.Add(prop);
            }
            else
            {
                info.GroupInfo[groupId].LeafProperties.Add(prop);
            }
        }

        /// <summary>
        /// ORs each attribute's GroupId into defaultId. defaultGroup takes the first attribute's
        /// GroupId, then each later attribute marked Default overwrites it, so the last such one
        /// wins. A GroupId holding several bits files the property under each bit separately.
        /// </summary>
        private static int GetPropertyGroup(PropertyInfo prop, int defaultId, out int defaultGroup)
        {
            int groups = defaultId;
            defaultGroup = -1;
            object[] attributes = prop.GetCustomAttributes(typeof(PropertyGroupAttribute), false);
            foreach (PropertyGroupAttribute attrib in attributes)
            {
                groups |= attrib.GroupId;
                if (attrib.Default || defaultGroup == -1)
                {
                    defaultGroup = attrib.GroupId;
                }
            }
            return groups;
        }
    }
}
