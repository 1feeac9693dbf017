/*
 * Shared base for attributes that carry a single text string, set once at construction and read
 * through Text.
 */
using System;

namespace Obrotro.Commands.HelpGenerator.Attributes
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public abstract class BaseTextAttribute : Attribute
    {
        protected BaseTextAttribute(string text) { Text = text; }

        public string Text { get; private set; }
    }
}
