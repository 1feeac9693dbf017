/*
 * Exposes an SDK value collection to COM through an auto-dual class interface, passing each call
 * to the collection supplied at construction. It differs from the property object wrapper in how
 * items are added. Add stores a value the caller already has. AddNew builds an item from arguments
 * and returns it typed only as object.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Obrotro.CpsSdk.ComInterop
{
    /// <summary>
    /// The object a COM caller gets for a value collection. Every member is passed on to the
    /// wrapped collection.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class ValueCollectionWrapper : IValueCollection
    {
        /// <summary>
        /// Readonly and checked for null in the constructor, so every forwarding call has a target.
        /// </summary>
        private readonly IValueCollection m_wrappedCollection;

        internal ValueCollectionWrapper(IValueCollection collectionToWrap)
        {
            if (collectionToWrap == null)
                throw new ArgumentNullException("collectionToWrap");
            m_wrappedCollection = collectionToWrap;
        }

        public int Count { get { return m_wrappedCollection.Count; } }
        /// <summary>
        /// The indexer is read-only, and no index range check is made here.
        /// </summary>
        public object this[int index] { get { return m_wrappedCollection[index]; } }

        public bool Contains(object item) { return m_wrappedCollection.Contains(item); }
        public int IndexOf(object item) { return m_wrappedCollection.IndexOf(item); }
        /// <summary>
        /// AddNew hands back whatever the wrapped collection creates, typed as a plain object.
        /// </summary>
        public object AddNew(params object[] args) { return m_wrappedCollection.AddNew(args); }
        /// <summary>
        /// Because both Add and AddNew exist, a caller can either insert a ready value or have the
        /// collection make one.
        /// </summary>
        public void Add(object item) { m_wrappedCollection.Add(item); }
        public void Clear() { m_wrappedCollection.Clear(); }
        public bool Remove(object item) { return m_wrappedCollection.Remove(item); }
        public void RemoveAt(int index) { m_wrappedCollection.RemoveAt(index); }
        public IEnumerator GetEnumerator() { return m_wrappedCollection.GetEnumerator(); }

        /// <summary>
        /// Every accessor result, including nested collections and objects, is returned exactly as
        /// the wrapped collection gives it.
        /// </summary>
        public string GetStringProp(string propertyName) { return m_wrappedCollection.GetStringProp(propertyName); }
        public void SetStringProp(string propertyName, string value) { m_wrappedCollection.SetStringProp(propertyName, value); }
        public int GetInt32Prop(string propertyName) { return m_wrappedCollection.GetInt32Prop(propertyName); }
        public void SetInt32Prop(string propertyName, int value) { m_wrappedCollection.SetInt32Prop(propertyName, value); }
        public long GetInt64Prop(string propertyName) { return m_wrappedCollection.GetInt64Prop(propertyName); }
        public bool GetBoolProp(string propertyName) { return m_wrappedCollection.GetBoolProp(propertyName); }
        public void SetBoolProp(string propertyName, bool value) { m_wrappedCollection.SetBoolProp(propertyName, value); }
        public object GetVarProp(string propertyName) { return m_wrappedCollection.GetVarProp(propertyName); }
        public void SetVarProp(string propertyName, object value) { m_wrappedCollection.SetVarProp(propertyName, value); }
        public IStringCollection GetStringCollProp(string propertyName) { return m_wrappedCollection.GetStringCollProp(propertyName); }
        public object GetInt32CollProp(string propertyName) { return m_wrappedCollection.GetInt32CollProp(propertyName); }
        public IPropertyObject GetObjectProp(string propertyName) { return m_wrappedCollection.GetObjectProp(propertyName); }
        public IPropertyObjectCollection GetObjectCollProp(string propertyName) { return m_wrappedCollection.GetObjectCollProp(propertyName); }
        public IValueCollection GetValueCollProp(string propertyName) { return m_wrappedCollection.GetValueCollProp(propertyName); }
        /// <summary>
        /// params lets COM callers pass a variable list of arguments, which is forwarded as a
        /// single array.
        /// </summary>
        public object ExecMethod(string methodName, params object[] args) { return m_wrappedCollection.ExecMethod(methodName, args); }
    }
}
