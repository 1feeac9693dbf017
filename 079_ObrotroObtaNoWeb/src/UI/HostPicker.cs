/*
 * Renders a picker as up to three inline HTML pieces: a host text box, a second text box, and a
 * button whose click runs a client script function to open a picker. RenderFlags chooses which
 * pieces appear, and each piece after the first gets a leading non-breaking space. The host box
 * shows Value, or, when that is empty and CheckQueryString is set, the query string entry keyed by
 * TextBoxID. The button script receives TextBoxID, a value from the signed-in identity's session,
 * AutoRefresh, PickerType and DevicePickerID. An optional clear button empties the boxes on the
 * client.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Text;

using Obrotro.ObtaNo.Web.Security;
using Obrotro.ObtaNo.Web.UI.WebControls;

namespace Obrotro.ObtaNo.Web.UI
{
    /// <summary>
    /// Every setting lives in a plain field, not in view state, so values set in code must be set
    /// again on each request before Render reads them.
    /// </summary>
    public class HostPicker : Control, IFBControl
    {
        /// <summary>
        /// String settings start empty rather than null because Render reads their Length.
        /// ButtonText and the two sizes take the class defaults, and RenderAll turns on all three
        /// pieces. _name, _textBoxID, _transBoxID and _transBoxName stay null so that their getters
        /// fall back.
        /// </summary>
        public HostPicker()
        {
            _buttonCssClass = string.Empty;
            _buttonImage = string.Empty;
            _buttonClearImage = string.Empty;
            _buttonStyle = string.Empty;
            _buttonText = HostPicker._defaultButtonText;
            _buttonTip = string.Empty;
            _checkQueryString = true;
            _label = string.Empty;
            _textBoxCssClass = string.Empty;
            _textBoxSize = HostPicker._defaultTextBoxSize;
            _textBoxStyle = string.Empty;
            _value = string.Empty;
            _pickerType = string.Empty;

            _transBoxCssClass = string.Empty;
            _transBoxSize = HostPicker._defaultTransBoxSize;
            _transBoxStyle = string.Empty;
            _transBoxValue = string.Empty;

            _renderFlags = HostPickerRenderFlags.RenderAll;
            _showClearButton = false;
        }

        /// <summary>
        /// The value "vhost" switches the button to the vhost script and makes the clear button
        /// empty the second box too; any other value, empty included, uses the host picker script.
        /// </summary>
        public string PickerType
        {
            get { return _pickerType; }
            set { _pickerType = value; }
        }
        /// <summary>
        /// Written into the button script as an unquoted lowercase true or false.
        /// </summary>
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

        /// <summary>
        /// When non-empty, the button renders as an image input with this source instead of a
        /// button element.
        /// </summary>
        public string ButtonImage
        {
            get { return _buttonImage; }
            set { _buttonImage = value; }
        }

        /// <summary>
        /// Used as the src of the clear button, which appears only when ShowClearButton is set.
        /// </summary>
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

        /// <summary>
        /// Defaults to true, so an empty Value is filled from the query string.
        /// </summary>
        public bool CheckQueryString
        {
            get { return _checkQueryString; }
            set { _checkQueryString = value; }
        }

        /// <summary>
        /// Passed as the last argument to both the host and the vhost picker scripts.
        /// </summary>
        public string DevicePickerID
        {
            get { return _devicePickerId; }
            set { _devicePickerId = value; }
        }

        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        /// <summary>
        /// Falls back to ID when unset. It becomes the name attribute of the host box, so it is the
        /// key under which the box posts.
        /// </summary>
        public string Name
        {
            get { return _name != null ? _name : this.ID; }
            set { _name = value; }
        }

        /// <summary>
        /// Always false.
        /// </summary>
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
        /// With ID "src" this gives "src_Host". The same string is the query string key, the first
        /// argument of the host picker script and the prefix of the clear button id,
        /// "src_HostClear".
        /// </summary>
        public string TextBoxID
        {
            get { return _textBoxID != null ? _textBoxID : string.Format("{0}_Host", this.ID); }
            set { _textBoxID = value; }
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
            get { return _value; }
            set { _value = value; }
        }

        public string TransBoxCssClass
        {
            get { return _transBoxCssClass; }
            set { _transBoxCssClass = value; }
        }

        /// <summary>
        /// With ID "src" this gives "src_Trans".
        /// </summary>
        public string TransBoxID
        {
            get { return _transBoxID != null ? _transBoxID : string.Format("{0}_Trans", this.ID); }
            set { _transBoxID = value; }
        }

        /// <summary>
        /// Falls back to TransBoxID, not to ID, so by default the second box's name and id are
        /// equal.
        /// </summary>
        public string TransBoxName
        {
            get { return _transBoxName != null ? _transBoxName : TransBoxID; }
            set { _transBoxName = value; }
        }

        public string TransBoxSize
        {
            get { return _transBoxSize; }
            set { _transBoxSize = value; }
        }

        public string TransBoxStyle
        {
            get { return _transBoxStyle; }
            set { _transBoxStyle = value; }
        }

        public string TransBoxValue
        {
            get { return _transBoxValue; }
            set { _transBoxValue = value; }
        }

        /// <summary>
        /// Tested bit by bit, so any combination of the three pieces can be rendered.
        /// </summary>
        public HostPickerRenderFlags RenderFlags
        {
            get { return _renderFlags; }
            set { _renderFlags = value; }
        }

        /// <summary>
        /// Marks both boxes with the disabled attribute instead of readonly, and suppresses the
        /// button and the clear button entirely.
        /// </summary>
        public bool Disabled
        {
            get { return _disabled; }
            set { _disabled = value; }
        }

        public bool ShowClearButton
        {
            get { return _showClearButton; }
            set { _showClearButton = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Set once any piece is written, so that the next piece is preceded by a separator
            // space.
            bool haveHostValue = false;

            if ((this.RenderFlags & HostPickerRenderFlags.RenderHostBox) != 0)
            {
                if (this.Label.Length > 0)
                {
                    // The label is written as given, padded by non-breaking spaces on both sides.
                    writer.Write("&nbsp;" + this.Label + "&nbsp;");
                }

                string value = this.Value;

                // The query string is read only when Value is empty. A missing key gives null,
                // which is turned into empty so the value attribute can still be written.
                if (value.Length == 0 && this.CheckQueryString)
                {
                    value = this.Context.Request.QueryString[this.TextBoxID];
                    if (value == null)
                        value = string.Empty;
                }

                // AddAttribute queues attributes for the next RenderBeginTag, so all of them must
                // be added before the input tag is begun.
                if (this.TextBoxCssClass.Length > 0)
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, this.TextBoxCssClass);

                if (this.TextBoxStyle.Length > 0)
                    writer.AddAttribute(HtmlTextWriterAttribute.Style, this.TextBoxStyle);

                if (this.TextBoxSize.Length > 0)
                    writer.AddAttribute(HtmlTextWriterAttribute.Size, this.TextBoxSize);

                // Readonly inputs are still submitted with the form and can still be set by
                // script; disabled ones are not submitted. The button-face background marks the
                // readonly box as not typeable.
                if (this.Disabled)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");
                }
                else
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "true");
                    writer.AddAttribute(HtmlTextWriterAttribute.Style, "background-color: buttonface;");
                }

                // The host box is limited to 65 characters.
                writer.AddAttribute(HtmlTextWriterAttribute.Maxlength, _defaultTextBoxMaxLength);
                writer.AddAttribute(HtmlTextWriterAttribute.Value, value);
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
                writer.AddAttribute(HtmlTextWriterAttribute.Name, this.Name);
                writer.AddAttribute(HtmlTextWriterAttribute.Id, this.TextBoxID);
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();

                haveHostValue = true;
            }

            if ((this.RenderFlags & HostPickerRenderFlags.RenderTransBox) != 0)
            {
                if (haveHostValue)
                    writer.Write("&nbsp;");

                if (this.TransBoxCssClass.Length > 0)
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, this.TransBoxCssClass);

                if (this.TransBoxStyle.Length > 0)
                    writer.AddAttribute(HtmlTextWriterAttribute.Style, this.TransBoxStyle);

                if (this.TransBoxSize.Length > 0)
                    writer.AddAttribute(HtmlTextWriterAttribute.Size, this.TransBoxSize);

                // The second box is limited to 256 characters.
                writer.AddAttribute(HtmlTextWriterAttribute.Maxlength, _defaultTransBoxMaxLength);

                if (this.Disabled)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");
                }
                else
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "true");
                    writer.AddAttribute(HtmlTextWriterAttribute.Style, "background-color: buttonface;");
                }

                writer.AddAttribute(HtmlTextWriterAttribute.Value, this.TransBoxValue);
                writer.AddAttribute(HtmlTextWriterAttribute.Id, this.TransBoxID);
                writer.AddAttribute(HtmlTextWriterAttribute.Name, this.TransBoxName);
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();

                haveHostValue = true;
            }

            if ((this.RenderFlags & HostPickerRenderFlags.RenderButton) != 0)
            {
                if (haveHostValue)
                    writer.Write("&nbsp;");

                // This needs the current identity to be a CoreIdentity, otherwise the cast throws.
                // It runs even when Disabled hides the button, because it comes before that check.
                // The session entry under CookieKeys.DNode is read with ToString, so it must be
                // present.
                CoreIdentity ih = (CoreIdentity) HttpContext.Current.User.Identity;

                string url = String.Empty;
    
              
                if(PickerType != "vhost")
                {
                // Example: TextBoxID "src_Host", AutoRefresh false, PickerType "ip" and
                // DevicePickerID "dev" give pkr_showHostPicker('src_Host', '', '<DNode>', false,
                // 'ip', 'dev');
                url = String.Format("pkr_showHostPicker('{0}', '', '{1}', {2}, '{3}', '{4}');",
                                        this.TextBoxID,
                                        ih.Session[CookieKeys.DNode].ToString(),
                                        this.AutoRefresh.ToString().ToLower(),
                                        this.PickerType,
                                        this.DevicePickerID);
                }
                else
                {
                    // The vhost script gets the fixed element names "rp:vhost" and
                    // "rp:transaction" rather than TextBoxID and TransBoxID.
                    url = String.Format("pkr_showVhostPicker('{0}', '{1}', {2}, '', '','{3}');", "rp:vhost", "rp:transaction", this.AutoRefresh.ToString().ToLower(),this.DevicePickerID);
                }
                // When disabled, nothing is written for the button, and the clear button is
                // skipped as well.
                if (!this.Disabled)
                {
                    if (this.ButtonTip.Length > 0)
                        writer.AddAttribute(HtmlTextWriterAttribute.Title, this.ButtonTip);

                    if (this.ButtonCssClass.Length > 0)
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, this.ButtonCssClass);

                    if (this.ButtonStyle.Length > 0)
                        writer.AddAttribute(HtmlTextWriterAttribute.Style, this.ButtonStyle);

                    writer.AddAttribute(HtmlTextWriterAttribute.Onclick, url);

                    if (this.ButtonImage.Length > 0)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Src, this.ButtonImage);
                        writer.AddAttribute(HtmlTextWriterAttribute.Type, "image");
                        writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
                        writer.RenderBeginTag(HtmlTextWriterTag.Input);
                        writer.RenderEndTag();
                    }
                    else
                    {
                        string buttonText = this.ButtonText;
                        // A null or empty ButtonText falls back to the resource default.
                        if (buttonText == null || buttonText.Length == 0)
                            buttonText = _defaultButtonText;

                        writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
                        writer.RenderBeginTag(HtmlTextWriterTag.Button);
                        writer.Write(buttonText);
                        writer.RenderEndTag();
                    }

                    // The clear button is only ever rendered after an enabled main button.
                    if (this.ShowClearButton)
                    {
                        this.RenderClearButton(writer);
                    }
                }
            }
        }

        /// <summary>
        /// Builds an onclick script that blanks the host box by id and, for "vhost", the second box
        /// too, then writes an img tag with id TextBoxID + "Clear". Unlike the main button, class
        /// and style are added here even when they are empty.
        /// </summary>
        private void RenderClearButton (HtmlTextWriter writer)
        {
            StringBuilder scriptString = new StringBuilder();
            scriptString.Append("document.getElementById('" + this.TextBoxID + "').value='';");

            if (this.PickerType == "vhost")
            {
                scriptString.Append("document.getElementById('" + this.TransBoxID + "').value='';");
            }
            writer.Write("&nbsp;");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, this.ButtonCssClass);
            writer.AddAttribute(HtmlTextWriterAttribute.Style, this.ButtonStyle);
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, scriptString.ToString());
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.TextBoxID + "Clear");
            writer.AddAttribute(HtmlTextWriterAttribute.Src, ButtonClearImage);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "image");
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag();
        }

        private bool _autoRefresh;
        private string _buttonCssClass;
        private string _buttonImage;
        private string _buttonClearImage;
        private string _buttonStyle;
        private string _buttonText;
        private string _buttonTip;
        private bool _checkQueryString;
        private string _devicePickerId;
        private string _label;
        private string _name;

        private string _textBoxID;
        private string _textBoxCssClass;
        private string _textBoxSize;
        private string _textBoxStyle;
        private string _value;
        private string _pickerType;

        private string _transBoxCssClass;
        private string _transBoxID;
        private string _transBoxName;
        private string _transBoxSize;
        private string _transBoxStyle;
        private string _transBoxValue;

        private bool _disabled;
        private bool _showClearButton;
        private HostPickerRenderFlags _renderFlags;

        /// <summary>
        /// The default button label comes from the resource strings, so it follows the resource
        /// culture.
        /// </summary>
        private static readonly string _defaultButtonText = Obrotro.ObtaNo.Web.Properties.Web_UI.HostPicker_DefaultText;
        /// <summary>
        /// Kept as strings because AddAttribute takes string values.
        /// </summary>
        private static readonly string _defaultTextBoxMaxLength = "65";
        private static readonly string _defaultTextBoxSize = "25";
        private static readonly string _defaultTransBoxMaxLength = "256";
        private static readonly string _defaultTransBoxSize = "40";
    }
}
