/*
 * Defines the knowledge base article record and the types around it. KnowledgeArticleEventArgs
 * carries an article, and KnowledgeArticleCancelEventArgs adds a cancel flag to it.
 * KnowledgeArticleOrderComparer orders articles by descending OrderIndex for
 * CollectionOfKnowledgeArticle.Sort, and KnowledgeManagerException is the exception type for
 * knowledge manager failures. KnowledgeArticle only holds fields, and all copying goes through
 * CopyArticle, which both the copy constructor and Clone use.
 */
namespace Obrotro.CMI.KnowledgeBaseExtension.KBArticles
{
    using System;

    /// <summary>
    /// A single Knowledge Base article.
    /// </summary>
    public class KnowledgeArticle : System.ICloneable
    {
        private int m_articleID;
        private int m_revision;
        private int m_orderIndex;
        private Guid m_alertTypeGuid;
        private string m_domain;
        private string m_username;
        private DateTime m_lastModified;
        private string m_subject;
        private string m_article;
		private bool m_deleted;

        public KnowledgeArticle()
        {
        }

        /// <summary>
        /// Copy constructor: the new article gets every field of ka through CopyArticle, so ka must
        /// not be null.
        /// </summary>
        public KnowledgeArticle( KnowledgeArticle ka )
        {
            this.CopyArticle( ka );
        }

        object ICloneable.Clone()
        {
            return this.Clone();
        }
        /// <summary>
        /// Returns a field-by-field copy. The string fields refer to the same string instances,
        /// which is harmless because strings are immutable, while the Guid and DateTime values are
        /// copied.
        /// </summary>
        public KnowledgeArticle Clone()
        {
            return new KnowledgeArticle( this );
        }

        public int ArticleID
        {
            get
            {
                return m_articleID;
            }
            set
            {
                m_articleID = value;
            }
        }
        public int Revision
        {
            get
            {
                return m_revision;
            }
            set
            {
                m_revision = value;
            }
        }
        /// <summary>
        /// Position of the article in its list, and the key KnowledgeArticleOrderComparer sorts on.
        /// CollectionOfKnowledgeArticle.Remove lowers it by one on every article whose value is
        /// above the removed one's. For example, removing the article with 2 from 0,1,2,3,4 turns 3
        /// and 4 into 2 and 3.
        /// </summary>
        public int OrderIndex
        {
            get
            {
                return m_orderIndex;
            }
            set
            {
                m_orderIndex = value;
            }
        }

        public Guid AlertTypeGuid
        {
            get
            {
                return m_alertTypeGuid;
            }
            set
            {
                m_alertTypeGuid = value;
            }
        }
        public string Domain
        {
            get
            {
                return m_domain;
            }
            set
            {
                m_domain = value;
            }
        }
        public string Username
        {
            get
            {
                return m_username;
            }
            set
            {
                m_username = value;
            }
        }
        public DateTime LastModified
        {
            get
            {
                return m_lastModified;
            }
            set
            {
                m_lastModified = value;
            }
        }
        public string Subject
        {
            get
            {
                return m_subject;
            }
            set
            {
                m_subject = value;
            }
        }
        public string Article
        {
            get
            {
                return m_article;
            }
            set
            {
                m_article = value;
            }
        }
		public bool Deleted
		{
			get
			{
				return m_deleted;
			}
			set
			{
				m_deleted = value;
			}
		}

        /// <summary>
        /// Multi-line text of every field except Deleted, split by newline characters; null strings
        /// appear as nothing.
        /// </summary>
        public override string ToString()
        {
            return "Article ID:" + m_articleID + " - Revision:" + m_revision + " - OrderIndex:" + m_orderIndex
                   + "\nAlertTypeGuid:" + m_alertTypeGuid.ToString() + " - Domain:" + m_domain + " - Username:" + m_username
                   + "\nLastModified:" + m_lastModified.ToString() + " - Subject:" + m_subject
                   + "\nBody:" + m_article;
        }

