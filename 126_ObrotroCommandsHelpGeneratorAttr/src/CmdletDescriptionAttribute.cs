/*
 * Attaches a single description string to a class; the same class cannot carry it twice.
 */
using System;

namespace Obrotro.Commands.HelpGenerator.Attributes
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class CmdletDescriptionAttribute : BaseTextAttribute
    {
        public CmdletDescriptionAttribute(string text) : base(text) { }
    }
}
