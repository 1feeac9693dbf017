using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls;
using UITests.Support;
using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Wizard
{
    /*---------------------------------------------------------------------
     * Representation of UI and logic for page of the wizard which prompts
     * for the custom text of the login screen.
     *--------------------------------------------------------------------*/
    public class LoginTextPage : CustomTextPage
    {

        private System.ComponentModel.IContainer components;

        #region UI controls
        private CustomTextEditor u_welcomeTextEditor;
        private CustomTextEditor u_systemTextEditor;
        private MiniOverview u_miniOverview1;
        private TitleTextBox u_titleTextBox;
        #endregion


        #region Constructors and destructors

        // Default constructor, ensure components are created.
        public LoginTextPage()
        {
            InitializeComponent();
        }



        // Constructor used when page added from wizard. Take wizard reference
        // which will enable populating the controls.
        public LoginTextPage(AddCustomTextWizard50 parent, CustomTextStore customTextStore)
            : base( parent )
        {
            InitializeComponent();
            PopulateFromData( customTextStore );
        }
        #endregion


        #region Virtual method overrides
        // Set the custom text data from the UI.
        internal override void UpdateConfiguration(CustomTextStore customTextStore)
        {
            // All three login messages are written every time, whether or not they were changed.
            customTextStore.AddOrUpdate(CustomTextStore.CustomisableAreas.Login_Screen,
                CustomTextStore.CustomisableMessages.Login_Title, u_titleTextBox.PlainTitle);

            customTextStore.AddOrUpdate(CustomTextStore.CustomisableAreas.Login_Screen, 
                CustomTextStore.CustomisableMessages.Login_Welcome, u_welcomeTextEditor.PlainMessage);

            customTextStore.AddOrUpdate(CustomTextStore.CustomisableAreas.Login_Screen, 
                CustomTextStore.CustomisableMessages.Login_System, u_systemTextEditor.PlainMessage);
        }



        // Validate user input. Called by wizard when user clicks on button
        // which will lead into another page.
        protected override bool ValidateInput()
        {
            // The && stops at the first control that fails, so later controls are not validated on
            // that attempt.
            return u_titleTextBox.ValidateInput()
                && u_welcomeTextEditor.ValidateInput() 
                && u_systemTextEditor.ValidateInput();
        }



        // Update control statess to reflect current contents.
        protected override void UpdateControlStates()
        {
            // If we no longer have infotext in two boxes, we must prevent page
            // from leaving, because one of these boxes must have content.
            if (u_welcomeTextEditor.DisplayInformationText
                && u_systemTextEditor.DisplayInformationText)
            {
                // Prevent user leaving page, and focus on active control.
                EnableForwardButton(false);
                // Only disables forward navigation when both editors show their information text.
                // It is re-enabled only through u_InfoTextRemoved, never here.
                this.Focus();
            }
        }
        #endregion


        #region Private methods

        // Set controls for currently selected locale.
        private void PopulateFromData(CustomTextStore customTextStore)
        {
            string title = customTextStore.GetCustomisation(
                CustomTextStore.CustomisableAreas.Login_Screen, 
                CustomTextStore.CustomisableMessages.Login_Title);

            string welcome = customTextStore.GetCustomisation(
                CustomTextStore.CustomisableAreas.Login_Screen, 
                CustomTextStore.CustomisableMessages.Login_Welcome);

            string system = customTextStore.GetCustomisation(
                CustomTextStore.CustomisableAreas.Login_Screen, 
                CustomTextStore.CustomisableMessages.Login_System);
            
            // A null result means no stored customisation. The control then keeps its designer
            // default.
            if (title != null)
                u_titleTextBox.PlainTitle = title;

            if (welcome != null)
                u_welcomeTextEditor.PlainMessage = welcome;

            if (system != null)
                u_systemTextEditor.PlainMessage = system;

            // Sets the miniature preview to the login screen.
            u_miniOverview1.Screen = Screen.Login;
        }
        #endregion


        #region Event handlers

        // Called to enable user to leave page, when user has indicated they don't
        // with alternative information text.
        private void u_InfoTextRemoved(object sender, EventArgs e)
        {
            // Shared by both editors and by the title box's OnDefaultTextRemoved. Any one removal
            // re-enables forward navigation, even if another control still shows information text.
            EnableForwardButton(true);
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }



        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (LoginTextPage));
            this.u_welcomeTextEditor = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.CustomTextEditor ();
            this.u_systemTextEditor = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.CustomTextEditor ();
            this.u_miniOverview1 = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.MiniOverview ();
            this.u_titleTextBox = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.TitleTextBox ();
            this.SuspendLayout ();
            // 
            // u_welcomeTextEditor
            // 
            resources.ApplyResources (this.u_welcomeTextEditor, "u_welcomeTextEditor");
            this.u_welcomeTextEditor.BackColor = System.Drawing.SystemColors.Control;
            this.u_welcomeTextEditor.DisplayAssistiveText = false;
            this.u_welcomeTextEditor.ForeColor = System.Drawing.Color.Black;
            this.u_welcomeTextEditor.Name = "u_welcomeTextEditor";
            this.u_welcomeTextEditor.OnInfoTextRemoved += new System.EventHandler(this.u_InfoTextRemoved);
            // 
            // u_systemTextEditor
            // 
            resources.ApplyResources (this.u_systemTextEditor, "u_systemTextEditor");
            this.u_systemTextEditor.BackColor = System.Drawing.SystemColors.Control;
            this.u_systemTextEditor.DisplayAssistiveText = true;
            this.u_systemTextEditor.ForeColor = System.Drawing.Color.Black;
            this.u_systemTextEditor.Name = "u_systemTextEditor";
            this.u_systemTextEditor.OnInfoTextRemoved += new System.EventHandler(this.u_InfoTextRemoved);
            // 
            // u_miniOverview1
            // 
            resources.ApplyResources (this.u_miniOverview1, "u_miniOverview1");
            this.u_miniOverview1.BackColor = System.Drawing.SystemColors.Control;
            this.u_miniOverview1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.u_miniOverview1.ForeColor = System.Drawing.Color.Black;
            this.u_miniOverview1.HighlightFooter = false;
            this.u_miniOverview1.HighlightHeader = false;
            this.u_miniOverview1.Name = "u_miniOverview1";
            // 
            // u_titleTextBox
            // 
            resources.ApplyResources (this.u_titleTextBox, "u_titleTextBox");
            this.u_titleTextBox.ForeColor = System.Drawing.Color.Black;
            this.u_titleTextBox.MinimumSize = new System.Drawing.Size (0, 38);
            this.u_titleTextBox.Name = "u_titleTextBox";
            this.u_titleTextBox.OnDefaultTextRemoved += new System.EventHandler (this.u_InfoTextRemoved);
            // 
            // LoginTextPage
            // 
            resources.ApplyResources (this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add (this.u_titleTextBox);
            this.Controls.Add (this.u_miniOverview1);
            this.Controls.Add (this.u_welcomeTextEditor);
            this.Controls.Add (this.u_systemTextEditor);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "LoginTextPage";
            this.ResumeLayout (false);

        }
        #endregion
    }
}
