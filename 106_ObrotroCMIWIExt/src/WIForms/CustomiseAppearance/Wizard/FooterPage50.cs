/*
 * Store-based footer page: it reads the footer customisation into the editor and writes the
 * editor's message back under the Footer area on finish. The forward button stays off until the
 * editor's information text has been removed.
 */
using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls;
using System;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Wizard
{
    public partial class FooterPage50 : CustomTextPage
    {
        public FooterPage50()
        {
            InitializeComponent();
        }

        public FooterPage50(AddCustomTextWizard50 parent, CustomTextStore customTextStore)
            : base(parent)
        {
            InitializeComponent();
            PopulateFromData(customTextStore);
        }

        internal override void UpdateConfiguration(CustomTextStore customTextStore)
        {
            // Unlike the access point page, this writes on every call, whether or not the user
            // changed the text.
            customTextStore.AddOrUpdate(CustomTextStore.CustomisableAreas.Footer,
                                        CustomTextStore.CustomisableMessages.Footer,
                                        u_footerEditor.PlainMessage);
        }

        protected override bool ValidateInput()
        {
            return u_footerEditor.ValidateInput();
        }
 
        protected override void UpdateControlStates()
        {
            // The button stays off until u_footerEditor_InfoTextRemoved turns it back on.
            if (u_footerEditor.DisplayInformationText)
            {
                EnableForwardButton(false);
                Focus();
            }
        }

        private void PopulateFromData(CustomTextStore customTextStore)
        {
            string footerMessage = customTextStore.GetCustomisation(CustomTextStore.CustomisableAreas.Footer,
                                                                    CustomTextStore.CustomisableMessages.Footer);
            if (footerMessage != null)
            {
                u_footerEditor.PlainMessage = footerMessage;
            }
            // Runs whether or not a footer is stored, leaving the preview with no screen set and
            // its footer highlighted.
            u_miniOverview1.Screen = null;
            u_miniOverview1.HighlightFooter = true;
        }

        private void u_footerEditor_InfoTextRemoved(object sender, EventArgs e)
        {
            EnableForwardButton(true);
        }
    }
}
