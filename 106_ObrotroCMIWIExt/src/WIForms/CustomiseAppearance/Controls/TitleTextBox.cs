using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Obrotro.CMI.WIExt.Util;


using UITests.Support;


namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls
{
    /// <summary>
    /// Labelled text box for editing a title.
    /// </summary>
    [UITestsIgnoreMember("u_nameTextBox", IgnoreCategory.AccessibleName)]
    public class TitleTextBox : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel u_panel;
        private System.Windows.Forms.Label u_nameLabel;
        private System.Windows.Forms.TextBox u_nameTextBox;
        /// <summary>
        /// This starts true, so the first text change after construction is treated as removing the
        /// default title.
        /// </summary>
        private bool m_displayDefaultText = true;
        
        /// <summary>
        /// Default constructor.
        /// </summary>
        public TitleTextBox()
        {
            InitializeComponent();
            MaintainAccessibility();
        }

        #region Event Handling

        /// <summary>
        /// Custom event handler.
        /// </summary>
        /// <remarks>
        /// Used to notify that the default title text has been
        /// removed
        /// </remarks>
        [Category("Property Changed"),
        Description("Handles event when the default text is removed in the CustomTextEditor")
        ]
        public event EventHandler OnDefaultTextRemoved;
        
        /// <summary>
        /// Custom event handler.
        /// </summary>
        /// <remarks>
        /// Used to notify that the title text has been
        /// removed
        /// </remarks>
        [Category("Property Changed"),
        Description("Handles event when the text is removed in the CustomTextEditor")
        ]
        public event EventHandler OnTextRemoved;

        /// <summary>
        /// Custom event handler.
        /// </summary>
        /// <remarks>
        /// Used to notify that the title text has been
        /// added
        /// </remarks>
        [Category("Property Changed"),
        Description("Handles event when the text is added in the CustomTextEditor")
        ]
        public event EventHandler OnTextAdded;
        #endregion
        #region Properties

        /// <summary>
        /// The label to give a description of what 
        /// the text box is
        /// </summary>
        [Category("Appearance"), 
        Localizable(true),
        Description("The label to describe the purpose of the textbox")
        ]
        public String TitleLabel
        {
            get
            {
                return u_nameLabel.Text;
            }
            set
            {
                // The value must not be null. It is trimmed before display, so the getter can
                // return a shorter string than was set.
                u_nameLabel.Text = value.Trim();
            }
        }


        /// <summary>
        /// Get or set the current title text
        /// </summary>
        [
        Category("Appearance"),  
        Localizable(true), 
        Description("The value of the Text property of the textbox")
        ]
        public String PlainTitle
        {
            get
            {
                return u_nameTextBox.Text;
            }
            set
            {
                // Null becomes an empty string and other values are trimmed. Either way
                // TextChanged fires, and with it the removed/added events and, the first time,
                // OnDefaultTextRemoved.
                if (value != null)
                {
                    u_nameTextBox.Text = value.Trim();
                }
                else
                {
                    u_nameTextBox.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Default Text is displayed when no call to set this property
        /// is made. It is made true initially because it is assumed that
        /// Text box displays the "Default Title".
        /// To turn this functionality off a call to set this property to FALSE
        /// should be called.
        /// </summary>
        public bool DisplayDefaultText
        {
            set
            {
                // This is write-only. Setting false before the first text change suppresses
                // OnDefaultTextRemoved. Setting true again re-arms it for the next change.
                m_displayDefaultText = value;
            }        
        }

        #endregion

        #region Internal Methods
        internal bool ValidateInput()
        {
            bool valid = true;

            return valid;
        }

        private void MaintainAccessibility()
        {
            // This must follow InitializeComponent so the label text is already loaded.
            u_nameTextBox.AccessibleName = UIStringsHelper.TrimAccessibleName(u_nameLabel.Text);
        }

        #endregion
        #region Event Handling Methods
        private void u_nameTextBox_TextChanged(object sender, EventArgs e)
        {
            // The flag is cleared before raising the event, so OnDefaultTextRemoved fires once per
            // arming, even when the change came from the PlainTitle setter.
            if (m_displayDefaultText == true)
            {
                m_displayDefaultText = false;
                if (OnDefaultTextRemoved != null)
                {
                    OnDefaultTextRemoved(this, e);
                }
            }

            // Exactly one of OnTextRemoved and OnTextAdded fires per change. OnTextAdded fires on
            // every non-empty edit, not only on the change from empty to non-empty.
            if (u_nameTextBox.Text == null || u_nameTextBox.Text.Length == 0)
            {
                if (OnTextRemoved != null)
                {
                    OnTextRemoved(this, e);
                }
            }
            else
            {
                if (OnTextAdded != null)
                {
                    OnTextAdded(this, e);
                }
            }

        }

        private void u_nameTextBox_GotFocus(object sender, EventArgs e)
        {
            if (m_displayDefaultText == true)
            {
                this.u_nameTextBox.SelectAll();            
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TitleTextBox));
            this.u_panel = new System.Windows.Forms.Panel();
            this.u_nameTextBox = new System.Windows.Forms.TextBox();
            this.u_nameLabel = new System.Windows.Forms.Label();
            this.u_panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_panel
            // 
            this.u_panel.Controls.Add(this.u_nameTextBox);
            this.u_panel.Controls.Add(this.u_nameLabel);
            resources.ApplyResources(this.u_panel, "u_panel");
            this.u_panel.Name = "u_panel";
            // 
            // u_nameTextBox
            // 
            resources.ApplyResources(this.u_nameTextBox, "u_nameTextBox");
            this.u_nameTextBox.Name = "u_nameTextBox";
            this.u_nameTextBox.TextChanged += new System.EventHandler(this.u_nameTextBox_TextChanged);
            // 
            // u_nameLabel
            // 
            resources.ApplyResources(this.u_nameLabel, "u_nameLabel");
            this.u_nameLabel.MinimumSize = new System.Drawing.Size(0, 17);
            this.u_nameLabel.Name = "u_nameLabel";
            // 
            // TitleTextBox
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_panel);
            this.MinimumSize = new System.Drawing.Size(0, 38);
            this.Name = "TitleTextBox";
            this.u_panel.ResumeLayout(false);
            this.u_panel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
