/*
 * Renders a date entry field as a text input followed, when enabled, by a button or image input
 * that calls the client function pkr_showDatePicker with the control's ID. The posted text is read
 * back through Value, which looks up the request field named by Name, so the name attribute
 * written in Render is what links one request to the next. Value is cached in a field that uses
 * DateTime.MaxValue to mean "not yet read", and Render reads Value, so rendering triggers the
 * lookup when nothing was assigned. The appearance settings are plain string properties that
 * Render skips when empty.
 */
using System;
using System.Web;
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
    /// <summary>
    /// Implements IFBControl; OwnRow always returns false, and Name falls back to the control ID
    /// when no name was set.
    /// </summary>
    public class DatePicker : Control, IFBControl
    {
        #region Private members

        /// <summary>
        /// Resource text for the button; Render also falls back to it when ButtonText has been set
        /// to null or empty.
        /// </summary>
        private static readonly string _defaultButtonText    = Web_UI.DatePicker_DefaultSelect;
        /// <summary>
        /// Ten characters fit the four-digit year, two-digit month, two-digit day and two dashes
        /// that Render writes as the value.
        /// </summary>
        private static readonly string _defaultTextBoxMaxLength = "10";
        private static readonly string _defaultTextBoxSize   = "10";
        
        private string _buttonCssClass     = string.Empty;
        private string _buttonImage        = string.Empty;
        private string _buttonStyle        = string.Empty;
        private string _buttonText         = _defaultButtonText;
        private string _buttonTip          = string.Empty;
        /// <summary>
        /// Client keydown script, written onto the text input only while the picker is enabled;
        /// setting OnClientKeyDown to empty leaves it out.
        /// </summary>
        private string _clientKeyDown      = "return fb_keyDownHandler();";
        private string _label              = string.Empty;
        /// <summary>
        /// Left null so that Name returns the control ID; any assigned name, even an empty one, is
        /// returned instead.
        /// </summary>
        private string _name               = null;
        private string _textBoxCssClass    = string.Empty;
        private string _textBoxSize        = _defaultTextBoxSize;
        private string _textBoxStyle       = string.Empty;
        /// <summary>
        /// MaxValue marks the value as unresolved, and the Value getter replaces it on first read.
        /// </summary>
        private DateTime _value            = System.DateTime.MaxValue;
        /// <summary>
        /// When true, Render marks the input disabled and writes no button at all.
        /// </summary>
        private bool _disabled             = false;

        #endregion

        #region Public properties

        // Interface defined properties
        //
        public string ButtonCssClass
        {
            get
            {
                return _buttonCssClass;
            }
            set
            {
                _buttonCssClass = value;
            }
        }

        public string ButtonImage
        {
            get
            {
                return _buttonImage;
            }
            set
            {
                _buttonImage = value;
            }
        }

        public string ButtonStyle
        {
            get
            {
                return _buttonStyle;
            }
            set
            {
                _buttonStyle = value;
            }
        }

        public string ButtonText
        {
            get
            {
                return _buttonText;
            }
            set
            {
                _buttonText = value;
            }
        }

        public string ButtonTip
        {
            get
            {
                return _buttonTip;
            }
            set
            {
                _buttonTip = value;
            }
        }

        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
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

        public string OnClientKeyDown
        {
            get
            {
                return _clientKeyDown;
            }
            set
            {
                _clientKeyDown = value;
            }
        }

        public bool OwnRow
        {
            get
            {
                return false;
            }
        }

        public string TextBoxCssClass
        {
            get
            {
                return _textBoxCssClass;
            }
            set
            {
                _textBoxCssClass = value;
            }
        }

        public string TextBoxSize
        {
            get
            {
                return _textBoxSize;
            }
            set
            {
                _textBoxSize = value;
            }
        }

        public string TextBoxStyle
        {
            get
            {
                return _textBoxStyle;
            }
            set
            {
                _textBoxStyle = value;
            }
        }

        public DateTime Value
        {
            get
            {
                // The request field is looked up by Name, as rendered. A missing, empty or unparsable
                // entry falls back to Today, and parsing follows the current culture. The result
                // is cached, so assigning MaxValue is the only way to trigger a fresh lookup.
                if (System.DateTime.MaxValue == _value )
                {
                    string selectedDate = HttpContext.Current.Request[this.Name];

                    if ( selectedDate != null && selectedDate.Length > 0)
                    {
                        try
                        {
                            _value = DateTime.Parse(selectedDate);
                        }
                        catch{ _value = System.DateTime.Today; }
                    }
                    else
                    {
                        _value = System.DateTime.Today;
                    }
                }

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

        /// <summary>
        /// Resets the same defaults as the field initializers; _name and _disabled keep their
        /// initial null and false.
        /// </summary>
        public DatePicker()
	    {
            _buttonCssClass    = String.Empty;
            _buttonImage       = String.Empty;
            _buttonStyle       = String.Empty;
            _buttonText        = _defaultButtonText;
            _buttonTip         = String.Empty;
            _clientKeyDown     = "return fb_keyDownHandler();";
            _label             = String.Empty;
            _textBoxCssClass   = String.Empty;
            _textBoxSize       = _defaultTextBoxSize;
            _textBoxStyle      = String.Empty;
            _value             = System.DateTime.MaxValue;
        }
        #endregion

        #region Protected override methods

        protected override void Render( HtmlTextWriter writer )
        {
            string postBackFunction;

            // Render the textbox control.

            if ( this.Label.Length > 0)
                writer.Write( "&nbsp;" + this.Label + "&nbsp;" );

            // Each AddAttribute call is queued on the writer and applied at the next
            // RenderBeginTag, so every attribute added before the Input tag below lands on the
            // text input.
            if (this.TextBoxCssClass.Length > 0)
                writer.AddAttribute(HtmlTextWriterAttribute.Class, this.TextBoxCssClass);
            
            if (this.TextBoxStyle.Length > 0)
                writer.AddAttribute(HtmlTextWriterAttribute.Style, this.TextBoxStyle);

            if (this.TextBoxSize.Length > 0)
                writer.AddAttribute(HtmlTextWriterAttribute.Size, this.TextBoxSize);

            if (!Disabled)
            {
                if (this.OnClientKeyDown.Length > 0)
                    writer.AddAttribute("onkeydown", this.OnClientKeyDown);
            }
                // The maximum length is written whether or not the picker is disabled.
                writer.AddAttribute(HtmlTextWriterAttribute.Maxlength, _defaultTextBoxMaxLength);

            // Reading Value here resolves it from the request if it is unset; the value attribute
            // is left out only when Value equals MinValue, for example when a caller assigned it.
            if (Value != System.DateTime.MinValue)
                writer.AddAttribute(HtmlTextWriterAttribute.Value, this.Value.ToString("yyyy'-'MM'-'dd"));

            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
            // Name and ID may differ: the field posts under Name, which the Value getter reads
            // back, while the id attribute and the client picker call use ID.
            writer.AddAttribute(HtmlTextWriterAttribute.Name, this.Name);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ID);

            if (Disabled)
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");

            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            { }
            writer.RenderEndTag();
    
            writer.Write( "&nbsp;" );

            // Render the button control.

            postBackFunction = string.Format("pkr_showDatePicker('{0}');", this.ID);

            // A disabled picker renders only the text input, with no button or image after it.
            if (!Disabled)
            {
                if (this.ButtonTip.Length > 0)
                    writer.AddAttribute(HtmlTextWriterAttribute.Title, this.ButtonTip);

                if (this.ButtonCssClass.Length > 0)
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, this.ButtonCssClass);

                if (this.ButtonStyle.Length > 0)
                    writer.AddAttribute(HtmlTextWriterAttribute.Style, this.ButtonStyle);

                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, postBackFunction);

                // A non-empty ButtonImage takes precedence over ButtonText and produces an image
                // input that carries the same title, class, style and onclick attributes.
                if (this.ButtonImage.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Src, this.ButtonImage);
                    writer.AddAttribute(HtmlTextWriterAttribute.Type, "image");
                    writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
                    
                    writer.RenderBeginTag(HtmlTextWriterTag.Input);
                    { }
                    writer.RenderEndTag();
                }
                else
                {
                    string displayText = this.ButtonText;

                    // Covers a ButtonText that was assigned null or empty after construction, so
                    // the button is never rendered without a label.
                    if (displayText == null || displayText.Length == 0)
                        displayText = _defaultButtonText;

                    writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
                    writer.RenderBeginTag(HtmlTextWriterTag.Button);
                    writer.Write(displayText);
                    writer.RenderEndTag();
                }
            }

        }

        #endregion
    }
}