        /// <summary>
        /// Overwrites every field of this article, including Deleted, with the values from ka. Any
        /// field added to the class needs a line here, or copies and clones will not carry it.
        /// </summary>
        public void CopyArticle( KnowledgeArticle ka )
        {
            m_articleID = ka.ArticleID;
            m_revision = ka.Revision;
            m_orderIndex = ka.OrderIndex;
            m_alertTypeGuid = ka.AlertTypeGuid;
            m_domain = ka.Domain;
            m_username = ka.Username;
            m_lastModified = ka.LastModified;
            m_subject = ka.Subject;
            m_article = ka.Article;
			m_deleted = ka.Deleted;
        }

		/// <summary>
		/// The maximum size of an article that will be accepted 
		/// by the Knowledge Base.
		/// </summary>
		public static int MaxArticleSize = ( 256 * 1024 );
    }

    /// <summary>
    /// Base class for events about Knowledge Base Articles.
    /// </summary>
    public class KnowledgeArticleEventArgs : System.EventArgs
    {
        private KnowledgeArticle m_knowledgeArticle;

        public KnowledgeArticleEventArgs( KnowledgeArticle knowledgeArticle )
        {
            m_knowledgeArticle = knowledgeArticle;
        }

        public KnowledgeArticle Article
        {
            get
            {
                return m_knowledgeArticle;
            }
            set
            {
                m_knowledgeArticle = value;
            }
        }

    }

    /// <summary>
    /// Base class for cancellable events about Knowledge Base Articles
    /// </summary>
    public class KnowledgeArticleCancelEventArgs : KnowledgeArticleEventArgs
    {
        /// <summary>
        /// Starts false and changes only through the Cancel setter.
        /// </summary>
        private bool m_cancel;

        public KnowledgeArticleCancelEventArgs( KnowledgeArticle knowledgeArticle )
            : base( knowledgeArticle )
        {
        }

        public bool Cancel
        {
            get
            {
                return m_cancel;
            }
            set
            {
                m_cancel = value;
            }
        }
    }


    /// <summary>
    /// Used to sort articles based on their order
    /// </summary>
    public class KnowledgeArticleOrderComparer : System.Collections.IComparer
    {
        public KnowledgeArticleOrderComparer()
        {
        }

        /// <summary>
        /// Non-generic entry point used by ArrayList sorting. An object that is not a
        /// KnowledgeArticle becomes null through the as cast and so sorts like a null.
        /// </summary>
        int System.Collections.IComparer.Compare( object a, object b )
        {
            return Compare( a as KnowledgeArticle, b as KnowledgeArticle );
        }

        /// <summary>
        /// Compares the first article to the second article.  The articles with the highest order get placed at the beginning. 
        /// </summary>
        /// <returns>less than zero if a &lt; b, 0 if a == b, greater than zero if a &gt; b</returns>
        public int Compare( KnowledgeArticle articleA, KnowledgeArticle articleB )
        {
            // Nulls sort first: two nulls are equal, and a null on either side comes before any
            // article.
            if ( ( articleA == null ) && ( articleB == null ) )
            {
                return 0;
            }
            else if ( articleA == null )
            {
                return -1;
            }
            else if ( articleB == null )
            {
                return 1;
            }
            else
            {
                // The operands are swapped to sort in descending order. With A.OrderIndex 5 and
                // B.OrderIndex 2, 2.CompareTo(5) is negative, so A is placed before B.
                return articleB.OrderIndex.CompareTo( articleA.OrderIndex );
            }
        }
    }

    [Serializable]
    public class KnowledgeManagerException : ApplicationException
    {
        /// <summary>
        /// Supplies a default message and no inner exception by chaining through to the
        /// three-argument constructor.
        /// </summary>
        public KnowledgeManagerException()
            : this( "A knowledge manager exception" )
        {
        }

        public KnowledgeManagerException( string message )
            : this( message, null )
        {
        }

        public KnowledgeManagerException( string message, Exception innerException )
            : base( message, innerException )
        {
        }
    }
} 
