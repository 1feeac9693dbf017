using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UITests.Support;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Wizard
{
    /*------------------------------------------------------------------------
     * Derivation of page for customise messages.
     *----------------------------------------------------------------------*/
    [UITestsIgnoreMember( "u_nameTextBox", IgnoreCategory.AccessibleName ) ]
    public class MessagesTextPage : CustomTextPage
    {

        private System.ComponentModel.IContainer components;
        private CustomTextEditor u_welcomeTextEditor;
        private TitleTextBox u_titleTextBox;
        private MiniOverview u_miniOverview1;
    
        #region Constructors and destructors

        // Default constructor, ensure components are created.
        public MessagesTextPage()
        {
            InitializeComponent();
        }



        // Constructor used when page added from wizard. Take wizard reference
        // which will enable populating the controls.
        public MessagesTextPage(AddCustomTextWizard50 parent, CustomTextStore customTextStore)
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
            // Only update that which we are customising
            if (u_welcomeTextEditor.InformationTextChanged && u_welcomeTextEditor.PlainMessage != null)
                customTextStore.AddOrUpdate(CustomTextStore.CustomisableAreas.Messages, 
                    CustomTextStore.CustomisableMessages.Messages_Welcome, u_welcomeTextEditor.PlainMessage);

            // The title is written every time. The welcome above is written only when its
            // information text changed and the message is non-null, so an untouched welcome keeps
            // its stored value.
            customTextStore.AddOrUpdate(CustomTextStore.CustomisableAreas.Messages, 
                    CustomTextStore.CustomisableMessages.Messages_Title, u_titleTextBox.PlainTitle);
        }



        // Validate user input. Called by wizard when user clicks on button
        // which will lead into another page.
        protected override bool ValidateInput()
        {
            // The && stops at the welcome editor if it fails, so the title is not validated on
            // that attempt.
            return u_welcomeTextEditor.ValidateInput() && u_titleTextBox.ValidateInput();
        }



        // Update control statess to reflect current contents.
        protected override void UpdateControlStates()
        {
            // If we no longer have infotext in two boxes, we must prevent page
            // from leaving, because one of these boxes must have content.
            if (u_welcomeTextEditor.DisplayInformationText)
            {
                // Prevent user leaving page, and focus on active control.
                EnableForwardButton( false );
                // With a single editor on this page, forward navigation is disabled whenever it
                // shows information text. It is re-enabled only by u_InfoTextRemoved.
                this.Focus();
            }
        }
        #endregion


        #region Private methods

        // Set controls for currently selected locale.
        private void PopulateFromData(CustomTextStore customTextStore)
        {
            string welcome = customTextStore.GetCustomisation(
                CustomTextStore.CustomisableAreas.Messages, CustomTextStore.CustomisableMessages.Messages_Welcome);

            string title = customTextStore.GetCustomisation(
                CustomTextStore.CustomisableAreas.Messages, CustomTextStore.CustomisableMessages.Messages_Title);
            
            // A null result means no stored customisation, so the control keeps its designer
            // default.
            if (welcome != null)
                u_welcomeTextEditor.PlainMessage = welcome;

            if (title != null)
                u_titleTextBox.PlainTitle = title;

            // Sets the miniature preview to the messages screen.
            u_miniOverview1.Screen = Screen.Messages;
        }
        #endregion


        #region Event handlers

        // Called to enable user to leave page, when user has indicated they don't
        // with alternative information text.
        private void u_InfoTextRemoved(object sender, EventArgs e)
        {
            // Only the welcome editor is wired to this handler here. The title box's
            // OnDefaultTextRemoved is not hooked up on this page.
            EnableForwardButton( true );
        }

        private void u_PageLoad(object sender, EventArgs e)
        {
            // Runs on Load, which comes after the constructor has already applied any stored
            // title.
            u_titleTextBox.DisplayDefaultText = true;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (MessagesTextPage));
            this.u_welcomeTextEditor = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.CustomTextEditor ();
            this.u_titleTextBox = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.TitleTextBox ();
            this.u_miniOverview1 = new Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls.MiniOverview ();
            this.SuspendLayout ();
            // 
            // u_welcomeTextEditor
            // 
            resources.ApplyResources (this.u_welcomeTextEditor, "u_welcomeTextEditor");
            this.u_welcomeTextEditor.BackColor = System.Drawing.SystemColors.Control;
            this.u_welcomeTextEditor.DisplayAssistiveText = true;
            this.u_welcomeTextEditor.ForeColor = System.Drawing.Color.Black;
            this.u_welcomeTextEditor.Name = "u_welcomeTextEditor";
            this.u_welcomeTextEditor.OnInfoTextRemoved += new System.EventHandler(this.u_InfoTextRemoved);
            // 
            // u_titleTextBox
            // 
            resources.ApplyResources (this.u_titleTextBox, "u_titleTextBox");
            this.u_titleTextBox.MinimumSize = new System.Drawing.Size (0, 38);
            this.u_titleTextBox.Name = "u_titleTextBox";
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
            // MessagesTextPage
            // 
            resources.ApplyResources (this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add (this.u_miniOverview1);
            this.Controls.Add (this.u_titleTextBox);
            this.Controls.Add (this.u_welcomeTextEditor);
            this.Name = "MessagesTextPage";
            this.Load += new System.EventHandler (this.u_PageLoad);
            this.ResumeLayout (false);

        }
        #endregion
    }
}
