using System;
using System.Web;
using System.Web.UI;
using System.Text;

namespace Obrotro.ObtaNo.Web.UI
{
	/// <summary>
	/// Encapsulates an ES Control for selecting a test.
	/// 
	/// The control consists of a dialog box that allows test selection an input box for showing the selected tests name and field for storing the selected test id
	///
	/// </summary>
	public class TestPicker : Control, WebControls.IFBControl
	{
        /// <summary>
        /// The max lengths are strings because they go straight into attributes. No property
        /// exposes them, so every box always gets maxlength 65.
        /// </summary>
        private static readonly string _defaultTestBoxMaxLength = "65";
		private static readonly string _defaultTestBoxSize = "20";
		private static readonly string _defaultButtonText = "Test";
        private static readonly string _defaultMPBoxMaxLength = "65";
        private static readonly string _defaultMPBoxSize = "20";

		private string _testBoxCssClass;
		/// <summary>
		/// The id and name fields start out null, and null means "derive from ID". An empty string
		/// that is set explicitly is kept as it is.
		/// </summary>
		private string _testBoxID;
		private string _testBoxName;
		private string _testBoxSize;
		private string _testBoxStyle;
		private string _testBoxValue;
		private string _buttonCssClass;
		private string _buttonImage;
        private string _buttonClearImage;
		private string _buttonStyle;
		private string _buttonText;
		private string _buttonTip;
		private bool    _checkQueryString;
		private string _devicePickerID;
        private string _mpBoxCssClass;
        private string _mpBoxID;
        private string _mpBoxName;
        private string _mpBoxSize;
        private string _mpBoxStyle;
        private string _mpBoxValue;
        private string _name;
        private string _testPickerID;
        private bool _showMP;
        private bool _disabled;
        private bool _showClearButton;

        // defaults to show all the controls
        private TestPickerRenderFlags _renderFlags;

		/// <summary>
		/// Constructs a new TestPicker control.
		/// </summary>
		public TestPicker()
		{
			// Render reads .Length on the CSS class, style, size and button strings without a null
			// check. Assigning null to any of them makes Render throw.
			_testBoxCssClass = string.Empty;
			_testBoxSize     = _defaultTestBoxSize;
			_testBoxStyle    = string.Empty;
            _testBoxValue = string.Empty;
			_buttonCssClass  = string.Empty;
			_buttonImage     = string.Empty;
			_buttonStyle     = string.Empty;
			_buttonText      = _defaultButtonText;
			_buttonTip       = string.Empty;
            _buttonClearImage = string.Empty;
            _mpBoxCssClass = string.Empty;
            _mpBoxSize = _defaultMPBoxSize;
            _mpBoxStyle = string.Empty;
            _mpBoxValue = string.Empty;
            _renderFlags = TestPickerRenderFlags.RenderAll;
            _showClearButton = false;
		}

		/// <summary>
		/// Gets or sets the CSS Class name to use for the text box.
		/// (should begin with a dot)
		/// </summary>
		public string TestBoxCssClass
		{
			get { return _testBoxCssClass; }
			set { _testBoxCssClass = value; }
		}

		/// <summary>
		/// Gets or sets the server ID to use for the text box.
		///
		/// Defaults to the control's ID followed by "_Test"
		/// </summary>
		public string TestBoxID
		{
			get
			{
				// Only null falls back. For example, ID "filter" gives "filter_Test".
				if (_testBoxID != null)
				{
					return _testBoxID;
				}
				return string.Format("{0}_Test", this.ID);
			}
			set { _testBoxID = value; }
		}

		/// <summary>
		/// Gets or sets the name used for the text box.
		///
		/// Defaults to TestBoxID
		/// </summary>
		public string TestBoxName
		{
			get
			{
				if (_testBoxName != null)
				{
					return _testBoxName;
				}
				// The name follows TestBoxID, including its derived default, so id and name match
				// unless one of them is set.
				return this.TestBoxID;
			}
			set { _testBoxName = value; }
		}

