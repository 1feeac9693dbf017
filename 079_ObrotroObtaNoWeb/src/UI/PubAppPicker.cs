using System;
using System.Text;
using System.Web;
using System.Web.UI;

using Obrotro.ObtaNo.Web.Security;
using Obrotro.ObtaNo.Web.UI.WebControls;
using Obrotro.ObtaNo.Web.Properties;

namespace Obrotro.ObtaNo.Web.UI {
    /// <summary>
    /// Renders a button which can launch the publication picker dialog,
    /// as well as an input box used for displaying the resulting selection.
    /// </summary>
    public class PubAppPicker : Control, IFBControl {

        /// <summary>Default value for pub app edit box maximum length.</summary>
        private static readonly string _defaultAppBoxMaxLength = "255";
        /// <summary>Default value for pub app edit box width.</summary>
        private static readonly string _defaultAppBoxSize = "20";
        /// <summary>Default text for the button that opens the picker.</summary>
        private static readonly string _defaultButtonText = Web_UI.AppPicker_Browse;

        /// <summary> 
        /// CSS style class assigned to the text box which displays the published application name. No default value.
        /// </summary> 
        /// <value>
        /// The CSS class applied to the app name text box. If the property is not explicitly set, 
        /// <see cref="string.Empty">String.Empty</see> will be used.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the app name text box for a AppPicker control will contain a <c>class</c> attribute 
        /// with the value of this property. 
        /// </remarks> 
        private string _appBoxCssClass;
        /// <summary> 
        /// HTML id attribute assigned to the text box which displays the app name. If not specified,
        /// an identifier will be generated.
        /// </summary> 
        /// <value>
        /// The HTML ID assigned to the app name text box, or a generated identifier, if the ID has not been
        /// set.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the app name text box for a AppPicker control will contain a <c>id</c> attribute 
        /// with the value of this property. If the property is not explicitly set, a unique identifier will
        /// be generated from the ID of the AppPicker control.
        /// </remarks> 
        private string _appBoxID;
        /// <summary> 
        /// HTML name attribute assigned to the text box which displays the app name. If not specified,
        /// <c>AppBoxID</c> will be used.
        /// </summary> 
        /// <value>
        /// The HTML name assigned to the app name text box, or <c>AppBoxID</c>, if the name 
        /// has not been set.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the app name text box for a AppPicker control will contain a <c>name</c> attribute
        /// with the value of this property. 
        /// </remarks> 
        private string _appBoxName;
        /// <summary> 
        /// Width, in characters, of the text box which will display app names. Default value is in 
        /// <see cref="_defaultAppBoxSize">DefaultAppBoxSize</see>.
        /// </summary> 
        /// <value> 
        /// The width of the text box for the app name, in characters. If not explicitly set, 
        /// <see cref="_defaultAppBoxSize">DefaultAppBoxSize</see> will be used.
        /// </value>
        /// <remarks> 
        /// Once rendered, the text box displaying the app name will contain a <c>size</c> attribute
        /// with the value of this property. 
        /// </remarks> 
        private string _appBoxSize;
        /// <summary> 
        /// CSS styles applied to the text box which displays the app name.  No default value.
        /// </summary> 
        /// <value>
        /// The CSS styles applied to the app name text box.  If the property is not explicitly set, 
        /// <see cref="string.Empty">String.Empty</see> will be used.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the app name text box for a AppPicker control will contain a <c>style</c> attribute
        /// with the value of this property. 
        /// </remarks> 
        private string _appBoxStyle;
        /// <summary> 
        /// Default value to store within the text box displaying the app name. No default value. 
        /// </summary> 
        /// <value> 
        /// The default value to apply to the app name text box. If not explicitly set, an empty string 
        /// will be used.
        /// </value>
        /// <remarks> 
        /// Once rendered, the value attribute of the app name text box will contain the value of this property. 
        /// </remarks> 
        private string _appBoxValue;
        /// <summary> 
        /// CSS style class assigned to the button which opens the picker. No default value.
        /// </summary> 
        /// <value> 
        /// The CSS class applied to the button. If not explicitly set, 
        /// <see cref="string.Empty">String.Empty</see> will be used. 
        /// </value> 
        /// <remarks> 
        /// Once rendered, the picker activation button for a AppPicker control will contain a <c>class</c> 
        /// attribute with the value of this property. 
        /// </remarks> 
        private string _buttonCssClass;
        /// <summary> 
        /// An image to use for the button that displays the picker. 
        /// </summary> 
        /// <value> 
        /// Virtual path to an image resource. The image will be used for the button that displays the picker. 
        /// If not supplied, no image will be used. 
        /// </value> 
        /// <remarks> 
        /// If this property is set, <c>ButtonText</c> is ignored. 
        /// </remarks> 
        private string _buttonImage;
        /// <summary> 
        /// An image to use for the button that clears the application. Will be used only if ShowClearButton is true.
        /// </summary> 
        /// <value> 
        /// Virtual path to an image resource. The image will be used for the button that clears the picker. 
        /// If not supplied, no image will be used. 
        /// </value> 
        private string _buttonClearImage;
        /// <summary> 
        /// CSS style applied to the button which opens the picker. No default value. 
        /// </summary> 
        /// <value> 
        /// The CSS styles applied to the picker activation button. If not explicitly set, 
        /// <see cref="string.Empty">String.Empty</see> will be used. 
        /// </value> 
        /// <remarks> 
        /// Once rendered, the picker activation button for a AppPicker control will contain a <c>style</c> 
        /// attribute with the value of this property. 
        /// </remarks> 
        private string _buttonStyle;
        /// <summary> 
        /// Text displayed on the button activating the picker. If not specified, the message "Browse..." will be
        /// used. 
        /// </summary> 
        /// <value> 
        /// The text displayed by the button that activates the picker. If this property is not explicitly set,
        /// the button will display the message "Browse...".
        /// </value> 
        /// <remarks> 
        /// Once rendered, the picker activation button for a AppPicker control 
        /// will display the value of this property. If the <c>ButtonImage</c> property is set, this property is ignored. 
        /// </remarks> 
        private string _buttonText;
        /// <summary> 
        /// Tooltip shown for the button activating the picker. No default value.
        /// </summary> 
        /// <value> 
        /// The tooltip of the button which activates the picker. If not explicitly set, no tooltip will be
        /// rendered.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the picker activation button for a AppPicker control will contain a <c>title</c>
        /// attribute with the value of this property. 
        /// </remarks> 
        private string _buttonTip;
        /// <summary> 
        /// HTML id of the device picker that the button instructs the picker on opening
        /// </summary> 
        /// <value>
        /// The HTML id assigned to the device for the AppPicker control to get selected app and  
        /// use the device string in order to find the app list for the device
        /// </value> 
        /// <remarks> 
        /// The value is passed to the client script that opens the picker. No default value.
        /// </remarks> 
        private string _devicePickerID;

