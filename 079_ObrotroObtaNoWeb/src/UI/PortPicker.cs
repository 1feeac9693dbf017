using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.DirectoryServices;

using Obrotro.ObtaNo.Web.Security;
using Obrotro.ObtaNo.Web.UI.WebControls;
using Obrotro.ObtaNo.Web.Properties;
using Obrotro.ObtaNo.BusinessLogic;

namespace Obrotro.ObtaNo.Web.UI {
    /// <summary>
    /// Renders a button which can launch the port picker dialog,
    /// as well as two input boxes used for displaying the resulting selection.
    /// </summary>
    public class PortPicker : Control, IFBControl {

        /// <summary>Default value for concrete port edit box maximum length.</summary>
        private static readonly string _defaultPortBoxMaxLength = "10";
        /// <summary>Default value for concrete port edit box width.</summary>
        private static readonly string _defaultPortBoxSize = "10";
        /// <summary>Default text for the button that opens the picker.</summary>
        private static readonly string _defaultButtonText = Web_UI.PortPicker_DefaultText;
        /// <summary>Default value for port name edit box maximum length.</summary>
        private static readonly string _defaultPortNameBoxMaxLength = "65";
        /// <summary>Default value for port name edit box width.</summary>
        private static readonly string _defaultPortNameBoxSize = "35";

