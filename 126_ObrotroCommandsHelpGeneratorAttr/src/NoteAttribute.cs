/*
 * Attaches note text to a class, and one class may carry several notes.
 */
using System;

namespace Obrotro.Commands.HelpGenerator.Attributes
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class NoteAttribute : BaseTextAttribute
    {
       public NoteAttribute(string text) : base(text) { }
    }
}
