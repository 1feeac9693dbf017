/*
 * Extends the explicit domain logon settings with a credential format, a password-expiry warning
 * policy and period, and a separate list of domains to display. The constructor sets the defaults:
 * UPN credentials, a warning after 14 days and a 14-day period. The only validation is the range
 * check on the period, and its bounds are exposed through the minimum and maximum properties.
 */
using System;
using System.Collections.Generic;
using Obrotro.WI.Configuration.Authentication;

namespace Obrotro.WI.ConfigLibraryImpl.Authentication
{
    public class ExplicitUDPAuth45 : ExplicitUDPAuth, IExplicitUDPAuth45
    {
        internal const CredentialFormat defaultCredentialFormat = CredentialFormat.CredentialFormat_UPN;
        internal const ShowPasswordExpiryWarning defaultPasswordExpiryWarning = ShowPasswordExpiryWarning.ShowPasswordExpiry_After14Days;
        internal const int defaultPwdExpiryWarningPeriod = 14;
        internal const int maxPwdExpiryWarningPeriod = 999;
        internal const int minPwdExpiryWarningPeriod = 0;

        private CredentialFormat credentialFormat;
        private ShowPasswordExpiryWarning passwordExpiryWarning;
        private int pwdExpiryWarningPeriod;

        private List<string> displayDomains;

        public ExplicitUDPAuth45(AuthenticationConfiguration parent)
            : base(parent)
        {
            //defaults are set just in case explicit auth is not enabled
            credentialFormat = defaultCredentialFormat;
            passwordExpiryWarning = defaultPasswordExpiryWarning;
            pwdExpiryWarningPeriod = defaultPwdExpiryWarningPeriod;

            displayDomains = new List<string>();
        }

        public CredentialFormat CredentialFormatPolicy
        {
            get
            {
                return credentialFormat;
            }
            set
            {
                credentialFormat = value;
            }
        }

        public ShowPasswordExpiryWarning PasswordExpiryWarning
        {
            get
            {
                return passwordExpiryWarning;
            }
            set
            {
                passwordExpiryWarning = value;
            }
        }

        public int PasswordExpiryWarningPeriod
        {
            get
            {
                return pwdExpiryWarningPeriod;
            }
            set
            {
                // Both bounds are inclusive, so 0 and 999 are accepted. Values such as -1 or 1000
                // throw ArgumentException and leave the stored period unchanged.
                if ((value >= this.MinimumPasswordExpiryWarningPeriod) &&
                    (value <= this.MaximumPasswordExpiryWarningPeriod))
                {
                    pwdExpiryWarningPeriod = value;
                }
                else
                {
                    throw new ArgumentException("ExplicitUDPAuth45 PasswordExpiryWarningPeriod Invalid value");
                }
            }
        }

        /// <summary>
        /// Reports the fixed upper bound that the PasswordExpiryWarningPeriod setter checks
        /// against. The minimum property reports the lower bound the same way.
        /// </summary>
        public int MaximumPasswordExpiryWarningPeriod
        {
            get
            {
                return maxPwdExpiryWarningPeriod;
            }
        }

        public int MinimumPasswordExpiryWarningPeriod
        {
            get
            {
                return minPwdExpiryWarningPeriod;
            }
        }

        //	Access to domains for selection list display
        public List<string> DisplayDomains
        {
            get
            {
                return displayDomains;
            }
            set
            {
                // Copies the incoming sequence, and a null value throws ArgumentNullException from
                // the List constructor. The getter returns the live list, so edits made through it
                // change this configuration.
                displayDomains = new List<string>(value);
            }
        }
    }
}