        /// <summary> 
        /// CSS style class assigned to the text box which displays the port number. No default value.
        /// </summary> 
        /// <value>
        /// The CSS class applied to the port number text box. If the property is not explicitly set, 
        /// <see cref="string.Empty">String.Empty</see> will be used.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the port number text box for a PortPicker control will contain a <c>class</c> attribute 
        /// with the value of this property. 
        /// </remarks> 
        private string _portBoxCssClass = string.Empty;
        /// <summary> 
        /// HTML id attribute assigned to the text box which displays the port number.  If not specified,
        /// a unique identifier will be generated.
        /// </summary> 
        /// <value>
        /// The HTML ID assigned to the port number text box, or a generated identifier, if the ID has not been
        /// set.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the port number text box for a PortPicker control will contain a <c>id</c> attribute 
        /// with the value of this property. If the property is not explicitly set, a unique identifier will
        /// be generated from the ID of the PortPicker control.
        /// </remarks> 
        private string _portBoxID;
        /// <summary> 
        /// HTML name attribute assigned to the text box which displays the port number.  If not specified,
        /// <c>PortBoxID</c> will be used.
        /// </summary> 
        /// <value>
        /// The HTML name assigned to the port number text box, or <c>PortBoxID</c>, if the name 
        /// has not been set.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the port number text box for a PortPicker control will contain a <c>name</c> attribute 
        /// with the value of this property. 
        /// </remarks> 
        private string _portBoxName;
        /// <summary> 
        /// Width, in characters, of the text box which will display port numbers. Default value is in 
        /// <see cref="_defaultPortBoxSize">DefaultPortBoxSize</see>.
        /// </summary> 
        /// <value> 
        /// The width of the text box for the port number, in characters.
        /// </value>
        /// <remarks> 
        /// Once rendered, the text box displaying the port number will contain a <c>size</c> attribute 
        /// with the value of this property. 
        /// </remarks> 
        private string _portBoxSize;
        /// <summary> 
        /// CSS styles applied to the text box which displays the port number. No default value.
        /// </summary> 
        /// <value>
        /// The CSS styles applied to the port number text box. If the property is not explicitly set, 
        /// <see cref="string.Empty">String.Empty</see> will be used.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the port number text box for a PortPicker control will contain a <c>style</c> attribute 
        /// with the value of this property. 
        /// </remarks> 
        private string _portBoxStyle;
        /// <summary> 
        /// Default value to store within the text box displaying the port number. No default value. 
        /// </summary> 
        /// <value> 
        /// The default value to apply to the port number text box.
        /// If not explicitly set, an empty string will be used.
        /// </value>
        /// <remarks> 
        /// Once rendered, the value attribute of the port number text box will contain the value
        /// of this property. 
        /// </remarks> 
        private string _portBoxValue;
        /// <summary> 
        /// CSS style class assigned to the button which opens the picker. No default value.
        /// </summary> 
        /// <value> 
        /// The CSS class applied to the button. If not explicitly set, 
        /// <see cref="string.Empty">String.Empty</see> will be used. 
        /// </value> 
        /// <remarks> 
        /// Once rendered, the picker activation button for a PortPicker control will contain a <c>class</c> 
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
        /// An image to use for the button that clears the port. Will be used only if ShowClearButton is true.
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
        /// Once rendered, the picker activation button for a PortPicker control will contain a <c>style</c> 
        /// attribute with the value of this property. 
        /// </remarks> 
        private string _buttonStyle;
        /// <summary> 
        /// Text displayed on the button activating the picker. If not specified, a default message will be
        /// used. 
        /// </summary> 
        /// <value> 
        /// The text displayed by the button that activates the picker. If this property is not explicitly set,
        /// the button will display a default message.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the picker activation button for a PortPicker control 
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
        /// Once rendered, the picker activation button for a PortPicker control will contain a <c>title</c>
        /// attribute with the value of this property. 
        /// </remarks> 
        private string _buttonTip;
        /// <summary> 
        /// CSS style class assigned to the text box which displays the port name. No default value.
        /// </summary> 
        /// <value>
        /// The CSS class applied to the port name text box. If the property is not explicitly set, 
        /// <see cref="string.Empty">String.Empty</see> will be used.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the port name text box for a PortPicker control will contain a <c>class</c> attribute
        /// with the value of this property. 
        /// </remarks> 
        private string _portNameBoxCssClass = string.Empty;
        /// <summary> 
        /// HTML id attribute assigned to the text box which displays the port name. If not specified,
        /// an identifier will be generated.
        /// </summary> 
        /// <value>
        /// The HTML ID assigned to the port name text box, or a generated identifier, if the ID has not been
        /// set.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the port name text box for a PortPicker control will contain a <c>id</c> attribute 
        /// with the value of this property. If the property is not explicitly set, a unique identifier will
        /// be generated from the ID of the PortPicker control.
        /// </remarks> 
        private string _portNameBoxID;
        /// <summary> 
        /// HTML name attribute assigned to the text box which displays the port name. If not specified,
        /// <c>PortNameBoxID</c> will be used.
        /// </summary> 
        /// <value>
        /// The HTML name assigned to the port name text box, or <c>PortNameBoxID</c>, if the name 
        /// has not been set.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the port name text box for a PortPicker control will contain a <c>name</c> attribute
        /// with the value of this property. 
        /// </remarks> 
        private string _portNameBoxName;
        /// <summary> 
        /// Width, in characters, of the text box which will display port names. Default value is in 
        /// <see cref="_defaultPortNameBoxSize">DefaultPortNameBoxSize</see>.
        /// </summary> 
        /// <value> 
        /// The width of the text box for the port name, in characters. If not explicitly set, 
        /// <see cref="_defaultPortNameBoxSize">DefaultPortNameBoxSize</see> will be used.
        /// </value>
        /// <remarks> 
        /// Once rendered, the text box displaying the port name will contain a <c>size</c> attribute
        /// with the value of this property. 
        /// </remarks> 
        private string _portNameBoxSize;
        /// <summary> 
        /// CSS styles applied to the text box which displays the port name.  No default value.
        /// </summary> 
        /// <value>
        /// The CSS styles applied to the port name text box.  If the property is not explicitly set, 
        /// <see cref="string.Empty">String.Empty</see> will be used.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the port name text box for a PortPicker control will contain a <c>style</c> attribute
        /// with the value of this property. 
        /// </remarks> 
        private string _portNameBoxStyle;
        /// <summary> 
        /// Default value to store within the text box displaying the port name. No default value. 
        /// </summary> 
        /// <value> 
        /// The default value to apply to the port name text box. If not explicitly set, an empty string 
        /// will be used.
        /// </value>
        /// <remarks> 
        /// Once rendered, the value attribute of the port name text box will contain the value of this property. 
        /// </remarks> 
        private string _portNameBoxValue;
        /// <summary> 
        /// Controls what substensibilities of the picker are rendered. The value of this property is a collection of
        /// identifiers which determine the elements rendered by the control. 
        /// </summary> 
        /// <value> 
        /// A collection of identifiers which determine the elements rendered by the control. If not explicitly set, 
        /// <c>PortPickerRenderFlags.RenderAll</c> will be used.
        /// </value> 
        private PortPickerRenderFlags _renderFlags;
        /// <summary> 
        /// Enable or disable the picker. Disabling it will show the picker with no dialog button or dialogs controls.
        ///</summary> 
        /// <value> 
        /// The control is rendered with portbox and portname disabled, and no button.
        /// </value> 
        private bool _disabled;

