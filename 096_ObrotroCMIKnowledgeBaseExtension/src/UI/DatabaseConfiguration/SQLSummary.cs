/*
 * A read-only WinForms panel that shows a database configuration's SQL Server settings as text.
 * InitializeComponent builds every label and the options group box from the type's resources. A
 * DBConfiguration then reaches LoadData either through the constructor or through the write-only
 * DBConfiguartion property, and LoadData writes each setting into a field label. Passing null
 * leaves whatever text the resources gave the labels.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration
{
    internal class SQLSummary : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// These four strings are loaded once for the type and shared by every instance. The
        /// seconds and bytes texts are later used as String.Format patterns.
        /// </summary>
        private static string m_YesLabel = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$Yes");
        private static string m_NoLabel = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$No");
        private static string m_BytesLabel = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$BytesLabel");
        private static string m_SecondsLabel = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$SecondsLabel");

        private TLabel u_DatabaseNameField;
        private TLabel u_DatabaseServerField;
        private TLabel label8;
        private Label label4;
        private Label label5;
        private Label label3;
        private GroupBox groupBox1;
        private TLabel u_EnlistField;
        private TLabel u_ConnectionResetField;
        private TLabel u_ConnectionLifetimeField;
        private TLabel u_MaxPoolSizeField;
        private TLabel u_MinPoolSizeField;
        private TLabel u_ConnectionPoolingField;
        private Label label13;
        private TLabel u_PacketSizeField;
        private Label label11;
        private TLabel u_ConnectionTimeoutField;
        private Label label9;
        private Label tLabel2;
        private TLabel u_UseEncryptionField;
        private System.ComponentModel.Container components = null;
        private Label u_minPoolSizeLbl;
        private Label u_maxPoolSizeLbl;
        private Label u_connectionLifeTimeLbl;
        private Label u_connectionResetLbl;
        private Label u_enlistLbl;

        public SQLSummary()
        {
            InitializeComponent();

          
        }

        /// <summary>
        /// Chains to the parameterless constructor so the controls exist before LoadData writes to
        /// them.
        /// </summary>
        public SQLSummary(DBConfiguration config)
            : this()
        {
            LoadData(config);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every property is read from the resource manager keyed by control name, so layout and
        /// text come from resources rather than from this code.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SQLSummary));
            this.u_DatabaseNameField = new TLabel();
            this.u_DatabaseServerField = new TLabel();
            this.label8 = new TLabel();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label3 = new Label();
            this.groupBox1 = new GroupBox();
            this.u_UseEncryptionField = new TLabel();
            this.u_EnlistField = new TLabel();
            this.u_ConnectionResetField = new TLabel();
            this.u_ConnectionLifetimeField = new TLabel();
            this.u_MaxPoolSizeField = new TLabel();
            this.u_MinPoolSizeField = new TLabel();
            this.u_ConnectionPoolingField = new TLabel();
            this.u_PacketSizeField = new TLabel();
            this.u_ConnectionTimeoutField = new TLabel();
            this.label9 = new Label();
            this.label11 = new Label();
            this.tLabel2 = new Label();
            this.label13 = new Label();
            this.u_minPoolSizeLbl = new Label();
            this.u_maxPoolSizeLbl = new Label();
            this.u_connectionLifeTimeLbl = new Label();
            this.u_connectionResetLbl = new Label();
            this.u_enlistLbl = new Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_DatabaseNameField
            // 
            this.u_DatabaseNameField.AccessibleDescription = resources.GetString("u_DatabaseNameField.AccessibleDescription");
            this.u_DatabaseNameField.AccessibleName = resources.GetString("u_DatabaseNameField.AccessibleName");
            this.u_DatabaseNameField.Anchor = ((AnchorStyles)(resources.GetObject("u_DatabaseNameField.Anchor")));
            this.u_DatabaseNameField.AutoScroll = ((bool)(resources.GetObject("u_DatabaseNameField.AutoScroll")));
            this.u_DatabaseNameField.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_DatabaseNameField.AutoScrollMargin")));
            this.u_DatabaseNameField.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_DatabaseNameField.AutoScrollMinSize")));
            this.u_DatabaseNameField.BackColor = System.Drawing.SystemColors.Control;
            this.u_DatabaseNameField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_DatabaseNameField.BackgroundImage")));
            this.u_DatabaseNameField.Dock = ((DockStyle)(resources.GetObject("u_DatabaseNameField.Dock")));
            this.u_DatabaseNameField.Enabled = ((bool)(resources.GetObject("u_DatabaseNameField.Enabled")));
            this.u_DatabaseNameField.Font = ((System.Drawing.Font)(resources.GetObject("u_DatabaseNameField.Font")));
            this.u_DatabaseNameField.ImeMode = ((ImeMode)(resources.GetObject("u_DatabaseNameField.ImeMode")));
            this.u_DatabaseNameField.LinkArea = new LinkArea(0, 0);
            this.u_DatabaseNameField.Location = ((System.Drawing.Point)(resources.GetObject("u_DatabaseNameField.Location")));
            this.u_DatabaseNameField.Name = "u_DatabaseNameField";
            this.u_DatabaseNameField.RightToLeft = ((RightToLeft)(resources.GetObject("u_DatabaseNameField.RightToLeft")));
            this.u_DatabaseNameField.Size = ((System.Drawing.Size)(resources.GetObject("u_DatabaseNameField.Size")));
            this.u_DatabaseNameField.TabIndex = ((int)(resources.GetObject("u_DatabaseNameField.TabIndex")));
            this.u_DatabaseNameField.TruncatedToolTipText = resources.GetString("u_DatabaseNameField.TruncatedToolTipText");
            this.u_DatabaseNameField.UnTruncatedToolTipText = resources.GetString("u_DatabaseNameField.UnTruncatedToolTipText");
            this.u_DatabaseNameField.UText = resources.GetString("u_DatabaseNameField.UText");
            this.u_DatabaseNameField.Visible = ((bool)(resources.GetObject("u_DatabaseNameField.Visible")));
            // 
            // u_DatabaseServerField
            // 
            this.u_DatabaseServerField.AccessibleDescription = resources.GetString("u_DatabaseServerField.AccessibleDescription");
            this.u_DatabaseServerField.AccessibleName = resources.GetString("u_DatabaseServerField.AccessibleName");
            this.u_DatabaseServerField.Anchor = ((AnchorStyles)(resources.GetObject("u_DatabaseServerField.Anchor")));
            this.u_DatabaseServerField.AutoScroll = ((bool)(resources.GetObject("u_DatabaseServerField.AutoScroll")));
            this.u_DatabaseServerField.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_DatabaseServerField.AutoScrollMargin")));
            this.u_DatabaseServerField.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_DatabaseServerField.AutoScrollMinSize")));
            this.u_DatabaseServerField.BackColor = System.Drawing.SystemColors.Control;
            this.u_DatabaseServerField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_DatabaseServerField.BackgroundImage")));
            this.u_DatabaseServerField.Dock = ((DockStyle)(resources.GetObject("u_DatabaseServerField.Dock")));
            this.u_DatabaseServerField.Enabled = ((bool)(resources.GetObject("u_DatabaseServerField.Enabled")));
            this.u_DatabaseServerField.Font = ((System.Drawing.Font)(resources.GetObject("u_DatabaseServerField.Font")));
            this.u_DatabaseServerField.ImeMode = ((ImeMode)(resources.GetObject("u_DatabaseServerField.ImeMode")));
            this.u_DatabaseServerField.LinkArea = new LinkArea(0, 0);
            this.u_DatabaseServerField.Location = ((System.Drawing.Point)(resources.GetObject("u_DatabaseServerField.Location")));
            this.u_DatabaseServerField.Name = "u_DatabaseServerField";
            this.u_DatabaseServerField.RightToLeft = ((RightToLeft)(resources.GetObject("u_DatabaseServerField.RightToLeft")));
            this.u_DatabaseServerField.Size = ((System.Drawing.Size)(resources.GetObject("u_DatabaseServerField.Size")));
            this.u_DatabaseServerField.TabIndex = ((int)(resources.GetObject("u_DatabaseServerField.TabIndex")));
            this.u_DatabaseServerField.TruncatedToolTipText = resources.GetString("u_DatabaseServerField.TruncatedToolTipText");
            this.u_DatabaseServerField.UnTruncatedToolTipText = resources.GetString("u_DatabaseServerField.UnTruncatedToolTipText");
            this.u_DatabaseServerField.UText = resources.GetString("u_DatabaseServerField.UText");
            this.u_DatabaseServerField.Visible = ((bool)(resources.GetObject("u_DatabaseServerField.Visible")));
            // 
            // label8
            // 
            this.label8.AccessibleDescription = resources.GetString("label8.AccessibleDescription");
            this.label8.AccessibleName = resources.GetString("label8.AccessibleName");
            this.label8.Anchor = ((AnchorStyles)(resources.GetObject("label8.Anchor")));
            this.label8.AutoScroll = ((bool)(resources.GetObject("label8.AutoScroll")));
            this.label8.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("label8.AutoScrollMargin")));
            this.label8.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("label8.AutoScrollMinSize")));
            this.label8.BackColor = System.Drawing.SystemColors.Control;
            this.label8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("label8.BackgroundImage")));
            this.label8.Dock = ((DockStyle)(resources.GetObject("label8.Dock")));
            this.label8.Enabled = ((bool)(resources.GetObject("label8.Enabled")));
            this.label8.Font = ((System.Drawing.Font)(resources.GetObject("label8.Font")));
            this.label8.ImeMode = ((ImeMode)(resources.GetObject("label8.ImeMode")));
            this.label8.LinkArea = new LinkArea(0, 0);
            this.label8.Location = ((System.Drawing.Point)(resources.GetObject("label8.Location")));
            this.label8.Name = "label8";
            this.label8.RightToLeft = ((RightToLeft)(resources.GetObject("label8.RightToLeft")));
            this.label8.Size = ((System.Drawing.Size)(resources.GetObject("label8.Size")));
            this.label8.TabIndex = ((int)(resources.GetObject("label8.TabIndex")));
            this.label8.TruncatedToolTipText = resources.GetString("label8.TruncatedToolTipText");
            this.label8.UnTruncatedToolTipText = resources.GetString("label8.UnTruncatedToolTipText");
            this.label8.UText = resources.GetString("label8.UText");
            this.label8.Visible = ((bool)(resources.GetObject("label8.Visible")));
            // 
            // label4
            // 
            this.label4.AccessibleDescription = resources.GetString("label4.AccessibleDescription");
            this.label4.AccessibleName = resources.GetString("label4.AccessibleName");
            this.label4.Anchor = ((AnchorStyles)(resources.GetObject("label4.Anchor")));
            this.label4.AutoSize = ((bool)(resources.GetObject("label4.AutoSize")));
            this.label4.BackColor = System.Drawing.SystemColors.Control;
            this.label4.Dock = ((DockStyle)(resources.GetObject("label4.Dock")));
            this.label4.Enabled = ((bool)(resources.GetObject("label4.Enabled")));
            this.label4.Font = ((System.Drawing.Font)(resources.GetObject("label4.Font")));
            this.label4.Image = ((System.Drawing.Image)(resources.GetObject("label4.Image")));
            this.label4.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label4.ImageAlign")));
            this.label4.ImageIndex = ((int)(resources.GetObject("label4.ImageIndex")));
            this.label4.ImeMode = ((ImeMode)(resources.GetObject("label4.ImeMode")));
            this.label4.Location = ((System.Drawing.Point)(resources.GetObject("label4.Location")));
            this.label4.Name = "label4";
            this.label4.RightToLeft = ((RightToLeft)(resources.GetObject("label4.RightToLeft")));
            this.label4.Size = ((System.Drawing.Size)(resources.GetObject("label4.Size")));
            this.label4.TabIndex = ((int)(resources.GetObject("label4.TabIndex")));
            this.label4.Text = resources.GetString("label4.Text");
            this.label4.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label4.TextAlign")));
            this.label4.Visible = ((bool)(resources.GetObject("label4.Visible")));
            // 
            // label5
            // 
            this.label5.AccessibleDescription = resources.GetString("label5.AccessibleDescription");
            this.label5.AccessibleName = resources.GetString("label5.AccessibleName");
            this.label5.Anchor = ((AnchorStyles)(resources.GetObject("label5.Anchor")));
            this.label5.AutoSize = ((bool)(resources.GetObject("label5.AutoSize")));
            this.label5.BackColor = System.Drawing.SystemColors.Control;
            this.label5.Dock = ((DockStyle)(resources.GetObject("label5.Dock")));
            this.label5.Enabled = ((bool)(resources.GetObject("label5.Enabled")));
            this.label5.Font = ((System.Drawing.Font)(resources.GetObject("label5.Font")));
            this.label5.Image = ((System.Drawing.Image)(resources.GetObject("label5.Image")));
            this.label5.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label5.ImageAlign")));
            this.label5.ImageIndex = ((int)(resources.GetObject("label5.ImageIndex")));
            this.label5.ImeMode = ((ImeMode)(resources.GetObject("label5.ImeMode")));
            this.label5.Location = ((System.Drawing.Point)(resources.GetObject("label5.Location")));
            this.label5.Name = "label5";
            this.label5.RightToLeft = ((RightToLeft)(resources.GetObject("label5.RightToLeft")));
            this.label5.Size = ((System.Drawing.Size)(resources.GetObject("label5.Size")));
            this.label5.TabIndex = ((int)(resources.GetObject("label5.TabIndex")));
            this.label5.Text = resources.GetString("label5.Text");
            this.label5.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label5.TextAlign")));
            this.label5.Visible = ((bool)(resources.GetObject("label5.Visible")));
            // 
            // label3
            // 
            this.label3.AccessibleDescription = resources.GetString("label3.AccessibleDescription");
            this.label3.AccessibleName = resources.GetString("label3.AccessibleName");
            this.label3.Anchor = ((AnchorStyles)(resources.GetObject("label3.Anchor")));
            this.label3.AutoSize = ((bool)(resources.GetObject("label3.AutoSize")));
            this.label3.BackColor = System.Drawing.SystemColors.Control;
            this.label3.Dock = ((DockStyle)(resources.GetObject("label3.Dock")));
            this.label3.Enabled = ((bool)(resources.GetObject("label3.Enabled")));
            this.label3.Font = ((System.Drawing.Font)(resources.GetObject("label3.Font")));
            this.label3.Image = ((System.Drawing.Image)(resources.GetObject("label3.Image")));
            this.label3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label3.ImageAlign")));
            this.label3.ImageIndex = ((int)(resources.GetObject("label3.ImageIndex")));
            this.label3.ImeMode = ((ImeMode)(resources.GetObject("label3.ImeMode")));
            this.label3.Location = ((System.Drawing.Point)(resources.GetObject("label3.Location")));
            this.label3.Name = "label3";
            this.label3.RightToLeft = ((RightToLeft)(resources.GetObject("label3.RightToLeft")));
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
            this.groupBox1.Anchor = ((AnchorStyles)(resources.GetObject("groupBox1.Anchor")));
            this.groupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox1.BackgroundImage")));
            this.groupBox1.Controls.Add(this.u_enlistLbl);
            this.groupBox1.Controls.Add(this.u_connectionResetLbl);
            this.groupBox1.Controls.Add(this.u_connectionLifeTimeLbl);
            this.groupBox1.Controls.Add(this.u_maxPoolSizeLbl);
            this.groupBox1.Controls.Add(this.u_minPoolSizeLbl);
            this.groupBox1.Controls.Add(this.u_UseEncryptionField);
            this.groupBox1.Controls.Add(this.u_EnlistField);
            this.groupBox1.Controls.Add(this.u_ConnectionResetField);
            this.groupBox1.Controls.Add(this.u_ConnectionLifetimeField);
            this.groupBox1.Controls.Add(this.u_MaxPoolSizeField);
            this.groupBox1.Controls.Add(this.u_MinPoolSizeField);
            this.groupBox1.Controls.Add(this.u_ConnectionPoolingField);
            this.groupBox1.Controls.Add(this.u_PacketSizeField);
            this.groupBox1.Controls.Add(this.u_ConnectionTimeoutField);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.tLabel2);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Dock = ((DockStyle)(resources.GetObject("groupBox1.Dock")));
            this.groupBox1.Enabled = ((bool)(resources.GetObject("groupBox1.Enabled")));
            this.groupBox1.Font = ((System.Drawing.Font)(resources.GetObject("groupBox1.Font")));
            this.groupBox1.ImeMode = ((ImeMode)(resources.GetObject("groupBox1.ImeMode")));
            this.groupBox1.Location = ((System.Drawing.Point)(resources.GetObject("groupBox1.Location")));
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.RightToLeft = ((RightToLeft)(resources.GetObject("groupBox1.RightToLeft")));
            this.groupBox1.Size = ((System.Drawing.Size)(resources.GetObject("groupBox1.Size")));
            this.groupBox1.TabIndex = ((int)(resources.GetObject("groupBox1.TabIndex")));
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = resources.GetString("groupBox1.Text");
            this.groupBox1.Visible = ((bool)(resources.GetObject("groupBox1.Visible")));
            // 
            // u_UseEncryptionField
            // 
            this.u_UseEncryptionField.AccessibleDescription = resources.GetString("u_UseEncryptionField.AccessibleDescription");
            this.u_UseEncryptionField.AccessibleName = resources.GetString("u_UseEncryptionField.AccessibleName");
            this.u_UseEncryptionField.Anchor = ((AnchorStyles)(resources.GetObject("u_UseEncryptionField.Anchor")));
            this.u_UseEncryptionField.AutoScroll = ((bool)(resources.GetObject("u_UseEncryptionField.AutoScroll")));
            this.u_UseEncryptionField.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_UseEncryptionField.AutoScrollMargin")));
            this.u_UseEncryptionField.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_UseEncryptionField.AutoScrollMinSize")));
            this.u_UseEncryptionField.BackColor = System.Drawing.SystemColors.Control;
            this.u_UseEncryptionField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_UseEncryptionField.BackgroundImage")));
            this.u_UseEncryptionField.Dock = ((DockStyle)(resources.GetObject("u_UseEncryptionField.Dock")));
            this.u_UseEncryptionField.Enabled = ((bool)(resources.GetObject("u_UseEncryptionField.Enabled")));
            this.u_UseEncryptionField.Font = ((System.Drawing.Font)(resources.GetObject("u_UseEncryptionField.Font")));
            this.u_UseEncryptionField.ImeMode = ((ImeMode)(resources.GetObject("u_UseEncryptionField.ImeMode")));
            this.u_UseEncryptionField.LinkArea = new LinkArea(0, 0);
            this.u_UseEncryptionField.Location = ((System.Drawing.Point)(resources.GetObject("u_UseEncryptionField.Location")));
            this.u_UseEncryptionField.Name = "u_UseEncryptionField";
            this.u_UseEncryptionField.RightToLeft = ((RightToLeft)(resources.GetObject("u_UseEncryptionField.RightToLeft")));
            this.u_UseEncryptionField.Size = ((System.Drawing.Size)(resources.GetObject("u_UseEncryptionField.Size")));
            this.u_UseEncryptionField.TabIndex = ((int)(resources.GetObject("u_UseEncryptionField.TabIndex")));
            this.u_UseEncryptionField.TruncatedToolTipText = resources.GetString("u_UseEncryptionField.TruncatedToolTipText");
            this.u_UseEncryptionField.UnTruncatedToolTipText = resources.GetString("u_UseEncryptionField.UnTruncatedToolTipText");
            this.u_UseEncryptionField.UText = resources.GetString("u_UseEncryptionField.UText");
            this.u_UseEncryptionField.Visible = ((bool)(resources.GetObject("u_UseEncryptionField.Visible")));
            // 
            // u_EnlistField
            // 
            this.u_EnlistField.AccessibleDescription = resources.GetString("u_EnlistField.AccessibleDescription");
            this.u_EnlistField.AccessibleName = resources.GetString("u_EnlistField.AccessibleName");
            this.u_EnlistField.Anchor = ((AnchorStyles)(resources.GetObject("u_EnlistField.Anchor")));
            this.u_EnlistField.AutoScroll = ((bool)(resources.GetObject("u_EnlistField.AutoScroll")));
            this.u_EnlistField.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_EnlistField.AutoScrollMargin")));
            this.u_EnlistField.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_EnlistField.AutoScrollMinSize")));
            this.u_EnlistField.BackColor = System.Drawing.SystemColors.Control;
            this.u_EnlistField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_EnlistField.BackgroundImage")));
            this.u_EnlistField.Dock = ((DockStyle)(resources.GetObject("u_EnlistField.Dock")));
            this.u_EnlistField.Enabled = ((bool)(resources.GetObject("u_EnlistField.Enabled")));
            this.u_EnlistField.Font = ((System.Drawing.Font)(resources.GetObject("u_EnlistField.Font")));
            this.u_EnlistField.ImeMode = ((ImeMode)(resources.GetObject("u_EnlistField.ImeMode")));
            this.u_EnlistField.LinkArea = new LinkArea(0, 0);
            this.u_EnlistField.Location = ((System.Drawing.Point)(resources.GetObject("u_EnlistField.Location")));
            this.u_EnlistField.Name = "u_EnlistField";
            this.u_EnlistField.RightToLeft = ((RightToLeft)(resources.GetObject("u_EnlistField.RightToLeft")));
            this.u_EnlistField.Size = ((System.Drawing.Size)(resources.GetObject("u_EnlistField.Size")));
            this.u_EnlistField.TabIndex = ((int)(resources.GetObject("u_EnlistField.TabIndex")));
            this.u_EnlistField.TruncatedToolTipText = resources.GetString("u_EnlistField.TruncatedToolTipText");
            this.u_EnlistField.UnTruncatedToolTipText = resources.GetString("u_EnlistField.UnTruncatedToolTipText");
            this.u_EnlistField.UText = resources.GetString("u_EnlistField.UText");
            this.u_EnlistField.Visible = ((bool)(resources.GetObject("u_EnlistField.Visible")));
            // 
            // u_ConnectionResetField
            // 
            this.u_ConnectionResetField.AccessibleDescription = resources.GetString("u_ConnectionResetField.AccessibleDescription");
            this.u_ConnectionResetField.AccessibleName = resources.GetString("u_ConnectionResetField.AccessibleName");
            this.u_ConnectionResetField.Anchor = ((AnchorStyles)(resources.GetObject("u_ConnectionResetField.Anchor")));
            this.u_ConnectionResetField.AutoScroll = ((bool)(resources.GetObject("u_ConnectionResetField.AutoScroll")));
            this.u_ConnectionResetField.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_ConnectionResetField.AutoScrollMargin")));
            this.u_ConnectionResetField.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_ConnectionResetField.AutoScrollMinSize")));
            this.u_ConnectionResetField.BackColor = System.Drawing.SystemColors.Control;
            this.u_ConnectionResetField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_ConnectionResetField.BackgroundImage")));
            this.u_ConnectionResetField.Dock = ((DockStyle)(resources.GetObject("u_ConnectionResetField.Dock")));
            this.u_ConnectionResetField.Enabled = ((bool)(resources.GetObject("u_ConnectionResetField.Enabled")));
            this.u_ConnectionResetField.Font = ((System.Drawing.Font)(resources.GetObject("u_ConnectionResetField.Font")));
            this.u_ConnectionResetField.ImeMode = ((ImeMode)(resources.GetObject("u_ConnectionResetField.ImeMode")));
            this.u_ConnectionResetField.LinkArea = new LinkArea(0, 0);
            this.u_ConnectionResetField.Location = ((System.Drawing.Point)(resources.GetObject("u_ConnectionResetField.Location")));
            this.u_ConnectionResetField.Name = "u_ConnectionResetField";
            this.u_ConnectionResetField.RightToLeft = ((RightToLeft)(resources.GetObject("u_ConnectionResetField.RightToLeft")));
            this.u_ConnectionResetField.Size = ((System.Drawing.Size)(resources.GetObject("u_ConnectionResetField.Size")));
            this.u_ConnectionResetField.TabIndex = ((int)(resources.GetObject("u_ConnectionResetField.TabIndex")));
            this.u_ConnectionResetField.TruncatedToolTipText = resources.GetString("u_ConnectionResetField.TruncatedToolTipText");
            this.u_ConnectionResetField.UnTruncatedToolTipText = resources.GetString("u_ConnectionResetField.UnTruncatedToolTipText");
            this.u_ConnectionResetField.UText = resources.GetString("u_ConnectionResetField.UText");
            this.u_ConnectionResetField.Visible = ((bool)(resources.GetObject("u_ConnectionResetField.Visible")));
            // 
            // u_ConnectionLifetimeField
            // 
            this.u_ConnectionLifetimeField.AccessibleDescription = resources.GetString("u_ConnectionLifetimeField.AccessibleDescription");
            this.u_ConnectionLifetimeField.AccessibleName = resources.GetString("u_ConnectionLifetimeField.AccessibleName");
            this.u_ConnectionLifetimeField.Anchor = ((AnchorStyles)(resources.GetObject("u_ConnectionLifetimeField.Anchor")));
            this.u_ConnectionLifetimeField.AutoScroll = ((bool)(resources.GetObject("u_ConnectionLifetimeField.AutoScroll")));
            this.u_ConnectionLifetimeField.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_ConnectionLifetimeField.AutoScrollMargin")));
            this.u_ConnectionLifetimeField.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_ConnectionLifetimeField.AutoScrollMinSize")));
            this.u_ConnectionLifetimeField.BackColor = System.Drawing.SystemColors.Control;
            this.u_ConnectionLifetimeField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_ConnectionLifetimeField.BackgroundImage")));
            this.u_ConnectionLifetimeField.Dock = ((DockStyle)(resources.GetObject("u_ConnectionLifetimeField.Dock")));
            this.u_ConnectionLifetimeField.Enabled = ((bool)(resources.GetObject("u_ConnectionLifetimeField.Enabled")));
            this.u_ConnectionLifetimeField.Font = ((System.Drawing.Font)(resources.GetObject("u_ConnectionLifetimeField.Font")));
            this.u_ConnectionLifetimeField.ImeMode = ((ImeMode)(resources.GetObject("u_ConnectionLifetimeField.ImeMode")));
            this.u_ConnectionLifetimeField.LinkArea = new LinkArea(0, 0);
            this.u_ConnectionLifetimeField.Location = ((System.Drawing.Point)(resources.GetObject("u_ConnectionLifetimeField.Location")));
            this.u_ConnectionLifetimeField.Name = "u_ConnectionLifetimeField";
            this.u_ConnectionLifetimeField.RightToLeft = ((RightToLeft)(resources.GetObject("u_ConnectionLifetimeField.RightToLeft")));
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
            this.u_MaxPoolSizeField.Anchor = ((AnchorStyles)(resources.GetObject("u_MaxPoolSizeField.Anchor")));
            this.u_MaxPoolSizeField.AutoScroll = ((bool)(resources.GetObject("u_MaxPoolSizeField.AutoScroll")));
            this.u_MaxPoolSizeField.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_MaxPoolSizeField.AutoScrollMargin")));
            this.u_MaxPoolSizeField.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_MaxPoolSizeField.AutoScrollMinSize")));
            this.u_MaxPoolSizeField.BackColor = System.Drawing.SystemColors.Control;
            this.u_MaxPoolSizeField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_MaxPoolSizeField.BackgroundImage")));
            this.u_MaxPoolSizeField.Dock = ((DockStyle)(resources.GetObject("u_MaxPoolSizeField.Dock")));
            this.u_MaxPoolSizeField.Enabled = ((bool)(resources.GetObject("u_MaxPoolSizeField.Enabled")));
            this.u_MaxPoolSizeField.Font = ((System.Drawing.Font)(resources.GetObject("u_MaxPoolSizeField.Font")));
            this.u_MaxPoolSizeField.ImeMode = ((ImeMode)(resources.GetObject("u_MaxPoolSizeField.ImeMode")));
            this.u_MaxPoolSizeField.LinkArea = new LinkArea(0, 0);
            this.u_MaxPoolSizeField.Location = ((System.Drawing.Point)(resources.GetObject("u_MaxPoolSizeField.Location")));
            this.u_MaxPoolSizeField.Name = "u_MaxPoolSizeField";
            this.u_MaxPoolSizeField.RightToLeft = ((RightToLeft)(resources.GetObject("u_MaxPoolSizeField.RightToLeft")));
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
            this.u_MinPoolSizeField.Anchor = ((AnchorStyles)(resources.GetObject("u_MinPoolSizeField.Anchor")));
            this.u_MinPoolSizeField.AutoScroll = ((bool)(resources.GetObject("u_MinPoolSizeField.AutoScroll")));
            this.u_MinPoolSizeField.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_MinPoolSizeField.AutoScrollMargin")));
            this.u_MinPoolSizeField.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_MinPoolSizeField.AutoScrollMinSize")));
            this.u_MinPoolSizeField.BackColor = System.Drawing.SystemColors.Control;
            this.u_MinPoolSizeField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_MinPoolSizeField.BackgroundImage")));
            this.u_MinPoolSizeField.Dock = ((DockStyle)(resources.GetObject("u_MinPoolSizeField.Dock")));
            this.u_MinPoolSizeField.Enabled = ((bool)(resources.GetObject("u_MinPoolSizeField.Enabled")));
            this.u_MinPoolSizeField.Font = ((System.Drawing.Font)(resources.GetObject("u_MinPoolSizeField.Font")));
            this.u_MinPoolSizeField.ImeMode = ((ImeMode)(resources.GetObject("u_MinPoolSizeField.ImeMode")));
            this.u_MinPoolSizeField.LinkArea = new LinkArea(0, 0);
            this.u_MinPoolSizeField.Location = ((System.Drawing.Point)(resources.GetObject("u_MinPoolSizeField.Location")));
            this.u_MinPoolSizeField.Name = "u_MinPoolSizeField";
            this.u_MinPoolSizeField.RightToLeft = ((RightToLeft)(resources.GetObject("u_MinPoolSizeField.RightToLeft")));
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
            this.u_ConnectionPoolingField.Anchor = ((AnchorStyles)(resources.GetObject("u_ConnectionPoolingField.Anchor")));
            this.u_ConnectionPoolingField.AutoScroll = ((bool)(resources.GetObject("u_ConnectionPoolingField.AutoScroll")));
            this.u_ConnectionPoolingField.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_ConnectionPoolingField.AutoScrollMargin")));
            this.u_ConnectionPoolingField.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_ConnectionPoolingField.AutoScrollMinSize")));
            this.u_ConnectionPoolingField.BackColor = System.Drawing.SystemColors.Control;
            this.u_ConnectionPoolingField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_ConnectionPoolingField.BackgroundImage")));
            this.u_ConnectionPoolingField.Dock = ((DockStyle)(resources.GetObject("u_ConnectionPoolingField.Dock")));
            this.u_ConnectionPoolingField.Enabled = ((bool)(resources.GetObject("u_ConnectionPoolingField.Enabled")));
            this.u_ConnectionPoolingField.Font = ((System.Drawing.Font)(resources.GetObject("u_ConnectionPoolingField.Font")));
            this.u_ConnectionPoolingField.ImeMode = ((ImeMode)(resources.GetObject("u_ConnectionPoolingField.ImeMode")));
            this.u_ConnectionPoolingField.LinkArea = new LinkArea(0, 0);
            this.u_ConnectionPoolingField.Location = ((System.Drawing.Point)(resources.GetObject("u_ConnectionPoolingField.Location")));
            this.u_ConnectionPoolingField.Name = "u_ConnectionPoolingField";
            this.u_ConnectionPoolingField.RightToLeft = ((RightToLeft)(resources.GetObject("u_ConnectionPoolingField.RightToLeft")));
            this.u_ConnectionPoolingField.Size = ((System.Drawing.Size)(resources.GetObject("u_ConnectionPoolingField.Size")));
            this.u_ConnectionPoolingField.TabIndex = ((int)(resources.GetObject("u_ConnectionPoolingField.TabIndex")));
            this.u_ConnectionPoolingField.TruncatedToolTipText = resources.GetString("u_ConnectionPoolingField.TruncatedToolTipText");
            this.u_ConnectionPoolingField.UnTruncatedToolTipText = resources.GetString("u_ConnectionPoolingField.UnTruncatedToolTipText");
            this.u_ConnectionPoolingField.UText = resources.GetString("u_ConnectionPoolingField.UText");
            this.u_ConnectionPoolingField.Visible = ((bool)(resources.GetObject("u_ConnectionPoolingField.Visible")));
            // 
            // u_PacketSizeField
            // 
            this.u_PacketSizeField.AccessibleDescription = resources.GetString("u_PacketSizeField.AccessibleDescription");
            this.u_PacketSizeField.AccessibleName = resources.GetString("u_PacketSizeField.AccessibleName");
            this.u_PacketSizeField.Anchor = ((AnchorStyles)(resources.GetObject("u_PacketSizeField.Anchor")));
            this.u_PacketSizeField.AutoScroll = ((bool)(resources.GetObject("u_PacketSizeField.AutoScroll")));
            this.u_PacketSizeField.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_PacketSizeField.AutoScrollMargin")));
            this.u_PacketSizeField.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_PacketSizeField.AutoScrollMinSize")));
            this.u_PacketSizeField.BackColor = System.Drawing.SystemColors.Control;
            this.u_PacketSizeField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_PacketSizeField.BackgroundImage")));
            this.u_PacketSizeField.Dock = ((DockStyle)(resources.GetObject("u_PacketSizeField.Dock")));
            this.u_PacketSizeField.Enabled = ((bool)(resources.GetObject("u_PacketSizeField.Enabled")));
            this.u_PacketSizeField.Font = ((System.Drawing.Font)(resources.GetObject("u_PacketSizeField.Font")));
            this.u_PacketSizeField.ImeMode = ((ImeMode)(resources.GetObject("u_PacketSizeField.ImeMode")));
            this.u_PacketSizeField.LinkArea = new LinkArea(0, 0);
            this.u_PacketSizeField.Location = ((System.Drawing.Point)(resources.GetObject("u_PacketSizeField.Location")));
            this.u_PacketSizeField.Name = "u_PacketSizeField";
            this.u_PacketSizeField.RightToLeft = ((RightToLeft)(resources.GetObject("u_PacketSizeField.RightToLeft")));
            this.u_PacketSizeField.Size = ((System.Drawing.Size)(resources.GetObject("u_PacketSizeField.Size")));
            this.u_PacketSizeField.TabIndex = ((int)(resources.GetObject("u_PacketSizeField.TabIndex")));
            this.u_PacketSizeField.TruncatedToolTipText = resources.GetString("u_PacketSizeField.TruncatedToolTipText");
            this.u_PacketSizeField.UnTruncatedToolTipText = resources.GetString("u_PacketSizeField.UnTruncatedToolTipText");
            this.u_PacketSizeField.UText = resources.GetString("u_PacketSizeField.UText");
            this.u_PacketSizeField.Visible = ((bool)(resources.GetObject("u_PacketSizeField.Visible")));
            // 
            // u_ConnectionTimeoutField
            // 
            this.u_ConnectionTimeoutField.AccessibleDescription = resources.GetString("u_ConnectionTimeoutField.AccessibleDescription");
            this.u_ConnectionTimeoutField.AccessibleName = resources.GetString("u_ConnectionTimeoutField.AccessibleName");
            this.u_ConnectionTimeoutField.Anchor = ((AnchorStyles)(resources.GetObject("u_ConnectionTimeoutField.Anchor")));
            this.u_ConnectionTimeoutField.AutoScroll = ((bool)(resources.GetObject("u_ConnectionTimeoutField.AutoScroll")));
            this.u_ConnectionTimeoutField.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_ConnectionTimeoutField.AutoScrollMargin")));
            this.u_ConnectionTimeoutField.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_ConnectionTimeoutField.AutoScrollMinSize")));
            this.u_ConnectionTimeoutField.BackColor = System.Drawing.SystemColors.Control;
            this.u_ConnectionTimeoutField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_ConnectionTimeoutField.BackgroundImage")));
            this.u_ConnectionTimeoutField.Dock = ((DockStyle)(resources.GetObject("u_ConnectionTimeoutField.Dock")));
            this.u_ConnectionTimeoutField.Enabled = ((bool)(resources.GetObject("u_ConnectionTimeoutField.Enabled")));
            this.u_ConnectionTimeoutField.Font = ((System.Drawing.Font)(resources.GetObject("u_ConnectionTimeoutField.Font")));
            this.u_ConnectionTimeoutField.ImeMode = ((ImeMode)(resources.GetObject("u_ConnectionTimeoutField.ImeMode")));
            this.u_ConnectionTimeoutField.LinkArea = new LinkArea(0, 0);
            this.u_ConnectionTimeoutField.Location = ((System.Drawing.Point)(resources.GetObject("u_ConnectionTimeoutField.Location")));
            this.u_ConnectionTimeoutField.Name = "u_ConnectionTimeoutField";
            this.u_ConnectionTimeoutField.RightToLeft = ((RightToLeft)(resources.GetObject("u_ConnectionTimeoutField.RightToLeft")));
            this.u_ConnectionTimeoutField.Size = ((System.Drawing.Size)(resources.GetObject("u_ConnectionTimeoutField.Size")));
            this.u_ConnectionTimeoutField.TabIndex = ((int)(resources.GetObject("u_ConnectionTimeoutField.TabIndex")));
            this.u_ConnectionTimeoutField.TruncatedToolTipText = resources.GetString("u_ConnectionTimeoutField.TruncatedToolTipText");
            this.u_ConnectionTimeoutField.UnTruncatedToolTipText = resources.GetString("u_ConnectionTimeoutField.UnTruncatedToolTipText");
            this.u_ConnectionTimeoutField.UText = resources.GetString("u_ConnectionTimeoutField.UText");
            this.u_ConnectionTimeoutField.Visible = ((bool)(resources.GetObject("u_ConnectionTimeoutField.Visible")));
            // 
            // label9
            // 
            this.label9.AccessibleDescription = resources.GetString("label9.AccessibleDescription");
            this.label9.AccessibleName = resources.GetString("label9.AccessibleName");
            this.label9.Anchor = ((AnchorStyles)(resources.GetObject("label9.Anchor")));
            this.label9.AutoSize = ((bool)(resources.GetObject("label9.AutoSize")));
            this.label9.BackColor = System.Drawing.SystemColors.Control;
            this.label9.Dock = ((DockStyle)(resources.GetObject("label9.Dock")));
            this.label9.Enabled = ((bool)(resources.GetObject("label9.Enabled")));
            this.label9.Font = ((System.Drawing.Font)(resources.GetObject("label9.Font")));
            this.label9.Image = ((System.Drawing.Image)(resources.GetObject("label9.Image")));
            this.label9.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label9.ImageAlign")));
            this.label9.ImageIndex = ((int)(resources.GetObject("label9.ImageIndex")));
            this.label9.ImeMode = ((ImeMode)(resources.GetObject("label9.ImeMode")));
            this.label9.Location = ((System.Drawing.Point)(resources.GetObject("label9.Location")));
            this.label9.Name = "label9";
            this.label9.RightToLeft = ((RightToLeft)(resources.GetObject("label9.RightToLeft")));
            this.label9.Size = ((System.Drawing.Size)(resources.GetObject("label9.Size")));
            this.label9.TabIndex = ((int)(resources.GetObject("label9.TabIndex")));
            this.label9.Text = resources.GetString("label9.Text");
            this.label9.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label9.TextAlign")));
            this.label9.Visible = ((bool)(resources.GetObject("label9.Visible")));
            // 
            // label11
            // 
            this.label11.AccessibleDescription = resources.GetString("label11.AccessibleDescription");
            this.label11.AccessibleName = resources.GetString("label11.AccessibleName");
            this.label11.Anchor = ((AnchorStyles)(resources.GetObject("label11.Anchor")));
            this.label11.AutoSize = ((bool)(resources.GetObject("label11.AutoSize")));
            this.label11.BackColor = System.Drawing.SystemColors.Control;
            this.label11.Dock = ((DockStyle)(resources.GetObject("label11.Dock")));
            this.label11.Enabled = ((bool)(resources.GetObject("label11.Enabled")));
            this.label11.Font = ((System.Drawing.Font)(resources.GetObject("label11.Font")));
            this.label11.Image = ((System.Drawing.Image)(resources.GetObject("label11.Image")));
            this.label11.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label11.ImageAlign")));
            this.label11.ImageIndex = ((int)(resources.GetObject("label11.ImageIndex")));
            this.label11.ImeMode = ((ImeMode)(resources.GetObject("label11.ImeMode")));
            this.label11.Location = ((System.Drawing.Point)(resources.GetObject("label11.Location")));
            this.label11.Name = "label11";
            this.label11.RightToLeft = ((RightToLeft)(resources.GetObject("label11.RightToLeft")));
            this.label11.Size = ((System.Drawing.Size)(resources.GetObject("label11.Size")));
            this.label11.TabIndex = ((int)(resources.GetObject("label11.TabIndex")));
            this.label11.Text = resources.GetString("label11.Text");
            this.label11.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label11.TextAlign")));
            this.label11.Visible = ((bool)(resources.GetObject("label11.Visible")));
            // 
            // tLabel2
            // 
            this.tLabel2.AccessibleDescription = resources.GetString("tLabel2.AccessibleDescription");
            this.tLabel2.AccessibleName = resources.GetString("tLabel2.AccessibleName");
            this.tLabel2.Anchor = ((AnchorStyles)(resources.GetObject("tLabel2.Anchor")));
            this.tLabel2.AutoSize = ((bool)(resources.GetObject("tLabel2.AutoSize")));
            this.tLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.tLabel2.Dock = ((DockStyle)(resources.GetObject("tLabel2.Dock")));
            this.tLabel2.Enabled = ((bool)(resources.GetObject("tLabel2.Enabled")));
            this.tLabel2.Font = ((System.Drawing.Font)(resources.GetObject("tLabel2.Font")));
            this.tLabel2.Image = ((System.Drawing.Image)(resources.GetObject("tLabel2.Image")));
            this.tLabel2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("tLabel2.ImageAlign")));
            this.tLabel2.ImageIndex = ((int)(resources.GetObject("tLabel2.ImageIndex")));
            this.tLabel2.ImeMode = ((ImeMode)(resources.GetObject("tLabel2.ImeMode")));
            this.tLabel2.Location = ((System.Drawing.Point)(resources.GetObject("tLabel2.Location")));
            this.tLabel2.Name = "tLabel2";
            this.tLabel2.RightToLeft = ((RightToLeft)(resources.GetObject("tLabel2.RightToLeft")));
            this.tLabel2.Size = ((System.Drawing.Size)(resources.GetObject("tLabel2.Size")));
            this.tLabel2.TabIndex = ((int)(resources.GetObject("tLabel2.TabIndex")));
            this.tLabel2.Text = resources.GetString("tLabel2.Text");
            this.tLabel2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("tLabel2.TextAlign")));
            this.tLabel2.Visible = ((bool)(resources.GetObject("tLabel2.Visible")));
            // 
            // label13
            // 
            this.label13.AccessibleDescription = resources.GetString("label13.AccessibleDescription");
            this.label13.AccessibleName = resources.GetString("label13.AccessibleName");
            this.label13.Anchor = ((AnchorStyles)(resources.GetObject("label13.Anchor")));
            this.label13.AutoSize = ((bool)(resources.GetObject("label13.AutoSize")));
            this.label13.BackColor = System.Drawing.SystemColors.Control;
            this.label13.Dock = ((DockStyle)(resources.GetObject("label13.Dock")));
            this.label13.Enabled = ((bool)(resources.GetObject("label13.Enabled")));
            this.label13.Font = ((System.Drawing.Font)(resources.GetObject("label13.Font")));
            this.label13.Image = ((System.Drawing.Image)(resources.GetObject("label13.Image")));
            this.label13.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label13.ImageAlign")));
            this.label13.ImageIndex = ((int)(resources.GetObject("label13.ImageIndex")));
            this.label13.ImeMode = ((ImeMode)(resources.GetObject("label13.ImeMode")));
            this.label13.Location = ((System.Drawing.Point)(resources.GetObject("label13.Location")));
            this.label13.Name = "label13";
            this.label13.RightToLeft = ((RightToLeft)(resources.GetObject("label13.RightToLeft")));
            this.label13.Size = ((System.Drawing.Size)(resources.GetObject("label13.Size")));
            this.label13.TabIndex = ((int)(resources.GetObject("label13.TabIndex")));
            this.label13.Text = resources.GetString("label13.Text");
            this.label13.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label13.TextAlign")));
            this.label13.Visible = ((bool)(resources.GetObject("label13.Visible")));
            // 
            // u_minPoolSizeLbl
            // 
            this.u_minPoolSizeLbl.AccessibleDescription = resources.GetString("u_minPoolSizeLbl.AccessibleDescription");
            this.u_minPoolSizeLbl.AccessibleName = resources.GetString("u_minPoolSizeLbl.AccessibleName");
            this.u_minPoolSizeLbl.Anchor = ((AnchorStyles)(resources.GetObject("u_minPoolSizeLbl.Anchor")));
            this.u_minPoolSizeLbl.AutoSize = ((bool)(resources.GetObject("u_minPoolSizeLbl.AutoSize")));
            this.u_minPoolSizeLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_minPoolSizeLbl.Dock = ((DockStyle)(resources.GetObject("u_minPoolSizeLbl.Dock")));
            this.u_minPoolSizeLbl.Enabled = ((bool)(resources.GetObject("u_minPoolSizeLbl.Enabled")));
            this.u_minPoolSizeLbl.Font = ((System.Drawing.Font)(resources.GetObject("u_minPoolSizeLbl.Font")));
            this.u_minPoolSizeLbl.Image = ((System.Drawing.Image)(resources.GetObject("u_minPoolSizeLbl.Image")));
            this.u_minPoolSizeLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_minPoolSizeLbl.ImageAlign")));
            this.u_minPoolSizeLbl.ImageIndex = ((int)(resources.GetObject("u_minPoolSizeLbl.ImageIndex")));
            this.u_minPoolSizeLbl.ImeMode = ((ImeMode)(resources.GetObject("u_minPoolSizeLbl.ImeMode")));
            this.u_minPoolSizeLbl.Location = ((System.Drawing.Point)(resources.GetObject("u_minPoolSizeLbl.Location")));
            this.u_minPoolSizeLbl.Name = "u_minPoolSizeLbl";
            this.u_minPoolSizeLbl.RightToLeft = ((RightToLeft)(resources.GetObject("u_minPoolSizeLbl.RightToLeft")));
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
            this.u_maxPoolSizeLbl.Anchor = ((AnchorStyles)(resources.GetObject("u_maxPoolSizeLbl.Anchor")));
            this.u_maxPoolSizeLbl.AutoSize = ((bool)(resources.GetObject("u_maxPoolSizeLbl.AutoSize")));
            this.u_maxPoolSizeLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_maxPoolSizeLbl.Dock = ((DockStyle)(resources.GetObject("u_maxPoolSizeLbl.Dock")));
            this.u_maxPoolSizeLbl.Enabled = ((bool)(resources.GetObject("u_maxPoolSizeLbl.Enabled")));
            this.u_maxPoolSizeLbl.Font = ((System.Drawing.Font)(resources.GetObject("u_maxPoolSizeLbl.Font")));
            this.u_maxPoolSizeLbl.Image = ((System.Drawing.Image)(resources.GetObject("u_maxPoolSizeLbl.Image")));
            this.u_maxPoolSizeLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_maxPoolSizeLbl.ImageAlign")));
            this.u_maxPoolSizeLbl.ImageIndex = ((int)(resources.GetObject("u_maxPoolSizeLbl.ImageIndex")));
            this.u_maxPoolSizeLbl.ImeMode = ((ImeMode)(resources.GetObject("u_maxPoolSizeLbl.ImeMode")));
            this.u_maxPoolSizeLbl.Location = ((System.Drawing.Point)(resources.GetObject("u_maxPoolSizeLbl.Location")));
            this.u_maxPoolSizeLbl.Name = "u_maxPoolSizeLbl";
            this.u_maxPoolSizeLbl.RightToLeft = ((RightToLeft)(resources.GetObject("u_maxPoolSizeLbl.RightToLeft")));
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
            this.u_connectionLifeTimeLbl.Anchor = ((AnchorStyles)(resources.GetObject("u_connectionLifeTimeLbl.Anchor")));
            this.u_connectionLifeTimeLbl.AutoSize = ((bool)(resources.GetObject("u_connectionLifeTimeLbl.AutoSize")));
            this.u_connectionLifeTimeLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_connectionLifeTimeLbl.Dock = ((DockStyle)(resources.GetObject("u_connectionLifeTimeLbl.Dock")));
            this.u_connectionLifeTimeLbl.Enabled = ((bool)(resources.GetObject("u_connectionLifeTimeLbl.Enabled")));
            this.u_connectionLifeTimeLbl.Font = ((System.Drawing.Font)(resources.GetObject("u_connectionLifeTimeLbl.Font")));
            this.u_connectionLifeTimeLbl.Image = ((System.Drawing.Image)(resources.GetObject("u_connectionLifeTimeLbl.Image")));
            this.u_connectionLifeTimeLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_connectionLifeTimeLbl.ImageAlign")));
            this.u_connectionLifeTimeLbl.ImageIndex = ((int)(resources.GetObject("u_connectionLifeTimeLbl.ImageIndex")));
            this.u_connectionLifeTimeLbl.ImeMode = ((ImeMode)(resources.GetObject("u_connectionLifeTimeLbl.ImeMode")));
            this.u_connectionLifeTimeLbl.Location = ((System.Drawing.Point)(resources.GetObject("u_connectionLifeTimeLbl.Location")));
            this.u_connectionLifeTimeLbl.Name = "u_connectionLifeTimeLbl";
            this.u_connectionLifeTimeLbl.RightToLeft = ((RightToLeft)(resources.GetObject("u_connectionLifeTimeLbl.RightToLeft")));
            this.u_connectionLifeTimeLbl.Size = ((System.Drawing.Size)(resources.GetObject("u_connectionLifeTimeLbl.Size")));
            this.u_connectionLifeTimeLbl.TabIndex = ((int)(resources.GetObject("u_connectionLifeTimeLbl.TabIndex")));
            this.u_connectionLifeTimeLbl.Text = resources.GetString("u_connectionLifeTimeLbl.Text");
            this.u_connectionLifeTimeLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_connectionLifeTimeLbl.TextAlign")));
            this.u_connectionLifeTimeLbl.Visible = ((bool)(resources.GetObject("u_connectionLifeTimeLbl.Visible")));
            // 
            // u_connectionResetLbl
            // 
            this.u_connectionResetLbl.AccessibleDescription = resources.GetString("u_connectionResetLbl.AccessibleDescription");
            this.u_connectionResetLbl.AccessibleName = resources.GetString("u_connectionResetLbl.AccessibleName");
            this.u_connectionResetLbl.Anchor = ((AnchorStyles)(resources.GetObject("u_connectionResetLbl.Anchor")));
            this.u_connectionResetLbl.AutoSize = ((bool)(resources.GetObject("u_connectionResetLbl.AutoSize")));
            this.u_connectionResetLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_connectionResetLbl.Dock = ((DockStyle)(resources.GetObject("u_connectionResetLbl.Dock")));
            this.u_connectionResetLbl.Enabled = ((bool)(resources.GetObject("u_connectionResetLbl.Enabled")));
            this.u_connectionResetLbl.Font = ((System.Drawing.Font)(resources.GetObject("u_connectionResetLbl.Font")));
            this.u_connectionResetLbl.Image = ((System.Drawing.Image)(resources.GetObject("u_connectionResetLbl.Image")));
            this.u_connectionResetLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_connectionResetLbl.ImageAlign")));
            this.u_connectionResetLbl.ImageIndex = ((int)(resources.GetObject("u_connectionResetLbl.ImageIndex")));
            this.u_connectionResetLbl.ImeMode = ((ImeMode)(resources.GetObject("u_connectionResetLbl.ImeMode")));
            this.u_connectionResetLbl.Location = ((System.Drawing.Point)(resources.GetObject("u_connectionResetLbl.Location")));
            this.u_connectionResetLbl.Name = "u_connectionResetLbl";
            this.u_connectionResetLbl.RightToLeft = ((RightToLeft)(resources.GetObject("u_connectionResetLbl.RightToLeft")));
            this.u_connectionResetLbl.Size = ((System.Drawing.Size)(resources.GetObject("u_connectionResetLbl.Size")));
            this.u_connectionResetLbl.TabIndex = ((int)(resources.GetObject("u_connectionResetLbl.TabIndex")));
            this.u_connectionResetLbl.Text = resources.GetString("u_connectionResetLbl.Text");
            this.u_connectionResetLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_connectionResetLbl.TextAlign")));
            this.u_connectionResetLbl.Visible = ((bool)(resources.GetObject("u_connectionResetLbl.Visible")));
            // 
            // u_enlistLbl
            // 
            this.u_enlistLbl.AccessibleDescription = resources.GetString("u_enlistLbl.AccessibleDescription");
            this.u_enlistLbl.AccessibleName = resources.GetString("u_enlistLbl.AccessibleName");
            this.u_enlistLbl.Anchor = ((AnchorStyles)(resources.GetObject("u_enlistLbl.Anchor")));
            this.u_enlistLbl.AutoSize = ((bool)(resources.GetObject("u_enlistLbl.AutoSize")));
            this.u_enlistLbl.BackColor = System.Drawing.SystemColors.Control;
            this.u_enlistLbl.Dock = ((DockStyle)(resources.GetObject("u_enlistLbl.Dock")));
            this.u_enlistLbl.Enabled = ((bool)(resources.GetObject("u_enlistLbl.Enabled")));
            this.u_enlistLbl.Font = ((System.Drawing.Font)(resources.GetObject("u_enlistLbl.Font")));
            this.u_enlistLbl.Image = ((System.Drawing.Image)(resources.GetObject("u_enlistLbl.Image")));
            this.u_enlistLbl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_enlistLbl.ImageAlign")));
            this.u_enlistLbl.ImageIndex = ((int)(resources.GetObject("u_enlistLbl.ImageIndex")));
            this.u_enlistLbl.ImeMode = ((ImeMode)(resources.GetObject("u_enlistLbl.ImeMode")));
            this.u_enlistLbl.Location = ((System.Drawing.Point)(resources.GetObject("u_enlistLbl.Location")));
            this.u_enlistLbl.Name = "u_enlistLbl";
            this.u_enlistLbl.RightToLeft = ((RightToLeft)(resources.GetObject("u_enlistLbl.RightToLeft")));
            this.u_enlistLbl.Size = ((System.Drawing.Size)(resources.GetObject("u_enlistLbl.Size")));
            this.u_enlistLbl.TabIndex = ((int)(resources.GetObject("u_enlistLbl.TabIndex")));
            this.u_enlistLbl.Text = resources.GetString("u_enlistLbl.Text");
            this.u_enlistLbl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_enlistLbl.TextAlign")));
            this.u_enlistLbl.Visible = ((bool)(resources.GetObject("u_enlistLbl.Visible")));
            // 
            // SQLSummary
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.u_DatabaseNameField);
            this.Controls.Add(this.u_DatabaseServerField);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "SQLSummary";
            this.RightToLeft = ((RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Write-only: each assignment overwrites the displayed values.
        /// </summary>
        public DBConfiguration DBConfiguartion
        {
            set
            {
                LoadData(value);
            }
        }

        /// <summary>
        /// Flags become the shared yes/no labels, numbers are formatted, and server and database
        /// names are copied as they are.
        /// </summary>
        private void LoadData(DBConfiguration config)
        {
            // A null config changes nothing, so earlier text stays visible.
            if (config != null)
            {
               
                u_DatabaseServerField.UText = config.SqlServerName;
                u_DatabaseNameField.UText = config.SqlDatabaseName;
                u_UseEncryptionField.UText = config.SQLServerAdvancedOptions.UseEncryption ? m_YesLabel : m_NoLabel;
                // The value appears only where the localised pattern has a {0}; with "{0} s", a
                // ConnectionTimeout of 30 shows as "30 s".
                u_ConnectionTimeoutField.UText = String.Format(m_SecondsLabel, config.SQLServerAdvancedOptions.ConnectionTimeout);
                u_PacketSizeField.UText = String.Format(m_BytesLabel, config.SQLServerAdvancedOptions.PacketSize);
                u_ConnectionPoolingField.UText = config.SQLServerAdvancedOptions.ConnectionPooling ? m_YesLabel : m_NoLabel;
                // Pool sizes get no unit label, unlike the timeout and lifetime fields.
                u_MinPoolSizeField.UText = config.SQLServerAdvancedOptions.MinPoolSize.ToString();
                u_MaxPoolSizeField.UText = config.SQLServerAdvancedOptions.MaxPoolSize.ToString();
                u_ConnectionLifetimeField.UText = String.Format(m_SecondsLabel, config.SQLServerAdvancedOptions.ConnectionLifetime);
                u_ConnectionResetField.UText = config.SQLServerAdvancedOptions.ConnectionReset ? m_YesLabel : m_NoLabel;
                u_EnlistField.UText = config.SQLServerAdvancedOptions.Enlist ? m_YesLabel : m_NoLabel;
                
            }

        }
    }
}
