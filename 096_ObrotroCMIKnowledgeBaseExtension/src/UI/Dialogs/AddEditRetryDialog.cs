/*
 * Shows a fixed dialog with a connection string and a database error message, and, in the longer
 * constructor, a read-only knowledge-base subject and article, letting the user choose Retry or
 * Cancel. Each constructor builds the controls, fills them through PopulateDialog, then calls
 * AdjustPanels so the two message panels fit their text. Retry closes the form with
 * DialogResult.OK, and the Cancel button carries DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OracleClient;

using Obrotro.CMI;
using Obrotro.CMI.KnowledgeBaseExtension.Exceptions;

using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Dialogs
{
	public class AddEditRetryDialog : BaseForm
	{
		/// <summary>
		/// Starting form heights passed to AdjustPanels; the taller one leaves room for the
		/// knowledge-base group box.
		/// </summary>
		private const int HEIGHTWITHOUTARTICLE = 255;
		private const int HEIGHTWITHARTICLE = 521;
		private const int MAXHEIGHT = 600;
        private System.ComponentModel.Container components = null;
        private TLabel u_ConnectionStrLabel;
        private TLabel u_DBErrorLabel;
        private System.Windows.Forms.GroupBox u_KnowledgeGroupBox;
        private System.Windows.Forms.RichTextBox u_RichTextBox1;
        private System.Windows.Forms.TextBox u_SubjectTextBox;
        private System.Windows.Forms.Button u_CancelButton;
        private System.Windows.Forms.Button u_RetryButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label u_SubjectLabel;
        private System.Windows.Forms.Label u_ArticleLabel;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label u_label1;
        private System.Windows.Forms.Label u_Label2;

		/// <summary>
		/// Measures each label's wrapped text at its current width, resizes its panel to that
		/// height plus padding, and grows or shrinks the form by the total change from startHeight.
		/// For example, with startHeight 255, a panel1 of 60 that now needs 40 and an unchanged
		/// panel2, the form becomes 235. This must run after PopulateDialog, because it measures
		/// the label text set there.
		/// </summary>
		public void AdjustPanels(int startHeight)
		{
			//Measures the height the text needs in each label
			Graphics g = CreateGraphics();
			SizeF source = g.MeasureString(u_ConnectionStrLabel.UText, u_ConnectionStrLabel.Font, u_ConnectionStrLabel.Width);
			SizeF destination = g.MeasureString(u_DBErrorLabel.UText, u_DBErrorLabel.Font, u_DBErrorLabel.Width);
			g.Dispose();

			//Adding padding to each panel's height
			int panel1Height = (int)Math.Ceiling(source.Height) + panel1.DockPadding.Top + panel1.DockPadding.Bottom;
			int panel2Height = (int)Math.Ceiling(destination.Height) + panel2.DockPadding.Top + panel2.DockPadding.Bottom;

			
			//Calculating the form height
			int formHeight = startHeight - (panel1.Size.Height - panel1Height) - (panel2.Size.Height - panel2Height);
			
			//Resize panels and resize Form
			panel1.Size = new Size(u_ConnectionStrLabel.Width, panel1Height);
			panel2.Size = new Size(u_DBErrorLabel.Width, panel2Height);
			// Caps the form at MAXHEIGHT, however long the error text is.
			if(formHeight > MAXHEIGHT)
			{
				formHeight = MAXHEIGHT;
			}
			Size = new Size(this.Size.Width, formHeight);
				
		}
		
		public AddEditRetryDialog(CMIExtension extension, string connectionStr, string databaseError, DBException.ErrorLocation eLocation) : base (extension)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			PopulateDialog(connectionStr, databaseError, eLocation);
			AdjustPanels(HEIGHTWITHOUTARTICLE);
		}

		public AddEditRetryDialog(CMIExtension extension, string connectionStr, string databaseError, DBException.ErrorLocation eLocation, string subject, string article) : base (extension)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Only this constructor shows the group box, and it pairs with the taller starting
			// height.
			u_KnowledgeGroupBox.Visible = true;

			PopulateDialog(connectionStr, databaseError, eLocation, subject, article);
			AdjustPanels(HEIGHTWITHARTICLE);
		}

		public void PopulateDialog(string connectionStr, string databaseError, DBException.ErrorLocation eLocation)
		{
			// Fills the subject and article with empty strings when there is no article.
			PopulateDialog(connectionStr, databaseError, eLocation, "", "");
		}
		
		
		public void PopulateDialog(string connectionStr, string databaseError, DBException.ErrorLocation eLocation, string subject, string article)
		{
			u_ConnectionStrLabel.UText = connectionStr;
			u_DBErrorLabel.UText = databaseError;
			u_SubjectTextBox.Text = subject;
			// The article is assigned as RTF markup, not as plain text.
			u_RichTextBox1.Rtf = article;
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

		#region Windows Form Designer generated code
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AddEditRetryDialog));
			this.u_ConnectionStrLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_DBErrorLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_KnowledgeGroupBox = new System.Windows.Forms.GroupBox();
			this.u_ArticleLabel = new System.Windows.Forms.Label();
			this.u_SubjectLabel = new System.Windows.Forms.Label();
			this.u_RichTextBox1 = new System.Windows.Forms.RichTextBox();
			this.u_SubjectTextBox = new System.Windows.Forms.TextBox();
			this.u_CancelButton = new System.Windows.Forms.Button();
			this.u_RetryButton = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.u_label1 = new System.Windows.Forms.Label();
			this.u_Label2 = new System.Windows.Forms.Label();
			this.u_KnowledgeGroupBox.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_ConnectionStrLabel
			// 
			this.u_ConnectionStrLabel.AccessibleDescription = resources.GetString("u_ConnectionStrLabel.AccessibleDescription");
			this.u_ConnectionStrLabel.AccessibleName = resources.GetString("u_ConnectionStrLabel.AccessibleName");
			this.u_ConnectionStrLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_ConnectionStrLabel.Anchor")));
			this.u_ConnectionStrLabel.AutoScroll = ((bool)(resources.GetObject("u_ConnectionStrLabel.AutoScroll")));
			this.u_ConnectionStrLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_ConnectionStrLabel.AutoScrollMargin")));
			this.u_ConnectionStrLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_ConnectionStrLabel.AutoScrollMinSize")));
			this.u_ConnectionStrLabel.BackColor = System.Drawing.SystemColors.Control;
			this.u_ConnectionStrLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_ConnectionStrLabel.BackgroundImage")));
			this.u_ConnectionStrLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_ConnectionStrLabel.Dock")));
			this.u_ConnectionStrLabel.Enabled = ((bool)(resources.GetObject("u_ConnectionStrLabel.Enabled")));
			this.u_ConnectionStrLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_ConnectionStrLabel.Font")));
			this.u_ConnectionStrLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_ConnectionStrLabel.ImeMode")));
			this.u_ConnectionStrLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_ConnectionStrLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_ConnectionStrLabel.Location")));
			this.u_ConnectionStrLabel.MultiLine = true;
			this.u_ConnectionStrLabel.Name = "u_ConnectionStrLabel";
			this.u_ConnectionStrLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_ConnectionStrLabel.RightToLeft")));
			this.u_ConnectionStrLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_ConnectionStrLabel.Size")));
			this.u_ConnectionStrLabel.TabIndex = ((int)(resources.GetObject("u_ConnectionStrLabel.TabIndex")));
			this.u_ConnectionStrLabel.TruncatedToolTipText = resources.GetString("u_ConnectionStrLabel.TruncatedToolTipText");
			this.u_ConnectionStrLabel.UnTruncatedToolTipText = resources.GetString("u_ConnectionStrLabel.UnTruncatedToolTipText");
			this.u_ConnectionStrLabel.UText = resources.GetString("u_ConnectionStrLabel.UText");
			this.u_ConnectionStrLabel.Visible = ((bool)(resources.GetObject("u_ConnectionStrLabel.Visible")));
			// 
			// u_DBErrorLabel
			// 
			this.u_DBErrorLabel.AccessibleDescription = resources.GetString("u_DBErrorLabel.AccessibleDescription");
			this.u_DBErrorLabel.AccessibleName = resources.GetString("u_DBErrorLabel.AccessibleName");
			this.u_DBErrorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_DBErrorLabel.Anchor")));
			this.u_DBErrorLabel.AutoScroll = ((bool)(resources.GetObject("u_DBErrorLabel.AutoScroll")));
			this.u_DBErrorLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_DBErrorLabel.AutoScrollMargin")));
			this.u_DBErrorLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_DBErrorLabel.AutoScrollMinSize")));
			this.u_DBErrorLabel.BackColor = System.Drawing.SystemColors.Control;
			this.u_DBErrorLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_DBErrorLabel.BackgroundImage")));
			this.u_DBErrorLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_DBErrorLabel.Dock")));
			this.u_DBErrorLabel.Enabled = ((bool)(resources.GetObject("u_DBErrorLabel.Enabled")));
			this.u_DBErrorLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_DBErrorLabel.Font")));
			this.u_DBErrorLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_DBErrorLabel.ImeMode")));
			this.u_DBErrorLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_DBErrorLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_DBErrorLabel.Location")));
			this.u_DBErrorLabel.MultiLine = true;
			this.u_DBErrorLabel.Name = "u_DBErrorLabel";
			this.u_DBErrorLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_DBErrorLabel.RightToLeft")));
			this.u_DBErrorLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_DBErrorLabel.Size")));
			this.u_DBErrorLabel.TabIndex = ((int)(resources.GetObject("u_DBErrorLabel.TabIndex")));
			this.u_DBErrorLabel.TruncatedToolTipText = resources.GetString("u_DBErrorLabel.TruncatedToolTipText");
			this.u_DBErrorLabel.UnTruncatedToolTipText = resources.GetString("u_DBErrorLabel.UnTruncatedToolTipText");
			this.u_DBErrorLabel.UText = resources.GetString("u_DBErrorLabel.UText");
			this.u_DBErrorLabel.Visible = ((bool)(resources.GetObject("u_DBErrorLabel.Visible")));
			// 
			// u_KnowledgeGroupBox
			// 
			this.u_KnowledgeGroupBox.AccessibleDescription = resources.GetString("u_KnowledgeGroupBox.AccessibleDescription");
			this.u_KnowledgeGroupBox.AccessibleName = resources.GetString("u_KnowledgeGroupBox.AccessibleName");
			this.u_KnowledgeGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_KnowledgeGroupBox.Anchor")));
			this.u_KnowledgeGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_KnowledgeGroupBox.BackgroundImage")));
			this.u_KnowledgeGroupBox.Controls.Add(this.u_ArticleLabel);
			this.u_KnowledgeGroupBox.Controls.Add(this.u_SubjectLabel);
			this.u_KnowledgeGroupBox.Controls.Add(this.u_RichTextBox1);
			this.u_KnowledgeGroupBox.Controls.Add(this.u_SubjectTextBox);
			this.u_KnowledgeGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_KnowledgeGroupBox.Dock")));
			this.u_KnowledgeGroupBox.Enabled = ((bool)(resources.GetObject("u_KnowledgeGroupBox.Enabled")));
			this.u_KnowledgeGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("u_KnowledgeGroupBox.Font")));
			this.u_KnowledgeGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_KnowledgeGroupBox.ImeMode")));
			this.u_KnowledgeGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("u_KnowledgeGroupBox.Location")));
			this.u_KnowledgeGroupBox.Name = "u_KnowledgeGroupBox";
			this.u_KnowledgeGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_KnowledgeGroupBox.RightToLeft")));
			this.u_KnowledgeGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("u_KnowledgeGroupBox.Size")));
			this.u_KnowledgeGroupBox.TabIndex = ((int)(resources.GetObject("u_KnowledgeGroupBox.TabIndex")));
			this.u_KnowledgeGroupBox.TabStop = false;
			this.u_KnowledgeGroupBox.Text = resources.GetString("u_KnowledgeGroupBox.Text");
			this.u_KnowledgeGroupBox.Visible = ((bool)(resources.GetObject("u_KnowledgeGroupBox.Visible")));
			// 
			// u_ArticleLabel
			// 
			this.u_ArticleLabel.AccessibleDescription = resources.GetString("u_ArticleLabel.AccessibleDescription");
			this.u_ArticleLabel.AccessibleName = resources.GetString("u_ArticleLabel.AccessibleName");
			this.u_ArticleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_ArticleLabel.Anchor")));
			this.u_ArticleLabel.AutoSize = ((bool)(resources.GetObject("u_ArticleLabel.AutoSize")));
			this.u_ArticleLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_ArticleLabel.Dock")));
			this.u_ArticleLabel.Enabled = ((bool)(resources.GetObject("u_ArticleLabel.Enabled")));
			this.u_ArticleLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_ArticleLabel.Font")));
			this.u_ArticleLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_ArticleLabel.Image")));
			this.u_ArticleLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_ArticleLabel.ImageAlign")));
			this.u_ArticleLabel.ImageIndex = ((int)(resources.GetObject("u_ArticleLabel.ImageIndex")));
			this.u_ArticleLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_ArticleLabel.ImeMode")));
			this.u_ArticleLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_ArticleLabel.Location")));
			this.u_ArticleLabel.Name = "u_ArticleLabel";
			this.u_ArticleLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_ArticleLabel.RightToLeft")));
			this.u_ArticleLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_ArticleLabel.Size")));
			this.u_ArticleLabel.TabIndex = ((int)(resources.GetObject("u_ArticleLabel.TabIndex")));
			this.u_ArticleLabel.Text = resources.GetString("u_ArticleLabel.Text");
			this.u_ArticleLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_ArticleLabel.TextAlign")));
			this.u_ArticleLabel.Visible = ((bool)(resources.GetObject("u_ArticleLabel.Visible")));
			// 
			// u_SubjectLabel
			// 
			this.u_SubjectLabel.AccessibleDescription = resources.GetString("u_SubjectLabel.AccessibleDescription");
			this.u_SubjectLabel.AccessibleName = resources.GetString("u_SubjectLabel.AccessibleName");
			this.u_SubjectLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_SubjectLabel.Anchor")));
			this.u_SubjectLabel.AutoSize = ((bool)(resources.GetObject("u_SubjectLabel.AutoSize")));
			this.u_SubjectLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_SubjectLabel.Dock")));
			this.u_SubjectLabel.Enabled = ((bool)(resources.GetObject("u_SubjectLabel.Enabled")));
			this.u_SubjectLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_SubjectLabel.Font")));
			this.u_SubjectLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_SubjectLabel.Image")));
			this.u_SubjectLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_SubjectLabel.ImageAlign")));
			this.u_SubjectLabel.ImageIndex = ((int)(resources.GetObject("u_SubjectLabel.ImageIndex")));
			this.u_SubjectLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_SubjectLabel.ImeMode")));
			this.u_SubjectLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_SubjectLabel.Location")));
			this.u_SubjectLabel.Name = "u_SubjectLabel";
			this.u_SubjectLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_SubjectLabel.RightToLeft")));
			this.u_SubjectLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_SubjectLabel.Size")));
			this.u_SubjectLabel.TabIndex = ((int)(resources.GetObject("u_SubjectLabel.TabIndex")));
			this.u_SubjectLabel.Text = resources.GetString("u_SubjectLabel.Text");
			this.u_SubjectLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_SubjectLabel.TextAlign")));
			this.u_SubjectLabel.Visible = ((bool)(resources.GetObject("u_SubjectLabel.Visible")));
			// 
			// u_RichTextBox1
			// 
			this.u_RichTextBox1.AccessibleDescription = resources.GetString("u_RichTextBox1.AccessibleDescription");
			this.u_RichTextBox1.AccessibleName = resources.GetString("u_RichTextBox1.AccessibleName");
			this.u_RichTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_RichTextBox1.Anchor")));
			this.u_RichTextBox1.AutoSize = ((bool)(resources.GetObject("u_RichTextBox1.AutoSize")));
			this.u_RichTextBox1.BackColor = System.Drawing.SystemColors.ControlLight;
			this.u_RichTextBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_RichTextBox1.BackgroundImage")));
			this.u_RichTextBox1.BulletIndent = ((int)(resources.GetObject("u_RichTextBox1.BulletIndent")));
			this.u_RichTextBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_RichTextBox1.Dock")));
			this.u_RichTextBox1.Enabled = ((bool)(resources.GetObject("u_RichTextBox1.Enabled")));
			this.u_RichTextBox1.Font = ((System.Drawing.Font)(resources.GetObject("u_RichTextBox1.Font")));
			this.u_RichTextBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_RichTextBox1.ImeMode")));
			this.u_RichTextBox1.Location = ((System.Drawing.Point)(resources.GetObject("u_RichTextBox1.Location")));
			this.u_RichTextBox1.MaxLength = ((int)(resources.GetObject("u_RichTextBox1.MaxLength")));
			this.u_RichTextBox1.Multiline = ((bool)(resources.GetObject("u_RichTextBox1.Multiline")));
			this.u_RichTextBox1.Name = "u_RichTextBox1";
			this.u_RichTextBox1.ReadOnly = true;
			this.u_RichTextBox1.RightMargin = ((int)(resources.GetObject("u_RichTextBox1.RightMargin")));
			this.u_RichTextBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_RichTextBox1.RightToLeft")));
			this.u_RichTextBox1.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("u_RichTextBox1.ScrollBars")));
			this.u_RichTextBox1.Size = ((System.Drawing.Size)(resources.GetObject("u_RichTextBox1.Size")));
			this.u_RichTextBox1.TabIndex = ((int)(resources.GetObject("u_RichTextBox1.TabIndex")));
			this.u_RichTextBox1.Text = resources.GetString("u_RichTextBox1.Text");
			this.u_RichTextBox1.Visible = ((bool)(resources.GetObject("u_RichTextBox1.Visible")));
			this.u_RichTextBox1.WordWrap = ((bool)(resources.GetObject("u_RichTextBox1.WordWrap")));
			this.u_RichTextBox1.ZoomFactor = ((System.Single)(resources.GetObject("u_RichTextBox1.ZoomFactor")));
			// 
			// u_SubjectTextBox
			// 
			this.u_SubjectTextBox.AccessibleDescription = resources.GetString("u_SubjectTextBox.AccessibleDescription");
			this.u_SubjectTextBox.AccessibleName = resources.GetString("u_SubjectTextBox.AccessibleName");
			this.u_SubjectTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_SubjectTextBox.Anchor")));
			this.u_SubjectTextBox.AutoSize = ((bool)(resources.GetObject("u_SubjectTextBox.AutoSize")));
			this.u_SubjectTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_SubjectTextBox.BackgroundImage")));
			this.u_SubjectTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_SubjectTextBox.Dock")));
			this.u_SubjectTextBox.Enabled = ((bool)(resources.GetObject("u_SubjectTextBox.Enabled")));
			this.u_SubjectTextBox.Font = ((System.Drawing.Font)(resources.GetObject("u_SubjectTextBox.Font")));
			this.u_SubjectTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_SubjectTextBox.ImeMode")));
			this.u_SubjectTextBox.Location = ((System.Drawing.Point)(resources.GetObject("u_SubjectTextBox.Location")));
			this.u_SubjectTextBox.MaxLength = ((int)(resources.GetObject("u_SubjectTextBox.MaxLength")));
			this.u_SubjectTextBox.Multiline = ((bool)(resources.GetObject("u_SubjectTextBox.Multiline")));
			this.u_SubjectTextBox.Name = "u_SubjectTextBox";
			this.u_SubjectTextBox.PasswordChar = ((char)(resources.GetObject("u_SubjectTextBox.PasswordChar")));
			this.u_SubjectTextBox.ReadOnly = true;
			this.u_SubjectTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_SubjectTextBox.RightToLeft")));
			this.u_SubjectTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("u_SubjectTextBox.ScrollBars")));
			this.u_SubjectTextBox.Size = ((System.Drawing.Size)(resources.GetObject("u_SubjectTextBox.Size")));
			this.u_SubjectTextBox.TabIndex = ((int)(resources.GetObject("u_SubjectTextBox.TabIndex")));
			this.u_SubjectTextBox.Text = resources.GetString("u_SubjectTextBox.Text");
			this.u_SubjectTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_SubjectTextBox.TextAlign")));
			this.u_SubjectTextBox.Visible = ((bool)(resources.GetObject("u_SubjectTextBox.Visible")));
			this.u_SubjectTextBox.WordWrap = ((bool)(resources.GetObject("u_SubjectTextBox.WordWrap")));
			// 
			// u_CancelButton
			// 
			this.u_CancelButton.AccessibleDescription = resources.GetString("u_CancelButton.AccessibleDescription");
			this.u_CancelButton.AccessibleName = resources.GetString("u_CancelButton.AccessibleName");
			this.u_CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_CancelButton.Anchor")));
			this.u_CancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_CancelButton.BackgroundImage")));
			this.u_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.u_CancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_CancelButton.Dock")));
			this.u_CancelButton.Enabled = ((bool)(resources.GetObject("u_CancelButton.Enabled")));
			this.u_CancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_CancelButton.FlatStyle")));
			this.u_CancelButton.Font = ((System.Drawing.Font)(resources.GetObject("u_CancelButton.Font")));
			this.u_CancelButton.Image = ((System.Drawing.Image)(resources.GetObject("u_CancelButton.Image")));
			this.u_CancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_CancelButton.ImageAlign")));
			this.u_CancelButton.ImageIndex = ((int)(resources.GetObject("u_CancelButton.ImageIndex")));
			this.u_CancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_CancelButton.ImeMode")));
			this.u_CancelButton.Location = ((System.Drawing.Point)(resources.GetObject("u_CancelButton.Location")));
			this.u_CancelButton.Name = "u_CancelButton";
			this.u_CancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_CancelButton.RightToLeft")));
			this.u_CancelButton.Size = ((System.Drawing.Size)(resources.GetObject("u_CancelButton.Size")));
			this.u_CancelButton.TabIndex = ((int)(resources.GetObject("u_CancelButton.TabIndex")));
			this.u_CancelButton.Text = resources.GetString("u_CancelButton.Text");
			this.u_CancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_CancelButton.TextAlign")));
			this.u_CancelButton.Visible = ((bool)(resources.GetObject("u_CancelButton.Visible")));
			// 
			// u_RetryButton
			// 
			this.u_RetryButton.AccessibleDescription = resources.GetString("u_RetryButton.AccessibleDescription");
			this.u_RetryButton.AccessibleName = resources.GetString("u_RetryButton.AccessibleName");
			this.u_RetryButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_RetryButton.Anchor")));
			this.u_RetryButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_RetryButton.BackgroundImage")));
			this.u_RetryButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_RetryButton.Dock")));
			this.u_RetryButton.Enabled = ((bool)(resources.GetObject("u_RetryButton.Enabled")));
			this.u_RetryButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_RetryButton.FlatStyle")));
			this.u_RetryButton.Font = ((System.Drawing.Font)(resources.GetObject("u_RetryButton.Font")));
			this.u_RetryButton.Image = ((System.Drawing.Image)(resources.GetObject("u_RetryButton.Image")));
			this.u_RetryButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_RetryButton.ImageAlign")));
			this.u_RetryButton.ImageIndex = ((int)(resources.GetObject("u_RetryButton.ImageIndex")));
			this.u_RetryButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_RetryButton.ImeMode")));
			this.u_RetryButton.Location = ((System.Drawing.Point)(resources.GetObject("u_RetryButton.Location")));
			this.u_RetryButton.Name = "u_RetryButton";
			this.u_RetryButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_RetryButton.RightToLeft")));
			this.u_RetryButton.Size = ((System.Drawing.Size)(resources.GetObject("u_RetryButton.Size")));
			this.u_RetryButton.TabIndex = ((int)(resources.GetObject("u_RetryButton.TabIndex")));
			this.u_RetryButton.Text = resources.GetString("u_RetryButton.Text");
			this.u_RetryButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_RetryButton.TextAlign")));
			this.u_RetryButton.Visible = ((bool)(resources.GetObject("u_RetryButton.Visible")));
			this.u_RetryButton.Click += new System.EventHandler(this.OnRetryHandler);
			// 
			// panel1
			// 
			this.panel1.AccessibleDescription = resources.GetString("panel1.AccessibleDescription");
			this.panel1.AccessibleName = resources.GetString("panel1.AccessibleName");
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel1.Anchor")));
			this.panel1.AutoScroll = ((bool)(resources.GetObject("panel1.AutoScroll")));
			this.panel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMargin")));
			this.panel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMinSize")));
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.Controls.Add(this.u_ConnectionStrLabel);
			this.panel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel1.Dock")));
			this.panel1.DockPadding.Bottom = 8;
			this.panel1.DockPadding.Left = 16;
			this.panel1.DockPadding.Right = 16;
			this.panel1.Enabled = ((bool)(resources.GetObject("panel1.Enabled")));
			this.panel1.Font = ((System.Drawing.Font)(resources.GetObject("panel1.Font")));
			this.panel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel1.ImeMode")));
			this.panel1.Location = ((System.Drawing.Point)(resources.GetObject("panel1.Location")));
			this.panel1.Name = "panel1";
			this.panel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel1.RightToLeft")));
			this.panel1.Size = ((System.Drawing.Size)(resources.GetObject("panel1.Size")));
			this.panel1.TabIndex = ((int)(resources.GetObject("panel1.TabIndex")));
			this.panel1.Text = resources.GetString("panel1.Text");
			this.panel1.Visible = ((bool)(resources.GetObject("panel1.Visible")));
			// 
			// panel2
			// 
			this.panel2.AccessibleDescription = resources.GetString("panel2.AccessibleDescription");
			this.panel2.AccessibleName = resources.GetString("panel2.AccessibleName");
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel2.Anchor")));
			this.panel2.AutoScroll = ((bool)(resources.GetObject("panel2.AutoScroll")));
			this.panel2.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel2.AutoScrollMargin")));
			this.panel2.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel2.AutoScrollMinSize")));
			this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
			this.panel2.Controls.Add(this.u_DBErrorLabel);
			this.panel2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel2.Dock")));
			this.panel2.DockPadding.Bottom = 8;
			this.panel2.DockPadding.Left = 16;
			this.panel2.DockPadding.Right = 16;
			this.panel2.Enabled = ((bool)(resources.GetObject("panel2.Enabled")));
			this.panel2.Font = ((System.Drawing.Font)(resources.GetObject("panel2.Font")));
			this.panel2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel2.ImeMode")));
			this.panel2.Location = ((System.Drawing.Point)(resources.GetObject("panel2.Location")));
			this.panel2.Name = "panel2";
			this.panel2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel2.RightToLeft")));
			this.panel2.Size = ((System.Drawing.Size)(resources.GetObject("panel2.Size")));
			this.panel2.TabIndex = ((int)(resources.GetObject("panel2.TabIndex")));
			this.panel2.Text = resources.GetString("panel2.Text");
			this.panel2.Visible = ((bool)(resources.GetObject("panel2.Visible")));
			// 
			// panel3
			// 
			this.panel3.AccessibleDescription = resources.GetString("panel3.AccessibleDescription");
			this.panel3.AccessibleName = resources.GetString("panel3.AccessibleName");
			this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel3.Anchor")));
			this.panel3.AutoScroll = ((bool)(resources.GetObject("panel3.AutoScroll")));
			this.panel3.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel3.AutoScrollMargin")));
			this.panel3.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel3.AutoScrollMinSize")));
			this.panel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
			this.panel3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel3.Dock")));
			this.panel3.Enabled = ((bool)(resources.GetObject("panel3.Enabled")));
			this.panel3.Font = ((System.Drawing.Font)(resources.GetObject("panel3.Font")));
			this.panel3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel3.ImeMode")));
			this.panel3.Location = ((System.Drawing.Point)(resources.GetObject("panel3.Location")));
			this.panel3.Name = "panel3";
			this.panel3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel3.RightToLeft")));
			this.panel3.Size = ((System.Drawing.Size)(resources.GetObject("panel3.Size")));
			this.panel3.TabIndex = ((int)(resources.GetObject("panel3.TabIndex")));
			this.panel3.Text = resources.GetString("panel3.Text");
			this.panel3.Visible = ((bool)(resources.GetObject("panel3.Visible")));
			// 
			// u_label1
			// 
			this.u_label1.AccessibleDescription = resources.GetString("u_label1.AccessibleDescription");
			this.u_label1.AccessibleName = resources.GetString("u_label1.AccessibleName");
			this.u_label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_label1.Anchor")));
			this.u_label1.AutoSize = ((bool)(resources.GetObject("u_label1.AutoSize")));
			this.u_label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_label1.Dock")));
			this.u_label1.Enabled = ((bool)(resources.GetObject("u_label1.Enabled")));
			this.u_label1.Font = ((System.Drawing.Font)(resources.GetObject("u_label1.Font")));
			this.u_label1.Image = ((System.Drawing.Image)(resources.GetObject("u_label1.Image")));
			this.u_label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_label1.ImageAlign")));
			this.u_label1.ImageIndex = ((int)(resources.GetObject("u_label1.ImageIndex")));
			this.u_label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_label1.ImeMode")));
			this.u_label1.Location = ((System.Drawing.Point)(resources.GetObject("u_label1.Location")));
			this.u_label1.Name = "u_label1";
			this.u_label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_label1.RightToLeft")));
			this.u_label1.Size = ((System.Drawing.Size)(resources.GetObject("u_label1.Size")));
			this.u_label1.TabIndex = ((int)(resources.GetObject("u_label1.TabIndex")));
			this.u_label1.Text = resources.GetString("u_label1.Text");
			this.u_label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_label1.TextAlign")));
			this.u_label1.Visible = ((bool)(resources.GetObject("u_label1.Visible")));
			// 
			// u_Label2
			// 
			this.u_Label2.AccessibleDescription = resources.GetString("u_Label2.AccessibleDescription");
			this.u_Label2.AccessibleName = resources.GetString("u_Label2.AccessibleName");
			this.u_Label2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Label2.Anchor")));
			this.u_Label2.AutoSize = ((bool)(resources.GetObject("u_Label2.AutoSize")));
			this.u_Label2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Label2.Dock")));
			this.u_Label2.Enabled = ((bool)(resources.GetObject("u_Label2.Enabled")));
			this.u_Label2.Font = ((System.Drawing.Font)(resources.GetObject("u_Label2.Font")));
			this.u_Label2.Image = ((System.Drawing.Image)(resources.GetObject("u_Label2.Image")));
			this.u_Label2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_Label2.ImageAlign")));
			this.u_Label2.ImageIndex = ((int)(resources.GetObject("u_Label2.ImageIndex")));
			this.u_Label2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Label2.ImeMode")));
			this.u_Label2.Location = ((System.Drawing.Point)(resources.GetObject("u_Label2.Location")));
			this.u_Label2.Name = "u_Label2";
			this.u_Label2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Label2.RightToLeft")));
			this.u_Label2.Size = ((System.Drawing.Size)(resources.GetObject("u_Label2.Size")));
			this.u_Label2.TabIndex = ((int)(resources.GetObject("u_Label2.TabIndex")));
			this.u_Label2.Text = resources.GetString("u_Label2.Text");
			this.u_Label2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_Label2.TextAlign")));
			this.u_Label2.Visible = ((bool)(resources.GetObject("u_Label2.Visible")));
			// 
			// AddEditRetryDialog
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.u_RetryButton);
			this.Controls.Add(this.u_CancelButton);
			this.Controls.Add(this.u_KnowledgeGroupBox);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.u_Label2);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.u_label1);
			this.DockPadding.All = 8;
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "AddEditRetryDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.u_KnowledgeGroupBox.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void OnRetryHandler(object sender, System.EventArgs e)
		{
			// OK tells the code that showed the dialog that the user asked to retry.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

	}
}