        /// <summary>
        /// Off by default. When true and the picker is enabled, an image follows the browse button
        /// and empties both boxes.
        /// </summary>
        private bool _showClearButton;

        /// <summary>
        /// Creates an instance of PortPicker with default values in control properties.
        /// </summary>
        public PortPicker()
        {
            // Every string starts non-null because Render reads Length on most of them without a
            // null check. If PortBoxCssClass, PortBoxStyle, PortBoxSize, ButtonTip,
            // ButtonCssClass, ButtonStyle or ButtonImage, or the port name box equivalents, are
            // later set to null, Render throws NullReferenceException. ButtonText is the only one
            // Render tolerates as null.
            _portBoxCssClass = string.Empty;
            // The visible width can be changed through PortBoxSize. The maximum length cannot:
            // Render always writes the fixed constants, 10 characters for the number box and 65
            // for the name box.
            _portBoxSize = _defaultPortBoxSize;
            _portBoxStyle = string.Empty;
            _portBoxValue = string.Empty;
            _buttonCssClass = string.Empty;
            _buttonImage = string.Empty;
            _buttonClearImage = string.Empty;
            _buttonStyle = string.Empty;
            _buttonText = _defaultButtonText;
            _buttonTip = string.Empty;
            _portNameBoxCssClass = string.Empty;
            _portNameBoxSize = _defaultPortNameBoxSize;
            _portNameBoxStyle = string.Empty;
            _portNameBoxValue = string.Empty;
            // RenderAll is the starting flag set. Each section of Render tests its own bit.
            _renderFlags = PortPickerRenderFlags.RenderAll;
            _showClearButton = false;
        }

        /// <summary> 
        /// CSS style class assigned to the text box which displays the port number. No default value.
        /// </summary> 
        /// <value>
        /// The CSS class applied to the port number text box. If the property is not explicitly set, 
        /// <see cref="string.Empty">String.Empty</see> will be used.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the port number text box for a PortPicker control will contain a <c>class</c> attribute 
        /// with the value of this property. 
        /// </remarks> 
        public string PortBoxCssClass {
            get { return _portBoxCssClass; }
            set { _portBoxCssClass = value; }
        }

        /// <summary> 
        /// HTML id attribute assigned to the text box which displays the port number.  If not specified,
        /// a unique identifier will be generated.
        /// </summary> 
        /// <value>
        /// The HTML ID assigned to the port number text box, or a generated identifier, if the ID has not been
        /// set.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the port number text box for a PortPicker control will contain a <c>id</c> attribute 
        /// with the value of this property. If the property is not explicitly set, a unique identifier will
        /// be generated from the ID of the PortPicker control.
        /// </remarks> 
        public string PortBoxID {
            // Example: a control with ID "SrcPort" gets "SrcPort_Port". With no ID the result is
            // just "_Port", so two unnamed pickers on one page would produce the same element id.
            get { 
                if (_portBoxID != null) {
                    return _portBoxID;
                }
                else {
                    return ID + "_Port";
                }
            }
            set { _portBoxID = value; }
        }

        /// <summary> 
        /// HTML name attribute assigned to the text box which displays the port number.  If not specified,
        /// <c>PortBoxID</c> will be used.
        /// </summary> 
        /// <value>
        /// The HTML name assigned to the port number text box, or <c>PortBoxID</c>, if the name 
        /// has not been set.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the port number text box for a PortPicker control will contain a <c>name</c> attribute 
        /// with the value of this property. 
        /// </remarks> 
        public string PortBoxName {
            // This falls back to PortBoxID, so by default the id and the name match. The posted
            // form field is then keyed by the same string the client scripts use.
            get {
                if (_portBoxName != null) {
                    return _portBoxName;
                }
                else {
                    return PortBoxID;
                }
            }
            set { _portBoxName = value; }
        }

        /// <summary> 
        /// Width, in characters, of the text box which will display port numbers. Default value is in 
        /// <see cref="_defaultPortBoxSize">DefaultPortBoxSize</see>.
        /// </summary> 
        /// <value> 
        /// The width of the text box for the port number, in characters. If not explicitly set, 
        /// <see cref="_defaultPortBoxSize">DefaultPortBoxSize</see> will be used.
        /// </value>
        /// <remarks> 
        /// Once rendered, the text box displaying the port number will contain a <c>size</c> attribute 
        /// with the value of this property. 
        /// </remarks> 
        public string PortBoxSize {
            get { return _portBoxSize; }
            set { _portBoxSize = value; }
        }

