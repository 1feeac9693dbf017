/*
 * Edits a text colour and a background, where the background is either an image URL or a colour. A
 * radio-button pair decides which of the two applies. The host loads values with PopulateFromData,
 * calls ValidateInput before saving, and reads values back through UpdateConfiguration's out
 * parameters. Editing the image text, switching radios or changing either colour all route to
 * DataChanged. DataChanged enables only the input that matches the selected radio and re-raises
 * ControlDataChanged to the host.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Design;
using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Property;
using Obrotro.CMI.WIExt.Util;


using UITests.Support;
using System.Drawing;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls
{
    /// <summary>
    /// GroupBox that contains the multichoice Text Color and Background Color.
    /// Does not implement the IWIPropertyPage interface and thus cannot be hosted in a property page
    /// </summary>
    [UITestsIgnoreMember("u_backgdLabel", IgnoreCategory.TabOrder)]
    public class TextBackgdGroup : UserControl
    {
        /// <summary>
        /// Designer component container, released in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ColorButton u_backgdColor;
        /// <summary>
        /// Image URL entry, enabled only while the image radio is checked.
        /// </summary>
        private System.Windows.Forms.TextBox u_backgdImageVal;
        /// <summary>
        /// Both radios sit in the same group box, so checking one unchecks the other.
        /// </summary>
        private System.Windows.Forms.RadioButton u_backgdColorRadio;
        private System.Windows.Forms.RadioButton u_backgdImageRadio;
        private System.Windows.Forms.GroupBox u_groupbox;
        private System.Windows.Forms.Label u_backgdLabel;
        private ColorButton u_textColor;
        private System.Windows.Forms.Label u_textLabel;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TextBackgdGroup()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        /// <summary>
        /// The title for the group box.
        /// </summary>
        [Category("Appearance"),
        Localizable(true),
        Description("The title for the group box."),
        DefaultValue("Title is not initialized")]
        public string GroupBoxTitle
        {
            get
            {
                return u_groupbox.Text;
            }
            set
            {
                u_groupbox.Text = value;
            }
        }
        
        /// <summary>
        /// The title for the group box.
        /// </summary>
        [Category("Appearance"),
        Localizable(true),
        Description("The title for the group box."),
        DefaultValue("Title is not initialized")]
        public string AlternateTextColorLabel
        {
            get
            {
                return u_textLabel.Text;
            }
            set
            {
                // The accessible name of u_textColor is taken from this label only at
                // construction, so text set here later does not reach it.
                u_textLabel.Text = value;
            }
        }

        /// <summary>
        /// The title for the group box.
        /// </summary>
        [Category("Appearance"),
        Localizable(true),
        Description("The title for the group box."),
        DefaultValue("Title is not initialized")]
        public string AlternateBackgdImageLabel
        {
            get
            {
                return u_backgdImageRadio.Text;
            }
            set
            {
                u_backgdImageRadio.Text = value;
            }
        }

        /// <summary>
        /// The title for the group box.
        /// </summary>
        [Category("Appearance"),
        Localizable(true),
        Description("The title for the group box."),
        DefaultValue("Title is not initialized")]
        public string AlternateBackgdColorLabel
        {
            get
            {
                return u_backgdColorRadio.Text;
            }
            set
            {
                u_backgdColorRadio.Text = value;
            }
        }

        #region Event Handling
        /// <summary>
        /// Custom event handler.
        /// </summary>
        /// <remarks>
        /// Used to help implement the help button.
        /// </remarks>
        public event EventHandler ControlDataChanged;
        #endregion
        
        /// <summary>
        /// Populate the gui component with values from CmiConfig
        /// </summary>
        internal void PopulateFromData(string textColor, bool useImage, string backgdimage, string backgdColor)
        {
            // Setting HtmlName, Text or Checked here can raise the wired change events.
            // DataChanged then runs and ControlDataChanged reaches the host while populating.
            u_textColor.HtmlName = textColor;

            u_backgdImageRadio.Checked = useImage;
            u_backgdImageVal.Text = backgdimage;

            // Both radios are set explicitly so the pair matches useImage. For example, useImage
            // false unchecks image and checks colour, and after DataChanged only the colour button
            // is enabled.
            u_backgdColorRadio.Checked = !useImage;
            u_backgdColor.HtmlName = backgdColor;
        }

        /// <summary>
        /// Adjust the controls to valid state
        /// </summary>
        internal void UpdateControlStates()
        {
            // For example, with the image radio checked, the colour button is disabled and the URL
            // box is enabled.
            u_backgdColor.Enabled = u_backgdColorRadio.Checked;
            u_backgdImageVal.Enabled = u_backgdImageRadio.Checked;
        }

        /// <summary>
        /// Cross validate the inputs of this user control to veruify that they are 
        /// consistent with each other and with the other user controls on subpage 
        /// Display a warning message to user if there is some inconsistency.
        /// This method can be used both from WFSetup and Child UI.
        /// </summary>
        internal bool ValidateInput()
        {
            bool valid = true;

            // Validate the URL provided for Message Page background image
            if (u_backgdImageRadio.Checked)
            {
                // Trimmed the same way as in UpdateConfiguration, so the value that is validated
                // is the value that is saved.
                string imagePath = u_backgdImageVal.Text.Trim();
                // The path must pass both checks. When the colour radio is selected, the image
                // text is not checked at all, yet UpdateConfiguration still returns it.
                if (!Validator.IsFileNameInURL(imagePath) ||
                    !Validator.IsValidBaseOrRelativeURL(imagePath))
                {
                    // The user is warned here, and the caller gets false.
                    MessageBoxHelper.WarningBox("$CustomiseAppearance_InvalidBackgdImgURL");
                    valid = false;
                }
            }

            return valid;
        }

		/// <summary>
        /// Update configuration data with the current state of the GUI components
        /// of this user control
        /// </summary>
        internal void UpdateConfiguration(out string textColor, out bool useImage, out string backgdimage, out string backgdColor)
        {
            // The text colour and the background colour are returned whichever background mode is
            // selected.
            textColor = u_textColor.HtmlName;

            useImage = u_backgdImageRadio.Checked;
            backgdimage = u_backgdImageVal.Text.Trim();

            backgdColor = u_backgdColor.HtmlName;
        }
        
        #region Internal Methods
        private void MaintainAccessibility()
        {
            // Accessible names come from the label and radio texts, passed through
            // UIStringsHelper.TrimAccessibleName. This replaces the CtxAccessibleName that the
            // designer loaded for u_backgdColor from resources.
            u_textColor.CtxAccessibleName = UIStringsHelper.TrimAccessibleName(u_textLabel.Text);
            u_backgdColor.CtxAccessibleName = UIStringsHelper.TrimAccessibleName(u_backgdColorRadio.Text);
            u_backgdImageVal.AccessibleName = UIStringsHelper.TrimAccessibleName(u_backgdImageRadio.Text);
        }

        /// <summary>
        /// Shared handler for the URL box, both radios and both colour buttons. It updates enabled
        /// states first, so subscribers see the controls already adjusted.
        /// </summary>
        private void DataChanged(object sender, EventArgs e)
        {
            UpdateControlStates();

            // ControlDataChanged is null when nothing is subscribed, so it is only invoked if set.
            // The original sender is passed on unchanged.
            if (ControlDataChanged != null)
            {
                ControlDataChanged(sender, e);
            }
        }
        #endregion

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

        /// <summary>
        /// Designer-generated layout. The image radio starts checked, both colour buttons start at
        /// IndianRed, and all edit controls are wired to DataChanged.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextBackgdGroup));
            this.u_backgdImageVal = new System.Windows.Forms.TextBox();
            this.u_backgdColorRadio = new System.Windows.Forms.RadioButton();
            this.u_backgdImageRadio = new System.Windows.Forms.RadioButton();
            this.u_groupbox = new System.Windows.Forms.GroupBox();
            this.u_backgdLabel = new System.Windows.Forms.Label();
            this.u_textColor = new ColorButton();
            this.u_textLabel = new System.Windows.Forms.Label();
            this.u_backgdColor = new ColorButton();
            this.u_groupbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_backgdImageVal
            // 
            resources.ApplyResources(this.u_backgdImageVal, "u_backgdImageVal");
            this.u_backgdImageVal.Name = "u_backgdImageVal";
            this.u_backgdImageVal.TextChanged += new System.EventHandler(this.DataChanged);
            // 
            // u_backgdColorRadio
            // 
            resources.ApplyResources(this.u_backgdColorRadio, "u_backgdColorRadio");
            this.u_backgdColorRadio.Name = "u_backgdColorRadio";
            this.u_backgdColorRadio.UseVisualStyleBackColor = true;
            this.u_backgdColorRadio.CheckedChanged += new System.EventHandler(this.DataChanged);
            // 
            // u_backgdImageRadio
            // 
            resources.ApplyResources(this.u_backgdImageRadio, "u_backgdImageRadio");
            this.u_backgdImageRadio.Checked = true;
            this.u_backgdImageRadio.Name = "u_backgdImageRadio";
            this.u_backgdImageRadio.TabStop = true;
            this.u_backgdImageRadio.UseVisualStyleBackColor = true;
            this.u_backgdImageRadio.CheckedChanged += new System.EventHandler(this.DataChanged);
            // 
            // u_groupbox
            // 
            this.u_groupbox.Controls.Add(this.u_backgdLabel);
            this.u_groupbox.Controls.Add(this.u_textColor);
            this.u_groupbox.Controls.Add(this.u_textLabel);
            this.u_groupbox.Controls.Add(this.u_backgdImageVal);
            this.u_groupbox.Controls.Add(this.u_backgdColor);
            this.u_groupbox.Controls.Add(this.u_backgdImageRadio);
            this.u_groupbox.Controls.Add(this.u_backgdColorRadio);
            resources.ApplyResources(this.u_groupbox, "u_groupbox");
            this.u_groupbox.Name = "u_groupbox";
            this.u_groupbox.TabStop = false;
            // 
            // u_backgdLabel
            // 
            resources.ApplyResources(this.u_backgdLabel, "u_backgdLabel");
            this.u_backgdLabel.Name = "u_backgdLabel";
            // 
            // u_textColor
            // 
            this.u_textColor.ButtonColor = System.Drawing.Color.IndianRed;
            this.u_textColor.CtxAccessibleName = "";
            this.u_textColor.HtmlName = "IndianRed";
            resources.ApplyResources(this.u_textColor, "u_textColor");
            this.u_textColor.Name = "u_textColor";
            this.u_textColor.ColorChanged += new System.EventHandler(this.DataChanged);
            // 
            // u_textLabel
            // 
            resources.ApplyResources(this.u_textLabel, "u_textLabel");
            this.u_textLabel.Name = "u_textLabel";
            // 
            // u_backgdColor
            // 
            this.u_backgdColor.ButtonColor = System.Drawing.Color.IndianRed;
            this.u_backgdColor.CtxAccessibleName = resources.GetString("u_backgdColor.CtxAccessibleName");
            this.u_backgdColor.HtmlName = "IndianRed";
            resources.ApplyResources(this.u_backgdColor, "u_backgdColor");
            this.u_backgdColor.Name = "u_backgdColor";
            this.u_backgdColor.ColorChanged += new System.EventHandler(this.DataChanged);
            // 
            // TextBackgdGroup
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_groupbox);
            this.Name = "TextBackgdGroup";
            this.u_groupbox.ResumeLayout(false);
            this.u_groupbox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
