/*
 * Edits the message heading colours in branding configuration: the background colour and the text
 * colour. PopulateFromData works out whether the transaction holds a WI or an MCM configuration
 * and passes its branding and UI sections to a private overload. That overload loads each colour
 * into a ColorButton and falls back to the branding default if applying the stored colour throws.
 * It also shows a compact-layout notice when the site layout is lowGraphics. UpdateConfiguration
 * uses the same type dispatch and writes the two buttons' HtmlName values back into branding.
 */
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Util;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.UI;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls
{
    /// <summary>
    /// User control for MSGPAGE_BAR
    /// </summary>
    public class RightTitlebarCtrl : UserControl
    {
        /// <summary>
        /// Designer component container, released in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox u_rightGroupbox;
        private System.Windows.Forms.Label u_barTextLabel;
        private System.Windows.Forms.Label u_barBackLabel;
        /// <summary>
        /// Its HtmlName is read from and written to MsgHeadingTextColor.
        /// </summary>
        private ColorButton u_textColor;
        /// <summary>
        /// Its HtmlName is read from and written to MsgHeadingColor.
        /// </summary>
        private ColorButton u_backColor;
        /// <summary>
        /// Information notice whose visibility follows the site layout; no setting is written from
        /// it.
        /// </summary>
        private IconMessage u_compactLayoutMessage;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public RightTitlebarCtrl()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it reads the label texts that the
            // resources apply there and writes to buttons created there.
            MaintainAccessibility();
        }

        /// <summary>
        /// Populate the user control from backend configuration data.
        /// </summary>
        /// <param name="configTransaction"></param>
        internal void PopulateFromData(ITransaction configTransaction)

        {
            // If the configuration is neither a WI nor an MCM configuration, nothing is loaded and
            // the buttons keep their designer defaults (LightGrey background, Black text).
            if (configTransaction.Configuration is IWIConfiguration)
            {
                IWIConfiguration wiConfig = (IWIConfiguration)configTransaction.Configuration;
                PopulateFromData(wiConfig.BrandingConfiguration, wiConfig.UIConfiguration);
            }
            else if (configTransaction.Configuration is IMCMConfiguration)
            {
                IMCMConfiguration mcmConfig = (IMCMConfiguration)configTransaction.Configuration;
                PopulateFromData(mcmConfig.BrandingConfiguration,mcmConfig.UIConfiguration);
            }
        }

        /// <summary>
        /// Populate the gui component with Colors from Branding Configuration
        /// </summary>
        /// <param name="config"></param>
        private void PopulateFromData(IBrandingConfiguration config, IUIConfiguration uiConfig)
        {
            // Any exception raised while reading or applying the stored colour is swallowed, and
            // the default heading colour is used instead. The fallback assignment itself is not
            // guarded.
            try
            {
                u_backColor.HtmlName = config.MsgHeadingColor;
            }
            catch
            {
                u_backColor.HtmlName = config.DefaultMsgHeadingColor;
            }

            try
            {
                u_textColor.HtmlName = config.MsgHeadingTextColor;
            }
            catch
            {
                u_textColor.HtmlName = config.DefaultMsgHeadingTextColor;
            }

            // This is recomputed on every populate, so the notice hides again if the layout is no
            // longer lowGraphics.
            u_compactLayoutMessage.Visible = (
           uiConfig.SiteLayout == LayoutType.lowGraphics);
        }

        /// <summary>
        /// Cross validate the inputs of this user control to veruify that they are 
        /// consistent with each other and with the other user controls on 
        /// MSGPAGE_BAR. Display a warning message to user if there is
        /// some inconsistency.
        /// This method can be used both from WFSetup and Child UI
        /// </summary>
        /// <returns>true if all the inputs are valid</returns>
        internal bool ValidateInput()
        {
            bool isValid = true;

            return isValid;
        }

        /// <summary>
        /// Update configuration data with the current state of the GUI components
        /// of this user control
        /// </summary>
        /// <param name="configTransaction"></param>
        internal void UpdateConfiguration(ITransaction configTransaction)
        {
            // Uses the same dispatch as PopulateFromData. Only branding is written back; the UI
            // configuration is only read, for the notice.
            if (configTransaction.Configuration is IWIConfiguration)
            {
                IWIConfiguration wiConfig = (IWIConfiguration)configTransaction.Configuration;
                UpdateConfiguration(wiConfig.BrandingConfiguration);
            }
            else if (configTransaction.Configuration is IMCMConfiguration)
            {
                IMCMConfiguration mcmConfig = (IMCMConfiguration)configTransaction.Configuration;
                UpdateConfiguration(mcmConfig.BrandingConfiguration);
            }
        }

        /// <summary>
        /// Update the Branding Configuration with the set Colors
        /// </summary>
        /// <param name="config"></param>
        private void UpdateConfiguration(IBrandingConfiguration config)
        {
            // The button's HtmlName strings are stored as they stand, with no conversion or check
            // at this point.
            config.MsgHeadingColor = u_backColor.HtmlName;
            config.MsgHeadingTextColor = u_textColor.HtmlName;
        }
        private void MaintainAccessibility()
        {
            // Accessible names are copied from the label texts once, at construction, so changing
            // a label's text later does not update them.
            this.u_backColor.CtxAccessibleName = this.u_barBackLabel.Text;
            this.u_textColor.CtxAccessibleName = this.u_barTextLabel.Text;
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

        /// <summary>
        /// Designer-generated layout. It builds the group box, notice, labels and two colour
        /// buttons, and applies localized resources. The defaults are LightGray/"LightGrey" for the
        /// background and Black for the text.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RightTitlebarCtrl));
            this.u_rightGroupbox = new System.Windows.Forms.GroupBox();
            this.u_compactLayoutMessage = new IconMessage();
            this.u_barTextLabel = new System.Windows.Forms.Label();
            this.u_barBackLabel = new System.Windows.Forms.Label();
            this.u_textColor = new ColorButton();
            this.u_backColor = new ColorButton();
            this.u_rightGroupbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_rightGroupbox
            // 
            resources.ApplyResources(this.u_rightGroupbox, "u_rightGroupbox");
            this.u_rightGroupbox.Controls.Add(this.u_compactLayoutMessage);
            this.u_rightGroupbox.Controls.Add(this.u_barTextLabel);
            this.u_rightGroupbox.Controls.Add(this.u_barBackLabel);
            this.u_rightGroupbox.Controls.Add(this.u_textColor);
            this.u_rightGroupbox.Controls.Add(this.u_backColor);
            this.u_rightGroupbox.Name = "u_rightGroupbox";
            this.u_rightGroupbox.TabStop = false;
            // 
            // u_compactLayoutMessage
            // 
            resources.ApplyResources(this.u_compactLayoutMessage, "u_compactLayoutMessage");
            this.u_compactLayoutMessage.InfoIcon = IconMessage.IconType.Information;
            this.u_compactLayoutMessage.Name = "u_compactLayoutMessage";
            // 
            // u_barTextLabel
            // 
            resources.ApplyResources(this.u_barTextLabel, "u_barTextLabel");
            this.u_barTextLabel.Name = "u_barTextLabel";
            // 
            // u_barBackLabel
            // 
            resources.ApplyResources(this.u_barBackLabel, "u_barBackLabel");
            this.u_barBackLabel.Name = "u_barBackLabel";
            // 
            // u_textColor
            // 
            this.u_textColor.ButtonColor = System.Drawing.Color.Black;
            this.u_textColor.CtxAccessibleName = "Black Black";
            this.u_textColor.HtmlName = "Black";
            resources.ApplyResources(this.u_textColor, "u_textColor");
            this.u_textColor.Name = "u_textColor";
            // 
            // u_backColor
            // 
            this.u_backColor.ButtonColor = System.Drawing.Color.LightGray;
            this.u_backColor.CtxAccessibleName = "";
            this.u_backColor.HtmlName = "LightGrey";
            resources.ApplyResources(this.u_backColor, "u_backColor");
            this.u_backColor.Name = "u_backColor";
            // 
            // RightTitlebarCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_rightGroupbox);
            this.Name = "RightTitlebarCtrl";
            this.u_rightGroupbox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
