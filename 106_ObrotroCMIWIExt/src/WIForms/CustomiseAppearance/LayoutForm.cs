/*
 * Dialog that edits the site's screen layout and, for Web Interface sites, the application-column
 * settings held in a configuration transaction. PopulateFromData copies values from the
 * transaction's UI configuration into the controls and sets which controls are enabled or visible.
 * When the dialog closes with OK, ValidateInput gates UpdateConfiguration, which writes the
 * control values back. The site type read from the transaction decides which UI configuration
 * interface is used and whether the icon and customisation controls apply.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Util;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.UI;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance
{
    public class LayoutForm : BasicForm
    {
        /// <summary>
        /// Upper bound for the column spin box; the constructor taking a transaction sets the lower
        /// bound to 1.
        /// </summary>
        private const int MaxColumn = 300;

        /// <summary>
        /// Source of the site type and of both UI configurations. Only the constructor taking a
        /// transaction assigns it.
        /// </summary>
        private ITransaction m_configTransaction;

        private System.Windows.Forms.FlowLayoutPanel u_bodyPanel;
        protected GroupBox u_layoutGroup;
        private Label u_screenLabel;
        private ComboBox u_screenCombo;
        private CheckBox u_customScreen;
        private GroupBox u_iconsGroup;
        private CheckBox u_customIconNumCheckbox;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_iconNumValue;
        private Label u_colLabel;

        private System.ComponentModel.IContainer components;

        public LayoutForm()
        {
            InitializeComponent();

            MaintainAccessibility();
        }

        public LayoutForm(ITransaction configTransaction)
        {
            InitializeComponent();

            MaintainAccessibility();

            m_configTransaction = configTransaction;

            // These limits are also the clamp range PopulateFromData applies to the stored column
            // count.
            u_iconNumValue.Minimum = 1;
            u_iconNumValue.Maximum = MaxColumn;
        }

        /// <summary>
        /// The combo is cleared and refilled on each call, so repeated calls do not duplicate its
        /// items.
        /// </summary>
        protected internal virtual void PopulateFromData()
        {
            u_screenCombo.Items.Clear();

            u_screenCombo.Items.Add(UILayout.Normal);
            u_screenCombo.Items.Add(UILayout.Compact);
            u_screenCombo.Items.Add(UILayout.Auto);
            // Selection matches by reference, because FromLayoutType returns the same static
            // instance that was just added. Any layout value other than Compact or Normal selects
            // Auto.
            u_screenCombo.SelectedItem = UILayout.FromLayoutType(UIConfig.SiteLayout);

            if (Type == SiteType.WebInterface)
            {
                IWIUIConfiguration wiUIConfig = UIConfig as IWIUIConfiguration;
                u_customScreen.Checked = wiUIConfig.AllowCustomizeLayout;

                // Out-of-range stored values are clamped before assignment, so 0 shows as 1 and
                // 500 as 300. The spin box is only ever given a number inside its range.
                decimal numAppColumns = wiUIConfig.NumAppColumns;
                if (numAppColumns < u_iconNumValue.Minimum)
                {
                    u_iconNumValue.Value = u_iconNumValue.Minimum;
                }
                else if (numAppColumns > u_iconNumValue.Maximum)
                {
                    u_iconNumValue.Value = u_iconNumValue.Maximum;
                }
                else
                {
                    u_iconNumValue.Value = numAppColumns;
                }
                u_customIconNumCheckbox.Checked = wiUIConfig.AllowCustomizeAppColumns;
            }

            UpdateControlStates();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: both group boxes sit in the flow panel, and their texts, sizes and
        /// positions come from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutForm));
            this.u_bodyPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_layoutGroup = new System.Windows.Forms.GroupBox();
            this.u_screenLabel = new System.Windows.Forms.Label();
            this.u_screenCombo = new System.Windows.Forms.ComboBox();
            this.u_customScreen = new System.Windows.Forms.CheckBox();
            this.u_iconsGroup = new System.Windows.Forms.GroupBox();
            this.u_customIconNumCheckbox = new System.Windows.Forms.CheckBox();
            this.u_iconNumValue = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_colLabel = new System.Windows.Forms.Label();
            this.u_bodyPanel.SuspendLayout();
            this.u_layoutGroup.SuspendLayout();
            this.u_iconsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_iconNumValue)).BeginInit();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_bodyPanel
            // 
            resources.ApplyResources(this.u_bodyPanel, "u_bodyPanel");
            this.u_bodyPanel.Controls.Add(this.u_layoutGroup);
            this.u_bodyPanel.Controls.Add(this.u_iconsGroup);
            this.u_bodyPanel.Name = "u_bodyPanel";
            // 
            // u_layoutGroup
            // 
            this.u_layoutGroup.Controls.Add(this.u_screenLabel);
            this.u_layoutGroup.Controls.Add(this.u_screenCombo);
            this.u_layoutGroup.Controls.Add(this.u_customScreen);
            resources.ApplyResources(this.u_layoutGroup, "u_layoutGroup");
            this.u_layoutGroup.Name = "u_layoutGroup";
            this.u_layoutGroup.TabStop = false;
            // 
            // u_screenLabel
            // 
            resources.ApplyResources(this.u_screenLabel, "u_screenLabel");
            this.u_screenLabel.Name = "u_screenLabel";
            // 
            // u_screenCombo
            // 
            resources.ApplyResources(this.u_screenCombo, "u_screenCombo");
            this.u_screenCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_screenCombo.Name = "u_screenCombo";
            // 
            // u_customScreen
            // 
            resources.ApplyResources(this.u_customScreen, "u_customScreen");
            this.u_customScreen.Name = "u_customScreen";
            this.u_customScreen.UseVisualStyleBackColor = true;
            // 
            // u_iconsGroup
            // 
            this.u_iconsGroup.Controls.Add(this.u_customIconNumCheckbox);
            this.u_iconsGroup.Controls.Add(this.u_iconNumValue);
            this.u_iconsGroup.Controls.Add(this.u_colLabel);
            resources.ApplyResources(this.u_iconsGroup, "u_iconsGroup");
            this.u_iconsGroup.Name = "u_iconsGroup";
            this.u_iconsGroup.TabStop = false;
            // 
            // u_customIconNumCheckbox
            // 
            resources.ApplyResources(this.u_customIconNumCheckbox, "u_customIconNumCheckbox");
            this.u_customIconNumCheckbox.Name = "u_customIconNumCheckbox";
            this.u_customIconNumCheckbox.UseVisualStyleBackColor = true;
            // 
            // u_iconNumValue
            // 
            resources.ApplyResources(this.u_iconNumValue, "u_iconNumValue");
            this.u_iconNumValue.CtxAccessibilityName = "";
            this.u_iconNumValue.Name = "u_iconNumValue";
            // 
            // u_colLabel
            // 
            resources.ApplyResources(this.u_colLabel, "u_colLabel");
            this.u_colLabel.Name = "u_colLabel";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_bodyPanel);
            this.u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.defaultPage);
            this.Name = "LayoutForm";
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.Controls.SetChildIndex(this.u_bodyPanel, 0);
            this.u_bodyPanel.ResumeLayout(false);
            this.u_layoutGroup.ResumeLayout(false);
            this.u_layoutGroup.PerformLayout();
            this.u_iconsGroup.ResumeLayout(false);
            this.u_iconsGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_iconNumValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Copies the label captions, trimmed by UIStringsHelper, into the accessible names of the
        /// combo and the spin box. It must run after InitializeComponent has applied the resource
        /// texts to the labels.
        /// </summary>
        protected void MaintainAccessibility()
        {
            u_screenCombo.AccessibleName = UIStringsHelper.TrimAccessibleName(u_screenLabel.Text);
            u_iconNumValue.AccessibleName = UIStringsHelper.TrimAccessibleName(u_colLabel.Text);
        }

        #endregion

        /// <summary>
        /// Always accepts in this class; a derived form can override it to keep the dialog open.
        /// </summary>
        protected virtual bool ValidateInput()
        {
            bool result = true;

            return result;
        }

        /// <summary>
        /// Writes the selected layout for every site type, while the three Web Interface values are
        /// written only for that type. The decimal spin value is cast to int.
        /// </summary>
        private void UpdateConfiguration()
        {
            UILayout entry = (UILayout)u_screenCombo.SelectedItem;
            UIConfig.SiteLayout = entry.Layout;

            if (Type == SiteType.WebInterface)
            {
                IWIUIConfiguration wiUIConfig = (IWIUIConfiguration)UIConfig;
                wiUIConfig.AllowCustomizeLayout = u_customScreen.Checked;
                wiUIConfig.NumAppColumns = (int)u_iconNumValue.Value;
                wiUIConfig.AllowCustomizeAppColumns = u_customIconNumCheckbox.Checked;
            }
        }

        /// <summary>
        /// For Web Interface sites, the two "allow customize" check boxes are enabled only when the
        /// site allows customizing settings. For other types, the custom-screen check box and the
        /// whole icons group are hidden.
        /// </summary>
        private void UpdateControlStates()
        {
            if (Type == SiteType.WebInterface)
            {
                bool customizableSettings = ((IWIConfiguration)m_configTransaction.Configuration).AllowCustomizeSettings;

                u_customScreen.Enabled = customizableSettings;
                u_customIconNumCheckbox.Enabled = customizableSettings; 
            }
            else
            {
                u_customScreen.Visible = false;
                u_iconsGroup.Visible = false;
            }
        }

        /// <summary>
        /// Returns null for any site type other than WebInterface and MetaFrameWeb.
        /// </summary>
        private IUIConfiguration UIConfig
        {
            get
            {
                IUIConfiguration config = null;
                if (Type == SiteType.WebInterface)
                {
                    config = ((IWIConfiguration)m_configTransaction.Configuration).UIConfiguration;
                }
                else if (Type == SiteType.MetaFrameWeb)
                {
                    config = ((IMCMConfiguration)m_configTransaction.Configuration).UIConfiguration;
                }

                return config;
            }
        }

        private SiteType Type
        {
            get
            {
                return m_configTransaction.Configuration.Type;
            }
        }

        /// <summary>
        /// Only an OK close is checked. Invalid input cancels the close and leaves the
        /// configuration untouched, while any other dialog result closes without writing anything.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            if (DialogResult == DialogResult.OK)
            {
                bool valid = ValidateInput();
                e.Cancel = !valid;
                if (valid)
                    UpdateConfiguration();
            }
        }
    }
}
