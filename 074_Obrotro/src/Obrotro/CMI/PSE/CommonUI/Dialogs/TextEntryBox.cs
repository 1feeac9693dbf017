/*
 * Modal prompt dialog that edits a TextEntryBoxModel. FillUIValues copies the model's prompt,
 * title, text and length limit into the controls, and ValidateOkButton sets whether OK is enabled
 * from the model's RequireText and Trim flags. Each model PropertyChanged refills the whole UI,
 * and Display refills it once more just before the form is shown modally. The typed text goes back
 * into the model only when OK is clicked, and callers read it afterwards through NewText.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System;
using System.Drawing;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Interfaces;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs
{
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public class TextEntryBox : System.Windows.Forms.Form, IDialogView
    {
        /// <summary>
        /// Only the model-taking constructor sets this; the parameterless constructor leaves it
        /// null, so Display, RequireText and NewText need a form built with a model.
        /// </summary>
        private TextEntryBoxModel model;

        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label u_Label;
        private System.Windows.Forms.TextBox u_TextBox;
        private System.Windows.Forms.Button u_OkButton;
        private System.Windows.Forms.Button u_CancelButton;

        public TextEntryBox()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            ButtonHandler.CreateButtonGroup(new ButtonBase[] { u_OkButton, u_CancelButton });
        }

        public TextEntryBox(string prompt)
            : this(prompt, "")
        {
        }

        public TextEntryBox(string prompt, string title)
            : this(prompt, title, "")
        {
        }

        public TextEntryBox(string prompt, string title, string initialText)
            : this(new TextEntryBoxModel(title, prompt, initialText, false))
        {
        }

        public TextEntryBox(TextEntryBoxModel model) : this()
        {
            if (model == null) throw new ArgumentNullException("model");

            this.model = model;

            // Later model edits, including RequireText set through this form, reach the controls
            // by this subscription.
            model.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ModelPropertyChanged);
        }

        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            FillUIValues();
        }

        private void FillUIValues()
        {
            u_Label.Text = model.Prompt;
            u_TextBox.AccessibleName = model.Prompt;

            this.Text = model.Title;
            u_TextBox.Text = model.Text;

            // A zero or negative model MaxLength means no model limit, so the fixed 32767 is used;
            // for example, MaxLength 0 allows 32767 characters.
            if (model.MaxLength > 0)
            {
                u_TextBox.MaxLength = model.MaxLength;
            }
            else
            {
                u_TextBox.MaxLength = 32767;
            }

            ValidateOkButton();
        }

        public bool RequireText
        {
            set
            {
                model.RequireText = value;
            }
            get
            {
                return model.RequireText;
            }
        }

        public string NewText
        {
            get
            {
                return model.Text;
            }
        }

        /// <summary>
        /// Check to see if text is present.
        /// </summary>
        private void ValidateOkButton()
        {
            // When RequireText is false the button's Enabled state is not touched and keeps its
            // last value. With Trim on, "   " trims to length 0 and OK is disabled; with Trim off
            // the same text has length 3 and OK is enabled.
            if (model.RequireText)
            {
                if (model.Trim)
                {
                    u_OkButton.Enabled = u_TextBox.Text.Trim().Length > 0;
                }
                else
                {
                    u_OkButton.Enabled = u_TextBox.TextLength > 0;
                }
            }
        }

        /// <summary>
        /// Called when the text in the field changes.
        /// </summary>		
        private void TextBoxChanged(object sender, System.EventArgs e)
        {
            ValidateOkButton();
        }

        /// <summary>
        /// Looks at the text to determine if the form can be closed
        /// </summary>
        private void TextEntryBoxLoad(object sender, System.EventArgs e)
        {
            ValidateOkButton();
        }

        private void u_OkButton_Click(object sender, EventArgs e)
        {
            // The model's text is written only here, so typing alone never changes model.Text and
            // Cancel leaves it as it was.
            if (model.Trim)
            {
                model.Text = u_TextBox.Text.Trim();
            }
            else
            {
                model.Text = u_TextBox.Text;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        #region IDialogView Members

        /// <summary>
        /// Refilling here loads the current model values even when no PropertyChanged has fired
        /// since construction.
        /// </summary>
        public DialogResult Display(IWin32Window parent)
        {
            FillUIValues();
            return base.ShowDialog(parent);
        }

        #endregion

        /// <summary>
        /// Shows the dialog using the specified parent window.
        /// </summary>
        /// <param name="parent">Any object that implements System.Windows.Forms.IWin32Window that represents the top-level window that will own the modal dialog box.</param>
        /// <returns></returns>
        public DialogResult ShowDialog(IWin32Window parent)
        {
            // Routing through Display ensures the model values are in the controls before the form
            // is shown modally.
            return Display(parent);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextEntryBox));
            this.u_Label = new System.Windows.Forms.Label();
            this.u_TextBox = new System.Windows.Forms.TextBox();
            this.u_OkButton = new System.Windows.Forms.Button();
            this.u_CancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // u_Label
            // 
            resources.ApplyResources(this.u_Label, "u_Label");
            this.u_Label.BackColor = System.Drawing.SystemColors.Control;
            this.u_Label.Name = "u_Label";
            // 
            // u_TextBox
            // 
            resources.ApplyResources(this.u_TextBox, "u_TextBox");
            this.u_TextBox.Name = "u_TextBox";
            this.u_TextBox.TextChanged += new System.EventHandler(this.TextBoxChanged);
            // 
            // u_OkButton
            // 
            resources.ApplyResources(this.u_OkButton, "u_OkButton");
            this.u_OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.u_OkButton.Name = "u_OkButton";
            this.u_OkButton.Click += new System.EventHandler(this.u_OkButton_Click);
            // 
            // u_CancelButton
            // 
            resources.ApplyResources(this.u_CancelButton, "u_CancelButton");
            this.u_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_CancelButton.Name = "u_CancelButton";
            // 
            // TextEntryBox
            // 
            this.AcceptButton = this.u_OkButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_CancelButton;
            this.Controls.Add(this.u_CancelButton);
            this.Controls.Add(this.u_OkButton);
            this.Controls.Add(this.u_TextBox);
            this.Controls.Add(this.u_Label);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TextEntryBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.TextEntryBoxLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Windows Form Designer generated code
    }
}
