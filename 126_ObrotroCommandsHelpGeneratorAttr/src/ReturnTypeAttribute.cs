/*
 * Attaches one return type text to a class, kept in the inherited Text property.
 */
using System;

namespace Obrotro.Commands.HelpGenerator.Attributes
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class ReturnTypeAttribute : BaseTextAttribute
    {
        public ReturnTypeAttribute(string text) : base(text) { }
    }
}
