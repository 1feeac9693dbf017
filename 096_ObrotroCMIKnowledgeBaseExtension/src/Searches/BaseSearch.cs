using Obrotro.CMI.CmiInterface;


namespace Obrotro.CMI.KnowledgeBaseExtension.Searches
{
    /// <summary>
    /// The <see cref="BaseSearch"/> class supplies a default implementation of
    /// methods from the <see cref="ICannedSearch"/> interface. 
    /// </summary>
    public abstract class BaseSearch : ICannedSearch
    {
        /// <summary>
        /// Searches the specified search context.
        /// </summary>
        /// <param name="ctx">The context.</param>
        /// <param name="extension">The extension.</param>
        public abstract SearchStatus Search(ISearchContext ctx, ICmiExtension extension);

        /// <summary>
        /// Gets the priority.
        /// </summary>
        public abstract int Priority { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public abstract string Name {get;}
    }
}
