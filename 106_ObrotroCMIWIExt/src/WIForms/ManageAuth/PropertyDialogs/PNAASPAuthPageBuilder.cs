/*
 * Chooses authentication pages for a PNA configuration edited through the ASP flavour. BuildPages,
 * run from the constructor, checks which of Prompt, Passthru, PassthruSmartcard and Smartcard are
 * enabled. It adds pages under the General, Prompt and Smartcard categories. When a domain
 * restriction page exists, the auth type page's link raises a page change to it.
 */
using System.Collections.Generic;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.CMI.WIExt.WIForms.ManageAuth.Pages;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.PropertyDialogs
{
    public class PNAASPAuthPageBuilder : AuthPageBuilder
    {
        private IPNATransaction m_configTransaction;

        private DomainRestrictionPage m_DomRestrictPage;
        private ASPAuthTypePage m_AuthTypePage;
        private PNAKerberosPage m_KerberosPage;
        private PNAPasswordPage m_PasswordPage;
        private RoamingPage m_RoamingPage;

        /// <summary>
        /// m_configTransaction must be stored before BuildPages runs, because every page
        /// constructor is handed this field.
        /// </summary>
        public PNAASPAuthPageBuilder(IPNATransaction configTransaction, AuthsCollection collection)
            : base(configTransaction, collection)
        {

            m_configTransaction = configTransaction;

            BuildPages();
        }

        internal override IList<BasicPropertyPage> BuildPages()
        {
            ActivePages = new SortedList<PageKey, BasicPropertyPage>();

            // Smartcard alone does not open the General section; it only yields the Roaming page
            // below.
            if (Methods.Prompt.Enabled || Methods.Passthru.Enabled || Methods.PassthruSmartcard.Enabled)
            {
                this.AddGeneralSection();             
            }
            if (Methods.Prompt.Enabled)
            {                  
                this.AddPromptSection();
            }
            if (Methods.Smartcard.Enabled)
            {
                this.AddSmartcardSection();
            }

            return ActivePages.Values;
        }

        /// <summary>
        /// Handler for the auth type page link; the null check skips the request when the version
        /// is below WI45 and no domain restriction page was built.
        /// </summary>
        private void SwitchToDomainRestrictionPage()
        {
            if (m_DomRestrictPage != null)
            {
                this.RaiseChangePageRequest(m_DomRestrictPage);
            }
        }

        private void AddGeneralSection()
        {
            if (this.IsVersion45OrLater)
            {
                // Built only on 4.5 or later; the null check further down relies on this field
                // staying null otherwise.
                m_DomRestrictPage = new DomainRestrictionPage(GeneralPage, m_configTransaction);     
                ActivePages.Add(PageKey.DomRestrict, m_DomRestrictPage);
            }

            if (Methods.Prompt.Enabled || Methods.Passthru.Enabled)
            { 
                m_AuthTypePage = new ASPAuthTypePage(GeneralPage, m_configTransaction);
                ActivePages.Add(PageKey.AuthType, m_AuthTypePage);

                if (m_DomRestrictPage != null)
                {
                    m_AuthTypePage.OnLinkClick += new ASPAuthTypePage.LinkClickHandler(SwitchToDomainRestrictionPage);
                }
            }

            // Example: with only PassthruSmartcard enabled, the General section holds DomRestrict
            // (on 4.5 or later) and Kerberos, but no AuthType page.
            if (Methods.Passthru.Enabled || Methods.PassthruSmartcard.Enabled)
            {
                m_KerberosPage = new PNAKerberosPage(GeneralPage, m_configTransaction); 
                ActivePages.Add(PageKey.Kerberos, m_KerberosPage);
            }
        }

        private void AddPromptSection()
        {
            m_PasswordPage = new PNAPasswordPage(PromptPage, m_configTransaction);
            ActivePages.Add(PageKey.Password, m_PasswordPage);
        }

        private void AddSmartcardSection()
        {
            m_RoamingPage = new RoamingPage(SmartcardPage, m_configTransaction);
            ActivePages.Add(PageKey.Roaming, m_RoamingPage);
        }

    }
}
