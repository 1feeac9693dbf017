using System.Collections.Specialized;
using System.Web;
using System.Web.UI;

namespace Obrotro.ObtaNo.Web.UI
{
	/// <summary>
	/// Encapsulates an ES Control for selecting a top N value from a list of options.
	/// </summary>
	public class TopNPicker : Control, WebControls.IFBControl
	{
		/// <summary>
		/// This defaults to true, unlike TestPicker.
		/// </summary>
		private bool _checkQueryString = true;
		private string _cssClass = string.Empty;
		/// <summary>
		/// Keys are option text and values are option values. NameValueCollection compares keys
		/// case-insensitively by default. Adding the same text twice joins the values with commas:
		/// Add("Top 10","10") twice yields "10,10".
		/// </summary>
		private NameValueCollection _options = new NameValueCollection();
		private string _style = string.Empty;
		private string _value = string.Empty;
        private string _name;
        private bool _disabled;

		public TopNPicker()
		{}

		/// <summary>
		/// Gets or sets the flag that says this controls state should be read from the query string if it is
		/// not specified.
		///
		/// Defaults to true
		/// </summary>
		public bool CheckQueryString
		{
			get { return _checkQueryString; }
			set { _checkQueryString = value; }
		}

		/// <summary>
		/// Gets or sets the name attribute of the select element.
		/// Defaults to ID
		/// </summary>
		public string Name
		{
			get 
			{	
				if(_name != null)				
					return _name;
			
				return this.ID; 
			}
            set { _name = value; }
		}

		public bool OwnRow
		{
			get { return false; }
		}

		/// <summary>
		/// Gets or sets the CSS class name to use for the select element.
		/// (should begin with a dot)
		/// </summary>
		public string CssClass
		{
			get { return _cssClass; }
			set { _cssClass = value; }
		}

		/// <summary>
		/// Gets the options that make up the topN controlopt.
		/// Option text is the key
		/// Option value is the string value
		/// </summary>
		public NameValueCollection Options
		{
			get { return _options; }
		}

		/// <summary>
		/// Gets or sets the style attribute of the select element
		/// </summary>
		public string Style
		{
			get { return _style; }
			set { _style = value; }
		}

		/// <summary>
		/// Gets or sets the value of the topN element.
		///
		/// Override null and empty values with the contents of the query string
		/// loaded from the value located in the topN elements ID, if CheckQueryString is true.
		/// </summary>
		public string Value
		{
			get { return _value; }
			set { _value = value; }
		}

        /// <summary>
        /// Gets or sets whether the parent influences this control.
        /// </summary>
        public bool Disabled
        {
            get { return _disabled; }
            set { _disabled = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // A null Value makes this throw. The query-string fallback uses ID as the key, not
            // Name. It is used for this render only and is not stored back into Value.
            string value = this.Value;
            if (value.Length == 0 && this.CheckQueryString)
            {
                value = (string)UrlUtility.GetQSValue(this.ID, string.Empty);
            }

            if (this.CssClass.Length > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);
            }
            if (this.Style.Length > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Style, this.Style);
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Name, this.Name);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ID);
            if (this.Disabled)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Select);
            
                // Options render in key insertion order. Selection is an exact, case-sensitive
                // string match, so every option whose value equals the chosen value is marked
                // selected.
                foreach (string optionText in this.Options.AllKeys)
                {
                    RenderOption(writer, optionText, this.Options[optionText], this.Options[optionText] == value);
                }
            writer.RenderEndTag();			
        }

        private void RenderOption(HtmlTextWriter writer, string optionText, string optionValue, bool selected)
        {
            if (selected)
            {
                // An empty selected attribute still marks the option as selected in HTML.
                writer.AddAttribute(HtmlTextWriterAttribute.Selected, string.Empty);
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Value, optionValue);
            writer.RenderBeginTag(HtmlTextWriterTag.Option);
            writer.Write(optionText);
            writer.RenderEndTag();
        }
	}
}
