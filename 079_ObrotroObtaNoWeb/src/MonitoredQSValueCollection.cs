/*
 * Two typed wrappers over NameObjectCollectionBase. The outer collection maps a name to an inner
 * collection, and the inner one maps a name to a MonitoredQSValue, giving a two-level lookup of
 * monitored values. Each member only forwards to the matching protected base method and casts the
 * result. Both classes keep the base's serialization through their protected constructors.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.Serialization;

namespace Obrotro.ObtaNo.Web
{
    [Serializable]
    public class MonitoredQSValueMultiCollection : NameObjectCollectionBase
    {
        /// <summary>
        /// The base's default key comparison is case-insensitive, so "Id" and "ID" name the same
        /// entry.
        /// </summary>
        public MonitoredQSValueMultiCollection()
        {
        }

        /// <summary>
        /// Lets the serializer rebuild the entries that the base class stored.
        /// </summary>
        protected MonitoredQSValueMultiCollection(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public MonitoredQSValueCollection this[string name]
        {
            // Returns null for a missing name; when names are duplicated, the first entry wins.
            get { return (MonitoredQSValueCollection)BaseGet(name); }
        }

        public MonitoredQSValueCollection this[int index]
        {
            // An index outside the collection throws from the base.
            get { return (MonitoredQSValueCollection)BaseGet(index); }
        }

        public string[] AllKeys
        {
            get
            {
                return BaseGetAllKeys();
            }
        }

        public MonitoredQSValueCollection[] AllValues
        {
            get
            {
                // The element type is found by its full name; if that name no longer resolves,
                // GetType returns null and the base call throws.
                return (MonitoredQSValueCollection[])BaseGetAllValues(Type.GetType("Obrotro.ObtaNo.Web.MonitoredQSValueCollection"));
            }
        }

        public bool HasKeys
        {
            get
            {
                return BaseHasKeys();
            }
        }

        public void Add(string name, MonitoredQSValueCollection value)
        {
            // Adding a name that already exists adds a second entry rather than replacing the
            // first; Set replaces instead.
            BaseAdd(name, value);
        }

        public void Clear()
        {
            BaseClear();
        }

        public void Remove(string name)
        {
            BaseRemove(name);
        }

        public void RemoveAt(int index)
        {
            BaseRemoveAt(index);
        }

        public void Set(int index, MonitoredQSValueCollection value)
        {
            BaseSet(index, value);
        }

        public void Set(string name, MonitoredQSValueCollection value)
        {
            // Replaces the first entry with that name, or adds a new entry when the name is
            // absent.
            BaseSet(name, value);
        }
    }

    [Serializable]
    public class MonitoredQSValueCollection : NameObjectCollectionBase
    {
        public MonitoredQSValueCollection()
        {
        }

        protected MonitoredQSValueCollection(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public MonitoredQSValue this[string name]
        {
            get { return (MonitoredQSValue)BaseGet(name); }
        }

        public MonitoredQSValue this[int index]
        {
            get { return (MonitoredQSValue)BaseGet(index); }
        }

        public string[] AllKeys
        {
            get
            {
                return BaseGetAllKeys();
            }
        }

        public MonitoredQSValue[] AllValues
        {
            get
            {
                // Uses the same full-name type lookup as the outer collection's AllValues, and
                // fails the same way if the name stops resolving.
                return (MonitoredQSValue[]) BaseGetAllValues(Type.GetType("Obrotro.ObtaNo.Web.MonitoredQSValue"));
            }
        }

        public bool HasKeys
        {
            get
            {
                return BaseHasKeys();
            }
        }

        public void Add (string name, MonitoredQSValue value)
        {
            // Like the outer Add, a repeated name adds another entry, and lookups by name return
            // the first one.
            BaseAdd(name, value);
        }

        public void Clear()
        {
            BaseClear();
        }

        public void Remove(string name)
        {
            BaseRemove(name);
        }

        public void RemoveAt(int index)
        {
            BaseRemoveAt(index);
        }

        public void Set(int index, MonitoredQSValue value)
        {
            BaseSet(index, value);
        }

        public void Set(string name, MonitoredQSValue value)
        {
            // Replaces the first entry with that name, or adds one when the name is absent.
            BaseSet(name, value);
        }
    }
}
