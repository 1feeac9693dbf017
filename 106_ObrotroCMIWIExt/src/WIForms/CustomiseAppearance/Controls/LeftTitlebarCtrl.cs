/*
 * Lets the user edit the left box title bar settings: background color, text color and an optional
 * background image URL. PopulateFromData loads these from the branding configuration of whichever
 * of the two configuration kinds the transaction holds. ValidateInput checks the image URL only
 * while the image checkbox is ticked, and UpdateConfiguration writes the control values back. The
 * image text box is enabled only while the image checkbox is ticked; its CheckedChanged handler
 * keeps this in step.
 */
using System;
using System.Windows.Forms;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.UI;
using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Forms.Controls;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls
{
	public class LeftTitlebarCtrl : UserControl
	{
        #region Private Members

        private System.Windows.Forms.Label u_textLabel;
        private ColorButton u_backColorButton;
        private ColorButton u_textColorButton;
        private System.Windows.Forms.Label u_backColorLabel;
        private System.Windows.Forms.CheckBox u_image;
        private System.Windows.Forms.GroupBox u_leftGroupbox;
        private TextBox u_imageValue;

        #endregion
        #region Constructors

		public LeftTitlebarCtrl()
		{
			InitializeComponent();

            MaintainAccessibility();
        }

        #endregion
        #region Internal Methods

        internal void PopulateFromData(ITransaction configTransaction)
        {
            // Configurations of any other kind leave the controls untouched.
            if (configTransaction.Configuration is IWIConfiguration)
            {
                IWIConfiguration config = (IWIConfiguration)configTransaction.Configuration;
                PopulateFromData(config.BrandingConfiguration);
            }
            else if (configTransaction.Configuration is IMCMConfiguration)
            {
                IMCMConfiguration config = (IMCMConfiguration)configTransaction.Configuration;
                PopulateFromData(config.BrandingConfiguration);
            }
        }

        private void PopulateFromData(IBrandingConfiguration config)
        {
            try
            {
                // If the stored background color cannot be assigned, the button shows the
                // configuration's default instead. The text color below follows the same pattern.
                u_backColorButton.HtmlName       = config.BoxTitleBarBgColor;
            }
            catch(Exception)
            {
                u_backColorButton.HtmlName       = config.DefaultBoxTitleBarBgColor;
            }

            // The enabled state of the image text box is not set here. It changes only through
            // CheckedChanged, which fires when this value differs from the designer default of
            // ticked.
            u_image.Checked      = config.DisplayBoxTitleBarBgImg;      

            // A null URL is shown as an empty box, so ValidateInput and UpdateConfiguration always
            // work on a string.
            u_imageValue.Text    = (config.BoxTitleBarBgImgURL == null ? String.Empty : config.BoxTitleBarBgImgURL);      

            try
            {
                u_textColorButton.HtmlName       = config.BoxTitleBarTextColor;        
            }
            catch(Exception)
            {
                u_textColorButton.HtmlName       = config.DefaultBoxTitleBarTextColor;        
            }
        }


        internal bool ValidateInput()
        {
            bool valid = true;

            // When the image is not used, the URL is not checked at all, so any text left in the
            // disabled box is accepted.
            if (u_image.Checked)
            {
                string imageText = u_imageValue.Text.Trim();
                
                // Example: a ticked box with "  " trims to "" and gives the required warning. A
                // non-empty value is only checked for being a base or relative URL, with no
                // file-name check.
                if (imageText.Length == 0)
                {
                    MessageBoxHelper.WarningBox("$CustomiseAppearance_MainTitleImgURLRequired");
                    valid = false;
                }
                else if (!Validator.IsValidBaseOrRelativeURL(imageText))
                {
                    MessageBoxHelper.WarningBox("$CustomiseAppearance_InvalidMainTitleImgURL");
                    valid = false;
                }
            }

            return valid;
        }


        internal void UpdateConfiguration(ITransaction configTransaction)
        {
            if (configTransaction.Configuration is IWIConfiguration)
            {
                IWIConfiguration config = (IWIConfiguration)configTransaction.Configuration;
                UpdateConfiguration(config.BrandingConfiguration);
            }
            else if (configTransaction.Configuration is IMCMConfiguration)
            {
                IMCMConfiguration config = (IMCMConfiguration)configTransaction.Configuration;
                UpdateConfiguration(config.BrandingConfiguration);
            }
        }

        /// <summary>
        /// The image URL is stored trimmed even when empty and even when the image checkbox is off,
        /// so an empty string rather than null can be written here.
        /// </summary>
        private void UpdateConfiguration(IBrandingConfiguration config)
        {
            config.BoxTitleBarBgColor       = u_backColorButton.HtmlName;        
            config.DisplayBoxTitleBarBgImg  = u_image.Checked;                    
            config.BoxTitleBarBgImgURL      = u_imageValue.Text.Trim();                  
            config.BoxTitleBarTextColor     = u_textColorButton.HtmlName;        
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Uses the neighbouring label texts, already set by InitializeComponent, as accessible
        /// names; the image text box takes the image checkbox's caption.
        /// </summary>
        private void MaintainAccessibility()
        {
            // Buttons
            //
            u_backColorButton.CtxAccessibleName = UIStringsHelper.TrimAccessibleName(u_backColorLabel.Text);

            // Textbox
            //
            u_imageValue.AccessibleName = UIStringsHelper.TrimAccessibleName(u_image.Text);

            u_textColorButton.CtxAccessibleName = UIStringsHelper.TrimAccessibleName(u_textLabel.Text);
        }

        private void UpdateControlStates()
        {
            // The URL box is editable only while the image checkbox is ticked.
            u_imageValue.Enabled  = u_image.Checked;
        }

        #endregion

        #region Event Handlers


        private void u_image_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        #endregion

       #region WinForm Desinger generated
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // components starts null, so the check guards the Dispose call.
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LeftTitlebarCtrl));
            this.u_textLabel = new System.Windows.Forms.Label();
            this.u_backColorLabel = new System.Windows.Forms.Label();
            this.u_image = new System.Windows.Forms.CheckBox();
            this.u_leftGroupbox = new System.Windows.Forms.GroupBox();
            this.u_imageValue = new System.Windows.Forms.TextBox();
            this.u_textColorButton = new Obrotro.CMI.WIExt.Forms.Controls.ColorButton();
            this.u_backColorButton = new Obrotro.CMI.WIExt.Forms.Controls.ColorButton();
            this.u_leftGroupbox.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.u_textLabel, "u_textLabel");
            this.u_textLabel.Name = "u_textLabel";
            resources.ApplyResources(this.u_backColorLabel, "u_backColorLabel");
            this.u_backColorLabel.Name = "u_backColorLabel";
            this.u_image.Checked = true;
            this.u_image.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.u_image, "u_image");
            this.u_image.Name = "u_image";
            this.u_image.CheckedChanged += new System.EventHandler(this.u_image_CheckedChanged);
            this.u_leftGroupbox.Controls.Add(this.u_imageValue);
            this.u_leftGroupbox.Controls.Add(this.u_backColorLabel);
            this.u_leftGroupbox.Controls.Add(this.u_textColorButton);
            this.u_leftGroupbox.Controls.Add(this.u_image);
            this.u_leftGroupbox.Controls.Add(this.u_textLabel);
            this.u_leftGroupbox.Controls.Add(this.u_backColorButton);
            resources.ApplyResources(this.u_leftGroupbox, "u_leftGroupbox");
            this.u_leftGroupbox.Name = "u_leftGroupbox";
            this.u_leftGroupbox.TabStop = false;
            resources.ApplyResources(this.u_imageValue, "u_imageValue");
            this.u_imageValue.Name = "u_imageValue";
            resources.ApplyResources(this.u_textColorButton, "u_textColorButton");
            this.u_textColorButton.ButtonColor = System.Drawing.Color.Black;
            this.u_textColorButton.CtxAccessibleName = "";
            this.u_textColorButton.HtmlName = "Black";
            this.u_textColorButton.Name = "u_textColorButton";
            resources.ApplyResources(this.u_backColorButton, "u_backColorButton");
            this.u_backColorButton.ButtonColor = System.Drawing.Color.LightGray;
            this.u_backColorButton.CtxAccessibleName = resources.GetString("u_backColorButton.CtxAccessibleName");
            this.u_backColorButton.HtmlName = "LightGrey";
            this.u_backColorButton.Name = "u_backColorButton";
            this.Controls.Add(this.u_leftGroupbox);
            this.Name = "LeftTitlebarCtrl";
            resources.ApplyResources(this, "$this");
            this.u_leftGroupbox.ResumeLayout(false);
            this.u_leftGroupbox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
       #endregion
	}
}
