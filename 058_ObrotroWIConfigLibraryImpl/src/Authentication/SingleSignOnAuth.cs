/*
 * Single sign-on authentication method with a Kerberos option that starts off. Its enabled state
 * is derived from client configurations and turns on when any client has single sign-on enabled.
 */
using System.Collections;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Shared.XML;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
	/// <summary>
	/// Summary description for SingleSignOnAuth.
	/// </summary>
	public class SingleSignOnAuth: IntegratedAuth, ISingleSignOnAuth
	{
        private bool useKerberos; //bool

        public SingleSignOnAuth(AuthenticationConfiguration parent)
            : base(parent)
        {
            useKerberos = false;
        }


        public bool UseKerberos
        {
            get
            {
                return useKerberos;
            }

            set
            {
                useKerberos = value;
            }
        }

        /// <summary>
        /// Stops at the first client with single sign-on enabled and returns true only if Enabled
        /// changed. An empty sequence disables the method; if it was on before, the call returns
        /// true.
        /// </summary>
        public override bool UpdateFromClients(IEnumerable configurations, IPNAConfiguration owner)
        {
            bool originalState = this.Enabled;
            bool newState = false;
            foreach (PNAClientConfiguration thisClient in configurations)
            {
                if (thisClient.LogonConfig.SingleSignOn.Enabled)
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