        /// <summary> 
        /// CSS styles applied to the text box which displays the port number. No default value.
        /// </summary> 
        /// <value>
        /// The CSS styles applied to the port number text box. If the property is not explicitly set, 
        /// <see cref="string.Empty">String.Empty</see> will be used.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the port number text box for a PortPicker control will contain a <c>style</c> attribute 
        /// with the value of this property. 
        /// </remarks> 
        public string PortBoxStyle {
            get { return _portBoxStyle; }
            set { _portBoxStyle = value; }
        }

        /// <summary> 
        /// Default value to store within the text box displaying the port number. No default value. 
        /// </summary> 
        /// <value> 
        /// The default value to apply to the port number text box. If not explicitly set, <c>String.Empty</c> 
        /// will be used.
        /// </value>
        /// <remarks> 
        /// Once rendered, the value attribute of the port number text box will contain the value
        /// of this property. 
        /// </remarks> 
        public string PortBoxValue {
            get { return _portBoxValue; }
            set { _portBoxValue = value; }
        }

        /// <summary> 
        /// CSS style class assigned to the button which opens the picker. No default value.
        /// </summary> 
        /// <value> 
        /// The CSS class applied to the button. If not explicitly set, 
        /// <see cref="string.Empty">String.Empty</see> will be used. 
        /// </value> 
        /// <remarks> 
        /// Once rendered, the picker activation button for a PortPicker control will contain a <c>class</c> 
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
        /// An image to use for the button that clears the port. Will be used only if ShowClearButton is true.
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
        /// Once rendered, the picker activation button for a PortPicker control will contain a <c>style</c> 
        /// attribute with the value of this property. 
        /// </remarks> 
        public string ButtonStyle {
            get { return _buttonStyle; }
            set { _buttonStyle = value; }
        }

        /// <summary> 
        /// Text displayed on the button activating the picker. If not specified, a default message will be
        /// used. 
        /// </summary> 
        /// <value> 
        /// The text displayed by the button that activates the picker. If this property is not explicitly set,
        /// the button will display a default message.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the picker activation button for a PortPicker control 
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
        /// Once rendered, the picker activation button for a PortPicker control will contain a <c>title</c>
        /// attribute with the value of this property. 
        /// </remarks> 
        public string ButtonTip {
            get { return _buttonTip; }
            set { _buttonTip = value; }
        }

        /// <summary> 
        /// CSS style class assigned to the text box which displays the port name. No default value.
        /// </summary> 
        /// <value>
        /// The CSS class applied to the port name text box. If the property is not explicitly set, 
        /// <see cref="string.Empty">String.Empty</see> will be used.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the port name text box for a PortPicker control will contain a <c>class</c> attribute
        /// with the value of this property. 
        /// </remarks> 
        public string PortNameBoxCssClass {
            get { return _portNameBoxCssClass; }
            set { _portNameBoxCssClass = value; }
        }

        /// <summary> 
        /// HTML id attribute assigned to the text box which displays the port name. If not specified,
        /// an identifier will be generated.
        /// </summary> 
        /// <value>
        /// The HTML ID assigned to the port name text box, or a generated identifier, if the ID has not been
        /// set.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the port name text box for a PortPicker control will contain a <c>id</c> attribute 
        /// with the value of this property. If the property is not explicitly set, a unique identifier will
        /// be generated from the ID of the PortPicker control.
        /// </remarks> 
        public string PortNameBoxID {
            // The same scheme as PortBoxID: ID "SrcPort" gives "SrcPort_PortName", and no ID gives
            // "_PortName".
            get { 
                if (_portNameBoxID != null) {
                    return _portNameBoxID;
                }
                else {
                    return ID + "_PortName";
                }
            }
            set { _portNameBoxID = value; }
        }

        /// <summary> 
        /// HTML name attribute assigned to the text box which displays the port name. If not specified,
        /// <c>PortNameBoxID</c> will be used.
        /// </summary> 
        /// <value>
        /// The HTML name assigned to the port name text box, or <c>PortNameBoxID</c>, if the name 
        /// has not been set.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the port name text box for a PortPicker control will contain a <c>name</c> attribute
        /// with the value of this property. 
        /// </remarks> 
        public string PortNameBoxName {
            get {
                if (_portNameBoxName != null) {
                    return _portNameBoxName;
                }
                else {
                    // This falls back to PortNameBoxID, so by default the id and the name of the
                    // name box are the same string.
                    return PortNameBoxID;
                }
            }
            set { _portNameBoxName = value; }
        }

