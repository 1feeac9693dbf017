using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using UITests.Support;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls
{
    [UITestsIgnoreMember("u_booleanCB", IgnoreCategory.HotKey)]
    [UITestsIgnoreMember("u_customizeBooleanCB", IgnoreCategory.HotKey)]
    public partial class BooleanSettingsControl : UserControl
    {
        #region Events

        /// <summary>
        /// Handles event when the state for the boolean checkbox or 
        /// customized boolean checkbox is changed
        /// </summary>
        [Description("Handles event when the checked state is changed for either the boolean " +
            "or customize boolean checkboxes")]
        [Category("Property Changed")]
        public event EventHandler OnBooleanStateChanged;

        #endregion Events

        #region Properties

        /// <summary>
        /// Get or set the title for the boolean group box
        /// </summary>
        [Description("The title of the groupbox for the boolean variable to customize")]
        [Category("Appearance")]
        [Localizable(true)]
        public string BooleanTitle
        {
            get
            {
                return u_groupBox.Text;
            }
            set
            {
                // Stored trimmed, so the getter can return something other than what was set; null
                // throws.
                u_groupBox.Text = value.Trim();
            }
        }
        /// <summary>
        /// Gets or sets the descriptive text for the boolean 
        /// </summary>
        [Description("The description for the boolean variable")]
        [Category("Appearance")]
        [Localizable(true)]
        public string BooleanText
        {
            get
            {
                return u_booleanCB.Text;
            }
            set
            {
                // Trimmed like BooleanTitle; null throws.
                u_booleanCB.Text = value.Trim();
            }
        }

        /// <summary>
        /// Gets or sets the descriptive text for the customized boolean checkbox
        /// </summary>
        [Description("The description for the customize boolean variable")]
        [Category("Appearance")]
        [Localizable(true)]
        public string CustomizeBooleanText
        {
            get
            {
                return u_customizeBooleanCB.Text;
            }
            set
            {
                // Trimmed like BooleanTitle; null throws.
                u_customizeBooleanCB.Text = value.Trim();
            }
        }

        /// <summary>
        /// Set whether to enable or disable the boolean data
        /// </summary>
        [Description("Enable/disable the boolean varaiable")]
        [Category("Appearance")]
        public bool EnableBoolean
        {
            get
            {
                return u_booleanCB.Checked;
            }
            set
            {
                // Setting the current value again raises no CheckedChanged, so
                // OnBooleanStateChanged fires only on an actual change.
                u_booleanCB.Checked = value;
            }
        }

        /// <summary>
        /// Gets and sets the value of whether the boolean variable can be customized
        /// </summary>
        [Description("Enable/disbale the customize boolean varaiable")]
        [Category("Appearance")]
        public bool EnableCustomizeBoolean
        {
            get
            {
                return u_customizeBooleanCB.Checked;
            }
            set
            {
                // The two boxes are independent; checking this one neither checks nor unchecks the
                // boolean box.
                u_customizeBooleanCB.Checked = value;
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public BooleanSettingsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Event handler for when either the boolean checkbox or customized boolean checkbox
        /// is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void u_checkboxStateChanged(object sender, EventArgs e)
        {
            // Both checkboxes share this handler, so subscribers get one event per changed box,
            // including changes made through EnableBoolean or EnableCustomizeBoolean. The sender
            // is replaced by this control.
            if (OnBooleanStateChanged != null)
                OnBooleanStateChanged(this, e);
        }

        #endregion Methods
    }
}
