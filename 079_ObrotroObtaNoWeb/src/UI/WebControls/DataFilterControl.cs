/*
 * Renders a search text box plus one radio button per filter field, and turns the submitted text
 * and chosen field into a SQL like condition. DataFilterControl owns a DataFilterCollection of
 * DataFilter items. The text value and field are read lazily from the query-string keys
 * k_filterBox and k_filterRadio, which are also the name attributes of the rendered inputs. During
 * Render, the filter whose Field equals SelectedField is marked checked and stored as
 * SelectedFilter, so SelectedFilter is set only once rendering has run. SelectedLikeFilter accepts
 * a field name only if one of the filters offers it.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Web.UI;
using Obrotro.ObtaNo.Web.Properties;
using Obrotro.ObtaNo.Web.UI.WebControls;

namespace Obrotro.ObtaNo.Web.UI.WebControls
{
    /// <summary>
    /// encapsulate functionality to render a multi-page collection in a single web control.
    /// </summary>
    public class DataFilterControl : System.Web.UI.WebControls.WebControl, System.Web.UI.INamingContainer, IFBControl
    {
        #region Fields

        /// <summary>
        /// collection of data filters shown by this control
        /// </summary>
        private DataFilterCollection _filters;

        /// <summary>
        /// selected filter
        /// </summary>
        private DataFilter _selectedFilter;

        /// <summary>
        /// value that we want to drop into the input box if it exists.
        /// this may not be validated and is populated by the url
        /// </summary>
        private string _selectedFilterValue;

        /// <summary>
        /// field name to compare with, the filter control needs to know which field to filter on
        /// </summary>
        private string _selectedFilterField;

        /// <summary>
        /// the "where" portion of the sql to execute with % and * replaced, etc.
        /// </summary>
        private string _selectedLikeFilter;

        #endregion

        #region Implementation

        #region Interface / public

        /// <summary>
        /// is this a control with its own row on the form or not.  This control has its own
        /// row so we always return true
        /// </summary>
        public bool OwnRow
        {
            get { return true; /* forced true */ }
        }

        /// <summary>
        /// gets a collection of datafilters
        /// <remarks>
        /// The selected filter (what actually gets rendered as 'selected' in the html) is chosen in the overriden render function where we iterate over all filteres.
        /// By this time we know which one is selected by comparing the field of the current filter to SelectedField.
        /// </remarks>
        /// </summary>
        public DataFilterCollection DataFilters
        {
            get
            {
                // Created on first access, so this property never returns null and AddFilter
                // always has a collection to add to.
                if (_filters == null)
                {
                    _filters = new DataFilterCollection();
                }

                return _filters;
            }
        }

        /// <summary>
        /// filter control has complete control of the onkeydown function.  This control should always populate its own onkeydown
        /// </summary>
        public string OnClientKeyDown
        {
            get { return _clientKeyDown; }
            set { _clientKeyDown = value; }
        }

        /// <summary>
        /// gets or sets the selected filter based on a passed or current index
        /// </summary>
        public DataFilter SelectedFilter
        {
            get { return _selectedFilter; }
            set { _selectedFilter = value; }
        }

        /// <summary>
        /// gets the selected value
        /// </summary>
        public string SelectedValue
        {
            get
            {
                // we can't get the selected value until the page is populated so we should delay it until the first request
                if (_selectedFilterValue == null)
                {
                    // Null is treated as not yet read, so every access calls GetQSValue again
                    // until a non-null value is found or set. A value given through the setter
                    // replaces the query-string value.
                    _selectedFilterValue = (string) UrlUtility.GetQSValue(k_filterBox);
                }

                return _selectedFilterValue;
            }

            set { _selectedFilterValue = value; }
        }

        /// <summary>
        /// gets the selected field
        /// </summary>
        public string SelectedField
        {
            get
            {
                // we can't get the selected field until the page is populated so we should delay it until the first request
                if (_selectedFilterField == null)
                {
                    // Same lazy rule as SelectedValue, using the radio group's name as the
                    // query-string key.
                    _selectedFilterField = (string)UrlUtility.GetQSValue(k_filterRadio);
                }

                return _selectedFilterField;
            }

            set { _selectedFilterField = value; }
        }

        /// <summary>
        /// when setting this value, it just adds a filter to the collection of filters.  This is really just a helper.
        /// </summary>
        public DataFilter DataFilter
        {
            // Each assignment appends, so assigning twice adds two filters. There is no getter.
            set { AddFilter(value); }
        }

        /// <summary>
        /// gets the like filter for the selected field and value
        /// </summary>
        public string SelectedLikeFilter
        {
            // Example: value *smi'th% with field Name offered by a filter gives left *, right %,
            // doubles the quote and strips both wildcards to smi''th, then wraps it again to
            // *smi''th%, producing Name like '*smi''th%'. Only one leading and one trailing
            // wildcard survive, and wildcards inside the value are removed. A lone % counts as
            // both leading and trailing and gives %%.
            get
            {
                string leftPattern = "";
                string rightPattern = "";

                // keep a leading or trailing wildcard (% or *) of the filter value.
                if (SelectedValue.StartsWith("%") || SelectedValue.StartsWith("*"))
                {
                    leftPattern = SelectedValue[0].ToString();
                }
                if (SelectedValue.EndsWith("%") || SelectedValue.EndsWith("*"))
                {
                    rightPattern = SelectedValue[SelectedValue.Length - 1].ToString();
                }

                // escape quotes and remove the remaining special characters from the value.
                string replacedValue = SelectedValue.Replace("'", "''");
                replacedValue = replacedValue.Replace("\"", "");
                replacedValue = replacedValue.Replace("[", "");
                replacedValue = replacedValue.Replace("%", "");
                replacedValue = replacedValue.Replace("*", "");

                // add the wild cards back now.
                replacedValue = leftPattern + replacedValue + rightPattern;

                // the field comes from the url, so only accept one of the fields offered by the data filters.
                string field = String.Empty;
                // The first filter whose Field equals SelectedField wins. If none match, field
                // stays empty and the result begins with " like" and has no column name.
                foreach (DataFilter dataFilter in DataFilters)
                {
                    if (dataFilter.Field == SelectedField)
                    {
                        field = dataFilter.Field;
                        break;
                    }
                }

                // apply the 'like' operator by default with the chosen radio button as a default.
                _selectedLikeFilter = field + " like '" + replacedValue + "'";

                return _selectedLikeFilter;
            }
        }

        #endregion Interface

        #region Methods (1)

        // Public Methods (1) 

        /// <summary>
        /// adds a filter to the filter collection.
        /// </summary>
        /// <param name="filter"></param>
        public void AddFilter(DataFilter filter)
        {
            // Duplicates are allowed, so a filter added twice is rendered twice.
            DataFilters.Add(filter);
        }







        #endregion Methods

        #region Privates

        /// <summary>
        /// return value for the onkeypress section
        /// </summary>
        private string _clientKeyDown = "return fb_keyDownHandler();";

        #endregion


        #region Constructor

        /// <summary>
        /// construct a DataFilterControl
        /// </summary>
        public DataFilterControl()
        {
        }
        #endregion


        #region Constants

        // GLOBAL VALUES

        public static readonly string k_filterBox = "filterBox";
        /// <summary>
        /// DataFilter.RenderFilter gives every radio button this same name, so they form one group
        /// and submit a single field value.
        /// </summary>
        public static readonly string k_filterRadio = "filterRadio";

        #endregion

        #endregion

        #region Render

        /// <summary>
        /// Attributes added to the writer are held until the next RenderBeginTag, so all input
        /// attributes are queued first and then used by the Input tag. The text box shows
        /// SelectedValue, which reads the query string if no value has been set. Filters are
        /// written after the closing span, each in its own span.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // starting span for filter
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            writer.Write("&nbsp;"+ Web_UI_WebControls.DataFilterControl_Filter +"&nbsp;");

            // render filter text box
            writer.AddAttribute(HtmlTextWriterAttribute.Id, k_filterBox);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, k_filterBox);
            writer.AddAttribute(HtmlTextWriterAttribute.Maxlength, "35");
            writer.AddAttribute(HtmlTextWriterAttribute.Size, "18");
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, SelectedValue);

            // client side on keypress function if it was set
            if (!String.IsNullOrEmpty(OnClientKeyDown))
            {
                // Left out when OnClientKeyDown is null or empty, so setting it to empty removes
                // the default key handler.
                writer.AddAttribute("onkeydown", OnClientKeyDown);
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();  // from input

            writer.RenderEndTag();  // from span

            // render all datafilters inside the datafilter formating. must do this after text box is populated
            foreach (DataFilter dataFilter in DataFilters)
            {
                // Matching is on Field. A filter with no Field reads as empty and so matches an
                // empty SelectedField, but not a null one.
                if (dataFilter.Field == SelectedField)
                {
                    dataFilter.IsSelected = true;
                    SelectedFilter = dataFilter;
                }

                // Filters render in the order they were added to the collection.
                dataFilter.RenderFilter(writer);
            }
        }

        #endregion
    }


    /// <summary>
    /// encapsulates a collection of data filters
    /// </summary>
    public class DataFilterCollection : CollectionBase
    {
        #region Constructors

        public DataFilterCollection()
        {
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Typed wrapper over CollectionBase's inner list. Add returns the index of the new item,
        /// and the indexer casts items back to DataFilter.
        /// </summary>
        public int Add(DataFilter value)
        {
            return List.Add(value);
        }

        public void Remove(DataFilter value)
        {
            List.Remove(value);
        }

        public DataFilter this[int index]
        {
            get { return ((DataFilter) (List[index])); }
        }

        #endregion
    }

    /// <summary>
    /// Encapsulates a filter object
    /// </summary>
    public class DataFilter : System.Web.UI.Control
    {
        private string _filterName;
        private string _filterField;
        private bool _isSelected;

        public DataFilter()
        {
        }

        public DataFilter(string filterName, string filterField)
        {
            _filterName = filterName;
            _filterField = filterField;
        }

        /// <summary>
        /// gets the filter name (display)
        /// </summary>
        public string Name
        {
            get
            {
                // An unset name reads as an empty string, so rendering never writes null.
                if (_filterName != null)
                {
                    return _filterName;
                }

                return String.Empty;
            }

            set { _filterName = value; }
        }

        /// <summary>
        /// gets the filter field (value)
        /// </summary>
        public string Field
        {
            get
            {
                // The same rule applies to Field, which Render compares with SelectedField and
                // SelectedLikeFilter copies into the condition.
                if (_filterField != null)
                {
                    return _filterField;
                }

                return String.Empty;
            }

            set { _filterField = value; }
        }

        /// <summary>
        /// determines if this is the selected filter or not
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }

        /// <summary>
        /// function that allows the caller to render the filter
        /// </summary>
        /// <param name="writer"></param>
        public void RenderFilter(HtmlTextWriter writer)
        {
            // The Checked attribute is queued after the span has begun, so it goes on the input,
            // not the span. The input's id is the display Name and its value is Field, so the
            // submitted radio value is the field name.
            writer.RenderBeginTag(HtmlTextWriterTag.Span);

            // if this filter is the selected one, let's make it checked.
            if (IsSelected)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Checked, String.Empty);
            }

            // render radio button for filter
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "form");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, Name);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, DataFilterControl.k_filterRadio);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "radio");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Field);

            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();  // from input

            // render name of filter
            writer.Write(Name + "&nbsp;");

            writer.RenderEndTag();  // filter
        }
    }
}
