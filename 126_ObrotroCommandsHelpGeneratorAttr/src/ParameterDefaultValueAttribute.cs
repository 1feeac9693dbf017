/*
 * Records a property's default value both as the raw object and as its ToString form in Text.
 */
using System;

namespace Obrotro.Commands.HelpGenerator.Attributes
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class ParameterDefaultValueAttribute : BaseTextAttribute
    {
        /// <summary>
        /// Value must not be null, since ToString runs on it first.
        /// </summary>
        public ParameterDefaultValueAttribute(object value) : base(value.ToString())
        {
            Value = value;
        }

        public object Value { get; private set; }
    }
}
