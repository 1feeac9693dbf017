/*
 * Wizard that collects custom text for one language into a LanguageListViewItem. The constructor
 * builds the language, text selection, welcome and footer pages, in that order. On finish, each
 * custom text page copies its edits into the item before the base wizard completes. Optional pages
 * are switched through the write-only Display properties.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.WIExt.Forms;
using System;
using UITests.Support;
using System.Collections.Generic;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Wizard
{
    [UITestsIgnoreClass(IgnoreCategory.TabOrder)]
    [UITestsIgnoreClass(IgnoreCategory.AcceptButton)]
    public partial class AddCustomTextWizard : WizardBase
    {
        private System.Windows.Forms.ListView m_allCustomText;
        private LanguageListViewItem m_customText;

        public AddCustomTextWizard()
        {
            InitializeComponent();
        }

        public AddCustomTextWizard(System.Windows.Forms.ListView allCustomText, LanguageListViewItem customText)
            : this()
        {
            m_allCustomText = allCustomText;
            m_customText = customText;
            CreateWizard();
        }

        protected override bool OnFinish(EventArgs e)
        {
            // The cast throws if a page is not a PageBase; the as-check then skips any page that
            // is not a CustomTextPage.
            foreach (IEditorPage iPage in m_pages)
            {
                PageBase page = (PageBase)iPage;
                CustomTextPage customTextPage = page as CustomTextPage;
                if (customTextPage != null)
                {
                    customTextPage.UpdateConfiguration(m_customText);
                }
            }
            // The pages write into m_customText first, so the item already holds the edits when
            // base.OnFinish is called.
            return base.OnFinish(e);
        }

        internal bool DisplayWelcomePage
        {
            set
            {
                UpdateOptionalPage(PageKey.WelcomePage, value);
            }
        }

        internal bool DisplayFooterPage
        {
            set
            {
                UpdateOptionalPage(PageKey.FooterPage, value);
            }
        }

        private void CreateWizard()
        {
            AllPagesList[PageKey.LanguagePage] = new LanguagePage(m_allCustomText, m_customText);
            AllPagesList[PageKey.TextSelectionPage] = new TextSelectionPage(this, m_customText);
            AllPagesList[PageKey.WelcomePage] = new WelcomeMessagePage(this, m_customText);
            AllPagesList[PageKey.FooterPage] = new FooterPage(this, m_customText);

            // Every page's help request is routed to the wizard's shared help extender.
            foreach (KeyValuePair<Enum, PageBase> pair in AllPagesList)
            {
                pair.Value.HelpRequested += u_helpExtender.form_HelpRequested;
            }

            AddPage(AllPagesList[PageKey.LanguagePage]);
            AddPage(AllPagesList[PageKey.TextSelectionPage]);
            AddPage(AllPagesList[PageKey.WelcomePage]);
            AddPage(AllPagesList[PageKey.FooterPage]);
        }

        /// <summary>
        /// These are the keys for AllPagesList; the order of the AddPage calls, not this enum, sets
        /// the page order.
        /// </summary>
        private enum PageKey
        {
            LanguagePage,
            TextSelectionPage,
            WelcomePage,
            FooterPage
        };
    }
}
