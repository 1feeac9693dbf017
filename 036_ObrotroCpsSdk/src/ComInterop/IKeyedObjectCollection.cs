/*
 * Declares the COM contract for a list of keyed objects. It offers list-style add, insert, search
 * and removal, an indexer whose get and set both pass items as IDispatch pointers, and the same
 * by-name property getters, setters and ExecMethod as the single-object interface.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Obrotro.CpsSdk.Diagnostics;
using Obrotro.CpsSdk.ComInterop;

namespace Obrotro.CpsSdk.ComInterop
{
    [ComVisible(true), Guid("fad79308-b668-11d9-ad97-005056c00008")]
    public interface IKeyedObjectCollection
    {
        int Count { get; }

        object this[int index]
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [param: MarshalAs(UnmanagedType.IDispatch)]
            set;
        }

        /// <summary>
        /// Each item argument is marshaled as IDispatch, so a COM caller must pass an automation
        /// object, not a plain value.
        /// </summary>
        void Add([MarshalAs(UnmanagedType.IDispatch)] object item);
        void Clear();
        bool Contains([MarshalAs(UnmanagedType.IDispatch)] object item);
        int IndexOf([MarshalAs(UnmanagedType.IDispatch)] object item);

        void Insert(int index, [MarshalAs(UnmanagedType.IDispatch)] object item);

        bool Remove([MarshalAs(UnmanagedType.IDispatch)] object item);

        void RemoveAt(int index);

        /// <summary>
        /// Dispatch id -4 is the COM new-enum id, so script clients can loop over the collection
        /// with For Each.
        /// </summary>
        [DispId(-4)]
        IEnumerator GetEnumerator();

        string GetStringProp(string propertyName);

        void SetStringProp(string propertyName, string value);

        int GetInt32Prop(string propertyName);

        void SetInt32Prop(string propertyName, int value);

        long GetInt64Prop(string propertyName);
        bool GetBoolProp(string propertyName);

        void SetBoolProp(string propertyName, bool value);

        object GetVarProp(string propertyName);

        void SetVarProp(string propertyName, object value);

        IStringCollection GetStringCollProp(string propertyName);
        object GetInt32CollProp(string propertyName);
        IPropertyObject GetObjectProp(string propertyName);
        IPropertyObjectCollection GetObjectCollProp(string propertyName);
        IValueCollection GetValueCollProp(string propertyName);

        object ExecMethod(string methodName, params object[] args);
    }
}
