/*
 * Renders a select element whose options come from a name-value collection that maps display text
 * to option value, and marks each option whose value equals the chosen value as selected. The
 * chosen value is Value when it is non-empty; otherwise, if CheckQueryString is on, it is the
 * query-string entry keyed by the control ID. Attributes are written by hand onto the select and
 * option tags rather than through a select control.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Web.UI;
using System.Web.UI.WebControls;
using size=System.Web.UI.WebControls.Unit;

using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Web.Security;
using Obrotro.ObtaNo.Web.Properties;
using Obrotro.ObtaNo.Web.UI;
using Obrotro.ObtaNo.Web.UI.WebControls;

namespace Obrotro.ObtaNo.Web.UI
{
    public class GroupByPicker : Control, IFBControl
    {
        #region Private members

        private bool   _checkQueryString       = true;
        private string _cssClass               = String.Empty;
        private string _name                   = null;
        /// <summary>
        /// Keys are the displayed text and values are the option values; a key added twice holds
        /// both values joined by a comma, and that joined string becomes the value of a single
        /// option.
        /// </summary>
        private NameValueCollection _options   = new NameValueCollection();
        private string _style                  = String.Empty;
        /// <summary>
        /// Empty means no explicit choice, which lets Render fall back to the query string.
        /// </summary>
        private string _value                  = String.Empty;
        private bool _disabled                 = false;

        #endregion

        #region Public properties

        // Interface Properties
        //
        public bool CheckQueryString
        {
            get
            {
                return _checkQueryString;
            }
            set
            {
                _checkQueryString = value;
            }
        }

        public string Name
        {
            get
            {
                if (_name != null)
                    return _name;
                else
                    return this.ID;
            }
            set
            {
                _name = value;
            }
        }

        public bool OwnRow
        {
            get
            {
                return false;
            }
        }

        public string CssClass
        {
            get
            {
                return _cssClass;
            }
            set
            {
                _cssClass = value;
            }
        }

        public NameValueCollection Options
        {
            get
            {
                return _options;
            }
        }

        public string Style
        {
            get
            {
                return _style;
            }
            set
            {
                _style = value;
            }
        }

        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        public bool Disabled
        {
            get
            {
                return _disabled;
            }
            set
            {
                _disabled = value;
            }
        }

        #endregion

        #region Render

        // Render the select tag and associated option tags within.
        // Using direct rendering as the HtmlSelect class only provides for adding option plain text and no attributes.
        //
        protected override void Render(HtmlTextWriter writer)
        {
            // The query-string lookup is keyed by ID, while the select posts under Name; the two
            // match only when no separate Name was assigned.
            string selectedOptionValue = this.Value;

            // Use the url querystring if no value is set.

            if ((selectedOptionValue.Length == 0) && (CheckQueryString))
                selectedOptionValue = (string)UrlUtility.GetQSValue(this.ID, string.Empty);

            // Render the select tag and attributes.

            if (this.CssClass.Length > 0)
                writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);

            if (this.Style.Length > 0)
                writer.AddAttribute(HtmlTextWriterAttribute.Style, this.Style);

            writer.AddAttribute(HtmlTextWriterAttribute.Name, this.Name);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ID);

            if (Disabled)
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");

            // Options are written in AllKeys order and matched by value, so two options sharing
            // the chosen value are both marked selected, and an empty chosen value selects any
            // option whose value is empty.
            writer.RenderBeginTag(HtmlTextWriterTag.Select);

                // Render the options.

                foreach (string optionText in this.Options.AllKeys)
                    RenderOption(writer, optionText, this.Options[optionText], this.Options[optionText] == selectedOptionValue);

            writer.RenderEndTag();
        }

        #endregion

        #region Private methods

        // RenderOption
        // - Render an option tag with attributes.
        //
        private void RenderOption(HtmlTextWriter writer, string optionText, string optionValue, bool selected)
        {
            // The selected attribute is queued with an empty value before the value attribute, and
            // both are applied to this option's opening tag.
            if (selected)
                writer.AddAttribute(HtmlTextWriterAttribute.Selected, string.Empty);

            writer.AddAttribute(HtmlTextWriterAttribute.Value, optionValue);
            writer.RenderBeginTag(HtmlTextWriterTag.Option);

            writer.Write(optionText);

            writer.RenderEndTag();
        }

        #endregion
    }
}
