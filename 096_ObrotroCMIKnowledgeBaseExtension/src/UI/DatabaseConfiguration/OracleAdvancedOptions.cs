/*
 * Lets the user edit the advanced Oracle connection options: a Unicode yes/no choice, plus
 * connection pooling with minimum and maximum pool size, connection lifetime and an enlist yes/no
 * choice. The public constructor stores the options object and fills the two yes/no combo boxes.
 * On Load the controls are set from the options. From then on, each control's change handler
 * writes straight back into the options, so there is no separate apply step. The pool-size
 * handlers keep the minimum from exceeding the maximum, and the pooling check box enables or
 * disables the four pooling controls. Host code can subscribe to AnythingChanged to hear about any
 * edit.
 */
#region Using

using System;
using System.Text;

using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Resources;

using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

#endregion

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration
{
    internal class OracleAdvancedOptions : UserControl
    {
        /// <summary>
        /// The public constructor chains to this one, so the designer-built controls exist before
        /// it adds items to them.
        /// </summary>
        protected OracleAdvancedOptions()
        {
            InitializeComponent();
        }

        public OracleAdvancedOptions(Types.OracleAdvancedOptions options)
            : this()
        {
            this.m_Options = options;

            this.m_Yes = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$Yes");
            this.m_No = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$No");

            // Yes must be added before No: Load and both combo handlers treat index 0 as true and
            // index 1 as false.
            u_UnicodeComboBox.Items.Add(m_Yes);
            u_UnicodeComboBox.Items.Add(m_No);

            u_enlistComboBox.Items.Add(m_Yes);
            u_enlistComboBox.Items.Add(m_No);
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OracleAdvancedOptions));
            this.u_connectionPoolingGroup = new System.Windows.Forms.GroupBox();
            this.u_enlistComboBox = new System.Windows.Forms.ComboBox();
            this.u_enlistLbl = new System.Windows.Forms.Label();
            this.u_secondsLbl = new System.Windows.Forms.Label();
            this.u_connectionLifeTimeControl = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_connectionLifeTimeLbl = new System.Windows.Forms.Label();
            this.u_maxPoolSizeControl = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_maxPoolSizeLbl = new System.Windows.Forms.Label();
            this.u_minPoolSizeControl = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_minPoolSizeLbl = new System.Windows.Forms.Label();
            this.u_PoolingCheckBox = new System.Windows.Forms.CheckBox();
            this.u_oracleConnOptions = new System.Windows.Forms.GroupBox();
            this.u_UnicodeComboBox = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.u_connectionPoolingGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_connectionLifeTimeControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_maxPoolSizeControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_minPoolSizeControl)).BeginInit();
            this.u_oracleConnOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_connectionPoolingGroup
            // 
            this.u_connectionPoolingGroup.AccessibleDescription = resources.GetString("u_connectionPoolingGroup.AccessibleDescription");
            this.u_connectionPoolingGroup.AccessibleName = resources.GetString("u_connectionPoolingGroup.AccessibleName");
            this.u_connectionPoolingGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_connectionPoolingGroup.Anchor")));
            this.u_connectionPoolingGroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_connectionPoolingGroup.BackgroundImage")));
            this.u_connectionPoolingGroup.Controls.Add(this.u_enlistComboBox);
            this.u_connectionPoolingGroup.Controls.Add(this.u_enlistLbl);
            this.u_connectionPoolingGroup.Controls.Add(this.u_secondsLbl);
            this.u_connectionPoolingGroup.Controls.Add(this.u_connectionLifeTimeControl);
            this.u_connectionPoolingGroup.Controls.Add(this.u_connectionLifeTimeLbl);
            this.u_connectionPoolingGroup.Controls.Add(this.u_maxPoolSizeControl);
            this.u_connectionPoolingGroup.Controls.Add(this.u_maxPoolSizeLbl);
            this.u_connectionPoolingGroup.Controls.Add(this.u_minPoolSizeControl);
            this.u_connectionPoolingGroup.Controls.Add(this.u_minPoolSizeLbl);
            this.u_connectionPoolingGroup.Controls.Add(this.u_PoolingCheckBox);
            this.u_connectionPoolingGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_connectionPoolingGroup.Dock")));
            this.u_connectionPoolingGroup.Enabled = ((bool)(resources.GetObject("u_connectionPoolingGroup.Enabled")));
            this.u_connectionPoolingGroup.Font = ((System.Drawing.Font)(resources.GetObject("u_connectionPoolingGroup.Font")));
            this.u_connectionPoolingGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_connectionPoolingGroup.ImeMode")));
            this.u_connectionPoolingGroup.Location = ((System.Drawing.Point)(resources.GetObject("u_connectionPoolingGroup.Location")));
            this.u_connectionPoolingGroup.Name = "u_connectionPoolingGroup";
            this.u_connectionPoolingGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_connectionPoolingGroup.RightToLeft")));
            this.u_connectionPoolingGroup.Size = ((System.Drawing.Size)(resources.GetObject("u_connectionPoolingGroup.Size")));
            this.u_connectionPoolingGroup.TabIndex = ((int)(resources.GetObject("u_connectionPoolingGroup.TabIndex")));
            this.u_connectionPoolingGroup.TabStop = false;
            this.u_connectionPoolingGroup.Text = resources.GetString("u_connectionPoolingGroup.Text");
            this.u_connectionPoolingGroup.Visible = ((bool)(resources.GetObject("u_connectionPoolingGroup.Visible")));
            // 
            // u_enlistComboBox
            // 
            this.u_enlistComboBox.AccessibleDescription = resources.GetString("u_enlistComboBox.AccessibleDescription");
            this.u_enlistComboBox.AccessibleName = resources.GetString("u_enlistComboBox.AccessibleName");
            this.u_enlistComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_enlistComboBox.Anchor")));
            this.u_enlistComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_enlistComboBox.BackgroundImage")));
            this.u_enlistComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_enlistComboBox.Dock")));
            this.u_enlistComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_enlistComboBox.Enabled = ((bool)(resources.GetObject("u_enlistComboBox.Enabled")));
            this.u_enlistComboBox.Font = ((System.Drawing.Font)(resources.GetObject("u_enlistComboBox.Font")));
            this.u_enlistComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_enlistComboBox.ImeMode")));
            this.u_enlistComboBox.IntegralHeight = ((bool)(resources.GetObject("u_enlistComboBox.IntegralHeight")));
            this.u_enlistComboBox.ItemHeight = ((int)(resources.GetObject("u_enlistComboBox.ItemHeight")));
            this.u_enlistComboBox.Location = ((System.Drawing.Point)(resources.GetObject("u_enlistComboBox.Location")));
            this.u_enlistComboBox.MaxDropDownItems = ((int)(resources.GetObject("u_enlistComboBox.MaxDropDownItems")));
            this.u_enlistComboBox.MaxLength = ((int)(resources.GetObject("u_enlistComboBox.MaxLength")));
            this.u_enlistComboBox.Name = "u_enlistComboBox";
            this.u_enlistComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_enlistComboBox.RightToLeft")));
            this.u_enlistComboBox.Size = ((System.Drawing.Size)(resources.GetObject("u_enlistComboBox.Size")));
            this.u_enlistComboBox.TabIndex = ((int)(resources.GetObject("u_enlistComboBox.TabIndex")));
            this.u_enlistComboBox.Text = resources.GetString("u_enlistComboBox.Text");
            this.u_enlistComboBox.Visible = ((bool)(resources.GetObject("u_enlistComboBox.Visible")));
            this.u_enlistComboBox.SelectedIndexChanged += new System.EventHandler(this.u_enlistComboBox_SelectedIndexChanged);
            // 
            // u_enlistLbl
            // 
            this.u_enlistLbl.AccessibleDescription = resources.GetString("u_enlistLbl.AccessibleDescription");
            this.u_enlistLbl.AccessibleName = resources.GetString("u_enlistLbl.AccessibleName");
            this.u_enlistLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_enlistLbl.Anchor")));
            this.u_enlistLbl.AutoSize = ((bool)(resources.GetObject("u_enlistLbl.AutoSize")));
            this.u_enlistLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_enlistLbl.Dock")));
            this.u_enlistLbl.Enabled = ((bool)(resources.GetObject("u_enlistLbl.Enabled")));
            this.u_enlistLbl.Font = ((System.Drawing.Font)(resources.GetObject("u_enlistLbl.Font")));
            this.u_enlistLbl.Image = ((System.Drawing.Image)(resources.GetObject("u_enlistLbl.Image")));
            this.u_enlistLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_enlistLbl.ImageAlign")));
            this.u_enlistLbl.ImageIndex = ((int)(resources.GetObject("u_enlistLbl.ImageIndex")));
            this.u_enlistLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_enlistLbl.ImeMode")));
            this.u_enlistLbl.Location = ((System.Drawing.Point)(resources.GetObject("u_enlistLbl.Location")));
            this.u_enlistLbl.Name = "u_enlistLbl";
            this.u_enlistLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_enlistLbl.RightToLeft")));
            this.u_enlistLbl.Size = ((System.Drawing.Size)(resources.GetObject("u_enlistLbl.Size")));
            this.u_enlistLbl.TabIndex = ((int)(resources.GetObject("u_enlistLbl.TabIndex")));
            this.u_enlistLbl.Text = resources.GetString("u_enlistLbl.Text");
            this.u_enlistLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_enlistLbl.TextAlign")));
            this.u_enlistLbl.Visible = ((bool)(resources.GetObject("u_enlistLbl.Visible")));
            // 
            // u_secondsLbl
            // 
            this.u_secondsLbl.AccessibleDescription = resources.GetString("u_secondsLbl.AccessibleDescription");
            this.u_secondsLbl.AccessibleName = resources.GetString("u_secondsLbl.AccessibleName");
            this.u_secondsLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_secondsLbl.Anchor")));
            this.u_secondsLbl.AutoSize = ((bool)(resources.GetObject("u_secondsLbl.AutoSize")));
            this.u_secondsLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_secondsLbl.Dock")));
            this.u_secondsLbl.Enabled = ((bool)(resources.GetObject("u_secondsLbl.Enabled")));
            this.u_secondsLbl.Font = ((System.Drawing.Font)(resources.GetObject("u_secondsLbl.Font")));
            this.u_secondsLbl.Image = ((System.Drawing.Image)(resources.GetObject("u_secondsLbl.Image")));
            this.u_secondsLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_secondsLbl.ImageAlign")));
            this.u_secondsLbl.ImageIndex = ((int)(resources.GetObject("u_secondsLbl.ImageIndex")));
            this.u_secondsLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_secondsLbl.ImeMode")));
            this.u_secondsLbl.Location = ((System.Drawing.Point)(resources.GetObject("u_secondsLbl.Location")));
            this.u_secondsLbl.Name = "u_secondsLbl";
            this.u_secondsLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_secondsLbl.RightToLeft")));
            this.u_secondsLbl.Size = ((System.Drawing.Size)(resources.GetObject("u_secondsLbl.Size")));
            this.u_secondsLbl.TabIndex = ((int)(resources.GetObject("u_secondsLbl.TabIndex")));
            this.u_secondsLbl.Text = resources.GetString("u_secondsLbl.Text");
            this.u_secondsLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_secondsLbl.TextAlign")));
            this.u_secondsLbl.Visible = ((bool)(resources.GetObject("u_secondsLbl.Visible")));
            // 
            // u_connectionLifeTimeControl
            // 
            this.u_connectionLifeTimeControl.AccessibleDescription = resources.GetString("u_connectionLifeTimeControl.AccessibleDescription");
            this.u_connectionLifeTimeControl.AccessibleName = resources.GetString("u_connectionLifeTimeControl.AccessibleName");
            this.u_connectionLifeTimeControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_connectionLifeTimeControl.Anchor")));
            this.u_connectionLifeTimeControl.CtxAccessibilityName = "";
            this.u_connectionLifeTimeControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_connectionLifeTimeControl.Dock")));
            this.u_connectionLifeTimeControl.Enabled = ((bool)(resources.GetObject("u_connectionLifeTimeControl.Enabled")));
            this.u_connectionLifeTimeControl.Font = ((System.Drawing.Font)(resources.GetObject("u_connectionLifeTimeControl.Font")));
            this.u_connectionLifeTimeControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_connectionLifeTimeControl.ImeMode")));
            this.u_connectionLifeTimeControl.Location = ((System.Drawing.Point)(resources.GetObject("u_connectionLifeTimeControl.Location")));
            this.u_connectionLifeTimeControl.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.u_connectionLifeTimeControl.Name = "u_connectionLifeTimeControl";
            this.u_connectionLifeTimeControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_connectionLifeTimeControl.RightToLeft")));
            this.u_connectionLifeTimeControl.Size = ((System.Drawing.Size)(resources.GetObject("u_connectionLifeTimeControl.Size")));
            this.u_connectionLifeTimeControl.TabIndex = ((int)(resources.GetObject("u_connectionLifeTimeControl.TabIndex")));
            this.u_connectionLifeTimeControl.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_connectionLifeTimeControl.TextAlign")));
            this.u_connectionLifeTimeControl.ThousandsSeparator = ((bool)(resources.GetObject("u_connectionLifeTimeControl.ThousandsSeparator")));
            this.u_connectionLifeTimeControl.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("u_connectionLifeTimeControl.UpDownAlign")));
            this.u_connectionLifeTimeControl.Visible = ((bool)(resources.GetObject("u_connectionLifeTimeControl.Visible")));
            this.u_connectionLifeTimeControl.ValueChanged += new System.EventHandler(this.u_connectionLifeTimeControl_ValueChanged);
            // 
            // u_connectionLifeTimeLbl
            // 
            this.u_connectionLifeTimeLbl.AccessibleDescription = resources.GetString("u_connectionLifeTimeLbl.AccessibleDescription");
            this.u_connectionLifeTimeLbl.AccessibleName = resources.GetString("u_connectionLifeTimeLbl.AccessibleName");
            this.u_connectionLifeTimeLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_connectionLifeTimeLbl.Anchor")));
            this.u_connectionLifeTimeLbl.AutoSize = ((bool)(resources.GetObject("u_connectionLifeTimeLbl.AutoSize")));
            this.u_connectionLifeTimeLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_connectionLifeTimeLbl.Dock")));
            this.u_connectionLifeTimeLbl.Enabled = ((bool)(resources.GetObject("u_connectionLifeTimeLbl.Enabled")));
            this.u_connectionLifeTimeLbl.Font = ((System.Drawing.Font)(resources.GetObject("u_connectionLifeTimeLbl.Font")));
            this.u_connectionLifeTimeLbl.Image = ((System.Drawing.Image)(resources.GetObject("u_connectionLifeTimeLbl.Image")));
            this.u_connectionLifeTimeLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_connectionLifeTimeLbl.ImageAlign")));
            this.u_connectionLifeTimeLbl.ImageIndex = ((int)(resources.GetObject("u_connectionLifeTimeLbl.ImageIndex")));
            this.u_connectionLifeTimeLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_connectionLifeTimeLbl.ImeMode")));
            this.u_connectionLifeTimeLbl.Location = ((System.Drawing.Point)(resources.GetObject("u_connectionLifeTimeLbl.Location")));
            this.u_connectionLifeTimeLbl.Name = "u_connectionLifeTimeLbl";
            this.u_connectionLifeTimeLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_connectionLifeTimeLbl.RightToLeft")));
            this.u_connectionLifeTimeLbl.Size = ((System.Drawing.Size)(resources.GetObject("u_connectionLifeTimeLbl.Size")));
            this.u_connectionLifeTimeLbl.TabIndex = ((int)(resources.GetObject("u_connectionLifeTimeLbl.TabIndex")));
            this.u_connectionLifeTimeLbl.Text = resources.GetString("u_connectionLifeTimeLbl.Text");
            this.u_connectionLifeTimeLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_connectionLifeTimeLbl.TextAlign")));
            this.u_connectionLifeTimeLbl.Visible = ((bool)(resources.GetObject("u_connectionLifeTimeLbl.Visible")));
            // 
            // u_maxPoolSizeControl
            // 
            this.u_maxPoolSizeControl.AccessibleDescription = resources.GetString("u_maxPoolSizeControl.AccessibleDescription");
            this.u_maxPoolSizeControl.AccessibleName = resources.GetString("u_maxPoolSizeControl.AccessibleName");
            this.u_maxPoolSizeControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_maxPoolSizeControl.Anchor")));
            this.u_maxPoolSizeControl.CtxAccessibilityName = "";
            this.u_maxPoolSizeControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_maxPoolSizeControl.Dock")));
            this.u_maxPoolSizeControl.Enabled = ((bool)(resources.GetObject("u_maxPoolSizeControl.Enabled")));
            this.u_maxPoolSizeControl.Font = ((System.Drawing.Font)(resources.GetObject("u_maxPoolSizeControl.Font")));
            this.u_maxPoolSizeControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_maxPoolSizeControl.ImeMode")));
            this.u_maxPoolSizeControl.Location = ((System.Drawing.Point)(resources.GetObject("u_maxPoolSizeControl.Location")));
            this.u_maxPoolSizeControl.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.u_maxPoolSizeControl.Name = "u_maxPoolSizeControl";
            this.u_maxPoolSizeControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_maxPoolSizeControl.RightToLeft")));
            this.u_maxPoolSizeControl.Size = ((System.Drawing.Size)(resources.GetObject("u_maxPoolSizeControl.Size")));
            this.u_maxPoolSizeControl.TabIndex = ((int)(resources.GetObject("u_maxPoolSizeControl.TabIndex")));
            this.u_maxPoolSizeControl.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_maxPoolSizeControl.TextAlign")));
            this.u_maxPoolSizeControl.ThousandsSeparator = ((bool)(resources.GetObject("u_maxPoolSizeControl.ThousandsSeparator")));
            this.u_maxPoolSizeControl.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("u_maxPoolSizeControl.UpDownAlign")));
            this.u_maxPoolSizeControl.Visible = ((bool)(resources.GetObject("u_maxPoolSizeControl.Visible")));
            this.u_maxPoolSizeControl.ValueChanged += new System.EventHandler(this.u_maxPoolSizeControl_ValueChanged);
            // 
            // u_maxPoolSizeLbl
            // 
            this.u_maxPoolSizeLbl.AccessibleDescription = resources.GetString("u_maxPoolSizeLbl.AccessibleDescription");
            this.u_maxPoolSizeLbl.AccessibleName = resources.GetString("u_maxPoolSizeLbl.AccessibleName");
            this.u_maxPoolSizeLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_maxPoolSizeLbl.Anchor")));
            this.u_maxPoolSizeLbl.AutoSize = ((bool)(resources.GetObject("u_maxPoolSizeLbl.AutoSize")));
            this.u_maxPoolSizeLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_maxPoolSizeLbl.Dock")));
            this.u_maxPoolSizeLbl.Enabled = ((bool)(resources.GetObject("u_maxPoolSizeLbl.Enabled")));
            this.u_maxPoolSizeLbl.Font = ((System.Drawing.Font)(resources.GetObject("u_maxPoolSizeLbl.Font")));
            this.u_maxPoolSizeLbl.Image = ((System.Drawing.Image)(resources.GetObject("u_maxPoolSizeLbl.Image")));
            this.u_maxPoolSizeLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_maxPoolSizeLbl.ImageAlign")));
            this.u_maxPoolSizeLbl.ImageIndex = ((int)(resources.GetObject("u_maxPoolSizeLbl.ImageIndex")));
            this.u_maxPoolSizeLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_maxPoolSizeLbl.ImeMode")));
            this.u_maxPoolSizeLbl.Location = ((System.Drawing.Point)(resources.GetObject("u_maxPoolSizeLbl.Location")));
            this.u_maxPoolSizeLbl.Name = "u_maxPoolSizeLbl";
            this.u_maxPoolSizeLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_maxPoolSizeLbl.RightToLeft")));
            this.u_maxPoolSizeLbl.Size = ((System.Drawing.Size)(resources.GetObject("u_maxPoolSizeLbl.Size")));
            this.u_maxPoolSizeLbl.TabIndex = ((int)(resources.GetObject("u_maxPoolSizeLbl.TabIndex")));
            this.u_maxPoolSizeLbl.Text = resources.GetString("u_maxPoolSizeLbl.Text");
            this.u_maxPoolSizeLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_maxPoolSizeLbl.TextAlign")));
            this.u_maxPoolSizeLbl.Visible = ((bool)(resources.GetObject("u_maxPoolSizeLbl.Visible")));
            // 
            // u_minPoolSizeControl
            // 
            this.u_minPoolSizeControl.AccessibleDescription = resources.GetString("u_minPoolSizeControl.AccessibleDescription");
            this.u_minPoolSizeControl.AccessibleName = resources.GetString("u_minPoolSizeControl.AccessibleName");
            this.u_minPoolSizeControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_minPoolSizeControl.Anchor")));
            this.u_minPoolSizeControl.CtxAccessibilityName = "";
            this.u_minPoolSizeControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_minPoolSizeControl.Dock")));
            this.u_minPoolSizeControl.Enabled = ((bool)(resources.GetObject("u_minPoolSizeControl.Enabled")));
            this.u_minPoolSizeControl.Font = ((System.Drawing.Font)(resources.GetObject("u_minPoolSizeControl.Font")));
            this.u_minPoolSizeControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_minPoolSizeControl.ImeMode")));
            this.u_minPoolSizeControl.Location = ((System.Drawing.Point)(resources.GetObject("u_minPoolSizeControl.Location")));
            this.u_minPoolSizeControl.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.u_minPoolSizeControl.Name = "u_minPoolSizeControl";
            this.u_minPoolSizeControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_minPoolSizeControl.RightToLeft")));
            this.u_minPoolSizeControl.Size = ((System.Drawing.Size)(resources.GetObject("u_minPoolSizeControl.Size")));
            this.u_minPoolSizeControl.TabIndex = ((int)(resources.GetObject("u_minPoolSizeControl.TabIndex")));
            this.u_minPoolSizeControl.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_minPoolSizeControl.TextAlign")));
            this.u_minPoolSizeControl.ThousandsSeparator = ((bool)(resources.GetObject("u_minPoolSizeControl.ThousandsSeparator")));
            this.u_minPoolSizeControl.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("u_minPoolSizeControl.UpDownAlign")));
            this.u_minPoolSizeControl.Visible = ((bool)(resources.GetObject("u_minPoolSizeControl.Visible")));
            this.u_minPoolSizeControl.ValueChanged += new System.EventHandler(this.u_minPoolSizeControl_ValueChanged);
            // 
            // u_minPoolSizeLbl
            // 
            this.u_minPoolSizeLbl.AccessibleDescription = resources.GetString("u_minPoolSizeLbl.AccessibleDescription");
            this.u_minPoolSizeLbl.AccessibleName = resources.GetString("u_minPoolSizeLbl.AccessibleName");
            this.u_minPoolSizeLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_minPoolSizeLbl.Anchor")));
            this.u_minPoolSizeLbl.AutoSize = ((bool)(resources.GetObject("u_minPoolSizeLbl.AutoSize")));
            this.u_minPoolSizeLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_minPoolSizeLbl.Dock")));
            this.u_minPoolSizeLbl.Enabled = ((bool)(resources.GetObject("u_minPoolSizeLbl.Enabled")));
            this.u_minPoolSizeLbl.Font = ((System.Drawing.Font)(resources.GetObject("u_minPoolSizeLbl.Font")));
            this.u_minPoolSizeLbl.Image = ((System.Drawing.Image)(resources.GetObject("u_minPoolSizeLbl.Image")));
            this.u_minPoolSizeLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_minPoolSizeLbl.ImageAlign")));
            this.u_minPoolSizeLbl.ImageIndex = ((int)(resources.GetObject("u_minPoolSizeLbl.ImageIndex")));
            this.u_minPoolSizeLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_minPoolSizeLbl.ImeMode")));
            this.u_minPoolSizeLbl.Location = ((System.Drawing.Point)(resources.GetObject("u_minPoolSizeLbl.Location")));
            this.u_minPoolSizeLbl.Name = "u_minPoolSizeLbl";
            this.u_minPoolSizeLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_minPoolSizeLbl.RightToLeft")));
            this.u_minPoolSizeLbl.Size = ((System.Drawing.Size)(resources.GetObject("u_minPoolSizeLbl.Size")));
            this.u_minPoolSizeLbl.TabIndex = ((int)(resources.GetObject("u_minPoolSizeLbl.TabIndex")));
            this.u_minPoolSizeLbl.Text = resources.GetString("u_minPoolSizeLbl.Text");
            this.u_minPoolSizeLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_minPoolSizeLbl.TextAlign")));
            this.u_minPoolSizeLbl.Visible = ((bool)(resources.GetObject("u_minPoolSizeLbl.Visible")));
            // 
            // u_PoolingCheckBox
            // 
            this.u_PoolingCheckBox.AccessibleDescription = resources.GetString("u_PoolingCheckBox.AccessibleDescription");
            this.u_PoolingCheckBox.AccessibleName = resources.GetString("u_PoolingCheckBox.AccessibleName");
            this.u_PoolingCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_PoolingCheckBox.Anchor")));
            this.u_PoolingCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("u_PoolingCheckBox.Appearance")));
            this.u_PoolingCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_PoolingCheckBox.BackgroundImage")));
            this.u_PoolingCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_PoolingCheckBox.CheckAlign")));
            this.u_PoolingCheckBox.Checked = true;
            this.u_PoolingCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.u_PoolingCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_PoolingCheckBox.Dock")));
            this.u_PoolingCheckBox.Enabled = ((bool)(resources.GetObject("u_PoolingCheckBox.Enabled")));
            this.u_PoolingCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_PoolingCheckBox.FlatStyle")));
            this.u_PoolingCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("u_PoolingCheckBox.Font")));
            this.u_PoolingCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("u_PoolingCheckBox.Image")));
            this.u_PoolingCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_PoolingCheckBox.ImageAlign")));
            this.u_PoolingCheckBox.ImageIndex = ((int)(resources.GetObject("u_PoolingCheckBox.ImageIndex")));
            this.u_PoolingCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_PoolingCheckBox.ImeMode")));
            this.u_PoolingCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("u_PoolingCheckBox.Location")));
            this.u_PoolingCheckBox.Name = "u_PoolingCheckBox";
            this.u_PoolingCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_PoolingCheckBox.RightToLeft")));
            this.u_PoolingCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("u_PoolingCheckBox.Size")));
            this.u_PoolingCheckBox.TabIndex = ((int)(resources.GetObject("u_PoolingCheckBox.TabIndex")));
            this.u_PoolingCheckBox.Text = resources.GetString("u_PoolingCheckBox.Text");
            this.u_PoolingCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_PoolingCheckBox.TextAlign")));
            this.u_PoolingCheckBox.Visible = ((bool)(resources.GetObject("u_PoolingCheckBox.Visible")));
            this.u_PoolingCheckBox.CheckedChanged += new System.EventHandler(this.u_PoolingCheckBox_CheckedChanged);
            // 
            // u_oracleConnOptions
            // 
            this.u_oracleConnOptions.AccessibleDescription = resources.GetString("u_oracleConnOptions.AccessibleDescription");
            this.u_oracleConnOptions.AccessibleName = resources.GetString("u_oracleConnOptions.AccessibleName");
            this.u_oracleConnOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_oracleConnOptions.Anchor")));
            this.u_oracleConnOptions.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_oracleConnOptions.BackgroundImage")));
            this.u_oracleConnOptions.Controls.Add(this.u_UnicodeComboBox);
            this.u_oracleConnOptions.Controls.Add(this.label10);
            this.u_oracleConnOptions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_oracleConnOptions.Dock")));
            this.u_oracleConnOptions.Enabled = ((bool)(resources.GetObject("u_oracleConnOptions.Enabled")));
            this.u_oracleConnOptions.Font = ((System.Drawing.Font)(resources.GetObject("u_oracleConnOptions.Font")));
            this.u_oracleConnOptions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_oracleConnOptions.ImeMode")));
            this.u_oracleConnOptions.Location = ((System.Drawing.Point)(resources.GetObject("u_oracleConnOptions.Location")));
            this.u_oracleConnOptions.Name = "u_oracleConnOptions";
            this.u_oracleConnOptions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_oracleConnOptions.RightToLeft")));
            this.u_oracleConnOptions.Size = ((System.Drawing.Size)(resources.GetObject("u_oracleConnOptions.Size")));
            this.u_oracleConnOptions.TabIndex = ((int)(resources.GetObject("u_oracleConnOptions.TabIndex")));
            this.u_oracleConnOptions.TabStop = false;
            this.u_oracleConnOptions.Text = resources.GetString("u_oracleConnOptions.Text");
            this.u_oracleConnOptions.Visible = ((bool)(resources.GetObject("u_oracleConnOptions.Visible")));
            // 
            // u_UnicodeComboBox
            // 
            this.u_UnicodeComboBox.AccessibleDescription = resources.GetString("u_UnicodeComboBox.AccessibleDescription");
            this.u_UnicodeComboBox.AccessibleName = resources.GetString("u_UnicodeComboBox.AccessibleName");
            this.u_UnicodeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_UnicodeComboBox.Anchor")));
            this.u_UnicodeComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_UnicodeComboBox.BackgroundImage")));
            this.u_UnicodeComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_UnicodeComboBox.Dock")));
            this.u_UnicodeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_UnicodeComboBox.Enabled = ((bool)(resources.GetObject("u_UnicodeComboBox.Enabled")));
            this.u_UnicodeComboBox.Font = ((System.Drawing.Font)(resources.GetObject("u_UnicodeComboBox.Font")));
            this.u_UnicodeComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_UnicodeComboBox.ImeMode")));
            this.u_UnicodeComboBox.IntegralHeight = ((bool)(resources.GetObject("u_UnicodeComboBox.IntegralHeight")));
            this.u_UnicodeComboBox.ItemHeight = ((int)(resources.GetObject("u_UnicodeComboBox.ItemHeight")));
            this.u_UnicodeComboBox.Location = ((System.Drawing.Point)(resources.GetObject("u_UnicodeComboBox.Location")));
            this.u_UnicodeComboBox.MaxDropDownItems = ((int)(resources.GetObject("u_UnicodeComboBox.MaxDropDownItems")));
            this.u_UnicodeComboBox.MaxLength = ((int)(resources.GetObject("u_UnicodeComboBox.MaxLength")));
            this.u_UnicodeComboBox.Name = "u_UnicodeComboBox";
            this.u_UnicodeComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_UnicodeComboBox.RightToLeft")));
            this.u_UnicodeComboBox.Size = ((System.Drawing.Size)(resources.GetObject("u_UnicodeComboBox.Size")));
            this.u_UnicodeComboBox.TabIndex = ((int)(resources.GetObject("u_UnicodeComboBox.TabIndex")));
            this.u_UnicodeComboBox.Text = resources.GetString("u_UnicodeComboBox.Text");
            this.u_UnicodeComboBox.Visible = ((bool)(resources.GetObject("u_UnicodeComboBox.Visible")));
            this.u_UnicodeComboBox.SelectedIndexChanged += new System.EventHandler(this.u_UnicodeComboBox_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AccessibleDescription = resources.GetString("label10.AccessibleDescription");
            this.label10.AccessibleName = resources.GetString("label10.AccessibleName");
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label10.Anchor")));
            this.label10.AutoSize = ((bool)(resources.GetObject("label10.AutoSize")));
            this.label10.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label10.Dock")));
            this.label10.Enabled = ((bool)(resources.GetObject("label10.Enabled")));
            this.label10.Font = ((System.Drawing.Font)(resources.GetObject("label10.Font")));
            this.label10.Image = ((System.Drawing.Image)(resources.GetObject("label10.Image")));
            this.label10.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label10.ImageAlign")));
            this.label10.ImageIndex = ((int)(resources.GetObject("label10.ImageIndex")));
            this.label10.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label10.ImeMode")));
            this.label10.Location = ((System.Drawing.Point)(resources.GetObject("label10.Location")));
            this.label10.Name = "label10";
            this.label10.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label10.RightToLeft")));
            this.label10.Size = ((System.Drawing.Size)(resources.GetObject("label10.Size")));
            this.label10.TabIndex = ((int)(resources.GetObject("label10.TabIndex")));
            this.label10.Text = resources.GetString("label10.Text");
            this.label10.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label10.TextAlign")));
            this.label10.Visible = ((bool)(resources.GetObject("label10.Visible")));
            // 
            // OracleAdvancedOptions
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.u_connectionPoolingGroup);
            this.Controls.Add(this.u_oracleConnOptions);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "OracleAdvancedOptions";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Load += new System.EventHandler(this.OracleAdvancedOptions_Load);
            this.u_connectionPoolingGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.u_connectionLifeTimeControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_maxPoolSizeControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_minPoolSizeControl)).EndInit();
            this.u_oracleConnOptions.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Each assignment below fires its change handler, which writes the same value back into
        /// m_Options. Min is assigned before max, so its clamp compares against the stored maximum
        /// rather than the max control, which still holds its designer value.
        /// </summary>
        private void OracleAdvancedOptions_Load(object sender, System.EventArgs e)
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OracleAdvancedOptions));
            u_UnicodeComboBox.SelectedIndex = m_Options.Unicode ? 0 : 1;
            u_PoolingCheckBox.Checked = m_Options.ConnectionPooling;
            u_minPoolSizeControl.Value = m_Options.MinPoolSize;
            u_maxPoolSizeControl.Value = m_Options.MaxPoolSize;
            u_connectionLifeTimeControl.Value = m_Options.ConnectionLifetime;
            u_enlistComboBox.SelectedIndex = m_Options.Enlist ? 0 : 1;
             
            //Set up the controls for Context sensitive help within Dialog 
            u_connectionLifeTimeControl.CtxAccessibilityName = resources.GetString("u_connectionLifeTimeControl.AccessibleName");
            u_maxPoolSizeControl.CtxAccessibilityName = resources.GetString("u_maxPoolSizeControl.AccessibleName");
            u_minPoolSizeControl.CtxAccessibilityName = resources.GetString("u_minPoolSizeControl.AccessibleName"); 
            // This call is needed because the designer leaves the box checked. Assigning a true
            // ConnectionPooling above then raises no CheckedChanged, so the handler's own call to
            // EnablePoolingOptions would not run.
            EnablePoolingOptions(u_PoolingCheckBox.Checked);
        }

        private void u_UnicodeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            m_Options.Unicode = (u_UnicodeComboBox.SelectedIndex == 0);
        }

        private void u_minPoolSizeControl_ValueChanged(object sender, System.EventArgs e)
        {
            // The cast stays within int range, because the designer caps each up-down at 10000000.
            // Resetting the control re-enters this handler, which then stores the clamped value.
            // For example, with a stored max of 10 and a user entry of 15: 15 is stored, the
            // control is set to 10, and the re-entry stores 10.
            m_Options.MinPoolSize = (int)u_minPoolSizeControl.Value;
            if (m_Options.MinPoolSize > m_Options.MaxPoolSize)
                u_minPoolSizeControl.Value = m_Options.MaxPoolSize;
        }

        private void u_maxPoolSizeControl_ValueChanged(object sender, System.EventArgs e)
        {
            m_Options.MaxPoolSize = (int)u_maxPoolSizeControl.Value;
            // This compares against the min control's value and raises the max to the stored
            // minimum. For example, with min 5 and a user entry of 3: 3 is stored, the control is
            // set to 5, and the re-entry stores 5 and passes the check.
            if (m_Options.MaxPoolSize < u_minPoolSizeControl.Value)
                u_maxPoolSizeControl.Value = m_Options.MinPoolSize;
        }

        private void u_connectionLifeTimeControl_ValueChanged(object sender, System.EventArgs e)
        {
            m_Options.ConnectionLifetime = (int)u_connectionLifeTimeControl.Value;
        }

        private void u_enlistComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            m_Options.Enlist = (u_enlistComboBox.SelectedIndex == 0);
        }

        private void u_PoolingCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            m_Options.ConnectionPooling = u_PoolingCheckBox.Checked;
            EnablePoolingOptions(u_PoolingCheckBox.Checked);
        }

        /// <summary>
        /// Only the four pooling settings follow the check box; the check box itself and the
        /// Unicode choice stay enabled.
        /// </summary>
        private void EnablePoolingOptions(bool enabled)
        {
            u_minPoolSizeControl.Enabled = enabled;
            u_maxPoolSizeControl.Enabled = enabled;
            u_connectionLifeTimeControl.Enabled = enabled;
            u_enlistComboBox.Enabled = enabled;
         }

        public void FocusFirstControl()
        {
            u_UnicodeComboBox.Focus();
        }

        /// <summary>
        /// Each add or remove is forwarded to all six control events. The internal handlers were
        /// attached in InitializeComponent during construction, so they run first, and m_Options
        /// already holds the new value when a subscriber runs. A clamp in a pool-size handler makes
        /// subscribers fire twice for one edit.
        /// </summary>
        public event EventHandler AnythingChanged
        {
            add
            {
                u_enlistComboBox.SelectedIndexChanged += value;
                u_connectionLifeTimeControl.ValueChanged += value;
                u_maxPoolSizeControl.ValueChanged += value;
                u_minPoolSizeControl.ValueChanged += value;
                u_UnicodeComboBox.SelectedIndexChanged += value;
                u_PoolingCheckBox.CheckedChanged += value;
            }
            remove
            {
                u_enlistComboBox.SelectedIndexChanged -= value;
                u_connectionLifeTimeControl.ValueChanged -= value;
                u_maxPoolSizeControl.ValueChanged -= value;
                u_minPoolSizeControl.ValueChanged -= value;
                u_UnicodeComboBox.SelectedIndexChanged -= value;
                u_PoolingCheckBox.CheckedChanged -= value;
            }
        }

        /// <summary>
        /// These are the localised yes/no texts, loaded once in the constructor and shown in both
        /// combo boxes.
        /// </summary>
        private string m_Yes;
        private string m_No;
        /// <summary>
        /// Load reads this to fill the controls, and each change handler writes to it as the user
        /// edits; the pool-size handlers also read it to clamp.
        /// </summary>
        private Types.OracleAdvancedOptions m_Options;
        private GroupBox u_connectionPoolingGroup;

        private Label u_enlistLbl;
        private Label u_secondsLbl;
        private Label u_connectionLifeTimeLbl;
        private Label u_maxPoolSizeLbl;
        private Label u_minPoolSizeLbl;
        private GroupBox u_oracleConnOptions;
        private Label label10;
        private ComboBox u_enlistComboBox;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_connectionLifeTimeControl;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_maxPoolSizeControl;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_minPoolSizeControl;
        private ComboBox u_UnicodeComboBox;
        private CheckBox u_PoolingCheckBox;
    }
}