        /// <summary> 
        /// Enable or disable the picker. Disabling it will show the picker with no dialog button or dialogs controls.
        ///</summary> 
        /// <value> 
        /// The control is rendered with app name box disabled, and no button.
        /// </value> 
        private bool _disabled;
        
        /// <summary>
        /// Off by default. When true and the picker is enabled, an image follows the browse button
        /// and empties the app box.
        /// </summary>
        private bool _showClearButton;

        /// <summary> 
        /// Controls what parts of the picker are rendered. 
        /// </summary> 
        /// <value> 
        /// A collection of identifiers which determine the elements rendered by the control. If not explicitly set, 
        /// <c>PubAppPickerRenderFlags.RenderAll</c> will be used.
        /// </value> 
        private PubAppPickerRenderFlags _renderFlags;

        /// <summary>
        /// Creates an instance of PubAppPicker with default values in control properties.
        /// </summary>
        public PubAppPicker()
        {
            // Strings start non-null because Render reads Length without null checks.
            // AppBoxCssClass, AppBoxStyle, AppBoxSize, ButtonTip, ButtonCssClass, ButtonStyle and
            // ButtonImage must stay non-null. ButtonText may be null. DevicePickerID has no
            // default and stays null unless set.
            _appBoxCssClass = string.Empty;
            // The visible width defaults to 20 characters. The maximum length is always the fixed
            // 255, whatever AppBoxSize is set to.
            _appBoxSize = _defaultAppBoxSize;
            _appBoxStyle = string.Empty;
            _appBoxValue = string.Empty;
            _buttonCssClass = string.Empty;
            _buttonImage = string.Empty;
            _buttonStyle = string.Empty;
            _buttonText = _defaultButtonText;
            _buttonTip = string.Empty;
            _buttonClearImage = string.Empty;
            // RenderAll is the starting flag set. Render tests the RenderAppBox and RenderButton
            // bits separately.
            _renderFlags = PubAppPickerRenderFlags.RenderAll;
            _showClearButton = false;
        }
        /// <summary> 
        /// CSS style class assigned to the text box which displays the app name. No default value.
        /// </summary> 
        /// <value>
        /// The CSS class applied to the app name text box. If the property is not explicitly set, 
        /// <see cref="string.Empty">String.Empty</see> will be used.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the app name text box for a PubAppPicker control will contain a <c>class</c> attribute
        /// with the value of this property. 
        /// </remarks> 
        public string AppBoxCssClass {
            get { return _appBoxCssClass; }
            set { _appBoxCssClass = value; }
        }

