/*
 * Declares the COM contract for a collection of property objects whose indexer is read-only and
 * whose items come into being through AddNew rather than being added from outside. Contains,
 * IndexOf and Remove take items as IDispatch pointers, and the collection carries the same by-name
 * property and ExecMethod members as a single property object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Obrotro.CpsSdk.Diagnostics;
using Obrotro.CpsSdk.ComInterop;

namespace Obrotro.CpsSdk.ComInterop
{
    [ComVisible(true), Guid("fad7930a-b668-11d9-ad97-005056c00008")]
    public interface IPropertyObjectCollection
    {
        int Count { get; }
        object this[int index]
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        bool Contains([MarshalAs(UnmanagedType.IDispatch)] object item);
        int IndexOf([MarshalAs(UnmanagedType.IDispatch)] object item);

        /// <summary>
        /// AddNew returns the new item typed as IPropertyObject, whereas IValueCollection's AddNew
        /// returns a plain object.
        /// </summary>
        IPropertyObject AddNew(params object[] args);
        void Clear();
        bool Remove([MarshalAs(UnmanagedType.IDispatch)] object item);
        void RemoveAt(int index);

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
