using System;

namespace Obrotro.WorkflowStudio.Core
{
    /// <summary>
    /// Gives an enumeration member a short display name and a longer description.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EnumDescriptionAttribute : Attribute
    {
        public EnumDescriptionAttribute(string name, string description)
        {
            Name = name;
            Description = description;
        }

        public string Name { get; private set; }

        public string Description { get; private set; }
    }
}
