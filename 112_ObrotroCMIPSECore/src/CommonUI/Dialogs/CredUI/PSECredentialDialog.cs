using System.Windows.Forms;
using System.Security;
using System.Threading;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.Interfaces;

namespace Obrotro.CMI.PSE.Core.CommonUI.Dialogs.CredUI
{
    /// <summary>
    /// Implements a credential dialog that is used specifically in the PSE for
    /// systems older than Windows XP. It does not require any interop to function properly.
    /// </summary>
    internal sealed partial class PSECredentialDialog : Form, ICredentialDialog
    {
        #region Private Member Variables

        private string m_target = string.Empty;
        private string m_caption = string.Empty;
        private string m_message = string.Empty;
        private SecureString m_password = new SecureString();

        #endregion

        #region Constructors
        private PSECredentialDialog()
        {
            // InitializeComponent must run before any property setter, since the setters touch the
            // controls.
            InitializeComponent();
            Classes.ButtonHandler.CreateButtonGroup(u_btnOk, u_btnCancel);
        }

        internal PSECredentialDialog(string target)
            : this()
        {
            // The target is set after the controls exist, so UpdateUI can format the title and the
            // label.
            Target = target;
        }

        #endregion

        #region ICredentialDialog Members

        /// <summary>
        /// Get/Set the target for which to show the dialog.
        /// </summary>
        public string Target
        {
            get
            {
                return m_target;
            }
            private set
            {
                // Only an actual change triggers UpdateUI.
                if (m_target != value)
                {
                    m_target = value;
                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// Get/Set the dialog caption.
        /// </summary>
        public string Caption
        {
            get
            {
                return m_caption;
            }
            set
            {
                if (m_caption != value)
                {
                    m_caption = value;
                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// Get/Set the message to be displayed in the dialog.
        /// </summary>
        public string Message
        {
            get
            {
                return m_message;
            }
            set
            {
                // Like Target and Caption, only an actual change triggers UpdateUI.
                if (m_message != value)
                {
                    m_message = value;
                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// Get/Set the username to display in the dialog.
        /// </summary>
        public string UserName
        {
            get
            {
                return u_txtUserName.Text;
            }
            set
            {
                u_txtUserName.Text = value;
            }
        }

        /// <summary>
        /// Gets the password that was entered by the user.
        /// </summary>
        public SecureString Password
        {
            get
            {
                // Make a copy.
                return m_password.Copy();
            }
        }

        /// <summary>
        /// Gets or sets whether the UserName is Read-Only.
        /// </summary>
        public bool ReadOnlyUserName
        {
            get
            {
                // A read-only user name is shown as a disabled text box.
                return !u_txtUserName.Enabled;
            }
            set
            {
                // The text box is only toggled when its state differs from the one requested.
                if (u_txtUserName.Enabled == value)
                {
                    u_txtUserName.Enabled = !value;
                }
            }
        }

        /// <summary>
        /// This method does nothing.
        /// </summary>
        /// <param name="valid"></param>
        public void ConfirmCredential(bool valid)
        {
        }

        /// <summary>
        /// Gets or sets whether the dialog is allowed to have a checkbox for persisting
        /// credentials. Always false; setting it has no effect.
        /// </summary>
        public bool EnablePersistableCredential
        {
            get
            {
                // This form never offers to save credentials, so the setter is ignored.
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets whether the dialox will always be shown or not. When 
        /// EnablePersistableCredentials is false, the the Dialog will always be
        /// displayed.
        /// </summary>
        public bool AlwaysShow
        {
            get
            {
                // This form always shows, so the setter is ignored.
                return true;
            }
            set
            {
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Update the user interface.
        /// </summary>
        private void UpdateUI()
        {
            // Caption and message are format strings with {0} for Target, e.g. "Log on to {0}"
            // with "srv1" gives "Log on to srv1". When one is empty, the current window text
            // serves as the format, and unmatched braces make string.Format throw.
            string caption = string.IsNullOrEmpty(Caption) ? this.Text : Caption;
            string msg = string.IsNullOrEmpty(Message) ? this.Text : Message;

            this.Text = string.Format(Thread.CurrentThread.CurrentUICulture, caption, Target);
            u_lblDescription.UText = string.Format(Thread.CurrentThread.CurrentUICulture, msg, Target);
        }

        /// <summary>
        /// Before the dialog closes, set the Password (if needed).
        /// </summary>
        private void PSECredentialDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The password is taken only on OK. Cancel keeps the previous, initially empty,
            // SecureString.
            if (this.DialogResult == DialogResult.OK)
            {
                m_password = u_password.Password;
            }
        }

        #endregion

        #region IDisposible Members

        /// <summary>
        /// Disposes the object.
        /// </summary>
        /// <param name="disposing">True if disposing, false if finalizing.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                m_password.Dispose();
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
