using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.PSE.Core.Interfaces
{
    /// <summary>
    /// Adds a Search method, which takes a search context and an extension, to ICannedSearch.
    /// </summary>
    public interface ISearchOrView: ICannedSearch
    {
        /// <summary>
        /// Method to perform Search operations
        /// </summary>
        /// <param name="ctx">Search context</param>
        /// <param name="extension">CmiExtension</param>
        /// <returns>The status of the search</returns>
        SearchStatus Search(ISearchContext ctx, ICmiExtension extension);
    }

}