        /// <summary> 
        /// Width, in characters, of the text box which will display port names. Default value is in 
        /// <see cref="_defaultPortNameBoxSize">DefaultPortNameBoxSize</see>.
        /// </summary> 
        /// <value> 
        /// The width of the text box for the port name, in characters. If not explicitly set, 
        /// <see cref="_defaultPortNameBoxSize">DefaultPortNameBoxSize</see> will be used.
        /// </value>
        /// <remarks> 
        /// Once rendered, the text box displaying the port name will contain a <c>size</c> attribute
        /// with the value of this property. 
        /// </remarks> 
        public string PortNameBoxSize {
            get { return _portNameBoxSize; }
            set { _portNameBoxSize = value; }
        }

        /// <summary> 
        /// CSS styles applied to the text box which displays the port name.  No default value.
        /// </summary> 
        /// <value>
        /// The CSS styles applied to the port name text box.  If the property is not explicitly set, 
        /// <see cref="string.Empty">String.Empty</see> will be used.
        /// </value> 
        /// <remarks> 
        /// Once rendered, the port name text box for a PortPicker control will contain a <c>style</c> attribute
        /// with the value of this property. 
        /// </remarks> 
        public string PortNameBoxStyle {
            get { return _portNameBoxStyle; }
            set { _portNameBoxStyle = value; }
        }

        /// <summary> 
        /// Default value to store within the text box displaying the port name. No default value. 
        /// </summary> 
        /// <value> 
        /// The default value to apply to the port name text box. If not explicitly set, an empty string 
        /// will be used.
        /// </value>
        /// <remarks> 
        /// Once rendered, the value attribute of the port name text box will contain the value of this property. 
        /// </remarks> 
        public string PortNameBoxValue {
            get { return _portNameBoxValue; }
            set { _portNameBoxValue = value; }
        }

        public bool OwnRow {
            get { return true; }
        }

        /// <summary> 
        /// Controls what substensibilities of the picker are rendered. The value of this property is a collection of
        /// identifiers which determine the elements rendered by the control. 
        /// </summary> 
        /// <value> 
        /// A collection of identifiers which determine the elements rendered by the control. If not explicitly set, 
        /// <c>PortPickerRenderFlags.RenderAll</c> will be used.
        /// </value> 
        public PortPickerRenderFlags RenderFlags {
            get { return _renderFlags; }
            set { _renderFlags = value; }
        }

        /// <summary> 
        /// Enable or disable the picker. Disabling it will show the picker with no dialog button or dialogs controls.
        ///</summary> 
        /// <value> 
        /// The control is rendered with portbox and portname disabled, and no button.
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
            // This only records whether something has been written yet. It decides whether a
            // non-breaking space goes before the next element, so a section rendered alone starts
            // without leading space.
            bool renderedPreviousControl = false;

