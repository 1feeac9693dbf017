/*
 * Declares the contract a hotfix provider implements. It covers setup and teardown, farm and
 * server discovery notifications, supported CBO types and persisted state. It also covers queries
 * for installed products and hotfixes, and server lookup and removal. A typed CollectionBase list
 * holds several providers.
 */
using System;

using System.Collections.Specialized;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.HotfixInterface.Data;


namespace Obrotro.CMI.HotfixInterface
{
	public interface IHotfixInterface
    {
		bool Initialize();
		bool Uninitialize();
        string Name { get; }//Retrieves the name for this product.
		string ProductGoid { get; }
		string ProductLocalizedName { get; }

		/* Farm/server discovery */
		void StartDiscoveryNotification(HybridDictionary farmServers);
		void EndDiscoveryNotification(bool success);
		void AddNewFarmsAndServers(HybridDictionary farmServers);

		CollectionOfICboType GetSupportedCboTypes(CollectionOfICmiTask tasks, Type ownerCmoType);
		/// <summary>
		/// Typed as object, so each implementation decides what it stores here and callers must
		/// cast it back.
		/// </summary>
		object PersistedData{get;set;}

		/// <summary>
		/// Both queries return a collection and also pass a bool back through the ref parameter, so
		/// a caller gets a status alongside the result.
		/// </summary>
		CollectionOfProductServers GetInstalledProducts(HybridDictionary farmServers, ref bool result);
		CollectionOfHotfix GetInstalledHotfixes(HybridDictionary farmServers, ref bool result);

		void RemoveServers(CollectionOfICmo cmos, StringCollection serverNames);

		/// <summary>
		/// The two overloads differ only in the second argument, either a tree-node collection or a
		/// flat ICmo collection, and each returns a bool.
		/// </summary>
		bool GetServers(StringDictionary servers, CollectionOfCmoTreeNode cmoTrees);
		bool GetServers(StringDictionary servers, CollectionOfICmo cmos);
	}//IHotfixInterface


    /* A strongly typed collection for storing IHotfixInterface objects */
    [Serializable()]
    public class CollectionOfIHotfixInterface : System.Collections.CollectionBase
    {
        /// <summary>
        /// The class is marked Serializable, but serialising the list succeeds only if every stored
        /// implementation is itself serialisable.
        /// </summary>
        public CollectionOfIHotfixInterface() { }
        public CollectionOfIHotfixInterface(CollectionOfIHotfixInterface source)
        {
            // Copies references, so both collections hold the same provider objects.
            for (int i = 0; i < source.Count; i++)
                this.List.Add(source[i]);
        }
        public CollectionOfIHotfixInterface(IHotfixInterface[] source)
        {
            for (int i = 0; i < source.Length; i++)
                this.List.Add(source[i]);
        }
        public IHotfixInterface this[int index] { get { return (IHotfixInterface)this.List[index]; } set { List[index] = value; } }
        /// <summary>
        /// Returns the index of the added provider; duplicates are kept.
        /// </summary>
        public virtual int Add(IHotfixInterface item) { return List.Add(item); }
        public virtual void AddRange(IHotfixInterface[] item) { for (int i = 0; i < item.Length; i++) this.Add(item[i]); }
        public virtual void AddRange(CollectionOfIHotfixInterface item) { for (int i = 0; i < item.Count; i++) this.Add(item[i]); }
        public virtual void Insert(int index, IHotfixInterface item) { List.Insert(index, item); }
        public virtual void Remove(IHotfixInterface item) { List.Remove(item); }
        /// <summary>
        /// Contains, IndexOf and Remove rely on each implementation's own Equals.
        /// </summary>
        public bool Contains(IHotfixInterface item) { return List.Contains(item); }
        public int IndexOf(IHotfixInterface item) { return List.IndexOf(item); }
        public void CopyTo(IHotfixInterface[] array, int index) { List.CopyTo(array, index); }
        public EnumeratorOfIHotfixInterface GetEnumerator() { return new EnumeratorOfIHotfixInterface(this); }

        public class EnumeratorOfIHotfixInterface : System.Collections.IEnumerator
        {
            System.Collections.IEnumerator m_enum;

            /// <summary>
            /// Wraps the list's enumerator, so foreach over GetEnumerator yields IHotfixInterface
            /// items without casts.
            /// </summary>
            public EnumeratorOfIHotfixInterface(CollectionOfIHotfixInterface coll) { m_enum = ((System.Collections.IEnumerable)coll).GetEnumerator(); }
            public IHotfixInterface Current { get { return (IHotfixInterface)m_enum.Current; } }
            object System.Collections.IEnumerator.Current { get { return m_enum.Current; } }
            public bool MoveNext() { return m_enum.MoveNext(); }
            bool System.Collections.IEnumerator.MoveNext() { return m_enum.MoveNext(); }
            public void Reset() { m_enum.Reset(); }
            void System.Collections.IEnumerator.Reset() { m_enum.Reset(); }
        }
    }
}
