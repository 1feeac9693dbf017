using System;
using System.Collections;
using System.Collections.Generic;

using Obrotro.CMI.PSE.Interfaces;

namespace Obrotro.CMI.PSE.BaseClasses
{
    /// <summary>
    /// The cmos of one kind that a farm or folder holds, in the order they were added, found by
    /// global object identifier, by name or (for cmos in a farm) by UID. A CmoIdentifier is
    /// looked up through its global object identifier (it converts to that string). Adding a cmo
    /// whose identifier is already held replaces the held one. Names compare without case.
    /// </summary>
    public class CmoBaseSet<T> : ICmoCollection, IEnumerable<T> where T : NonFarmCmoBase
    {
        private readonly List<T> m_items = new List<T>();
        private readonly object m_syncRoot = new object();

        /// <summary>The cmo with this global object identifier or, failing that, this name.</summary>
        public T this[string goidOrName]
        {
            get { return Find(IdentifiedBy(goidOrName)) ?? Find(delegate(T cmo) { return string.Equals(cmo.Name, goidOrName, StringComparison.OrdinalIgnoreCase); }); }
        }

        public T this[long uid]
        {
            get { return Find(delegate(T cmo) { CmoBase inFarm = cmo as CmoBase; return inFarm != null && inFarm.UID == uid; }); }
        }

        public void Add(T cmo)
        {
            if (cmo == null)
                throw new ArgumentNullException("cmo");

            int index = m_items.FindIndex(IdentifiedBy(cmo.CmoIdentifier.GlobalObjectIdentifier));
            if (index >= 0)
                m_items[index] = cmo;
            else
                m_items.Add(cmo);
        }

        public bool Remove(T cmo)
        {
            return m_items.Remove(cmo);
        }

        public void Remove(string goidOrName)
        {
            T cmo = this[goidOrName];
            if (cmo != null)
                m_items.Remove(cmo);
        }

        void ICmoCollection.Remove(CmoIdentifier cmoIdentifier)
        {
            Remove(cmoIdentifier.GlobalObjectIdentifier);
        }

        public bool Contains(T cmo)
        {
            return m_items.Contains(cmo);
        }

        public bool Contains(string goidOrName)
        {
            return this[goidOrName] != null;
        }

        public bool Contains(long uid)
        {
            return this[uid] != null;
        }

        bool ICmoCollection.Contains(CmoIdentifier cmoIdentifier)
        {
            return m_items.Exists(IdentifiedBy(cmoIdentifier.GlobalObjectIdentifier));
        }

        public CmoBase GetCmoBase(long uid)
        {
            return this[uid] as CmoBase;
        }

        public int Count
        {
            get { return m_items.Count; }
        }

        public void Clear()
        {
            m_items.Clear();
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)m_items).CopyTo(array, index);
        }

        public Array ToArray()
        {
            return m_items.ToArray();
        }

        public object SyncRoot
        {
            get { return m_syncRoot; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        private T Find(Predicate<T> match)
        {
            return m_items.Find(match);
        }

        private static Predicate<T> IdentifiedBy(string goid)
        {
            return delegate(T cmo) { return cmo.CmoIdentifier.GlobalObjectIdentifier == goid; };
        }
    }
}
