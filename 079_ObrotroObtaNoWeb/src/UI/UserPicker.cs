using System;
using System.Web;
using System.Text;
using System.Web.UI;

namespace Obrotro.ObtaNo.Web.UI
{
	/// <summary>
	/// Encapsulates an ES Control for selecting a user.
	/// 
	/// The control consists of a dialog box that allows user selection and an input box for showing the selected users name and 
	/// field for storing the selected users identifier.
	///
	/// </summary>
	public class UserPicker : Control, WebControls.IFBControl
	{
		/// <summary>
		/// This is read once, when the type is first used, and kept for the life of the application
		/// domain.
		/// </summary>
		private static readonly string _defaultButtonText = Properties.Web_UI.UserPicker_DefaultText;
        /// <summary>
        /// This is used as the text box id and query-string key when ID is empty.
        /// </summary>
        private static readonly string _defaultId = "device";
        private static readonly string _defaultTextBoxMaxLength = "30";
		private static readonly string _defaultTextBoxSize = "20";
        
        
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
		private string _textBoxStyle;
        private string _value;
        private bool _obrotroOnly;
        private bool _disabled;
        private bool _showClearButton;

		/// <summary>
		/// Constructs a new UserPicker control.
		/// </summary>
		public UserPicker()
		{
			_buttonCssClass  = string.Empty;
			_buttonImage     = string.Empty;
            _buttonClearImage = string.Empty;
			_buttonStyle     = string.Empty;
			_buttonText      = _defaultButtonText;
			_buttonTip       = string.Empty;
			_checkQueryString = true;
            _clientKeyDown   = "return fb_keyDownHandler();";
			_label           = string.Empty;
			// One user at a time unless set otherwise.
			_maxSelectable   = 1;
			_textBoxCssClass = string.Empty;
			_textBoxSize     = _defaultTextBoxSize;
			_textBoxStyle    = string.Empty;
            _value = string.Empty;
            _showClearButton = false;
		}

		/// <summary>
		/// Gets or sets the auto refresh flag passed to the client-side user picker.
		/// </summary>
		public bool AutoRefresh
		{
			get { return _autoRefresh; }
			set { _autoRefresh = value; }
		}

		/// <summary>
		/// Gets or sets the CSS Class name to use for the button and the clear button.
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
		/// Defaults to the user picker button text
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
		/// Gets or sets the flag that indicates if only Obrotro users should be shown.
		/// </summary>
		public bool ObrotroOnly
		{
			get { return _obrotroOnly; }
			set { _obrotroOnly = value; }
		}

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
		/// Gets or Sets the Label for this control
		/// </summary>
		public string Label
		{
			get { return _label; }
			set { _label =  value;}
		}

		/// <summary>
		/// Gets or sets the maximum number of items that can be selected in the User Picker.
		/// </summary>
		public int MaxSelectable
		{
			get { return _maxSelectable; }
			set
			{
				// Only negative values are rejected. Zero is accepted.
				if (value < 0)
				{
					throw new ArgumentException ("MaxSelectable must be greater than zero.");
				}
				_maxSelectable = value;
			}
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
				if(_name != null)
					return _name;
			
				return this.ID; 
			}
            set { _name = value;}
		}

        /// <summary>
        /// Gets or sets the value for the Onkeydown event for the user text box.
        ///
        /// Defaults to non-empty string.
        /// </summary>
        public string OnClientKeyDown
        {
            get { return _clientKeyDown;}
            set { _clientKeyDown = value;}
        }

        public bool OwnRow
        {
            get { return false; }
        }

		/// <summary>
		/// Gets or sets the CSS Class name to use for the text box.
		/// (should begin with a dot)
		/// </summary>
		public string TextBoxCssClass
		{
			get { return _textBoxCssClass; }
			set { _textBoxCssClass = value; }
		}

		internal string TextBoxID
		{
			get 
			{ 
				string id = this.ID;
				if(id == null || id.Length == 0)
				{
					id = _defaultId;
				}

				return id;
			}
		}

		/// <summary>
		/// Gets or sets the text box size.
		/// </summary>
		public string TextBoxSize
		{
			get { return _textBoxSize; }
			set { _textBoxSize = value; }
		}

		/// <summary>
		/// Gets or sets the style to apply to the text box
		/// </summary>
		public string TextBoxStyle
		{
			get { return _textBoxStyle; }
			set { _textBoxStyle = value; }
		}

