/*
 * A user control holding a move-up and a move-down button that re-raises their clicks and manages
 * their texts and tab stop. Each button's Click is passed on as MoveUpClick or MoveDownClick with
 * the button, not the panel, as sender. The four alternative-text properties only store strings;
 * they reach the buttons only when UseShortcutKeySet is set, which picks one up/down pair. Either
 * button's EnabledChanged recomputes the panel's TabStop, so tabbing passes over the panel when
 * both buttons are disabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.CMI.WIExt.Forms.Controls.ManagedList
{
    public class UpDownButtonPanel : System.Windows.Forms.UserControl
    {
        #region Member data
        private System.Windows.Forms.Button u_MoveDownButton;
        private System.Windows.Forms.Button u_MoveUpButton;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Two texts per button, one per shortcut set; they stay null until assigned and are copied
        /// to the buttons only by UseShortcutKeySet.
        /// </summary>
        private string m_UpButtonAlternativeText0;
        private string m_DownButtonAlternativeText0;
        private string m_UpButtonAlternativeText1;
        private string m_DownButtonAlternativeText1;
        #endregion

        #region Constructors
        public UpDownButtonPanel()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }
        #endregion

        #region Public Events
        public event EventHandler MoveUpClick;
        public event EventHandler MoveDownClick;
        #endregion

        #region Designer Properties
        [Category("Appearance")]
        [Localizable(true)]
        [Description("first alternative shortcut text for up button text")]
        public string UpButtonAlternativeText0
        {
            get { return m_UpButtonAlternativeText0; }
            set { m_UpButtonAlternativeText0 = value; }
        }

        [Category("Appearance")]
        [Localizable(true)]
        [Description("first alternative shortcut text for Down button text")]
        public string DownButtonAlternativeText0
        {
            get { return m_DownButtonAlternativeText0; }
            set { m_DownButtonAlternativeText0 = value; }
        }

        [Category("Appearance")]
        [Localizable(true)]
        [Description("Second alternative shortcut text for Move up button text")]
        public string UpButtonAlternativeText1
        {
            get { return m_UpButtonAlternativeText1; }
            set { m_UpButtonAlternativeText1 = value; }
        }

        [Category("Appearance")]
        [Localizable(true)]
        [Description("Second alternative shortcut text for down button text")]
        public string DownButtonAlternativeText1
        {
            get { return m_DownButtonAlternativeText1; }
            set { m_DownButtonAlternativeText1 = value; }
        }

        /// <summary>
        /// Internal, so only code in this assembly, such as the list views, can switch the set.
        /// Example: 0 copies the texts ending in 0, while 1, 2 or -1 copy those ending in 1; a text
        /// never assigned passes null to the button's Text.
        /// </summary>
        internal int UseShortcutKeySet
        {
            set
            {
                if (value == 0)
                {
                    u_MoveUpButton.Text = m_UpButtonAlternativeText0;
                    u_MoveDownButton.Text = m_DownButtonAlternativeText0;
                }
                else
                {
                    u_MoveUpButton.Text = m_UpButtonAlternativeText1;
                    u_MoveDownButton.Text = m_DownButtonAlternativeText1;
                }
            }
        }
        #endregion
        #region Public "Control Getters"
        /// <summary>
        /// Exposes the designer-created button so an owner can wire it up itself, as the list views
        /// do through their inherited MoveUpButton.
        /// </summary>
        public Button MoveUpButton
        {
            get { return u_MoveUpButton; }
        }

        public Button MoveDownButton
        {
            get { return u_MoveDownButton; }
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Obrotro.CMI.WIExt.Forms.Controls.ManagedList.UpDownButtonPanel));
            this.u_MoveDownButton = new System.Windows.Forms.Button();
            this.u_MoveUpButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // u_MoveDownButton
            // 
            this.u_MoveDownButton.AccessibleDescription = ((string)(resources.GetObject("u_MoveDownButton.AccessibleDescription")));
            this.u_MoveDownButton.AccessibleName = ((string)(resources.GetObject("u_MoveDownButton.AccessibleName")));
            this.u_MoveDownButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_MoveDownButton.Anchor")));
            this.u_MoveDownButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_MoveDownButton.BackgroundImage")));
            this.u_MoveDownButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_MoveDownButton.Dock")));
            this.u_MoveDownButton.Enabled = ((bool)(resources.GetObject("u_MoveDownButton.Enabled")));
            this.u_MoveDownButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_MoveDownButton.FlatStyle")));
            this.u_MoveDownButton.Font = ((System.Drawing.Font)(resources.GetObject("u_MoveDownButton.Font")));
            this.u_MoveDownButton.Image = ((System.Drawing.Image)(resources.GetObject("u_MoveDownButton.Image")));
            this.u_MoveDownButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_MoveDownButton.ImageAlign")));
            this.u_MoveDownButton.ImageIndex = ((int)(resources.GetObject("u_MoveDownButton.ImageIndex")));
            this.u_MoveDownButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_MoveDownButton.ImeMode")));
            this.u_MoveDownButton.Location = ((System.Drawing.Point)(resources.GetObject("u_MoveDownButton.Location")));
            this.u_MoveDownButton.Name = "u_MoveDownButton";
            this.u_MoveDownButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_MoveDownButton.RightToLeft")));
            this.u_MoveDownButton.Size = ((System.Drawing.Size)(resources.GetObject("u_MoveDownButton.Size")));
            this.u_MoveDownButton.TabIndex = ((int)(resources.GetObject("u_MoveDownButton.TabIndex")));
            this.u_MoveDownButton.Text = resources.GetString("u_MoveDownButton.Text");
            this.u_MoveDownButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_MoveDownButton.TextAlign")));
            this.u_MoveDownButton.Visible = ((bool)(resources.GetObject("u_MoveDownButton.Visible")));
            this.u_MoveDownButton.Click += new System.EventHandler(this.u_MoveDownButton_Click);
            this.u_MoveDownButton.EnabledChanged += new System.EventHandler(this.u_AnyButton_EnabledChanged);
            // 
            // u_MoveUpButton
            // 
            this.u_MoveUpButton.AccessibleDescription = ((string)(resources.GetObject("u_MoveUpButton.AccessibleDescription")));
            this.u_MoveUpButton.AccessibleName = ((string)(resources.GetObject("u_MoveUpButton.AccessibleName")));
            this.u_MoveUpButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_MoveUpButton.Anchor")));
            this.u_MoveUpButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_MoveUpButton.BackgroundImage")));
            this.u_MoveUpButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_MoveUpButton.Dock")));
            this.u_MoveUpButton.Enabled = ((bool)(resources.GetObject("u_MoveUpButton.Enabled")));
            this.u_MoveUpButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_MoveUpButton.FlatStyle")));
            this.u_MoveUpButton.Font = ((System.Drawing.Font)(resources.GetObject("u_MoveUpButton.Font")));
            this.u_MoveUpButton.Image = ((System.Drawing.Image)(resources.GetObject("u_MoveUpButton.Image")));
            this.u_MoveUpButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_MoveUpButton.ImageAlign")));
            this.u_MoveUpButton.ImageIndex = ((int)(resources.GetObject("u_MoveUpButton.ImageIndex")));
            this.u_MoveUpButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_MoveUpButton.ImeMode")));
            this.u_MoveUpButton.Location = ((System.Drawing.Point)(resources.GetObject("u_MoveUpButton.Location")));
            this.u_MoveUpButton.Name = "u_MoveUpButton";
            this.u_MoveUpButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_MoveUpButton.RightToLeft")));
            this.u_MoveUpButton.Size = ((System.Drawing.Size)(resources.GetObject("u_MoveUpButton.Size")));
            this.u_MoveUpButton.TabIndex = ((int)(resources.GetObject("u_MoveUpButton.TabIndex")));
            this.u_MoveUpButton.Text = resources.GetString("u_MoveUpButton.Text");
            this.u_MoveUpButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_MoveUpButton.TextAlign")));
            this.u_MoveUpButton.Visible = ((bool)(resources.GetObject("u_MoveUpButton.Visible")));
            this.u_MoveUpButton.Click += new System.EventHandler(this.u_MoveUpButton_Click);
            this.u_MoveUpButton.EnabledChanged += new System.EventHandler(this.u_AnyButton_EnabledChanged);
            // 
            // UpDownButtonPanel
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.u_MoveDownButton);
            this.Controls.Add(this.u_MoveUpButton);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "UpDownButtonPanel";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region Event Handlers
        private void u_MoveUpButton_Click(object sender, System.EventArgs e)
        {
            // The event is null while nobody has subscribed, so it is checked before raising; the
            // button is passed on as sender.
            if (MoveUpClick != null)
            {
                MoveUpClick(sender, e);
            }
        }

        private void u_MoveDownButton_Click(object sender, System.EventArgs e)
        {
            if (MoveDownClick != null)
            {
                MoveDownClick(sender, e);
            }
        }

        /// <summary>
        /// Called when the state (enabled or disabled) of one of the buttons has changed. 
        /// Update the TabStop of the control to enable tabbing to the other (white) control.
        /// </summary>
        private void u_AnyButton_EnabledChanged(object sender, EventArgs e)
        {
            // Example: disabling the up button while down stays enabled keeps TabStop true; once
            // both are disabled it becomes false.
            this.TabStop = u_MoveDownButton.Enabled || u_MoveUpButton.Enabled;
        }

        #endregion
    }
}
