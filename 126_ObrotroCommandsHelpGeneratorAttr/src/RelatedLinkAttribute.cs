/*
 * Attaches related-link entries to a class, either as literal text or as the Verb-Noun name read
 * from another cmdlet type's CmdletAttribute.
 */
using System;
using System.Globalization;
using System.Management.Automation;

namespace Obrotro.Commands.HelpGenerator.Attributes
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class RelatedLinkAttribute : BaseTextAttribute
    {
        /// <summary>
        /// The name is worked out before the body runs, so a non-cmdlet type throws and CmdletType
        /// is never set.
        /// </summary>
        public RelatedLinkAttribute(Type cmdletType) : base(GetCmdletName(cmdletType))
        {
            CmdletType = cmdletType;
        }

        /// <summary>
        /// This form leaves CmdletType null.
        /// </summary>
        public RelatedLinkAttribute(string text) : base(text) { }

        private static string GetCmdletName(Type cmdletType)
        {
            var cmdletAttributes = cmdletType.GetCustomAttributes(typeof (CmdletAttribute), true);

            if(cmdletAttributes == null || cmdletAttributes.Length == 0)
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The type {0} is not a cmdlet.", cmdletType));

            var cmdletAttribute = (CmdletAttribute)cmdletAttributes[0];

            // For example, verb Get and noun Item give Get-Item; only the first attribute found is
            // read.
            return cmdletAttribute.VerbName + '-' + cmdletAttribute.NounName;
        }

        public Type CmdletType { get; private set; }
    }
}