		/// <summary>
		/// Gets or sets the text box size.
		/// </summary>
		public string TestBoxSize
		{
			get { return _testBoxSize; }
			set { _testBoxSize = value; }
		}

		/// <summary>
		/// Gets and sets the style to apply to the text box
		/// </summary>
		public string TestBoxStyle
		{
			get { return _testBoxStyle; }
			set { _testBoxStyle = value; }
		}

        /// <summary>
        /// Gets and sets the test box value to apply to the text box.
        /// Maps to the value html attribute. You should set it during creation like DevicePicker.
        /// </summary>
        public string TestBoxValue
        {
            get { return _testBoxValue; }
            set { _testBoxValue = value; }
        }

		/// <summary>
		/// Gets or sets the CSS Class name to use for the button.
		/// (should begin with a dot)
		/// </summary>
		public string ButtonCssClass
		{
			get { return _buttonCssClass; }
			set { _buttonCssClass = value; }
		}

		/// <summary>
		/// Gets or sets the image URL to use for the button.
		/// Required if the ButtonText is empty.
		/// </summary>
		/// <remarks>Overrides ButtonText</remarks>
		public string ButtonImage
		{
			get { return _buttonImage; }
			set { _buttonImage = value; }
		}

        /// <summary>
        /// Gets or sets the image URL to use for the clear button.
        /// </summary>
        public string ButtonClearImage
        {
            get { return _buttonClearImage; }
            set { _buttonClearImage = value; }
        }

		/// <summary>
		/// Gets or sets the button element style.
		/// </summary>
		public string ButtonStyle
		{
			get { return _buttonStyle; }
			set { _buttonStyle = value; }
		}

		/// <summary>
		/// Gets or sets the text to use on the button.
		///
		/// Defaults to "Test"
		/// </summary>
		public string ButtonText
		{
			get { return _buttonText; }
			set { _buttonText = value; }
		}

		/// <summary>
		/// Gets or sets the button tip text to use.
		/// </summary>
		public string ButtonTip
		{
			get { return _buttonTip; }
			set { _buttonTip = value; }
		}

		/// <summary>
		/// Gets or sets the flag that says this controls state should be read from the query string if it is
		/// not specified.
		///
		/// Defaults to false
		/// </summary>
		public bool CheckQueryString
		{
			get { return _checkQueryString; }
			set { _checkQueryString = value; }
		}

		/// <summary>
		/// Gets or sets the DevicPicker's ID.
		///
		/// Used for the dialog to display results on.
		/// </summary>
		public string DevicePickerID
		{
			get { return _devicePickerID; }
			set { _devicePickerID = value; }
		}
        
        /// <summary>
        /// Gets or sets the CSS Class name to use for the text box.
        /// (should begin with a dot)
        /// </summary>
        public string MPBoxCssClass
        {
            get { return _mpBoxCssClass; }
            set { _mpBoxCssClass = value; }
        }

        /// <summary>
        /// Gets or sets the server ID to use for the text box.
        ///
        /// Defaults to the control's ID followed by "_MP"
        /// </summary>
        public string MPBoxID
        {
            get
            {
                if (_mpBoxID != null)
                {
                    return _mpBoxID;
                }
                // For example, ID "filter" gives "filter_MP".
                return string.Format("{0}_MP", this.ID);
            }
            set { _mpBoxID = value; }
        }

        /// <summary>
        /// Gets or sets the name used for the text box.
        ///
        /// Defaults to MPBoxID
        /// </summary>
        public string MPBoxName
        {
            get 
            {
                if (_mpBoxName != null)
                {
                    return _mpBoxName;
                }
                return this.MPBoxID;
            }
            set { _mpBoxName = value; }
        }

        /// <summary>
        /// Gets or sets the text box size.
        /// </summary>
        public string MPBoxSize
        {
            get { return _mpBoxSize; }
            set { _mpBoxSize = value; }
        }

