using System;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Wizard
{
    public class TextSelectionPage50 : CustomTextPage
    {                      
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public TextSelectionPage50()
        {
            InitializeComponent();
        }  

        public TextSelectionPage50(AddCustomTextWizard50 parent, CustomTextStore customTextStore) : base(parent)
        {
            // Set up the pages components. 
            InitializeComponent();
            PopulateFromData(customTextStore);            
        }

        // Validate to ensure one checkbox has been selected. 
        protected override bool ValidateInput()
        {
            bool bValidInput = true;

            if (!u_preLoginOption.Checked && !u_loginOption.Checked && !u_accessPointOption.Checked && !u_messagesOption.Checked && !u_footerOption.Checked)
            {
                bValidInput = false;
            }
            else
            {
                // Enable/Disable pages depending on which options are checked. 
                AddCustomTextWizard50 parent = this.ParentWizard as AddCustomTextWizard50;

                parent.DisplayPreLoginMessagePage = u_preLoginOption.Checked;
                parent.DisplayLoginTextPage = u_loginOption.Checked;
                parent.DisplayAccessPointTextPage = u_accessPointOption.Checked;
                parent.DisplayMessagesTextPage = u_messagesOption.Checked;
                parent.DisplayFooterPage = u_footerOption.Checked;
            }

            return bValidInput;
        }

        // Updates the configuration to reflect the customisations the user is currently working on. 
        internal override void UpdateConfiguration(CustomTextStore customTextStore)
        {
            // If they don't want to customise a message save can remove all stored customisations. 

            if (!u_accessPointOption.Checked)
            {
                customTextStore.Remove(CustomTextStore.CustomisableAreas.AccessPoint);
            }

            if (!u_loginOption.Checked)
            {
                customTextStore.Remove(CustomTextStore.CustomisableAreas.Login_Screen);
            }

            if (!u_messagesOption.Checked)
            {
                customTextStore.Remove(CustomTextStore.CustomisableAreas.Messages);
            }

            if (!u_footerOption.Checked)
            {
                customTextStore.Remove(CustomTextStore.CustomisableAreas.Footer);
            }

            if (!u_preLoginOption.Checked)
            {
                customTextStore.Remove(CustomTextStore.CustomisableAreas.PreLogin_Screen);
            }
        }       

        // If the wizard is being used to edit existing text, then uncheck the checkbox if there
        // is no stored customisation. 
        private void PopulateFromData(CustomTextStore customTextStore)
        { 
            if(ParentWizard is EditCustomTextWizard50)
            {
                u_preLoginOption.Checked = customTextStore.IsCustomisedArea(CustomTextStore.CustomisableAreas.PreLogin_Screen);
                u_loginOption.Checked = customTextStore.IsCustomisedArea(CustomTextStore.CustomisableAreas.Login_Screen);
                u_accessPointOption.Checked = customTextStore.IsCustomisedArea(CustomTextStore.CustomisableAreas.AccessPoint);
                u_messagesOption.Checked = customTextStore.IsCustomisedArea(CustomTextStore.CustomisableAreas.Messages);
                u_footerOption.Checked = customTextStore.IsCustomisedArea(CustomTextStore.CustomisableAreas.Footer);
            }
        }

        // Update the controls to reflect whether the text boxes have been selected.          
        protected override void UpdateControlStates()
        {
            bool bCheck = u_preLoginOption.Checked || u_loginOption.Checked || u_accessPointOption.Checked || u_messagesOption.Checked || u_footerOption.Checked;
            ParentWizard.EnableButton(Obrotro.CMI.CmiInterface.EditorButton.Next, bCheck);
            u_infoMessage.Visible = !u_loginOption.Checked || !u_accessPointOption.Checked || !u_messagesOption.Checked || !u_footerOption.Checked; // Display information text to say at least on option has to be checked. 
        }

        // Clicking option just calls the button control updates.         
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStates();        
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextSelectionPage50));
            this.u_loginOption = new System.Windows.Forms.CheckBox();
            this.u_accessPointOption = new System.Windows.Forms.CheckBox();
            this.u_messagesOption = new System.Windows.Forms.CheckBox();
            this.u_footerOption = new System.Windows.Forms.CheckBox();
            this.u_infoMessage = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            this.u_preLoginOption = new System.Windows.Forms.CheckBox();
            this.u_bodyPanel = new System.Windows.Forms.Panel();
            this.u_bodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_loginOption
            // 
            resources.ApplyResources(this.u_loginOption, "u_loginOption");
            this.u_loginOption.Name = "u_loginOption";
            this.u_loginOption.UseVisualStyleBackColor = true;
            this.u_loginOption.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // u_accessPointOption
            // 
            resources.ApplyResources(this.u_accessPointOption, "u_accessPointOption");
            this.u_accessPointOption.Name = "u_accessPointOption";
            this.u_accessPointOption.UseVisualStyleBackColor = true;
            this.u_accessPointOption.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // u_messagesOption
            // 
            resources.ApplyResources(this.u_messagesOption, "u_messagesOption");
            this.u_messagesOption.Name = "u_messagesOption";
            this.u_messagesOption.UseVisualStyleBackColor = true;
            this.u_messagesOption.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // u_footerOption
            // 
            resources.ApplyResources(this.u_footerOption, "u_footerOption");
            this.u_footerOption.Name = "u_footerOption";
            this.u_footerOption.UseVisualStyleBackColor = true;
            this.u_footerOption.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // u_infoMessage
            // 
            resources.ApplyResources(this.u_infoMessage, "u_infoMessage");
            this.u_infoMessage.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Information;
            this.u_infoMessage.Name = "u_infoMessage";
            // 
            // u_preLoginOption
            // 
            resources.ApplyResources(this.u_preLoginOption, "u_preLoginOption");
            this.u_preLoginOption.Name = "u_preLoginOption";
            this.u_preLoginOption.UseVisualStyleBackColor = true;
            this.u_preLoginOption.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // u_bodyPanel
            // 
            this.u_bodyPanel.Controls.Add(this.u_preLoginOption);
            this.u_bodyPanel.Controls.Add(this.u_loginOption);
            this.u_bodyPanel.Controls.Add(this.u_accessPointOption);
            this.u_bodyPanel.Controls.Add(this.u_footerOption);
            this.u_bodyPanel.Controls.Add(this.u_messagesOption);
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Name = "u_bodyPanel";
            // 
            // TextSelectionPage50
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_bodyPanel);            
            this.Controls.Add(this.u_infoMessage);            
            this.Name = "TextSelectionPage50";
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.Normal;
            this.u_bodyPanel.ResumeLayout(false);
            this.u_bodyPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox u_loginOption;
        private System.Windows.Forms.CheckBox u_accessPointOption;
        private System.Windows.Forms.CheckBox u_messagesOption;
        private System.Windows.Forms.CheckBox u_footerOption;
        private Obrotro.CMI.WIExt.Forms.Controls.IconMessage u_infoMessage;
        private System.Windows.Forms.CheckBox u_preLoginOption;
        private System.Windows.Forms.Panel u_bodyPanel;
    }
}
