/*
 * Shows a busy window: InProgress is a fixed-border form with no control box and no taskbar entry,
 * holding a label and an ActivityBar. ConfigSourceInProgress and IISHostInProgress derive from it
 * and only restyle the shared label and the form from their own resources. No method here closes
 * the window, so whoever shows it must close it.
 */
namespace Obrotro.CMI.WIExt.WIForms.LocalSiteTasks
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Obrotro.WinFormsControls.Forms;

    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.CloseButton)]
    public class InProgress : Form
    {
        private ActivityBar u_activityBar;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Protected so derived forms can replace its text and adjust its height after the base
        /// layout is built.
        /// </summary>
        protected System.Windows.Forms.Label u_label;

        public InProgress()
        {
            InitializeComponent();
            this.ShowInTaskbar = false;
        }

        private void InProgress_Activated(object sender, System.EventArgs e)
        {
            // The wait cursor is set on every activation and nothing in this class sets it back.
            this.Cursor = Cursors.WaitCursor;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InProgress));
            this.u_activityBar = new Obrotro.WinFormsControls.Forms.ActivityBar();
            this.u_label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // u_activityBar
            // 
            resources.ApplyResources(this.u_activityBar, "u_activityBar");
            this.u_activityBar.Name = "u_activityBar";
            // 
            // u_label
            // 
            resources.ApplyResources(this.u_label, "u_label");
            this.u_label.Name = "u_label";
            // 
            // InProgress
            // 
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.u_label);
            this.Controls.Add(this.u_activityBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InProgress";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Activated += new System.EventHandler(this.InProgress_Activated);
            this.ResumeLayout(false);

        }
        #endregion

    }

    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.CloseButton)]
    public class ConfigSourceInProgress : InProgress
    {
        private System.ComponentModel.IContainer components;

        public ConfigSourceInProgress()
        {
            // This InitializeComponent runs after the base constructor, so its resources override
            // the base label settings. The height of 20 and size of 376 by 92 are set afterwards
            // and therefore win over any resource values.
            InitializeComponent();
            this.u_label.Height = 20;
            this.Size = new System.Drawing.Size(376, 92);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigSourceInProgress));
            this.SuspendLayout();
            // 
            // u_label
            // 
            resources.ApplyResources(this.u_label, "u_label");
            // 
            // ConfigSourceInProgress
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "ConfigSourceInProgress";
            this.ResumeLayout(false);

        }
        #endregion

    }

    [UITests.Support.UITestsIgnoreClass(UITests.Support.IgnoreCategory.CloseButton)]
    public class IISHostInProgress : InProgress
    {
        private System.ComponentModel.IContainer components;

        public IISHostInProgress()
        {
            // Unlike its sibling, this form reads each property explicitly from a ResourceManager
            // rather than calling ApplyResources.
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IISHostInProgress));
            this.SuspendLayout();
            // 
            // u_label
            // 
            this.u_label.Name = "u_label";
            this.u_label.Text = resources.GetString("u_label.Text");
            // 
            // IISHostInProgress
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.DockPadding.All = 11;
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));            
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "IISHostInProgress";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);
        }
        #endregion      
    }
}
