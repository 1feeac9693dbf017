/*
 * Editing form of the store-based wizard that reuses the base pages and finish logic; its own
 * designer resources are applied after the base constructor has built the seven pages.
 */
using System.Collections.Generic;
using UITests.Support;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Wizard
{
    [UITestsIgnoreClass(IgnoreCategory.AcceptButton)]
    [UITestsIgnoreClass(IgnoreCategory.TabOrder)]
    public partial class EditCustomTextWizard50 : AddCustomTextWizard50
    {
        public EditCustomTextWizard50()
        {
            InitializeComponent();
        }

        public EditCustomTextWizard50(LocaleBase locale, CustomTextStore customisation, IList<LocaleBase> customisedLanguages)
            : base(locale, customisation, customisedLanguages)
        {
            InitializeComponent();
        }
    }
}
