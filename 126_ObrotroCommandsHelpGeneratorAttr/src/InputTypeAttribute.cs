/*
 * Attaches one input type text to a class, held in the inherited Text property.
 */
using System;

namespace Obrotro.Commands.HelpGenerator.Attributes
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class InputTypeAttribute : BaseTextAttribute
    {
        public InputTypeAttribute(string text) : base(text) { }
    }
}
