/*
 * Editing form of the custom text wizard that reuses the base pages and finish logic; its
 * constructor applies its own designer resources after the base has already built the pages.
 */
using System.Windows.Forms;
using UITests.Support;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Wizard
{
    [UITestsIgnoreClass(IgnoreCategory.TabOrder)]
    [UITestsIgnoreClass(IgnoreCategory.AcceptButton)]
    public partial class EditCustomTextWizard : AddCustomTextWizard
    {
        public EditCustomTextWizard()
        {
            InitializeComponent();
        }

        public EditCustomTextWizard(ListView allCustomText, LanguageListViewItem customText)
            : base(allCustomText, customText)
        {
            InitializeComponent();
        }
    }
}
