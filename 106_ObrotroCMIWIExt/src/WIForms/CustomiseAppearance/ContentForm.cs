/*
 * Manages per-language custom text and the choice of default language, reading and writing a
 * configuration transaction that holds either an IWIConfiguration or an IMCMConfiguration.
 * PopulateFromData shows a notice based on site layout and footer display, fills the custom text
 * list, copies its items into the default-language combo box and selects the stored default. The
 * add, edit and remove handlers open wizards or remove items, and they keep the combo box in step
 * with the list. An OK close has the list write its own data back first, and then stores the
 * chosen default locale in the branding configuration.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using UITests.Support;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;
using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls;
using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Wizard;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WinFormsControls.Forms;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.UI;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance
{
    [UITestsIgnoreMember("u_ListView", IgnoreCategory.AccessibleName)]
    public class ContentForm : BasicForm
    {
        /// <summary>
        /// Source for BrandingConfig, UIConfig and the custom text list data; only the public
        /// constructor sets it.
        /// </summary>
        private ITransaction m_configTransaction;

        #region controls
        private Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.CustomTextListView u_customTextList;
        private Obrotro.CMI.WIExt.Forms.Controls.IconMessage u_compactMsg;
        private System.Windows.Forms.FlowLayoutPanel u_bodyPanel;
        private Obrotro.CMI.WIExt.Forms.Controls.IconMessage u_footerMsg;
        private Obrotro.CMI.WIExt.Forms.Controls.IconMessage u_bothMsg;
        private System.Windows.Forms.Panel u_panel;
        private System.Windows.Forms.ComboBox u_defaultLangCombo;
        private Obrotro.WinFormsControls.Forms.TLabel u_defaultDesc;
        private System.Windows.Forms.Label u_defaultLangLabel;        
        #endregion

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ContentForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Called after InitializeComponent because the label text it copies is applied there
            // from resources.
            MaintainAccessibility();
        }

        public ContentForm(ITransaction configTransaction)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            MaintainAccessibility();

            m_configTransaction = configTransaction;
        }

        #region methods
        internal void PopulateFromData()
        {
            // At most one notice is shown: compact with footer, non-compact without footer, or
            // compact without footer; a non-compact layout with a footer shows none.
            bool compactView = UIConfig.SiteLayout == LayoutType.compact;
            bool footerDisplayed = BrandingConfig.DisplayFooter;
            u_compactMsg.Visible = compactView && footerDisplayed;
            u_footerMsg.Visible = !compactView && !footerDisplayed;
            u_bothMsg.Visible = compactView && !footerDisplayed;

            // The order matters: the combo is built from the list once the list is filled, then
            // the stored default is selected, and UpdateControlStates falls back to the first
            // entry if nothing matched.
            u_customTextList.PopulateFromData(m_configTransaction);
            BuildDefaultLangCombo(u_customTextList.ManagedList);
            PopulateDefaultCustomLocale(u_customTextList.ManagedList);
            UpdateControlStates(u_customTextList);
        }
        #endregion

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
				if(components != null)
					components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContentForm));
            u_customTextList = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.CustomTextListView();
            u_compactMsg = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            u_bodyPanel = new System.Windows.Forms.FlowLayoutPanel();
            u_panel = new System.Windows.Forms.Panel();
            u_defaultLangCombo = new System.Windows.Forms.ComboBox();
            u_defaultDesc = new Obrotro.WinFormsControls.Forms.TLabel();
            u_defaultLangLabel = new System.Windows.Forms.Label();
            u_footerMsg = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            u_bothMsg = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            u_bodyPanel.SuspendLayout();
            u_panel.SuspendLayout();
            SuspendLayout();
            //
            // u_bottomPanel
            //
            resources.ApplyResources(u_bottomPanel, "u_bottomPanel");
            //
            // u_customTextList
            //
            resources.ApplyResources(u_customTextList, "u_customTextList");
            u_customTextList.Name = "u_customTextList";
            u_customTextList.ShowAddEditRemove = true;
            u_customTextList.ShowUpDown = false;
            u_customTextList.Edit += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(u_customTextList_Edit);
            u_customTextList.Remove += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(u_customTextList_Remove);
            u_customTextList.Add += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(u_customTextList_Add);
            //
            // u_compactMsg
            //
            resources.ApplyResources(u_compactMsg, "u_compactMsg");
            u_compactMsg.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Information;
            u_compactMsg.Name = "u_compactMsg";
            //
            // u_bodyPanel
            //
            resources.ApplyResources(u_bodyPanel, "u_bodyPanel");
            u_bodyPanel.Controls.Add(u_customTextList);
            u_bodyPanel.Controls.Add(u_panel);
            u_bodyPanel.Controls.Add(u_compactMsg);
            u_bodyPanel.Controls.Add(u_footerMsg);
            u_bodyPanel.Controls.Add(u_bothMsg);
            u_bodyPanel.Name = "u_bodyPanel";
            //
            // u_panel
            //
            u_panel.Controls.Add(u_defaultLangCombo);
            u_panel.Controls.Add(u_defaultDesc);
            u_panel.Controls.Add(u_defaultLangLabel);
            resources.ApplyResources(u_panel, "u_panel");
            u_panel.Name = "u_panel";
            //
            // u_defaultLangCombo
            //
            u_defaultLangCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(u_defaultLangCombo, "u_defaultLangCombo");
            u_defaultLangCombo.Name = "u_defaultLangCombo";
            u_defaultLangCombo.Sorted = true;
            //
            // u_defaultDesc
            //
            u_defaultDesc.AccessibleName = null;
            resources.ApplyResources(u_defaultDesc, "u_defaultDesc");
            u_defaultDesc.BackColor = System.Drawing.SystemColors.Control;
            u_defaultDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            u_defaultDesc.MultiLine = true;
            u_defaultDesc.Name = "u_defaultDesc";
            u_defaultDesc.TruncatedToolTipText = null;
            u_defaultDesc.UnTruncatedToolTipText = null;
            //
            // u_defaultLangLabel
            //
            resources.ApplyResources(u_defaultLangLabel, "u_defaultLangLabel");
            u_defaultLangLabel.Name = "u_defaultLangLabel";
            //
            // u_footerMsg
            //
            resources.ApplyResources(u_footerMsg, "u_footerMsg");
            u_footerMsg.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Information;
            u_footerMsg.Name = "u_footerMsg";
            //
            // u_bothMsg
            //
            resources.ApplyResources(u_bothMsg, "u_bothMsg");
            u_bothMsg.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Information;
            u_bothMsg.Name = "u_bothMsg";
            //
            // ContentForm
            //
            resources.ApplyResources(this, "$this");
            Controls.Add(u_bodyPanel);
            u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "ContentForm";
            Controls.SetChildIndex(u_bottomPanel, 0);
            Controls.SetChildIndex(u_bodyPanel, 0);
            u_bodyPanel.ResumeLayout(false);
            u_panel.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Set the accessible name of the default language combobox
        /// from its label (the trimmed label)
        /// </summary>
        private void MaintainAccessibility()
        {
            u_defaultLangCombo.AccessibleName = UIStringsHelper.TrimAccessibleName(u_defaultLangLabel.Text);
        }

        private void PopulateDefaultCustomLocale(ListView listView)
        {
            // With an empty list there is nothing to select, so the combo is left as it is.
            if (listView.Items.Count > 0)
            {
                string defaultLocale;
                // The newer branding interface keeps one default locale for all custom text; with
                // the older one, the welcome message default is used instead.
                if (BrandingConfig is IBrandingConfiguration45)
                {
                    IBrandingConfiguration45 brandingConfig = (IBrandingConfiguration45)BrandingConfig;
                    ICustomText45 customTextOptions = brandingConfig.CustomisedText as ICustomText45;
                    defaultLocale = customTextOptions.CustomTextDefaultLocale;
                }
                else
                {
                    defaultLocale = BrandingConfig.CustomisedText.WelcomeMsgDefaultLocale;                    
                }
                setSelectedLocaleComboBox(listView, defaultLocale);
            }
        }
        private void setSelectedLocaleComboBox(ListView listView, string defaultLocale)
        {
            foreach (LanguageListViewItem item in listView.Items)
            {
                // List items carry the plain locale name, while a Chinese default is held in its
                // stored form, so the item code is converted before the comparison.
                string itemCode = item.Locale.Name;
                if (StandardLocale.IsChinese(itemCode))
                    itemCode = StandardLocale.ToStoredLocale(itemCode);

                // The comparison ignores case, and the first matching item wins.
                if (String.Compare(itemCode, defaultLocale, true) == 0)
                {
                    u_defaultLangCombo.SelectedItem = item;
                    break;
                }               
            }
        }
        /// <summary>
        /// Always returns true, so an OK close always saves.
        /// </summary>
        bool ValidateInput()
        {
            return true;
        }

        void UpdateConfiguration(ListView listView)
        {
            // Stays null when the list is empty, so saving with no custom text clears the stored
            // default.
            string defaultCustomLocale = null;
            if (HasCustomText(listView))
            {
                // A selection is expected here, because UpdateControlStates selects index 0
                // whenever the list has items.
                LanguageListViewItem item = (LanguageListViewItem)u_defaultLangCombo.SelectedItem;
                defaultCustomLocale = item.Locale.Name;
                // Chinese locales are converted to their stored form for saving
                if (StandardLocale.IsChinese(defaultCustomLocale))
                    defaultCustomLocale = StandardLocale.ToStoredLocale(defaultCustomLocale);
            }
            if (BrandingConfig is IBrandingConfiguration45)
            {
                IBrandingConfiguration45 brandingConfig = (IBrandingConfiguration45)BrandingConfig;
                ICustomText45 customTextOptions = brandingConfig.CustomisedText as ICustomText45;
                customTextOptions.CustomTextDefaultLocale = defaultCustomLocale;
            }
            else
            {
                // The older interface keeps separate welcome and footer defaults, and both get the
                // same locale.
                BrandingConfig.CustomisedText.WelcomeMsgDefaultLocale = defaultCustomLocale;
                BrandingConfig.CustomisedText.FooterTextDefaultLocale = defaultCustomLocale;
            }
        }

        /// <summary>
        /// Update the ui state according to current selection state.
        /// </summary>
        void UpdateControlStates(CustomManagedListView customManagedListView)
        {
            // Every caller in this class passes u_customTextList, so the cast matches the object
            // passed.
            CustomTextListView listView = (CustomTextListView)customManagedListView;
            listView.UpdateControlStates();

            // The label and combo are enabled only while the list has items, so removing the last
            // item disables both.
            bool enable = customManagedListView.ManagedList.Items.Count > 0;
            u_defaultLangLabel.Enabled = enable;
            u_defaultLangCombo.Enabled = enable;
            if (enable && u_defaultLangCombo.SelectedItem == null)
            {
                // The combo is sorted, so index 0 is the first item in sorted order, not the first
                // one added.
                u_defaultLangCombo.SelectedIndex = 0;
            }
        }

        private void BuildDefaultLangCombo(ListView listView)
        {
            // Cleared first so that repeated population does not duplicate entries; the combo
            // holds the same item objects as the list, which the handlers rely on when they look
            // an item up in the combo.
            u_defaultLangCombo.Items.Clear();
            foreach (LanguageListViewItem item in listView.Items)
            {
                u_defaultLangCombo.Items.Add(item);
            }
        }

        private bool HasCustomText(ListView listView)
        {
            return listView.Items.Count > 0;
        }

        /// <summary>
        /// Any configuration that is not an IWIConfiguration is cast to IMCMConfiguration.
        /// </summary>
        private IBrandingConfiguration BrandingConfig
        {
            get 
            {
                IBrandingConfiguration configuration = null;
                if (m_configTransaction.Configuration is IWIConfiguration)
                {
                    configuration = ((IWIConfiguration)m_configTransaction.Configuration).BrandingConfiguration;
                }
                else
                {
                    configuration = ((IMCMConfiguration)m_configTransaction.Configuration).BrandingConfiguration;
                }
                return configuration;
            }
        }

        /// <summary>
        /// Uses the same two-way choice as BrandingConfig, here to read the site layout.
        /// </summary>
        private IUIConfiguration UIConfig
        {
            get 
            {
                IUIConfiguration configuration = null;
                if (m_configTransaction.Configuration is IWIConfiguration)
                {
                    configuration = ((IWIConfiguration)m_configTransaction.Configuration).UIConfiguration;
                }
                else
                {
                    configuration = ((IMCMConfiguration)m_configTransaction.Configuration).UIConfiguration;
                }
                return configuration;
            }
        }
        #endregion

        #region overrides


        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing (e);
            if(this.DialogResult == DialogResult.OK)
            {
                bool validData = ValidateInput();
                e.Cancel = !validData;
                if(validData)
                {
                    // The list writes its items into the transaction before the default locale is
                    // set from the combo.
                    u_customTextList.UpdateConfiguration(m_configTransaction);
					UpdateConfiguration(u_customTextList.ManagedList);
                }
            }
        }
        #endregion

        #region event handlers / helper methods
        private void u_customTextList_Add(object sender, ItemManagementEventArgs e)
        {
            AddNewCustomTextList(new LanguageListViewItem(), u_customTextList, e);
        }

        private void u_customTextList_Edit(object sender, ItemManagementEventArgs e)
        {
            EditCustomTextList(u_customTextList, e);
        }

        private void u_customTextList_Remove(object sender, ItemManagementEventArgs e)
        {
            RemoveCustomTextList(u_customTextList, e);
        }

        /// <summary>
        /// This method directs user to complete *WizardForm
        /// to ensure all informaiton completed.
        /// </summary>
        private void AddNewCustomTextList(LanguageListViewItem item, CustomManagedListView customManagedList, ItemManagementEventArgs e)
        {
            // The wizard fills in the new item, which is added to the list and the combo only if
            // the wizard returns OK; control states are refreshed either way.
            AddCustomTextWizard form = new AddCustomTextWizard(e.ManagedList, item);
            AddOwnedForm(form);
            DialogResult result = form.ShowDialog();

            if (result == DialogResult.OK)
            {
                e.ManagedList.Items.Add(item);
                u_defaultLangCombo.Items.Add(item);
            }
            UpdateControlStates(customManagedList);
            e.Handled = true;
        }

        /// <summary>
        /// This method directs user to complete *WizardForm
        /// to ensure all informaiton completed.
        /// </summary>
        private void EditCustomTextList(CustomManagedListView customManagedList, ItemManagementEventArgs e)
        {
            if (e.ManagedList.SelectedItems.Count > 0)
            {
                // Only the first selected item is edited.
                LanguageListViewItem item = (LanguageListViewItem)e.ManagedList.SelectedItems[0];
                EditCustomTextWizard form = new EditCustomTextWizard(e.ManagedList, item);
                AddOwnedForm(form);
                // The dialog result is ignored, so the combo is re-sorted whether or not the edit
                // was confirmed.
                form.ShowDialog();
                // to force combo box to resort
                bool wasSelected = u_defaultLangCombo.SelectedItem == item;
                u_defaultLangCombo.Items.Remove(item);
                u_defaultLangCombo.Items.Add(item);
                if (wasSelected)
                    u_defaultLangCombo.SelectedItem = item;

				UpdateControlStates(customManagedList);
               	e.Handled = true;
            }
        }

        /// <summary>
        /// This method removes selected custom text item.
        /// </summary>
        private void RemoveCustomTextList(CustomManagedListView customManagedList, ItemManagementEventArgs e)
        {
            if (e.ManagedList.SelectedItems.Count > 0)
            {
                // Copied before the list removes them, so the same items can then be taken out of
                // the combo.
                ArrayList items = new ArrayList(e.ManagedList.SelectedItems);
                customManagedList.RemoveSelectedItems();
                // also remove selected item from combo box
                foreach (ListViewItem item in items)
                {
                    u_defaultLangCombo.Items.Remove(item);
                }
				// If the removed item was the default, this selects the first remaining entry, or
				// disables the combo if none remain.
				UpdateControlStates(customManagedList);
                e.Handled = true;
            }
        }
        #endregion
    }
}
