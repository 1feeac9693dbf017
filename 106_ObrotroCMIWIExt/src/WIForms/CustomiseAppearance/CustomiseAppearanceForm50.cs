/*
 * Hosts the appearance editor of one site: a preview of the chosen layout and screen, plus buttons
 * that open layout, appearance and content dialogs. All dialogs share one configuration
 * transaction. A checkpoint is created when the form loads, and closing with OK commits the
 * transaction while any other close rolls it back. After each dialog returns, PopulateFromData
 * rebuilds the combo boxes from the configuration and UpdateControlStates shows the matching
 * preview control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Property;
using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.UI;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance
{
    [UITests.Support.UITestsIgnoreMember("u_contentDesc", UITests.Support.IgnoreCategory.TabOrder)]
    [UITests.Support.UITestsIgnoreMember("u_layoutDesc", UITests.Support.IgnoreCategory.TabOrder)]
    public partial class CustomiseAppearanceForm50 : BasicForm
    {
        /// <summary>
        /// Set by the two-argument constructor; OnLoad and every button use it, so the form must be
        /// built through that constructor before it is shown.
        /// </summary>
        private ITransaction m_configTransaction;
        private String m_siteName;
        /// <summary>
        /// Created on the first Content click and reused afterwards.
        /// </summary>
        private ContentForm50 m_contentForm;

        public CustomiseAppearanceForm50()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        /// <summary>
        /// Chains to this() so the designer controls exist before PopulateFromData fills them.
        /// </summary>
        public CustomiseAppearanceForm50(String siteName, ITransaction configTransaction)
            : this()
        {
            FormTitle = UIStringsHelper.CreateWindowTitle(FormTitle, siteName);
            m_configTransaction = configTransaction;

            m_siteName = siteName;

            PopulateFromData();
        }

        /// <summary>
        /// Sets the accessible names of the combo boxes and buttons explicitly
        /// from the text of their labels.
        /// </summary>
        private void MaintainAccessibility()
        {
            u_layoutCombo.AccessibleName = UIStringsHelper.TrimAccessibleName(u_layoutLabel.Text);
            u_screenCombo.AccessibleName = UIStringsHelper.TrimAccessibleName(u_screenLabel.Text);
            u_layout.AccessibleName = UIStringsHelper.TrimAccessibleName(u_layoutDesc.Text);
            u_appearance.AccessibleName = UIStringsHelper.TrimAccessibleName(u_appearanceDesc.Text);
            u_content.AccessibleName = UIStringsHelper.TrimAccessibleName(u_contentDesc.Text);
        }

        /// <summary>
        /// Rebuilds both lists from the configuration, so after any dialog the selected screen
        /// returns to the login screen. That entry is SimpleLogin or Login depending on
        /// SiteLayoutMode, and the layout is Compact when SiteLayout is Low, otherwise Normal. The
        /// configuration must implement IWIConfiguration50 and its UI configuration
        /// IWIUIConfiguration50; a null from either as cast throws at the next member access.
        /// </summary>
        private void PopulateFromData()
        {
            u_layoutCombo.Items.Clear();
            u_layoutCombo.Items.Add(UILayout.Normal);
            u_layoutCombo.Items.Add(UILayout.Compact);

            u_screenCombo.Items.Clear();
            u_screenCombo.Items.Add(Screen.PreLogin);

            IWIConfiguration50 config50 = m_configTransaction.Configuration as IWIConfiguration50;
            IWIUIConfiguration50 wiUIconfig50 = config50.UIConfiguration as IWIUIConfiguration50;

            if (wiUIconfig50.SiteLayoutMode == Obrotro.WI.Configuration.UI.LayoutMode.Simple)
            {
                u_screenCombo.Items.Add(Screen.SimpleLogin);
                u_screenCombo.SelectedItem = Screen.SimpleLogin;
            }
            else
            {
                u_screenCombo.Items.Add(Screen.Login);
                u_screenCombo.SelectedItem = Screen.Login;
            }

            u_screenCombo.Items.Add(Screen.App);
            u_screenCombo.Items.Add(Screen.Messages);
            u_layoutCombo.SelectedItem = (SiteLayout == LayoutType.Low) ? UILayout.Compact : UILayout.Normal;

            UpdateControlStates();
        }

        /// <summary>
        /// Shows exactly one preview: Normal layout with the PreLogin screen shows the pre-logon
        /// preview, Normal with any other screen the full preview, and Compact the low preview;
        /// Normal with Messages, for example, shows u_fullOverview. All three still receive the
        /// screen and the example flag, so a hidden preview is already current when it becomes
        /// visible.
        /// </summary>
        private void UpdateControlStates()
        {
            UILayout u = (UILayout)u_layoutCombo.SelectedItem;
            Screen s = (Screen)u_screenCombo.SelectedItem;
            Boolean b = u_showExample.Checked;

            u_fullOverview.Visible = (u == UILayout.Normal) && !(s == Screen.PreLogin);
            u_fullOverview.UpdateControlStates(s, b);

            u_preLogonFullOverview.Visible = (u == UILayout.Normal) && (s == Screen.PreLogin);
            u_preLogonFullOverview.UpdateControlStates(s, b);

            u_lowOverview.Visible = (u == UILayout.Compact);
            u_lowOverview.UpdateControlStates(s, b);
        }

        /// <summary>
        /// Callback handed to the property dialogs; it accepts every request and leaves the commit
        /// to OnClosing.
        /// </summary>
        private Boolean Commit()
        {
            return true;
        }
        /// <summary>
        /// Builds new pages, in the order listed, each time the dialog opens, all bound to the
        /// shared transaction.
        /// </summary>
        private IList<BasicPropertyPage> BuildLayoutPages()
        {
            IList<BasicPropertyPage> retVal = new List<BasicPropertyPage>();

            retVal.Add(new OverallPage(m_configTransaction));
            retVal.Add(new DisplaySettingsPage(m_configTransaction));
            retVal.Add(new ChangeViewPage(m_configTransaction));
            retVal.Add(new TabSettingsPage(m_configTransaction));

            return retVal;
        }

        private IList<BasicPropertyPage> BuildAppearancePages()
        {
            IList<BasicPropertyPage> retVal = new List<BasicPropertyPage>();
            retVal.Add(new SiteLayoutModePage(m_configTransaction));
            retVal.Add(new HeaderPage(m_configTransaction));
            retVal.Add(new NavPage(m_configTransaction));
            retVal.Add(new ContentPage(m_configTransaction));

            return retVal;
        }
        private LayoutType SiteLayout
        {
            get
            {
                IUIConfiguration uiConfig = ((IWIConfiguration)m_configTransaction.Configuration).UIConfiguration;
                return uiConfig.SiteLayout;
            }
        }
        /// <summary>
        /// The checkpoint is taken after the base load, once each time the form is shown.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_configTransaction.CreateCheckpoint();
        }

        private void u_layout_Click(object sender, EventArgs e)
        {
            IList<BasicPropertyPage> pages = BuildLayoutPages();

            LayoutPropertyDialog u_layoutDialog = new LayoutPropertyDialog(Commit, m_configTransaction, pages, m_siteName);

            AddOwnedForm(u_layoutDialog);

            u_layoutDialog.ShowDialog();
            PopulateFromData();
            UpdateControlStates();
        }

        /// <summary>
        /// If the commit on OK fails, cancelling the close keeps the form open with the transaction
        /// intact and skips the rollback; any result other than OK discards the changes.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if (DialogResult == DialogResult.OK)
            {
                if (!m_configTransaction.Commit())
                {
                    e.Cancel = true;
                    return;
                }
            }
            else
            {
                m_configTransaction.Rollback();
            }
        }

        /// <summary>
        /// The content form is refreshed from the configuration before each showing, because other
        /// dialogs may have changed the transaction since it was last shown.
        /// </summary>
        private void u_content_Click(object sender, EventArgs e)
        {
            if (m_contentForm == null)
            {
                m_contentForm = new ContentForm50(m_configTransaction);
                AddOwnedForm(m_contentForm);
            }

            m_contentForm.PopulateFromData();
            m_contentForm.ShowDialog();
            PopulateFromData();
            UpdateControlStates();
        }

        private void u_appearance_Click(object sender, EventArgs e)
        {
            IList<BasicPropertyPage> pages = BuildAppearancePages();

            AppearancePropertyDialog appearanceDialog = new AppearancePropertyDialog(Commit, m_configTransaction, pages, m_siteName);
            AddOwnedForm(appearanceDialog);

            appearanceDialog.ShowDialog();
            PopulateFromData();
            UpdateControlStates();
        }

        /// <summary>
        /// Shared handler for the example check box and both combo boxes.
        /// </summary>
        private void OverviewDataChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }
    }
}
