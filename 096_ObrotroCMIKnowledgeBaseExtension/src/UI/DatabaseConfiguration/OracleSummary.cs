/*
 * A read-only panel that shows a saved Oracle connection setup: the net service name, the user
 * name, and the pooling options. The designer layout is built first. The value labels are then
 * filled either by the two-argument constructor or, after the parameterless one, through the
 * write-only DBConfiguartion and DBCredentials setters. Both paths run the same LoadData
 * overloads. A null argument is skipped, so the affected labels keep their resource text.
 */
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Obrotro.CMI.KnowledgeBaseExtension;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.Types;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration
{
	/// <summary>
	/// Summary description for OracleSummary.
	/// </summary>
	internal class OracleSummary : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox groupBox1;
		private Obrotro.WinFormsControls.Forms.TLabel u_EnlistField;
		private Obrotro.WinFormsControls.Forms.TLabel u_ConnectionLifetimeField;
		private Obrotro.WinFormsControls.Forms.TLabel u_MaxPoolSizeField;
		private Obrotro.WinFormsControls.Forms.TLabel u_MinPoolSizeField;
		private Obrotro.WinFormsControls.Forms.TLabel u_ConnectionPoolingField;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label9;
		private Obrotro.WinFormsControls.Forms.TLabel u_NetServiceField;
		private Obrotro.WinFormsControls.Forms.TLabel u_UnicodeField;
		private Obrotro.WinFormsControls.Forms.TLabel u_UserNameField;
		private System.Windows.Forms.Label label2;
		private System.ComponentModel.Container components = null;
		private Obrotro.WinFormsControls.Forms.TLabel tLabel1;
		private System.Windows.Forms.Label u_minPoolSizeLbl;
		private System.Windows.Forms.Label u_maxPoolSizeLbl;
		private System.Windows.Forms.Label u_connectionLifeTimeLbl;
		private System.Windows.Forms.Label u_enlistLbl;

		// labels that require localisation: ($Yes and $No), bytes, seconds: 
		static string m_YesLabel = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$Yes");
		static string m_NoLabel = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$No");
		static string m_BytesLabel = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$BytesLabel");
		/// <summary>
		/// These strings are static, so they load once per type, not once per control.
		/// m_SecondsLabel is used as a format string, so its localized text needs a {0} placeholder
		/// for the lifetime number to appear.
		/// </summary>
		static string m_SecondsLabel = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$SecondsLabel");
		
		public OracleSummary()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// this() runs InitializeComponent first, so the labels exist before LoadData writes to
		/// them. Configuration and credentials load independently.
		/// </summary>
		public OracleSummary(DBConfiguration config, DBCredentials credentials) : this()
		{
			LoadData(config);
			LoadData(credentials);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OracleSummary));
			this.u_NetServiceField = new Obrotro.WinFormsControls.Forms.TLabel();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.u_EnlistField = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_ConnectionLifetimeField = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_MaxPoolSizeField = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_MinPoolSizeField = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_ConnectionPoolingField = new Obrotro.WinFormsControls.Forms.TLabel();
			this.label13 = new System.Windows.Forms.Label();
			this.u_UnicodeField = new Obrotro.WinFormsControls.Forms.TLabel();
			this.label11 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.u_UserNameField = new Obrotro.WinFormsControls.Forms.TLabel();
			this.label2 = new System.Windows.Forms.Label();
			this.tLabel1 = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_minPoolSizeLbl = new System.Windows.Forms.Label();
			this.u_maxPoolSizeLbl = new System.Windows.Forms.Label();
			this.u_connectionLifeTimeLbl = new System.Windows.Forms.Label();
			this.u_enlistLbl = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_NetServiceField
			// 
			this.u_NetServiceField.AccessibleDescription = resources.GetString("u_NetServiceField.AccessibleDescription");
			this.u_NetServiceField.AccessibleName = resources.GetString("u_NetServiceField.AccessibleName");
			this.u_NetServiceField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_NetServiceField.Anchor")));
			this.u_NetServiceField.AutoScroll = ((bool)(resources.GetObject("u_NetServiceField.AutoScroll")));
			this.u_NetServiceField.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_NetServiceField.AutoScrollMargin")));
			this.u_NetServiceField.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_NetServiceField.AutoScrollMinSize")));
			this.u_NetServiceField.BackColor = System.Drawing.SystemColors.Control;
			this.u_NetServiceField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_NetServiceField.BackgroundImage")));
			this.u_NetServiceField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_NetServiceField.Dock")));
			this.u_NetServiceField.Enabled = ((bool)(resources.GetObject("u_NetServiceField.Enabled")));
			this.u_NetServiceField.Font = ((System.Drawing.Font)(resources.GetObject("u_NetServiceField.Font")));
			this.u_NetServiceField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_NetServiceField.ImeMode")));
			this.u_NetServiceField.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_NetServiceField.Location = ((System.Drawing.Point)(resources.GetObject("u_NetServiceField.Location")));
			this.u_NetServiceField.Name = "u_NetServiceField";
			this.u_NetServiceField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_NetServiceField.RightToLeft")));
			this.u_NetServiceField.Size = ((System.Drawing.Size)(resources.GetObject("u_NetServiceField.Size")));
			this.u_NetServiceField.TabIndex = ((int)(resources.GetObject("u_NetServiceField.TabIndex")));
			this.u_NetServiceField.TruncatedToolTipText = resources.GetString("u_NetServiceField.TruncatedToolTipText");
			this.u_NetServiceField.UnTruncatedToolTipText = resources.GetString("u_NetServiceField.UnTruncatedToolTipText");
			this.u_NetServiceField.UText = resources.GetString("u_NetServiceField.UText");
			this.u_NetServiceField.Visible = ((bool)(resources.GetObject("u_NetServiceField.Visible")));
			// 
			// label4
			// 
			this.label4.AccessibleDescription = resources.GetString("label4.AccessibleDescription");
			this.label4.AccessibleName = resources.GetString("label4.AccessibleName");
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label4.Anchor")));
			this.label4.AutoSize = ((bool)(resources.GetObject("label4.AutoSize")));
			this.label4.BackColor = System.Drawing.SystemColors.Control;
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
			// label3
			// 
			this.label3.AccessibleDescription = resources.GetString("label3.AccessibleDescription");
			this.label3.AccessibleName = resources.GetString("label3.AccessibleName");
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label3.Anchor")));
			this.label3.AutoSize = ((bool)(resources.GetObject("label3.AutoSize")));
			this.label3.BackColor = System.Drawing.SystemColors.Control;
			this.label3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label3.Dock")));
			this.label3.Enabled = ((bool)(resources.GetObject("label3.Enabled")));
			this.label3.Font = ((System.Drawing.Font)(resources.GetObject("label3.Font")));
			this.label3.Image = ((System.Drawing.Image)(resources.GetObject("label3.Image")));
			this.label3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label3.ImageAlign")));
			this.label3.ImageIndex = ((int)(resources.GetObject("label3.ImageIndex")));
			this.label3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label3.ImeMode")));
			this.label3.Location = ((System.Drawing.Point)(resources.GetObject("label3.Location")));
			this.label3.Name = "label3";
			this.label3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label3.RightToLeft")));
			this.label3.Size = ((System.Drawing.Size)(resources.GetObject("label3.Size")));
			this.label3.TabIndex = ((int)(resources.GetObject("label3.TabIndex")));
			this.label3.Text = resources.GetString("label3.Text");
			this.label3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label3.TextAlign")));
			this.label3.Visible = ((bool)(resources.GetObject("label3.Visible")));
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = resources.GetString("groupBox1.AccessibleDescription");
			this.groupBox1.AccessibleName = resources.GetString("groupBox1.AccessibleName");
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox1.Anchor")));
			this.groupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox1.BackgroundImage")));
			this.groupBox1.Controls.Add(this.u_enlistLbl);
			this.groupBox1.Controls.Add(this.u_connectionLifeTimeLbl);
			this.groupBox1.Controls.Add(this.u_maxPoolSizeLbl);
			this.groupBox1.Controls.Add(this.u_minPoolSizeLbl);
			this.groupBox1.Controls.Add(this.u_EnlistField);
			this.groupBox1.Controls.Add(this.u_ConnectionLifetimeField);
			this.groupBox1.Controls.Add(this.u_MaxPoolSizeField);
			this.groupBox1.Controls.Add(this.u_MinPoolSizeField);
			this.groupBox1.Controls.Add(this.u_ConnectionPoolingField);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Controls.Add(this.u_UnicodeField);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.label9);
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
			// u_EnlistField
			// 
			this.u_EnlistField.AccessibleDescription = resources.GetString("u_EnlistField.AccessibleDescription");
			this.u_EnlistField.AccessibleName = resources.GetString("u_EnlistField.AccessibleName");
			this.u_EnlistField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_EnlistField.Anchor")));
			this.u_EnlistField.AutoScroll = ((bool)(resources.GetObject("u_EnlistField.AutoScroll")));
			this.u_EnlistField.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_EnlistField.AutoScrollMargin")));
			this.u_EnlistField.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_EnlistField.AutoScrollMinSize")));
			this.u_EnlistField.BackColor = System.Drawing.SystemColors.Control;
			this.u_EnlistField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_EnlistField.BackgroundImage")));
			this.u_EnlistField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_EnlistField.Dock")));
			this.u_EnlistField.Enabled = ((bool)(resources.GetObject("u_EnlistField.Enabled")));
			this.u_EnlistField.Font = ((System.Drawing.Font)(resources.GetObject("u_EnlistField.Font")));
			this.u_EnlistField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_EnlistField.ImeMode")));
			this.u_EnlistField.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_EnlistField.Location = ((System.Drawing.Point)(resources.GetObject("u_EnlistField.Location")));
			this.u_EnlistField.Name = "u_EnlistField";
			this.u_EnlistField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_EnlistField.RightToLeft")));
			this.u_EnlistField.Size = ((System.Drawing.Size)(resources.GetObject("u_EnlistField.Size")));
			this.u_EnlistField.TabIndex = ((int)(resources.GetObject("u_EnlistField.TabIndex")));
			this.u_EnlistField.TruncatedToolTipText = resources.GetString("u_EnlistField.TruncatedToolTipText");
			this.u_EnlistField.UnTruncatedToolTipText = resources.GetString("u_EnlistField.UnTruncatedToolTipText");
			this.u_EnlistField.UText = resources.GetString("u_EnlistField.UText");
			this.u_EnlistField.Visible = ((bool)(resources.GetObject("u_EnlistField.Visible")));
			// 
			// u_ConnectionLifetimeField
			// 
			this.u_ConnectionLifetimeField.AccessibleDescription = resources.GetString("u_ConnectionLifetimeField.AccessibleDescription");
			this.u_ConnectionLifetimeField.AccessibleName = resources.GetString("u_ConnectionLifetimeField.AccessibleName");
			this.u_ConnectionLifetimeField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_ConnectionLifetimeField.Anchor")));
			this.u_ConnectionLifetimeField.AutoScroll = ((bool)(resources.GetObject("u_ConnectionLifetimeField.AutoScroll")));
			this.u_ConnectionLifetimeField.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_ConnectionLifetimeField.AutoScrollMargin")));
			this.u_ConnectionLifetimeField.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_ConnectionLifetimeField.AutoScrollMinSize")));
			this.u_ConnectionLifetimeField.BackColor = System.Drawing.SystemColors.Control;
			this.u_ConnectionLifetimeField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_ConnectionLifetimeField.BackgroundImage")));
			this.u_ConnectionLifetimeField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_ConnectionLifetimeField.Dock")));
			this.u_ConnectionLifetimeField.Enabled = ((bool)(resources.GetObject("u_ConnectionLifetimeField.Enabled")));
			this.u_ConnectionLifetimeField.Font = ((System.Drawing.Font)(resources.GetObject("u_ConnectionLifetimeField.Font")));
			this.u_ConnectionLifetimeField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_ConnectionLifetimeField.ImeMode")));
			this.u_ConnectionLifetimeField.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_ConnectionLifetimeField.Location = ((System.Drawing.Point)(resources.GetObject("u_ConnectionLifetimeField.Location")));
			this.u_ConnectionLifetimeField.Name = "u_ConnectionLifetimeField";
			this.u_ConnectionLifetimeField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_ConnectionLifetimeField.RightToLeft")));
			this.u_ConnectionLifetimeField.Size = ((System.Drawing.Size)(resources.GetObject("u_ConnectionLifetimeField.Size")));
			this.u_ConnectionLifetimeField.TabIndex = ((int)(resources.GetObject("u_ConnectionLifetimeField.TabIndex")));
			this.u_ConnectionLifetimeField.TruncatedToolTipText = resources.GetString("u_ConnectionLifetimeField.TruncatedToolTipText");
			this.u_ConnectionLifetimeField.UnTruncatedToolTipText = resources.GetString("u_ConnectionLifetimeField.UnTruncatedToolTipText");
			this.u_ConnectionLifetimeField.UText = resources.GetString("u_ConnectionLifetimeField.UText");
			this.u_ConnectionLifetimeField.Visible = ((bool)(resources.GetObject("u_ConnectionLifetimeField.Visible")));
			// 
			// u_MaxPoolSizeField
			// 
			this.u_MaxPoolSizeField.AccessibleDescription = resources.GetString("u_MaxPoolSizeField.AccessibleDescription");
			this.u_MaxPoolSizeField.AccessibleName = resources.GetString("u_MaxPoolSizeField.AccessibleName");
			this.u_MaxPoolSizeField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_MaxPoolSizeField.Anchor")));
			this.u_MaxPoolSizeField.AutoScroll = ((bool)(resources.GetObject("u_MaxPoolSizeField.AutoScroll")));
			this.u_MaxPoolSizeField.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_MaxPoolSizeField.AutoScrollMargin")));
			this.u_MaxPoolSizeField.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_MaxPoolSizeField.AutoScrollMinSize")));
			this.u_MaxPoolSizeField.BackColor = System.Drawing.SystemColors.Control;
			this.u_MaxPoolSizeField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_MaxPoolSizeField.BackgroundImage")));
			this.u_MaxPoolSizeField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_MaxPoolSizeField.Dock")));
			this.u_MaxPoolSizeField.Enabled = ((bool)(resources.GetObject("u_MaxPoolSizeField.Enabled")));
			this.u_MaxPoolSizeField.Font = ((System.Drawing.Font)(resources.GetObject("u_MaxPoolSizeField.Font")));
			this.u_MaxPoolSizeField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_MaxPoolSizeField.ImeMode")));
			this.u_MaxPoolSizeField.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_MaxPoolSizeField.Location = ((System.Drawing.Point)(resources.GetObject("u_MaxPoolSizeField.Location")));
			this.u_MaxPoolSizeField.Name = "u_MaxPoolSizeField";
			this.u_MaxPoolSizeField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_MaxPoolSizeField.RightToLeft")));
			this.u_MaxPoolSizeField.Size = ((System.Drawing.Size)(resources.GetObject("u_MaxPoolSizeField.Size")));
			this.u_MaxPoolSizeField.TabIndex = ((int)(resources.GetObject("u_MaxPoolSizeField.TabIndex")));
			this.u_MaxPoolSizeField.TruncatedToolTipText = resources.GetString("u_MaxPoolSizeField.TruncatedToolTipText");
			this.u_MaxPoolSizeField.UnTruncatedToolTipText = resources.GetString("u_MaxPoolSizeField.UnTruncatedToolTipText");
			this.u_MaxPoolSizeField.UText = resources.GetString("u_MaxPoolSizeField.UText");
			this.u_MaxPoolSizeField.Visible = ((bool)(resources.GetObject("u_MaxPoolSizeField.Visible")));
			// 
			// u_MinPoolSizeField
			// 
			this.u_MinPoolSizeField.AccessibleDescription = resources.GetString("u_MinPoolSizeField.AccessibleDescription");
			this.u_MinPoolSizeField.AccessibleName = resources.GetString("u_MinPoolSizeField.AccessibleName");
			this.u_MinPoolSizeField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_MinPoolSizeField.Anchor")));
			this.u_MinPoolSizeField.AutoScroll = ((bool)(resources.GetObject("u_MinPoolSizeField.AutoScroll")));
			this.u_MinPoolSizeField.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_MinPoolSizeField.AutoScrollMargin")));
			this.u_MinPoolSizeField.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_MinPoolSizeField.AutoScrollMinSize")));
			this.u_MinPoolSizeField.BackColor = System.Drawing.SystemColors.Control;
			this.u_MinPoolSizeField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_MinPoolSizeField.BackgroundImage")));
			this.u_MinPoolSizeField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_MinPoolSizeField.Dock")));
			this.u_MinPoolSizeField.Enabled = ((bool)(resources.GetObject("u_MinPoolSizeField.Enabled")));
			this.u_MinPoolSizeField.Font = ((System.Drawing.Font)(resources.GetObject("u_MinPoolSizeField.Font")));
			this.u_MinPoolSizeField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_MinPoolSizeField.ImeMode")));
			this.u_MinPoolSizeField.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_MinPoolSizeField.Location = ((System.Drawing.Point)(resources.GetObject("u_MinPoolSizeField.Location")));
			this.u_MinPoolSizeField.Name = "u_MinPoolSizeField";
			this.u_MinPoolSizeField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_MinPoolSizeField.RightToLeft")));
			this.u_MinPoolSizeField.Size = ((System.Drawing.Size)(resources.GetObject("u_MinPoolSizeField.Size")));
			this.u_MinPoolSizeField.TabIndex = ((int)(resources.GetObject("u_MinPoolSizeField.TabIndex")));
			this.u_MinPoolSizeField.TruncatedToolTipText = resources.GetString("u_MinPoolSizeField.TruncatedToolTipText");
			this.u_MinPoolSizeField.UnTruncatedToolTipText = resources.GetString("u_MinPoolSizeField.UnTruncatedToolTipText");
			this.u_MinPoolSizeField.UText = resources.GetString("u_MinPoolSizeField.UText");
			this.u_MinPoolSizeField.Visible = ((bool)(resources.GetObject("u_MinPoolSizeField.Visible")));
			// 
			// u_ConnectionPoolingField
			// 
			this.u_ConnectionPoolingField.AccessibleDescription = resources.GetString("u_ConnectionPoolingField.AccessibleDescription");
			this.u_ConnectionPoolingField.AccessibleName = resources.GetString("u_ConnectionPoolingField.AccessibleName");
			this.u_ConnectionPoolingField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_ConnectionPoolingField.Anchor")));
			this.u_ConnectionPoolingField.AutoScroll = ((bool)(resources.GetObject("u_ConnectionPoolingField.AutoScroll")));
			this.u_ConnectionPoolingField.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_ConnectionPoolingField.AutoScrollMargin")));
			this.u_ConnectionPoolingField.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_ConnectionPoolingField.AutoScrollMinSize")));
			this.u_ConnectionPoolingField.BackColor = System.Drawing.SystemColors.Control;
			this.u_ConnectionPoolingField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_ConnectionPoolingField.BackgroundImage")));
			this.u_ConnectionPoolingField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_ConnectionPoolingField.Dock")));
			this.u_ConnectionPoolingField.Enabled = ((bool)(resources.GetObject("u_ConnectionPoolingField.Enabled")));
			this.u_ConnectionPoolingField.Font = ((System.Drawing.Font)(resources.GetObject("u_ConnectionPoolingField.Font")));
			this.u_ConnectionPoolingField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_ConnectionPoolingField.ImeMode")));
			this.u_ConnectionPoolingField.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_ConnectionPoolingField.Location = ((System.Drawing.Point)(resources.GetObject("u_ConnectionPoolingField.Location")));
			this.u_ConnectionPoolingField.Name = "u_ConnectionPoolingField";
			this.u_ConnectionPoolingField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_ConnectionPoolingField.RightToLeft")));
			this.u_ConnectionPoolingField.Size = ((System.Drawing.Size)(resources.GetObject("u_ConnectionPoolingField.Size")));
			this.u_ConnectionPoolingField.TabIndex = ((int)(resources.GetObject("u_ConnectionPoolingField.TabIndex")));
			this.u_ConnectionPoolingField.TruncatedToolTipText = resources.GetString("u_ConnectionPoolingField.TruncatedToolTipText");
			this.u_ConnectionPoolingField.UnTruncatedToolTipText = resources.GetString("u_ConnectionPoolingField.UnTruncatedToolTipText");
			this.u_ConnectionPoolingField.UText = resources.GetString("u_ConnectionPoolingField.UText");
			this.u_ConnectionPoolingField.Visible = ((bool)(resources.GetObject("u_ConnectionPoolingField.Visible")));
			// 
			// label13
			// 
			this.label13.AccessibleDescription = resources.GetString("label13.AccessibleDescription");
			this.label13.AccessibleName = resources.GetString("label13.AccessibleName");
			this.label13.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label13.Anchor")));
			this.label13.AutoSize = ((bool)(resources.GetObject("label13.AutoSize")));
			this.label13.BackColor = System.Drawing.SystemColors.Control;
			this.label13.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label13.Dock")));
			this.label13.Enabled = ((bool)(resources.GetObject("label13.Enabled")));
			this.label13.Font = ((System.Drawing.Font)(resources.GetObject("label13.Font")));
			this.label13.Image = ((System.Drawing.Image)(resources.GetObject("label13.Image")));
			this.label13.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label13.ImageAlign")));
			this.label13.ImageIndex = ((int)(resources.GetObject("label13.ImageIndex")));
			this.label13.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label13.ImeMode")));
			this.label13.Location = ((System.Drawing.Point)(resources.GetObject("label13.Location")));
			this.label13.Name = "label13";
			this.label13.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label13.RightToLeft")));
			this.label13.Size = ((System.Drawing.Size)(resources.GetObject("label13.Size")));
			this.label13.TabIndex = ((int)(resources.GetObject("label13.TabIndex")));
			this.label13.Text = resources.GetString("label13.Text");
			this.label13.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label13.TextAlign")));
			this.label13.Visible = ((bool)(resources.GetObject("label13.Visible")));
			// 
			// u_UnicodeField
			// 
			this.u_UnicodeField.AccessibleDescription = resources.GetString("u_UnicodeField.AccessibleDescription");
			this.u_UnicodeField.AccessibleName = resources.GetString("u_UnicodeField.AccessibleName");
			this.u_UnicodeField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_UnicodeField.Anchor")));
			this.u_UnicodeField.AutoScroll = ((bool)(resources.GetObject("u_UnicodeField.AutoScroll")));
			this.u_UnicodeField.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_UnicodeField.AutoScrollMargin")));
			this.u_UnicodeField.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_UnicodeField.AutoScrollMinSize")));
			this.u_UnicodeField.BackColor = System.Drawing.SystemColors.Control;
			this.u_UnicodeField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_UnicodeField.BackgroundImage")));
			this.u_UnicodeField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_UnicodeField.Dock")));
			this.u_UnicodeField.Enabled = ((bool)(resources.GetObject("u_UnicodeField.Enabled")));
			this.u_UnicodeField.Font = ((System.Drawing.Font)(resources.GetObject("u_UnicodeField.Font")));
			this.u_UnicodeField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_UnicodeField.ImeMode")));
			this.u_UnicodeField.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_UnicodeField.Location = ((System.Drawing.Point)(resources.GetObject("u_UnicodeField.Location")));
			this.u_UnicodeField.Name = "u_UnicodeField";
			this.u_UnicodeField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_UnicodeField.RightToLeft")));
			this.u_UnicodeField.Size = ((System.Drawing.Size)(resources.GetObject("u_UnicodeField.Size")));
			this.u_UnicodeField.TabIndex = ((int)(resources.GetObject("u_UnicodeField.TabIndex")));
			this.u_UnicodeField.TruncatedToolTipText = resources.GetString("u_UnicodeField.TruncatedToolTipText");
			this.u_UnicodeField.UnTruncatedToolTipText = resources.GetString("u_UnicodeField.UnTruncatedToolTipText");
			this.u_UnicodeField.UText = resources.GetString("u_UnicodeField.UText");
			this.u_UnicodeField.Visible = ((bool)(resources.GetObject("u_UnicodeField.Visible")));
			// 
			// label11
			// 
			this.label11.AccessibleDescription = resources.GetString("label11.AccessibleDescription");
			this.label11.AccessibleName = resources.GetString("label11.AccessibleName");
			this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label11.Anchor")));
			this.label11.AutoSize = ((bool)(resources.GetObject("label11.AutoSize")));
			this.label11.BackColor = System.Drawing.SystemColors.Control;
			this.label11.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label11.Dock")));
			this.label11.Enabled = ((bool)(resources.GetObject("label11.Enabled")));
			this.label11.Font = ((System.Drawing.Font)(resources.GetObject("label11.Font")));
			this.label11.Image = ((System.Drawing.Image)(resources.GetObject("label11.Image")));
			this.label11.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label11.ImageAlign")));
			this.label11.ImageIndex = ((int)(resources.GetObject("label11.ImageIndex")));
			this.label11.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label11.ImeMode")));
			this.label11.Location = ((System.Drawing.Point)(resources.GetObject("label11.Location")));
			this.label11.Name = "label11";
			this.label11.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label11.RightToLeft")));
			this.label11.Size = ((System.Drawing.Size)(resources.GetObject("label11.Size")));
			this.label11.TabIndex = ((int)(resources.GetObject("label11.TabIndex")));
			this.label11.Text = resources.GetString("label11.Text");
			this.label11.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label11.TextAlign")));
			this.label11.Visible = ((bool)(resources.GetObject("label11.Visible")));
			// 
			// label9
			// 
			this.label9.AccessibleDescription = resources.GetString("label9.AccessibleDescription");
			this.label9.AccessibleName = resources.GetString("label9.AccessibleName");
			this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label9.Anchor")));
			this.label9.AutoSize = ((bool)(resources.GetObject("label9.AutoSize")));
			this.label9.BackColor = System.Drawing.SystemColors.Control;
			this.label9.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label9.Dock")));
			this.label9.Enabled = ((bool)(resources.GetObject("label9.Enabled")));
			this.label9.Font = ((System.Drawing.Font)(resources.GetObject("label9.Font")));
			this.label9.Image = ((System.Drawing.Image)(resources.GetObject("label9.Image")));
			this.label9.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label9.ImageAlign")));
			this.label9.ImageIndex = ((int)(resources.GetObject("label9.ImageIndex")));
			this.label9.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label9.ImeMode")));
			this.label9.Location = ((System.Drawing.Point)(resources.GetObject("label9.Location")));
			this.label9.Name = "label9";
			this.label9.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label9.RightToLeft")));
			this.label9.Size = ((System.Drawing.Size)(resources.GetObject("label9.Size")));
			this.label9.TabIndex = ((int)(resources.GetObject("label9.TabIndex")));
			this.label9.Text = resources.GetString("label9.Text");
			this.label9.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label9.TextAlign")));
			this.label9.Visible = ((bool)(resources.GetObject("label9.Visible")));
			// 
			// u_UserNameField
			// 
			this.u_UserNameField.AccessibleDescription = resources.GetString("u_UserNameField.AccessibleDescription");
			this.u_UserNameField.AccessibleName = resources.GetString("u_UserNameField.AccessibleName");
			this.u_UserNameField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_UserNameField.Anchor")));
			this.u_UserNameField.AutoScroll = ((bool)(resources.GetObject("u_UserNameField.AutoScroll")));
			this.u_UserNameField.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_UserNameField.AutoScrollMargin")));
			this.u_UserNameField.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_UserNameField.AutoScrollMinSize")));
			this.u_UserNameField.BackColor = System.Drawing.SystemColors.Control;
			this.u_UserNameField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_UserNameField.BackgroundImage")));
			this.u_UserNameField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_UserNameField.Dock")));
			this.u_UserNameField.Enabled = ((bool)(resources.GetObject("u_UserNameField.Enabled")));
			this.u_UserNameField.Font = ((System.Drawing.Font)(resources.GetObject("u_UserNameField.Font")));
			this.u_UserNameField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_UserNameField.ImeMode")));
			this.u_UserNameField.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_UserNameField.Location = ((System.Drawing.Point)(resources.GetObject("u_UserNameField.Location")));
			this.u_UserNameField.Name = "u_UserNameField";
			this.u_UserNameField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_UserNameField.RightToLeft")));
			this.u_UserNameField.Size = ((System.Drawing.Size)(resources.GetObject("u_UserNameField.Size")));
			this.u_UserNameField.TabIndex = ((int)(resources.GetObject("u_UserNameField.TabIndex")));
			this.u_UserNameField.TruncatedToolTipText = resources.GetString("u_UserNameField.TruncatedToolTipText");
			this.u_UserNameField.UnTruncatedToolTipText = resources.GetString("u_UserNameField.UnTruncatedToolTipText");
			this.u_UserNameField.UText = resources.GetString("u_UserNameField.UText");
			this.u_UserNameField.Visible = ((bool)(resources.GetObject("u_UserNameField.Visible")));
			// 
			// label2
			// 
			this.label2.AccessibleDescription = resources.GetString("label2.AccessibleDescription");
			this.label2.AccessibleName = resources.GetString("label2.AccessibleName");
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label2.Anchor")));
			this.label2.AutoSize = ((bool)(resources.GetObject("label2.AutoSize")));
			this.label2.BackColor = System.Drawing.SystemColors.Control;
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
			// tLabel1
			// 
			this.tLabel1.AccessibleDescription = resources.GetString("tLabel1.AccessibleDescription");
			this.tLabel1.AccessibleName = resources.GetString("tLabel1.AccessibleName");
			this.tLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tLabel1.Anchor")));
			this.tLabel1.AutoScroll = ((bool)(resources.GetObject("tLabel1.AutoScroll")));
			this.tLabel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tLabel1.AutoScrollMargin")));
			this.tLabel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tLabel1.AutoScrollMinSize")));
			this.tLabel1.BackColor = System.Drawing.SystemColors.Control;
			this.tLabel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tLabel1.BackgroundImage")));
			this.tLabel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tLabel1.Dock")));
			this.tLabel1.Enabled = ((bool)(resources.GetObject("tLabel1.Enabled")));
			this.tLabel1.Font = ((System.Drawing.Font)(resources.GetObject("tLabel1.Font")));
			this.tLabel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tLabel1.ImeMode")));
			this.tLabel1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.tLabel1.Location = ((System.Drawing.Point)(resources.GetObject("tLabel1.Location")));
			this.tLabel1.Name = "tLabel1";
			this.tLabel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tLabel1.RightToLeft")));
			this.tLabel1.Size = ((System.Drawing.Size)(resources.GetObject("tLabel1.Size")));
			this.tLabel1.TabIndex = ((int)(resources.GetObject("tLabel1.TabIndex")));
			this.tLabel1.TruncatedToolTipText = resources.GetString("tLabel1.TruncatedToolTipText");
			this.tLabel1.UnTruncatedToolTipText = resources.GetString("tLabel1.UnTruncatedToolTipText");
			this.tLabel1.UText = resources.GetString("tLabel1.UText");
			this.tLabel1.Visible = ((bool)(resources.GetObject("tLabel1.Visible")));
			// 
			// u_minPoolSizeLbl
			// 
			this.u_minPoolSizeLbl.AccessibleDescription = resources.GetString("u_minPoolSizeLbl.AccessibleDescription");
			this.u_minPoolSizeLbl.AccessibleName = resources.GetString("u_minPoolSizeLbl.AccessibleName");
			this.u_minPoolSizeLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_minPoolSizeLbl.Anchor")));
			this.u_minPoolSizeLbl.AutoSize = ((bool)(resources.GetObject("u_minPoolSizeLbl.AutoSize")));
			this.u_minPoolSizeLbl.BackColor = System.Drawing.SystemColors.Control;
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
			// u_maxPoolSizeLbl
			// 
			this.u_maxPoolSizeLbl.AccessibleDescription = resources.GetString("u_maxPoolSizeLbl.AccessibleDescription");
			this.u_maxPoolSizeLbl.AccessibleName = resources.GetString("u_maxPoolSizeLbl.AccessibleName");
			this.u_maxPoolSizeLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_maxPoolSizeLbl.Anchor")));
			this.u_maxPoolSizeLbl.AutoSize = ((bool)(resources.GetObject("u_maxPoolSizeLbl.AutoSize")));
			this.u_maxPoolSizeLbl.BackColor = System.Drawing.SystemColors.Control;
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
			// u_connectionLifeTimeLbl
			// 
			this.u_connectionLifeTimeLbl.AccessibleDescription = resources.GetString("u_connectionLifeTimeLbl.AccessibleDescription");
			this.u_connectionLifeTimeLbl.AccessibleName = resources.GetString("u_connectionLifeTimeLbl.AccessibleName");
			this.u_connectionLifeTimeLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_connectionLifeTimeLbl.Anchor")));
			this.u_connectionLifeTimeLbl.AutoSize = ((bool)(resources.GetObject("u_connectionLifeTimeLbl.AutoSize")));
			this.u_connectionLifeTimeLbl.BackColor = System.Drawing.SystemColors.Control;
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
			// u_enlistLbl
			// 
			this.u_enlistLbl.AccessibleDescription = resources.GetString("u_enlistLbl.AccessibleDescription");
			this.u_enlistLbl.AccessibleName = resources.GetString("u_enlistLbl.AccessibleName");
			this.u_enlistLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_enlistLbl.Anchor")));
			this.u_enlistLbl.AutoSize = ((bool)(resources.GetObject("u_enlistLbl.AutoSize")));
			this.u_enlistLbl.BackColor = System.Drawing.SystemColors.Control;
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
			// OracleSummary
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.tLabel1);
			this.Controls.Add(this.u_UserNameField);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.u_NetServiceField);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.groupBox1);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "OracleSummary";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Booleans become the localized Yes or No text. Pool sizes are shown with a plain
		/// ToString.
		/// </summary>
		private void LoadData(DBConfiguration config)
		{
			if (config != null)
			{
				u_NetServiceField.UText = config.OracleServiceName;
				u_UnicodeField.UText = config.OracleAdvancedOptions.Unicode ? m_YesLabel : m_NoLabel;
				u_ConnectionPoolingField.UText = config.OracleAdvancedOptions.ConnectionPooling ? m_YesLabel : m_NoLabel;
				u_MinPoolSizeField.UText = config.OracleAdvancedOptions.MinPoolSize.ToString();
				u_MaxPoolSizeField.UText = config.OracleAdvancedOptions.MaxPoolSize.ToString();
				// For example, if the localized text is "{0} s" and ConnectionLifetime is 60, the
				// field reads "60 s".
				u_ConnectionLifetimeField.UText = string.Format(m_SecondsLabel, config.OracleAdvancedOptions.ConnectionLifetime);
				u_EnlistField.UText = config.OracleAdvancedOptions.Enlist ? m_YesLabel : m_NoLabel;
			}
		}

		/// <summary>
		/// Only the user name is shown from the credentials.
		/// </summary>
		private void LoadData(DBCredentials credentials)
		{
			if (credentials != null)
			{
				u_UserNameField.UText = credentials.UserName;
			}
		}

		/// <summary>
		/// This setter is write-only. Each assignment overwrites the displayed values, and null
		/// leaves them as they were.
		/// </summary>
		public DBConfiguration DBConfiguartion
		{
			set
			{
				LoadData(value);
			}
		}

		public DBCredentials DBCredentials
		{
			set
			{
				LoadData(value);
			}
		}
	}
}
