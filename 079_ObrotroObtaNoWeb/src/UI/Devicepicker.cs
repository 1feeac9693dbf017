/*
 * Renders a device text box with a picker button as a filter-bar control, set up through plain
 * properties whose defaults the constructor fills in. Render writes an optional label and a text
 * input whose value comes from Value. Unless Disabled, it also writes a picker button whose click
 * runs pkr_showDevicePicker with the box id, refresh flag, picker type, selection limit and FQDN
 * flag, plus an optional clear image. Value reads the query string under TextBoxID when nothing
 * was set. That one id ties together the rendered input, the button and clear ids, and the
 * incoming request value.
 */
using System;
using System.Web.UI;
using Obrotro.ObtaNo.Web.Properties;
using Obrotro.ObtaNo.Web.UI.WebControls;

namespace Obrotro.ObtaNo.Web.UI
{
    public class DevicePicker : System.Web.UI.Control, Obrotro.ObtaNo.Web.UI.WebControls.IFBControl
    {

        /// <summary>
        /// All string settings except the name start as empty strings or defaults, never null,
        /// which Render relies on when it reads .Length on each of them; one item is selectable by
        /// default.
        /// </summary>
        public DevicePicker()
        {
            _buttonCssClass = string.Empty;
            _buttonImage = string.Empty;
            _buttonClearImage = string.Empty;
            _buttonStyle = string.Empty;
            _buttonText = _defaultButtonText;
            _buttonTip = string.Empty;
            _checkQueryString = true;
            _clientKeyDown = "return fb_keyDownHandler();";
            _label = string.Empty;
            _maxSelectable = 1;
            _textBoxCssClass = string.Empty;
            _textBoxSize = _defaultTextBoxSize;
            _textBoxMaxLength = _defaultTextBoxMaxLength;
            _textBoxStyle = string.Empty;
            _value = string.Empty;
            _showClearButton = false;
        }

        public bool AutoRefresh
        {
            get { return _autoRefresh; }
            set { _autoRefresh = value; }
        }

        public string ButtonCssClass
        {
            get { return _buttonCssClass; }
            set { _buttonCssClass = value; }
        }

        public string ButtonImage
        {
            get { return _buttonImage; }
            set { _buttonImage = value; }
        }

        public string ButtonClearImage
        {
            get { return _buttonClearImage; }
            set { _buttonClearImage = value; }
        }

        public string ButtonStyle
        {
            get { return _buttonStyle; }
            set { _buttonStyle = value; }
        }

        public string ButtonText
        {
            get { return _buttonText; }
            set { _buttonText = value; }
        }


        public string ButtonTip
        {
            get { return _buttonTip; }
            set { _buttonTip = value; }
        }

        public int DevicePickerType
        {
            get { return _devicePickerType; }
            set { _devicePickerType = value; }
        }

        public bool CheckQueryString
        {
            get { return _checkQueryString; }
            set { _checkQueryString = value; }
        }

        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        /// <summary>
        /// Negative values throw ArgumentException; zero and above are stored and later written
        /// unchanged into the picker script call.
        /// </summary>
        public int MaxSelectable
        {
            get { return _maxSelectable; }
            set
            {
                if (value < 0) throw new System.ArgumentException("MaxSelectable must be greater than zero.");
                _maxSelectable = value;
            }
        }

        /// <summary>
        /// Form field name for the text box; without an explicit name it is the control ID, so with
        /// an empty ID it can differ from TextBoxID, which falls back to "device".
        /// </summary>
        public string Name
        {
            get
            {
                if (_name != null)
                {
                    return _name;
                }
                return ID;
            }
            set { _name = value; }
        }

        public string OnClientKeyDown
        {
            get { return _clientKeyDown; }
            set { _clientKeyDown = value; }
        }

        public bool OwnRow
        {
            get { return false; }
        }

        public string TextBoxCssClass
        {
            get { return _textBoxCssClass; }
            set { _textBoxCssClass = value; }
        }

        /// <summary>
        /// Id of the input, stem of the button ids ("deviceButton" and "deviceClear" with the
        /// default), and the query string key that Value reads.
        /// </summary>
        internal string TextBoxID
        {
            get
            {
                string txtBoxId = ID;
                if (string.IsNullOrEmpty(txtBoxId))
                {
                    txtBoxId = _defaultId;
                }
                return txtBoxId;
            }
        }

        public string TextBoxMaxLength
        {
            get { return _textBoxMaxLength; }
            set { _textBoxMaxLength = value; }
        }

        public string TextBoxSize
        {
            get { return _textBoxSize; }
            set { _textBoxSize = value; }
        }

        public string TextBoxStyle
        {
            get { return _textBoxStyle; }
            set { _textBoxStyle = value; }
        }

        public string Value
        {
            get
            {
                // Only an empty value is refreshed from the query string, and the result is
                // stored, so a value given through the setter wins; an empty lookup is simply
                // retried on the next read.
                if (_value.Length == 0 && CheckQueryString)
                {
                    _value = (string)UrlUtility.GetQSValue(TextBoxID, string.Empty);
                }

                // Cuts at the first dot and stores the shortened value: "pc01.corp.local" becomes
                // "pc01". A dot at index 0 is left alone, and once trimmed the full name is gone
                // even if UseFQDN is set afterwards.
                if (!UseFQDN)
                {
                    int idx = _value.IndexOf('.');
                    if (idx > 0)
                    {
                        _value = _value.Substring(0, idx);
                    }
                }
                return _value;
            }
            set { _value = value; }
        }

