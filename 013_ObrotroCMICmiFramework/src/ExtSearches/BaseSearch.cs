/*
 * Abstract base for canned searches. Subclasses supply the search routine, its priority and its
 * display name; the base adds only a public parameterless constructor.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiFramework;
using Obrotro.CMI.CmiFramework.Localisation;

namespace Obrotro.CMI.CmiFramework.ExtSearches
{
    public abstract class BaseSearch : ICannedSearch
    {
        public abstract Obrotro.CMI.CmiInterface.SearchStatus Search(Obrotro.CMI.CmiInterface.ISearchContext ctx, ICmiExtension extension);
        public abstract int Priority { get; }
        public abstract string Name { get; }

        public BaseSearch()
        {}
    }
}
