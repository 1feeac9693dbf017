using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CdfExtension
{
    /// <summary>
    /// Abstract base class for canned searches.
    /// </summary>
    public abstract class BaseSearch : ICannedSearch
    {
        /// <summary>
        /// Given a search context, return a CDF
        /// </summary>
        /// <param name="ctx">The search context, which contains the search criteria</param>
        /// <param name="extension">implementation of ICmiExtension</param>
        /// <returns>A status code, Okay or NoResults</returns>
        public abstract SearchStatus Search(ISearchContext ctx, ICmiExtension extension);


        /// <summary>
        /// The priority of the search
        /// </summary>
        public abstract int Priority
        {
            get;
        }

        /// <summary>
        /// Each concrete search supplies its own name. The base class neither stores nor checks it.
        /// </summary>
        public abstract string Name
        {
            get;
        }
    }

}
