using System.Web.UI;
using System.Collections.Specialized;

namespace Obrotro.ObtaNo.Web.UI {
    /// <summary>
    /// Renders a select element built from Options. It preselects the option whose value matches
    /// Value, or a value from the query string when Value is empty.
    /// </summary>
    public class ProcessTypeLister : Control, Obrotro.ObtaNo.Web.UI.WebControls.IFBControl {

        private bool _checkQueryString = true;
        private string _cssClass = string.Empty;
        private NameValueCollection _options = new NameValueCollection();
        private string _style = string.Empty;
        private string _value = string.Empty;
        private string _name;

        /// <summary>
        /// When set to <c>true</c> the control will attempt to read a default value from
        /// the browser's querystring if a value has not been explicitly set.
        /// </summary>
        public bool CheckQueryString {
            get { return _checkQueryString; }
            set { _checkQueryString = value; }
        }

        /// <summary>
        /// HTML name attribute assigned to the select element this control defines. If not specified,
        /// the value of the <c>ID</c> property (if set) will be used. If neither property has been set,
        /// the name attribute of the generated tag will be an empty string.
        /// </summary>
        public string Name {
            get {
                if (_name != null) {
                    return _name;
                }
                else {
                    return this.ID;
                }
            }
            set { _name = value; }
        }

        public bool OwnRow {
            get { return false; }
        }

        /// <summary>
        /// CSS class to apply to the rendered select element.
        /// </summary>
        public string CssClass {
            get { return _cssClass; }
            set { _cssClass = value; }
        }

        /// <summary>
        /// Collection of option texts and values from which the options will be populated.  
        /// </summary>
        public NameValueCollection Options {
            get { return _options; }
        }

        /// <summary>
        /// CSS styles to apply to the rendered select element.
        /// </summary>
        public string Style {
            get { return _style; }
            set { _style = value; }
        }

        /// <summary>
        /// Default value to use when rendering the select element. If this property is not explicitly
        /// set <c>CheckQueryString</c> determines if the value will be overridden by a value from 
        /// the query string.
        /// </summary>
        public string Value {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Renders the control.
        /// </summary>
        /// <param name="writer"><see cref="HtmlTextWriter"/> used to output the control.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            // Check for a selected value
            string selectedValue = Value;
            // An explicitly set Value always wins. The query string is looked up by the control
            // ID, not by Name. Value must not be null, or reading Length throws.
            if (selectedValue.Length == 0 && this.CheckQueryString)
            {
                selectedValue = (string)UrlUtility.GetQSValue(this.ID, string.Empty);
            }

            // Render the control
            if (this.CssClass.Length > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);
            }
            if (this.Style.Length > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Style, this.Style);
            }
            // Name falls back to ID, so by default the posted field and the query string key share
            // one string.
            writer.AddAttribute(HtmlTextWriterAttribute.Name, this.Name);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ID);
            
            writer.RenderBeginTag(HtmlTextWriterTag.Select);

            // Keys are the visible texts and the entries are the option values, rendered in
            // insertion order. A key added twice yields a single option whose value is the
            // comma-joined entries, as NameValueCollection returns them. Every option whose value
            // equals the selected value is marked selected.
            foreach (string key in Options.AllKeys)
            {
                RenderOption(writer, key, Options[key], Options[key] == selectedValue);
            }

            writer.RenderEndTag();
        }

        private void RenderOption(HtmlTextWriter writer, string optionText, string optionValue, bool selected)
        {
            if (selected)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Selected, string.Empty);
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Value, optionValue);
            writer.RenderBeginTag(HtmlTextWriterTag.Option);
            writer.Write(optionText);
            writer.RenderEndTag();
        }
    }
}
