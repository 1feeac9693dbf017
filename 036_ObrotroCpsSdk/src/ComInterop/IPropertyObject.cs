/*
 * Declares the COM contract for an object whose values are reached only by property name. It has
 * typed get and set for strings, Int32 and bool, and untyped get and set through VARIANT. Int64
 * values, collections and nested objects are read only, and ExecMethod makes calls by name.
 */
using System;
using System.Runtime.InteropServices;

using Obrotro.CpsSdk.ComInterop;

namespace Obrotro.CpsSdk.ComInterop
{
    [Guid("fad7930e-b668-11d9-ad97-005056c00008")]
    public interface IPropertyObject
    {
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
