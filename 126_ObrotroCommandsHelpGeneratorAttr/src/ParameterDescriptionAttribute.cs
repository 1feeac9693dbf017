using System;

namespace Obrotro.Commands.HelpGenerator.Attributes
{
    /// <summary>
    /// Description of one cmdlet parameter, placed on that parameter's property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class ParameterDescriptionAttribute : BaseTextAttribute
    {
        public ParameterDescriptionAttribute(string text) : base(text) { }
    }
}
