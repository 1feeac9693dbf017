/*
 * Base for canned searches. Search wraps the caller's context and extension in a disposable
 * SearchContext, hands it to the subclass's AdvSearch and disposes the wrapper once the search
 * returns.
 */
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Assembly;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.PSE.Core.Interfaces;

namespace Obrotro.CMI.PSE.BaseClasses
{
    public abstract class AdvSearchBase : ISearchOrView, ICannedSearch
    {
        public abstract string Name { get; }
        public abstract int Priority { get; }
        protected abstract SearchStatus AdvSearch(SearchContext context);

        public SearchStatus Search(ISearchContext ctx, ICmiExtension extension)
        {
            // The cast throws InvalidCastException if the caller's context does not implement
            // ISearchContext2.
            using (SearchContext context = new SearchContext((ISearchContext2)ctx,extension))
                return AdvSearch(context);            
        }
    }
}
