using System;
using System.Collections.Generic;
using System.Reflection;

namespace Obrotro.WorkflowStudio.Common
{
    /// <summary>
    /// Reads a workflow assembly inside a separate AppDomain (the runtime creates it there with
    /// CreateInstanceAndUnwrap and unloads the domain afterwards), so the assemblies loaded to
    /// inspect it do not stay in the runtime's own domain.
    /// </summary>
    public class AssemblyHelper : MarshalByRefObject
    {
        /// <summary>
        /// The full name of every assembly the assembly at that path references, with the path it
        /// loads from, or null for one that cannot be found here (not in the GAC nor beside the
        /// runtime).
        /// </summary>
        public Dictionary<string, string> GetAllReferenceAssemblyInfo(string assemblyPath)
        {
            Dictionary<string, string> references = new Dictionary<string, string>();
            foreach (AssemblyName reference in Assembly.LoadFrom(assemblyPath).GetReferencedAssemblies())
            {
                string location = null;
                try
                {
                    location = Assembly.Load(reference).Location;
                }
                catch (Exception)
                {
                    // Not loadable here: the deploying client has to send it.
                }
                references[reference.FullName] = location;
            }
            return references;
        }

        /// <summary>
        /// The properties of typeName in the assembly at that path that bindingFlags select, as
        /// arrays read by the same index: the name, the property type's full name, whether a
        /// PasswordEditor edits it, whether its type is a primitive or a string (the kinds a
        /// workflow parameter can take), and the default value, as text, of the workflow's
        /// dependency property "&lt;name&gt;Property" (null when it has none). inherit is
        /// passed on when the editor attributes are read.
        /// </summary>
        public void GetProperties(string assemblyPath, string typeName, BindingFlags bindingFlags, bool inherit,
            out string[] names, out string[] types, out bool[] isPasswordProperties, out bool[] isPrimitives, out string[] defaultValues)
        {
            Type type = Assembly.LoadFrom(assemblyPath).GetType(typeName, true);
            PropertyInfo[] properties = type.GetProperties(bindingFlags);
            names = new string[properties.Length];
            types = new string[properties.Length];
            isPasswordProperties = new bool[properties.Length];
            isPrimitives = new bool[properties.Length];
            defaultValues = new string[properties.Length];
            for (int i = 0; i < properties.Length; i++)
            {
                PropertyInfo property = properties[i];
                names[i] = property.Name;
                types[i] = property.PropertyType.FullName;
                isPrimitives[i] = property.PropertyType.IsPrimitive || property.PropertyType == typeof(string);
                foreach (System.ComponentModel.EditorAttribute editor in property.GetCustomAttributes(typeof(System.ComponentModel.EditorAttribute), inherit))
                {
                    if (editor.EditorTypeName.StartsWith("Obrotro.WorkflowStudio.CustomActivities.Editors.PasswordEditor", StringComparison.Ordinal))
                    {
                        isPasswordProperties[i] = true;
                    }
                }
                // The workflow's DependencyProperty.Register(name, type, owner, new PropertyMetadata(value))
                // field; read by name, so this assembly needs no workflow reference.
                FieldInfo field = type.GetField(property.Name + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
                object dependencyProperty = (field == null) ? null : field.GetValue(null);
                object metadata = (dependencyProperty == null) ? null : dependencyProperty.GetType().GetProperty("DefaultMetadata").GetValue(dependencyProperty, null);
                object value = (metadata == null) ? null : metadata.GetType().GetProperty("DefaultValue").GetValue(metadata, null);
                defaultValues[i] = (value == null) ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The full (strong) name of the assembly at that path.
        /// </summary>
        public string GetAssemblyFullName(string assemblyPath)
        {
            return AssemblyName.GetAssemblyName(assemblyPath).FullName;
        }
    }
}
