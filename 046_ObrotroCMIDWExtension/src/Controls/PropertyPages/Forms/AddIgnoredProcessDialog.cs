/*
 * Dialog that asks for a process name to ignore and closes with OK only when a caller-supplied
 * check accepts it. The check gets the trimmed text. On false, a localised already-ignored message
 * is shown and the dialog stays open. After an OK close, the caller reads the trimmed name from
 * IgnoredProcessToAdd. Help requests go to the framework when one was given.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.DWExtension.Controls.PropertyPages.Forms
{
	public class AddIgnoredProcessDialog : System.Windows.Forms.Form
	{
        private Label u_enterProcessNameLabel;
		private System.ComponentModel.Container components = null;
        private TextBox u_enterProcessNameTextBox;
        private Obrotro.WinFormsControls.Forms.TLabel u_instructionsLabel;
        private Button u_cancelButton;
        private Button u_okButton;

        /// <summary>
        ///   Delegate used to perform validation of added value.
        /// </summary>
        private Func<string, bool> m_validationDelegate;
        private ICmiFramework3 m_framework;

        /// <remarks>
        ///   This is only here so that WinForms designers can load the UI.
        /// </remarks>
        private AddIgnoredProcessDialog() 
        {
        	InitializeComponent();
        }

        /// <summary>
        /// The delegate is called on every OK click without a null check, so callers must pass one;
        /// framework may be null, which only turns help off.
        /// </summary>
        public AddIgnoredProcessDialog(Func<string, bool> validationDelegate, ICmiFramework3 framework)
            : this()
        {
            m_validationDelegate = validationDelegate;
            m_framework = framework;
        }

        public string IgnoredProcessToAdd
        {
            get
            {
                return u_enterProcessNameTextBox.Text.Trim();
            }
        }

        private void u_enterProcessNameTextBox_TextChanged(object sender, System.EventArgs e)
        {
            // Length is taken from the untrimmed text, so a whitespace-only entry enables OK and
            // the delegate then receives an empty string.
            u_okButton.Enabled = u_enterProcessNameTextBox.Text.Length > 0;
        }

        private void u_okButton_Click(object sender, System.EventArgs e)
        {
            bool isValid = m_validationDelegate(u_enterProcessNameTextBox.Text.Trim());

            if (isValid == true)
            {
                DoValidClose();
            }
            else
            {
                MessageBox.Show(
                    LocalisedString.Load("$ProcessAlreadyIgnored"),
                    LocalisedString.Load("$ProcessAlreadyIgnoredTitle")
                    );
            }
        }

        private void DoValidClose()
        {
            // Setting DialogResult before Close lets ShowDialog return OK to the caller.
            DialogResult                     = DialogResult.OK; 
            Close();
        }
        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddIgnoredProcessDialog));
            this.u_enterProcessNameLabel = new System.Windows.Forms.Label();
            this.u_instructionsLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_enterProcessNameTextBox = new System.Windows.Forms.TextBox();
            this.u_okButton = new System.Windows.Forms.Button();
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // u_enterProcessNameLabel
            // 
            resources.ApplyResources(this.u_enterProcessNameLabel, "u_enterProcessNameLabel");
            this.u_enterProcessNameLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_enterProcessNameLabel.Name = "u_enterProcessNameLabel";
            // 
            // u_instructionsLabel
            // 
            this.u_instructionsLabel.AccessibleName = null;
            this.u_instructionsLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_instructionsLabel, "u_instructionsLabel");
            this.u_instructionsLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_instructionsLabel.MultiLine = true;
            this.u_instructionsLabel.Name = "u_instructionsLabel";
            this.u_instructionsLabel.TruncatedToolTipText = null;
            this.u_instructionsLabel.UnTruncatedToolTipText = null;
            // 
            // u_enterProcessNameTextBox
            // 
            resources.ApplyResources(this.u_enterProcessNameTextBox, "u_enterProcessNameTextBox");
            this.u_enterProcessNameTextBox.Name = "u_enterProcessNameTextBox";
            this.u_enterProcessNameTextBox.TextChanged += new System.EventHandler(this.u_enterProcessNameTextBox_TextChanged);
            // 
            // u_okButton
            // 
            resources.ApplyResources(this.u_okButton, "u_okButton");
            this.u_okButton.Name = "u_okButton";
            this.u_okButton.Click += new System.EventHandler(this.u_okButton_Click);
            // 
            // u_cancelButton
            // 
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.Name = "u_cancelButton";
            // 
            // $this
            // 
            this.AcceptButton = this.u_okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_cancelButton;
            this.Controls.Add(this.u_cancelButton);
            this.Controls.Add(this.u_okButton);
            this.Controls.Add(this.u_enterProcessNameTextBox);
            this.Controls.Add(this.u_instructionsLabel);
            this.Controls.Add(this.u_enterProcessNameLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddIgnoredProcessDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.AddIgnoredProcessDialog_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private void AddIgnoredProcessDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Null only when the designer-only constructor was used or the caller passed null.
            if (m_framework != null)
            {
                m_framework.ShowHelp(DWCmiExtension.GetHelpTopic());
            }
        }
    }
}
