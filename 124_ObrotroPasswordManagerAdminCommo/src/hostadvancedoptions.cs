/*
 * A page for editing a host page's advanced options: a delay, a pre-key string and whether to use
 * Alt+Tab. The constructor copies these from the IHostPage into the controls, and PageValidate
 * writes them back on Ok or Undefined navigation. Alt+Tab is refused if any field has keys after
 * it, pre-keys are not blank, or the control order is not the default. Layout and text come from
 * resources.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.PasswordManager.Admin.CommonControls.Helpers;
using Obrotro.PasswordManager.Admin.CommonUI.Wizard;
using Obrotro.PasswordManager.Admin.Entities;

namespace Obrotro.PasswordManager.Admin.CommonUI
{
	/// <summary>
	/// Summary description for HostAdvancedOptions.
	/// </summary>
    public class HostAdvancedOptions : PageBase
    {
        private Label labelDelay;
        private TextBox txtPreKeys;
        private Label labelPreKeys;
        private GroupBox groupBox1;
        /// <summary>
        /// The object that both fills the controls and receives the edited values.
        /// </summary>
        private IHostPage hostPage;
        private CheckBox chkBoxUseAlt;
        private CommonControls.NumberOnlyUpDown numberOnlyUpDownDelay;
        private LinkLabel linkLabelKeyCode;
        private Label label1;
        private Label label2;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private Container components = null;

        public HostAdvancedOptions(IHostPage hostPage)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Must follow InitializeComponent, which creates the group box and both labels.
            groupBox1.UpdateLabelForAccessibility(label1);
            groupBox1.UpdateLabelForAccessibility(label2);
            this.hostPage = hostPage;

            // Set values for fields
            ConfigurePage(hostPage);
        }

        /// <summary>
        /// Set initialize values for host page.
        /// </summary>
        private void ConfigurePage(IHostPage hostPage)
        {
            // The control's Maximum is int.MaxValue, so the value read back in PageValidate always
            // fits Convert.ToInt32.
            numberOnlyUpDownDelay.Value = hostPage.DelayField;
            txtPreKeys.Text = hostPage.PreKey;
            chkBoxUseAlt.Checked = hostPage.UseAltTab;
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
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.Resources.ResourceManager resources=new System.Resources.ResourceManager(typeof(Obrotro.PasswordManager.Admin.CommonUI.HostAdvancedOptions));
			this.labelDelay = new System.Windows.Forms.Label();
			this.chkBoxUseAlt = new System.Windows.Forms.CheckBox();
			this.txtPreKeys = new System.Windows.Forms.TextBox();
			this.labelPreKeys = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.numberOnlyUpDownDelay = new Obrotro.PasswordManager.Admin.CommonControls.NumberOnlyUpDown();
			this.linkLabelKeyCode = new System.Windows.Forms.LinkLabel();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numberOnlyUpDownDelay)).BeginInit();
			this.SuspendLayout();
			// 
			// labelDelay
			// 
			this.labelDelay.AccessibleDescription = resources.GetString("labelDelay.AccessibleDescription");
			this.labelDelay.AccessibleName = resources.GetString("labelDelay.AccessibleName");
			this.labelDelay.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelDelay.Anchor")));
			this.labelDelay.AutoSize = ((bool)(resources.GetObject("labelDelay.AutoSize")));
			this.labelDelay.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelDelay.Dock")));
			this.labelDelay.Enabled = ((bool)(resources.GetObject("labelDelay.Enabled")));
			this.labelDelay.Font = ((System.Drawing.Font)(resources.GetObject("labelDelay.Font")));
			this.labelDelay.Image = ((System.Drawing.Image)(resources.GetObject("labelDelay.Image")));
			this.labelDelay.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDelay.ImageAlign")));
			this.labelDelay.ImageIndex = ((int)(resources.GetObject("labelDelay.ImageIndex")));
			this.labelDelay.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelDelay.ImeMode")));
			this.labelDelay.Location = ((System.Drawing.Point)(resources.GetObject("labelDelay.Location")));
			this.labelDelay.Name = "labelDelay";
			this.labelDelay.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelDelay.RightToLeft")));
			this.labelDelay.Size = ((System.Drawing.Size)(resources.GetObject("labelDelay.Size")));
			this.labelDelay.TabIndex = ((int)(resources.GetObject("labelDelay.TabIndex")));
			this.labelDelay.Text = resources.GetString("labelDelay.Text");
			this.labelDelay.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDelay.TextAlign")));
			this.labelDelay.Visible = ((bool)(resources.GetObject("labelDelay.Visible")));
			// 
			// chkBoxUseAlt
			// 
			this.chkBoxUseAlt.AccessibleDescription = resources.GetString("chkBoxUseAlt.AccessibleDescription");
			this.chkBoxUseAlt.AccessibleName = resources.GetString("chkBoxUseAlt.AccessibleName");
			this.chkBoxUseAlt.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkBoxUseAlt.Anchor")));
			this.chkBoxUseAlt.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkBoxUseAlt.Appearance")));
			this.chkBoxUseAlt.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkBoxUseAlt.BackgroundImage")));
			this.chkBoxUseAlt.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkBoxUseAlt.CheckAlign")));
			this.chkBoxUseAlt.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkBoxUseAlt.Dock")));
			this.chkBoxUseAlt.Enabled = ((bool)(resources.GetObject("chkBoxUseAlt.Enabled")));
			this.chkBoxUseAlt.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkBoxUseAlt.FlatStyle")));
			this.chkBoxUseAlt.Font = ((System.Drawing.Font)(resources.GetObject("chkBoxUseAlt.Font")));
			this.chkBoxUseAlt.Image = ((System.Drawing.Image)(resources.GetObject("chkBoxUseAlt.Image")));
			this.chkBoxUseAlt.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkBoxUseAlt.ImageAlign")));
			this.chkBoxUseAlt.ImageIndex = ((int)(resources.GetObject("chkBoxUseAlt.ImageIndex")));
			this.chkBoxUseAlt.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkBoxUseAlt.ImeMode")));
			this.chkBoxUseAlt.Location = ((System.Drawing.Point)(resources.GetObject("chkBoxUseAlt.Location")));
			this.chkBoxUseAlt.Name = "chkBoxUseAlt";
			this.chkBoxUseAlt.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkBoxUseAlt.RightToLeft")));
			this.chkBoxUseAlt.Size = ((System.Drawing.Size)(resources.GetObject("chkBoxUseAlt.Size")));
			this.chkBoxUseAlt.TabIndex = ((int)(resources.GetObject("chkBoxUseAlt.TabIndex")));
			this.chkBoxUseAlt.Text = resources.GetString("chkBoxUseAlt.Text");
			this.chkBoxUseAlt.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkBoxUseAlt.TextAlign")));
			this.chkBoxUseAlt.Visible = ((bool)(resources.GetObject("chkBoxUseAlt.Visible")));
			// 
			// txtPreKeys
			// 
			this.txtPreKeys.AccessibleDescription = resources.GetString("txtPreKeys.AccessibleDescription");
			this.txtPreKeys.AccessibleName = resources.GetString("txtPreKeys.AccessibleName");
			this.txtPreKeys.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtPreKeys.Anchor")));
			this.txtPreKeys.AutoSize = ((bool)(resources.GetObject("txtPreKeys.AutoSize")));
			this.txtPreKeys.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtPreKeys.BackgroundImage")));
			this.txtPreKeys.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtPreKeys.Dock")));
			this.txtPreKeys.Enabled = ((bool)(resources.GetObject("txtPreKeys.Enabled")));
			this.txtPreKeys.Font = ((System.Drawing.Font)(resources.GetObject("txtPreKeys.Font")));
			this.txtPreKeys.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtPreKeys.ImeMode")));
			this.txtPreKeys.Location = ((System.Drawing.Point)(resources.GetObject("txtPreKeys.Location")));
			this.txtPreKeys.MaxLength = ((int)(resources.GetObject("txtPreKeys.MaxLength")));
			this.txtPreKeys.Multiline = ((bool)(resources.GetObject("txtPreKeys.Multiline")));
			this.txtPreKeys.Name = "txtPreKeys";
			this.txtPreKeys.PasswordChar = ((char)(resources.GetObject("txtPreKeys.PasswordChar")));
			this.txtPreKeys.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtPreKeys.RightToLeft")));
			this.txtPreKeys.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtPreKeys.ScrollBars")));
			this.txtPreKeys.Size = ((System.Drawing.Size)(resources.GetObject("txtPreKeys.Size")));
			this.txtPreKeys.TabIndex = ((int)(resources.GetObject("txtPreKeys.TabIndex")));
			this.txtPreKeys.Text = resources.GetString("txtPreKeys.Text");
			this.txtPreKeys.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtPreKeys.TextAlign")));
			this.txtPreKeys.Visible = ((bool)(resources.GetObject("txtPreKeys.Visible")));
			this.txtPreKeys.WordWrap = ((bool)(resources.GetObject("txtPreKeys.WordWrap")));
			// 
			// labelPreKeys
			// 
			this.labelPreKeys.AccessibleDescription = resources.GetString("labelPreKeys.AccessibleDescription");
			this.labelPreKeys.AccessibleName = resources.GetString("labelPreKeys.AccessibleName");
			this.labelPreKeys.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelPreKeys.Anchor")));
			this.labelPreKeys.AutoSize = ((bool)(resources.GetObject("labelPreKeys.AutoSize")));
			this.labelPreKeys.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelPreKeys.Dock")));
			this.labelPreKeys.Enabled = ((bool)(resources.GetObject("labelPreKeys.Enabled")));
			this.labelPreKeys.Font = ((System.Drawing.Font)(resources.GetObject("labelPreKeys.Font")));
			this.labelPreKeys.Image = ((System.Drawing.Image)(resources.GetObject("labelPreKeys.Image")));
			this.labelPreKeys.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPreKeys.ImageAlign")));
			this.labelPreKeys.ImageIndex = ((int)(resources.GetObject("labelPreKeys.ImageIndex")));
			this.labelPreKeys.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelPreKeys.ImeMode")));
			this.labelPreKeys.Location = ((System.Drawing.Point)(resources.GetObject("labelPreKeys.Location")));
			this.labelPreKeys.Name = "labelPreKeys";
			this.labelPreKeys.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelPreKeys.RightToLeft")));
			this.labelPreKeys.Size = ((System.Drawing.Size)(resources.GetObject("labelPreKeys.Size")));
			this.labelPreKeys.TabIndex = ((int)(resources.GetObject("labelPreKeys.TabIndex")));
			this.labelPreKeys.Text = resources.GetString("labelPreKeys.Text");
			this.labelPreKeys.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPreKeys.TextAlign")));
			this.labelPreKeys.Visible = ((bool)(resources.GetObject("labelPreKeys.Visible")));
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = resources.GetString("groupBox1.AccessibleDescription");
			this.groupBox1.AccessibleName = resources.GetString("groupBox1.AccessibleName");
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox1.Anchor")));
			this.groupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox1.BackgroundImage")));
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.numberOnlyUpDownDelay);
			this.groupBox1.Controls.Add(this.labelDelay);
			this.groupBox1.Controls.Add(this.chkBoxUseAlt);
			this.groupBox1.Controls.Add(this.txtPreKeys);
			this.groupBox1.Controls.Add(this.labelPreKeys);
			this.groupBox1.Controls.Add(this.linkLabelKeyCode);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox1.Dock")));
			this.groupBox1.Enabled = ((bool)(resources.GetObject("groupBox1.Enabled")));
			this.groupBox1.Font = ((System.Drawing.Font)(resources.GetObject("groupBox1.Font")));
			this.groupBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox1.ImeMode")));
			this.groupBox1.Location = ((System.Drawing.Point)(resources.GetObject("groupBox1.Location")));
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox1.RightToLeft")));
			this.groupBox1.Size = ((System.Drawing.Size)(resources.GetObject("groupBox1.Size")));
			this.groupBox1.TabIndex = ((int)(resources.GetObject("groupBox1.TabIndex")));
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = resources.GetString("groupBox1.Text");
			this.groupBox1.Visible = ((bool)(resources.GetObject("groupBox1.Visible")));
			// 
			// label1
			// 
			this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
			this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
			this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
			this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
			this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
			this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
			this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
			this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
			this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
			this.label1.Name = "label1";
			this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
			this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
			this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
			this.label1.Text = resources.GetString("label1.Text");
			this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
			// 
			// numberOnlyUpDownDelay
			// 
			this.numberOnlyUpDownDelay.AccessibleDescription = resources.GetString("numberOnlyUpDownDelay.AccessibleDescription");
			this.numberOnlyUpDownDelay.AccessibleName = resources.GetString("numberOnlyUpDownDelay.AccessibleName");
			this.numberOnlyUpDownDelay.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numberOnlyUpDownDelay.Anchor")));
			this.numberOnlyUpDownDelay.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numberOnlyUpDownDelay.Dock")));
			this.numberOnlyUpDownDelay.Enabled = ((bool)(resources.GetObject("numberOnlyUpDownDelay.Enabled")));
			this.numberOnlyUpDownDelay.Font = ((System.Drawing.Font)(resources.GetObject("numberOnlyUpDownDelay.Font")));
			this.numberOnlyUpDownDelay.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numberOnlyUpDownDelay.ImeMode")));
			this.numberOnlyUpDownDelay.Location = ((System.Drawing.Point)(resources.GetObject("numberOnlyUpDownDelay.Location")));
			this.numberOnlyUpDownDelay.Maximum = new decimal(new int[] {
																		   2147483647,
																		   0,
																		   0,
																		   0});
			this.numberOnlyUpDownDelay.Name = "numberOnlyUpDownDelay";
			this.numberOnlyUpDownDelay.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numberOnlyUpDownDelay.RightToLeft")));
			this.numberOnlyUpDownDelay.Size = ((System.Drawing.Size)(resources.GetObject("numberOnlyUpDownDelay.Size")));
			this.numberOnlyUpDownDelay.TabIndex = ((int)(resources.GetObject("numberOnlyUpDownDelay.TabIndex")));
			this.numberOnlyUpDownDelay.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numberOnlyUpDownDelay.TextAlign")));
			this.numberOnlyUpDownDelay.ThousandsSeparator = ((bool)(resources.GetObject("numberOnlyUpDownDelay.ThousandsSeparator")));
			this.numberOnlyUpDownDelay.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numberOnlyUpDownDelay.UpDownAlign")));
			this.numberOnlyUpDownDelay.Visible = ((bool)(resources.GetObject("numberOnlyUpDownDelay.Visible")));
			// 
			// linkLabelKeyCode
			// 
			this.linkLabelKeyCode.AccessibleDescription = resources.GetString("linkLabelKeyCode.AccessibleDescription");
			this.linkLabelKeyCode.AccessibleName = resources.GetString("linkLabelKeyCode.AccessibleName");
			this.linkLabelKeyCode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkLabelKeyCode.Anchor")));
			this.linkLabelKeyCode.AutoSize = ((bool)(resources.GetObject("linkLabelKeyCode.AutoSize")));
			this.linkLabelKeyCode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkLabelKeyCode.Dock")));
			this.linkLabelKeyCode.Enabled = ((bool)(resources.GetObject("linkLabelKeyCode.Enabled")));
			this.linkLabelKeyCode.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelKeyCode.Font")));
			this.linkLabelKeyCode.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelKeyCode.Image")));
			this.linkLabelKeyCode.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelKeyCode.ImageAlign")));
			this.linkLabelKeyCode.ImageIndex = ((int)(resources.GetObject("linkLabelKeyCode.ImageIndex")));
			this.linkLabelKeyCode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkLabelKeyCode.ImeMode")));
			this.linkLabelKeyCode.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkLabelKeyCode.LinkArea")));
			this.linkLabelKeyCode.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelKeyCode.Location")));
			this.linkLabelKeyCode.Name = "linkLabelKeyCode";
			this.linkLabelKeyCode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkLabelKeyCode.RightToLeft")));
			this.linkLabelKeyCode.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelKeyCode.Size")));
			this.linkLabelKeyCode.TabIndex = ((int)(resources.GetObject("linkLabelKeyCode.TabIndex")));
			this.linkLabelKeyCode.TabStop = true;
			this.linkLabelKeyCode.Text = resources.GetString("linkLabelKeyCode.Text");
			this.linkLabelKeyCode.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelKeyCode.TextAlign")));
			this.linkLabelKeyCode.Visible = ((bool)(resources.GetObject("linkLabelKeyCode.Visible")));
			this.linkLabelKeyCode.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelKeyCode_LinkClicked);
			// 
			// label2
			// 
			this.label2.AccessibleDescription = resources.GetString("label2.AccessibleDescription");
			this.label2.AccessibleName = resources.GetString("label2.AccessibleName");
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label2.Anchor")));
			this.label2.AutoSize = ((bool)(resources.GetObject("label2.AutoSize")));
			this.label2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label2.Dock")));
			this.label2.Enabled = ((bool)(resources.GetObject("label2.Enabled")));
			this.label2.Font = ((System.Drawing.Font)(resources.GetObject("label2.Font")));
			this.label2.Image = ((System.Drawing.Image)(resources.GetObject("label2.Image")));
			this.label2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.ImageAlign")));
			this.label2.ImageIndex = ((int)(resources.GetObject("label2.ImageIndex")));
			this.label2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label2.ImeMode")));
			this.label2.Location = ((System.Drawing.Point)(resources.GetObject("label2.Location")));
			this.label2.Name = "label2";
			this.label2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label2.RightToLeft")));
			this.label2.Size = ((System.Drawing.Size)(resources.GetObject("label2.Size")));
			this.label2.TabIndex = ((int)(resources.GetObject("label2.TabIndex")));
			this.label2.Text = resources.GetString("label2.Text");
			this.label2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.TextAlign")));
			this.label2.Visible = ((bool)(resources.GetObject("label2.Visible")));
			// 
			// HostAdvancedOptions
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.groupBox1);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "HostAdvancedOptions";
			this.ParentSize = Obrotro.PasswordManager.Admin.CommonUI.Wizard.EditorSize.Large;
			this.PropertyPageDescription = resources.GetString("$this.PropertyPageDescription");
			this.PropertyPageTitle = resources.GetString("$this.PropertyPageTitle");
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.WizardHeaderDescription = resources.GetString("$this.WizardHeaderDescription");
			this.WizardPageDescription = resources.GetString("$this.WizardPageDescription");
			this.WizardPageTitle = resources.GetString("$this.WizardPageTitle");
			this.WizardStepCaption = resources.GetString("$this.WizardStepCaption");
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numberOnlyUpDownDelay)).EndInit();
			this.ResumeLayout(false);

        }
        #endregion

        public override bool PageValidate(EditorNavigation navigation)
        {
            if (navigation == EditorNavigation.Ok || navigation == EditorNavigation.Undefined)
            {
                // A null field list is replaced by an empty HostFieldList so the Alt+Tab checks
                // below never dereference null.
                IHostFieldList fields = hostPage.Fields != null ? hostPage.Fields : new HostFieldList();
                if (chkBoxUseAlt.Checked)
                {
                    // If any of the fields have keys after, or if pre keys text is not empty, or if control order is not default,
                    // disallow use of Alt+Tab.
                    if (fields.HasKeysAfter || txtPreKeys.Text.Trim().Length > 0 || !fields.IsDefaultControlOrder())
                    {
                        // Returns false before any value is written back, so hostPage keeps its
                        // previous settings and focus returns to the checkbox.
                        Obrotro.PasswordManager.Admin.CommonUI.Helpers.Display.Error("HostFormUseAltTabCannotBeUsed");
                        chkBoxUseAlt.Focus();
                        return false;
                    }
                }
                // The decimal value converts to int: 250 becomes 250.
                hostPage.DelayField = Convert.ToInt32(numberOnlyUpDownDelay.Value);
                // Trimmed the same way as the check above, so "  x " is stored as "x".
                hostPage.PreKey = txtPreKeys.Text.Trim();
                hostPage.UseAltTab = chkBoxUseAlt.Checked;
            }
            // Other navigation values skip the checks and the write-back and go straight to the
            // base validation.
            return base.PageValidate(navigation);
        }

        private void linkLabelKeyCode_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            Utilities.ShowVirtualKeyCodeHelp(this);
        }
    }
}
