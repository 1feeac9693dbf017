/*
 * Lets the user manage custom branding text per language: a list of customised languages, a
 * default-language combo built from that list, and a read-only preview of the messages stored for
 * one area of the chosen language. PopulateFromData fills m_customisations, a sorted map from
 * locale to CustomTextStore, and the list from the branding configuration. The Add, Edit and
 * Remove handlers keep the list, the default combo and that map in step, and each ends in
 * UpdateControlStates, which re-sorts, enables controls and refreshes the preview. List item text
 * of the form "Name [culture]" is the only link back to a map key, parsed by
 * LocaleFromDisplayName. Nothing is written to the configuration until the dialog closes with OK.
 */
#region Using Directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;
using Obrotro.WI.Configuration.UI;
using Obrotro.WI.Configuration;
using UITests.Support;
using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Wizard;
using Obrotro.CMI.WIExt.Resources;
#endregion Using Directives


namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance
{
    [UITestsIgnoreMember("u_noCustomisationsLabel", IgnoreCategory.TabOrder)]
    public class ContentForm50 : BasicForm
    {
        /// <summary>
        /// Runs only the control setup; the transaction and both lookup maps stay unset, so nothing
        /// here that reads them can run on an instance built this way.
        /// </summary>
        private ContentForm50()
        {
            InitializeComponent();

            u_customisedLanguagesList.UseShortcutKeySet = (int)ManagedListViewBase.ShortcutKeys.DuplicateSupport;
            MaintainAccessibility();
        }

        /// <summary>
        /// Callers must follow construction with PopulateFromData; until then the list, the map and
        /// the default combo are empty.
        /// </summary>
        public ContentForm50(ITransaction configTransaction)
        {
            InitializeComponent();

            u_customisedLanguagesList.UseShortcutKeySet = 
                (int)ManagedListViewBase.ShortcutKeys.DuplicateSupport;
            MaintainAccessibility();

            // Every read and write of configuration goes through this transaction, via
            // BrandingConfig, UIConfig and UpdateConfiguration.
            m_configTransaction = configTransaction;
            
            //Customisable areas such as LoginTitle, PreLoginText etc.
            m_areaEnumMap = new Dictionary<string, CustomTextStore.CustomisableAreas>();
            
            //Customisable messages for a specific customisable area. e.g., LoginTitle, LoginWelcome etc
            m_messagesEnumMap = new Dictionary<CustomTextStore.CustomisableMessages, string>();
            
            //name of customisable areas
            m_areaEnumMap.Add("$PreLoginScreenText", CustomTextStore.CustomisableAreas.PreLogin_Screen);
            m_areaEnumMap.Add("$LoginScreenText", CustomTextStore.CustomisableAreas.Login_Screen);
            m_areaEnumMap.Add("$AccessPointScreenText", CustomTextStore.CustomisableAreas.AccessPoint);
            m_areaEnumMap.Add("$MessagesScreenText", CustomTextStore.CustomisableAreas.Messages);
            m_areaEnumMap.Add("$FooterAreaText", CustomTextStore.CustomisableAreas.Footer);
            
            //name of the customisable messages
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.PreLogin_Title, "$PreLoginTitleText");
            // Values are resource keys for the bold title of each message in the preview; every
            // message a store returns must have an entry here, or the indexer in PreviewCustomText
            // throws KeyNotFoundException.
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.PreLogin_Message, "$PreLoginMessageText");
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.PreLogin_Button, "$PreLoginButtonText");
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.Login_Title, "$LoginTitleText");
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.Login_Welcome, "$LoginWelcomeText");
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.Login_System, "$LoginSystemText");
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.AccessPoint_Title, "$AccessPointTitleText");
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.AccessPoint_Welcome, "$AccessPointWelcomeText");
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.AccessPoint_System, "$AccessPointSystemText");
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.Messages_Title, "$MessagesTitleText");
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.Messages_Welcome, "$MessagesWelcomeText");
            m_messagesEnumMap.Add(CustomTextStore.CustomisableMessages.Footer, "$FooterText");

            //Displaying customisable areas for custom text
            foreach (string key in m_areaEnumMap.Keys)
            {
                // Each item keeps the raw resource key so PreviewCustomText can map the selection
                // back to an area, while the combo shows the localized text from
                // AreaComboBoxItem.ToString.
                u_AreaCombo.Items.Add(new AreaComboBoxItem(key));
            }
            u_customisedLanguagesList.ManagedList.SelectedIndexChanged +=new EventHandler(u_customisedLanguagesList_SelectedIndexChanged);
            // Selecting index 0 raises u_AreaCombo_SelectedIndexChanged; the list is still empty,
            // so the preview is only cleared. It also makes sure SelectedItem is never null when
            // PreviewCustomText casts it later.
            u_AreaCombo.SelectedIndex = 0;
        }

        #region Methods

        /// <summary>
        /// Populates the form from the branding configuration
        /// </summary>
        internal void PopulateFromData()
        {
            // Order matters: the default combo is copied from the list items, the stored default
            // can only be selected once the combo has entries, and UpdateControlStates then falls
            // back to the first entry if nothing got selected.
            LoadCustomisedLanguages();
            BuildDefaultLangCombo(u_customisedLanguagesList.ManagedList);
            SetDefaultCustomTextLocale(u_customisedLanguagesList.ManagedList);
            UpdateControlStates(u_customisedLanguagesList);
        }

        private void LoadCustomisedLanguages()
        {
            u_customisedLanguagesList.ManagedList.Items.Clear();
            // The helper is given this form's own map; the loop below reads that map's keys after
            // LoadCustomisedText, so the helper is what fills it.
            CustomTextHelper customTextHelper = new CustomTextHelper(m_customisations); 

            // A direct cast, so a customised text object that is not ICustomText50 throws
            // InvalidCastException here.
            customTextHelper.LoadCustomisedText((ICustomText50)BrandingConfig.CustomisedText);
            foreach (LocaleBase language in m_customisations.Keys)
            {
               // The text comes from the locale's ToString and is later parsed by
               // LocaleFromDisplayName, which needs a "[culture]" part in it to find the map key
               // again.
               u_customisedLanguagesList.ManagedList.Items.Add(language.ToString());
            }
        }

        /// <summary>
        /// Copies item text, not locales, so combo entries match list text exactly; the combo is
        /// Sorted, so its order is alphabetical whatever the list order.
        /// </summary>
        private void BuildDefaultLangCombo(ListView listView)
        {
            u_defaultLangCombo.Items.Clear();
            foreach (ListViewItem item in listView.Items)
            {
                u_defaultLangCombo.Items.Add(item.Text);
            }
        }
        #endregion Methods

        #region FormUtils

        /// <summary>
        /// Designer container; Dispose releases it only when it was assigned.
        /// </summary>
        private IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        private FlowLayoutPanel u_bodyPanel;
        /// <summary>
        /// Designer layout: properties come from the form's resources, and layout is suspended
        /// while controls are nested. u_bottomPanel and u_helpExtender are inherited from
        /// BasicForm, not declared in this class.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContentForm50));
            this.u_bodyPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.u_noCustomisationsLabel = new System.Windows.Forms.Label();
            this.u_customisedLanguagesList = new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERUDManagedListView();
            this.u_PreviewGroup = new System.Windows.Forms.GroupBox();
            this.u_customisedText = new System.Windows.Forms.RichTextBox();
            this.u_AreaCombo = new System.Windows.Forms.ComboBox();
            this.u_AreaLabel = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.u_defaultLangCombo = new System.Windows.Forms.ComboBox();
            this.u_defaultDesc = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_defaultLangLabel = new System.Windows.Forms.Label();
            this.u_compactMsg = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.u_bodyPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.u_PreviewGroup.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_bodyPanel
            // 
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Controls.Add(this.panel1);
            this.u_bodyPanel.Controls.Add(this.panel2);
            this.u_bodyPanel.Controls.Add(this.u_compactMsg);
            this.u_bodyPanel.Name = "u_bodyPanel";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.u_noCustomisationsLabel);
            this.panel1.Controls.Add(this.u_customisedLanguagesList);
            this.panel1.Controls.Add(this.u_PreviewGroup);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // u_noCustomisationsLabel
            // 
            resources.ApplyResources(this.u_noCustomisationsLabel, "u_noCustomisationsLabel");
            this.u_noCustomisationsLabel.BackColor = System.Drawing.SystemColors.Window;
            this.u_noCustomisationsLabel.Name = "u_noCustomisationsLabel";
            // 
            // u_customisedLanguagesList
            // 
            resources.ApplyResources(this.u_customisedLanguagesList, "u_customisedLanguagesList");
            this.u_customisedLanguagesList.Name = "u_customisedLanguagesList";
            this.u_customisedLanguagesList.ShowAddEditRemove = true;
            this.u_customisedLanguagesList.ShowUpDown = false;
            this.u_customisedLanguagesList.Edit += new ManagedListViewBase.ItemManagementEventHandler(this.u_customisedLanguagesList_Edit);

            this.u_customisedLanguagesList.Remove += new ManagedListViewBase.ItemManagementEventHandler(this.u_customisedLanguagesList_Remove);
            this.u_customisedLanguagesList.Add += new ManagedListViewBase.ItemManagementEventHandler(this.u_customisedLanguagesList_Add);
           
            // 
            // u_PreviewGroup
            // 
            this.u_PreviewGroup.Controls.Add(this.u_customisedText);
            this.u_PreviewGroup.Controls.Add(this.u_AreaCombo);
            this.u_PreviewGroup.Controls.Add(this.u_AreaLabel);
            resources.ApplyResources(this.u_PreviewGroup, "u_PreviewGroup");
            this.u_PreviewGroup.Name = "u_PreviewGroup";
            this.u_PreviewGroup.TabStop = false;
            // 
            // u_customisedText
            // 
            this.u_customisedText.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.u_customisedText, "u_customisedText");
            this.u_customisedText.Name = "u_customisedText";
            this.u_customisedText.ReadOnly = true;
            // 
            // u_AreaCombo
            // 
            resources.ApplyResources(this.u_AreaCombo, "u_AreaCombo");
            this.u_AreaCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_AreaCombo.FormattingEnabled = true;
            this.u_AreaCombo.Name = "u_AreaCombo";
            this.u_AreaCombo.SelectedIndexChanged += new System.EventHandler(this.u_AreaCombo_SelectedIndexChanged);
            // 
            // u_AreaLabel
            // 
            resources.ApplyResources(this.u_AreaLabel, "u_AreaLabel");
            this.u_AreaLabel.Name = "u_AreaLabel";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.u_defaultLangCombo);
            this.panel2.Controls.Add(this.u_defaultDesc);
            this.panel2.Controls.Add(this.u_defaultLangLabel);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // u_defaultLangCombo
            // 
            resources.ApplyResources(this.u_defaultLangCombo, "u_defaultLangCombo");
            this.u_defaultLangCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_defaultLangCombo.Name = "u_defaultLangCombo";
            this.u_defaultLangCombo.Sorted = true;
            // 
            // u_defaultDesc
            // 
            this.u_defaultDesc.AccessibleName = null;
            resources.ApplyResources(this.u_defaultDesc, "u_defaultDesc");
            this.u_defaultDesc.BackColor = System.Drawing.SystemColors.Control;
            this.u_defaultDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_defaultDesc.MultiLine = true;
            this.u_defaultDesc.Name = "u_defaultDesc";
            this.u_defaultDesc.TruncatedToolTipText = null;
            this.u_defaultDesc.UnTruncatedToolTipText = null;
            // 
            // u_defaultLangLabel
            // 
            resources.ApplyResources(this.u_defaultLangLabel, "u_defaultLangLabel");
            this.u_defaultLangLabel.Name = "u_defaultLangLabel";
            // 
            // u_compactMsg
            // 
            resources.ApplyResources(this.u_compactMsg, "u_compactMsg");
            this.u_compactMsg.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Information;
            this.u_compactMsg.Name = "u_compactMsg";
            // 
            // ContentForm50
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_bodyPanel);
            this.u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.defaultPage);
            this.Name = "ContentForm50";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bodyPanel, 0);
            this.u_bodyPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.u_PreviewGroup.ResumeLayout(false);
            this.u_PreviewGroup.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion FormUtils

        #region Privates

        /// <summary>
        /// Shows add, edit and remove buttons but no up/down; its item text is the key back into
        /// m_customisations.
        /// </summary>
        private Obrotro.CMI.WIExt.Forms.Controls.ManagedList.AERUDManagedListView u_customisedLanguagesList;
        private System.Windows.Forms.ColumnHeader columnHeader1;

        /// <summary>
        /// Must run after InitializeComponent, since the label text it copies is applied from
        /// resources there.
        /// </summary>
        private void MaintainAccessibility()
        {
            // Update accessible names for controls that don't have labels
            // but do have associated Labels
            u_defaultLangCombo.AccessibleName = UIStringsHelper.TrimAccessibleName(u_defaultLangLabel.Text);
            u_AreaCombo.AccessibleName = UIStringsHelper.TrimAccessibleName(u_AreaLabel.Text);
        }

        /// <summary>
        /// Does nothing when no language is listed. Otherwise it reads the default locale from
        /// CustomTextDefaultLocale when the branding is IBrandingConfiguration50, else from
        /// WelcomeMsgDefaultLocale, and selects its display text in the combo.
        /// </summary>
        private void SetDefaultCustomTextLocale(ListView listView)
        {
            if (listView.Items.Count > 0)
            {
                string defaultLocaleString;
                
                if (BrandingConfig is IBrandingConfiguration50)
                {
                    IBrandingConfiguration50 branding = BrandingConfig as IBrandingConfiguration50;
                    ICustomText50 customText =
                            branding.CustomisedText as ICustomText50;
                    defaultLocaleString = customText.CustomTextDefaultLocale;
                }
                else
                {
                    defaultLocaleString = BrandingConfig.CustomisedText.WelcomeMsgDefaultLocale;
                }
                
                // A string that does not parse to a locale gives null and the combo is left alone;
                // UpdateControlStates then picks the first entry.
                LocaleBase defaultLocale = CustomTextHelper.LocaleFromString(defaultLocaleString);

                if (defaultLocale != null)
                {
                    u_defaultLangCombo.SelectedItem = defaultLocale.ToString();
                }
            }
        }

        /// <summary>
        /// Always returns true, so OnClosing never cancels an OK close.
        /// </summary>
        private bool ValidateInput()
        {
            return true;
        }

        /// <summary>
        /// Writes the dialog's state back. Per-language text is rewritten only for an
        /// IWIConfiguration50 configuration; the default locale is written for every configuration
        /// type, as null when no language is listed.
        /// </summary>
        private void UpdateConfiguration()
        {
            if (m_configTransaction.Configuration is IWIConfiguration50)
            {
                IWIConfiguration50 config = (IWIConfiguration50)m_configTransaction.Configuration;
                ICustomText50 customText = (ICustomText50)config.BrandingConfiguration.CustomisedText; 
                CustomTextHelper customTextHelper = new CustomTextHelper(m_customisations);

                // Clearing first means languages removed in this dialog do not remain in the
                // configuration after the listed ones are stored.
                customTextHelper.ClearCustomisations(customText);  // reset before storing
                foreach (ListViewItem customText50Item in u_customisedLanguagesList.ManagedList.Items)
                {
                    // Each listed item is parsed back to its locale so the helper can find that
                    // language's store in m_customisations.
                    customTextHelper.StoreCustomisedText(customText, LocaleFromDisplayName(customText50Item.Text));
                }
            }

            // Other setting
            string defaultLocale = null;
            if (HasCustomText())
            {
                // UpdateControlStates has already forced a selection whenever the list has items,
                // so this is not null here.
                string selectedLocale = (string)u_defaultLangCombo.SelectedItem;
                // E.g. "French [fr-fr]" is parsed to the "fr-fr" locale, and GetLocaleName gives
                // the name stored in the configuration.
                defaultLocale = CustomTextHelper.GetLocaleName(LocaleFromDisplayName(selectedLocale));
            }

            if (BrandingConfig is IBrandingConfiguration50)
            {
                IBrandingConfiguration50 branding = BrandingConfig as IBrandingConfiguration50;
                ICustomText50 customText =
                        branding.CustomisedText as ICustomText50;
                customText.CustomTextDefaultLocale = defaultLocale;
            }
            else
            {
                // Branding that is not IBrandingConfiguration50 has no single default, so the same
                // locale is written to both the welcome-message and footer defaults.
                BrandingConfig.CustomisedText.WelcomeMsgDefaultLocale = defaultLocale;
                BrandingConfig.CustomisedText.FooterTextDefaultLocale = defaultLocale;
            }
        }

        /// <summary>
        /// Called after load and after every add, edit and remove. The compact-layout note appears
        /// only for LayoutType.Compact. The no-customisations label, default controls and preview
        /// group depend on whether any language is listed.
        /// </summary>
        private void UpdateControlStates(AERUDManagedListView managedListView)
        {
            u_compactMsg.Visible =
                (UIConfig.SiteLayout == LayoutType.Compact);

            managedListView.ManagedList.Sort();

            bool customTextSet = HasCustomText();
            u_noCustomisationsLabel.Visible = !customTextSet;

            // default combo only controls locale used when the user's machine has two
            // different wis delivering different languages based on who the user is
            // since this is needed for every user there must always be a default
            // so, if the text is set at least once - then there must always be a default
            u_defaultLangLabel.Enabled = customTextSet;
            u_defaultLangCombo.Enabled = customTextSet;
            u_PreviewGroup.Enabled = customTextSet;
            
            //default modifications
            if (customTextSet && u_defaultLangCombo.SelectedItem == null)
            {
                // The combo is sorted, so this selects the alphabetically first language.
                u_defaultLangCombo.SelectedIndex = 0;
            }
            PreviewCustomText();
        }

        /// <summary>
        /// The list, not m_customisations, is what decides whether custom text exists.
        /// </summary>
        private bool HasCustomText()
        {
            return u_customisedLanguagesList.ManagedList.Items.Count > 0;
        }

        /// <summary>
        /// Any configuration that is not IWIConfiguration50 is cast to IMCMConfiguration; another
        /// type would throw InvalidCastException.
        /// </summary>
        private IBrandingConfiguration BrandingConfig
        {
            get
            {
                IBrandingConfiguration brandingConfig = null;
                if (m_configTransaction.Configuration is IWIConfiguration50)
                {
                    brandingConfig = ((IWIConfiguration50)m_configTransaction.Configuration).BrandingConfiguration;
                }
                else
                {
                    brandingConfig = ((IMCMConfiguration)m_configTransaction.Configuration).BrandingConfiguration;
                }
                return brandingConfig;
            }
        }

        /// <summary>
        /// Tries IWIConfiguration50, then IWIConfiguration, and casts anything else to
        /// IMCMConfiguration.
        /// </summary>
        private IUIConfiguration UIConfig
        {
            get
            {
                IUIConfiguration uiConfig = null;
                if (m_configTransaction.Configuration is IWIConfiguration50)
                {
                    uiConfig = ((IWIConfiguration50)m_configTransaction.Configuration).UIConfiguration;
                }
                else if (m_configTransaction.Configuration is IWIConfiguration)
                {
                    uiConfig = ((IWIConfiguration)m_configTransaction.Configuration).UIConfiguration;
                }
                else
                {
                    uiConfig = ((IMCMConfiguration)m_configTransaction.Configuration).UIConfiguration;
                }
                return uiConfig;
            }
        }

        // The ListViewItem.Text have the format:   Language [zh-cn]
        // The character inside the [] is the Culture.Name property
        private LocaleBase LocaleFromDisplayName(string locale)
        {
            // Uses the first "[" and first "]". E.g. "Chinese [zh-cn]": startIndex 8, endIndex 14,
            // Substring(9, 5) gives "zh-cn". Text missing either bracket gives null; a "]" before
            // the "[" gives a negative length and Substring throws ArgumentOutOfRangeException.
            int startIndex = locale.IndexOf("[");
            int endIndex = locale.IndexOf("]");
            if ((endIndex > -1) && (startIndex > -1))
            {
                string localeString = locale.Substring(startIndex + 1, (endIndex - (startIndex+1)));
                return CustomTextHelper.LocaleFromString(localeString);
            }
            return null;
        }
        #endregion Privates

        #region Events handlers

        protected override void OnClosing(CancelEventArgs e)
        {
            /* call base version first to ensure standard events are handled */
            base.OnClosing(e);

            // Only OK writes anything; any other result leaves the configuration as it was, and
            // edits made in this dialog are not applied.
            if (DialogResult == DialogResult.OK)
            {
                // perform validation if needed
                bool validOK = ValidateInput();
                // Setting Cancel keeps the dialog open when validation fails.
                e.Cancel = !validOK;

                // update the configuration with provided information
                // update the configuration here instead of doing it after ShowDialog() so that
                // the Customise Apprearance main page will be updated.
                if (validOK)
                {
                    UpdateConfiguration();
                }
            }
            else if (DialogResult == DialogResult.Cancel)
            {
                // Must clear the control, else an ObjectDisposedException will be
                // raised on Cancel Buttom being pressed
                u_customisedText.Clear();
            }
        }

        /// <summary>
        /// The wizard gets a new empty store plus the languages already in use. On OK that store is
        /// filed under the chosen language, and a list item and a combo entry are added. The
        /// indexer replaces an existing key instead of throwing. Control states refresh even when
        /// the wizard is cancelled.
        /// </summary>
        private void u_customisedLanguagesList_Add(object sender, ItemManagementEventArgs e)
        {
            CustomTextStore CustomText = new CustomTextStore();

            AddCustomTextWizard50 addCustomTextWizard50 = new AddCustomTextWizard50(null, CustomText, m_customisations.Keys);
            AddOwnedForm (addCustomTextWizard50);
            DialogResult dialogResult = addCustomTextWizard50.ShowDialog();
       
            if (dialogResult == DialogResult.OK)
            {
                m_customisations[addCustomTextWizard50.Language] = CustomText;
                ListViewItem item = u_customisedLanguagesList.ManagedList.Items.Add(addCustomTextWizard50.Language.ToString());
                u_customisedLanguagesList.ManagedList.SelectedItems.Clear();
                // Clearing the old selection first leaves the new language as the only selected
                // item, whose text PreviewCustomText reads.
                item.Selected = true;
                u_defaultLangCombo.Items.Add(addCustomTextWizard50.Language.ToString());
            }
            
            UpdateControlStates(u_customisedLanguagesList);
            e.Handled = true;
        }

        /// <summary>
        /// Edits the first selected language. The map lookup throws KeyNotFoundException if the
        /// item text does not parse to a key already in m_customisations.
        /// </summary>
        private void u_customisedLanguagesList_Edit(object sender, ItemManagementEventArgs e)
        {
            if (e.ManagedList.SelectedItems.Count != 0)
            {
                LocaleBase language = LocaleFromDisplayName(e.ManagedList.SelectedItems[0].Text);
                CustomTextStore CustomText = m_customisations[language];

                EditCustomTextWizard50 editCustomTextWizard50 = new EditCustomTextWizard50 (language, CustomText, m_customisations.Keys);
                AddOwnedForm (editCustomTextWizard50);
                DialogResult dialogResult = editCustomTextWizard50.ShowDialog();
                if (dialogResult == DialogResult.OK)
                {
                    // When the language changes, the old combo entry and map key are dropped and
                    // the item is renamed, so list text, combo text and map key all name the new
                    // language.
                    if (language != editCustomTextWizard50.Language)
                    {
                        u_defaultLangCombo.Items.Remove(language.ToString());
                        m_customisations.Remove(language);
                        language = editCustomTextWizard50.Language;
                        u_customisedLanguagesList.ManagedList.SelectedItems[0].Text = language.ToString();
                        u_defaultLangCombo.Items.Add(language.ToString());
                    }
                    // The store object is re-filed under the final key, whether or not the
                    // language changed.
                    m_customisations[language] = CustomText;
                    u_customisedLanguagesList.ManagedList.Sort();
                }

                UpdateControlStates(u_customisedLanguagesList);
                e.Handled = true;
            }
        }
      
        private void u_customisedLanguagesList_Remove(object sender, ItemManagementEventArgs e)
        {
            if (e.ManagedList.SelectedItems.Count != 0)
            {
                // must clone the selected items list first since they get
                // cleared when the actual removing occurs and we need to do
                // both removals in any case

                ArrayList selectedItems =
                    new ArrayList(e.ManagedList.SelectedItems);
                // Removes the items from the list; the loop below then uses the cloned items' text
                // to drop the matching combo entries and map keys.
                u_customisedLanguagesList.RemoveSelectedItems();
                LocaleBase language;
                foreach (ListViewItem listViewItem in selectedItems)
                {
                    u_defaultLangCombo.Items.Remove(listViewItem.Text);
                    language = LocaleFromDisplayName(listViewItem.Text);
                    m_customisations.Remove(language);
                }

                UpdateControlStates(u_customisedLanguagesList);
                e.Handled = true;
            }
        }
        /// <summary>
        /// The preview box is enabled only while a language is selected.
        /// </summary>
        private void u_customisedLanguagesList_SelectedIndexChanged(object sender, EventArgs e)
        {
            u_customisedText.Enabled = u_customisedLanguagesList.ManagedList.SelectedItems.Count > 0;
            // Should not occur, but better safe then sorry ;)
            if (u_AreaCombo.SelectedIndex < 0)
            {
                // Setting the index raises u_AreaCombo_SelectedIndexChanged, which already
                // refreshes the preview, so this returns early.
                u_AreaCombo.SelectedIndex = 0;
                return;
            }

            PreviewCustomText();
        }
        
        /// <summary>
        /// Rebuilds the preview for the first selected language and the chosen area. Nothing is
        /// shown when no language is selected or the parsed locale has no store. For each message
        /// it appends a localized title plus ":", the value and a blank line, then bolds the title.
        /// </summary>
        private void PreviewCustomText()
        {
            u_customisedText.Text = string.Empty;
            if (u_customisedLanguagesList.ManagedList.SelectedItems.Count > 0)
            {
                LocaleBase language = LocaleFromDisplayName(u_customisedLanguagesList.ManagedList.SelectedItems[0].Text);
                CustomTextStore customTextStore;
                if (m_customisations.TryGetValue(language, out customTextStore))
                {
                    CustomTextStore.CustomisableAreas selectedArea = m_areaEnumMap[((AreaComboBoxItem)u_AreaCombo.SelectedItem).Key];
                    SortedList<CustomTextStore.CustomisableMessages, string> customisedMessages = customTextStore.GetCustomisations(selectedArea);

                    if (customisedMessages != null)
                    {
                        foreach (KeyValuePair<CustomTextStore.CustomisableMessages, string> message in customisedMessages)
                        {
                            string messageTitle = Localizer.Load("CustomiseAppearance_", m_messagesEnumMap[message.Key]) + ":";
                            u_customisedText.AppendText(messageTitle + "\n" + message.Value + "\n\n");
                            // Find selects the first match of the title, and SelectionFont then
                            // bolds that selection; titles differ per message, so each one is
                            // found once.
                            u_customisedText.Find(messageTitle);
                            u_customisedText.SelectionFont = new Font(DefaultFont, FontStyle.Bold);
                        }
                    }
                    else
                    {
                        // A null result from GetCustomisations means the area has no stored
                        // messages, so a localized notice is shown instead.
                        u_customisedText.AppendText(Localizer.Load("CustomiseAppearance_", "$NoCustomisations"));
                    }
                }
            }
        }
        
        private void u_AreaCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            PreviewCustomText();
        }
        
        #endregion Events handlers

        /// <summary>
        /// Shared store of every language being edited, keyed by locale. SortedList orders keys
        /// with the default comparer, so LocaleBase must be comparable, and the keys must stay in
        /// step with the list item text.
        /// </summary>
        private SortedList<LocaleBase, CustomTextStore> m_customisations = new SortedList<LocaleBase, CustomTextStore>();
        private ITransaction m_configTransaction;
        private Dictionary<string, CustomTextStore.CustomisableAreas> m_areaEnumMap;
        private Dictionary<CustomTextStore.CustomisableMessages, string> m_messagesEnumMap;
        private Panel panel2;
        private ComboBox u_defaultLangCombo;
        private Obrotro.WinFormsControls.Forms.TLabel u_defaultDesc;
        private Label u_defaultLangLabel;
        private Panel panel1;
        private GroupBox u_PreviewGroup;
        private RichTextBox u_customisedText;
        private ComboBox u_AreaCombo;
        private Label u_AreaLabel;
        private Label u_noCustomisationsLabel;
        private Obrotro.CMI.WIExt.Forms.Controls.IconMessage u_compactMsg;
    }

    /// <summary>
    /// Item is used to store enums and strings for diplaying and verifying customisable text areas
    /// </summary>
    internal class AreaComboBoxItem
    {
        /// <summary>
        /// A resource key from m_areaEnumMap in ContentForm50, kept as is so the selected item can
        /// be mapped back to an area.
        /// </summary>
        private string key;

        /// <summary>
        /// Construct a new sequence combo item
        /// </summary>
        /// <param name="key">key identifying the Customise Appearance Area</param>
        public AreaComboBoxItem(string key)
        {
            this.key = key;
        }

        /// <summary>
        /// ComboBox shows this text, so the combo displays the localized area name while lookups
        /// use Key.
        /// </summary>
        public override string ToString()
        {
            return Localizer.Load("CustomiseAppearance_", key);
        }

        public string Key
        {
            get { return key; }
        }
    }
}
