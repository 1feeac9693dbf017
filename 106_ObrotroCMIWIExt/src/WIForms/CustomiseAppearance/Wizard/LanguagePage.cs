using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WinFormsControls.Forms;


namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Wizard
{
	/*---------------------------------------------------------------------
	 * Representation of UI and logic for page of the wizard which prompts
	 * for the language of the custom text.
	 *--------------------------------------------------------------------*/
	public class LanguagePage : CustomTextPage
	{
		// Variables.
		private ListView m_allCustomText;
		/// <summary>
		/// An empty locale name marks add mode; any other name marks the edit of that locale's
		/// existing customisation.
		/// </summary>
		private LanguageListViewItem m_customText;
		// Standard designer data.
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton u_standard;
		private System.Windows.Forms.RadioButton u_custom;
		private System.Windows.Forms.TextBox u_customLanguage;
		private System.Windows.Forms.ComboBox u_standardLanguages;
		private TLabel u_assistText;
		private System.Windows.Forms.Panel u_radioPanel;


		/*-----------------------------------------------------------------
		 * Constructors and destructors.
		 *----------------------------------------------------------------*/


		// Default constructor. Ensure default designer components are
		// created.
		public LanguagePage ()
		{
			// Create in VS's generated code.
			InitializeComponent();
			// Runs after InitializeComponent because the radio button captions it copies are only
			// set once resources have been applied.
			MaintainAccessibility();
		}



		// Constructor used when page added from wizard. Take data from
		// wizard which will enable populating the controls.
		public LanguagePage (ListView allCustomText, LanguageListViewItem customText) : this()
		{
			// Both fields must be set before PopulateFromData, which reads the current locale and
			// scans the full list for duplicates.
			m_allCustomText = allCustomText;
			m_customText = customText;
			PopulateFromData ();
		}


		/*-----------------------------------------------------------------
		 * Methods and properties overriding the base class.
		 *----------------------------------------------------------------*/


		// Set the custom text data from the UI.
		internal override void UpdateConfiguration (LanguageListViewItem customText)
		{
			// Based on whether standard or custom is chosen, populate.
			if (u_standard.Checked)
				customText.Locale = (StandardLocale) u_standardLanguages.SelectedItem;
			else
				customText.Locale = new CustomLocale (u_customLanguage.Text.Trim());
		}



		// Update control statess to reflect current contents.
		protected override void UpdateControlStates ()
		{
			// Enable/Disable controls based on chosen radio button.
			u_standardLanguages.Enabled = u_standard.Checked;
			// This overrides the Enabled value set by UpdateStandardLangState, so the combo
			// follows the radio button once states are refreshed.
			u_customLanguage.Enabled = u_custom.Checked;
			UIControlsHelper.UpdateEnabledState (u_assistText, u_custom.Checked);
		}



		// Validate user input for custom language only.
		protected override bool ValidateInput()
		{
			bool isValid = true;

			// First check if we're got custom selected.
			if (u_custom.Checked)
			{
				// Empty custom locale is not allowed.
				isValid = ! (UIStringsHelper.IsTrimmedEmpty (u_customLanguage.Text));
				if (! isValid)
				{
					MessageBoxHelper.WarningBox ("$CustomiseAppearance_CustomLocaleRequired");
				}
				// Now check it's of correct format too.
				else
				{
					// The trimmed text is checked because UpdateConfiguration stores the trimmed
					// text.
					isValid = Validator.IsValidLocale (u_customLanguage.Text.Trim());
					if (! isValid)
						MessageBoxHelper.WarningBox ("$CustomiseAppearance_InvalidCustomLocale");
				}
			}

			// Return result of validation.
			return isValid;
		}


		// Maintains accessability names after contents have been translated.
		// Currently most controls just use the correct text already, but
		// a couple don't.
		private void MaintainAccessibility ()
		{
			u_standardLanguages.AccessibleName = UIStringsHelper.TrimAccessibleName (u_standard.Text);
			u_customLanguage.AccessibleName = UIStringsHelper.TrimAccessibleName (u_custom.Text);
		}


		/*-----------------------------------------------------------------
		 * Private methods.
		 *----------------------------------------------------------------*/


		// Set controls for currently selected locale.
		private void PopulateFromData ()
		{
			// If we have an empty locale, we're in add mode.
			if (m_customText.Locale.Name.Length == 0)
				PopulateForAdd();
			// If we have a locale, we're in edit mode.
			else
				PopulateForEdit();

			// Update control states to ensure correct page is in control.
			UpdateControlStates();
		}



		// Populate the screen for the add mode.
		private void PopulateForAdd ()
		{
			// Populate the list of standard languages.
			BuildStandardLangCombo();

			// Default to standard, if standard is unavailable, default to custom.
			u_standard.Checked = HasStandardLang;
			// Both radios are set explicitly so the page never shows neither checked; each change
			// raises CheckedChanged and refreshes control states.
			u_custom.Checked = ! HasStandardLang;
		}



		// Populate the controls for the edit mode.
		private void PopulateForEdit ()
		{
			// Populate the list of standard languages.
			BuildStandardLangCombo();

			// Programatically match the standard langauge.
			if (m_customText.Locale is StandardLocale)
			{
				u_standard.Checked = true;
				// This must follow BuildStandardLangCombo, which has already selected index 0. The
				// match works because the combo keeps the current locale even though it is
				// customised.
				u_standardLanguages.SelectedItem = m_customText.Locale;
			}
			else
			{
				u_custom.Checked = true;
				u_customLanguage.Text = m_customText.Locale.Name;
			}
		}



		// Setup the standard language combo box.
		private void BuildStandardLangCombo()
		{
			// Add the standard locales to the combo.
			CultureInfo[] cultures = CultureInfo.GetCultures (CultureTypes.NeutralCultures);
			// Neutral cultures only, so the list offers "fr" but not "fr-FR". The invariant
			// culture has an empty name and is skipped.
			foreach (CultureInfo culture in cultures)
			{
				// Ignore invariant culture.
				if (culture.Name.Length > 0)
				{
					StandardLocale newLocale = new StandardLocale (culture);

					// If this is our current locale, it must be shown - it's being
					// edited.
					bool isCurrent = newLocale.Equals (m_customText.Locale);

					// If it's not the current, check if this locale has already been
					// setup for customisation. If so, we cannot allow it to be setup
					// again.
					bool alreadySetup = HasCustomised (newLocale);

					// The locale being edited is found in the full list too, so without isCurrent
					// it would be hidden from its own edit.
					if (isCurrent || ! alreadySetup)
						u_standardLanguages.Items.Add (newLocale);
				}
			}

			// Set standard languages in desired state.
			UpdateStandardLangState();
		}



		// Check if this location has already been customised for the given locale.
		private bool HasCustomised (StandardLocale standardLocale)
		{
			bool hasCustomised = false;

			// Look for customisations for this locale.
			foreach (LanguageListViewItem customText in m_allCustomText.Items)
			{
				// Compares with Equals against every entry, including the one being edited.
				if (customText.Locale.Equals (standardLocale))
				{
					hasCustomised = true;
					break;
				}
			}

			// Return our indicator.
			return hasCustomised;
		}



		// Update the control state for the standard langauge radio button and
		// combo box.
		private void UpdateStandardLangState ()
		{
			// If we have items in our combo box, we have languages left to
			// customise. Therefore we can enable the controls on this page and select
			// the first item.

			if (HasStandardLang)
			{
				u_standard.Enabled = true;
				u_standardLanguages.Enabled = true;
				// Selecting the first entry of the sorted list means SelectedItem is never null
				// while standard is checked, so the cast in UpdateConfiguration holds.
				u_standardLanguages.SelectedIndex = 0;
			}
			else
			{
				u_standard.Enabled = false;
				// With no standard language left, PopulateForAdd falls back to custom.
				u_standardLanguages.Enabled = false;
			}
		}



		// Check whether there is a standard language available.
		private bool HasStandardLang
		{
			get { return u_standardLanguages.Items.Count > 0; }
		}



		// Update control states when standard is checked.
		private void u_standard_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateControlStates ();
		}



		// Update control states when custom is checked.
		private void u_custom_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateControlStates ();
		}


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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (LanguagePage));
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
			// LanguagePage
			// 
			resources.ApplyResources (this, "$this");
			this.Controls.Add (this.u_radioPanel);
			this.Controls.Add (this.u_assistText);
			this.Controls.Add (this.u_standardLanguages);
			this.Controls.Add (this.u_customLanguage);
			this.Name = "LanguagePage";
			this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.Small;
			this.u_radioPanel.ResumeLayout (false);
			this.u_radioPanel.PerformLayout ();
			this.ResumeLayout (false);
			this.PerformLayout ();

		}
		#endregion
	}
}
