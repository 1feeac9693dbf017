/*
 * Smart card single sign-on, an integrated method. It is enabled when any supplied client
 * configuration has smart card single sign-on switched on.
 */
using System.Collections;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Shared.XML;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
	/// <summary>
	/// Summary description for SmartCardSingleSignOnAuth.
	/// </summary>
	public class SmartCardSingleSignOnAuth: IntegratedAuth, ISmartCardSingleSignOnAuth
	{
        public SmartCardSingleSignOnAuth(AuthenticationConfiguration parent)
            : base(parent)
        {
        }
        /// <summary>
        /// The first match ends the scan, and an empty or non-matching sequence disables the
        /// method. The return value is true only if Enabled changed; for example, a method that was
        /// off plus one matching client gives true.
        /// </summary>
        public override bool UpdateFromClients(IEnumerable configurations, IPNAConfiguration owner)
        {
            bool originalState = this.Enabled;
            bool newState = false;
            foreach (PNAClientConfiguration thisClient in configurations)
            {
                if (thisClient.LogonConfig.SmartcardSingleSignOn.Enabled)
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
