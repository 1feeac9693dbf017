using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    /// <summary>
    /// The types a property may be bound to. The bind drop-down and the text editor offer only
    /// members of these types.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class BindTypesAttribute : Attribute
    {
        private readonly Type[] types;

        public BindTypesAttribute(params Type[] types)
        {
            this.types = types ?? new Type[0];
        }

        public Type[] Types
        {
            get { return types; }
        }
    }

    /// <summary>
    /// Set on an activity class: the bind types of one of its properties, for a property declared
    /// in a base class. A class carries one of these per property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class BindTypesOverrideAttribute : Attribute
    {
        private readonly Dictionary<string, Collection<Type>> propTypes = new Dictionary<string, Collection<Type>>();

        public BindTypesOverrideAttribute(string propertyName, params Type[] types)
        {
            propTypes[propertyName] = new Collection<Type>(new List<Type>(types ?? new Type[0]));
        }

        /// <summary>Bind types by property name.</summary>
        public Dictionary<string, Collection<Type>> PropTypes
        {
            get { return propTypes; }
        }

        /// <summary>Each instance is distinct, so several on one class all stay.</summary>
        public override object TypeId
        {
            get { return this; }
        }
    }

    /// <summary>
    /// Marks a property that holds a result of the activity; editors show it as an output.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class OutputAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a property that the text editor lists even when it is not browsable in the property grid.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ShowInWFSEditorsAttribute : Attribute
    {
    }

    /// <summary>
    /// Options of the text editor for one property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class TextEditorOptionsAttribute : Attribute
    {
        /// <summary>The text is one line: Enter does not start a new one.</summary>
        public bool SingleLineMode { get; set; }
    }

    /// <summary>
    /// The data type of the activity's Input property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class InputPropertyDataTypeAttribute : Attribute
    {
        private readonly Type dataType;

        public InputPropertyDataTypeAttribute(Type dataType)
        {
            this.dataType = dataType;
        }

        public Type DataType
        {
            get { return dataType; }
        }
    }

    /// <summary>
    /// The data type of the activity's Output property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class OutputPropertyDataTypeAttribute : Attribute
    {
        private readonly Type dataType;

        public OutputPropertyDataTypeAttribute(Type dataType)
        {
            this.dataType = dataType;
        }

        public Type DataType
        {
            get { return dataType; }
        }
    }

    /// <summary>
    /// The title and filter of the open-file dialog for one property, as names of strings in a
    /// resource class (a generated Resources class).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class OpenFileEditorConfigurationAttribute : Attribute
    {
        private readonly Type resourceType;
        private readonly string titleResourceName;
        private readonly string filterResourceName;

        public OpenFileEditorConfigurationAttribute(Type resourceType, string titleResourceName, string filterResourceName)
        {
            this.resourceType = resourceType;
            this.titleResourceName = titleResourceName;
            this.filterResourceName = filterResourceName;
        }

        public Type ResourceType { get { return resourceType; } }
        public string TitleResourceName { get { return titleResourceName; } }
        public string FilterResourceName { get { return filterResourceName; } }
    }
}
