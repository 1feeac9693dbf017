/*
 * Attaches one boolean wildcard flag to a property, read back through Value.
 */
using System;

namespace Obrotro.Commands.HelpGenerator.Attributes
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class AcceptWildcardAttribute : Attribute
    {
        /// <summary>
        /// Writing the attribute with no argument means true.
        /// </summary>
        public AcceptWildcardAttribute()
        {
            Value = true;
        }

        public AcceptWildcardAttribute(bool value)
        {
            Value = value;
        }

        public bool Value { get; private set; }
    }
}
