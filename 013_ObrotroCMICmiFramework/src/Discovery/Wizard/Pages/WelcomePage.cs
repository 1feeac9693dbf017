/*
 * A wizard welcome page showing a message and a skip checkbox. The constructor seeds the checkbox
 * from the caller's flag. Leaving the page in any direction stores the checkbox state in the
 * framework's discovery settings under "SkipWizardWelcomePage".
 */
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiFramework;

namespace Obrotro.CMI.CmiFramework.Discovery.Wizard.Pages
{
    internal class WelcomePage : Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PageBase
    {
        private CmiFramework m_framework;
        private Obrotro.WinFormsControls.Forms.TLabel u_welcomeMesage;
        private System.Windows.Forms.CheckBox u_skipWelcome;
        private System.ComponentModel.Container components = null;

        public WelcomePage(CmiFramework framework, bool skip)
        {
            InitializeComponent();

            m_framework = framework;

            u_skipWelcome.Checked = skip;
        }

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

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WelcomePage));
            this.u_welcomeMesage = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_skipWelcome = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // u_welcomeMesage
            // 
            this.u_welcomeMesage.AccessibleDescription = resources.GetString("u_welcomeMesage.AccessibleDescription");
            this.u_welcomeMesage.AccessibleName = resources.GetString("u_welcomeMesage.AccessibleName");
            this.u_welcomeMesage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_welcomeMesage.Anchor")));
            this.u_welcomeMesage.AutoScroll = ((bool)(resources.GetObject("u_welcomeMesage.AutoScroll")));
            this.u_welcomeMesage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_welcomeMesage.AutoScrollMargin")));
            this.u_welcomeMesage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_welcomeMesage.AutoScrollMinSize")));
            this.u_welcomeMesage.BackColor = System.Drawing.SystemColors.Control;
            this.u_welcomeMesage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_welcomeMesage.BackgroundImage")));
            this.u_welcomeMesage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_welcomeMesage.Dock")));
            this.u_welcomeMesage.Enabled = ((bool)(resources.GetObject("u_welcomeMesage.Enabled")));
            this.u_welcomeMesage.Font = ((System.Drawing.Font)(resources.GetObject("u_welcomeMesage.Font")));
            this.u_welcomeMesage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_welcomeMesage.ImeMode")));
            this.u_welcomeMesage.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_welcomeMesage.Location = ((System.Drawing.Point)(resources.GetObject("u_welcomeMesage.Location")));
            this.u_welcomeMesage.MultiLine = true;
            this.u_welcomeMesage.Name = "u_welcomeMesage";
            this.u_welcomeMesage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_welcomeMesage.RightToLeft")));
            this.u_welcomeMesage.Size = ((System.Drawing.Size)(resources.GetObject("u_welcomeMesage.Size")));
            this.u_welcomeMesage.TabIndex = ((int)(resources.GetObject("u_welcomeMesage.TabIndex")));
            this.u_welcomeMesage.TruncatedToolTipText = resources.GetString("u_welcomeMesage.TruncatedToolTipText");
            this.u_welcomeMesage.UnTruncatedToolTipText = resources.GetString("u_welcomeMesage.UnTruncatedToolTipText");
            this.u_welcomeMesage.UText = resources.GetString("u_welcomeMesage.UText");
            this.u_welcomeMesage.Visible = ((bool)(resources.GetObject("u_welcomeMesage.Visible")));
            // 
            // u_skipWelcome
            // 
            this.u_skipWelcome.AccessibleDescription = resources.GetString("u_skipWelcome.AccessibleDescription");
            this.u_skipWelcome.AccessibleName = resources.GetString("u_skipWelcome.AccessibleName");
            this.u_skipWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_skipWelcome.Anchor")));
            this.u_skipWelcome.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("u_skipWelcome.Appearance")));
            this.u_skipWelcome.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_skipWelcome.BackgroundImage")));
            this.u_skipWelcome.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_skipWelcome.CheckAlign")));
            this.u_skipWelcome.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_skipWelcome.Dock")));
            this.u_skipWelcome.Enabled = ((bool)(resources.GetObject("u_skipWelcome.Enabled")));
            this.u_skipWelcome.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_skipWelcome.FlatStyle")));
            this.u_skipWelcome.Font = ((System.Drawing.Font)(resources.GetObject("u_skipWelcome.Font")));
            this.u_skipWelcome.Image = ((System.Drawing.Image)(resources.GetObject("u_skipWelcome.Image")));
            this.u_skipWelcome.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_skipWelcome.ImageAlign")));
            this.u_skipWelcome.ImageIndex = ((int)(resources.GetObject("u_skipWelcome.ImageIndex")));
            this.u_skipWelcome.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_skipWelcome.ImeMode")));
            this.u_skipWelcome.Location = ((System.Drawing.Point)(resources.GetObject("u_skipWelcome.Location")));
            this.u_skipWelcome.Name = "u_skipWelcome";
            this.u_skipWelcome.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_skipWelcome.RightToLeft")));
            this.u_skipWelcome.Size = ((System.Drawing.Size)(resources.GetObject("u_skipWelcome.Size")));
            this.u_skipWelcome.TabIndex = ((int)(resources.GetObject("u_skipWelcome.TabIndex")));
            this.u_skipWelcome.Text = resources.GetString("u_skipWelcome.Text");
            this.u_skipWelcome.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_skipWelcome.TextAlign")));
            this.u_skipWelcome.Visible = ((bool)(resources.GetObject("u_skipWelcome.Visible")));
            // 
            // WelcomePage
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.u_skipWelcome);
            this.Controls.Add(this.u_welcomeMesage);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "WelcomePage";
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.Large;
            this.PropertyPageDescription = resources.GetString("$this.PropertyPageDescription");
            this.PropertyPageTitle = resources.GetString("$this.PropertyPageTitle");
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.WizardHeaderDescription = resources.GetString("$this.WizardHeaderDescription");
            this.WizardPageDescription = resources.GetString("$this.WizardPageDescription");
            this.WizardPageTitle = resources.GetString("$this.WizardPageTitle");
            this.WizardStepCaption = resources.GetString("$this.WizardStepCaption");
            this.ResumeLayout(false);
        }

        public override bool PageValidate(EditorNavigation activationMode)
        {
            // The settings are shared, so the write is made under their SyncRoot lock. The page
            // never blocks navigation.
            lock (m_framework.DiscoverySettings.SyncRoot)
            {
                m_framework.DiscoverySettings["SkipWizardWelcomePage"] = this.u_skipWelcome.Checked;
            }

            return true;
        }
    }
}
