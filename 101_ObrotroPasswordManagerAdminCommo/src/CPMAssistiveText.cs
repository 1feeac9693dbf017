/*
 * Extends an assistive-text control so that the link label inside its first child panel shows a
 * tooltip. Text assigned through LinkToolTipText is stored and applied at once, then applied again
 * in OnLoad, so a value set before the control loads still reaches the link. An empty or null
 * value removes every tooltip held by the shared ToolTip component instead.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Obrotro.PasswordManager.Admin.CommonControls
{
    /// <summary>
    /// Custom AssistiveText control to display tool tip associated with the hyperlink
    /// </summary>
    public class CPMAssistiveText : WinFormsControls.Forms.AssistiveText
    {
        #region "Fields"

        /// <summary>
        /// Kept separately so OnLoad can reapply the last assigned text.
        /// </summary>
        private String linkToolTipText;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;

        #endregion
        /// <summary>
        /// Initializes a new instance of the CPMAssistiveText class.
        /// </summary>
        public CPMAssistiveText()
        {
            InitializeComponent();
        }

        [Localizable(true)]
        [Browsable(true)]
        [Description("Gets or sets Tool tip text associated with hyperlink within Assistive text control.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public String LinkToolTipText
        {
            get
            {
                return linkToolTipText;
            }
            set
            {
                linkToolTipText = value;
                // Applied immediately, so a change after load shows without waiting for another
                // load.
                SetToolTip(linkToolTipText);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Applied before base.OnLoad, using whatever text was assigned up to this point.
            SetToolTip(linkToolTipText);
            base.OnLoad(e);
        }



        /// <summary>
        /// Only direct children are scanned, and within them only the first Panel and its first
        /// LinkLabel.
        /// </summary>
        private void SetToolTip(string toolTipText)
        {
            if (!String.IsNullOrEmpty(toolTipText))
            {
                foreach (Control c in Controls)
                {
                    if (c is Panel)
                    {
                        foreach (Control cc in c.Controls)
                        {
                            if (cc is LinkLabel)
                            {
                                toolTip1.SetToolTip(cc, toolTipText);
                                break;
                            }
                        }
                        // Leaves after the first Panel even when it held no LinkLabel, so later
                        // panels are never searched.
                        break;
                    }
                }
            }
            else
            {
                // Clears all tooltips on toolTip1, not just the link's.
                toolTip1.RemoveAll();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (toolTip1 != null)
            {
                toolTip1.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(CPMAssistiveText));
            this.toolTip1 = new global::System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CPMAssistiveText";
            this.ResumeLayout(false);

        }
    }
}
