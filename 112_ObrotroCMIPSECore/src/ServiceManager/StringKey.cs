/*
 * Pairs a resource key with the PSESubsystem it is looked up in; the one-argument constructor and
 * the implicit conversion leave the subsystem Unknown, which GetExceptionString resolves as a
 * global string.
 */
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Core.ServiceManager
{
    public class StringKey
    {
        private string prefix;
        private PSESubsystem subsystem;

        public StringKey(string pfx)
        {
            prefix = pfx;
            subsystem = PSESubsystem.Unknown;
        }

        public StringKey(string pfx, PSESubsystem sub)
            : this(pfx)
        {
            subsystem = sub;
        }

        /// <summary>
        /// Lets string literals be returned where a StringKey is expected.
        /// </summary>
        public static implicit operator StringKey(string pfx)
        {
            return new StringKey(pfx);
        }

        public string Prefix
        {
            get { return prefix; }
        }

        public PSESubsystem Subsystem
        {
            get { return subsystem; }
        }
    }
}