		/// <summary>
		/// Gets or sets the value of the user to use with the control.
		///
		/// Overrides null and empty values with the contents of the query string
		/// loaded from the value located in the text box ID, if CheckQueryString is true.
		/// </summary>
		public string Value
		{
			get 
			{ 
				// This getter has a side effect: the query-string value is stored into _value.
				// Once it is non-empty it sticks. While it is empty, the query string is read
				// again on every call. A null Value makes this throw.
				if(_value.Length == 0 && this.CheckQueryString)
				{
					_value = (string)UrlUtility.GetQSValue(this.TextBoxID, string.Empty);
				}
				return _value;
			}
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

        /// <summary>
        /// Optionally show the Clear button
        /// </summary>
        public bool ShowClearButton
        {
            get { return _showClearButton; }
            set { _showClearButton = value; }
        }
        
        #region Protected Methods
        protected override void Render(HtmlTextWriter writer)
		{
			// Label is written as markup without encoding. Any text containing < or & must be
			// encoded by the caller.
			if(this.Label.Length > 0)
			{
				writer.Write("&nbsp;"  + this.Label + "&nbsp;");
			}

			if(this.TextBoxCssClass.Length > 0)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Class, this.TextBoxCssClass);
			}
			if(this.TextBoxStyle.Length > 0)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Style, this.TextBoxStyle);
			}
			if(this.TextBoxSize.Length > 0)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Size, this.TextBoxSize);
			}           
			// The key handler is attached only when enabled. An empty OnClientKeyDown leaves the
			// attribute out.
			if(!this.Disabled && this.OnClientKeyDown.Length > 0)
			{
				writer.AddAttribute("onkeydown", this.OnClientKeyDown);
            }
			writer.AddAttribute(HtmlTextWriterAttribute.Maxlength, _defaultTextBoxMaxLength);
			writer.AddAttribute(HtmlTextWriterAttribute.Value, this.Value);
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
			writer.AddAttribute(HtmlTextWriterAttribute.Name, this.Name);
			// Unlike TestPicker, the enabled box here is not read-only, so the user can type into
			// it.
			if(this.Disabled)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "true");
			}
			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.TextBoxID);
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();

			// Render a non-breaking space between the input box and the button
			writer.Write("&nbsp;");

            // Only the id is quoted. The booleans become the JS literals true/false, and
            // MaxSelectable is a bare integer. For example, ID "user", AutoRefresh on,
            // ObrotroOnly off and MaxSelectable 1 give pkr_showUserPicker('user', true, false,
            // 1);
            string onClient = string.Format("pkr_showUserPicker('{0}', {1}, {2}, {3});",
                                            this.TextBoxID,
                                            this.AutoRefresh.ToString().ToLower(),
                                            this.ObrotroOnly.ToString().ToLower(),
                                            this.MaxSelectable);
			if(this.Disabled==false)
            {
                if(this.ButtonTip.Length > 0)
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Title, this.ButtonTip);
				}
				if(this.ButtonCssClass.Length > 0)
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Class, this.ButtonCssClass);
				}
				if(this.ButtonStyle.Length > 0)
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Style, this.ButtonStyle);
				}
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, onClient);
				// For example, ID "user" gives the button id "userButton".
				writer.AddAttribute(HtmlTextWriterAttribute.Id, this.TextBoxID + "Button");

				if(this.ButtonImage.Length > 0)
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
					if(buttonText == null || buttonText.Length == 0)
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
                    this.RenderClearButton(writer);
                }
            }
		}

        /// <summary>
        /// The onclick blanks the text box and then passes 'User=' with an empty value to
        /// ajxUpdateCacheItem. The img id is TextBoxID + "Clear".
        /// </summary>
        private void RenderClearButton(HtmlTextWriter writer)
        {
			StringBuilder sbResetOnClick = new StringBuilder();
            sbResetOnClick.Append("document.getElementById('" + this.TextBoxID + "').value='';");
			sbResetOnClick.Append("ajxUpdateCacheItem('User=');");
			
            writer.Write("&nbsp;");

            writer.AddAttribute(HtmlTextWriterAttribute.Class, this.ButtonCssClass);
            writer.AddAttribute(HtmlTextWriterAttribute.Style, this.ButtonStyle);
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, sbResetOnClick.ToString());
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.TextBoxID + "Clear");
            writer.AddAttribute(HtmlTextWriterAttribute.Src, this.ButtonClearImage);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "image");
            writer.AddAttribute(HtmlTextWriterAttribute.Align, "absmiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag();
        }
		#endregion
	}
}
