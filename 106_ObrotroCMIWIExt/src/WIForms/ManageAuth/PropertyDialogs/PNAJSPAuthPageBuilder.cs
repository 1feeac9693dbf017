/*
 * Chooses authentication pages for a PNA configuration edited through the JSP flavour. Only Prompt
 * matters. When it is enabled, BuildPages adds the General section (a domain restriction page on
 * 4.5 or later, plus the auth type page) and the password page under Prompt. Otherwise the list is
 * empty.
 */
using System.Collections.Generic;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.CMI.WIExt.WIForms.ManageAuth.Pages;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.PropertyDialogs
{
    public class PNAJSPAuthPageBuilder : AuthPageBuilder
    {
        private IPNATransaction m_configTransaction;

        private DomainRestrictionPage m_DomRestrictPage;
        private JSPAuthTypePage m_AuthTypePage;
        private PNAPasswordPage m_PasswordPage;

        public PNAJSPAuthPageBuilder(IPNATransaction configTransaction, AuthsCollection collection)
            : base(configTransaction, collection)
        {

            m_configTransaction = configTransaction;

            BuildPages();
        }


        internal override IList<BasicPropertyPage> BuildPages()
        {
            ActivePages = new SortedList<PageKey, BasicPropertyPage>();

            // Both sections depend on Prompt; with it disabled the dialog gets no pages.
            if (Methods.Prompt.Enabled)
            {
                this.AddGeneralSection();
                this.AddPromptSection();
            }

            return ActivePages.Values;
        }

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
                m_DomRestrictPage = new DomainRestrictionPage(GeneralPage, m_configTransaction);
                ActivePages.Add(PageKey.DomRestrict, m_DomRestrictPage);
            }

            // The order of the Add calls does not matter; ActivePages sorts DomRestrict ahead of
            // AuthType by PageKey.
            m_AuthTypePage = new JSPAuthTypePage(GeneralPage, m_configTransaction);

            if (m_DomRestrictPage != null)
            {
                // Subscribed only when the target page exists; below WI45 this builder attaches no
                // handler to the link.
                m_AuthTypePage.OnLinkClick += new JSPAuthTypePage.LinkClickHandler(SwitchToDomainRestrictionPage);
            }

            ActivePages.Add(PageKey.AuthType, m_AuthTypePage);

        }

        private void AddPromptSection()
        {
            m_PasswordPage = new PNAPasswordPage(PromptPage, m_configTransaction);
            ActivePages.Add(PageKey.Password, m_PasswordPage);
        }
     
    }
}
