/*
 * Chooses authentication pages for a Web Interface configuration edited through the JSP flavour.
 * Everything hinges on Explicit. When it is enabled, BuildPages adds a domain restriction page
 * under General on 4.5 or later. It then adds auth type, two-factor and password pages under
 * Explicit, plus a self-service page on 4.5 or later. With Explicit disabled, the page list is
 * empty.
 */
using System;
using System.Collections.Generic;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.WI.Configuration;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.CMI.WIExt.WIForms.ManageAuth.Pages;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.PropertyDialogs
{
    public class WIJSPAuthPageBuilder : AuthPageBuilder
    {
        private ITransaction<IWIConfiguration> m_configTransaction;

        private DomainRestrictionPage m_DomRestrict;
        private WIPasswordPage m_Password;
        private WIJSP2FactorPage m_2Factor;
        private JSPAuthTypePage m_AuthType;
        private SelfServicePage m_SelfService;


        public WIJSPAuthPageBuilder(ITransaction<IWIConfiguration> configTransaction, AuthsCollection collection)
            : base( configTransaction, collection)
        {

            // Stored before BuildPages, which passes it to each page constructor.
            m_configTransaction = configTransaction;

            BuildPages();
        }

        internal override IList<BasicPropertyPage> BuildPages()
        {
            ActivePages = new SortedList<PageKey, BasicPropertyPage>();

            if (Methods.Explicit.Enabled)
            {
                // Below WI45 the General section is skipped entirely, so there is no domain
                // restriction page and no link to wire.
                if (this.IsVersion45OrLater)
                {
                    this.AddGeneralSection();
                }
                this.AddExplicitSection();
            }

            return ActivePages.Values;
        }

        private void AddGeneralSection()
        {
           m_DomRestrict = new DomainRestrictionPage(GeneralPage,m_configTransaction);
           ActivePages.Add(PageKey.DomRestrict, m_DomRestrict);

           if (Methods.Explicit.Enabled)
           {
               // Subscribed before m_AuthType exists; SwitchToAuthTypePage reads the field at
               // click time, after AddExplicitSection has set it.
               m_DomRestrict.OnLinkClick += new DomainRestrictionPage.LinkClickHandler(SwitchToAuthTypePage);
           }
        }
     
        private void AddExplicitSection()
        {
            m_AuthType = new JSPAuthTypePage(ExplicitPage,m_configTransaction);
            ActivePages.Add(PageKey.AuthType, m_AuthType);

            m_2Factor = new WIJSP2FactorPage(ExplicitPage, m_configTransaction);
            ActivePages.Add(PageKey.TwoFactor, m_2Factor);

            m_Password = new WIPasswordPage(ExplicitPage, m_configTransaction);
            ActivePages.Add(PageKey.Password, m_Password);

            // Same WI45 test as IsVersion45OrLater, done directly on the transaction.
            if (m_configTransaction.Configuration.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45))
            {
                m_SelfService = new SelfServicePage(ExplicitPage,m_configTransaction);
                ActivePages.Add(PageKey.SelfService, m_SelfService);
            }
             
        }

        private void SwitchToAuthTypePage()
        {          
            if (m_AuthType != null)
            {
                this.RaiseChangePageRequest(m_AuthType);
            }
        }

      
    }
}
