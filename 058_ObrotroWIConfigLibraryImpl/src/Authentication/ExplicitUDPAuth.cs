/*
 * Holds explicit logon settings for domain entry: hiding the domain field, restricting domains,
 * and the domain and UPN suffix lists. It keeps this method exclusive with explicit NDS through
 * the shared parent configuration. Its enabled state can also be recomputed from client
 * configurations, and that call reports whether the state changed.
 */
using System.Collections;
using System.Collections.Generic;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Shared.XML;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
    /// <summary>
    /// Summary description for ExplicitUDPAuth.
    /// </summary>
    public class ExplicitUDPAuth : ExplicitAuth, Obrotro.WI.Configuration.Authentication.IExplicitUDPAuth
    {
        internal const bool defaultDomainFieldHidden = false;
        internal const bool defaultDomainsRestricted = false;
//        UserDomain authentication
        private bool domainFieldHidden;//		bool
        private bool domainsRestricted;//		bool
        private List<string> domains;
        private List<string> upnSuffixes;
        /// <summary>
        /// The list fields are never null. They start empty here, and the setters copy into new
        /// lists, where a null value throws ArgumentNullException.
        /// </summary>
        public ExplicitUDPAuth(AuthenticationConfiguration parent) : base(parent)
        {
            domainsRestricted = defaultDomainsRestricted;
            domains = new List<string>();
            upnSuffixes = new List<string>();
        }

        protected override bool EnabledImpl
        {
            get
            {
                return base.EnabledImpl;
            }

            set
            {
                base.EnabledImpl = value;
                // Enabling switches explicit NDS off, but disabling leaves NDS untouched.
                if (value) //If enabling UDP then turn off NDS auth
                {
                    Parent.ExplicitNDS.Enabled = false;
                }
            }
        }

        public bool DomainFieldHidden
        {
            get
            {
                return domainFieldHidden;
            }

            set
            {
                domainFieldHidden = value;
            }
        }

        public bool DomainsRestricted
        {
            get
            {
                return domainsRestricted;
            }

            set
            {
                domainsRestricted = value;
            }
        }

        public List<string> Domains
        {
            get
            {
                return domains;
            }

            set
            {
                // Copies the given sequence, so later edits to the caller's list do not leak in.
                // The getter hands out the live list, so edits made through it change this
                // configuration.
                domains = new List<string>(value);
            }
        }

        public List<string> UPNSuffixes
        {
            get
            {
                return upnSuffixes;
            }

            set
            {
                upnSuffixes = new List<string>(value);
            }
        }

        /// <summary>
        /// Turns the method on when some client shows a prompt without NDS support, and returns
        /// true only if the state flipped. For example, if it was off and the clients are [prompt
        /// with NDS, prompt without NDS], the second one matches, so it turns on and returns true.
        /// An empty sequence disables it.
        /// </summary>
        public override bool UpdateFromClients(IEnumerable configurations, IPNAConfiguration owner)
        {
            bool originalState = Enabled;
            bool newState = false;
            foreach (PNAClientConfiguration thisClient in configurations)
            {
                if ((thisClient.LogonConfig.Prompt.Enabled) && (!thisClient.LogonConfig.Prompt.SupportNDS))
                {
                    newState = true;
                    break;
                }
            }
            this.Enabled = newState;
            return !(newState == originalState);
        }
    }
}
