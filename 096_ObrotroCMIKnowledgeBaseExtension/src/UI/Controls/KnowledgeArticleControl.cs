using System;
using System.Windows.Forms;
using Obrotro.CMI.KnowledgeBaseExtension.KBArticles;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Controls
{
	/// <summary>
	/// One knowledge article in the article list: its title bar with the move, edit and delete links
	/// above the article's read-only rich text. The links raise the article events for this article.
	/// </summary>
	public class KnowledgeArticleControl : UserControl
	{
		private KnowledgeArticleControlBar u_controlBar;
		private ExtendedRichTextBox u_rtfBox;
		private KnowledgeArticle m_article;

		public event KnowledgeArticleEventHandler ArticleEdit;
		public event KnowledgeArticleEventHandler ArticleDelete;
		public event KnowledgeArticleEventHandler ArticleMoveUp;
		public event KnowledgeArticleEventHandler ArticleMoveDown;

		public KnowledgeArticleControl()
		{
			u_rtfBox = new ExtendedRichTextBox();
			u_rtfBox.ReadOnly = true;
			u_rtfBox.BorderStyle = BorderStyle.None;
			u_rtfBox.ScrollBars = RichTextBoxScrollBars.None;
			u_rtfBox.Dock = DockStyle.Fill;
			u_rtfBox.ContentsResized += new ContentsResizedEventHandler(OnContentsResizedHandler);

			u_controlBar = new KnowledgeArticleControlBar();
			u_controlBar.Dock = DockStyle.Top;
			u_controlBar.Edit += new EventHandler(OnEditHandler);
			u_controlBar.Delete += new EventHandler(OnDeleteHandler);
			u_controlBar.MoveUp += new EventHandler(OnMoveUpHandler);
			u_controlBar.MoveDown += new EventHandler(OnMoveDownHandler);

			Controls.Add(u_rtfBox);
			Controls.Add(u_controlBar);
		}

		public KnowledgeArticle Article
		{
			get { return m_article; }
			set
			{
				m_article = value;
				RefreshContents();
			}
		}

		public ExtendedRichTextBox RtfBox
		{
			get { return u_rtfBox; }
		}

		public bool Selectable
		{
			get { return GetStyle(ControlStyles.Selectable); }
			set
			{
				SetStyle(ControlStyles.Selectable, value);
				u_controlBar.Selectable = value;
			}
		}

		public bool IsTop
		{
			get { return u_controlBar.IsTop; }
			set { u_controlBar.IsTop = value; }
		}

		public bool IsBottom
		{
			get { return u_controlBar.IsBottom; }
			set { u_controlBar.IsBottom = value; }
		}

		/// <summary>
		/// Shows or hides the move, edit and delete links; shown, the first article offers no move up
		/// and the last no move down.
		/// </summary>
		public void VisibleControls(bool visible, bool isTop, bool isBottom)
		{
			u_controlBar.VisibleControls(visible);
			if (visible)
			{
				u_controlBar.IsTop = isTop;
				u_controlBar.IsBottom = isBottom;
			}
		}

		/// <summary>
		/// The height that shows the title bar and the whole article without scrolling.
		/// </summary>
		public int PreferredHeight
		{
			get { return u_controlBar.Height + u_rtfBox.ContentSize.Height + (Height - ClientSize.Height); }
		}

		/// <summary>
		/// Shows the article's current subject and text again, e.g. after it was edited.
		/// </summary>
		public void RefreshContents()
		{
			u_controlBar.Title = m_article == null ? string.Empty : m_article.Subject;
			if (m_article == null || string.IsNullOrEmpty(m_article.Article))
			{
				u_rtfBox.Clear();
			}
			else
			{
				u_rtfBox.SafeRtf = m_article.Article;
			}
		}

		private void OnContentsResizedHandler(object sender, ContentsResizedEventArgs e)
		{
			if (Parent != null)
			{
				Parent.PerformLayout();
			}
		}

		private void raise(KnowledgeArticleEventHandler handler)
		{
			if (handler != null)
			{
				handler(this, new KnowledgeArticleEventArgs(m_article));
			}
		}

		private void OnEditHandler(object sender, EventArgs e) { raise(ArticleEdit); }
		private void OnDeleteHandler(object sender, EventArgs e) { raise(ArticleDelete); }
		private void OnMoveUpHandler(object sender, EventArgs e) { raise(ArticleMoveUp); }
		private void OnMoveDownHandler(object sender, EventArgs e) { raise(ArticleMoveDown); }
	}
}
