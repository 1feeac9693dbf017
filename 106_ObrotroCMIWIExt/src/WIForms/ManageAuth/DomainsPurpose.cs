using Obrotro.CMI.WIExt.Resources;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth
{
    /// <summary>
    /// Is used to localize common strings for Domain groupbox
    /// </summary>
    public class DomainsPurpose
    {
        #region Localized string

        /// <summary>
        /// LocKey to modify the header of the groupbox
        /// </summary>
        private string m_LocKey = "";

        #endregion


        #region Fixed objects

        // Actually, it's better than enum, 'cause when we need to pass these things around, we don't need
        // to perform unneded enum --> FrendlyString transformations

        /// <summary>
        /// Restricted domains
        /// </summary>
        internal static readonly DomainsPurpose Selection 
            = new DomainsPurpose("$DomainsSelection");

        /// <summary>
        /// Domains restricted to exclusively
        /// </summary>
        internal static readonly DomainsPurpose Restriction 
            = new DomainsPurpose("$RestrictedDomains");

        /// <summary>
        /// Empty
        /// </summary>
        internal static readonly DomainsPurpose Empty
            = new DomainsPurpose("$DomainsEmpty");

        /// <summary>
        /// Prepopulated
        /// </summary>
        internal static readonly DomainsPurpose PrePopulated
            = new DomainsPurpose("$DomainsPrePopulated");

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        private DomainsPurpose(string locKey)
        {
            // The constructor is private, so only the four static instances exist and callers can
            // compare them by reference. The key only picks the groupbox header text.
            m_LocKey = locKey;
        }

        /// <summary>
        /// Return localized string
        /// </summary>
        public override string ToString()
        {
            // Loaded again on each call with the "ManageAuth_" prefix, so the text follows the
            // current localization.
            return Localizer.Load("ManageAuth_", m_LocKey);
        }
    }
}
