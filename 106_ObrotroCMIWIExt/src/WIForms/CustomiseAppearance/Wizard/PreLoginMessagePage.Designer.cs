using System;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Wizard
{
    public class PreLoginMessagePage : CustomTextPage
    {                                                                 
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public PreLoginMessagePage()
        {
            InitializeComponent();
        }

        public PreLoginMessagePage(AddCustomTextWizard50 parent, CustomTextStore customTextStore) : base(parent)
        {
            InitializeComponent();
            PopulateFromData(customTextStore);
        }

        internal override void UpdateConfiguration(CustomTextStore customTextStore)
        {
            // If a message has been added, save it within the custom message store. 
            if (u_messageTextEditor.InformationTextChanged || u_messageTextEditor.PlainMessage != null)
            {
                customTextStore.AddOrUpdate(CustomTextStore.CustomisableAreas.PreLogin_Screen,
                    CustomTextStore.CustomisableMessages.PreLogin_Message,
                    u_messageTextEditor.PlainMessage);      
            }

            customTextStore.AddOrUpdate(CustomTextStore.CustomisableAreas.PreLogin_Screen,
                CustomTextStore.CustomisableMessages.PreLogin_Title,
                u_titleTextBox.PlainTitle);

            customTextStore.AddOrUpdate(CustomTextStore.CustomisableAreas.PreLogin_Screen,
                CustomTextStore.CustomisableMessages.PreLogin_Button,
                u_buttonTextBox.PlainTitle);
        }

        protected override bool ValidateInput()
        {
            return u_messageTextEditor.ValidateInput();
        }

        protected override void UpdateControlStates()
        {
            if (u_messageTextEditor.DisplayInformationText)
            {
                // Can't move to next page until text has been added. 
                EnableForwardButton(false);
                // Give the page focus, so the user knows they can enter their message. 
                this.Focus();
            }
        }

        // Initialise the controls with defaults or previously stored values. 
        private void PopulateFromData(CustomTextStore customTextStore)
        {
            string title = customTextStore.GetCustomisation(CustomTextStore.CustomisableAreas.PreLogin_Screen, CustomTextStore.CustomisableMessages.PreLogin_Title);
            string message = customTextStore.GetCustomisation(CustomTextStore.CustomisableAreas.PreLogin_Screen, CustomTextStore.CustomisableMessages.PreLogin_Message);
            string button = customTextStore.GetCustomisation(CustomTextStore.CustomisableAreas.PreLogin_Screen, CustomTextStore.CustomisableMessages.PreLogin_Button);
            
            if (title != null)
            {
                u_titleTextBox.PlainTitle = title;
            }

            if (message != null)
            {
                u_messageTextEditor.PlainMessage = message;
            }

            if (button != null)
            {
                u_buttonTextBox.PlainTitle = button;
            }

            u_miniOverview1.Screen = Screen.PreLogin;
        }

        private void u_InfoTextRemoved(object sender, EventArgs e)
        {
            EnableForwardButton(true);
        }

        private void u_OnTextRemoved(object sender, EventArgs e)
        {
            EnableForwardButton(false);
        }

        private void u_OnTextAdded(object sender, EventArgs e)
        {
            this.EnableForwardButton(true);
        }

        private void u_PageLoad(object sender, EventArgs e)
        {
            u_titleTextBox.DisplayDefaultText = true;
            u_buttonTextBox.DisplayDefaultText = true;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreLoginMessagePage));

            this.u_titleTextBox = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.TitleTextBox();
            this.u_buttonTextBox = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.TitleTextBox();
            this.u_messageTextEditor = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.CustomTextEditor();
            this.u_miniOverview1 = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.MiniOverview();
            this.SuspendLayout();

            resources.ApplyResources(this.u_titleTextBox, "u_titleTextBox");
            this.u_titleTextBox.MinimumSize = new System.Drawing.Size(0, 34);
            this.u_titleTextBox.Name = "u_titleTextBox";

            resources.ApplyResources(this.u_buttonTextBox, "u_buttonTextBox");
            this.u_buttonTextBox.MinimumSize = new System.Drawing.Size(0, 34);
            this.u_buttonTextBox.Name = "u_buttonTextBox";
            this.u_buttonTextBox.OnTextRemoved += new System.EventHandler(this.u_OnTextRemoved);
            this.u_buttonTextBox.OnTextAdded += new System.EventHandler(this.u_OnTextAdded);

            resources.ApplyResources(this.u_messageTextEditor, "u_messageTextEditor");
            this.u_messageTextEditor.BackColor = System.Drawing.SystemColors.Control;
            this.u_messageTextEditor.DisplayAssistiveText = true;
            this.u_messageTextEditor.Name = "u_messageTextEditor";
            this.u_messageTextEditor.OnInfoTextRemoved += new System.EventHandler(this.u_InfoTextRemoved);

            resources.ApplyResources(this.u_miniOverview1, "u_miniOverview1");
            this.u_miniOverview1.BackColor = System.Drawing.SystemColors.Control;
            this.u_miniOverview1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.u_miniOverview1.HighlightFooter = false;
            this.u_miniOverview1.HighlightHeader = false;
            this.u_miniOverview1.Name = "u_miniOverview1";

            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_miniOverview1);
            this.Controls.Add(this.u_titleTextBox);       
            this.Controls.Add(this.u_messageTextEditor);
            this.Controls.Add(this.u_buttonTextBox);
            this.Name = "PreLoginMessagePage";
            this.ResumeLayout(false);
        }

        #endregion

        private Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.TitleTextBox u_titleTextBox;
        private Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.TitleTextBox u_buttonTextBox;
        private Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.CustomTextEditor u_messageTextEditor;
        private Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.MiniOverview u_miniOverview1;      
    }
}