        public bool Disabled
        {
            get { return _disabled; }
            set { _disabled = value; }
        }


        public bool UseFQDN
        {
            get { return _useFQDN; }
            set { _useFQDN = value; }
        }

        public bool ShowClearButton
        {
            get { return _showClearButton; }
            set { _showClearButton = value; }
        }

        private bool _autoRefresh;
        private string _buttonCssClass;
        private string _buttonImage;
        private string _buttonClearImage;
        private string _buttonStyle;
        private string _buttonText;
        private string _buttonTip;
        private bool _checkQueryString;
        private string _clientKeyDown;
        private string _label;
        private int _maxSelectable;
        private string _name;
        private string _textBoxCssClass;
        private string _textBoxSize;
        private string _textBoxMaxLength;
        private string _textBoxStyle;
        private string _value;
        private bool _disabled;
        private bool _useFQDN;
        private bool _showClearButton;
        private int _devicePickerType;

        /// <summary>
        /// Numbers here match the int passed as DevicePickerType into the client script; the
        /// property is a plain int and is not checked against this enum.
        /// </summary>
        public enum eDevicePickerType
        {
            All = 0,
            XenApp = 1,
            VirtualDesktop = 2,
            XA_And_VDA = 3
        }

        /// <summary>
        /// Resource text read once for the type; it is both the initial ButtonText and the fallback
        /// when ButtonText is emptied.
        /// </summary>
        private static readonly string _defaultButtonText = Web_UI.DevicePicker_DefaultText;
        private static readonly string _defaultId = "device";
        private static readonly string _defaultTextBoxMaxLength = "255";
        private static readonly string _defaultTextBoxSize = "20";

        #region control rendering
        /// <summary>
        /// The writer holds added attributes until the next RenderBeginTag, so each element's
        /// attributes are queued just before its tag; empty settings are skipped so no blank
        /// attribute is written.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (Label.Length > 0)
            {
                writer.Write("&nbsp;" + Label + "&nbsp;");
            }

            if (TextBoxCssClass.Length > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, TextBoxCssClass);
            }

            if (TextBoxStyle.Length > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Style, TextBoxStyle);
            }

            if (TextBoxSize.Length > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Size, TextBoxSize);
            }

            // A disabled box gets no key handler but is still rendered, showing its value.
            if (!Disabled && OnClientKeyDown.Length > 0)
            {
                writer.AddAttribute("onkeydown", OnClientKeyDown);
            }

            if (TextBoxMaxLength.Length > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Maxlength, TextBoxMaxLength);
            }

            // Reading Value here may pull the query string value and trim it at the first dot.
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Value);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, Name);
            if(Disabled)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Id, TextBoxID);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();

            writer.Write("&nbsp;");

            string jsCall = "pkr_showDevicePicker('{0}', {1}, {2}, {3}, {4});";

            // Booleans are lowercased so they are valid script literals; for example, id "device",
            // AutoRefresh true, type 2, one selectable and UseFQDN false give
            // "pkr_showDevicePicker('device', true, 2, 1, false);".
            string st = string.Format(jsCall, TextBoxID, AutoRefresh.ToString().ToLower(), DevicePickerType, MaxSelectable, UseFQDN.ToString().ToLower());

            // When disabled, neither the picker button nor the clear button is rendered.
            if (!Disabled)
            {
                if (ButtonTip.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Title, ButtonTip);
                }

                if (ButtonCssClass.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, ButtonCssClass);
                }

                if (ButtonStyle.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Style, ButtonStyle);
                }

                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, st);
                writer.AddAttribute(HtmlTextWriterAttribute.Id, TextBoxID + "Button");

                // A configured image turns the button into an image input; otherwise a button
                // element with text is written.
                if (ButtonImage.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Src, ButtonImage);
                    writer.AddAttribute(HtmlTextWriterAttribute.Type, "image");
                    writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
                    writer.RenderBeginTag(HtmlTextWriterTag.Input);
                    writer.RenderEndTag();
                }
                else
                {
                    string buttonText = ButtonText;
                    // ButtonText can be set to null or empty, so the resource default is used
                    // again here.
                    if (buttonText == null || buttonText.Length == 0)
                        buttonText = _defaultButtonText;

                    writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
                    writer.RenderBeginTag(HtmlTextWriterTag.Button);
                    writer.Write(buttonText);
                    writer.RenderEndTag();
                }

                if (ShowClearButton)
                {
                    RenderClearButton(writer);
                }
            }
        }

        /// <summary>
        /// Writes a clear image whose click empties the text box found by TextBoxID and passes the
        /// fixed string 'device=' to ajxUpdateCacheItem.
        /// </summary>
        private void RenderClearButton(HtmlTextWriter writer)
        {
            string clearScript = "document.getElementById('" + TextBoxID + "').value='';ajxUpdateCacheItem('device=');";

            writer.Write("&nbsp;");

            // Unlike the main button, class, style and source are written here even when empty.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, ButtonCssClass);
            writer.AddAttribute(HtmlTextWriterAttribute.Style, ButtonStyle);
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, clearScript);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, TextBoxID + "Clear");
            writer.AddAttribute(HtmlTextWriterAttribute.Src, ButtonClearImage);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "image");
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag();
        }

        #endregion control rendering

    }
}
