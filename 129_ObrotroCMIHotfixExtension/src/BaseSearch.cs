/*
 * Abstract base for canned searches: subclasses supply the search routine, its priority and its
 * display name.
 */
using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.HotfixExtension.Localisation;

namespace Obrotro.CMI.HotfixExtension
{
    public abstract class BaseSearch : ICannedSearch
    {
        public abstract SearchStatus Search(ISearchContext ctx, ICmiExtension extension);
        public abstract int Priority { get; }
        public abstract string Name { get; }
    }
}
