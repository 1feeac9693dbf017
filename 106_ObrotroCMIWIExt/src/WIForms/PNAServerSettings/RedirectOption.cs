/*
 * A fixed set of three redirect choices, each a single shared instance made through the private
 * constructor and compared by reference elsewhere. ToString returns the localized text for its
 * key, so a combo box holding these instances shows translated labels.
 */
namespace Obrotro.CMI.WIExt.WIForms.PNAServerSettings
{
    using Obrotro.CMI.WIExt.Resources;



    /// <summary>
    /// Summary description for RedirectOption.
    /// </summary>
    public class RedirectOption
    {
        public static RedirectOption None = new RedirectOption("$PNAServerSettings_RedirectNone");
        public static RedirectOption Relative = new RedirectOption("$PNAServerSettings_RedirectRelative");
        public static RedirectOption Absolute = new RedirectOption("$PNAServerSettings_RedirectAbsolute");

        private string m_LocKey;

        private RedirectOption(string locKey)
        {
            m_LocKey = locKey;
        }

        public override string ToString()
        {
            string localized = Localizer.Load("WIForms_", m_LocKey);
            return localized;
        }
    }
}
