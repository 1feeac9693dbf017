/*
 * Wizard page that edits the footer text of a LanguageListViewItem. The text is loaded from the
 * item on construction and written back on finish, and the forward button stays off while the
 * editor shows its information text.
 */
using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls;
using System;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Wizard
{
    public partial class FooterPage : CustomTextPage
    {
        public FooterPage()
        {
            InitializeComponent();
        }

        public FooterPage(AddCustomTextWizard parent, LanguageListViewItem item)
            : base(parent)
        {
            InitializeComponent();
            PopulateFromData(item);
        }

        internal override void UpdateConfiguration(LanguageListViewItem item)
        {
           // Whatever the editor yields, including null, replaces the item's footer.
           item.PlainFooter = u_footerEditor.PlainMessage;
        }

        protected override bool ValidateInput()
        {
            return u_footerEditor.ValidateInput();
        }

        protected override void UpdateControlStates()
        {
            // Only the editor's info-text-removed event turns the forward button back on.
            if (u_footerEditor.DisplayInformationText)
            {
                EnableForwardButton(false);
                Focus();
            }
        }

        private void PopulateFromData(LanguageListViewItem item)
        {
            if (item.PlainFooter != null)
            {
                u_footerEditor.PlainMessage = item.PlainFooter;
            }
        }
        private void u_footerEditor_InfoTextRemoved(object sender, EventArgs e)
        {
            EnableForwardButton(true);
        }
    }
}
