using System;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Wizard
{
    public class TextSelectionPage : CustomTextPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private TextSelectionPage() // Prevent parameterless constructor from being used.
        {
            InitializeComponent();
        }

        public TextSelectionPage(AddCustomTextWizard parent, LanguageListViewItem item)
            : base(parent)
        {
            // Set up the pages components. 
            InitializeComponent();
            PopulateFromData(item);
        }

        public override void PageActivate(Obrotro.CMI.CmiInterface.EditorNavigation navigation)
        {
            UpdateControlStates();
        }

        // Validate to ensure one checkbox has been selected. 
        protected override bool ValidateInput()
        {
            bool bValidInput = true;

            if (!u_welcomeOption.Checked && !u_footerOption.Checked)
            {
                bValidInput = false;
            }
            else
            {
                // Enable/Disable welcome and footer pages depending on which options are checked. 
                ParentWizard.DisplayWelcomePage = u_welcomeOption.Checked;
                ParentWizard.DisplayFooterPage = u_footerOption.Checked;
            }

            return bValidInput;
        }

        // Updates the configuration to reflect which messages the user wants to add. 
        internal override void UpdateConfiguration(LanguageListViewItem item)
        {
            // If text is unchecked then remove any stored customisations.             
            item.PlainWelcomeMessage = (u_welcomeOption.Checked) ? item.PlainWelcomeMessage : null;
            item.PlainFooter = (u_footerOption.Checked) ? item.PlainFooter : null;
        }

        // Update the controls to reflect whether the text boxes have been selected.          
        protected override void UpdateControlStates()
        {
            bool bCheck = u_welcomeOption.Checked || u_footerOption.Checked;
            ParentWizard.EnableButton(Obrotro.CMI.CmiInterface.EditorButton.Next, bCheck);
            u_infoMessage.Visible = u_welcomeOption.Checked ^ u_footerOption.Checked; // Display information text to say at least on option has to be checked. 
        }

        // Set up check boxes defaults or update based on the current item object. 
        private void PopulateFromData(LanguageListViewItem item)
        {
            // If a valid item has been supplied, update the checkboxes based on what data is currently stored. 
            if(item.Locale.Name != String.Empty)
            {
                u_welcomeOption.Checked = item.PlainWelcomeMessage != null; 
                u_footerOption.Checked = item.PlainFooter != null;
            }
            else // Else they are creating a new language, so just display the defaults. 
            {
                u_welcomeOption.Checked = true;
                u_footerOption.Checked = true;
            }            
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextSelectionPage));
            this.u_welcomeOption = new System.Windows.Forms.CheckBox();
            this.u_footerOption = new System.Windows.Forms.CheckBox();
            this.u_infoMessage = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            this.SuspendLayout();

            resources.ApplyResources(this.u_welcomeOption, "u_welcomeOption");
            this.u_welcomeOption.Checked = true;
            this.u_welcomeOption.CheckState = System.Windows.Forms.CheckState.Checked;
            this.u_welcomeOption.Name = "u_welcomeOption";
            this.u_welcomeOption.UseVisualStyleBackColor = true;
            this.u_welcomeOption.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);

            resources.ApplyResources(this.u_footerOption, "u_footerOption");
            this.u_footerOption.Checked = true;
            this.u_footerOption.CheckState = System.Windows.Forms.CheckState.Checked;
            this.u_footerOption.Name = "u_footerOption";
            this.u_footerOption.UseVisualStyleBackColor = true;
            this.u_footerOption.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);

            resources.ApplyResources(this.u_infoMessage, "u_infoMessage");
            this.u_infoMessage.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Information;
            this.u_infoMessage.Name = "u_infoMessage";

            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_infoMessage);                       
            this.Controls.Add(this.u_footerOption);
            this.Controls.Add(this.u_welcomeOption);   
            this.Name = "TextSelectionPage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox u_welcomeOption;
        private System.Windows.Forms.CheckBox u_footerOption;
        private Obrotro.CMI.WIExt.Forms.Controls.IconMessage u_infoMessage;
    }
}
