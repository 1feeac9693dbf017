/*
 * Attaches any number of code examples to a class, each with its code plus either literal
 * description text or an integer resource index.
 */
using System;

namespace Obrotro.Commands.HelpGenerator.Attributes
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class ExampleAttribute : Attribute
    {
        public ExampleAttribute(string code, string description)
        {
            Code = code;
            Description = description;
        }

        /// <summary>
        /// Description stays null here, while the other constructor leaves ResourceIndex at 0.
        /// </summary>
        public ExampleAttribute(string code, int resourceIndex)
        {
            Code = code;
            ResourceIndex = resourceIndex;
        }

        public string Code { get; private set; }
        public string Description { get; private set; }
        public int ResourceIndex { get; private set; }
    }
}
