using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WinFormsControls.Forms;
using System.Globalization;


namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Wizard
{
    /*---------------------------------------------------------------------
     * Representation of UI and logic for page of the wizard which prompts
     * for user to choose the locale for which text will be customised.
     *--------------------------------------------------------------------*/
    public class LanguagePage50 : CustomTextPage
    {
        // All locales that have already been customised.
        IList<LocaleBase> currentCustomisedLanguages;

        // Standard designer data.
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton u_standard;
        private System.Windows.Forms.RadioButton u_custom;
        private System.Windows.Forms.TextBox u_customLanguage;
        private System.Windows.Forms.ComboBox u_standardLanguages;
        private TLabel u_assistText;
        private System.Windows.Forms.Panel u_radioPanel;

        #region Constructors and destructors

        // Default constructor. Ensure default designer components are
        // created.
        public LanguagePage50 ()
        {
            // Create in VS's generated code.
            InitializeComponent();
            MaintainAccessibility();
        }



        // Constructor used when page added from wizard. Take wizard reference
        // which will enable populating the controls.
        public LanguagePage50(AddCustomTextWizard50 parent, IList<LocaleBase> customisedLanguages)
            : base (parent)
        {
            // This constructor chains to base(parent), not this(), so the designer setup and
            // accessibility names must be repeated here.
            InitializeComponent();
            MaintainAccessibility();

            // Also keeps the list for IsLanguageCodeUsed, which runs later during validation.
            PopulateFromData(customisedLanguages);
        }
        #endregion


        #region Methods and properties overriding the base class

        // Set the custom text data from the UI.
        internal override void UpdateConfiguration(CustomTextStore customTextStore)
        {
            LocaleBase locale;

            // Based on whether standard or custom is chosen, populate.
            if (u_standard.Checked)
            {
                locale = (StandardLocale)u_standardLanguages.SelectedItem;
            }
            else
            {
                // Uses the same string-to-locale conversion as IsLanguageCodeUsed, so the
                // duplicate check tests the locale that is actually stored.
                locale = CustomTextHelper.LocaleFromString(u_customLanguage.Text.Trim());
            }

            // Record the language in the wizard.
            ((AddCustomTextWizard50)ParentWizard).Language = locale;
        }



        // Update control statess to reflect current contents.
        protected override void UpdateControlStates()
        {
            // Enable/Disable controls based on chosen radio button.
            u_standardLanguages.Enabled = u_standard.Checked;
            u_customLanguage.Enabled = u_custom.Checked;
            UIControlsHelper.UpdateEnabledState(u_assistText, u_custom.Checked);
        }



        // Validate user input for custom language only.
        protected override bool ValidateInput()
        {
            bool isValid = true;

            // First check if we're got custom selected.
            if (u_custom.Checked)
            {
                // Empty custom locale is not allowed.
                isValid = !(UIStringsHelper.IsTrimmedEmpty(u_customLanguage.Text));
                if (!isValid)
                {
                    MessageBoxHelper.WarningBox("$CustomiseAppearance_CustomLocaleRequired");
                }
                // Now check it's of correct format too.
                else
                {
                    isValid = Validator.IsValidLocale(u_customLanguage.Text.Trim());
                    if (!isValid)
                        MessageBoxHelper.WarningBox("$CustomiseAppearance_InvalidCustomLocale");
                }

                // Check we do not already have customised for this language.
                if (IsLanguageCodeUsed(u_customLanguage.Text.Trim()))
                {
                    // The duplicate check runs even after an earlier failure. This guard keeps it
                    // to one warning box and stops it overwriting an earlier false.
                    if (isValid)
                    {
                        isValid = false;
                        MessageBoxHelper.WarningBox("$CustomiseAppearance_LocaleAlreadyDefined");
                    }
                }
            }

            // Return result of validation.
            return isValid;
        }


        // Maintains accessability names after contents have been translated.
        // Currently most controls just use the correct text already, but
        // a couple don't.
        private void MaintainAccessibility()
        {
            u_standardLanguages.AccessibleName = UIStringsHelper.TrimAccessibleName(u_standard.Text);
            u_customLanguage.AccessibleName = UIStringsHelper.TrimAccessibleName(u_custom.Text);
        }
        #endregion


        #region Private methods

        // Set controls for currently selected locale.
        private void PopulateFromData(IList<LocaleBase> customisedLanguages)
        {
            // So we can find out if given languages are already customised.
            currentCustomisedLanguages = customisedLanguages;

            // If we're editing, we have a fixed language and we must acknowledge
            // it too.
            if (ParentWizard is EditCustomTextWizard50)
                PopulateForEdit(customisedLanguages);
            else
                PopulateForAdd(customisedLanguages);

            // Update control states to ensure correct page is in control.
            UpdateControlStates();
        }



        // Populate the screen for the add mode.
        private void PopulateForAdd(IList<LocaleBase> customisedLanguages)
        {
            // Populate the list of standard languages.
            BuildStandardLangCombo(customisedLanguages);

            // Default to standard, if standard is unavailable, default to custom.
            u_standard.Checked = HasStandardLang;
            // Both radios are set so exactly one is checked; each change raises CheckedChanged.
            u_custom.Checked = !HasStandardLang;
        }



        // Populate the controls for the edit mode.
        private void PopulateForEdit(IList<LocaleBase> customisedLanguages)
        {
            // Populate the list of standard languages.
            BuildStandardLangCombo(customisedLanguages);

            // Programatically match the standard langauge.
            LocaleBase locale = ((AddCustomTextWizard50)ParentWizard).Language;
            // In edit mode the wizard must already hold a language; Name is read from it below.
            if (locale is StandardLocale)
            {
                u_standard.Checked = true;
                // This must come after BuildStandardLangCombo, which selected index 0. The current
                // language is kept in the combo so it can be matched here.
                u_standardLanguages.SelectedItem = locale;
            }
            else
            {
                u_custom.Checked = true;
                u_customLanguage.Text = locale.Name;
            }
        }



        // Setup the standard language combo box.
        private void BuildStandardLangCombo(IList<LocaleBase> customisedLanguages)
        {
            // Add the standard locales to the combo.
            CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.NeutralCultures);
            foreach (CultureInfo culture in cultures)
            {
                // Ignore invariant culture.
                if (culture.Name.Length > 0)
                {
                    StandardLocale newLocale = new StandardLocale(culture);

                    // If this is our current locale, it must be shown - it's being
                    // edited.
                    bool isCurrent = newLocale.Equals(((AddCustomTextWizard50)ParentWizard).Language);

                    // If it's not the current, check if this locale has already been
                    // setup for customisation. If so, we cannot allow it to be setup
                    // again.

                    bool alreadySetup = customisedLanguages.Contains(newLocale);

                    if (isCurrent || !alreadySetup)
                        u_standardLanguages.Items.Add(newLocale);
                }
            }

            // Set standard languages in desired state.
            UpdateStandardLangState();
        }



        // Update the control state for the standard langauge radio button and
        // combo box.
        private void UpdateStandardLangState()
        {
            // If we have items in our combo box, we have languages left to
            // customise. Therefore we can enable the controls on this page and select
            // the first item.

            if (HasStandardLang)
            {
                u_standard.Enabled = true;
                u_standardLanguages.Enabled = true;
                // The combo is sorted, so this picks the first entry in display order.
                // SelectedItem then stays non-null for the cast in UpdateConfiguration.
                u_standardLanguages.SelectedIndex = 0;
            }
            else
            {
                u_standard.Enabled = false;
                u_standardLanguages.Enabled = false;
            }
        }



        // Check whether there is a standard language available.
        private bool HasStandardLang
        {
            get { return u_standardLanguages.Items.Count > 0; }
        }



        // Check if this language code has been used already.
        protected bool IsLanguageCodeUsed(string langaugeCode)
        {
            // Find out what locale this represents.
            LocaleBase locale = CustomTextHelper.LocaleFromString(langaugeCode);

            // Have we already got this langauge used?
            if (currentCustomisedLanguages.Contains(locale))
            {
                // A locale that is already customised is only accepted when it is the one being
                // edited. For example, re-entering the edited locale's own code passes.
                bool isEditing = EditingLocale(locale);

                // If we are not editing this locale, we cannot use this code
                if (! isEditing)
                    return true;
            }

            // If we didn't catch above, the code is unused.
            return false;
        }



        // Check if the given locale is the one currently being edited.
        protected bool EditingLocale(LocaleBase locale)
        {
            // Get the current locale.
            LocaleBase currentLocale = (((AddCustomTextWizard50)ParentWizard).Language);

            // With no current language nothing is being edited, so any match in the list counts as
            // a duplicate.
            if (currentLocale == null)
                return false;

            // Make comparison; if the locales don't match, we're not editing it.
            int iComparison = currentLocale.CompareTo(locale);
            // Equality here means CompareTo returns zero, whereas the list lookup above uses
            // Equals.
            if (iComparison != 0)
                return false;

            // The locales match.
            return true;
        }
        #endregion


        #region Event handlers

        // Update control states when standard is checked.
        private void u_standard_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateControlStates();
        }



        // Update control states when custom is checked.
        private void u_custom_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateControlStates();
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }



        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (LanguagePage50));
            this.u_standard = new System.Windows.Forms.RadioButton ();
            this.u_custom = new System.Windows.Forms.RadioButton ();
            this.u_customLanguage = new System.Windows.Forms.TextBox ();
            this.u_standardLanguages = new System.Windows.Forms.ComboBox ();
            this.u_assistText = new Obrotro.WinFormsControls.Forms.TLabel ();
            this.u_radioPanel = new System.Windows.Forms.Panel ();
            this.u_radioPanel.SuspendLayout ();
            this.SuspendLayout ();
            // 
            // u_standard
            // 
            resources.ApplyResources (this.u_standard, "u_standard");
            this.u_standard.Checked = true;
            this.u_standard.Name = "u_standard";
            this.u_standard.TabStop = true;
            this.u_standard.UseVisualStyleBackColor = true;
            this.u_standard.CheckedChanged += new System.EventHandler(this.u_standard_CheckedChanged);
            // 
            // u_custom
            // 
            resources.ApplyResources (this.u_custom, "u_custom");
            this.u_custom.Name = "u_custom";
            this.u_custom.UseVisualStyleBackColor = true;
            this.u_custom.CheckedChanged += new System.EventHandler(this.u_custom_CheckedChanged);
            // 
            // u_customLanguage
            // 
            resources.ApplyResources (this.u_customLanguage, "u_customLanguage");
            this.u_customLanguage.Name = "u_customLanguage";
            // 
            // u_standardLanguages
            // 
            this.u_standardLanguages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_standardLanguages.FormattingEnabled = true;
            resources.ApplyResources (this.u_standardLanguages, "u_standardLanguages");
            this.u_standardLanguages.Name = "u_standardLanguages";
            this.u_standardLanguages.Sorted = true;
            // 
            // u_assistText
            // 
            this.u_assistText.AccessibleName = null;
            this.u_assistText.BackColor = System.Drawing.SystemColors.Control;
            this.u_assistText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources (this.u_assistText, "u_assistText");
            this.u_assistText.Name = "u_assistText";
            this.u_assistText.TruncatedToolTipText = null;
            this.u_assistText.UnTruncatedToolTipText = null;
            // 
            // u_radioPanel
            // 
            resources.ApplyResources (this.u_radioPanel, "u_radioPanel");
            this.u_radioPanel.Controls.Add (this.u_custom);
            this.u_radioPanel.Controls.Add (this.u_standard);
            this.u_radioPanel.Name = "u_radioPanel";
            // 
            // LanguagePage50
            // 
            resources.ApplyResources (this, "$this");
            this.Controls.Add (this.u_radioPanel);
            this.Controls.Add (this.u_assistText);
            this.Controls.Add (this.u_standardLanguages);
            this.Controls.Add (this.u_customLanguage);
            this.Name = "LanguagePage50";
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.Small;
            this.u_radioPanel.ResumeLayout (false);
            this.u_radioPanel.PerformLayout ();
            this.ResumeLayout (false);
            this.PerformLayout ();

        }
        #endregion
    }
}
