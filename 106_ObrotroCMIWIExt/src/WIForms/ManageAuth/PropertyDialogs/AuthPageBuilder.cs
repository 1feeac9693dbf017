/*
 * Base class for builders that decide which authentication property pages a dialog shows. It holds
 * the configuration transaction and the AuthsCollection of methods. It creates five CategoryPage
 * headings that derived builders pass as parents to the pages they add, and it offers version
 * tests against the configuration. Derived constructors call BuildPages, which fills ActivePages.
 * A page that needs to jump to a sibling page calls RaiseChangePageRequest, which forwards the
 * target to handlers attached through ChangePageRequest.
 */
using System;
using Obrotro.WI.Configuration;
using Obrotro.CMI.WIExt.Forms.Property;
using Obrotro.CMI.WIExt.WIForms.ManageAuth.Pages;
using System.Collections.Generic;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.ConfigLibraryImpl;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.PropertyDialogs
{
    public abstract class AuthPageBuilder 
    {
			
        #region private Members
        private ITransaction m_configTransaction;

        private AuthsCollection m_Methods;

        /// <summary>
        /// Keyed by PageKey, so Values comes back in the enum's declared order rather than the
        /// order pages were added; adding the same key twice in one build throws.
        /// </summary>
        private SortedList<PageKey, BasicPropertyPage> m_ActivePages;

        private CategoryPage m_GeneralPage;

        private CategoryPage m_ExplicitPage;

        private CategoryPage m_PassthruPage;

        private CategoryPage m_PromptPage;

        private CategoryPage m_SmartcardPage;

        /// <summary>
        /// The declaration order here is the display order of built pages, because ActivePages
        /// sorts on these values.
        /// </summary>
        internal enum PageKey
        {
            DomRestrict,
            AuthType,
            TwoFactor,
            Password,
            SelfService,
            Kerberos,
            Roaming,
            AutoLogin
        };
        #endregion
        #region Constructor
        public AuthPageBuilder(ITransaction configTransaction, AuthsCollection methods)
		{
            m_Methods = methods;
            m_configTransaction = configTransaction;

            // The c_ name fields are instance field initializers, which run before this
            // constructor body, so the names are already set when the category pages are created.
            m_ExplicitPage = new CategoryPage(c_Explicit);
            m_GeneralPage = new CategoryPage(c_General);
            m_PassthruPage = new CategoryPage(c_Passthru);
            m_PromptPage = new CategoryPage(c_Prompt);
            m_SmartcardPage = new CategoryPage(c_Smartcard);
        }
        #endregion
        #region Events

        private AuthPropertyDialog.ChangePageRequestHandler ChangePageRequestEvent;

        internal event AuthPropertyDialog.ChangePageRequestHandler ChangePageRequest
        {
            add { ChangePageRequestEvent += value; }
            remove { ChangePageRequestEvent -= value; }
        }

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected void RaiseChangePageRequest(IEditorPage page)
        {
            if (ChangePageRequestEvent != null)
                ChangePageRequestEvent(page);
        }

        #endregion
        #region Properties

        protected AuthsCollection Methods  
        {
            get{ return this.m_Methods;  }
        }

        protected CategoryPage ExplicitPage  
        {
            get { return m_ExplicitPage; }
        }

        protected CategoryPage GeneralPage  
        {
            get { return m_GeneralPage; }
        }

        protected CategoryPage PassthruPage  
        {
            get { return m_PassthruPage; }
        }

        protected CategoryPage PromptPage  
        {
            get { return m_PromptPage; }
        }

        protected CategoryPage SmartcardPage  
        {
            get { return m_SmartcardPage; }
        }

        internal SortedList<PageKey, BasicPropertyPage> ActivePages
        {
            get { return m_ActivePages; }
            set { m_ActivePages = value; }
        }

        private string c_General = "General";

        private string c_Explicit = "Explicit";

        private string c_Passthru = "Passthrough";

        private string c_Prompt = "Prompt";

        private string c_Smartcard = "Smartcard";

        /// <summary>
        /// True when the configuration's major.minor version is at least WI45; it is read from the
        /// transaction on every access.
        /// </summary>
        protected bool IsVersion45OrLater
        {
            get
            {
                return m_configTransaction.Configuration.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI45);
            }
        }

        protected bool IsVersion50OrLater
        {
            get
            {
                return m_configTransaction.Configuration.Version.MajorMinor.GreaterThanOrEqual(MajorMinorVersion.WI50);
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Implementations replace ActivePages with a new list and return its Values, a view that
        /// stays tied to that list.
        /// </summary>
        internal abstract IList<BasicPropertyPage> BuildPages();
  
        #endregion
    }
}
