using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Dialogs
{
    partial class KnowledgeArticleEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KnowledgeArticleEditor));
            this.u_groupBoxKnowledgeArticle = new System.Windows.Forms.GroupBox();
            this.u_richTextEditor = new Obrotro.CMI.KnowledgeBaseExtension.UI.Controls.RichTextEditor();
            this.u_buttonOK = new System.Windows.Forms.Button();
            this.u_buttonCancel = new System.Windows.Forms.Button();
            this.u_labelMessage = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_labelTitle = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_textBoxSubject = new System.Windows.Forms.TextBox();
            this.u_subjectLabel = new System.Windows.Forms.Label();
            this.u_groupBoxKnowledgeArticle.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_groupBoxKnowledgeArticle
            // 
            resources.ApplyResources(this.u_groupBoxKnowledgeArticle, "u_groupBoxKnowledgeArticle");
            this.u_groupBoxKnowledgeArticle.Controls.Add(this.u_richTextEditor);
            this.u_groupBoxKnowledgeArticle.Name = "u_groupBoxKnowledgeArticle";
            this.u_groupBoxKnowledgeArticle.TabStop = false;
            // 
            // u_richTextEditor
            // 
            resources.ApplyResources(this.u_richTextEditor, "u_richTextEditor");
            this.u_richTextEditor.Name = "u_richTextEditor";
            this.u_richTextEditor.Rtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Arial;}}\r" +
                "\n\\viewkind4\\uc1\\pard\\fs18\\par\r\n}\r\n\0";
            this.u_richTextEditor.SafeRtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Arial;}}\r" +
                "\n\\viewkind4\\uc1\\pard\\fs18\\par\r\n}\r\n\0";
            this.u_richTextEditor.Enter += new System.EventHandler(this.OnArticleEnterHandler);
            this.u_richTextEditor.RichTextChanged += new System.EventHandler(this.OnRichTextChangedHandler);
            this.u_richTextEditor.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.OnLinkClickedHandler);
            this.u_richTextEditor.Leave += new System.EventHandler(this.OnArticleLeaveHandler);
            // 
            // u_buttonOK
            // 
            resources.ApplyResources(this.u_buttonOK, "u_buttonOK");
            this.u_buttonOK.Name = "u_buttonOK";
            this.u_buttonOK.Click += new System.EventHandler(this.OnOKHandler);
            // 
            // u_buttonCancel
            // 
            resources.ApplyResources(this.u_buttonCancel, "u_buttonCancel");
            this.u_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_buttonCancel.Name = "u_buttonCancel";
            // 
            // u_labelMessage
            // 
            this.u_labelMessage.AccessibleName = null;
            resources.ApplyResources(this.u_labelMessage, "u_labelMessage");
            this.u_labelMessage.BackColor = System.Drawing.SystemColors.Control;
            this.u_labelMessage.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_labelMessage.MultiLine = true;
            this.u_labelMessage.Name = "u_labelMessage";
            this.u_labelMessage.TruncatedToolTipText = null;
            this.u_labelMessage.UnTruncatedToolTipText = null;
            // 
            // u_labelTitle
            // 
            this.u_labelTitle.AccessibleName = null;
            this.u_labelTitle.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_labelTitle, "u_labelTitle");
            this.u_labelTitle.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_labelTitle.Name = "u_labelTitle";
            this.u_labelTitle.TruncatedToolTipText = null;
            this.u_labelTitle.UnTruncatedToolTipText = null;
            // 
            // u_textBoxSubject
            // 
            resources.ApplyResources(this.u_textBoxSubject, "u_textBoxSubject");
            this.u_textBoxSubject.Name = "u_textBoxSubject";
            this.u_textBoxSubject.TextChanged += new System.EventHandler(this.OnSubjectChangedHandler);
            // 
            // u_subjectLabel
            // 
            resources.ApplyResources(this.u_subjectLabel, "u_subjectLabel");
            this.u_subjectLabel.Name = "u_subjectLabel";
            // 
            // KnowledgeArticleEditor
            // 
            this.AcceptButton = this.u_buttonOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_buttonCancel;
            this.Controls.Add(this.u_subjectLabel);
            this.Controls.Add(this.u_textBoxSubject);
            this.Controls.Add(this.u_labelTitle);
            this.Controls.Add(this.u_labelMessage);
            this.Controls.Add(this.u_buttonCancel);
            this.Controls.Add(this.u_buttonOK);
            this.Controls.Add(this.u_groupBoxKnowledgeArticle);
            this.Name = "KnowledgeArticleEditor";
            this.ShowIcon = false;
            this.u_groupBoxKnowledgeArticle.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.GroupBox u_groupBoxKnowledgeArticle;
        private UI.Controls.RichTextEditor u_richTextEditor;
        private System.Windows.Forms.Button u_buttonOK;
        private System.Windows.Forms.Button u_buttonCancel;
        private TLabel u_labelMessage;
        private TLabel u_labelTitle;
        private System.Windows.Forms.TextBox u_textBoxSubject;
        private System.Windows.Forms.Label u_subjectLabel;
    }
}