            // Flags are tested bitwise, so the number box and the name box can each be rendered or
            // left out independently.
            if ((this.RenderFlags & PortPickerRenderFlags.RenderPortBox) != 0)
            {
                // Render a textbox containing the chosen port nubmer
                if (this.PortBoxCssClass.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, this.PortBoxCssClass);
                }
                if (this.PortBoxStyle.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Style, this.PortBoxStyle);
                }
                if (this.PortBoxSize.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Size, this.PortBoxSize);
                }
                writer.AddAttribute(HtmlTextWriterAttribute.Maxlength, _defaultPortBoxMaxLength);
                // Under HTML rules a disabled input is not submitted with the form, while a
                // read-only one is. When enabled, the box is read-only: the user cannot type, but
                // a value filled in by script is still posted.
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
                // This is empty unless PortBoxValue was set. A fresh picker therefore shows a
                // blank box.
                writer.AddAttribute(HtmlTextWriterAttribute.Value, this.PortBoxValue);
                // The browse script and the clear script both locate this box by PortBoxID. The id
                // written here must come from that same property.
                writer.AddAttribute(HtmlTextWriterAttribute.Id, this.PortBoxID);
                writer.AddAttribute(HtmlTextWriterAttribute.Name, this.PortBoxName);
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();

                renderedPreviousControl = true;
            }

            if ((this.RenderFlags & PortPickerRenderFlags.RenderPortNameBox) != 0)
            {
                // Render a textbox containing the chosen port name
                if (renderedPreviousControl)
                {
                    writer.Write("&nbsp;");
                }
                if (this.PortNameBoxCssClass.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, this.PortNameBoxCssClass);
                }
                if (this.PortNameBoxStyle.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Style, this.PortNameBoxStyle);
                }
                if (this.PortNameBoxSize.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Size, this.PortNameBoxSize);
                }
                writer.AddAttribute(HtmlTextWriterAttribute.Maxlength, _defaultPortNameBoxMaxLength);
                // The name box follows the same disabled/read-only rule as the number box.
                if (this.Disabled)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");
                }
                else
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "true");
                    writer.AddAttribute(HtmlTextWriterAttribute.Style, "background-color: buttonface;");
                }
                writer.AddAttribute(HtmlTextWriterAttribute.Value, this.PortNameBoxValue);
                // Both client scripts also locate this box by PortNameBoxID.
                writer.AddAttribute(HtmlTextWriterAttribute.Id, this.PortNameBoxID);
                writer.AddAttribute(HtmlTextWriterAttribute.Name, this.PortNameBoxName);
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();

                renderedPreviousControl = true;
            }

            if ((this.RenderFlags & PortPickerRenderFlags.RenderButton) != 0)
            {
                // Render a little bit of space between the textboxes and the button
                if (renderedPreviousControl)
                {
                    // This spacer is written even when Disabled suppresses the button that would
                    // follow it.
                    writer.Write("&nbsp;");
                }

                // If the picker is enabled, render a button that shows the popup, and optionally a clear button
                if (!this.Disabled)
                {
                    // The current identity must be a CoreIdentity, or this cast throws
                    // InvalidCastException. Its Session must hold an entry under CookieKeys.DNode,
                    // because ToString is called on that entry directly.
                    CoreIdentity user = (CoreIdentity)(HttpContext.Current.User.Identity);
                    // Example: box ids "SrcPort_Port" and "SrcPort_PortName" give
                    // pkr_showPortPicker('SrcPort_Port', 'SrcPort_PortName', ...), with the
                    // session value as the third argument. These two ids are the boxes that show
                    // the selection.
                    string onClickScript = string.Format("pkr_showPortPicker('{0}', '{1}', '{2}');",
                                                         this.PortBoxID,
                                                         this.PortNameBoxID,
                                                         user.Session[CookieKeys.DNode].ToString());
                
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
                    // used at all.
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
                        // ButtonText may be null or empty. Either way it falls back to the
                        // resource default text.
                        if (caption == null || 0 == caption.Length)
                        {
                            caption = _defaultButtonText;
                        }
                        writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
                        writer.RenderBeginTag(HtmlTextWriterTag.Button);
                        writer.Write(caption);
                        writer.RenderEndTag();
                    }

                    // The clear button exists only alongside an enabled browse button. It is never
                    // rendered when Disabled is true.
                    if (ShowClearButton)
                    {
                        RenderClearButton(writer);
                    }
                }
            }
        }

        /// <summary>
        /// This clears both boxes on the client only; it causes no postback and changes no
        /// server-side property. It shares ButtonCssClass and ButtonStyle with the browse button,
        /// and unlike the browse button it writes class and style even when they are empty.
        /// </summary>
        private void RenderClearButton(HtmlTextWriter writer)
        {
            StringBuilder onClickScriptFlipboard = new StringBuilder();

            // Both ids are the resolved property values, so custom PortBoxID or PortNameBoxID
            // settings are honoured here as well.
            onClickScriptFlipboard.Append("document.getElementById('" + this.PortBoxID + "').value='';");
            onClickScriptFlipboard.Append("document.getElementById('" + this.PortNameBoxID + "').value='';");
        
            writer.Write("&nbsp;");

            writer.AddAttribute(HtmlTextWriterAttribute.Class, this.ButtonCssClass);
            writer.AddAttribute(HtmlTextWriterAttribute.Style, this.ButtonStyle);
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, onClickScriptFlipboard.ToString());
            // Example: PortBoxID "SrcPort_Port" gives the id "SrcPort_PortClear".
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.PortBoxID + "Clear");
            writer.AddAttribute(HtmlTextWriterAttribute.Src, this.ButtonClearImage);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "image");
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag();
        }
    }
}
