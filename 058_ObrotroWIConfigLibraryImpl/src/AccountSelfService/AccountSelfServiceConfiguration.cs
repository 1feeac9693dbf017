/*
 * Holds the account self-service settings as a plain mutable object: one URL and two flags, for
 * account unlock and for password reset. The constructor seeds each field from the internal
 * default constants. A new instance therefore starts with an empty URL and both features off. The
 * properties then read and write the fields with no checks.
 */
using Obrotro.WI.Configuration.AccountSelfService;

namespace Obrotro.WI.ConfigLibraryImpl.AccountSelfService
{
    public class AccountSelfServiceConfiguration : IAccountSelfServiceConfiguration
    {
        #region Constants
        /// <summary>
        /// Internal, so other classes in this assembly can reuse these starting values.
        /// </summary>
        internal const string defaultAccountSelfServiceUrl = "";
        internal const bool defaultAllowAccountUnlock = false;
        internal const bool defaultAllowPasswordReset = false;
        #endregion

        #region private member
        private string accountSelfServiceUrl;
        private bool allowAccountUnlock;
        private bool allowPasswordReset;
        #endregion

        #region constructor
        public AccountSelfServiceConfiguration()
        {
            accountSelfServiceUrl = defaultAccountSelfServiceUrl;
            allowAccountUnlock = defaultAllowAccountUnlock;
            allowPasswordReset = defaultAllowPasswordReset;
        }
        #endregion

        #region Implementation of IAccountSelfServiceConfiguration
        public string AccountSelfServiceUrl
        {
            get
            {
                return accountSelfServiceUrl;
            }
            set
            {
                // Any value is stored as given, null included.
                accountSelfServiceUrl = value;
            }
        }

        public bool AllowUserAccountUnlock
        {
            get
            {
                return allowAccountUnlock;
            }
            set
            {
                allowAccountUnlock = value;
            }
        }

        public bool AllowUserPasswordReset
        {
            get
            {
                return allowPasswordReset;
            }
            set
            {
                allowPasswordReset = value;
            }
        }
        #endregion
    }
}
