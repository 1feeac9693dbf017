/*
 * Lists the knowledge articles of one alert type and turns each list action into a database call.
 * After every call the whole list is reloaded from the database rather than patched in place.
 * Initialise must run before the dialog is shown: it takes the alert type GUID from the cmo and
 * the company database from the farm's alert scope, and through CanWrite these two decide whether
 * anything is loaded or written. The article control raises edit, delete and move events, while
 * the Add button and OnShown open the editor. Every write path catches DBException, shows it, and
 * still reloads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.Exceptions;
using Obrotro.CMI.KnowledgeBaseExtension.KBArticles;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.CMI.KnowledgeBaseExtension.UI.Controls;
using Farm = Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Dialogs
{
	/// <summary>
	/// The company knowledge of one alert type, kept in the farm's knowledge database: lists the
	/// articles and lets the administrator add, edit, delete and reorder them. Every change is written
	/// to the database at once and the list is read again from it.
	/// </summary>
	public class KnowledgeDialog : BaseForm
	{
		private KnowledgeArticleCollectionControl u_articles;
		private Label u_titleLabel;
		private Button u_addButton;
		private Button u_closeButton;
		/// <summary>
		/// Stays null until Initialise finds a farm with an alert scope.
		/// </summary>
		private CompanyDatabase m_companyDatabase;
		/// <summary>
		/// Stays Guid.Empty when the cmo is neither an IAlert2 nor an IAlertPrototype.
		/// </summary>
		private Guid m_alertTypeGuid = Guid.Empty;
		private bool m_autoDisplayAddDialog;

		public KnowledgeDialog()
		{
			Text = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$KnowledgeDialogTitle");
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(560, 420);
			MinimumSize = new Size(360, 260);

			u_titleLabel = new Label();
			u_titleLabel.SetBounds(12, 12, 536, 20);
			u_titleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			u_articles = new KnowledgeArticleCollectionControl();
			u_articles.SetBounds(12, 38, 536, 335);
			u_articles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			u_articles.ArticleEdit += new KnowledgeArticleEventHandler(OnArticleEditHandler);
			u_articles.ArticleDelete += new KnowledgeArticleEventHandler(OnArticleDeleteHandler);
			u_articles.ArticleMoveUp += new KnowledgeArticleEventHandler(OnArticleMoveUpHandler);
			u_articles.ArticleMoveDown += new KnowledgeArticleEventHandler(OnArticleMoveDownHandler);

			u_addButton = new Button();
			u_addButton.Text = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$AddKnowledgeButton");
			u_addButton.SetBounds(392, 385, 75, 23);
			u_addButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			u_addButton.Click += new EventHandler(OnAddClickHandler);

			u_closeButton = new Button();
			u_closeButton.Text = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$CloseButton");
			u_closeButton.SetBounds(473, 385, 75, 23);
			u_closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			u_closeButton.DialogResult = DialogResult.Cancel;

			Controls.Add(u_titleLabel);
			Controls.Add(u_articles);
			Controls.Add(u_addButton);
			Controls.Add(u_closeButton);
			CancelButton = u_closeButton;
		}

		/// <summary>
		/// When set, the dialog opens the editor for a new article as soon as it is shown.
		/// </summary>
		public bool AutoDisplayAddDialog
		{
			get { return m_autoDisplayAddDialog; }
			set { m_autoDisplayAddDialog = value; }
		}

		/// <summary>
		/// Shows the knowledge of the alert or alert prototype cmo, kept in the database of farmCmo.
		/// Without a farm, or a farm with no database configured, nothing can be added.
		/// </summary>
		public void Initialise(CMIExtension extension, ICmo cmo, Farm.Cmo farmCmo)
		{
			Extension = extension;
			// For a cmo of any other type, or null, the GUID stays empty. The title still shows
			// the cmo's name, but the list stays empty and Add is disabled.
			if (cmo is IAlert2)
			{
				m_alertTypeGuid = ((IAlert2)cmo).AlertTypeGUID;
			}
			else if (cmo is IAlertPrototype)
			{
				m_alertTypeGuid = ((IAlertPrototype)cmo).AlertTypeGUID;
			}
			if (farmCmo != null && farmCmo.AlertScope != null)
			{
				m_companyDatabase = farmCmo.AlertScope.CompanyDatabase;
			}
			u_titleLabel.Text = cmo == null ? string.Empty : cmo.Name;
			u_addButton.Enabled = CanWrite;
			LoadArticles();
		}

		private bool CanWrite
		{
			// All three must hold: a database object, a connection string set on it, and a known
			// alert type. For example, a farm with no database configured gives false even when
			// the alert type is known.
			get { return m_companyDatabase != null && m_companyDatabase.IsConnectionStringSet && m_alertTypeGuid != Guid.Empty; }
		}

		private void LoadArticles()
		{
			// The list is cleared first, so a skipped or failed load leaves it empty rather than
			// showing stale articles.
			u_articles.ClearArticles();
			if (!CanWrite)
			{
				return;
			}
			try
			{
				CollectionOfKnowledgeArticle articles = m_companyDatabase.GetKnowledgeArticle(m_alertTypeGuid);
				if (articles != null)
				{
					foreach (KnowledgeArticle article in articles)
					{
						u_articles.AddArticle(article, false);
					}
				}
				// The articles are added in the order the database returns them and sorted once,
				// after the last one is added.
				u_articles.Sort();
			}
			catch (DBException ex)
			{
				ExceptionHandling.DisplayException(LocalisedString.Load("KnowledgeCenterExtension_Global_", "$KnowledgeLoadFailed"), ex);
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Runs after the form is first displayed, so the editor opens over a visible parent.
			// It is skipped when nothing could be written.
			if (m_autoDisplayAddDialog && CanWrite)
			{
				AddArticle();
			}
		}

		private KnowledgeArticleEditor CreateEditor(string titleId)
		{
			// The size limit is read from the database each time an editor is made. Every caller
			// is reached only after CanWrite held, either directly or through articles loaded
			// under it, so the database is set.
			KnowledgeArticleEditor editor = new KnowledgeArticleEditor(Extension, m_companyDatabase.ReturnArticleSizeLimit());
			editor.Title = LocalisedString.Load("KnowledgeCenterExtension_Global_", titleId);
			return editor;
		}

		private static void SetAuthor(KnowledgeArticle article)
		{
			// Stamps the current Windows user as author after the editor closes, replacing
			// whatever the editor held for these two fields.
			article.Domain = Environment.UserDomainName;
			article.Username = Environment.UserName;
		}

		private void AddArticle()
		{
			using (KnowledgeArticleEditor editor = CreateEditor("$AddKnowledgeArticleTitle"))
			{
				KnowledgeArticle article = new KnowledgeArticle();
				// The new article carries the alert type, so it is stored under this dialog's
				// list.
				article.AlertTypeGuid = m_alertTypeGuid;
				editor.Article = article;
				if (editor.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				article = editor.Article;
				SetAuthor(article);
				try
				{
					m_companyDatabase.AddKnowledgeArticle(article);
				}
				catch (DBException ex)
				{
					ExceptionHandling.DisplayException(LocalisedString.Load("KnowledgeCenterExtension_Global_", "$KnowledgeWriteFailed"), ex);
				}
			}
			// Reloads even when the write failed, so the list mirrors the database.
			LoadArticles();
		}

		private void OnAddClickHandler(object sender, EventArgs e)
		{
			AddArticle();
		}

		private void OnArticleEditHandler(object sender, KnowledgeArticleEventArgs e)
		{
			using (KnowledgeArticleEditor editor = CreateEditor("$EditKnowledgeArticleTitle"))
			{
				editor.Article = e.Article;
				if (editor.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				KnowledgeArticle article = editor.Article;
				SetAuthor(article);
				try
				{
					// conflict starts as null, so only a value set by the call counts as a clash.
					KnowledgeArticle conflict = null;
					// The ID and the revision the editor started from are sent with the new
					// content.
					m_companyDatabase.EditKnowledgeArticle(article.ArticleID, article.Revision, article, ref conflict);
					if (conflict != null)
					{
						// Someone else changed the article meanwhile: the administrator merges the two
						// and the result is written over the newer revision.
						using (ConflictResolutionDialog resolve = new ConflictResolutionDialog(Extension, m_companyDatabase, article, conflict, m_companyDatabase.ReturnArticleSizeLimit()))
						{
							if (resolve.ShowDialog(this) == DialogResult.OK)
							{
								KnowledgeArticle second = null;
								// The merge is written against the conflicting copy's ID and
								// revision, not those of the edited article. A clash on this
								// second write comes back in second.
								m_companyDatabase.EditKnowledgeArticle(conflict.ArticleID, conflict.Revision, resolve.Article, ref second);
							}
						}
					}
				}
				catch (DBException ex)
				{
					ExceptionHandling.DisplayException(LocalisedString.Load("KnowledgeCenterExtension_Global_", "$KnowledgeWriteFailed"), ex);
				}
			}
			LoadArticles();
		}

		private void OnArticleDeleteHandler(object sender, KnowledgeArticleEventArgs e)
		{
			try
			{
				// The revision shown in the list goes with the delete, together with the current
				// user's domain and name. No confirmation is asked for here.
				m_companyDatabase.DeleteKnowledgeArticle(e.Article.ArticleID, e.Article.Revision, Environment.UserDomainName, Environment.UserName);
			}
			catch (DBException ex)
			{
				ExceptionHandling.DisplayException(LocalisedString.Load("KnowledgeCenterExtension_Global_", "$KnowledgeWriteFailed"), ex);
			}
			LoadArticles();
		}

		/// <summary>
		/// Swaps the order of an article and its neighbour, passing the control's current article
		/// list along with both IDs. A null neighbour writes nothing and skips the reload.
		/// </summary>
		private void Swap(KnowledgeArticle article, KnowledgeArticle other)
		{
			if (other == null)
			{
				return;
			}
			try
			{
				m_companyDatabase.SwapKnowledgeArticle(article.ArticleID, other.ArticleID, u_articles.Articles);
			}
			catch (DBException ex)
			{
				ExceptionHandling.DisplayException(LocalisedString.Load("KnowledgeCenterExtension_Global_", "$KnowledgeWriteFailed"), ex);
			}
			LoadArticles();
		}

		private void OnArticleMoveUpHandler(object sender, KnowledgeArticleEventArgs e)
		{
			// The neighbour comes from the list control. If it is null, Swap returns at once and
			// the order is unchanged.
			Swap(e.Article, u_articles.PreviousArticle(e.Article));
		}

		private void OnArticleMoveDownHandler(object sender, KnowledgeArticleEventArgs e)
		{
			Swap(e.Article, u_articles.NextArticle(e.Article));
		}
	}
}
