/*
 * Two auth-method classes for a passthrough logon. The base class carries a service URL, and the
 * 45 subclass adds a password-prompt flag. Both chain to AuthMethod with the owning
 * AuthenticationConfiguration. The constructor switches the method off through AuthMethod's
 * Enabled setter, which may drop the write depending on the parent's auth point. UpdateFromClients
 * is not overridden in the 45 class, so both classes always return false from it and never change
 * state from client configurations.
 */
using System.Collections;
using Obrotro.WI.Configuration.Authentication;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
	public class AGEPassthruAuth: AuthMethod, IAGEPassthruAuth
	{
		#region Constants
        internal const string defaultServiceUrl = ""; 
		#endregion

        #region private member
        private string serviceURL = null;

        #endregion

		#region constructor

        public AGEPassthruAuth(AuthenticationConfiguration parent)
			: base(parent)
		{
            // The field already defaults to false, so a dropped write leaves the same result.
            Enabled = false;
            serviceURL = AGEPassthruAuth.defaultServiceUrl;
		}
		#endregion

        #region Implementation of IAGEPassthruAuth

        public string ServiceURL
        {
            get
            {
                return serviceURL;
            }
            set
            {
                serviceURL = value;
            }
        }
		#endregion

        #region Base Class Implementation
        public override bool UpdateFromClients(IEnumerable configurations, Obrotro.WI.Configuration.IPNAConfiguration owner)
        {
            return false;
        }
		#endregion
	}

    public class AGEPassthruAuth45 : AGEPassthruAuth, IAGEPassthruAuth45
    {
        #region Constants
        internal const bool defaultPromptPassword = false;
        #endregion

        #region private member
        private bool promptPassword = false;

        #endregion

        #region constructor

        public AGEPassthruAuth45(AuthenticationConfiguration parent)
            : base(parent)
        {
            // Repeats the field initializer; the base constructor has already run by this point.
            promptPassword = defaultPromptPassword;
        }
        #endregion

        #region Implementation of IAGEPassthruAuth45

        public bool PromptPassword
        {
            get
            {
                return promptPassword;
            }
            set
            {
                promptPassword = value;
            }
        }
        #endregion
    }
}
