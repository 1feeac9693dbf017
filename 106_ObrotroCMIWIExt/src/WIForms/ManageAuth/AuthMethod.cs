using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.PNAClient.Authentication;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth
{
    /// <summary>
    /// One of possible authentications under WebInterface.
    /// </summary>
    /// <remarks>
    /// Since WI cann't have 2 conceptually identical authentication methods
    /// that only differ in type (for example, "Explicit" and "Explicit(PNA)"),
    /// we need just one object, that would incapsulate all needed info:
    /// internal values (Name) and UI string (ToStringWithHotKey())
    /// </remarks>
    public class AuthMethod
    {
        // is method enabled (doesn't require WI.Save() to set)
        private bool m_Enabled;

        // is it default for the site (doesn't require WI.Save() to set)
        private bool m_PNAIsDefault;

        /// <summary>
        /// Set by the PNA overload of PopulateFromData. The WI overload leaves it unchanged, so it
        /// stays null unless a PNA method was given.
        /// </summary>
        private ILogonMethod m_PNALogonMethod;

        #region UI String

        /// <summary>
        /// Method dependent string
        /// </summary>
        /// <remarks>
        /// For Explicit, for examples, for both explicit clients will be the same.
        /// Used when adding/updating
        /// </remarks>
        private string m_LocKey = "";

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="locKey"> UI string modifier. If needed. Different for different methods.</param>
        internal AuthMethod(string locKey)
        {
            // Looked up under the "ManageAuth_" prefix each time the UI text is built.
            m_LocKey = locKey;
        }

        #endregion

        #region Populating from the model

        /// <summary>
        /// Get all info about WI style auth method
        /// </summary>
        internal void PopulateFromData(IAuthMethod method)
        {
            Enabled = method.Enabled;
            // WI-style methods have no default, so no default suffix is ever shown for them.
            PNAIsDefault = false;
        }

        /// <summary>
        /// Get info about specific PNA auth mehtod
        /// </summary>
        internal void PopulateFromData(ILogonMethod method)
        {
            PNALogonMethod = method;
            Enabled = method.Enabled;
            // Only the PNA overload can mark a method as default.
            PNAIsDefault = method.DefaultMethod;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Is enabled
        /// </summary>
        internal bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        /// <summary>
        /// If method is default (PNA only thing)
        /// </summary>
        internal bool PNAIsDefault
        {
            get { return m_PNAIsDefault; }
            set { m_PNAIsDefault = value; }
        }

        /// <summary>
        /// Returns PNA style auth method or null
        /// </summary>
        internal ILogonMethod PNALogonMethod
        {
            get { return m_PNALogonMethod; }
            set { m_PNALogonMethod = value; }
        }

        #endregion

        /// <summary>
        /// Returns method name as it would be shown in the UI
        /// </summary>
        internal string ToStringWithHotKey()
        {
            return Localizer.Load("ManageAuth_", m_LocKey);
        }

        /// <summary>
        /// This function returns only the text from 
        /// ToString() which is to be added to the ListviewItem.
        /// </summary>
        internal virtual string CleanString()
        {
            // Removes every '*' that is still in ToString's text, including any in the appended
            // default suffix. For example, "Name*" becomes "Name".
            string strRet = ToString();
            strRet = strRet.Replace("*", string.Empty);
            return strRet;
        }

        /// <summary>
        /// Returns method name as it would be shown in the UI
        /// </summary>
        public override string ToString()
        {
            string m_Text = ToStringWithHotKey();

            //Remove '*' since we show the default method by bolding it.
            m_Text = UIStringsHelper.TrimAccessibleName(m_Text);

            // The suffix is added after trimming, so TrimAccessibleName never sees it. The result
            // is "<name> <default text>".
            if (PNAIsDefault)
            {
                m_Text = m_Text + " " + Localizer.Load("ManageAuth_", "$Default");
            }

            return m_Text;
        }
    }
}
