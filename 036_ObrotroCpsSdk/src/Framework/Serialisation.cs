/*
 * Copies an object's fields to and from a SerializationInfo: GetObjectData stores every field
 * FormatterServices reports as serializable under the field's name, and SetObjectData reads the
 * same names back into a given object, returning the fields it could not restore.
 */
namespace Obrotro.CpsSdk.Framework
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Reflection;
    using System.Runtime.Serialization;

    internal static class Serialisation
    {
        public static void GetObjectData(Object obj, SerializationInfo info, StreamingContext context)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            Type t = obj.GetType();
            foreach (MemberInfo memberInfo in FormatterServices.GetSerializableMembers(t, context))
            {
                // FormatterServices returns fields as serializable members, which this cast relies
                // on.
                FieldInfo fieldInfo = (FieldInfo)memberInfo;
                info.AddValue(fieldInfo.Name, fieldInfo.GetValue(obj));
            }
        }

        public static MemberInfo[] SetObjectData(Object obj, SerializationInfo info, StreamingContext context)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            ArrayList missingMembers = new ArrayList();
            Type t = obj.GetType();
            foreach (MemberInfo memberInfo in FormatterServices.GetSerializableMembers(t, context))
            {
                FieldInfo fieldInfo = (FieldInfo)memberInfo;
                try
                {
                    // Entries are matched by name, so order does not matter; GetValue converts the
                    // stored value to the field type.
                    fieldInfo.SetValue(obj, info.GetValue(fieldInfo.Name, fieldInfo.FieldType));
                }
                catch (SerializationException)
                {
                    // Only SerializationException, raised for an absent entry, is caught; that
                    // field keeps its current value and is reported instead.
                    Trace.WriteLine(string.Format("failed to get serialised information for field {0} on object of type {1}",fieldInfo.Name , t.FullName));
                    missingMembers.Add(memberInfo);
                }
            }
            // Empty array when every field was restored.
            return (MemberInfo[])missingMembers.ToArray(typeof(MemberInfo));
        }
    }
}
