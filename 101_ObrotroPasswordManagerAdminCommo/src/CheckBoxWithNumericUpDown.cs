using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.PasswordManager.Admin.CommonControls
{
    /// <summary>
    /// A CheckBox that switches a number field and its two labels on and off. While unchecked,
    /// Value reports DefaultValue instead of the field's contents.
    /// </summary>
    public class CheckBoxWithNumericUpDown : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.CheckBox checkBox;
        private System.Windows.Forms.Label labelUnits;
        private QuickHelp m_ParentQuickHelp = null;

        private string m_QuickHelpText = String.Empty;

        private NumberOnlyUpDown numericUpDown;
        private decimal defaultValue;
        private bool bUseDefault;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public CheckBoxWithNumericUpDown()
        {
            InitializeComponent();
            // Runs while bUseDefault is still false, so the field's value is not reset here.
            this.Checked = true;
            defaultValue = 0;
            bUseDefault = false;
        }

        /// <summary>
        /// Call this function to initialize the quick help for our two UI elements
        /// </summary>
        /// <param name="control">The QuickHelp object we're using</param>
        /// <param name="text">The text we're going to display</param>
        /// <param name="suffix">A string which will be appended onto the glance data</param>
        public void InitializeQuickHelp(QuickHelp control, string text, string suffix)
        {
            // control must not be null. The suffix is set before either accessible name is built
            // so both calls use it.
            this.m_ParentQuickHelp = control;
            this.m_ParentQuickHelp.AccessibleNameSuffix = suffix;
            this.m_QuickHelpText = text;

            // this will set the accessibility name using the quickhelp control algorithms
            this.m_ParentQuickHelp.BuildAccessibleName(checkBox);

            // manually add in the label for the number up down since there are '&' that need to be removed.
            numericUpDown.AccessibleName = NumericUpDownLabel.Replace("&", String.Empty);

            this.m_ParentQuickHelp.BuildAccessibleName(numericUpDown);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // clean up the container resource
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckBoxWithNumericUpDown));
            this.checkBox = new System.Windows.Forms.CheckBox();
            this.labelUnits = new System.Windows.Forms.Label();
            this.numericUpDown = new Obrotro.PasswordManager.Admin.CommonControls.NumberOnlyUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBox
            // 
            resources.ApplyResources(this.checkBox, "checkBox");
            this.checkBox.Name = "checkBox";
            this.checkBox.Leave += new System.EventHandler(this.checkBox_Leave);
            this.checkBox.Enter += new System.EventHandler(this.checkBox_Enter);
            this.checkBox.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // labelUnits
            // 
            resources.ApplyResources(this.labelUnits, "labelUnits");
            this.labelUnits.Name = "labelUnits";
            // 
            // numericUpDown
            // 
            resources.ApplyResources(this.numericUpDown, "numericUpDown");
            this.numericUpDown.Maximum = new decimal(new int[] {
                                                                   32767,
                                                                   0,
                                                                   0,
                                                                   0});
            this.numericUpDown.Name = "numericUpDown";
            this.numericUpDown.Leave += new System.EventHandler(this.numericUpDown_Leave);
            this.numericUpDown.Enter += new System.EventHandler(this.numericUpDown_Enter);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.numericUpDown);
            this.flowLayoutPanel1.Controls.Add(this.labelUnits);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // CheckBoxWithNumericUpDown
            // 
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.checkBox);
            this.Name = "CheckBoxWithNumericUpDown";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        // Update our Checked when the checkbox Checked property changes
        private void checkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // Setting Checked writes the same state back to checkBox. CheckedChanged does not fire
            // for an unchanged value, so this does not recurse.
            this.Checked = this.checkBox.Checked;
        }

        // When the control gets focus, use this control to display the quick help (rather
        // than the parent control).
        private void checkBox_Enter(object sender, System.EventArgs e)
        {
            // Until InitializeQuickHelp has run, focus changes leave quick help untouched.
            if (m_ParentQuickHelp != null)
            {
                m_ParentQuickHelp.Initialize(checkBox, m_QuickHelpText);
            }
        }

        // When the control loses focus, make sure the quick help is cleared.
        private void checkBox_Leave(object sender, System.EventArgs e)
        {
            if (m_ParentQuickHelp != null)
            {
                m_ParentQuickHelp.Blank();
            }
        }

        // Whenever the numberic up down control has focus, we'll make
        // sure to update the quick help with our text.
        private void numericUpDown_Enter(object sender, System.EventArgs e)
        {
            if (m_ParentQuickHelp != null)
            {
                m_ParentQuickHelp.Initialize(numericUpDown, m_QuickHelpText);
            }
        }

        // To make sure to clear out the quick help when we lose focus.
        private void numericUpDown_Leave(object sender, System.EventArgs e)
        {
            if (m_ParentQuickHelp != null)
            {
                m_ParentQuickHelp.Blank();
            }
        }

        #region CheckBoxWithNumericUpDown Properties



        /// <summary>
        /// Get or Set the Text for the CheckBox portion of the control
        /// </summary>
        [Localizable(true), Description("Text shown after the CheckBox")]
        public string CheckBoxText
        {
            get
            {
                return this.checkBox.Text;
            }
            set
            {
                this.checkBox.Text = value;
            }
        }

        /// <summary>
        /// Get or Set the Text for the NumericUpDown portion of the control
        /// </summary>
        [Localizable(true), Description("Text shown after the NumericUpDown")]
        public string NumericUpDownUnits
        {
            get
            {
                return this.labelUnits.Text;
            }
            set
            {
                this.labelUnits.Text = value;
            }
        }

        /// <summary>
        /// Get or Set the Text for the descriptive label preceding the numeric up/down.
        /// </summary>
        [Localizable(true), Description("Text shown before the NumericUpDown")]
        public string NumericUpDownLabel
        {
            get
            {
                return this.label1.Text;
            }
            set
            {
                this.label1.Text = value;
            }
        }

        /// <summary>
        /// Get or Set a value indicating if the check box is disabled, we should set the
        /// value back to default or not.
        /// </summary>
        [Description("Get or set a value indicating if the check box is disabled, we should set the value back to default or not. ")]
        public bool UseDefaultOnDisabled
        {
            get
            {
                return bUseDefault;
            }

            set
            {
                bUseDefault = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the check box is in the checked state.
        /// </summary>
        [Description("Get or set a value indicating whether the check box is in the checked state.")]
        public bool Checked
        {
            get
            {
                return this.checkBox.Checked;
            }
            set
            {
                this.checkBox.Checked = value;
                // The field and both labels always follow the check state, whichever way it
                // changes.
                this.numericUpDown.Enabled = this.checkBox.Checked;
                this.label1.Enabled = this.checkBox.Checked;
                this.labelUnits.Enabled = this.checkBox.Checked;

                // Resets the field on unchecking only. DefaultValue must then lie
                // between Minimum and Maximum, or NumericUpDown rejects it with
                // ArgumentOutOfRangeException.
                if (bUseDefault && !this.checkBox.Checked)
                {
                    this.numericUpDown.Value = defaultValue;
                }
            }
        }

        /// <summary>
        /// Gets or sets the default value assigned to the up-down control.
        /// </summary>
        /// <value>
        /// The default is 0.
        /// </value>
        [Description("Gets or sets the default value assigned to the up-down control.")]
        public decimal DefaultValue
        {
            get
            {
                return defaultValue;
            }
            set
            {
                // Does not touch the field. It takes effect in the Value getter while unchecked,
                // and on the next unchecking Checked assignment when UseDefaultOnDisabled is true.
                defaultValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the value assigned to the up-down control.
        /// </summary>
        [Description("Gets or sets the value assigned to the up-down control.")]
        public decimal Value
        {
            get
            {
                if (this.checkBox.Checked)
                    return this.numericUpDown.Value;

                // The field keeps its own value while unchecked, but that value is not reported.
                return this.DefaultValue;
            }
            set
            {
                // NumericUpDown throws ArgumentOutOfRangeException outside Minimum to Maximum,
                // before the check state changes.
                this.numericUpDown.Value = value;
                // A value equal to DefaultValue unchecks the box. With DefaultValue 0, Value = 0
                // unchecks and Value = 15 checks.
                this.Checked = value != this.DefaultValue;
            }
        }

        /// <summary>
        /// Gets or sets the maximum value assigned to the up-down control.
        /// </summary>
        [Description("Gets or sets the maximum value assigned to the up-down control.")]
        public decimal Maximum
        {
            get
            {
                return numericUpDown.Maximum;
            }
            set
            {
                numericUpDown.Maximum = value;
            }
        }

        /// <summary>
        /// Gets or sets the Minimum value assigned to the up-down control.
        /// </summary>
        [Description("Gets or sets the Minimum value assigned to the up-down control.")]
        public decimal Minimum
        {
            get
            {
                return numericUpDown.Minimum;
            }
            set
            {
                numericUpDown.Minimum = value;
            }
        }
        #endregion
    }
}
