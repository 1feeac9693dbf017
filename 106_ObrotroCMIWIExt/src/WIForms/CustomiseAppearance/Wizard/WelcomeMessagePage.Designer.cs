using System;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Wizard
{
    public class WelcomeMessagePage : CustomTextPage
    {                                                                 
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public WelcomeMessagePage()
        {
            InitializeComponent();
        }

        public WelcomeMessagePage(AddCustomTextWizard parent, LanguageListViewItem item) : base(parent)
        {
            InitializeComponent();
            PopulateFromData(item);
        }                  

        internal override void UpdateConfiguration(LanguageListViewItem item)
        {
            // Store the editor's message, overwriting any existing message. 
            item.PlainWelcomeMessage = u_welcomeEditor.PlainMessage;            
        }

        protected override bool ValidateInput()
        {
            return u_welcomeEditor.ValidateInput();
        }

        protected override void UpdateControlStates()
        {
            if (u_welcomeEditor.DisplayInformationText)
            {
                // Can't move to next page until text has been added. 
                EnableForwardButton(false);
                // Give the page focus, so the user knows they can enter their welcome message. 
                this.Focus();
            }
        }

        private void PopulateFromData(LanguageListViewItem item)
        {
            // If a welcome message is already stored then display. 
            if(item.PlainWelcomeMessage != null)
            {
                u_welcomeEditor.PlainMessage = item.PlainWelcomeMessage;
            }
        }

        private void u_welcomeEditor_InfoTextRemoved(object sender, EventArgs e)
        {
            EnableForwardButton(true);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {          
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomeMessagePage));
            this.u_welcomeEditor = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.CustomTextEditor();
            this.SuspendLayout();

            this.u_welcomeEditor.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_welcomeEditor, "u_welcomeEditor");
            this.u_welcomeEditor.DisplayAssistiveText = true;
            this.u_welcomeEditor.Name = "u_welcomeEditor";
            this.u_welcomeEditor.OnInfoTextRemoved += new System.EventHandler(this.u_welcomeEditor_InfoTextRemoved);

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_welcomeEditor);     
            this.Name = "WelcomeMessagePage";
            this.ResumeLayout(false);
        }

        #endregion

        private Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.CustomTextEditor u_welcomeEditor;
    }
}
