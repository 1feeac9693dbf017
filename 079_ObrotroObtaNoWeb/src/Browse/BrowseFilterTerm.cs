namespace Obrotro.ObtaNo.Web.Browse
{
    /// <summary>
    /// A facet and term pair used by the browse filter.
    /// </summary>
    public class BrowseFilterTerm
    {
        /// <summary>
        /// The fields are mutable so AddTerm can change an existing facet's term in place. The
        /// facet id is how the collection finds an entry.
        /// </summary>
        private int _facetID;
        private int _termID;

        /// <summary>
        /// Creates a new instance of this object.
        /// </summary>
        /// <param name="facetID">The facet of the term.</param>
        /// <param name="termID">The term to filter by.</param>
        public BrowseFilterTerm(int facetID, int termID)
        {
            _facetID = facetID;
            _termID = termID;
        }

        /// <summary>
        /// The facet of the term.
        /// </summary>
        public int FacetID
        {
            get { return _facetID; }
            set { _facetID = value; }
        }

        /// <summary>
        /// The term to filter by.
        /// </summary>
        public int TermID
        {
            get { return _termID; }
            set { _termID = value; }
        }
    }
}
