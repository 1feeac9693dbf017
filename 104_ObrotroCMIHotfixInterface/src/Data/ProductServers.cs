/*
 * Pairs one Product with a list of Server objects and keeps such pairs in a typed CollectionBase
 * list. Both fields start as new objects, so a default instance has an empty Product and no
 * servers. Serialisation is deferred: the protected constructor keeps the SerializationInfo and
 * StreamingContext until OnDeserialization applies them through DeserialisationHelper.
 * GetObjectData hands writing to SerialisationHelper.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Ironring.Management.MMC;

namespace Obrotro.CMI.HotfixInterface.Data
{
    [Serializable()]
    public class ProductServers
    {
        Product m_product = new Product();
        /// <summary>
        /// Collection&lt;T&gt; accepts null entries and duplicate servers, and nothing here checks
        /// for either.
        /// </summary>
        Collection<Server> m_servers = new Collection<Server>();

        /* NON Serialized objects */
        [NonSerialized] SerializationInfo m_serializationInfo;
        [NonSerialized] StreamingContext m_streamingContext;

        public ProductServers()
        {
        }

        /* Properties and access methods */
        public Product Product { get { return m_product; } set { m_product = value; } }
        /// <summary>
        /// The property has only a getter, so callers cannot replace the list but can still add and
        /// remove servers through it.
        /// </summary>
        public Collection<Server> Servers { get { return m_servers; } }

        /* Restores the saved streaming data once deserialisation is complete */
        public void OnDeserialization(Object sender)
        {
            // Must follow the protected constructor, which alone sets m_serializationInfo; the
            // reference is cleared afterwards.
            Ironring.Management.MMC.Serialisation.DeserialisationHelper.SetObjectData(this, m_serializationInfo, m_streamingContext);
            m_serializationInfo = null;
        }

        /* Writes the object data for serialisation */
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Ironring.Management.MMC.Serialisation.SerialisationHelper.GetObjectData(this, info, context);
        }


        /* Special constructor for deserialisation */
        protected ProductServers(SerializationInfo info, StreamingContext context)
	    {
            /* Save the streaming data for later use in deserialization callback. */
            m_serializationInfo = info;
            m_streamingContext = context;
        }

    }//product servers


    /* A strongly typed collection for storing ProductServers objects */
    [Serializable()]
    public class CollectionOfProductServers : CollectionBase
    {
        public CollectionOfProductServers(){}

        public CollectionOfProductServers(CollectionOfProductServers source)
        {
            // Copies references only, so the new collection shares its ProductServers objects, and
            // their server lists, with the source.
            for (int i = 0; i < source.Count; i++)
                this.List.Add(source[i]);
        }
        public CollectionOfProductServers(ProductServers[] source)
        {
            for (int i = 0; i < source.Length; i++)
                this.List.Add(source[i]);
        }
        public ProductServers this[int index] { get { return (ProductServers)this.List[index]; } set { List[index] = value; } }
        /// <summary>
        /// Returns the index of the added pair; duplicates are kept.
        /// </summary>
        public virtual int Add(ProductServers item) { return List.Add(item); }
        /// <summary>
        /// Appends in array order through the virtual Add.
        /// </summary>
        public virtual void AddRange(ProductServers[] item) { for (int i = 0; i < item.Length; i++) this.Add(item[i]); }
        public virtual void AddRange(CollectionOfProductServers item) { for (int i = 0; i < item.Count; i++) this.Add(item[i]); }
        public virtual void Insert(int index, ProductServers item) { List.Insert(index, item); }
        public virtual void Remove(ProductServers item) { List.Remove(item); }
        /// <summary>
        /// Lookups compare references, as ProductServers does not override Equals.
        /// </summary>
        public bool Contains(ProductServers item) { return List.Contains(item); }
        public int IndexOf(ProductServers item) { return List.IndexOf(item); }
        public void CopyTo(ProductServers[] array, int index) { List.CopyTo(array, index); }
        /// <summary>
        /// The typed enumerator lets foreach produce ProductServers values directly.
        /// </summary>
        public EnumeratorOfProductServers GetEnumerator() { return new EnumeratorOfProductServers(this); }

        public class EnumeratorOfProductServers : System.Collections.IEnumerator
        {
            System.Collections.IEnumerator m_enum;

            /// <summary>
            /// Forwards to the list's enumerator, which fails on MoveNext if the collection was
            /// changed after enumeration began.
            /// </summary>
            public EnumeratorOfProductServers(CollectionOfProductServers coll) { m_enum = ((System.Collections.IEnumerable)coll).GetEnumerator(); }
            public ProductServers Current { get { return (ProductServers)m_enum.Current; } }
            object System.Collections.IEnumerator.Current { get { return m_enum.Current; } }
            public bool MoveNext() { return m_enum.MoveNext(); }
            bool System.Collections.IEnumerator.MoveNext() { return m_enum.MoveNext(); }
            public void Reset() { m_enum.Reset(); }
            void System.Collections.IEnumerator.Reset() { m_enum.Reset(); }
        }
    }
}
