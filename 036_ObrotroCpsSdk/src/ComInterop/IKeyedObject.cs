/*
 * Declares the COM contract for an object that has a name, a key and a farm key, can be loaded,
 * refreshed, saved and deleted, and exposes its values by property name through typed getters and
 * setters, with ExecMethod for calls by name. LoadPropertyGroups takes a group id beside the
 * refresh flag that Load takes. With no InterfaceType attribute the interface is dual by default,
 * and FarmConnection is returned as an IDispatch pointer.
 */
using System;
using System.Runtime.InteropServices;

using Obrotro.CpsSdk.ComInterop;

namespace Obrotro.CpsSdk.ComInterop
{
    [Guid("fad7930f-b668-11d9-ad97-005056c00008")]
    public interface IKeyedObject
    {
        string ObjectName { get; }

        string Key { get; }

        string FarmKey { get; }

        object FarmConnection
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        void Load(bool Refresh);
        void LoadPropertyGroups(int GroupId, bool Refresh);

        void Refresh();
        void Save();
        void Delete();

        string GetStringProp(string propertyName);

        void SetStringProp(string propertyName, string value);

        int GetInt32Prop(string propertyName);

        void SetInt32Prop(string propertyName, int value);

        /// <summary>
        /// Int64 values, Int32 collections and object-valued properties have getters only here.
        /// </summary>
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
