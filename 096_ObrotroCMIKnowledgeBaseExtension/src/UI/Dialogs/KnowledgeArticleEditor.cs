/*
 * A dialog for editing a knowledge article's subject and rich-text body. Setting Article loads a
 * new KnowledgeArticle built from the given value into the subject box and editor. Pressing OK
 * checks the subject length and the body's byte size against MaxSize, writes the subject and
 * SafeRtf back into that article, and closes with DialogResult.OK. The subject change handler and
 * the rich-text change handler keep the OK button enabled only while the subject is non-empty.
 */
using System.Resources;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.KnowledgeBaseExtension.KBArticles;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Dialogs
{
    public partial class KnowledgeArticleEditor : BaseForm
    {
        /// <summary>
        /// Byte limit for the article body, compared with the editor's LengthInBytes and shown
        /// divided by 1024, so 51200 displays as 50 and 1500 truncates to 1.
        /// </summary>
        public int MaxSize;

        public KnowledgeArticleEditor(CMIExtension extension,int MaxSize )
            : base(extension)
        {
            this.MaxSize = MaxSize;

            InitializeComponent();

            // Localised strings are loaded only at run time; in the designer c_sizeUnits keeps its
            // "KB" initial value.
            if (!DesignMode)
            {                
                c_sizeUnits = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$CompanyKnowledgeArticleEdit_SizeUnits");
                string msg = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$CompanyKnowledgeArticleEdit");
                u_labelMessage.UText = string.Format(msg, MaxSize / 1024, c_sizeUnits);
            }
            // The subject is empty right after InitializeComponent, so OK starts disabled until a
            // subject is typed or Article is set.
            u_buttonOK.Enabled = IsValid;
        }

        #region KBA Details

        public string Title
        {
            get
            {
                return u_labelTitle.UText;
            }
            set
            {
                u_labelTitle.UText = value;
            }
        }

        private KnowledgeArticle m_knowledgeArticle;

        public KnowledgeArticle Article
        {
            get
            {
                return m_knowledgeArticle;
            }

            set
            {
                // Callers read the edited result back through Article after OK. refreshArticle
                // then fills the controls, and its subject change re-evaluates the OK button.
                m_knowledgeArticle = new KnowledgeArticle(value);
                refreshArticle();
            }
        }
        
        #endregion

        #region Validation

        /// <summary>
        /// Only checks for a non-empty subject; subject length and article size are checked later
        /// in OnOKHandler.
        /// </summary>
        protected bool IsValid
        {
            get
            {
                //not valid if subject is empty
                if ((u_textBoxSubject.Text == null) ||
                    (u_textBoxSubject.Text == ""))
                {
                    return false;
                }
                return true;
            }
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling keeps focus from moving on while the subject is empty.
            e.Cancel = !IsValid;
            base.OnValidating(e);
        }                

        #endregion

        #region Event Handling For Window Controls

        /// <summary>
        /// Static, so the units string loaded by any instance's constructor is shared by all
        /// instances.
        /// </summary>
        private static string c_sizeUnits = "KB";  //"KB" size unit for knowledge article

        private void OnOKHandler(object sender, System.EventArgs e)
        {
            // The subject length is checked first, then the size. Each failure shows a message,
            // focuses the offending control, restores the cursor and returns with the dialog still
            // open.
            Cursor.Current = Cursors.WaitCursor;
                
            //Check Subject length
            if (u_textBoxSubject.Text.Length > 100)
            {
                string errorstr = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$SubjectSizeError_Message");
                string errorMsg = string.Format(errorstr, 100);
                CtxMessageBox.Show(errorMsg, LocalisedString.Load("KnowledgeCenterExtension_Global_", "$SubjectSizeError_Caption"), CtxButton.Ok, MessageBoxIcon.Hand);
                u_textBoxSubject.Focus();
                Cursor.Current = Cursors.Default;
                return;
            }

            //Check Article Size.
            int articleSize = u_richTextEditor.LengthInBytes;
            if (articleSize > MaxSize)
            {
                string errorstr = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ArticleSizeError_Message");
                // With MaxSize 51200 and a 60000-byte article, the message gets 50, the units and
                // 58.
                string errorMsg = string.Format(errorstr, MaxSize / 1024, c_sizeUnits, articleSize / 1024);
                CtxMessageBox.Show(errorMsg, LocalisedString.Load("KnowledgeCenterExtension_Global_", "$ArticleSizeError_Caption"), CtxButton.Ok, MessageBoxIcon.Hand);
                u_richTextEditor.Focus();
                Cursor.Current = Cursors.Default;
                return;
            }

            //Update Changes to the article
            m_knowledgeArticle.Subject = u_textBoxSubject.Text;
            // The article takes SafeRtf rather than Rtf.
            m_knowledgeArticle.Article = u_richTextEditor.SafeRtf;
            
            Cursor.Current = Cursors.Default;
            // DialogResult is set before Close so the caller of ShowDialog sees OK.
            DialogResult = DialogResult.OK;

           Close();
        }        

        #endregion

        #region Private Methods

        private void refreshArticle()
        {
            if (Article != null)
            {
                u_textBoxSubject.Text = Article.Subject;
                u_richTextEditor.Rtf = Article.Article;
            }
            else
            {
                // Without an article, both controls are emptied, which also disables OK.
                u_textBoxSubject.Text = "";
                u_richTextEditor.Clear();
            }
        }

        private void OnSubjectChangedHandler(object sender, System.EventArgs e)
        {
            u_buttonOK.Enabled = IsValid;
        }

        private void OnRichTextChangedHandler(object sender, System.EventArgs e)
        {
            u_buttonOK.Enabled = IsValid;
        }

        private void OnLinkClickedHandler(object sender, System.Windows.Forms.LinkClickedEventArgs e)
        {
            System.Uri link;
            if (!TryGetLinkUri(e.LinkText, out link))
            {
                return;
            }
            // Only links that pass TryGetLinkUri are handed to Process.Start.
            System.Diagnostics.Process.Start(link.AbsoluteUri);
        }

        private static bool TryGetLinkUri(string linkText, out System.Uri link)
        {
            link = null;
            if (string.IsNullOrEmpty(linkText))
            {
                return false;
            }
            string text = linkText.Trim();
            if (text.StartsWith("www.", System.StringComparison.OrdinalIgnoreCase))
            {
                text = System.Uri.UriSchemeHttp + System.Uri.SchemeDelimiter + text;
            }
            if (!System.Uri.TryCreate(text, System.UriKind.Absolute, out link))
            {
                return false;
            }
            // Parsed URIs with any scheme other than http, https, ftp or mailto are rejected.
            return link.Scheme == System.Uri.UriSchemeHttp ||
                   link.Scheme == System.Uri.UriSchemeHttps ||
                   link.Scheme == System.Uri.UriSchemeFtp ||
                   link.Scheme == System.Uri.UriSchemeMailto;
        }
        

        private void OnArticleEnterHandler(object sender, System.EventArgs e)
        {
            // While the editor has focus, Enter inserts a line break instead of pressing OK; the
            // Leave handler restores the accept button.
            AcceptButton = null;
        }

        private void OnArticleLeaveHandler(object sender, System.EventArgs e)
        {
            AcceptButton = u_buttonOK;
        }

        #endregion
    }
}