        /// <summary>
        /// Gets and sets the style to apply to the text box
        /// </summary>
        public string MPBoxStyle
        {
            get { return _mpBoxStyle; }
            set { _mpBoxStyle = value; }
        }

        /// <summary>
        /// Gets and sets the device box value to apply to the text box.
        /// Maps to the value html attribute. You should set it during creation like DevicePicker.
        /// </summary>
        public string MPBoxValue
        {
            get { return _mpBoxValue; }
            set { _mpBoxValue = value; }
        }

		/// <summary>
		/// Gets or sets the text box element name.
		///
		/// Defaults to ID.
		/// </summary>
		public string Name
		{
			get 
			{
				if (_name != null)
				{
					return _name;
				}
				return this.ID;
			}
			set { _name = value; }
		}

        public bool OwnRow
        {
            // This is always true here. TopNPicker, UserGroupPicker and UserPicker return false.
            get { return true; }
        }

        /// <summary>
        /// Gets/Set the flag specifying the test picker's render mode
        /// </summary>
        public TestPickerRenderFlags RenderFlags
        {
            get { return _renderFlags; }
            set { _renderFlags = value; }
        }

        /// <summary>
        /// Toggles between Read only and Disabled inputs
        /// </summary>
        public bool Disabled
        {
            get { return _disabled; }
            set { _disabled = value; }
        }

        /// <summary>
        /// Show Multi Part Test Box and Device
        /// </summary>
        public bool ShowMP
        {
            get { return _showMP; }
            set { _showMP = value; }
        }

        /// <summary>
        /// Specifies if the clear button is shown or not.
        /// </summary>
        public bool ShowClearButton
        {
            get { return _showClearButton; }
            set { _showClearButton = value; }
        }

        /// <summary>
        /// Gets or sets the test picker ID passed to the client-side
        /// pkr_showTestPicker call.
        /// </summary>
        public string TestPickerID
        {
            get { return _testPickerID; }
            set { _testPickerID = value; }
        }

		/// <summary>
		/// Parts render in a fixed order: test box, MP box, button. Each one is gated by its own
		/// RenderFlags bit. needSeparator puts one &amp;nbsp; between rendered parts and none
		/// before the first. With no bits set, nothing is written.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			bool needSeparator = false;
			
