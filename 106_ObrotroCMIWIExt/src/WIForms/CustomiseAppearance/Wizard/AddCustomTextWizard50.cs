/*
 * Variant of the custom text wizard that works on a CustomTextStore for a chosen locale. The
 * constructor builds seven pages: language, text selection, pre-login, login, access point,
 * messages and footer, all sharing one store. OnFinish has every custom text page flush its edits
 * into that store. The Display properties switch optional pages on or off by key, and Language
 * exposes the locale.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using System;
using UITests.Support;
using System.Collections.Generic;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Wizard
{
    [UITestsIgnoreClass(IgnoreCategory.AcceptButton)]
    [UITestsIgnoreClass(IgnoreCategory.TabOrder)]
    public partial class AddCustomTextWizard50 : AddCustomTextWizard
    {
        private CustomTextStore m_customTextStore;
        private LocaleBase m_locale;

        public AddCustomTextWizard50()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor, which through the base runs both designer
        /// initialisers. The base's two-argument constructor is not used, so the base's ListView
        /// and item fields stay null and its CreateWizard does not run.
        /// </summary>
        public AddCustomTextWizard50(LocaleBase locale, CustomTextStore customisations, IList<LocaleBase> customisedLanguages)
            : this()
        {
            m_locale = locale;
            m_customTextStore = customisations;
            CreateWizard(customisedLanguages);
        }

        protected override bool OnFinish(EventArgs e)
        {
            // Same walk as the base override, but each page receives the shared store.
            foreach (IEditorPage iPage in m_pages)
            {
                PageBase page = (PageBase)iPage;
                CustomTextPage customTextPage = page as CustomTextPage;
                if (customTextPage != null)
                {
                    customTextPage.UpdateConfiguration(m_customTextStore);
                }
            }
            // This calls AddCustomTextWizard.OnFinish, which walks the pages again and passes them
            // its own item field, null on this construction path.
            return base.OnFinish(e);
        }

        internal LocaleBase Language
        {
            get { return m_locale; }
            set { m_locale = value; }
        }
        
        internal bool DisplayPreLoginMessagePage
        {
            set
            {
                UpdateOptionalPage(PageKey.PreLoginMessagePage, value);
            }
        }

        internal bool DisplayLoginTextPage
        {
            set
            {
                UpdateOptionalPage(PageKey.LoginTextPage, value);
            }
        }

        internal bool DisplayAccessPointTextPage
        {
            set
            {
                UpdateOptionalPage(PageKey.AccessPointTextPage, value);
            }
        }

        internal bool DisplayMessagesTextPage
        {
            set
            {
                UpdateOptionalPage(PageKey.MessagesTextPage, value);
            }
        }
        
        /// <summary>
        /// Hides the base property of the same name and uses this class's PageKey, so it affects
        /// the footer page added here.
        /// </summary>
        internal bool DisplayFooterPage
        {
            set
            {
                UpdateOptionalPage(PageKey.FooterPage, value);
            }
        }

        private void CreateWizard(IList<LocaleBase> customisedLanguages)
        {
            AllPagesList[PageKey.LanguagePage] = new LanguagePage50(this, customisedLanguages);
            AllPagesList[PageKey.TextSelectionPage] = new TextSelectionPage50(this, m_customTextStore);
            AllPagesList[PageKey.PreLoginMessagePage] = new PreLoginMessagePage(this, m_customTextStore);
            AllPagesList[PageKey.LoginTextPage] = new LoginTextPage(this, m_customTextStore);
            AllPagesList[PageKey.AccessPointTextPage] = new AccessPointTextPage(this, m_customTextStore);
            AllPagesList[PageKey.MessagesTextPage] = new MessagesTextPage(this, m_customTextStore);
            AllPagesList[PageKey.FooterPage] = new FooterPage50(this, m_customTextStore);

            foreach (KeyValuePair<Enum, PageBase> pair in AllPagesList)
            {
                pair.Value.HelpRequested += u_helpExtender.form_HelpRequested;
            }

            AddPage(AllPagesList[PageKey.LanguagePage]);
            AddPage(AllPagesList[PageKey.TextSelectionPage]);
            AddPage(AllPagesList[PageKey.PreLoginMessagePage]);
            AddPage(AllPagesList[PageKey.LoginTextPage]);
            AddPage(AllPagesList[PageKey.AccessPointTextPage]);
            AddPage(AllPagesList[PageKey.MessagesTextPage]);
            AddPage(AllPagesList[PageKey.FooterPage]);
        }

        /// <summary>
        /// AllPagesList is keyed by Enum, and values of different enum types never compare equal,
        /// so these keys stay apart from the base class's PageKey even where the names match.
        /// </summary>
        private enum PageKey
        {
            LanguagePage,
            TextSelectionPage,
            PreLoginMessagePage,
            LoginTextPage,
            AccessPointTextPage,
            MessagesTextPage,
            WelcomePage,
            FooterPage
        };
    }
}
