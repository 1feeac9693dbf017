using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.WinFormsControls.Forms;

using Obrotro.WI.Configuration;
using NS=Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls;
using System.Drawing.Design;
using UITests.Support;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls {
	#region TextEditor
    /// <remarks>
    /// Resources Required
    /// ---------
    /// 0. NOTE ALL Resources from Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.CustomTextEditorLib
    /// 
    /// </remarks>
	// Text editor used to create custom text for Message Box and Welcome message
	public class CustomTextEditor : UserControl
	{
		#region Member data

		private IButtonControl m_lastAcceptedButton;
		private bool m_displayAssistiveText = true;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RichTextBox u_messageText;
		private Obrotro.WinFormsControls.Forms.TLabel u_assistText;
		private System.Windows.Forms.Label u_CustomMessageLabel;

		#endregion

		public CustomTextEditor()
		{
			InitializeComponent();
			MaintainAccessibility();
		}

        /// <summary>
        /// Setter and Getter for the String that represents the xxx Message heading.
        /// </summary>
		[Description("The header for the customized text editor")]
		[Localizable(true)]
        [Category("Appearance")]
		public string CustomiseMessageText
		{
			get { return u_CustomMessageLabel.Text; }
			set { u_CustomMessageLabel.Text = value; }
		}

        [Description("Decides whether to show the assistive text or not")]
        [Category("Appearance")]
        public bool DisplayAssistiveText						
        {
            get { return m_displayAssistiveText; }
            set 
            {
                m_displayAssistiveText = value;
                u_assistText.Visible = m_displayAssistiveText;
            }
        }

		//to keep track of the current text whether it has been changed  - this is useful for when user changes the text ..There are two text fields 
		//and view toggle between "verify" and "new" tabs in customize welcome page ..
		private bool m_informationTextChanged = false;
		public bool InformationTextChanged
		{
			get { return m_informationTextChanged; }
		}

		private bool m_displayInformationText = true;
		internal bool DisplayInformationText
		{
			get { return m_displayInformationText; }
		}

        #region Events

        #region Events fired to server pages
        /// <summary>
		/// Event raised when the Text that disappears when the user
		/// starts typing is removed.
		/// </summary>
		[Description("Handles event when the information text is removed in the CustomTextEditor")]
        [Category("Property Changed")]
        public event EventHandler OnInfoTextRemoved
		{
			// Adding and removing handlers are serialised on the control instance.
			add
			{
				lock(this)
				{
					m_onInfoTextRemoved += value;
				}
			}
			remove
			{
				lock(this)
				{
					m_onInfoTextRemoved -= value;
				}
			}
		}

		// This is the handler for the "Information text" being removed
		// in the text editor. We expose this to outside, so that the actual page can do
		// things like Spell checking and Validating the input before we permit it to be saved.
		private EventHandler		m_onInfoTextRemoved;

        #endregion      // End of Events

        #endregion      // End of Events
      

        internal bool ValidateInput()
        {
            bool returnValue = true;

			return returnValue;

        }

        #region Properties used by outside
        /// <summary>
        /// The getter trims the text. A null value empties the box but leaves the information text
        /// flag alone. Any other value, even an empty one, clears the flag.
        /// </summary>
        internal string PlainMessage // has html tags, but not encoded.
        {
            get { string result = u_messageText.Text.Trim();  return result; }
            set
            {
                if (value == null)
                {
                    u_messageText.Text = String.Empty;
                }
                else
                {
                    u_messageText.Text = value.Trim();
                    m_displayInformationText = false;
                }
            }
        }
        #endregion

        #region Non-Trivial Methods

        /// <summary>
        /// The accessible name is copied once, at construction. Later changes to
        /// CustomiseMessageText do not update it.
        /// </summary>
        private void MaintainAccessibility()
        {
            // pass the CustomiseMessageText in as the accessible name because we may
            // have a differnet label in two different contexts.
            u_messageText.AccessibleName = u_CustomMessageLabel.Text;
        }

		#endregion     // End of Non-Trivial Methods

        #region Events
        #region Control Events

        #region U_SPECIFIED_MESSAGE TEXTBOX
        /// <summary>
        /// While the box has focus the form's default button is taken away, so Enter adds a new
        /// line instead of submitting the form. Leave puts it back. This needs the control to be
        /// hosted on a form.
        /// </summary>
        private void u_messageText_Enter(object sender, EventArgs e)
        {
            m_lastAcceptedButton = ParentForm.AcceptButton;
            ParentForm.AcceptButton = null;
        }

        private void u_messageText_Leave(object sender, EventArgs e)
        {
            ParentForm.AcceptButton = m_lastAcceptedButton;
        }

        private void u_messageText_KeyDown(object sender, KeyEventArgs e)
        {
			// Any key press counts as a change, including navigation keys. Text set through
			// PlainMessage does not set this flag, and nothing in this class clears it.
			m_informationTextChanged = true;
			TextBoxPasteHelper.KeyDown(sender as RichTextBox, e);
        }

        /// <summary>
        /// This runs on every TextChanged. The flag limits OnInfoTextRemoved to the first change
        /// while the information text is still showing. Setting PlainMessage to different text also
        /// lands here.
        /// </summary>
        private void u_messageText_InfoTextRemoved(object sender, EventArgs e)
		{
			if (m_displayInformationText)
			{
                m_displayInformationText = false;

                if (m_onInfoTextRemoved != null)
                {
                    m_onInfoTextRemoved(this, e);
                }
            }

            if (this.ParentForm.AcceptButton != null)
            {
                m_lastAcceptedButton = this.ParentForm.AcceptButton;
                this.ParentForm.AcceptButton = null;
            }
        }

        // When the control gets the focus, we want to select everything in it so
		// the Information text gets removed.
		private void u_messageText_GotFocus(object sender, EventArgs e)
		{
            // This is wired to both GotFocus and Click. Selecting everything while the information
            // text shows means the first keystroke replaces it.
            if (m_displayInformationText)
            {
                u_messageText.SelectAll();
            }
		}
		#endregion     // End of "U_SPECIFIED_MESSAGE TEXTBOX"

        #endregion     // End of Control Events
        #endregion     // End of Event

        #region Dispose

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomTextEditor));
            this.u_messageText = new System.Windows.Forms.RichTextBox();
            this.u_assistText = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_CustomMessageLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // u_messageText
            // 
            resources.ApplyResources(this.u_messageText, "u_messageText");
            this.u_messageText.BackColor = System.Drawing.SystemColors.Window;
            this.u_messageText.Name = "u_messageText";
            this.u_messageText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.u_messageText_KeyDown);
            this.u_messageText.Enter += new System.EventHandler(this.u_messageText_Enter);
            this.u_messageText.Leave += new System.EventHandler(this.u_messageText_Leave);
            this.u_messageText.GotFocus += new System.EventHandler(this.u_messageText_GotFocus);
            this.u_messageText.TextChanged += new System.EventHandler(this.u_messageText_InfoTextRemoved);
            this.u_messageText.Click += new System.EventHandler(this.u_messageText_GotFocus);
            // 
            // u_assistText
            // 
            this.u_assistText.AccessibleName = null;
            this.u_assistText.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_assistText, "u_assistText");
            this.u_assistText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_assistText.Name = "u_assistText";
            this.u_assistText.TruncatedToolTipText = null;
            this.u_assistText.UnTruncatedToolTipText = null;
            // 
            // u_CustomMessageLabel
            // 
            resources.ApplyResources(this.u_CustomMessageLabel, "u_CustomMessageLabel");
            this.u_CustomMessageLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_CustomMessageLabel.Name = "u_CustomMessageLabel";
            // 
            // CustomTextEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.u_messageText);
            this.Controls.Add(this.u_assistText);
            this.Controls.Add(this.u_CustomMessageLabel);
            this.Name = "CustomTextEditor";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Copy-Paste handling

        internal sealed class TextBoxPasteHelper
        {
            // pastes unicode text (not RTF).
            static internal void KeyDown(RichTextBox textBox, KeyEventArgs e)
            {
                // Ctrl+V without Alt and Shift+Insert are handled here. Paste only plain Unicode
                // text, so RTF formatting from the clipboard never enters the box.
                if (((e.KeyCode == Keys.V) && (e.Control && !e.Alt))
                || ((e.KeyCode == Keys.Insert) && (e.Shift && !e.Alt)))
                {
                    // Clipboard access can throw, for example when another process holds the
                    // clipboard. Such a paste is silently dropped.
                    try
                    {
                        System.Windows.Forms.IDataObject data = Clipboard.GetDataObject();

						if (data.GetDataPresent(DataFormats.UnicodeText))
						{
							textBox.Paste(DataFormats.GetFormat(DataFormats.UnicodeText));
						}
                    }
                    catch (Exception)
                    {
                    }

                    // The key is always marked handled, even when nothing was pasted, so the
                    // RichTextBox never runs its own paste.
                    e.Handled = true;
                }
            }
        }
        #endregion
	} 
	#endregion     // End of TextEditor class Definition
}
