/*
 * Dialog for editing an ignored process name that allows OK only when the trimmed text is
 * non-empty and differs, ignoring case, from the name it opened with. On OK, the lowercased
 * trimmed text goes to a caller-supplied check. A false result shows the localised already-ignored
 * message and keeps the dialog open. A true result closes it with OK so the caller can read
 * EditedIgnoredProcess, which is trimmed but keeps its case. The target profile is kept only to
 * reach the framework for help.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.CmoTypes.Config;

namespace Obrotro.CMI.DWExtension.Controls.PropertyPages.Forms
{
	public class EditIgnoredProcessDialog : System.Windows.Forms.Form
	{
        private Label u_editProcessLabel;
		private System.ComponentModel.Container components = null;
		private string originalProcessName;
        private Button u_cancelButton;
        private Button u_okButton;
        private TextBox u_editProcessTextBox;
        private MonitoringProfileCmoBase profile;

        /// <summary>
        ///   Delegate used to perform editing validation.
        /// </summary>
        private Func<string, bool> m_validationDelegate;

        /// <remarks>
        ///   This is only here so that WinForms designers can load the UI.
        /// </remarks>
        private EditIgnoredProcessDialog() 
        {
        	InitializeComponent();
        }

        /// <summary>
        /// The ctor for the ignored process edit dialog.
        /// </summary>
		public EditIgnoredProcessDialog(string process, MonitoringProfileCmoBase targetProfile, Func<string, bool> validationDelegate)
            : this()
		{
            // originalProcessName must be set before the text box is filled, because filling it
            // raises TextChanged, which compares against it; opening with the unchanged name
            // therefore leaves OK disabled.
            this.originalProcessName = process.ToLower();
            this.profile = targetProfile;
			u_editProcessTextBox.Text = process;
            m_validationDelegate = validationDelegate;
			HighlightAllText();
		}

        public string EditedIgnoredProcess
        {
            get
            {
                return u_editProcessTextBox.Text.Trim();
            }
        }

        private void u_editProcessTextBox_TextChanged(object sender, System.EventArgs e)
        {
            string editText = u_editProcessTextBox.Text.Trim().ToLower();

            // Example: opened with Notepad.exe, typing " NOTEPAD.EXE " keeps OK disabled, while
            // notepad2.exe enables it.
            u_okButton.Enabled = ( editText.Length > 0) && (editText != originalProcessName);
        }

        private void u_okButton_Click(object sender, System.EventArgs e)
        {
            // The check receives lowercased text, unlike the Add dialog's check, which receives
            // the name as typed.
            bool isValid = m_validationDelegate(u_editProcessTextBox.Text.Trim().ToLower());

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
            DialogResult                     = DialogResult.OK;
            Close();
        }

        private void HighlightAllText()
        {
            this.u_editProcessTextBox.SelectAll();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditIgnoredProcessDialog));
			this.u_editProcessLabel      = new System.Windows.Forms.Label();
			this.u_editProcessTextBox    = new System.Windows.Forms.TextBox();
			this.u_okButton              = new System.Windows.Forms.Button();
			this.u_cancelButton          = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// u_editProcessLabel
			// 
			resources.ApplyResources(this.u_editProcessLabel, "u_editProcessLabel");
			this.u_editProcessLabel.Name = "u_editProcessLabel";
			// 
			// u_editProcessTextBox
			// 
			resources.ApplyResources(this.u_editProcessTextBox, "u_editProcessTextBox");
			this.u_editProcessTextBox.Name = "u_editProcessTextBox";
			this.u_editProcessTextBox.TextChanged += new System.EventHandler(this.u_editProcessTextBox_TextChanged);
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
			this.Controls.Add(this.u_editProcessTextBox);
			this.Controls.Add(this.u_editProcessLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditIgnoredProcessDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.EditIgnoredProcessDialog_HelpRequested);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

        private void EditIgnoredProcessDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Each link from profile to framework is checked, and help is skipped silently if any
            // of them is null.
            if (this.profile != null)
            {
                if (this.profile.Extension != null)
                {
                    if (this.profile.Extension.Framework != null)
                    {
                        this.profile.Extension.Framework.ShowHelp(DWCmiExtension.GetHelpTopic());
                    }
                }
            }
        }
    }
}
