/*
 * Declares two delegates with the same signature, both taking KnowledgeArticleEventArgs.
 */
namespace Obrotro.CMI.KnowledgeBaseExtension.KBArticles
{
    public delegate void KnowledgeArticleEventHandler(object sender, KnowledgeArticleEventArgs e);
    public delegate void KnowledgeArticleCancelEventHandler(object sender, KnowledgeArticleEventArgs e);
}