        /// <summary> 
        /// HTML id attribute assigned to the text box which displays the app name. If not specified,
        /// an identifier will be generated.
        /// </summary> 
        /// <value>
        /// The HTML ID assigned to the app name text box, or a generated identifier, if the ID has not been
        /// set.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the app name text box for a PubAppPicker control will contain a <c>id</c> attribute 
        /// with the value of this property. If the property is not explicitly set, a unique identifier will
        /// be generated from the ID of the PubAppPicker control.
        /// </remarks> 
        public string AppBoxID {
            get { 
                if (_appBoxID != null) {
                    return _appBoxID;
                }
                else {
                    // Example: ID "Pub" gives "Pub_App". With no ID the result is just "_App",
                    // shared by every unnamed picker on the page.
                    return ID + "_App";
                }
            }
            set { _appBoxID = value; }
        }

        /// <summary> 
        /// HTML name attribute assigned to the text box which displays the app name. If not specified,
        /// <c>AppBoxID</c> will be used.
        /// </summary> 
        /// <value>
        /// The HTML name assigned to the app name text box, or <c>AppBoxID</c>, if the name 
        /// has not been set.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the app name text box for a PubAppPicker control will contain a <c>name</c> attribute
        /// with the value of this property. 
        /// </remarks> 
        public string AppBoxName {
            get {
                if (_appBoxName != null) {
                    return _appBoxName;
                }
                else {
                    // This falls back to AppBoxID, so by default the id and the name are the same
                    // string.
                    return AppBoxID;
                }
            }
            set { _appBoxName = value; }
        }

        /// <summary> 
        /// Width, in characters, of the text box which will display app names. Default value is in 
        /// <see cref="_defaultAppBoxSize">DefaultAppBoxSize</see>.
        /// </summary> 
        /// <value> 
        /// The width of the text box for the app name, in characters. If not explicitly set, 
        /// <see cref="_defaultAppBoxSize">DefaultAppBoxSize</see> will be used.
        /// </value>
        /// <remarks> 
        /// Once rendered, the text box displaying the app name will contain a <c>size</c> attribute
        /// with the value of this property. 
        /// </remarks> 
        public string AppBoxSize {
            get { return _appBoxSize; }
            set { _appBoxSize = value; }
        }

        /// <summary> 
        /// CSS styles applied to the text box which displays the app name.  No default value.
        /// </summary> 
        /// <value>
        /// The CSS styles applied to the app name text box.  If the property is not explicitly set, 
        /// <see cref="string.Empty">String.Empty</see> will be used.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the app name text box for a PubAppPicker control will contain a <c>style</c> attribute
        /// with the value of this property. 
        /// </remarks> 
        public string AppBoxStyle {
            get { return _appBoxStyle; }
            set { _appBoxStyle = value; }
        }

        /// <summary> 
        /// Default value to store within the text box displaying the app name. No default value. 
        /// </summary> 
        /// <value> 
        /// The default value to apply to the app name text box. If not explicitly set, an empty string 
        /// will be used.
        /// </value>
        /// <remarks> 
        /// Once rendered, the value attribute of the app name text box will contain the value of this property. 
        /// </remarks> 
        public string AppBoxValue {
            get { return _appBoxValue; }
            set { _appBoxValue = value; }
        }

        /// <summary> 
        /// CSS style class assigned to the button which opens the picker. No default value.
        /// </summary> 
        /// <value> 
        /// The CSS class applied to the button. If not explicitly set, 
        /// <see cref="string.Empty">String.Empty</see> will be used. 
        /// </value> 
        /// <remarks> 
        /// Once rendered, the picker activation button for a AppPicker control will contain a <c>class</c> 
        /// attribute with the value of this property. 
        /// </remarks> 
        public string ButtonCssClass {
            get { return _buttonCssClass; }
            set { _buttonCssClass = value; }
        }

