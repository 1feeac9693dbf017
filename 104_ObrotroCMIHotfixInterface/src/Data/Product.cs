/*
 * Describes a product by name, version and language, builds a UID string from those three values,
 * and keeps products in a typed list. It uses the same deferred serialisation as the other data
 * classes. The protected constructor saves the serialisation state, and OnDeserialization applies
 * it through DeserialisationHelper.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Runtime.Serialization;
using Ironring.Management.MMC;


namespace Obrotro.CMI.HotfixInterface.Data
{
	/* Class represting a product installed on a server. */
    [Serializable()]
    public class Product
    {
        /* The member fields */
        string m_productName;
        /// <summary>
        /// Null after the default constructor, and UID dereferences it, so Language must be set
        /// before UID is read.
        /// </summary>
        CultureInfo m_productLanguage;
        string m_version;

        /* NON Serialized objects */
        [NonSerialized]
        SerializationInfo m_serializationInfo;
        [NonSerialized]
        StreamingContext m_streamingContext;


        public Product(){}


        /* Properties and access methods */
        public string Name { get { return m_productName; } set { m_productName = value; } }
        public CultureInfo Language { get { return m_productLanguage; } set { m_productLanguage = value; } }
        public string Version { get { return m_version; } set { m_version = value; } }
        /// <summary>
        /// Joins name, version and language LCID with "%". For example, name "Suite", version
        /// "12.0" and a culture with LCID 1033 give "Suite%12.0%1033". A null name or version adds
        /// an empty string, while a null Language throws NullReferenceException.
        /// </summary>
        public string UID
        {
            get
            {
                return m_productName +"%"+ m_version +"%"+ m_productLanguage.LCID.ToString();
            }
        }


        /* Restores the saved streaming data once deserialisation is complete */
        public void OnDeserialization (Object sender) 
        {
            // Fills the fields from the state kept by the protected constructor, then drops the
            // SerializationInfo reference.
            Ironring.Management.MMC.Serialisation.DeserialisationHelper.SetObjectData (this , m_serializationInfo , m_streamingContext) ;
            m_serializationInfo = null ;
        }
        
        /* Writes the object data for serialisation */
        public void GetObjectData (SerializationInfo info , StreamingContext context) 
        {
            // All writing is left to SerialisationHelper; Product adds nothing itself.
            Ironring.Management.MMC.Serialisation.SerialisationHelper.GetObjectData (this , info , context) ;
        }

        /* Special constructor for deserialisation */
        protected Product(SerializationInfo info, StreamingContext context)
	    {
            /* Save the streaming data for later use in deserialization callback. */
            m_serializationInfo = info;
            m_streamingContext = context;
	    }
    }//class Product


    /* A strongly typed collection for storing Product objects */
    [Serializable()]
    public class CollectionOfProduct : CollectionBase
    {
        public CollectionOfProduct(){}
        public CollectionOfProduct(CollectionOfProduct source)
        {
            // Shallow copy: the new collection refers to the same Product instances as the source.
            for(int i = 0; i < source.Count; i++)
                this.List.Add(source[i]);
        }
        public CollectionOfProduct(Product[] source)
        {
            for(int i = 0; i < source.Length; i++)
                this.List.Add(source[i]);
        }
        public Product this[int index] {get { return (Product)this.List[index]; } set { List[index] = value; } }
        /// <summary>
        /// Returns the new item's index; the same product may be added more than once.
        /// </summary>
        public virtual int Add(Product item) {return List.Add(item); }
        /// <summary>
        /// Calls the virtual Add for each element so that subclass overrides take effect.
        /// </summary>
        public virtual void AddRange(Product[] item) { for(int i = 0; i < item.Length; i++) this.Add(item[i]); }
        public virtual void AddRange(CollectionOfProduct item) { for(int i = 0; i<item.Count; i++) this.Add(item[i]); }
        public virtual void Insert(int index, Product item) { List.Insert(index, item); }
        public virtual void Remove(Product item) { List.Remove(item); }
        /// <summary>
        /// Equality is by reference because Product does not override Equals, so two products with
        /// the same UID are not considered equal here.
        /// </summary>
        public bool Contains(Product item) { return List.Contains(item); }
        public int IndexOf(Product item) { return List.IndexOf(item); }
        public void CopyTo(Product[] array, int index) { List.CopyTo(array,index); }
        public EnumeratorOfProduct GetEnumerator() {return new EnumeratorOfProduct(this);}

        public class EnumeratorOfProduct : IEnumerator
        {
            IEnumerator m_enum;

            /// <summary>
            /// foreach uses the public GetEnumerator and this typed Current, so items arrive as
            /// Product.
            /// </summary>
            public EnumeratorOfProduct(CollectionOfProduct coll) {m_enum = ((IEnumerable)coll).GetEnumerator();}
            public Product Current {get { return (Product)m_enum.Current; }}
            object IEnumerator.Current {get { return m_enum.Current; }}
            public bool MoveNext() {return m_enum.MoveNext();}
            bool IEnumerator.MoveNext() {return m_enum.MoveNext();}
            public void Reset() {m_enum.Reset();}
            void IEnumerator.Reset() {m_enum.Reset();}
        }
    }
}
