/*
 * Wizard page that edits the access point welcome, system and title texts. The constructor loads
 * any stored values from the CustomTextStore into the editors, and the wizard later calls
 * UpdateConfiguration to write them back. While both editors still show their information text,
 * UpdateControlStates turns the forward button off; the info-text-removed or default-text-removed
 * event from any of the three controls turns it back on.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls;
using System;
using UITests.Support;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Wizard
{
    [UITestsIgnoreMember("u_nameTextBox", IgnoreCategory.AccessibleName)]
    public partial class AccessPointTextPage : CustomTextPage
    {
        public AccessPointTextPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the store's texts right after the controls exist, so the designer's resource text
        /// is replaced only where the store holds a customisation.
        /// </summary>
        public AccessPointTextPage(AddCustomTextWizard50 parent, CustomTextStore customTextStore)
            : base(parent)
        {
            InitializeComponent();
            PopulateFromData(customTextStore);
        }

        internal override void UpdateConfiguration(CustomTextStore customTextStore)
        {
            // The welcome and system texts are written only when the user changed the editor and
            // it yields a message, so an untouched editor leaves the store's entry as it was; the
            // title is written on every call.
            if (u_welcomeTextEditor.InformationTextChanged && u_welcomeTextEditor.PlainMessage != null)
            {
                customTextStore.AddOrUpdate(CustomTextStore.CustomisableAreas.AccessPoint,
                                            CustomTextStore.CustomisableMessages.AccessPoint_Welcome,
                                            u_welcomeTextEditor.PlainMessage);
            }
            if (u_systemTextEditor.InformationTextChanged && u_systemTextEditor.PlainMessage != null)
            {
                customTextStore.AddOrUpdate(CustomTextStore.CustomisableAreas.AccessPoint,
                                            CustomTextStore.CustomisableMessages.AccessPoint_System,
                                            u_systemTextEditor.PlainMessage);
            }
            customTextStore.AddOrUpdate(CustomTextStore.CustomisableAreas.AccessPoint,
                                        CustomTextStore.CustomisableMessages.AccessPoint_Title,
                                        u_titleTextBox.PlainTitle);
        }

        protected override bool ValidateInput()
        {
            // The && stops early: if the welcome text fails its own check, the system editor is
            // not validated.
            return (u_welcomeTextEditor.ValidateInput() && u_systemTextEditor.ValidateInput());
        }
        
        protected override void UpdateControlStates()
        {
            // The button is switched off only while both editors still show their information
            // text; if either has had it removed, this leaves the button as it is.
            if (u_welcomeTextEditor.DisplayInformationText
                && u_systemTextEditor.DisplayInformationText)
            {
                EnableForwardButton(false);
                Focus();
            }
        }

        private void PopulateFromData(CustomTextStore customTextStore)
        {
            string welcomeMessage = customTextStore.GetCustomisation(CustomTextStore.CustomisableAreas.AccessPoint,
                                                                     CustomTextStore.CustomisableMessages.AccessPoint_Welcome);
            string systemMessage = customTextStore.GetCustomisation(CustomTextStore.CustomisableAreas.AccessPoint,
                                                                    CustomTextStore.CustomisableMessages.AccessPoint_System);
            string titleMessage = customTextStore.GetCustomisation(CustomTextStore.CustomisableAreas.AccessPoint,
                                                                    CustomTextStore.CustomisableMessages.AccessPoint_Title);
            // A null result means no customisation is stored, so the control keeps its designer
            // text.
            if (welcomeMessage != null)
            {
                u_welcomeTextEditor.PlainMessage = welcomeMessage;
            }
            if (systemMessage != null)
            {
                u_systemTextEditor.PlainMessage = systemMessage;
            }
            if (titleMessage != null)
            {
                u_titleTextBox.PlainTitle = titleMessage;
            }
            u_miniOverview1.Screen = Screen.App;
        }

        private void u_InfoTextRemoved(object sender, EventArgs e)
        {
            EnableForwardButton(true);
        }

        /// <summary>
        /// Runs on Load, which comes after the constructor has already filled the title box.
        /// </summary>
        private void u_PageLoad(object sender, EventArgs e)
        {
            u_titleTextBox.DisplayDefaultText = true;
        }
    }
}
