namespace Obrotro.CMI.WIExt.Forms.Property
{
	/// <summary>
	/// A page that only serves as a container for more controls in a tree-view property pages are available
    /// </summary>
    public class CategoryPage
    {
        #region Member data
        /// <summary>
        /// Prefix joined to the page name, so both the ID and the resource lookup use it.
        /// </summary>
        private const string c_Prefix = "WIEXT:FORMS.CATEGORYPAGES_"; //this offsets category pages from the main property pages
        private string m_PageName;
        #endregion

        #region Constructors
        public CategoryPage(string pageName)
		{
            m_PageName = pageName;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The unique ID for this page
        /// </summary>
        public string PageID
        {
            // A name "X" gives the ID "WIEXT:FORMS.CATEGORYPAGES_X". Equal names give equal IDs.
            get { return c_Prefix + m_PageName; }
        }

        /// <summary>
        /// A loacalized string of with the title of this page
        /// </summary>
        public string PageTitle
        {
            // Loaded on every read, with the prefix as the source and "$" plus the page name as
            // the key.
            get { return Resources.Localizer.Load(c_Prefix, "$" + m_PageName); }
        }
        #endregion
    }

}
