// Stands in for Ironring.Management.MMC.Serialisation, the snap-in library's helpers for the
// persisted state of extensions: a binder that maps the types of older assembly versions onto the
// loaded ones, and the field-by-field saving and restoring of an object. This replacement does that
// work with System.Runtime.Serialization.
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Serialization;

namespace Ironring.Management.MMC.Serialisation
{
    /// <summary>
    /// Binds the types of a persisted stream to the loaded assemblies: a type saved by another
    /// version of a mapped assembly is read as that assembly's type, and the data counts as upgraded.
    /// </summary>
    public class DeserialisationHelper : SerializationBinder
    {
        private readonly Hashtable m_assemblies = new Hashtable();
        private bool m_deserialisedDataUpgraded;

        /// <summary>Maps every version of the assembly's name onto the loaded assembly.</summary>
        public void AddAssemblyMapping(Assembly assembly)
        {
            m_assemblies[assembly.GetName().Name] = assembly;
        }

        /// <summary>Whether a type of another assembly version was read.</summary>
        public bool DeserialisedDataUpgraded
        {
            get { return m_deserialisedDataUpgraded; }
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            AssemblyName name = new AssemblyName(assemblyName);
            Assembly mapped = m_assemblies[name.Name] as Assembly;
            if (mapped == null)
            {
                return Type.GetType(typeName + ", " + assemblyName);
            }

            if (name.Version != null && name.Version != mapped.GetName().Version)
            {
                m_deserialisedDataUpgraded = true;
            }

            return mapped.GetType(typeName, true);
        }

        /// <summary>
        /// Sets the object's fields, down its class hierarchy, from the values saved by
        /// <see cref="SerialisationHelper.GetObjectData"/>; fields the data lacks keep their values.
        /// Returns the fields that were set.
        /// </summary>
        public static MemberInfo[] SetObjectData(object target, SerializationInfo info, StreamingContext context)
        {
            ArrayList set = new ArrayList();
            Hashtable saved = new Hashtable();
            foreach (SerializationEntry entry in info)
            {
                saved[entry.Name] = entry.Value;
            }

            foreach (FieldInfo field in SerialisationHelper.GetSerialisableFields(target.GetType()))
            {
                string name = SerialisationHelper.GetEntryName(field);
                if (saved.ContainsKey(name))
                {
                    field.SetValue(target, saved[name]);
                    set.Add(field);
                }
            }

            return (MemberInfo[])set.ToArray(typeof(MemberInfo));
        }
    }

    /// <summary>
    /// Saves an object's fields, down its class hierarchy, leaving out those marked NonSerialized.
    /// </summary>
    public sealed class SerialisationHelper
    {
        private SerialisationHelper()
        {
        }

        public static void GetObjectData(object source, SerializationInfo info, StreamingContext context)
        {
            foreach (FieldInfo field in GetSerialisableFields(source.GetType()))
            {
                info.AddValue(GetEntryName(field), field.GetValue(source), field.FieldType);
            }
        }

        internal static ArrayList GetSerialisableFields(Type type)
        {
            ArrayList fields = new ArrayList();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsNotSerialized)
                    {
                        fields.Add(field);
                    }
                }
            }

            return fields;
        }

        internal static string GetEntryName(FieldInfo field)
        {
            return field.DeclaringType.FullName + "+" + field.Name;
        }
    }
}
