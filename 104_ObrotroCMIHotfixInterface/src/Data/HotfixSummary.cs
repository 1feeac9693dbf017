/*
 * Summarises one server's product as a name, a version and a hotfix count, and keeps summaries in
 * a typed CollectionBase list. Serialisation is split into two steps. The protected constructor
 * only keeps the SerializationInfo and StreamingContext, and OnDeserialization then passes them to
 * DeserialisationHelper to set the fields. GetObjectData lets SerialisationHelper write them.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using Ironring.Management.MMC;


namespace Obrotro.CMI.HotfixInterface.Data
{
    [Serializable()]
    public class HotfixSummary
    {
        string m_serverName;
        string m_productName;
        string m_version;
        /// <summary>
        /// Plain int with no range check, so a negative count is stored exactly as given.
        /// </summary>
        int m_hotfixCount;
        /* NON Serialized objects */
        [NonSerialized] SerializationInfo m_serializationInfo;
        [NonSerialized] StreamingContext m_streamingContext;

        public HotfixSummary()
        {
        }

        /* Properties and access methods */
        public string ServerName { get { return m_serverName; } set { m_serverName = value; } }
        public string ProductName { get { return m_productName; } set { m_productName = value; } }
        public string Version { get { return m_version; } set { m_version = value; } }
        public int HotfixCount { get { return m_hotfixCount; } set { m_hotfixCount = value; } }

        /* Restores the saved streaming data once deserialisation is complete */
        public void OnDeserialization(Object sender)
        {
            // Relies on the protected constructor having run first, since that is the only place
            // m_serializationInfo is set. The field is nulled afterwards.
            Ironring.Management.MMC.Serialisation.DeserialisationHelper.SetObjectData(this, m_serializationInfo, m_streamingContext);
            m_serializationInfo = null;
        }

        /* Writes the object data for serialisation */
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writing is fully delegated; the class adds no entries of its own to info.
            Ironring.Management.MMC.Serialisation.SerialisationHelper.GetObjectData(this, info, context);
        }


        /* Special constructor for deserialisation */
        protected HotfixSummary(SerializationInfo info, StreamingContext context)
	    {
            /* Save the streaming data for later use in deserialization callback. */
            m_serializationInfo = info;
            m_streamingContext = context;
        }
    }


    /* A strongly typed collection for storing HotfixSummary objects */
    [Serializable()]
    public class CollectionOfHotfixSummary : CollectionBase
    {
        public CollectionOfHotfixSummary(){}

        public CollectionOfHotfixSummary(CollectionOfHotfixSummary source)
        {
            // Copies references only, so afterwards both collections hold the same HotfixSummary
            // objects.
            for (int i = 0; i < source.Count; i++)
                this.List.Add(source[i]);
        }
        public CollectionOfHotfixSummary(HotfixSummary[] source)
        {
            for (int i = 0; i < source.Length; i++)
                this.List.Add(source[i]);
        }
        public HotfixSummary this[int index] { get { return (HotfixSummary)this.List[index]; } set { List[index] = value; } }
        /// <summary>
        /// Returns the index of the stored item; duplicates are allowed.
        /// </summary>
        public virtual int Add(HotfixSummary item) { return List.Add(item); }
        /// <summary>
        /// Items are appended in array order, and each passes through the virtual Add so that
        /// overrides see every element.
        /// </summary>
        public virtual void AddRange(HotfixSummary[] item) { for (int i = 0; i < item.Length; i++) this.Add(item[i]); }
        public virtual void AddRange(CollectionOfHotfixSummary item) { for (int i = 0; i < item.Count; i++) this.Add(item[i]); }
        public virtual void Insert(int index, HotfixSummary item) { List.Insert(index, item); }
        public virtual void Remove(HotfixSummary item) { List.Remove(item); }
        /// <summary>
        /// Without an Equals override these lookups compare references, so two summaries with
        /// identical fields are still treated as distinct.
        /// </summary>
        public bool Contains(HotfixSummary item) { return List.Contains(item); }
        public int IndexOf(HotfixSummary item) { return List.IndexOf(item); }
        public void CopyTo(HotfixSummary[] array, int index) { List.CopyTo(array, index); }
        /// <summary>
        /// foreach picks this public typed GetEnumerator, so it yields HotfixSummary items without
        /// casts.
        /// </summary>
        public EnumeratorOfHotfixSummary GetEnumerator() { return new EnumeratorOfHotfixSummary(this); }

        public class EnumeratorOfHotfixSummary : IEnumerator
        {
            IEnumerator m_enum;

            /// <summary>
            /// Forwards every call to the collection's non-generic enumerator, which throws if the
            /// list changes mid-enumeration.
            /// </summary>
            public EnumeratorOfHotfixSummary(CollectionOfHotfixSummary coll) { m_enum = ((IEnumerable)coll).GetEnumerator(); }
            public HotfixSummary Current { get { return (HotfixSummary)m_enum.Current; } }
            object IEnumerator.Current { get { return m_enum.Current; } }
            public bool MoveNext() { return m_enum.MoveNext(); }
            bool IEnumerator.MoveNext() { return m_enum.MoveNext(); }
            public void Reset() { m_enum.Reset(); }
            void IEnumerator.Reset() { m_enum.Reset(); }
        }
    }
}
