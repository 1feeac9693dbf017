/*
 * Abstract canned-search base that reports priority 0 and an empty name, so derived classes only
 * need to implement the search itself.
 */
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.DWExtension.BaseTypes
{
    public abstract class BaseSearch : ICannedSearch
    {
        #region Constructors
        public BaseSearch()
        {
        }
        #endregion

        #region Public and Protected Interface

        public virtual int Priority => 0;

        public virtual string Name => "";

        public abstract SearchStatus Search(ISearchContext ctx, ICmiExtension extension);
        #endregion
    }
}
