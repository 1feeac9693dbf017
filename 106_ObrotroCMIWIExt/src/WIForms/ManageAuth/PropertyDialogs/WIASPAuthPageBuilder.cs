/*
 * Chooses authentication pages for a Web Interface configuration edited through the ASP flavour.
 * BuildPages, called from the constructor, adds a General section gated on version and enabled
 * methods. It adds an Explicit section with auth type, two-factor and password pages, plus a
 * self-service page on 4.5 or later. A Passthru section holds the Kerberos page. When Explicit is
 * enabled, the domain restriction page links to the auth type page.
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
    public class WIASPAuthPageBuilder : AuthPageBuilder
    {
        private ITransaction<IWIConfiguration> m_configTransaction;

        private DomainRestrictionPage m_DomRestrict;
        private AutoLoginPage m_AutoLogin;
        private ASPAuthTypePage m_AuthType;
        private WI2FactorPage m_2Factor;
        private WIPasswordPage m_Password;
        private SelfServicePage m_SelfService;
        private KerberosPage m_Kerberos;

        public WIASPAuthPageBuilder(ITransaction<IWIConfiguration> configTransaction, AuthsCollection collection)
            : base(configTransaction, collection)
        {

            m_configTransaction = configTransaction;

            BuildPages();
        }

        internal override IList<BasicPropertyPage> BuildPages()
        {
            ActivePages = new SortedList<PageKey, BasicPropertyPage>();

            // The first clause needs WI45 and one of Explicit, Passthru, Smartcard or
            // PassthruSmartcard; the second needs WI50 and also accepts Anonymous. Example: on a
            // 5.0 configuration where only Anonymous is enabled and EnabledMethods is 1, the
            // second clause opens the General section, which then holds only the AutoLogin page.
            if ((IsVersion45OrLater &&
                (Methods.Explicit.Enabled || 
                Methods.Passthru.Enabled || 
                Methods.Smartcard.Enabled || 
                Methods.PassthruSmartcard.Enabled))
                ||
                (IsVersion50OrLater &&
                (Methods.Explicit.Enabled ||
                Methods.Passthru.Enabled ||
                Methods.Smartcard.Enabled ||
                Methods.PassthruSmartcard.Enabled ||
                Methods.Anonymous.Enabled))
                )
            {
                this.AddGeneralSection();
            }

            if (Methods.Explicit.Enabled)
            {
                this.AddExplicitSection();
            }

            if (Methods.Passthru.Enabled)
            {
                this.AddPassthruSection();
            }

            return ActivePages.Values;
        }

        private void AddGeneralSection()
        {
            if (Methods.Explicit.Enabled ||
                Methods.Passthru.Enabled ||
                Methods.Smartcard.Enabled ||
                Methods.PassthruSmartcard.Enabled)
            {
                m_DomRestrict = new DomainRestrictionPage(GeneralPage, m_configTransaction);
                ActivePages.Add(PageKey.DomRestrict, m_DomRestrict);
                if (Methods.Explicit.Enabled)
                {

                    // The handler reads m_AuthType when the link is clicked, so it still finds the
                    // auth type page that AddExplicitSection creates after this method returns.
                    m_DomRestrict.OnLinkClick += new DomainRestrictionPage.LinkClickHandler(SwitchToAuthTypePage);
                }
            }

            // && binds tighter than ||, so this reads: 5.0 or later and any of Passthru, Smartcard
            // or PassthruSmartcard; or 5.0 or later with EnabledMethods equal to 1 and Anonymous
            // enabled. With only Explicit and Anonymous enabled, neither part holds, so no
            // AutoLogin page is added.
            if (this.IsVersion50OrLater &&
                (Methods.Passthru.Enabled || 
                 Methods.Smartcard.Enabled || 
                 Methods.PassthruSmartcard.Enabled)
                ||
                (this.IsVersion50OrLater &&
                 (Methods.EnabledMethods == 1) &&
                 (Methods.Anonymous.Enabled)))
            {
                m_AutoLogin = new AutoLoginPage(GeneralPage, m_configTransaction);
                ActivePages.Add(PageKey.AutoLogin, m_AutoLogin);
            }
            
        }

        private void AddExplicitSection()
        {
            m_AuthType = new ASPAuthTypePage(ExplicitPage, m_configTransaction);
            ActivePages.Add(PageKey.AuthType, m_AuthType);

            // On 5.0 or later the WIASP2FactorPage50 variant is used; both variants share the
            // TwoFactor key, so exactly one is added.
            if (m_configTransaction.Configuration.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI50))
            {
                m_2Factor = new WIASP2FactorPage50(ExplicitPage, m_configTransaction);
                ActivePages.Add(PageKey.TwoFactor, m_2Factor);
            }
            else
            { 
                m_2Factor = new  WIASP2FactorPage(ExplicitPage, m_configTransaction);
                ActivePages.Add(PageKey.TwoFactor, m_2Factor);
            }

            m_Password = new WIPasswordPage(ExplicitPage, m_configTransaction);
            ActivePages.Add(PageKey.Password, m_Password);

            if (m_configTransaction.Configuration.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45))
            {
                m_SelfService = new SelfServicePage(ExplicitPage, m_configTransaction);
                ActivePages.Add(PageKey.SelfService, m_SelfService);
            }
        }

        private void AddPassthruSection()
        {
            m_Kerberos = new KerberosPage(PassthruPage, m_configTransaction);
            ActivePages.Add(PageKey.Kerberos, m_Kerberos);
        }

        /// <summary>
        /// The null check keeps the request from firing while m_AuthType is unset.
        /// </summary>
        private void SwitchToAuthTypePage()
        {
            if (m_AuthType != null)
            {
                this.RaiseChangePageRequest(m_AuthType);
            }
        }

    }
}
