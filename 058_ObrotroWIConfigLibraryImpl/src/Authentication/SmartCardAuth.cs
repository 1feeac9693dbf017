/*
 * Smart card authentication method whose only behaviour is deriving its enabled state from client
 * configurations. It is enabled when at least one client has the smart card prompt switched on.
 */
using System.Collections;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Shared.XML;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
	/// <summary>
	/// Summary description for SmartCardAuth.
	/// </summary>
	public class SmartCardAuth: AuthMethod, ISmartCardAuth
	{
        public SmartCardAuth(AuthenticationConfiguration parent)
            : base(parent)
        {
        }
        /// <summary>
        /// Returns true only when the new state differs from the one held on entry. With no clients
        /// it ends up disabled.
        /// </summary>
        public override bool UpdateFromClients(IEnumerable configurations, IPNAConfiguration owner)
        {
            bool originalState = this.Enabled;
            bool newState = false;
            foreach (PNAClientConfiguration thisClient in configurations)
            {
                if (thisClient.LogonConfig.SmartcardPrompt.Enabled)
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
