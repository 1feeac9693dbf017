using System;
using System.Collections.ObjectModel;
using System.Text;
using System.Web;

namespace Obrotro.ObtaNo.Web.Browse
{
    /// <summary>
    /// This is a simple object for capturing the browse filter criteria.
    /// </summary>
    public class BrowseFilter
    {
        // The keyword string separator character.
        private const char _filterKeywordSeparator = ' ';

        // The term string separator character.
        private const char _filterTermSeparator = '/';

        // A format for formatting the term string.
        private const string _filterTermFormat = "{0}:{1}";

        // The term pair separator.
        private const char _filterTermPairSeparator = ':';

        // The browse keyword querystring key.
        private const string _keywordQSKey = "w";

        // The browse term querystring key.
        private const string _termQSKey = "t";

        /// <summary>
        /// Creates a new instance of this object.
        /// </summary>
        public BrowseFilter()
        {
            // The constructor reads the current request's query string, so it needs
            // HttpContext.Current.
            ParseQueryString();
        }

        // A collection of keywords.
        private Collection<string> _keywords = new Collection<string>();

        /// <summary>
        /// A collection of keyword strings to search from.
        /// </summary>
        public Collection<string> Keywords
        {
            get { return _keywords; }
        }

        // A collection of terms.
        private BrowseFilterTermCollection _terms = new BrowseFilterTermCollection();

        /// <summary>
        /// A collection of facet and term pairs to filter by.
        /// </summary>
        public BrowseFilterTermCollection Terms
        {
            get { return _terms; }
        }

        /// <summary>
        /// Determines if the browser page is filtered.
        /// </summary>
        public static bool IsFiltered
        {
            get
            {
                HttpRequest request = HttpContext.Current.Request;
                // The filter counts as present as soon as either key appears, even with an empty
                // value such as "?t=".
                return null != request.QueryString[_termQSKey]
                    || null != request.QueryString[_keywordQSKey];
            }
        }

        /// <summary>
        /// Adds a keyword to the filter.
        /// </summary>
        /// <param name="keyword">The keyword to add.</param>
        public void AddKeyword(string keyword)
        {
            // Duplicate keywords are ignored, using case-sensitive comparison.
            if (!Keywords.Contains(keyword))
                Keywords.Add(keyword);
        }

        /// <summary>
        /// Adds a term to the filter.
        /// </summary>
        /// <param name="facetID">The facet of the term.</param>
        /// <param name="termID">The term to filter by.</param>
        public void AddTerm(int facetID, int termID)
        {
            // This keeps at most one term per facet: adding a term for a facet that is already
            // present replaces its term id.
            BrowseFilterTerm filterTerm = Terms.GetBrowseFilterTermByFacetID(facetID);

            if (null != filterTerm)
                filterTerm.TermID = termID;
            else
                Terms.Add(new BrowseFilterTerm(facetID, termID));
        }

        /// <summary>
        /// Parses the query string for filter information.
        /// </summary>
        protected void ParseQueryString()
        {
            HttpRequest request = HttpContext.Current.Request;

            //	Clear the collections.
            _keywords.Clear();
            // Both collections are cleared so that Reset throws away any added or removed items.
            _terms.Clear();

            //	Get the term filter.
            string filter = request.QueryString[_termQSKey];
            if (!String.IsNullOrEmpty(filter))
            {
                //	Parse the term filter.
                string[] filterTermStrings = filter.Split(_filterTermSeparator);
                foreach (string filterTermString in filterTermStrings)
                {
                    //	Pull out the individual terms.
                    string[] filterTermPair = filterTermString.Split(_filterTermPairSeparator);
                    // For example "t=3:12/5:40" gives facet 3 with term 12 and facet 5 with term
                    // 40. A piece without exactly one colon throws, and a non-numeric part throws
                    // FormatException. Unlike AddTerm, parsing does not merge repeated facets.
                    if (2 != filterTermPair.Length)
                        throw new Exception(String.Format("Invalid term filter expression: {0}", filterTermString));

                    //	Parse the term indices.
                    int i = Int32.Parse(filterTermPair[0]);
                    int j = Int32.Parse(filterTermPair[1]);

                    //	Add the term.
                    _terms.Add(new BrowseFilterTerm(i, j));
                }
            }

            //	Get the keyword filter.
            filter = request.QueryString[_keywordQSKey];
            if (!String.IsNullOrEmpty(filter))
            {
                //	Parse the filter.
                string[] filterKeywords = filter.Split(_filterKeywordSeparator);
                // For example "w=disk usage" gives "disk" and "usage". Consecutive spaces give
                // empty entries, and duplicates are kept here.
                foreach (string filterKeyword in filterKeywords)
                    _keywords.Add(filterKeyword);
            }
        }

        /// <summary>
        /// Removes a keyword from the filter.
        /// </summary>
        /// <param name="keyword">The keyword to remove.</param>
        public void RemoveKeyword(string keyword)
        {
            Keywords.Remove(keyword);
        }

        /// <summary>
        /// Removes a term from the filter.
        /// </summary>
        /// <param name="facetID">The facet whose term is removed.</param>
        public void RemoveTerm(int facetID)
        {
            BrowseFilterTerm filterTerm = Terms.GetBrowseFilterTermByFacetID(facetID);
            if (null != filterTerm)
                Terms.Remove(filterTerm);
        }

        /// <summary>
        /// Resets the filter back to the ogrinal query string values.
        /// </summary>
        public void Reset()
        {
            ParseQueryString();
        }

        /// <summary>
        /// Converts this object to it's query string string value.
        /// </summary>
        public override string ToString()
        {
            // For example, terms (3,12) and (5,40) with keyword "disk", plus an extra "page=2",
            // give "?t=3:12/5:40&w=disk&page=2". An empty filter with no other values gives an
            // empty string.
            StringBuilder querystring = new StringBuilder();

            // Write the term listing.
            if (Terms.Count > 0)
            {
                querystring.AppendFormat("{0}=", _termQSKey);
                bool first = true;
                foreach (BrowseFilterTerm filterTerm in Terms)
                {
                    if (first)
                        first = false;
                    else
                        querystring.Append(_filterTermSeparator);
                    querystring.AppendFormat(_filterTermFormat, filterTerm.FacetID, filterTerm.TermID);
                }
            }

            // Write the keyword listing.
            if (Keywords.Count > 0)
            {
                if (querystring.Length > 0)
                    querystring.Append("&");
                querystring.AppendFormat("{0}=", _keywordQSKey);
                bool first = true;
                foreach (string keyword in Keywords)
                {
                    if (first)
                        first = false;
                    else
                        querystring.Append(_filterKeywordSeparator);
                    querystring.Append(HttpUtility.UrlEncode(keyword));
                }
            }

            //	Write the other qs values to the browse query string string.
            string querystringExtra = UrlUtility.StripQS(_keywordQSKey, _termQSKey, BrowseHelper.BackQSKey);
            if (querystringExtra.Length > 0)
            {
                if (querystring.Length > 0)
                    querystring.Append("&");
                querystring.Append(querystringExtra);
            }

            if (querystring.Length > 0)
                querystring.Insert(0, "?");
            return querystring.ToString();
        }
    }
}
