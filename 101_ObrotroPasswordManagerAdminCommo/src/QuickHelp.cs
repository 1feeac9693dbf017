/*
 * Shows a read-only help box that refills with stored text when focused and clears when it or a
 * registered control loses focus. Initialize stores the text and a return control.
 * BuildAccessibleName tags a control's accessible name with the suffix and hooks its Leave event.
 * The flag m_IsQuickHelpActive drives a toggle between the help box and the return control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

namespace Obrotro.PasswordManager.Admin.CommonControls
{
    public class QuickHelp : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Label labelOnScreenHelp;
        private System.Windows.Forms.TextBox textBoxOnScreenHelp;
        private string m_QuickHelpText = string.Empty;
        private string m_suffix = string.Empty;
        /// <summary>
        /// Focus target for the second toggle step; may be null, in which case that step only
        /// resets the flag.
        /// </summary>
        private Control m_QuickHelpReturnControl;
        /// <summary>
        /// True after the toggle has focused the help box; Initialize, Blank and control_Leave
        /// reset it.
        /// </summary>
        private bool m_IsQuickHelpActive;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public QuickHelp()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Keeps the user control itself out of the Tab order.
            this.TabStop = false;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickHelp));
            this.labelOnScreenHelp = new System.Windows.Forms.Label();
            this.textBoxOnScreenHelp = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labelOnScreenHelp
            // 
            resources.ApplyResources(this.labelOnScreenHelp, "labelOnScreenHelp");
            this.labelOnScreenHelp.Name = "labelOnScreenHelp";
            // 
            // textBoxOnScreenHelp
            // 
            resources.ApplyResources(this.textBoxOnScreenHelp, "textBoxOnScreenHelp");
            this.textBoxOnScreenHelp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxOnScreenHelp.Name = "textBoxOnScreenHelp";
            this.textBoxOnScreenHelp.ReadOnly = true;
            this.textBoxOnScreenHelp.TabStop = false;
            this.textBoxOnScreenHelp.GotFocus += new System.EventHandler(this.textBoxOnScreenHelp_GotFocus);
            this.textBoxOnScreenHelp.Leave += new System.EventHandler(this.textBoxOnScreenHelp_Leave);
            // 
            // QuickHelp
            // 
            this.Controls.Add(this.textBoxOnScreenHelp);
            this.Controls.Add(this.labelOnScreenHelp);
            this.Name = "QuickHelp";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Initialize the QuickHelp control
        /// </summary>
        [Description("Initialize the QuickHelp control.")]
        public void Initialize(Control returnControl, string text)
        {
            m_QuickHelpReturnControl = returnControl;
            // Kept in m_QuickHelpText so later focus on the box can restore it.
            this.textBoxOnScreenHelp.Text = m_QuickHelpText = text;
            m_IsQuickHelpActive = false;
        }

        /// <summary>
        /// Blank the QuickHelp text
        /// To be called by eligible control's LostFocus handler
        /// </summary>
        [Description("Blank the QuickHelp text.  To be called by eligible control's LostFocus handler.")]
        public void Blank()
        {
            // Only the shown text is cleared; the stored text stays, so the next focus on the box
            // refills it.
            this.textBoxOnScreenHelp.Text = "";
            m_IsQuickHelpActive = false;
        }

        private void hiddenFocusOnScreenHelp_GotFocus(object sender, System.EventArgs e)
        {
            // Alternates: one call focuses the help box, the next sends focus back to the return
            // control.
            if (m_IsQuickHelpActive)
            {
                m_IsQuickHelpActive = false;
                if (m_QuickHelpReturnControl != null)
                {
                    m_QuickHelpReturnControl.Focus();
                }
            }
            else
            {
                m_IsQuickHelpActive = true;
                textBoxOnScreenHelp.Focus();
            }
        }

        private void textBoxOnScreenHelp_GotFocus(object sender, System.EventArgs e)
        {
            // Restores text that Blank or a Leave handler may have cleared.
            this.textBoxOnScreenHelp.Text = m_QuickHelpText;
        }

        /// <summary>
        /// Helper function to build accessible name for QuickHelp eligible controls
        /// Build this by appending QuickHelp shortcut to existing Acc Name (or the control's text)
        /// </summary>
        [Description("Helper function to build accessible name for QuickHelp eligible controls from the existing Accessible Name (if present) or the control's text.")]
        public void BuildAccessibleName(Control ctrl)
        {
            StringBuilder accnameBuilder = new StringBuilder();

            // Text is used only when AccessibleName is null; e.g. Text "Name" with suffix "X"
            // yields "Name. X". Set AccessibleNameSuffix first, since it is read here.
            if (ctrl.AccessibleName == null)
            {
                accnameBuilder.Append(ctrl.Text);
            }
            else
            {
                accnameBuilder.Append(ctrl.AccessibleName);
            }

            accnameBuilder.Append(". ");
            accnameBuilder.Append(m_suffix);
            ctrl.AccessibleName = accnameBuilder.ToString();
            // A second call on the same control appends the suffix again and adds another Leave
            // handler.
            ctrl.Leave += new System.EventHandler(this.control_Leave);
        }

        /// <summary>
        /// Use this property to set Accessible Name for the eligible controls 
        /// as per the guidelines
        /// </summary>
        [Description("Suffix of the AccessibleName for the control")]
        public string AccessibleNameSuffix
        {
            set
            {
                m_suffix = value;
            }
            get
            {
                return m_suffix;
            }
        }

        private void control_Leave(object sender, System.EventArgs e)
        {
            // Also resets the toggle, so the next toggle call focuses the help box first.
            this.textBoxOnScreenHelp.Text = "";
            m_IsQuickHelpActive = false;
        }
        private void textBoxOnScreenHelp_Leave(object sender, System.EventArgs e)
        {
            // Unlike control_Leave, this leaves the toggle flag as it is.
            this.textBoxOnScreenHelp.Text = "";
        }
    }
}
