/*
 * Attaches one detailed description text to a class, stored by the shared text base.
 */
using System;

namespace Obrotro.Commands.HelpGenerator.Attributes
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class DetailedDescriptionAttribute : BaseTextAttribute
    {
        public DetailedDescriptionAttribute(string text) : base(text) { }
    }
}
