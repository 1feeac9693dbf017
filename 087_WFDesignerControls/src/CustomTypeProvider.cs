using System;
using System.Collections.Generic;
using System.Reflection;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;

namespace WFDesignerControls
{
    /// <summary>
    /// The designer's type provider: the workflow framework's TypeProvider over the project's
    /// referenced assemblies (added by path), held for the workflow core it serves.
    /// </summary>
    public class CustomTypeProvider : ITypeProvider
    {
        private readonly TypeProvider typeProvider;
        private readonly WorkflowCore workflowCore;

        public CustomTypeProvider(IServiceProvider serviceProvider, WorkflowCore workflowCore)
        {
            this.typeProvider = new TypeProvider(serviceProvider);
            this.workflowCore = workflowCore;
        }

        public WorkflowCore WorkflowCore
        {
            get { return this.workflowCore; }
        }

        public void AddAssemblyReference(string path)
        {
            this.typeProvider.AddAssemblyReference(path);
        }

        /// <summary>
        /// The default value, as text, of the dependency property held by the public static field
        /// fieldName of typeName (e.g. "AmountProperty"), or null when the type, the field or its
        /// default is missing.
        /// </summary>
        public string GetDependencyPropertyDefaultValue(string typeName, string fieldName)
        {
            Type type = GetType(typeName);
            FieldInfo field = (type == null) ? null : type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            DependencyProperty property = (field == null) ? null : field.GetValue(null) as DependencyProperty;
            object value = (property == null || property.DefaultMetadata == null) ? null : property.DefaultMetadata.DefaultValue;
            return (value == null) ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        #region ITypeProvider
        public Type GetType(string name)
        {
            return this.typeProvider.GetType(name);
        }

        public Type GetType(string name, bool throwOnError)
        {
            return this.typeProvider.GetType(name, throwOnError);
        }

        public Type[] GetTypes()
        {
            return this.typeProvider.GetTypes();
        }

        public Assembly LocalAssembly
        {
            get { return this.typeProvider.LocalAssembly; }
        }

        public ICollection<Assembly> ReferencedAssemblies
        {
            get { return this.typeProvider.ReferencedAssemblies; }
        }

        public IDictionary<object, Exception> TypeLoadErrors
        {
            get { return this.typeProvider.TypeLoadErrors; }
        }

        public event EventHandler TypesChanged
        {
            add { this.typeProvider.TypesChanged += value; }
            remove { this.typeProvider.TypesChanged -= value; }
        }

        public event EventHandler TypeLoadErrorsChanged
        {
            add { this.typeProvider.TypeLoadErrorsChanged += value; }
            remove { this.typeProvider.TypeLoadErrorsChanged -= value; }
        }
        #endregion
    }
}