        /// <summary> 
        /// An image to use for the button that displays the picker. 
        /// </summary> 
        /// <value> 
        /// Virtual path to an image resource. The image will be used for the button that displays the picker. 
        /// If not supplied, no image will be used. 
        /// </value> 
        /// <remarks> 
        /// If this property is set, <c>ButtonText</c> is ignored. 
        /// </remarks> 
        public string ButtonImage {
            get { return _buttonImage; }
            set { _buttonImage = value; }
        }
        
        /// <summary> 
        /// An image to use for the button that clears the application. Will be used only if ShowClearButton is true.
        /// </summary> 
        /// <value> 
        /// Virtual path to an image resource. The image will be used for the button that clears the picker. 
        /// If not supplied, no image will be used. 
        /// </value> 
        public string ButtonClearImage {
            get { return _buttonClearImage; }
            set { _buttonClearImage = value; }
        }


        /// <summary> 
        /// CSS style applied to the button which opens the picker. No default value. 
        /// </summary> 
        /// <value> 
        /// The CSS styles applied to the picker activation button. If not explicitly set, 
        /// <see cref="string.Empty">String.Empty</see> will be used. 
        /// </value> 
        /// <remarks> 
        /// Once rendered, the picker activation button for a AppPicker control will contain a <c>style</c> 
        /// attribute with the value of this property. 
        /// </remarks> 
        public string ButtonStyle {
            get { return _buttonStyle; }
            set { _buttonStyle = value; }
        }

        /// <summary> 
        /// Text displayed on the button activating the picker. If not specified, the message "Browse..." will be
        /// used. 
        /// </summary> 
        /// <value> 
        /// The text displayed by the button that activates the picker. If this property is not explicitly set,
        /// the button will display the message "Browse...".
        /// </value> 
        /// <remarks> 
        /// Once rendered, the picker activation button for a AppPicker control 
        /// will display the value of this property. If the <c>ButtonImage</c> property is set, this property is ignored. 
        /// </remarks> 
        public string ButtonText {
            get { return _buttonText; }
            set { _buttonText = value; }
        }

        /// <summary> 
        /// Tooltip shown for the button activating the picker. No default value.
        /// </summary> 
        /// <value> 
        /// The tooltip of the button which activates the picker. If not explicitly set, no tooltip will be
        /// rendered.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the picker activation button for a AppPicker control will contain a <c>title</c>
        /// attribute with the value of this property. 
        /// </remarks> 
        public string ButtonTip {
            get { return _buttonTip; }
            set { _buttonTip = value; }
        }

        /// <summary> 
        /// HTML id of the device picker that the button instructs the picker on opening
        /// </summary> 
        /// <value>
        /// The HTML id assigned to the device for the AppPicker control to get selected app and  
        /// use the device string in order to find the app list for the device
        /// </value> 
        /// <remarks> 
        /// The value is passed to the client script that opens the picker. 
        /// </remarks> 
        public string DevicePickerID {
            // There is no fallback here. A null value is formatted into the client script as an
            // empty string.
            get { 
                    return _devicePickerID;
            }
            set { _devicePickerID = value; }
        }



        public bool OwnRow {
            get { return true; }
        }

        public PubAppPickerRenderFlags RenderFlags {
            get { return _renderFlags; }
            set { _renderFlags = value; }
        }

        /// <summary> 
        /// Enable or disable the picker. Disabling it will show the picker with no dialog button or dialogs controls.
        ///</summary> 
        /// <value> 
        /// The control is rendered with app name box  disabled, and no button.
        /// </value> 
        public bool Disabled {
            get { return _disabled; }
            set { _disabled = value; }
        }
        public bool ShowClearButton {
            get { return _showClearButton; }
            set { _showClearButton = value; }
        }

        /// <summary>
        /// Renders the control.
        /// </summary>
        /// <param name="writer"><see cref="HtmlTextWriter"/> used to output the control.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            // This only decides whether a non-breaking space separates the app box from the button
            // section.
            bool renderedPreviousControl = false;

