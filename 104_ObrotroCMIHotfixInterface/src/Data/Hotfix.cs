/*
 * Holds one hotfix record (target product, installing user, server, dates, type, language,
 * replaced hotfixes, link, platform) and a CollectionBase-backed list of such records.
 * Serialisation happens in two steps. The protected constructor only keeps the SerializationInfo
 * and StreamingContext, and OnDeserialization later passes them to DeserialisationHelper to fill
 * the fields, so the fields should not be read before that callback. GetObjectData hands writing
 * to SerialisationHelper. The copy constructor and the collection copy constructors copy
 * references, not the objects they point to.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Runtime.Serialization;
using Ironring.Management.MMC;


namespace Obrotro.CMI.HotfixInterface.Data
{
    [Serializable()]
    public class Hotfix
    {
        string m_name;
        /// <summary>
        /// Starts as an empty Product, so TargetProduct is non-null after the default constructor.
        /// The copy constructor replaces it with the source's instance.
        /// </summary>
        Product m_targetProduct = new Product();
        string m_installedBy;
        string m_serverName;
        DateTime m_installedOn;
        bool m_valid;
        string m_hotfixType;
        CultureInfo m_language;
        string m_hotfixesReplaced;
        string m_url;
        DateTime m_lastUpdateDate;
        string m_OSplatform;
        bool? m_is64Bit;
        /// <summary>
        /// Tag is the one serialisable field that the copy constructor leaves out, so a copy starts
        /// with a null Tag.
        /// </summary>
        object m_tag;
        /* NON Serialized objects */
        [NonSerialized] SerializationInfo m_serializationInfo;
        [NonSerialized] StreamingContext m_streamingContext;

        public Hotfix()
        {
        }

        public Hotfix(Hotfix hotfix)
        {
            // Shallow copy: TargetProduct and Language point to the source's instances, so editing
            // the copy's Product also changes the original's. A null argument throws
            // NullReferenceException.
            m_name = hotfix.Name;
            m_installedBy = hotfix.InstalledBy;
            m_installedOn = hotfix.InstalledOn;
            m_serverName = hotfix.ServerName;
            m_valid = hotfix.Valid;
            m_targetProduct = hotfix.TargetProduct;
            m_hotfixType = hotfix.HotfixType;
            m_language = hotfix.Language;
            m_hotfixesReplaced = hotfix.HotfixesReplaced;
            m_url = hotfix.Url;
            m_lastUpdateDate = hotfix.LastUpdateDate;
            m_OSplatform = hotfix.OSPlatform;
            m_is64Bit = hotfix.Is64Bit;
        }

        /* Properties and access methods */
        public string Name {get {return m_name;} set {m_name = value;} }
        public string InstalledBy { get { return m_installedBy; } set { m_installedBy = value; } }
        public string ServerName { get { return m_serverName; } set { m_serverName = value; } }
        public DateTime InstalledOn { get { return m_installedOn; } set { m_installedOn = value; } }
        public bool Valid { get { return m_valid; } set { m_valid = value; } }
        public Product TargetProduct { get { return m_targetProduct; } set { m_targetProduct = value; } }
        public string HotfixType { get { return m_hotfixType; } set { m_hotfixType = value; } }
        public CultureInfo Language { get { return m_language; } set { m_language = value; } }
        public string HotfixesReplaced { get { return m_hotfixesReplaced; } set { m_hotfixesReplaced = value; } }
        public string Url { get { return m_url; } set { m_url = value; } }
        public DateTime LastUpdateDate { get { return m_lastUpdateDate; } set { m_lastUpdateDate = value; } }
        public string OSPlatform { get { return m_OSplatform; } set { m_OSplatform = value; } }
        public bool? Is64Bit { get { return m_is64Bit; } set { m_is64Bit = value; } }
        public object Tag { get { return m_tag; } set { m_tag = value; } }

        /* Restores the saved streaming data once deserialisation is complete */
        public void OnDeserialization(Object sender)
        {
            // Fills the fields from the info saved by the protected constructor. Clearing
            // m_serializationInfo afterwards drops the reference to it; the StreamingContext is a
            // struct and is left in place.
            Ironring.Management.MMC.Serialisation.DeserialisationHelper.SetObjectData(this, m_serializationInfo, m_streamingContext);
            m_serializationInfo = null;
        }

        /* Writes the object data for serialisation */
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Ironring.Management.MMC.Serialisation.SerialisationHelper.GetObjectData(this, info, context);
        }


        /* Special constructor for deserialisation */
        protected Hotfix (SerializationInfo info, StreamingContext context)
	    {
            /* Save the streaming data for later use in deserialization callback. */
            m_serializationInfo = info;
            m_streamingContext = context;
        }
    }


    /* A strongly typed collection for storing Hotfix objects */
    [Serializable()]
    public class CollectionOfHotfix : CollectionBase
    {
        public CollectionOfHotfix(){}

        public CollectionOfHotfix(CollectionOfHotfix source)
        {
            // Only references are copied, so both collections share the same Hotfix objects. A
            // null source throws.
            for(int i = 0; i < source.Count; i++)
                this.List.Add(source[i]);
        }
        public CollectionOfHotfix(Hotfix[] source)
        {
            for(int i = 0; i < source.Length; i++)
                this.List.Add(source[i]);
        }
        public Hotfix this[int index] {get { return (Hotfix)this.List[index]; } set { List[index] = value; } }
        /// <summary>
        /// Returns the index at which the item was stored. Duplicates are accepted, while
        /// CollectionBase's default validation rejects null with ArgumentNullException.
        /// </summary>
        public virtual int Add(Hotfix item) {return List.Add(item); }
        /// <summary>
        /// Each element goes through the virtual Add, so a subclass override of Add also applies
        /// here.
        /// </summary>
        public virtual void AddRange(Hotfix[] item) { for(int i = 0; i < item.Length; i++) this.Add(item[i]); }
        public virtual void AddRange(CollectionOfHotfix item) { for(int i = 0; i<item.Count; i++) this.Add(item[i]); }
        public virtual void Insert(int index, Hotfix item) { List.Insert(index, item); }
        public virtual void Remove(Hotfix item) { List.Remove(item); }
        /// <summary>
        /// Hotfix does not override Equals, so Contains, IndexOf and Remove match by reference. A
        /// copy made with the copy constructor is therefore not found.
        /// </summary>
        public bool Contains(Hotfix item) { return List.Contains(item); }
        public int IndexOf(Hotfix item) { return List.IndexOf(item); }
        public void CopyTo(Hotfix[] array, int index) { List.CopyTo(array,index); }
        /// <summary>
        /// foreach binds to this public method, so returning the typed enumerator lets it yield
        /// Hotfix items without a cast.
        /// </summary>
        public EnumeratorOfHotfix GetEnumerator() { return new EnumeratorOfHotfix(this); }

        public class EnumeratorOfHotfix : IEnumerator
        {
            IEnumerator m_enum;

            /// <summary>
            /// Wraps the list's own enumerator. Changing the collection during enumeration makes
            /// the next MoveNext throw InvalidOperationException.
            /// </summary>
            public EnumeratorOfHotfix(CollectionOfHotfix coll) { m_enum = ((IEnumerable)coll).GetEnumerator(); }
            public Hotfix Current { get { return (Hotfix)m_enum.Current; } }
            object IEnumerator.Current { get { return m_enum.Current; } }
            public bool MoveNext() {return m_enum.MoveNext();}
            bool IEnumerator.MoveNext() {return m_enum.MoveNext();}
            public void Reset() { m_enum.Reset(); }
            void IEnumerator.Reset() { m_enum.Reset(); }
        }
    }
}
