/*
 * A single-selection form built on AABrowser, where the user either picks one account from the
 * available list or types a name into u_selected, and the form keeps the two in step. Picking from
 * the list fills the text and enables OK, while typing enables Check and OK and clears the list
 * selection. Check and OK both run the picker's CheckNames and then resolve the typed text with
 * LookupUser, and OK keeps the form open when validation fails.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker
{
    internal class SingleSelectUI : AABrowser, IIMAObjectPickerUI, ITypeNamesUI
    {
        /// <summary>
        /// Account returned by ConfiguredUsers. It is set by a list pick and replaced by LookupUser
        /// after a successful Check or OK.
        /// </summary>
        private UserAccount m_selectedAccount;
        /// <summary>
        /// True while code, not the user, writes u_selected.Text, so that u_selected_TextChanged
        /// does not clear the list selection that caused the write.
        /// </summary>
        private bool m_changingText;
        private System.Windows.Forms.Label u_configLabel;
        private System.Windows.Forms.TextBox u_selected;
        private System.Windows.Forms.Button u_checkButton;

        private SingleSelectUI()
        {
            InitializeComponent();

            ButtonHandler.CreateButtonGroup(new ButtonBase[] { u_okButton, u_cancelButton, u_checkButton });
        }

        public SingleSelectUI(IMAUserPicker picker)
            : base(picker)
        {
            InitializeComponent();

            ButtonHandler.CreateButtonGroup(new ButtonBase[] { u_okButton, u_cancelButton, u_checkButton });
        }

        public CollectionOfIIdentity ConfiguredUsers
        {
            get
            {
                CollectionOfIIdentity identities = new CollectionOfIIdentity();

                // Yields an empty collection when nothing is chosen. Otherwise the stored account
                // itself has UseFullName called on it and is added, so at most one identity is
                // returned.
                if (m_selectedAccount != null)
                {
                    m_selectedAccount.UseFullName();
                    identities.Add(m_selectedAccount);
                }

                return identities;
            }

            set
            {
                // Only the first identity's Name is shown. Because m_changingText is false here,
                // the TextChanged handler runs, enabling Check and OK for a non-empty name and
                // clearing the list selection.
                u_selected.Text = (value.Count == 0) ? string.Empty : value[0].Name;
            }
        }

        public string[] Users
        {
            get
            {
                // Always a one-element array, holding an empty string when the box is empty.
                return new string[] { u_selected.Text };
            }

            set
            {
                u_selected.Text = (value.Length == 0) ? string.Empty : value[0];
            }
        }

        /// <summary>
        /// Maps the error kind to a message key, with NoSuchUser and any unlisted kind sharing one
        /// message. It shows that message and always returns false.
        /// </summary>
        public bool ShowError(string name, ErrorType error)
        {
            string messageText = null;
            switch (error)
            {
                case ErrorType.Malformed:
                    messageText = "$MessageBox_ErrorMessageMalformed_NoContinue";
                    break;
                case ErrorType.NoSuchAA:
                    messageText = "$MessageBox_ErrorMessageNoSuchAA_NoContinue";
                    break;
                case ErrorType.NoSuchUser:
                default:
                    messageText = "$MessageBox_ErrorMessageNoSuchUser_NoContinue";
                    break;
            }

            string message = Services.ResString.Get(PSESubsystem.CommonUserInterface, messageText, name);

            Services.Message.ShowError(this, message);

            return false;
        }

        protected override void SelectedChanged(bool userSelected)
        {
            // Only selections made by the user are handled here.
            if (userSelected)
            {
                if (u_availableList.SelectedItems.Count > 0)
                {
                    try
                    {
                        UserAccount selectedAccount = (UserAccount)u_availableList.SelectedItems[0];
                        // An account without a user ID gets one fetch request, wrapped in a
                        // one-item read-only collection. If the cast or the fetch throws, the
                        // error is shown, and the previous account, text and buttons stay as they
                        // were.
                        if (string.IsNullOrEmpty(selectedAccount.UserId))
                        {
                            m_objectPicker.FetchUserIDs(new ReadOnlyCollection<UserAccount>(new List<UserAccount>(new UserAccount[] { selectedAccount })));
                        }

                        m_selectedAccount = selectedAccount;

                        m_changingText = true;
                        u_selected.Text = m_selectedAccount.FullName;
                        m_changingText = false;

                        // A list pick is treated as already resolved, so Check is turned off and
                        // OK on.
                        u_checkButton.Enabled = false;
                        u_okButton.Enabled = true;
                    }
                    catch (Exception e)
                    {
                        Services.Exception.DisplayExceptionError(
                            this,
                            e,
                            Services.ResString.Get(PSESubsystem.CommonUserInterface, "$FailedGetUsersText"),
                            Services.ResString.Get(PSESubsystem.CommonUserInterface, "$FailedGetUsersTitle")
                            );
                    }
                }
                else
                {
                    m_selectedAccount = null;

                    m_changingText = true;
                    u_selected.Text = string.Empty;
                    m_changingText = false;

                    u_checkButton.Enabled = false;
                    u_okButton.Enabled = false;
                }
            }
        }

        protected override void UserDoubleClicked()
        {
            if (u_okButton.Enabled)
            {
                u_okButton.PerformClick();
            }
        }

        private void u_selected_TextChanged(object sender, EventArgs e)
        {
            if (m_changingText) { return; }

            bool enable = (u_selected.Text.Length > 0);
            u_checkButton.Enabled = enable;
            u_okButton.Enabled = enable;

            // Typed text may no longer match the highlighted entry, so the list selection is
            // dropped.
            u_availableList.SelectedIndices.Clear();
        }

        private void SingleSelectUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Validation runs only when closing with OK, and on failure the close is cancelled. On
            // success the typed text is looked up again, so even a list pick ends up as the
            // LookupUser result.
            if (DialogResult == DialogResult.OK)
            {
                if (!CheckNames())
                {
                    e.Cancel = true;
                    return;
                }

                m_selectedAccount = m_objectPicker.LookupUser(u_selected.Text);
            }
        }

        private void u_checkButton_Click(object sender, EventArgs e)
        {
            if (CheckNames())
            {
                CtxMessageBox.Show(new CtxMessageBoxOptions(Services.ResString.Get(PSESubsystem.CommonUserInterface, "$MessageBox_CheckOkMessage"),
                    Services.ResString.Get(PSESubsystem.CommonUserInterface, "$MessageBox_CheckOkTitle")) { Buttons = CtxButton.OK, Icon = MessageBoxIcon.Asterisk, Parent = this });

                // Check stays off after a successful check until the text is edited again.
                u_checkButton.Enabled = false;

                m_selectedAccount = m_objectPicker.LookupUser(u_selected.Text);
            }
        }

        private bool CheckNames()
        {
            try
            {
                // The whole form is disabled during validation and re-enabled in finally, whether
                // CheckNames returns or throws. An exception is shown to the user and counts as
                // failure.
                Enabled = false;
                return m_objectPicker.CheckNames();
            }
            catch (Exception e)
            {
                Services.Exception.DisplayExceptionError(this, e,
                    Services.ResString.Get(PSESubsystem.CommonUserInterface, "$FailedGetUsersText"),
                    Services.ResString.Get(PSESubsystem.CommonUserInterface, "$FailedGetUsersTitle"));
                return false;
            }
            finally
            {
                Enabled = true;
            }
        }

        private void SingleSelectUI_Shown(object sender, EventArgs e)
        {
            u_availableList.Focus();
        }

        /// <summary>
        /// Each SetChildIndex(..., 0) moves that control to the front, so the last one,
        /// u_checkButton, ends up topmost.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SingleSelectUI));
            this.u_configLabel = new System.Windows.Forms.Label();
            this.u_selected = new System.Windows.Forms.TextBox();
            this.u_checkButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // u_availableList
            // 
            resources.ApplyResources(this.u_availableList, "u_availableList");
            // 
            // u_okButton
            // 
            resources.ApplyResources(this.u_okButton, "u_okButton");
            // 
            // u_cancelButton
            // 
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            // 
            // u_configLabel
            // 
            resources.ApplyResources(this.u_configLabel, "u_configLabel");
            this.u_configLabel.Name = "u_configLabel";
            // 
            // u_selected
            // 
            resources.ApplyResources(this.u_selected, "u_selected");
            this.u_selected.Name = "u_selected";
            this.u_selected.TextChanged += new System.EventHandler(this.u_selected_TextChanged);
            // 
            // u_checkButton
            // 
            resources.ApplyResources(this.u_checkButton, "u_checkButton");
            this.u_checkButton.Name = "u_checkButton";
            this.u_checkButton.Click += new System.EventHandler(this.u_checkButton_Click);
            // 
            // SingleSelectUI
            // 
            this.AAs = new ImageComboBoxItem[0];
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_checkButton);
            this.Controls.Add(this.u_selected);
            this.Controls.Add(this.u_configLabel);
            this.Name = "SingleSelectUI";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Shown += new System.EventHandler(this.SingleSelectUI_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SingleSelectUI_FormClosing);
            this.Controls.SetChildIndex(this.u_cancelButton, 0);
            this.Controls.SetChildIndex(this.u_okButton, 0);
            this.Controls.SetChildIndex(this.u_navigationBar, 0);
            this.Controls.SetChildIndex(this.u_lookInLabel, 0);
            this.Controls.SetChildIndex(this.u_aaBox, 0);
            this.Controls.SetChildIndex(this.u_availableList, 0);
            this.Controls.SetChildIndex(this.u_configLabel, 0);
            this.Controls.SetChildIndex(this.u_selected, 0);
            this.Controls.SetChildIndex(this.u_checkButton, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        DialogResult IIMAObjectPickerUI.ShowDialog(IWin32Window owner)
        {
            return ShowDialog(owner);
        }

        DialogResult ITypeNamesUI.ShowDialog(IWin32Window owner)
        {
            return ShowDialog(owner);
        }
    }
}
