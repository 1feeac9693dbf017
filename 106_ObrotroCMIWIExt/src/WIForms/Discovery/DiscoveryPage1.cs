/*
 * Lets the user choose whether configuration servers are contacted and maintain the list of those
 * servers. The controller passed in gives a three-way status, fixed in the constructor, that
 * decides which assist texts and contact options are shown. PageActivate loads the persisted list
 * and flag into the controls, then UpdateControlStates sets enabled states and the host dialog's
 * OK button. Each add, edit, remove or option change writes the list box contents and the contact
 * flag back to the controller's PersistInfo, so the list box is the working copy of that data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


using CmiInterface = Obrotro.CMI.CmiInterface;
using CmiCustomControls = Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;

using Obrotro.CMI.WIExt.Discovery;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Forms;

namespace Obrotro.CMI.WIExt.WIForms.Discovery
{
    /// <summary>
    /// Marks u_RemoteContact to be ignored by the UI test support under the HotKey category.
    /// </summary>
    [UITests.Support.UITestsIgnoreMember("u_RemoteContact", UITests.Support.IgnoreCategory.HotKey)]	
    public class DiscoveryPage1 : CmiCustomControls.PageBase
    {
        /// <summary>
        /// Decides whether the Contact/NotContact radio pair or the single u_RemoteContact check
        /// box governs the server list.
        /// </summary>
        private enum WIStatus
        {
            Installed,
            InstalledWithoutAccess,
            NotInstalled
        }

        private DiscoveryController m_DiscoveryController;
        /// <summary>
        /// Left at its default, Installed, when the page is built through the parameterless
        /// designer constructor.
        /// </summary>
        private WIStatus m_WIStatus;

        private System.Windows.Forms.RadioButton u_NotContact;
        private System.Windows.Forms.Panel u_ServersPanel;
        private System.Windows.Forms.Button u_AddButton;
        private System.Windows.Forms.Button u_EditButton;
        private System.Windows.Forms.Button u_RemoveButton;
        private Obrotro.WinFormsControls.Forms.TLabel u_RemoteAssistText;
        private System.Windows.Forms.RadioButton u_Contact;
        private System.Windows.Forms.CheckBox u_RemoteContact;
        private System.Windows.Forms.Label u_Server;
        private System.Windows.Forms.FlowLayoutPanel u_bodyPanel;
        private Obrotro.WinFormsControls.Forms.AssistiveText u_LocalAssistText;
        private Obrotro.WinFormsControls.Forms.TLabel u_RemoteAssistTextBottom;
        private Obrotro.WinFormsControls.Forms.TLabel u_InaccessibleAssistText;
        private Obrotro.WinFormsControls.Forms.TLabel u_ContactText;
        private Obrotro.WinFormsControls.Forms.TLabel u_NotContactText;
        private System.Windows.Forms.ListBox u_ServerListBox;

        /// <summary>
        ///  This constructor is for VS designer.
        /// </summary>
        public DiscoveryPage1()
        {
            InitializeComponent();
            
            MaintainAccessibility();
        }

        /// <summary>
        /// Chains to the designer constructor so the controls exist before the status is chosen;
        /// the status is not recomputed afterwards.
        /// </summary>
        internal DiscoveryPage1(DiscoveryController controller)
            : this()
        {
            m_DiscoveryController = controller;

            if (controller.IsWIInstalledLocally)
            {
                m_WIStatus = WIStatus.Installed;
            }
            else
            {
                // Not installed locally: an inaccessible site manager gives
                // InstalledWithoutAccess, anything else NotInstalled.
                m_WIStatus = controller.HasInaccessibleSiteManager ? WIStatus.InstalledWithoutAccess : WIStatus.NotInstalled;
            }

        }

        #region InitializeComponent
        /// <summary>
        /// u_NotContact starts checked, and it is the only radio button with a CheckedChanged
        /// handler; the two radio buttons toggle together, so a click on u_Contact still reaches
        /// ContactOptionChanged. The list box is sorted and allows extended multi-selection, and a
        /// double-click on it shares EditServerAction with the Edit button.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(DiscoveryPage1));
            this.u_NotContact = new System.Windows.Forms.RadioButton();
            this.u_ServersPanel = new System.Windows.Forms.Panel();
            this.u_Server = new System.Windows.Forms.Label();
            this.u_AddButton = new System.Windows.Forms.Button();
            this.u_ServerListBox = new System.Windows.Forms.ListBox();
            this.u_EditButton = new System.Windows.Forms.Button();
            this.u_RemoveButton = new System.Windows.Forms.Button();
            this.u_Contact = new System.Windows.Forms.RadioButton();
            this.u_RemoteContact = new System.Windows.Forms.CheckBox();
            this.u_RemoteAssistText = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_bodyPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_InaccessibleAssistText = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_LocalAssistText = new Obrotro.WinFormsControls.Forms.AssistiveText();
            this.u_NotContactText = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ContactText = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_RemoteAssistTextBottom = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ServersPanel.SuspendLayout();
            this.u_bodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_NotContact
            // 
            this.u_NotContact.Checked = true;
            resources.ApplyResources(this.u_NotContact, "u_NotContact");
            this.u_NotContact.Name = "u_NotContact";
            this.u_NotContact.TabStop = true;
            this.u_NotContact.CheckedChanged += new System.EventHandler(this.ContactOptionChanged);
            // 
            // u_ServersPanel
            // 
            this.u_ServersPanel.Controls.Add(this.u_Server);
            this.u_ServersPanel.Controls.Add(this.u_AddButton);
            this.u_ServersPanel.Controls.Add(this.u_ServerListBox);
            this.u_ServersPanel.Controls.Add(this.u_EditButton);
            this.u_ServersPanel.Controls.Add(this.u_RemoveButton);
            resources.ApplyResources(this.u_ServersPanel, "u_ServersPanel");
            this.u_ServersPanel.Name = "u_ServersPanel";
            // 
            // u_Server
            // 
            resources.ApplyResources(this.u_Server, "u_Server");
            this.u_Server.Name = "u_Server";
            // 
            // u_AddButton
            // 
            resources.ApplyResources(this.u_AddButton, "u_AddButton");
            this.u_AddButton.Name = "u_AddButton";
            this.u_AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // u_ServerListBox
            // 
            resources.ApplyResources(this.u_ServerListBox, "u_ServerListBox");
            this.u_ServerListBox.Name = "u_ServerListBox";
            this.u_ServerListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.u_ServerListBox.Sorted = true;
            this.u_ServerListBox.DoubleClick += new System.EventHandler(this.EditServerAction);
            this.u_ServerListBox.SelectedIndexChanged += new System.EventHandler(this.ServerListBox_SelectedIndexChanged);
            // 
            // u_EditButton
            // 
            resources.ApplyResources(this.u_EditButton, "u_EditButton");
            this.u_EditButton.Name = "u_EditButton";
            this.u_EditButton.Click += new System.EventHandler(this.EditServerAction);
            // 
            // u_RemoveButton
            // 
            resources.ApplyResources(this.u_RemoveButton, "u_RemoveButton");
            this.u_RemoveButton.Name = "u_RemoveButton";
            this.u_RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
            // 
            // u_Contact
            // 
            resources.ApplyResources(this.u_Contact, "u_Contact");
            this.u_Contact.Name = "u_Contact";
            // 
            // u_RemoteContact
            // 
            resources.ApplyResources(this.u_RemoteContact, "u_RemoteContact");
            this.u_RemoteContact.Name = "u_RemoteContact";
            this.u_RemoteContact.UseVisualStyleBackColor = true;
            this.u_RemoteContact.CheckedChanged += new System.EventHandler(this.ContactOptionChanged);
            // 
            // u_RemoteAssistText
            // 
            this.u_RemoteAssistText.AccessibleName = null;
            this.u_RemoteAssistText.BackColor = System.Drawing.SystemColors.Control;
            this.u_RemoteAssistText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_RemoteAssistText, "u_RemoteAssistText");
            this.u_RemoteAssistText.MultiLine = true;
            this.u_RemoteAssistText.Name = "u_RemoteAssistText";
            this.u_RemoteAssistText.TruncatedToolTipText = null;
            this.u_RemoteAssistText.UnTruncatedToolTipText = null;
            // 
            // u_bodyPanel
            // 
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Controls.Add(this.u_RemoteAssistText);
            this.u_bodyPanel.Controls.Add(this.u_InaccessibleAssistText);
            this.u_bodyPanel.Controls.Add(this.u_LocalAssistText);
            this.u_bodyPanel.Controls.Add(this.u_RemoteContact);
            this.u_bodyPanel.Controls.Add(this.u_NotContact);
            this.u_bodyPanel.Controls.Add(this.u_NotContactText);
            this.u_bodyPanel.Controls.Add(this.u_Contact);
            this.u_bodyPanel.Controls.Add(this.u_ContactText);
            this.u_bodyPanel.Controls.Add(this.u_ServersPanel);
            this.u_bodyPanel.Name = "u_bodyPanel";
            // 
            // u_InaccessibleAssistText
            // 
            this.u_InaccessibleAssistText.AccessibleName = null;
            this.u_InaccessibleAssistText.BackColor = System.Drawing.SystemColors.Control;
            this.u_InaccessibleAssistText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_InaccessibleAssistText, "u_InaccessibleAssistText");
            this.u_InaccessibleAssistText.MultiLine = true;
            this.u_InaccessibleAssistText.Name = "u_InaccessibleAssistText";
            this.u_InaccessibleAssistText.TruncatedToolTipText = null;
            this.u_InaccessibleAssistText.UnTruncatedToolTipText = null;
            // 
            // u_LocalAssistText
            // 
            resources.ApplyResources(this.u_LocalAssistText, "u_LocalAssistText");
            this.u_LocalAssistText.Name = "u_LocalAssistText";
            // 
            // u_NotContactText
            // 
            this.u_NotContactText.AccessibleName = null;
            this.u_NotContactText.BackColor = System.Drawing.SystemColors.Control;
            this.u_NotContactText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_NotContactText, "u_NotContactText");
            this.u_NotContactText.MultiLine = true;
            this.u_NotContactText.Name = "u_NotContactText";
            this.u_NotContactText.TruncatedToolTipText = null;
            this.u_NotContactText.UnTruncatedToolTipText = null;
            // 
            // u_ContactText
            // 
            this.u_ContactText.AccessibleName = null;
            this.u_ContactText.BackColor = System.Drawing.SystemColors.Control;
            this.u_ContactText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_ContactText, "u_ContactText");
            this.u_ContactText.MultiLine = true;
            this.u_ContactText.Name = "u_ContactText";
            this.u_ContactText.TruncatedToolTipText = null;
            this.u_ContactText.UnTruncatedToolTipText = null;
            // 
            // u_RemoteAssistTextBottom
            // 
            this.u_RemoteAssistTextBottom.AccessibleName = null;
            this.u_RemoteAssistTextBottom.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_RemoteAssistTextBottom, "u_RemoteAssistTextBottom");
            this.u_RemoteAssistTextBottom.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_RemoteAssistTextBottom.MultiLine = true;
            this.u_RemoteAssistTextBottom.Name = "u_RemoteAssistTextBottom";
            this.u_RemoteAssistTextBottom.TruncatedToolTipText = null;
            this.u_RemoteAssistTextBottom.UnTruncatedToolTipText = null;
            // 
            // DiscoveryPage1
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_bodyPanel);
            this.Controls.Add(this.u_RemoteAssistTextBottom);
            this.Name = "DiscoveryPage1";
            this.u_ServersPanel.ResumeLayout(false);
            this.u_ServersPanel.PerformLayout();
            this.u_bodyPanel.ResumeLayout(false);
            this.u_bodyPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion InitializeComponent

        private void MaintainAccessibility()
        {
            u_ServerListBox.AccessibleName = UIStringsHelper.TrimAccessibleName(u_Server.Text);
        }
        
        /// <summary>
        /// The servers go into the list box before the radio buttons are set because setting
        /// Checked can raise ContactOptionChanged, whose UpdateConfiguration copies the list box
        /// back into PersistInfo; in the other order the persisted list would be replaced by an
        /// empty one.
        /// </summary>
        private void PopulateFromData()
        {
            u_ServerListBox.Items.Clear();
            foreach (string configServer in m_DiscoveryController.DiscoveryConfiguration.PersistInfo.ConfigurationServers)
            {
                u_ServerListBox.Items.Add(configServer);
            }

            u_Contact.Checked = m_DiscoveryController.DiscoveryConfiguration.PersistInfo.ContactConfigurationServers;
            u_NotContact.Checked = !u_Contact.Checked;

            // Exactly one of the three assist texts is visible, matching the status.
            u_LocalAssistText.Visible = (m_WIStatus == WIStatus.Installed);
            u_InaccessibleAssistText.Visible = (m_WIStatus == WIStatus.InstalledWithoutAccess);
            u_RemoteAssistText.Visible = (m_WIStatus == WIStatus.NotInstalled);

            u_Contact.Visible = (m_WIStatus == WIStatus.Installed);
            u_NotContact.Visible = (m_WIStatus == WIStatus.Installed);
            u_NotContactText.Visible = (m_WIStatus == WIStatus.Installed);

            // Outside Installed, the single u_RemoteContact check box takes the place of the radio
            // pair.
            u_RemoteContact.Visible = (m_WIStatus != WIStatus.Installed);
            u_RemoteAssistTextBottom.Visible = (m_WIStatus != WIStatus.Installed);
        }

        /// <summary>
        /// Names are upper-cased before the duplicate test, so "srv1" is stored as "SRV1" and is
        /// skipped if "SRV1" is already listed. Control states are refreshed only when something
        /// was added.
        /// </summary>
        private void AddServerToUIList(string server)
        {
            server = server.ToUpper();

            if (!u_ServerListBox.Items.Contains(server))
            {
                u_ServerListBox.Items.Add(server);
                UpdateControlStates();
            }
        }

        /// <summary>
        /// Builds a new list from the list box, in its sorted order, and sets it as
        /// ConfigurationServers.
        /// </summary>
        private void UpdateConfiguration()
        {
            IList<string> configServers = new List<string>();
            foreach (string configServer in u_ServerListBox.Items)
            {
                configServers.Add(configServer);
            }
            

            // For InstalledWithoutAccess and NotInstalled the flag is written as true whatever
            // u_RemoteContact shows; only under Installed does the radio choice decide it.
            m_DiscoveryController.DiscoveryConfiguration.PersistInfo.ContactConfigurationServers = 
                (m_WIStatus != WIStatus.Installed || u_Contact.Checked);

            m_DiscoveryController.DiscoveryConfiguration.PersistInfo.ConfigurationServers = configServers;
        }

        private void UpdateControlStates()
        {
            // The panel is live when its governing control is checked: u_Contact under Installed,
            // u_RemoteContact otherwise.
            u_ServersPanel.Enabled =
                (m_WIStatus == WIStatus.Installed && u_Contact.Checked) ||
                (m_WIStatus != WIStatus.Installed && u_RemoteContact.Checked);

            // A child's Enabled reads false while its parent panel is disabled, so this follows
            // the panel state just set. Clearing the selection here then disables Remove and Edit
            // below.
            if (u_ServerListBox.Enabled)
            {
                u_ServerListBox.BackColor = SystemColors.Window;
                u_ServerListBox.ForeColor = SystemColors.WindowText;
            }
            else
            {
                u_ServerListBox.SelectedItems.Clear();
                u_ServerListBox.BackColor =  SystemColors.Control;
                u_ServerListBox.ForeColor = SystemColors.GrayText;
            }


            // For example, three selected servers enable Remove but not Edit.
            int selectedItemsCount = u_ServerListBox.SelectedItems.Count;
            u_RemoveButton.Enabled = (selectedItemsCount > 0);
            u_EditButton.Enabled = (selectedItemsCount == 1);

            // With no host dialog the OK button is left alone.
            if (HostDialog != null)
            {
                bool enableOK;
                // OK is always allowed when servers are not to be contacted; otherwise at least
                // one server must be listed, so choosing Contact with an empty list disables OK.
                if ((m_WIStatus == WIStatus.Installed && u_NotContact.Checked) ||
                    (m_WIStatus != WIStatus.Installed && !u_RemoteContact.Checked))
                {
                    enableOK = true;
                }
                else
                {
                    enableOK = (u_ServerListBox.Items.Count > 0);
                }

                HostDialog.EnableButton(CmiInterface.EditorButton.OK, enableOK);
            }

            // Show the bottom assist text label only if panel is enabled.
            u_RemoteAssistTextBottom.Visible = (u_RemoteContact.Visible && u_RemoteContact.Checked);
        }

        /// <summary>
        /// PopulateFromData must run first because UpdateControlStates reads the checks and the
        /// list it sets.
        /// </summary>
        public override void PageActivate(CmiInterface.EditorNavigation navigation)
        {
            PopulateFromData();
            UpdateControlStates();
        }

        private void RemoveButton_Click(object sender, EventArgs e)
        {
            // The selection is copied first because removing items changes SelectedItems while it
            // would be enumerated.
            System.Collections.ArrayList toRemove = new System.Collections.ArrayList(u_ServerListBox.SelectedItems);
            foreach(object item in toRemove)
            {
                u_ServerListBox.Items.Remove(item);
            }
            UpdateControlStates();

            UpdateConfiguration();
        }

        private void ServerListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            AddServerForm form = new AddServerForm();
            
            // Add the form to the list of owned form for the page's host dialog and so this page.
            ParentForm.AddOwnedForm(form);

            // The list is saved after any OK result, even when the name was already listed and
            // nothing changed.
            if (form.ShowDialog() == DialogResult.OK)
            {
                AddServerToUIList(form.ServerName );
                UpdateConfiguration();
            }
        }

        private void EditServerAction(object sender, EventArgs e)
        {
            // Needed for double-click, which can occur while several items are selected.
            if (u_ServerListBox.SelectedItems.Count == 1)
            {
                string existingName = u_ServerListBox.SelectedItem as string;
                if (existingName != null)
                {
                    // The edit form checks duplicates against the persisted list, which each
                    // change here keeps in step with the list box.
                    IList<string> servers = m_DiscoveryController.DiscoveryConfiguration.PersistInfo.ConfigurationServers;

                    EditServerForm form = new EditServerForm(servers, existingName);

                    // Add the form to the list of owned form for the page's host dialog and so this page.
                    ParentForm.AddOwnedForm(form);

                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        string serverName = form.ServerName;

                        // A rename is a remove followed by an add, so the new name is upper-cased
                        // and placed by the list box's sorting.
                        u_ServerListBox.Items.Remove( existingName) ;
                        AddServerToUIList(serverName);
                        UpdateConfiguration();
                    }
                }
            }
        }

        private void ContactOptionChanged(object sender, EventArgs e)
        {
            UpdateConfiguration();
            UpdateControlStates();
        }
    }
}
