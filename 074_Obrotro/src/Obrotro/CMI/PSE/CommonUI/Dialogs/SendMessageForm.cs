/*
 * A modal dialog that collects a title and a message body. The title box is prefilled on Load from
 * the "MessageHeader" resource string, filled with the current user and time, and the caller reads
 * Title and Message after the dialog closes. OK and Cancel set the dialog result, and F1 help is
 * forwarded to the extension's framework when there is one.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;


namespace Obrotro.CMI.PSE.CommonUI.Dialogs
{
    public class SendMessageForm : System.Windows.Forms.Form
    {
        #region Private Variables
        private Obrotro.CMI.PSE.Assembly.Extension m_extension;
        #endregion

        //private var for string resource
        private StringDictionary u_strings;

        //private var for UI control
        private System.Windows.Forms.Label u_TitleLabel;
        private System.Windows.Forms.TextBox u_TitleTextBox;
        private System.Windows.Forms.TextBox u_MessageTextBox;
        private System.Windows.Forms.Label u_MessageLabel;
        private System.Windows.Forms.Button u_OKButton;
        private System.Windows.Forms.Button u_CancelButton;
        private System.ComponentModel.Container components = null;

        #region Constructor/Dispose
        /// <summary>
        /// Private so callers must supply an Extension through the public constructor; this
        /// overload builds the controls and styles the two buttons as a group.
        /// </summary>
        private SendMessageForm()
        {
            InitializeComponent();

            // 
            // Styling the buttons
            // 

            ButtonHandler.CreateButtonGroup(new ButtonBase[] { u_OKButton, u_CancelButton });
         }

        public SendMessageForm(Extension extension)
            : this()
        {
            m_extension = extension;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Private functions

        #region UI construction

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendMessageForm));
            this.u_TitleLabel = new System.Windows.Forms.Label();
            this.u_TitleTextBox = new System.Windows.Forms.TextBox();
            this.u_MessageTextBox = new System.Windows.Forms.TextBox();
            this.u_MessageLabel = new System.Windows.Forms.Label();
            this.u_OKButton = new System.Windows.Forms.Button();
            this.u_CancelButton = new System.Windows.Forms.Button();
            this.u_strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
            this.SuspendLayout();
            // 
            // u_TitleLabel
            // 
            resources.ApplyResources(this.u_TitleLabel, "u_TitleLabel");
            this.u_TitleLabel.Name = "u_TitleLabel";
            // 
            // u_TitleTextBox
            // 
            resources.ApplyResources(this.u_TitleTextBox, "u_TitleTextBox");
            this.u_TitleTextBox.Name = "u_TitleTextBox";
            // 
            // u_MessageTextBox
            // 
            resources.ApplyResources(this.u_MessageTextBox, "u_MessageTextBox");
            this.u_MessageTextBox.Name = "u_MessageTextBox";
            // 
            // u_MessageLabel
            // 
            resources.ApplyResources(this.u_MessageLabel, "u_MessageLabel");
            this.u_MessageLabel.Name = "u_MessageLabel";
            // 
            // u_OKButton
            // 
            this.u_OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.u_OKButton, "u_OKButton");
            this.u_OKButton.Name = "u_OKButton";
            // 
            // u_CancelButton
            // 
            this.u_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.u_CancelButton, "u_CancelButton");
            this.u_CancelButton.Name = "u_CancelButton";
            // 
            // u_strings
            // 
            this.u_strings["MessageHeader"] = resources.GetString("MessageHeader");
            // 
            // SendMessageForm
            // 
            this.AcceptButton = this.u_OKButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_CancelButton;
            this.Controls.Add(this.u_CancelButton);
            this.Controls.Add(this.u_OKButton);
            this.Controls.Add(this.u_MessageTextBox);
            this.Controls.Add(this.u_TitleTextBox);
            this.Controls.Add(this.u_MessageLabel);
            this.Controls.Add(this.u_TitleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SendMessageForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SendMessageForm_HelpRequested);
            this.Load += new System.EventHandler(this.SendMessageForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region event handlers

        private void SendMessageForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            // Without an extension, no help is shown, but the request is still marked handled so
            // it does not reach parent windows.
            if (null != m_extension)
            {
                m_extension.Framework.ShowHelp(string.Empty);
            }
            hlpevent.Handled = true;
        }

        private void SendMessageForm_Load(object sender, System.EventArgs e)
        {
            //init the title
            string domainUser = string.Empty;
            if (!string.IsNullOrEmpty(Environment.UserDomainName))
            {
                domainUser = Environment.UserDomainName + "\\" + Environment.UserName;
            }
            else
            {
                domainUser = Environment.UserName;
            }
            string title = u_strings.Format("MessageHeader", domainUser, DateTime.Now);
            u_TitleTextBox.Text = title;
        }

        #endregion

        #endregion

        #region Public functions
        /// <summary>
        /// Returns whatever is in the box when read, including any edits the user made to the
        /// prefilled title.
        /// </summary>
        public string Title
        {
            get { return u_TitleTextBox.Text; }
        }

        public string Message
        {
            get { return u_MessageTextBox.Text; }
        }
        #endregion
    }
}
