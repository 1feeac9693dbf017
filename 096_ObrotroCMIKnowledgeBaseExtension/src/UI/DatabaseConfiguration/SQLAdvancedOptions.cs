/*
 * Lets the user edit a SQLServerAdvancedOptions object in place. The Load handler copies the
 * object's timeout, packet size, encryption, pooling and pool-tuning values into up-down controls
 * and Yes/No combo boxes. Each control's change handler then writes its value straight back to
 * that same object. Every combo box lists Yes at index 0 and No at index 1, so index 0 always maps
 * to true. Pool-tuning controls are enabled only while pooling is checked, and the min and max
 * pool size handlers push each other back into order.
 */
using System;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration
{
	/// <summary>
	/// UI for setting up the advanced options for MSSQL
	/// </summary>
	internal class SQLAdvancedOptions : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox u_sqlConnOptionsGroup;
		private System.Windows.Forms.Label label5;
		private Obrotro.WinFormsControls.Forms.IntegerUpDown u_packetSizeControl;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label2;
		private Obrotro.WinFormsControls.Forms.IntegerUpDown u_TimeOutControl;
		private System.Windows.Forms.Label u_connectionTimeoutLbl;
		private System.Windows.Forms.GroupBox u_connectionPoolingGroup;
		private System.Windows.Forms.ComboBox u_enlistComboBox;
		private System.Windows.Forms.Label u_enlistLbl;
		private System.Windows.Forms.ComboBox u_connectionResetComboBox;
		private System.Windows.Forms.Label u_connectionResetLbl;
		private System.Windows.Forms.Label u_secondsLbl;
		private Obrotro.WinFormsControls.Forms.IntegerUpDown u_connectionLifeTimeControl;
		private System.Windows.Forms.Label u_connectionLifeTimeLbl;
		private Obrotro.WinFormsControls.Forms.IntegerUpDown u_maxPoolSizeControl;
		private System.Windows.Forms.Label u_maxPoolSizeLbl;
		private Obrotro.WinFormsControls.Forms.IntegerUpDown u_minPoolSizeControl;
		private System.Windows.Forms.Label u_minPoolSizeLbl;
		private System.Windows.Forms.CheckBox u_PoolingCheckBox;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Localised Yes and No texts; they are added Yes first, and every handler reads index 0 as
		/// true.
		/// </summary>
		private string m_Yes;
		private string m_No;
		private System.Windows.Forms.ComboBox u_UseEncryptionComboBox;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Edited directly by every change handler, so there is no separate apply step; Load reads
		/// from it, so the public constructor must have set it.
		/// </summary>
		private SQLServerAdvancedOptions m_Options;

		/// <summary>
		/// When true, choosing No for encryption shows a warning. Load clears it around its own
		/// selection, and the handler clears it after the first warning, so only one warning shows
		/// per Load.
		/// </summary>
		private bool m_ShowEncryptionOffWarning = true;

		/// <summary>
		/// Builds only the designer layout and leaves m_Options and the combo items unset.
		/// </summary>
		protected SQLAdvancedOptions()
		{
			InitializeComponent();
		}

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="options"></param>
		public SQLAdvancedOptions(SQLServerAdvancedOptions options) :
			this()
		{
			m_Options = options;

			m_Yes = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$Yes");
			m_No = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$No");

			// Yes must be added before No, because Load and the handlers treat index 0 as true.
			u_UseEncryptionComboBox.Items.Add(m_Yes);
			u_UseEncryptionComboBox.Items.Add(m_No);

			u_connectionResetComboBox.Items.Add(m_Yes);
			u_connectionResetComboBox.Items.Add(m_No);

			u_enlistComboBox.Items.Add(m_Yes);
			u_enlistComboBox.Items.Add(m_No);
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SQLAdvancedOptions));
			this.u_sqlConnOptionsGroup = new System.Windows.Forms.GroupBox();
			this.u_UseEncryptionComboBox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.u_packetSizeControl = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.u_TimeOutControl = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
			this.u_connectionTimeoutLbl = new System.Windows.Forms.Label();
			this.u_connectionPoolingGroup = new System.Windows.Forms.GroupBox();
			this.u_enlistComboBox = new System.Windows.Forms.ComboBox();
			this.u_enlistLbl = new System.Windows.Forms.Label();
			this.u_connectionResetComboBox = new System.Windows.Forms.ComboBox();
			this.u_connectionResetLbl = new System.Windows.Forms.Label();
			this.u_secondsLbl = new System.Windows.Forms.Label();
			this.u_connectionLifeTimeControl = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
			this.u_connectionLifeTimeLbl = new System.Windows.Forms.Label();
			this.u_maxPoolSizeControl = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
			this.u_maxPoolSizeLbl = new System.Windows.Forms.Label();
			this.u_minPoolSizeControl = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
			this.u_minPoolSizeLbl = new System.Windows.Forms.Label();
			this.u_PoolingCheckBox = new System.Windows.Forms.CheckBox();
			this.u_sqlConnOptionsGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.u_packetSizeControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.u_TimeOutControl)).BeginInit();
			this.u_connectionPoolingGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.u_connectionLifeTimeControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.u_maxPoolSizeControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.u_minPoolSizeControl)).BeginInit();
			this.SuspendLayout();
			// 
			// u_sqlConnOptionsGroup
			// 
			this.u_sqlConnOptionsGroup.AccessibleDescription = resources.GetString("u_sqlConnOptionsGroup.AccessibleDescription");
			this.u_sqlConnOptionsGroup.AccessibleName = resources.GetString("u_sqlConnOptionsGroup.AccessibleName");
			this.u_sqlConnOptionsGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_sqlConnOptionsGroup.Anchor")));
			this.u_sqlConnOptionsGroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_sqlConnOptionsGroup.BackgroundImage")));
			this.u_sqlConnOptionsGroup.Controls.Add(this.u_UseEncryptionComboBox);
			this.u_sqlConnOptionsGroup.Controls.Add(this.label1);
			this.u_sqlConnOptionsGroup.Controls.Add(this.label5);
			this.u_sqlConnOptionsGroup.Controls.Add(this.u_packetSizeControl);
			this.u_sqlConnOptionsGroup.Controls.Add(this.label4);
			this.u_sqlConnOptionsGroup.Controls.Add(this.label2);
			this.u_sqlConnOptionsGroup.Controls.Add(this.u_TimeOutControl);
			this.u_sqlConnOptionsGroup.Controls.Add(this.u_connectionTimeoutLbl);
			this.u_sqlConnOptionsGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_sqlConnOptionsGroup.Dock")));
			this.u_sqlConnOptionsGroup.Enabled = ((bool)(resources.GetObject("u_sqlConnOptionsGroup.Enabled")));
			this.u_sqlConnOptionsGroup.Font = ((System.Drawing.Font)(resources.GetObject("u_sqlConnOptionsGroup.Font")));
			this.u_sqlConnOptionsGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_sqlConnOptionsGroup.ImeMode")));
			this.u_sqlConnOptionsGroup.Location = ((System.Drawing.Point)(resources.GetObject("u_sqlConnOptionsGroup.Location")));
			this.u_sqlConnOptionsGroup.Name = "u_sqlConnOptionsGroup";
			this.u_sqlConnOptionsGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_sqlConnOptionsGroup.RightToLeft")));
			this.u_sqlConnOptionsGroup.Size = ((System.Drawing.Size)(resources.GetObject("u_sqlConnOptionsGroup.Size")));
			this.u_sqlConnOptionsGroup.TabIndex = ((int)(resources.GetObject("u_sqlConnOptionsGroup.TabIndex")));
			this.u_sqlConnOptionsGroup.TabStop = false;
			this.u_sqlConnOptionsGroup.Text = resources.GetString("u_sqlConnOptionsGroup.Text");
			this.u_sqlConnOptionsGroup.Visible = ((bool)(resources.GetObject("u_sqlConnOptionsGroup.Visible")));
			// 
			// u_UseEncryptionComboBox
			// 
			this.u_UseEncryptionComboBox.AccessibleDescription = resources.GetString("u_UseEncryptionComboBox.AccessibleDescription");
			this.u_UseEncryptionComboBox.AccessibleName = resources.GetString("u_UseEncryptionComboBox.AccessibleName");
			this.u_UseEncryptionComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_UseEncryptionComboBox.Anchor")));
			this.u_UseEncryptionComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_UseEncryptionComboBox.BackgroundImage")));
			this.u_UseEncryptionComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_UseEncryptionComboBox.Dock")));
			this.u_UseEncryptionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.u_UseEncryptionComboBox.Enabled = ((bool)(resources.GetObject("u_UseEncryptionComboBox.Enabled")));
			this.u_UseEncryptionComboBox.Font = ((System.Drawing.Font)(resources.GetObject("u_UseEncryptionComboBox.Font")));
			this.u_UseEncryptionComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_UseEncryptionComboBox.ImeMode")));
			this.u_UseEncryptionComboBox.IntegralHeight = ((bool)(resources.GetObject("u_UseEncryptionComboBox.IntegralHeight")));
			this.u_UseEncryptionComboBox.ItemHeight = ((int)(resources.GetObject("u_UseEncryptionComboBox.ItemHeight")));
			this.u_UseEncryptionComboBox.Location = ((System.Drawing.Point)(resources.GetObject("u_UseEncryptionComboBox.Location")));
			this.u_UseEncryptionComboBox.MaxDropDownItems = ((int)(resources.GetObject("u_UseEncryptionComboBox.MaxDropDownItems")));
			this.u_UseEncryptionComboBox.MaxLength = ((int)(resources.GetObject("u_UseEncryptionComboBox.MaxLength")));
			this.u_UseEncryptionComboBox.Name = "u_UseEncryptionComboBox";
			this.u_UseEncryptionComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_UseEncryptionComboBox.RightToLeft")));
			this.u_UseEncryptionComboBox.Size = ((System.Drawing.Size)(resources.GetObject("u_UseEncryptionComboBox.Size")));
			this.u_UseEncryptionComboBox.TabIndex = ((int)(resources.GetObject("u_UseEncryptionComboBox.TabIndex")));
			this.u_UseEncryptionComboBox.Text = resources.GetString("u_UseEncryptionComboBox.Text");
			this.u_UseEncryptionComboBox.Visible = ((bool)(resources.GetObject("u_UseEncryptionComboBox.Visible")));
			this.u_UseEncryptionComboBox.SelectedIndexChanged += new System.EventHandler(this.u_UseEncryptionComboBox_SelectedIndexChanged);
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
			// label5
			// 
			this.label5.AccessibleDescription = resources.GetString("label5.AccessibleDescription");
			this.label5.AccessibleName = resources.GetString("label5.AccessibleName");
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label5.Anchor")));
			this.label5.AutoSize = ((bool)(resources.GetObject("label5.AutoSize")));
			this.label5.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label5.Dock")));
			this.label5.Enabled = ((bool)(resources.GetObject("label5.Enabled")));
			this.label5.Font = ((System.Drawing.Font)(resources.GetObject("label5.Font")));
			this.label5.Image = ((System.Drawing.Image)(resources.GetObject("label5.Image")));
			this.label5.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label5.ImageAlign")));
			this.label5.ImageIndex = ((int)(resources.GetObject("label5.ImageIndex")));
			this.label5.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label5.ImeMode")));
			this.label5.Location = ((System.Drawing.Point)(resources.GetObject("label5.Location")));
			this.label5.Name = "label5";
			this.label5.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label5.RightToLeft")));
			this.label5.Size = ((System.Drawing.Size)(resources.GetObject("label5.Size")));
			this.label5.TabIndex = ((int)(resources.GetObject("label5.TabIndex")));
			this.label5.Text = resources.GetString("label5.Text");
			this.label5.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label5.TextAlign")));
			this.label5.Visible = ((bool)(resources.GetObject("label5.Visible")));
			// 
			// u_packetSizeControl
			// 
			this.u_packetSizeControl.AccessibleDescription = resources.GetString("u_packetSizeControl.AccessibleDescription");
			this.u_packetSizeControl.AccessibleName = resources.GetString("u_packetSizeControl.AccessibleName");
			this.u_packetSizeControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_packetSizeControl.Anchor")));
			this.u_packetSizeControl.CtxAccessibilityName = "";
			this.u_packetSizeControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_packetSizeControl.Dock")));
			this.u_packetSizeControl.Enabled = ((bool)(resources.GetObject("u_packetSizeControl.Enabled")));
			this.u_packetSizeControl.Font = ((System.Drawing.Font)(resources.GetObject("u_packetSizeControl.Font")));
			this.u_packetSizeControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_packetSizeControl.ImeMode")));
			this.u_packetSizeControl.Location = ((System.Drawing.Point)(resources.GetObject("u_packetSizeControl.Location")));
			this.u_packetSizeControl.Maximum = new System.Decimal(new int[] {
                                                                                10000000,
                                                                                0,
                                                                                0,
                                                                                0});
			this.u_packetSizeControl.Name = "u_packetSizeControl";
			this.u_packetSizeControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_packetSizeControl.RightToLeft")));
			this.u_packetSizeControl.Size = ((System.Drawing.Size)(resources.GetObject("u_packetSizeControl.Size")));
			this.u_packetSizeControl.TabIndex = ((int)(resources.GetObject("u_packetSizeControl.TabIndex")));
			this.u_packetSizeControl.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_packetSizeControl.TextAlign")));
			this.u_packetSizeControl.ThousandsSeparator = ((bool)(resources.GetObject("u_packetSizeControl.ThousandsSeparator")));
			this.u_packetSizeControl.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("u_packetSizeControl.UpDownAlign")));
			this.u_packetSizeControl.Visible = ((bool)(resources.GetObject("u_packetSizeControl.Visible")));
			this.u_packetSizeControl.ValueChanged += new System.EventHandler(this.u_packetSizeControl_ValueChanged);
			// 
			// label4
			// 
			this.label4.AccessibleDescription = resources.GetString("label4.AccessibleDescription");
			this.label4.AccessibleName = resources.GetString("label4.AccessibleName");
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label4.Anchor")));
			this.label4.AutoSize = ((bool)(resources.GetObject("label4.AutoSize")));
			this.label4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label4.Dock")));
			this.label4.Enabled = ((bool)(resources.GetObject("label4.Enabled")));
			this.label4.Font = ((System.Drawing.Font)(resources.GetObject("label4.Font")));
			this.label4.Image = ((System.Drawing.Image)(resources.GetObject("label4.Image")));
			this.label4.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label4.ImageAlign")));
			this.label4.ImageIndex = ((int)(resources.GetObject("label4.ImageIndex")));
			this.label4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label4.ImeMode")));
			this.label4.Location = ((System.Drawing.Point)(resources.GetObject("label4.Location")));
			this.label4.Name = "label4";
			this.label4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label4.RightToLeft")));
			this.label4.Size = ((System.Drawing.Size)(resources.GetObject("label4.Size")));
			this.label4.TabIndex = ((int)(resources.GetObject("label4.TabIndex")));
			this.label4.Text = resources.GetString("label4.Text");
			this.label4.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label4.TextAlign")));
			this.label4.Visible = ((bool)(resources.GetObject("label4.Visible")));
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
			// u_TimeOutControl
			// 
			this.u_TimeOutControl.AccessibleDescription = resources.GetString("u_TimeOutControl.AccessibleDescription");
			this.u_TimeOutControl.AccessibleName = resources.GetString("u_TimeOutControl.AccessibleName");
			this.u_TimeOutControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_TimeOutControl.Anchor")));
			this.u_TimeOutControl.CtxAccessibilityName = "";
			this.u_TimeOutControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_TimeOutControl.Dock")));
			this.u_TimeOutControl.Enabled = ((bool)(resources.GetObject("u_TimeOutControl.Enabled")));
			this.u_TimeOutControl.Font = ((System.Drawing.Font)(resources.GetObject("u_TimeOutControl.Font")));
			this.u_TimeOutControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_TimeOutControl.ImeMode")));
			this.u_TimeOutControl.Location = ((System.Drawing.Point)(resources.GetObject("u_TimeOutControl.Location")));
			this.u_TimeOutControl.Maximum = new System.Decimal(new int[] {
                                                                             10000000,
                                                                             0,
                                                                             0,
                                                                             0});
			this.u_TimeOutControl.Name = "u_TimeOutControl";
			this.u_TimeOutControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_TimeOutControl.RightToLeft")));
			this.u_TimeOutControl.Size = ((System.Drawing.Size)(resources.GetObject("u_TimeOutControl.Size")));
			this.u_TimeOutControl.TabIndex = ((int)(resources.GetObject("u_TimeOutControl.TabIndex")));
			this.u_TimeOutControl.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_TimeOutControl.TextAlign")));
			this.u_TimeOutControl.ThousandsSeparator = ((bool)(resources.GetObject("u_TimeOutControl.ThousandsSeparator")));
			this.u_TimeOutControl.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("u_TimeOutControl.UpDownAlign")));
			this.u_TimeOutControl.Visible = ((bool)(resources.GetObject("u_TimeOutControl.Visible")));
			this.u_TimeOutControl.ValueChanged += new System.EventHandler(this.u_TimeOutControl_ValueChanged);
			// 
			// u_connectionTimeoutLbl
			// 
			this.u_connectionTimeoutLbl.AccessibleDescription = resources.GetString("u_connectionTimeoutLbl.AccessibleDescription");
			this.u_connectionTimeoutLbl.AccessibleName = resources.GetString("u_connectionTimeoutLbl.AccessibleName");
			this.u_connectionTimeoutLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_connectionTimeoutLbl.Anchor")));
			this.u_connectionTimeoutLbl.AutoSize = ((bool)(resources.GetObject("u_connectionTimeoutLbl.AutoSize")));
			this.u_connectionTimeoutLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_connectionTimeoutLbl.Dock")));
			this.u_connectionTimeoutLbl.Enabled = ((bool)(resources.GetObject("u_connectionTimeoutLbl.Enabled")));
			this.u_connectionTimeoutLbl.Font = ((System.Drawing.Font)(resources.GetObject("u_connectionTimeoutLbl.Font")));
			this.u_connectionTimeoutLbl.Image = ((System.Drawing.Image)(resources.GetObject("u_connectionTimeoutLbl.Image")));
			this.u_connectionTimeoutLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_connectionTimeoutLbl.ImageAlign")));
			this.u_connectionTimeoutLbl.ImageIndex = ((int)(resources.GetObject("u_connectionTimeoutLbl.ImageIndex")));
			this.u_connectionTimeoutLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_connectionTimeoutLbl.ImeMode")));
			this.u_connectionTimeoutLbl.Location = ((System.Drawing.Point)(resources.GetObject("u_connectionTimeoutLbl.Location")));
			this.u_connectionTimeoutLbl.Name = "u_connectionTimeoutLbl";
			this.u_connectionTimeoutLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_connectionTimeoutLbl.RightToLeft")));
			this.u_connectionTimeoutLbl.Size = ((System.Drawing.Size)(resources.GetObject("u_connectionTimeoutLbl.Size")));
			this.u_connectionTimeoutLbl.TabIndex = ((int)(resources.GetObject("u_connectionTimeoutLbl.TabIndex")));
			this.u_connectionTimeoutLbl.Text = resources.GetString("u_connectionTimeoutLbl.Text");
			this.u_connectionTimeoutLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_connectionTimeoutLbl.TextAlign")));
			this.u_connectionTimeoutLbl.Visible = ((bool)(resources.GetObject("u_connectionTimeoutLbl.Visible")));
			// 
			// u_connectionPoolingGroup
			// 
			this.u_connectionPoolingGroup.AccessibleDescription = resources.GetString("u_connectionPoolingGroup.AccessibleDescription");
			this.u_connectionPoolingGroup.AccessibleName = resources.GetString("u_connectionPoolingGroup.AccessibleName");
			this.u_connectionPoolingGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_connectionPoolingGroup.Anchor")));
			this.u_connectionPoolingGroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_connectionPoolingGroup.BackgroundImage")));
			this.u_connectionPoolingGroup.Controls.Add(this.u_enlistComboBox);
			this.u_connectionPoolingGroup.Controls.Add(this.u_enlistLbl);
			this.u_connectionPoolingGroup.Controls.Add(this.u_connectionResetComboBox);
			this.u_connectionPoolingGroup.Controls.Add(this.u_connectionResetLbl);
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
			// u_connectionResetComboBox
			// 
			this.u_connectionResetComboBox.AccessibleDescription = resources.GetString("u_connectionResetComboBox.AccessibleDescription");
			this.u_connectionResetComboBox.AccessibleName = resources.GetString("u_connectionResetComboBox.AccessibleName");
			this.u_connectionResetComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_connectionResetComboBox.Anchor")));
			this.u_connectionResetComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_connectionResetComboBox.BackgroundImage")));
			this.u_connectionResetComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_connectionResetComboBox.Dock")));
			this.u_connectionResetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.u_connectionResetComboBox.Enabled = ((bool)(resources.GetObject("u_connectionResetComboBox.Enabled")));
			this.u_connectionResetComboBox.Font = ((System.Drawing.Font)(resources.GetObject("u_connectionResetComboBox.Font")));
			this.u_connectionResetComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_connectionResetComboBox.ImeMode")));
			this.u_connectionResetComboBox.IntegralHeight = ((bool)(resources.GetObject("u_connectionResetComboBox.IntegralHeight")));
			this.u_connectionResetComboBox.ItemHeight = ((int)(resources.GetObject("u_connectionResetComboBox.ItemHeight")));
			this.u_connectionResetComboBox.Location = ((System.Drawing.Point)(resources.GetObject("u_connectionResetComboBox.Location")));
			this.u_connectionResetComboBox.MaxDropDownItems = ((int)(resources.GetObject("u_connectionResetComboBox.MaxDropDownItems")));
			this.u_connectionResetComboBox.MaxLength = ((int)(resources.GetObject("u_connectionResetComboBox.MaxLength")));
			this.u_connectionResetComboBox.Name = "u_connectionResetComboBox";
			this.u_connectionResetComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_connectionResetComboBox.RightToLeft")));
			this.u_connectionResetComboBox.Size = ((System.Drawing.Size)(resources.GetObject("u_connectionResetComboBox.Size")));
			this.u_connectionResetComboBox.TabIndex = ((int)(resources.GetObject("u_connectionResetComboBox.TabIndex")));
			this.u_connectionResetComboBox.Text = resources.GetString("u_connectionResetComboBox.Text");
			this.u_connectionResetComboBox.Visible = ((bool)(resources.GetObject("u_connectionResetComboBox.Visible")));
			this.u_connectionResetComboBox.SelectedIndexChanged += new System.EventHandler(this.u_connectionResetComboBox_SelectedIndexChanged);
			// 
			// u_connectionResetLbl
			// 
			this.u_connectionResetLbl.AccessibleDescription = resources.GetString("u_connectionResetLbl.AccessibleDescription");
			this.u_connectionResetLbl.AccessibleName = resources.GetString("u_connectionResetLbl.AccessibleName");
			this.u_connectionResetLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_connectionResetLbl.Anchor")));
			this.u_connectionResetLbl.AutoSize = ((bool)(resources.GetObject("u_connectionResetLbl.AutoSize")));
			this.u_connectionResetLbl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_connectionResetLbl.Dock")));
			this.u_connectionResetLbl.Enabled = ((bool)(resources.GetObject("u_connectionResetLbl.Enabled")));
			this.u_connectionResetLbl.Font = ((System.Drawing.Font)(resources.GetObject("u_connectionResetLbl.Font")));
			this.u_connectionResetLbl.Image = ((System.Drawing.Image)(resources.GetObject("u_connectionResetLbl.Image")));
			this.u_connectionResetLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_connectionResetLbl.ImageAlign")));
			this.u_connectionResetLbl.ImageIndex = ((int)(resources.GetObject("u_connectionResetLbl.ImageIndex")));
			this.u_connectionResetLbl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_connectionResetLbl.ImeMode")));
			this.u_connectionResetLbl.Location = ((System.Drawing.Point)(resources.GetObject("u_connectionResetLbl.Location")));
			this.u_connectionResetLbl.Name = "u_connectionResetLbl";
			this.u_connectionResetLbl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_connectionResetLbl.RightToLeft")));
			this.u_connectionResetLbl.Size = ((System.Drawing.Size)(resources.GetObject("u_connectionResetLbl.Size")));
			this.u_connectionResetLbl.TabIndex = ((int)(resources.GetObject("u_connectionResetLbl.TabIndex")));
			this.u_connectionResetLbl.Text = resources.GetString("u_connectionResetLbl.Text");
			this.u_connectionResetLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_connectionResetLbl.TextAlign")));
			this.u_connectionResetLbl.Visible = ((bool)(resources.GetObject("u_connectionResetLbl.Visible")));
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
			this.u_connectionLifeTimeControl.Maximum = new System.Decimal(new int[] {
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
			this.u_maxPoolSizeControl.Maximum = new System.Decimal(new int[] {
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
			this.u_minPoolSizeControl.Maximum = new System.Decimal(new int[] {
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
			// SQLAdvancedOptions
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_sqlConnOptionsGroup);
			this.Controls.Add(this.u_connectionPoolingGroup);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "SQLAdvancedOptions";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.SQLAdvancedOptions_Load);
			this.u_sqlConnOptionsGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.u_packetSizeControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.u_TimeOutControl)).EndInit();
			this.u_connectionPoolingGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.u_connectionLifeTimeControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.u_maxPoolSizeControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.u_minPoolSizeControl)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void SQLAdvancedOptions_Load(object sender, System.EventArgs e)
		{
			// Reads the same resources as InitializeComponent, here to fetch the accessible names.
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SQLAdvancedOptions));
			// Setting Value raises ValueChanged, which writes the same value back into m_Options.
			u_TimeOutControl.Value = m_Options.ConnectionTimeout;
			u_packetSizeControl.Value = m_Options.PacketSize;

			// This prevents the message box from popping up because this control is being initialized
			m_ShowEncryptionOffWarning = false;
			// True selects index 0 (Yes) and false selects index 1 (No).
			u_UseEncryptionComboBox.SelectedIndex = m_Options.UseEncryption ? 0 : 1;
			m_ShowEncryptionOffWarning = true;

			// Raises CheckedChanged only if the value differs from the designer default of
			// checked.
			u_PoolingCheckBox.Checked = m_Options.ConnectionPooling;
			// Min is set before max, and its handler compares against the stored MaxPoolSize. With
			// min 5 and max 100, 5 > 100 is false and both values stand.
			u_minPoolSizeControl.Value = m_Options.MinPoolSize;
			u_maxPoolSizeControl.Value = m_Options.MaxPoolSize;
			u_connectionLifeTimeControl.Value = m_Options.ConnectionLifetime;

			u_connectionResetComboBox.SelectedIndex = m_Options.ConnectionReset ? 0 : 1;
			u_enlistComboBox.SelectedIndex = m_Options.Enlist ? 0 : 1;

			// Needed because CheckedChanged does not fire when pooling was already true.
			EnablePoolingOptions(u_PoolingCheckBox.Checked);

			// Set the accessiblity Name as per Obrotro token diction for
			// Automated Test scripts to refer named CONTROlS
			u_TimeOutControl.CtxAccessibilityName = resources.GetString("u_TimeOutControl.AccessibleName");
			u_packetSizeControl.CtxAccessibilityName = resources.GetString("u_packetSizeControl.AccessibleName");
			u_minPoolSizeControl.CtxAccessibilityName = resources.GetString("u_minPoolSizeControl.AccessibleName");
			u_maxPoolSizeControl.CtxAccessibilityName = resources.GetString("u_maxPoolSizeControl.AccessibleName");
			u_connectionLifeTimeControl.CtxAccessibilityName = resources.GetString("u_connectionLifeTimeControl.AccessibleName");
		}

		private void u_TimeOutControl_ValueChanged(object sender, System.EventArgs e)
		{
			// The control holds whole numbers up to 10000000, so the conversion to int cannot
			// overflow.
			m_Options.ConnectionTimeout = Convert.ToInt32(u_TimeOutControl.Value);
		}

		private void u_packetSizeControl_ValueChanged(object sender, System.EventArgs e)
		{
			m_Options.PacketSize = Convert.ToInt32(u_packetSizeControl.Value);
		}

		private void u_minPoolSizeControl_ValueChanged(object sender, System.EventArgs e)
		{
			m_Options.MinPoolSize = Convert.ToInt32(u_minPoolSizeControl.Value);

			// Clamps min to max. Setting Value re-enters this handler and stores the clamped
			// value. With max 20, entering 25 stores 25, then the control is reset to 20 and 20 is
			// stored.
			if (m_Options.MinPoolSize > m_Options.MaxPoolSize)
			{
				u_minPoolSizeControl.Value = m_Options.MaxPoolSize;
			}
		}

		private void u_maxPoolSizeControl_ValueChanged(object sender, System.EventArgs e)
		{
			m_Options.MaxPoolSize = Convert.ToInt32(u_maxPoolSizeControl.Value);

			// Compares against the min control, which matches the stored MinPoolSize after its
			// handler ran. With min 10, entering 4 stores 4, then the control is reset to 10 and
			// 10 is stored on re-entry.
			if (m_Options.MaxPoolSize < u_minPoolSizeControl.Value)
			{
				u_maxPoolSizeControl.Value = m_Options.MinPoolSize;
			}
		}

		private void u_connectionLifeTimeControl_ValueChanged(object sender, System.EventArgs e)
		{
			m_Options.ConnectionLifetime = Convert.ToInt32(u_connectionLifeTimeControl.Value);
		}

		private void u_connectionResetComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 is Yes.
			m_Options.ConnectionReset = (u_connectionResetComboBox.SelectedIndex == 0);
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
		/// Only the pool-tuning controls are toggled; the pooling check box itself stays enabled.
		/// </summary>
		private void EnablePoolingOptions(bool enabled)
		{
			u_minPoolSizeControl.Enabled = enabled;
			u_maxPoolSizeControl.Enabled = enabled;
			u_connectionLifeTimeControl.Enabled = enabled;
			u_connectionResetComboBox.Enabled = enabled;
			u_enlistComboBox.Enabled = enabled;
		}

		/// <summary>
		/// Gives the focus to the first control of the control (not dialog window)
		/// </summary>
		public void FocusFirstControl()
		{
			u_TimeOutControl.Focus();
		}

		private void u_UseEncryptionComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The choice is stored before the warning, so turning encryption off is kept even
			// after the warning shows.
			m_Options.UseEncryption = u_UseEncryptionComboBox.SelectedIndex == 0;

			if (!m_Options.UseEncryption && m_ShowEncryptionOffWarning)
			{
				string labelName = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$SQLEncryptOffWarning");
				string captionName = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConsoleCaption");
				Obrotro.WinFormsControls.Forms.CtxMessageBox.Show(labelName, captionName, CtxButton.OK,	System.Windows.Forms.MessageBoxIcon.Exclamation);
				m_ShowEncryptionOffWarning = false;
			}
		}

		/// <summary>
		/// Forwards each subscriber to every input control's change event. The designer handlers
		/// were attached first, so m_Options is already updated when a subscriber runs. A clamp in
		/// the pool size handlers makes it fire twice for one edit, and values set in Load also
		/// raise it if it was subscribed earlier.
		/// </summary>
		public event System.EventHandler AnythingChanged
		{
			add 
			{
				this.u_packetSizeControl.ValueChanged+= value;
				this.u_TimeOutControl.ValueChanged+= value;
				this.u_enlistComboBox.SelectedIndexChanged+= value;
				this.u_connectionResetComboBox.SelectedIndexChanged+= value;
				this.u_connectionLifeTimeControl.ValueChanged+= value;
				this.u_maxPoolSizeControl.ValueChanged+= value;
				this.u_minPoolSizeControl.ValueChanged+= value;
				this.u_PoolingCheckBox.CheckedChanged+= value;
				this.u_UseEncryptionComboBox.SelectedIndexChanged+= value;
			}
			// Detaches from the same events that add attached to.
			remove
			{
				this.u_packetSizeControl.ValueChanged -= value;
				this.u_TimeOutControl.ValueChanged -= value;
				this.u_enlistComboBox.SelectedIndexChanged-= value;
				this.u_connectionResetComboBox.SelectedIndexChanged-= value;
				this.u_connectionLifeTimeControl.ValueChanged-= value;
				this.u_maxPoolSizeControl.ValueChanged-= value;
				this.u_minPoolSizeControl.ValueChanged-= value;
				this.u_PoolingCheckBox.CheckedChanged-= value;
				this.u_UseEncryptionComboBox.SelectedIndexChanged-= value;
			}
		}
	}
}