            // The app box and the button can be rendered independently of each other.
            if ((this.RenderFlags & PubAppPickerRenderFlags.RenderAppBox) != 0)
            {
                // Render a textbox containing the chosen application name
                if (this.AppBoxCssClass.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, this.AppBoxCssClass);
                }
                if (this.AppBoxStyle.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Style, this.AppBoxStyle);
                }
                if (this.AppBoxSize.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Size, this.AppBoxSize);
                }
                writer.AddAttribute(HtmlTextWriterAttribute.Maxlength, _defaultAppBoxMaxLength);
                
                // A disabled input is not posted with the form, while a read-only one is. When
                // enabled, the box blocks typing but still submits the value filled in by script.
                if (this.Disabled)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");
                }
                else
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "true");
                    // The system button face colour marks the read-only box as not directly
                    // editable.
                    writer.AddAttribute(HtmlTextWriterAttribute.Style, "background-color: buttonface;");
                }
                
                writer.AddAttribute(HtmlTextWriterAttribute.Value, this.AppBoxValue);
                // The browse script and the clear script both locate this box by AppBoxID.
                writer.AddAttribute(HtmlTextWriterAttribute.Id, this.AppBoxID);
                writer.AddAttribute(HtmlTextWriterAttribute.Name, this.AppBoxName);
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();

                renderedPreviousControl = true;
            }

            // The button section is controlled by RenderButton. When Disabled is true, only the
            // spacer below is written.
            if ((this.RenderFlags & PubAppPickerRenderFlags.RenderButton) != 0)
            {
                // Render a little bit of space between the textboxes and the button
                if (renderedPreviousControl)
                {
                    writer.Write("&nbsp;");
                }
                
                // The identity cast and the session lookup run before the Disabled test. Even a
                // disabled picker with RenderButton set needs a CoreIdentity user whose Session
                // holds an entry under CookieKeys.DNode; otherwise Render throws.
                CoreIdentity user = (CoreIdentity)(HttpContext.Current.User.Identity);
                // The argument order differs from the port picker: box id, then session value,
                // then device picker id. Example: AppBoxID "Pub_App" and DevicePickerID "Dev" give
                // pkr_showPubAppPicker('Pub_App', ..., 'Dev'), with the session value in the
                // middle.
                string onClickScript = string.Format("pkr_showPubAppPicker('{0}', '{1}', '{2}');",
                    this.AppBoxID,
                    user.Session[CookieKeys.DNode].ToString(),
                    this.DevicePickerID);

                // If the picker is enabled, render a button that shows the popup
                if (!this.Disabled)
                {
                    // Tooltip, class and style are written only when non-empty, so the defaults
                    // add no attributes.
                    if (this.ButtonTip.Length > 0)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Title, this.ButtonTip);
                    }
                    if (this.ButtonCssClass.Length > 0)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, this.ButtonCssClass);
                    }
                    if (this.ButtonStyle.Length > 0)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Style, this.ButtonStyle);
                    }
                    writer.AddAttribute(HtmlTextWriterAttribute.Onclick, onClickScript);

                    // A non-empty ButtonImage renders an image input, and ButtonText is then not
                    // used.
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
                        string caption = this.ButtonText;
                        // Null or empty ButtonText falls back to the resource default text.
                        if (null == caption ||
                            0 == caption.Length)
                        {
                            caption = _defaultButtonText;
                        }
                        writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
                        writer.RenderBeginTag(HtmlTextWriterTag.Button);
                        writer.Write(caption);
                        writer.RenderEndTag();
                    }

                    // The clear button exists only alongside an enabled browse button.
                    if (ShowClearButton)
                    {
                        RenderClearButton(writer);
                    }
                }
            }
        }

        /// <summary>
        /// This clears only the app box, on the client and without a postback. It shares
        /// ButtonCssClass and ButtonStyle with the browse button and writes them even when they are
        /// empty.
        /// </summary>
        private void RenderClearButton(HtmlTextWriter writer)
        {
            StringBuilder onClickScriptFlipboard = new StringBuilder();

            onClickScriptFlipboard.Append("document.getElementById('" + this.AppBoxID + "').value='';");
        
            writer.Write("&nbsp;");

            writer.AddAttribute(HtmlTextWriterAttribute.Class, this.ButtonCssClass);
            writer.AddAttribute(HtmlTextWriterAttribute.Style, this.ButtonStyle);
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, onClickScriptFlipboard.ToString());
            // Example: AppBoxID "Pub_App" gives the id "Pub_AppClear".
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.AppBoxID + "Clear");
            writer.AddAttribute(HtmlTextWriterAttribute.Src, this.ButtonClearImage);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "image");
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag();
        }
    }
}
