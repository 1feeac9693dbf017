/*
 * Shows an editing conflict on a knowledge article. The other party's version sits read-only in
 * the upper panel, and an editable copy of the caller's article sits in the lower one. The
 * constructor stores its arguments, builds the controls and then calls PopulateDialog, which must
 * come after InitializeComponent because it writes into those controls. Pressing OK copies the
 * edited subject and RTF into the copy and closes with DialogResult.OK, unless the editor content
 * is over the byte limit. Callers read the outcome through Article once the dialog returns.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.KnowledgeBaseExtension.KBArticles;
using Obrotro.CMI.KnowledgeBaseExtension.UI.Controls;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.Types;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Dialogs
{
	public class ConflictResolutionDialog : BaseForm
	{
		private Obrotro.WinFormsControls.Forms.TLabel u_label1;
		private System.Windows.Forms.Button u_cancelButton;
		private System.Windows.Forms.Button u_OkButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Obrotro.WinFormsControls.Forms.TLabel u_label2;
		private System.Windows.Forms.Splitter u_splitter1;
		private CompanyDatabase m_CompanyDatabase;
		private KnowledgeArticle m_ConflictingArticle;
		private KnowledgeArticle m_Article;
		/// <summary>
		/// Upper bound in bytes for the editor content, compared against LengthInBytes when OK is
		/// pressed.
		/// </summary>
		private int m_MaxSize;
		private System.Windows.Forms.TextBox u_subjectTextBox1;
		private RichTextBox u_richArticleTextBox1;
		private TextBox u_SubjectTextBox2;
		private RichTextEditor u_richTextEditor;
		private System.Windows.Forms.Panel u_Panel1;
		private System.Windows.Forms.Panel u_Panel2;
		private System.Windows.Forms.Panel u_DummyPanel3;
		private System.Windows.Forms.Label u_CurrentKnowledgeArticleLabel;
		private System.Windows.Forms.Label u_CurrentSubjectLabel;
		private System.Windows.Forms.Label u_CurrentArticleLabel;
		private System.Windows.Forms.Label u_ProposedLabel;
		private System.Windows.Forms.Label u_ProposedSubjectLabel;
		private System.Windows.Forms.Label u_ProposedArticleLabel;
		/// <summary>
		/// Localised unit text placed after the kilobyte figures in the size error message.
		/// </summary>
		private string m_SizeUnits;

		public ConflictResolutionDialog(CMIExtension extension, CompanyDatabase companyDatabase, 
			KnowledgeArticle article, KnowledgeArticle conflictingArticle, int MaxSize) : base ( extension )
		{
			m_CompanyDatabase = companyDatabase;
			// Builds a new KnowledgeArticle from the passed one, so the values written on OK land
			// on this instance, which Article returns, not on the caller's object.
			m_Article = new KnowledgeArticle ( article );
			m_ConflictingArticle = conflictingArticle;
			m_MaxSize = MaxSize;
			m_SizeUnits = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$CompanyKnowledgeArticleEdit_SizeUnits");
			

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			PopulateDialog();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		public void PopulateDialog()
		{
			String message;
			// A deleted conflicting article gets its own message pair; in both branches the first
			// message is formatted with the conflicting article's Domain and Username as arguments
			// 0 and 1.
			if ( !m_ConflictingArticle.Deleted )
			{
				message = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConflictChangesMessage1");
				u_label1.UText = string.Format ( message, m_ConflictingArticle.Domain, m_ConflictingArticle.Username);
				u_label2.UText = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConflictChangesMessage2");
			}
			else
			{
				message = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConflictChangesDeleted1");
				u_label1.UText = string.Format ( message, m_ConflictingArticle.Domain, m_ConflictingArticle.Username);
				u_label2.UText = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ConflictChangesDeleted2");
			}

			u_subjectTextBox1.Text		= m_ConflictingArticle.Subject;
			// The article body is RTF, so it is assigned through Rtf rather than Text.
			u_richArticleTextBox1.Rtf	= m_ConflictingArticle.Article;

			u_SubjectTextBox2.Text		= m_Article.Subject;
			u_richTextEditor.Rtf		= m_Article.Article;
		}	

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{ 
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConflictResolutionDialog));
			this.u_label1 = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_cancelButton = new System.Windows.Forms.Button();
			this.u_OkButton = new System.Windows.Forms.Button();
			this.u_splitter1 = new System.Windows.Forms.Splitter();
			this.u_label2 = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_Panel1 = new System.Windows.Forms.Panel();
			this.u_CurrentArticleLabel = new System.Windows.Forms.Label();
			this.u_CurrentSubjectLabel = new System.Windows.Forms.Label();
			this.u_CurrentKnowledgeArticleLabel = new System.Windows.Forms.Label();
			this.u_subjectTextBox1 = new System.Windows.Forms.TextBox();
			this.u_richArticleTextBox1 = new System.Windows.Forms.RichTextBox();
			this.u_Panel2 = new System.Windows.Forms.Panel();
			this.u_ProposedArticleLabel = new System.Windows.Forms.Label();
			this.u_ProposedSubjectLabel = new System.Windows.Forms.Label();
			this.u_ProposedLabel = new System.Windows.Forms.Label();
			this.u_SubjectTextBox2 = new System.Windows.Forms.TextBox();
			this.u_richTextEditor = new Obrotro.CMI.KnowledgeBaseExtension.UI.Controls.RichTextEditor();
			this.u_DummyPanel3 = new System.Windows.Forms.Panel();
			this.u_Panel1.SuspendLayout();
			this.u_Panel2.SuspendLayout();
			this.u_DummyPanel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_label1
			// 
			this.u_label1.AccessibleName = null;
			this.u_label1.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.u_label1, "u_label1");
			this.u_label1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_label1.MultiLine = true;
			this.u_label1.Name = "u_label1";
			this.u_label1.TruncatedToolTipText = null;
			this.u_label1.UnTruncatedToolTipText = null;
			// 
			// u_cancelButton
			// 
			resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
			this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.u_cancelButton.Name = "u_cancelButton";
			// 
			// u_OkButton
			// 
			resources.ApplyResources(this.u_OkButton, "u_OkButton");
			this.u_OkButton.Name = "u_OkButton";
			this.u_OkButton.Click += new System.EventHandler(this.OnOKHandler);
			// 
			// u_splitter1
			// 
			this.u_splitter1.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.u_splitter1, "u_splitter1");
			this.u_splitter1.Name = "u_splitter1";
			this.u_splitter1.TabStop = false;
			// 
			// u_label2
			// 
			this.u_label2.AccessibleName = null;
			this.u_label2.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.u_label2, "u_label2");
			this.u_label2.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_label2.MultiLine = true;
			this.u_label2.Name = "u_label2";
			this.u_label2.TruncatedToolTipText = null;
			this.u_label2.UnTruncatedToolTipText = null;
			// 
			// u_Panel1
			// 
			this.u_Panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.u_Panel1.Controls.Add(this.u_CurrentArticleLabel);
			this.u_Panel1.Controls.Add(this.u_CurrentSubjectLabel);
			this.u_Panel1.Controls.Add(this.u_CurrentKnowledgeArticleLabel);
			this.u_Panel1.Controls.Add(this.u_subjectTextBox1);
			this.u_Panel1.Controls.Add(this.u_richArticleTextBox1);
			resources.ApplyResources(this.u_Panel1, "u_Panel1");
			this.u_Panel1.Name = "u_Panel1";
			// 
			// u_CurrentArticleLabel
			// 
			resources.ApplyResources(this.u_CurrentArticleLabel, "u_CurrentArticleLabel");
			this.u_CurrentArticleLabel.Name = "u_CurrentArticleLabel";
			// 
			// u_CurrentSubjectLabel
			// 
			resources.ApplyResources(this.u_CurrentSubjectLabel, "u_CurrentSubjectLabel");
			this.u_CurrentSubjectLabel.Name = "u_CurrentSubjectLabel";
			// 
			// u_CurrentKnowledgeArticleLabel
			// 
			resources.ApplyResources(this.u_CurrentKnowledgeArticleLabel, "u_CurrentKnowledgeArticleLabel");
			this.u_CurrentKnowledgeArticleLabel.Name = "u_CurrentKnowledgeArticleLabel";
			// 
			// u_subjectTextBox1
			// 
			resources.ApplyResources(this.u_subjectTextBox1, "u_subjectTextBox1");
			this.u_subjectTextBox1.Name = "u_subjectTextBox1";
			this.u_subjectTextBox1.ReadOnly = true;
			// 
			// u_richArticleTextBox1
			// 
			resources.ApplyResources(this.u_richArticleTextBox1, "u_richArticleTextBox1");
			this.u_richArticleTextBox1.BackColor = System.Drawing.SystemColors.ScrollBar;
			this.u_richArticleTextBox1.Name = "u_richArticleTextBox1";
			this.u_richArticleTextBox1.ReadOnly = true;
			// 
			// u_Panel2
			// 
			this.u_Panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.u_Panel2.Controls.Add(this.u_ProposedArticleLabel);
			this.u_Panel2.Controls.Add(this.u_ProposedSubjectLabel);
			this.u_Panel2.Controls.Add(this.u_ProposedLabel);
			this.u_Panel2.Controls.Add(this.u_SubjectTextBox2);
			this.u_Panel2.Controls.Add(this.u_richTextEditor);
			resources.ApplyResources(this.u_Panel2, "u_Panel2");
			this.u_Panel2.Name = "u_Panel2";
			// 
			// u_ProposedArticleLabel
			// 
			resources.ApplyResources(this.u_ProposedArticleLabel, "u_ProposedArticleLabel");
			this.u_ProposedArticleLabel.Name = "u_ProposedArticleLabel";
			// 
			// u_ProposedSubjectLabel
			// 
			resources.ApplyResources(this.u_ProposedSubjectLabel, "u_ProposedSubjectLabel");
			this.u_ProposedSubjectLabel.Name = "u_ProposedSubjectLabel";
			// 
			// u_ProposedLabel
			// 
			resources.ApplyResources(this.u_ProposedLabel, "u_ProposedLabel");
			this.u_ProposedLabel.Name = "u_ProposedLabel";
			// 
			// u_SubjectTextBox2
			// 
			resources.ApplyResources(this.u_SubjectTextBox2, "u_SubjectTextBox2");
			this.u_SubjectTextBox2.Name = "u_SubjectTextBox2";
			// 
			// u_richTextEditor
			// 
			resources.ApplyResources(this.u_richTextEditor, "u_richTextEditor");
			this.u_richTextEditor.Name = "u_richTextEditor";
			this.u_richTextEditor.Rtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Arial;}}" +
				"\r\n\\viewkind4\\uc1\\pard\\fs18\\par\r\n}\r\n\0";
			this.u_richTextEditor.SafeRtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Arial;}}" +
				"\r\n\\viewkind4\\uc1\\pard\\fs18\\par\r\n}\r\n\0";
			this.u_richTextEditor.Enter += new System.EventHandler(this.OnArticleEnterHandler);
			this.u_richTextEditor.Leave += new System.EventHandler(this.OnArticleLeaveHandler);
			// 
			// u_DummyPanel3
			// 
			this.u_DummyPanel3.Controls.Add(this.u_OkButton);
			this.u_DummyPanel3.Controls.Add(this.u_cancelButton);
			resources.ApplyResources(this.u_DummyPanel3, "u_DummyPanel3");
			this.u_DummyPanel3.Name = "u_DummyPanel3";
			// 
			// ConflictResolutionDialog
			// 
			this.AcceptButton = this.u_OkButton;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.u_cancelButton;
			this.Controls.Add(this.u_Panel2);
			this.Controls.Add(this.u_splitter1);
			this.Controls.Add(this.u_Panel1);
			this.Controls.Add(this.u_label2);
			this.Controls.Add(this.u_DummyPanel3);
			this.Controls.Add(this.u_label1);
			this.Name = "ConflictResolutionDialog";
			this.ShowIcon = false;
			this.u_Panel1.ResumeLayout(false);
			this.u_Panel1.PerformLayout();
			this.u_Panel2.ResumeLayout(false);
			this.u_Panel2.PerformLayout();
			this.u_DummyPanel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Validation
		/// <summary>
		/// Determines whether the dialog should be valid
		/// </summary>
		protected bool IsValid
		{
			get
			{
				// Only a null or empty proposed subject makes the dialog invalid; whitespace-only
				// text still passes.
				if ((u_SubjectTextBox2.Text == null) || (u_SubjectTextBox2.Text == ""))
					return false;

				return true;
			}
		}

		#endregion

		/// <summary>
		/// The edited article
		/// </summary>
		public KnowledgeArticle Article
		{
			get { return m_Article; }
		}

		private void OnSubjectChangedHandler(object sender, System.EventArgs e)
		{
			u_OkButton.Enabled = IsValid;
		}
        
		private void OnOKHandler(object sender, System.EventArgs e)
		{
			m_Article.Subject = u_SubjectTextBox2.Text;
			m_Article.Article = u_richTextEditor.Rtf;
			// The subject, body and timestamp are written before the size check runs.
			m_Article.LastModified = System.DateTime.Now;

			// The limit is checked in bytes but reported in whole kilobytes by integer division: a
			// limit of 65536 with 70000 bytes of content shows 64 and 68.
			if (u_richTextEditor.LengthInBytes > m_MaxSize)
			{
				String message = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ArticleSizeError_Message");
				string realMessage = string.Format ( message, m_MaxSize/1024, m_SizeUnits, u_richTextEditor.LengthInBytes/1024 );
				Obrotro.WinFormsControls.Forms.CtxMessageBox.Show ( realMessage, LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ArticleSizeError_Caption"),
					Obrotro.WinFormsControls.Forms.CtxButton.OK, MessageBoxIcon.Error );
				// Returning here keeps the dialog open, with focus on the editor so the user can
				// shorten the text.
				u_richTextEditor.Focus();
				return;
			}

				// Everything is fine
			DialogResult = DialogResult.OK;
			Close();
		}

		private void OnArticleEnterHandler(object sender, System.EventArgs e)
		{
			// While the editor has focus no accept button is set, so Enter goes to the editor
			// instead of pressing OK; the Leave handler restores OK as the accept button.
			AcceptButton = null;
			return;
		}

		private void OnArticleLeaveHandler(object sender, System.EventArgs e)
		{
			AcceptButton = u_OkButton;
			return;
		}

		private void u_groupBox1_Enter(object sender, System.EventArgs e)
		{
		}
    
	}
}
