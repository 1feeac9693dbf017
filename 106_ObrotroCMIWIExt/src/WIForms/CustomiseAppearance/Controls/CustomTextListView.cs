/*
 * Shows one row per locale with its welcome message and footer text, read from and written back to
 * the customised-text section of either a WI or an MCM configuration. PopulateFromData builds a
 * locale-keyed table of LanguageListViewItem rows from the two stored lists, merging the welcome
 * and footer entries for the same locale into one row. UpdateConfiguration does the reverse: it
 * clears both stored lists and re-adds one welcome entry and one footer entry per row. Chinese
 * locales are converted between stored and standard names in both directions. UpdateControlStates
 * toggles the empty-list label and re-sorts the list.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.WIExt;
using Obrotro.CMI.WIExt.Forms;
using Obrotro.CMI.WIExt.Forms.Controls.ManagedList;
using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance;
using static Obrotro.CMI.WIExt.Resources.IconLibrary;
using Obrotro.WinFormsControls.Forms;



using UITests.Support;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.UI;
using System.Collections.Generic;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls
{
	/// <summary>
	/// Definition for generic ListView user control
	/// </summary>
    [UITestsIgnoreMember("u_ListView", IgnoreCategory.AccessibleName)]
    [UITestsIgnoreClass(IgnoreCategory.TabOrder)]
    public class CustomTextListView : Obrotro.CMI.WIExt.Forms.Controls.ManagedList.CustomManagedListView
	{
		#region Constructor

		/// <summary>
		///  Default constructor
		/// </summary>
		public CustomTextListView()
		{
			InitializeComponent();
		}

		#endregion

		#region PopulateFromData method

		internal void PopulateFromData(ITransaction configTransaction)
		{
            // A configuration of neither type does nothing, and the list is left as it was.
            if (configTransaction.Configuration is IWIConfiguration)
            {
                IWIConfiguration wiConfig = (IWIConfiguration)configTransaction.Configuration;
                PopulateFromData(wiConfig.BrandingConfiguration.CustomisedText);
                return;
            }

            if (configTransaction.Configuration is IMCMConfiguration)
            {
                IMCMConfiguration mcmConfig = (IMCMConfiguration)configTransaction.Configuration;
                PopulateFromData(mcmConfig.BrandingConfiguration.CustomisedText);
                return;
            }
		}

        /// <summary>
        /// Populates this control with the language support
        /// </summary>
        /// <param name="config"></param>
        private void PopulateFromData(ICustomText config)
        {
            // A new table on each call drops any rows from an earlier population.
            m_customisedTextTable = new Hashtable();

            // Both lists go through GetItemFromCustomiseTextTable, so a locale present in both
            // lists yields one row holding both texts. A locale found in only one list keeps null
            // for the other text.
            PopulateWelcomeMessageList(config.WelcomeMsgList);
            PopulateFooterTextList(config.FooterTextList);

            // Hashtable order is unspecified, so ascending sorting is switched on after the items
            // are added.
            ManagedList.Items.Clear();
            foreach (LanguageListViewItem item in m_customisedTextTable.Values)
            {
                ManagedList.Items.Add(item);
            }

            ManagedList.Sorting = SortOrder.Ascending;

        }

        internal void UpdateControlStates()
        {
            // With no rows, the "none specified" label is shown.
            u_noneSpecifiedDesc.Visible = (ManagedList.Items.Count == 0);
            ManagedList.Sort();
        }
		#endregion

        #region UpdateConfiguration method

        internal void UpdateConfiguration(ITransaction configTransaction)
		{
            if (configTransaction.Configuration is IWIConfiguration)
            {
                IWIConfiguration wiConfig = (IWIConfiguration)configTransaction.Configuration;
                UpdateConfiguration(wiConfig.BrandingConfiguration.CustomisedText);
                return;
            }

            if (configTransaction.Configuration is IMCMConfiguration)
            {
                IMCMConfiguration mcmConfig = (IMCMConfiguration)configTransaction.Configuration;
                UpdateConfiguration(mcmConfig.BrandingConfiguration.CustomisedText);
                return;
            }
		}

        /// <summary>
        /// Update langauge support settings to customized text
        /// </summary>
        /// <param name="config"></param>
        private void UpdateConfiguration(ICustomText config)
        {
            // Clearing first means a locale removed from the list view also disappears from the
            // configuration. Every remaining row writes both a welcome entry and a footer entry.
            config.WelcomeMsgList.Clear();
            config.FooterTextList.Clear();

            foreach (LanguageListViewItem item in ManagedList.Items)
            {
                string locale = item.Locale.Name;
                // Maps Chinese locale names back to their stored form, the reverse of the
                // FromStoredLocale step used when loading.
                if (StandardLocale.IsChinese(locale))
                {
                    locale = StandardLocale.ToStoredLocale(locale);
                }
                string msgList = item.PlainWelcomeMessage;
                string str = LanguageListViewItem.EmbeddedHTML.ToStoredString(msgList);
                // Each row's locale must be unique after conversion, because SortedList.Add throws
                // ArgumentException on a duplicate key.
                config.WelcomeMsgList.Add(locale, str);

                string footer = item.PlainFooter;
                string footerText = LanguageListViewItem.EmbeddedHTML.ToStoredString(footer);
                config.FooterTextList.Add(locale, footerText);
            }
        }

		#endregion     // End of UpdateConfiguration method

        #region PopulateFromData helpers
        private void PopulateWelcomeMessageList(SortedList<string, string> msgList)
        {
            foreach (string langCode in msgList.Keys)
            {
                LanguageListViewItem item = GetItemFromCustomiseTextTable(langCode);
                string encHTMLTxt = msgList[langCode];
                // Turns the stored string into editable text. UpdateConfiguration converts it back
                // with ToStoredString.
                string content = LanguageListViewItem.EmbeddedHTML.FromStoredString(encHTMLTxt);
                item.PlainWelcomeMessage = content;
            }
        }

        private void PopulateFooterTextList(SortedList<string, string> msgList)
        {
            foreach (string langCode in msgList.Keys)
            {
                LanguageListViewItem item = GetItemFromCustomiseTextTable(langCode);
                string encHTMLTxt = msgList[langCode];
                string content = LanguageListViewItem.EmbeddedHTML.FromStoredString(encHTMLTxt);
                item.PlainFooter = content;
            }
        }

        /// <param name="langCode">Locale format</param>
        private LanguageListViewItem GetItemFromCustomiseTextTable(string langCode)
        {
            // Only Chinese locales take the converted name as the key. Others keep the raw code,
            // so welcome and footer entries for one locale land on the same key.
            string locale = StandardLocale.FromStoredLocale(langCode);
            if (StandardLocale.IsChinese(locale))
            {
                langCode = locale;
            }
            LanguageListViewItem item;
            if (m_customisedTextTable.ContainsKey(langCode))
            {
                item = (LanguageListViewItem)m_customisedTextTable[langCode];
            }
            else
            {
                // The new row starts with null welcome and footer texts, which the calling loop
                // then fills in.
                item = new LanguageListViewItem(langCode, null, null);
                m_customisedTextTable[langCode] = item;
            }
            return item;
        }
        #endregion     // End of PopulateFromData helpers

        #region Member data
        /// <summary>
        /// Maps a locale key to its LanguageListViewItem. It is null until the first
        /// PopulateFromData call.
        /// </summary>
        Hashtable m_customisedTextTable;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ColumnHeader u_localeCol;
        private System.Windows.Forms.ColumnHeader u_welcomeCol;
        private System.Windows.Forms.ColumnHeader u_footerCol;
        private Obrotro.WinFormsControls.Forms.TLabel u_noneSpecifiedDesc;
        #endregion

        #region Dispose

        /// <summary>
        /// VS Generated "Dispose correctly" code. 
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// u_ListView comes from the base class. The final SetChildIndex calls move
        /// u_noneSpecifiedDesc to index 0, the front of the z-order, so the label draws over the
        /// list.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CustomTextListView));
            this.u_localeCol = new System.Windows.Forms.ColumnHeader();
            this.u_welcomeCol = new System.Windows.Forms.ColumnHeader();
            this.u_footerCol = new System.Windows.Forms.ColumnHeader();
            this.u_noneSpecifiedDesc = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();
            // 
            // u_ListView
            //
            resources.ApplyResources(this.u_ListView, "u_ListView"); 
            this.u_ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.u_localeCol,
            this.u_welcomeCol,
            this.u_footerCol});
            this.u_ListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.u_ListView.ShowItemToolTips = true;    // the table is too narrow to conatin the content.
            // 
            // u_localeCol
            // 
            resources.ApplyResources(this.u_localeCol, "u_localeCol");
            // 
            // u_welcomeCol
            // 
            resources.ApplyResources(this.u_welcomeCol, "u_welcomeCol");
            // 
            // u_footerCol
            // 
            resources.ApplyResources(this.u_footerCol, "u_footerCol");
            // 
            // u_noneSpecifiedDesc
            // 
            this.u_noneSpecifiedDesc.AccessibleName = null;
            this.u_noneSpecifiedDesc.BackColor = System.Drawing.SystemColors.Window;
            this.u_noneSpecifiedDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_noneSpecifiedDesc, "u_noneSpecifiedDesc");
            this.u_noneSpecifiedDesc.Name = "u_noneSpecifiedDesc";
            this.u_noneSpecifiedDesc.TruncatedToolTipText = null;
            this.u_noneSpecifiedDesc.UnTruncatedToolTipText = null;
            this.Controls.Add(this.u_noneSpecifiedDesc);
            resources.ApplyResources(this, "$this");
            this.Name = "CustomTextListView";
            this.ShowUpDown = false;
            this.Controls.SetChildIndex(this.u_ListView, 0);
            this.Controls.SetChildIndex(this.u_noneSpecifiedDesc, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Component Designer generated code
    }
}
