/*
 * Edits a domain by reusing AddDomainForm with the same domain list and domain, then replacing the
 * form's title, description, size and docking padding of 11 on each side with values read from
 * this class's own resources.
 */
using System.ComponentModel;

using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.AddEditForms
{
    /// <summary>
    /// A dialog for editing Domains.
    /// </summary>
    public class EditDomainForm : AddDomainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EditDomainForm()
        {
            // Required designer variable.
            InitializeComponent();
        }

        /// <summary>
        /// Constructs an instance using the specified data.
        /// </summary>
        /// <param name="allDomains">A StringCollection of Domains previously configured for a -JSP node.</param>
        /// <param name="domain">Domain to be modified.</param>
        public EditDomainForm(System.Collections.Specialized.StringCollection allDomains, string domain)
            : base(allDomains, domain)
        {
            // Runs after the base constructor has finished, so values set here replace any the
            // base gave the same properties.
            InitializeComponent();
        }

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

        /// <summary>
        /// Each property is read by its "$this." key, so every key cast to a value type must exist
        /// in the resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EditDomainForm));
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            this.u_bottomPanel.DockPadding.Top = 11;
            this.u_bottomPanel.Name = "u_bottomPanel";
            // 
            // EditDomainForm
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.DockPadding.Bottom = 11;
            this.DockPadding.Left = 11;
            this.DockPadding.Right = 11;
            this.DockPadding.Top = 11;
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormDescription = resources.GetString("$this.FormDescription");
            this.FormTitle = resources.GetString("$this.FormTitle");
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "EditDomainForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);

        }
 
    }
}
