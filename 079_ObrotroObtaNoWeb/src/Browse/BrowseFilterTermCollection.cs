using System.Collections.ObjectModel;

namespace Obrotro.ObtaNo.Web.Browse
{
    /// <summary>
    /// This is just a collection of BrowseFilterTerm objects.
    /// </summary>
    public class BrowseFilterTermCollection : Collection<BrowseFilterTerm>
    {
        /// <summary>
        /// Simple helper method for retrieving BrowseFilterTerm objects.
        /// </summary>
        /// <param name="facetID">The facetID to find.</param>
        /// <returns>The BrowseFilterTerm object with the matching facetID or null.</returns>
        public BrowseFilterTerm GetBrowseFilterTermByFacetID(int facetID)
        {
            // This is a linear scan that returns the first match. If parsing added a facet more
            // than once, the later entries are never returned.
            for (int i = 0; i < Count; i++)
            {
                if (this[i].FacetID == facetID)
                    return this[i];
            }

            return null;
        }

        /// <summary>
        /// Simple helper method for retrieving BrowseFilterTerm objects.
        /// </summary>
        /// <param name="termID">The termID to find.</param>
        /// <returns>The BrowseFilterTerm object with the matching termID or null.</returns>
        public BrowseFilterTerm GetBrowseFilterTermByTermID(int termID)
        {
            // Several facets can share a term id, and only the first one in list order is
            // returned.
            for (int i = 0; i < Count; i++)
            {
                if (this[i].TermID == termID)
                    return this[i];
            }

            return null;
        }
    }
}