            // If the render mode contains the TestBox..
            if ((RenderFlags & TestPickerRenderFlags.RenderTestBox) != 0)
            {
                if (this.TestBoxCssClass.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, this.TestBoxCssClass);
                }
                if (this.TestBoxStyle.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Style, this.TestBoxStyle);
                }
                if (this.TestBoxSize.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Size, this.TestBoxSize);
                }
                // HtmlTextWriter collects attributes until RenderBeginTag consumes them. Every
                // attribute of this input must be added before that call.
                writer.AddAttribute(HtmlTextWriterAttribute.Maxlength, _defaultTestBoxMaxLength);
                // Disabled inputs are not submitted with the form, but read-only ones are. The
                // enabled box is therefore read-only: its value still posts back, but it can only
                // be changed by script, such as the dialog that receives its id.
                if (this.Disabled)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");
                }
                else
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "true");
                    writer.AddAttribute(HtmlTextWriterAttribute.Style, "background-color: buttonface;");
                }
                // The value attribute is always written, even when it is empty.
                writer.AddAttribute(HtmlTextWriterAttribute.Value, this.TestBoxValue);
                writer.AddAttribute(HtmlTextWriterAttribute.Id, this.TestBoxID);
                writer.AddAttribute(HtmlTextWriterAttribute.Name, this.TestBoxName);
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();
                needSeparator = true;
            }

            // If we're supposed to render the MPBox..
            if ((RenderFlags & TestPickerRenderFlags.RenderMPBox) != 0)
            {
                // The separator is written only if the test box was rendered before this box.
                if (needSeparator)
                {
                    writer.Write("&nbsp;");
                }

                if (this.MPBoxCssClass.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, this.MPBoxCssClass);
                }
                if (this.MPBoxStyle.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Style, this.MPBoxStyle);
                }
                if (this.MPBoxSize.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Size, this.MPBoxSize);
                }
                writer.AddAttribute(HtmlTextWriterAttribute.Maxlength, _defaultMPBoxMaxLength);
                if (this.Disabled)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");
                }
                else
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "true");
                    writer.AddAttribute(HtmlTextWriterAttribute.Style, "background-color: buttonface;");
                }
                writer.AddAttribute(HtmlTextWriterAttribute.Value, this.MPBoxValue);
                writer.AddAttribute(HtmlTextWriterAttribute.Id, this.MPBoxID);
                writer.AddAttribute(HtmlTextWriterAttribute.Name, this.MPBoxName);
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();
                needSeparator = true;
            }

            // if we're supposed to render the button then..
            if ((RenderFlags & TestPickerRenderFlags.RenderButton) != 0)
            {
                if (needSeparator)
                {
                    writer.Write("&nbsp;");
                }

                // The cast throws unless the current user's identity is a CoreIdentity.
                // Session[CookieKeys.DNode] must be non-null, or ToString throws. This runs even
                // when Disabled, because the onclick is built before that check.
                Security.CoreIdentity identity = (Security.CoreIdentity)HttpContext.Current.User.Identity;

                // Each argument sits inside single quotes as is, so the ids must not contain a
                // quote or backslash. string.Format writes null as empty, so an unset TestPickerID
                // or DevicePickerID arrives as ''. ShowMP arrives as the string 'true' or 'false',
                // not as a boolean.
                string onclick = "pkr_showTestPicker('{0}', '{1}', '{2}', '{3}', '{4}', '{5}');";
                onclick = string.Format (onclick,
                                            this.TestBoxID,
                                            this.MPBoxID,
                                            identity.Session[CookieKeys.DNode].ToString(),
                                            this.TestPickerID,
                                            this.ShowMP.ToString().ToLower(),
                                            this.DevicePickerID);

                // When Disabled, the button and clear button are omitted entirely, while the boxes
                // above still render as disabled inputs.
                if (!this.Disabled)
                {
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
                    writer.AddAttribute(HtmlTextWriterAttribute.Onclick, onclick);

                    // An image URL takes precedence over ButtonText.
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
                        // An empty or null ButtonText falls back to "Test".
                        if (buttonText == null || buttonText.Length == 0)
                        {
                            buttonText = _defaultButtonText;
                        }
                        writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
                        writer.RenderBeginTag(HtmlTextWriterTag.Button);
                        writer.Write(buttonText);
                        writer.RenderEndTag();
                    }

                    // Optionally render the clear button
                    if (this.ShowClearButton)
                    {
                        // The clear button appears only alongside an enabled main button.
                        this.RenderClearButton(writer);
                    }
                }
            }
		}

        /// <summary>
        /// This writes an img whose onclick blanks both the test box and the MP box by id. Its id
        /// is TestBoxID + "Clear", for example "filter_TestClear". Class and style are added even
        /// when they are empty, unlike on the main button.
        /// </summary>
        private void RenderClearButton(HtmlTextWriter writer)
        {
            string onClick = null;
            StringBuilder resetsb = new StringBuilder();

            resetsb.Append("document.getElementById('" + this.TestBoxID + "').value='';");
            resetsb.Append("document.getElementById('" + this.MPBoxID + "').value='';");
            onClick = resetsb.ToString();

            writer.Write("&nbsp;");

            writer.AddAttribute(HtmlTextWriterAttribute.Class, this.ButtonCssClass);
            writer.AddAttribute(HtmlTextWriterAttribute.Style, this.ButtonStyle);
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, onClick);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.TestBoxID + "Clear");

            writer.AddAttribute(HtmlTextWriterAttribute.Src, this.ButtonClearImage);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "image");
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag();
        }
	}
}
