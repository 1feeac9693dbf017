/*
 * A fixed set of two-factor choices, each a shared static instance, so options compare by
 * reference. ToString returns the display text. FromExplicitAuth maps an explicit-auth
 * configuration to one of these instances.
 */
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.CMI.WIExt.Resources;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth
{
    public class TwoFactorAuthOption
    {
        public static readonly TwoFactorAuthOption SecurID = new TwoFactorAuthOption("$SecurID", true);
        public static readonly TwoFactorAuthOption SafeWord = new TwoFactorAuthOption("$SafeWord", true);
        public static readonly TwoFactorAuthOption RADIUS = new TwoFactorAuthOption("$RADIUS", true);
        public static readonly TwoFactorAuthOption Disable = new TwoFactorAuthOption("$Disable", true);
        public static readonly TwoFactorAuthOption Custom = new TwoFactorAuthOption("_", false);

        private string m_Text;

        /// <summary>
        /// Localized options get their text from Localizer.Load with the "ManageAuth_" prefix;
        /// Custom keeps "_" as is.
        /// </summary>
        private TwoFactorAuthOption(string text, bool isLocalizeKey)
        {
            if (isLocalizeKey)
            {
                this.m_Text = Localizer.Load("ManageAuth_", text);
            }
            else
            {
                this.m_Text = text;
            }
        }


        /// <summary>
        /// The instances are shared, so setting Text changes the text wherever that option appears.
        /// </summary>
        internal string Text
        {
            get
            {
                return m_Text;
            }
            set
            {
                m_Text = value;
            }
        }

        /// <summary>
        /// Checks in a fixed order: SecurID, SafeWord, RADIUS, then custom, and the first enabled
        /// one wins. With SecurID and RADIUS both enabled the result is SecurID; with none enabled
        /// it is Disable.
        /// </summary>
        public static TwoFactorAuthOption FromExplicitAuth(IExplicitAuth explicitAuth)
        {
            TwoFactorAuthOption type = Disable;
            if (explicitAuth.SecurID.Enabled)
                type = SecurID;
            else if (explicitAuth.SafeWord.Enabled)
                type = SafeWord;
            else if (explicitAuth.RADIUS.Enabled)
                type = RADIUS;
            else if (explicitAuth.CustomTwoFactor.Enabled)
                type = Custom;
            return type;
        }

        public override string ToString()
        {
            return m_Text;
        }
    }
}
