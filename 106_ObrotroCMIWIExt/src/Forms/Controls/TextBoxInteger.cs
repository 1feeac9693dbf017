using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;

namespace Obrotro.CMI.WIExt.Forms.Controls
{
	/// <summary>
	/// A text box that accepts only integer input.
	/// </summary>
	[ToolboxBitmap(typeof(TextBoxInteger), "TextBoxInteger.bmp")]
	public class TextBoxInteger : System.Windows.Forms.TextBox
	{

		#region Private Fields
		/// <summary>
		/// A MaxLength of 0 selects value mode, where MaxPositiveValue and MinNegativeValue apply.
		/// Any other MaxLength selects length mode, where those limits are not checked.
		/// </summary>
		public const short DefaultMaxLength = 0;
		/// <summary>
		/// All 96 mantissa bits are set, which makes these equal to decimal.MaxValue and
		/// decimal.MinValue. This matches the DefaultValue attributes below.
		/// </summary>
		public static readonly decimal DefaultMaxPositiveValue = new decimal(-1, -1, -1, false, 0);
		public static readonly decimal DefaultMinNegativeValue = new decimal(-1, -1, -1, true, 0);
		private const int WM_PASTE = 0x0302;
		private bool autoSelect;
		private decimal maxPositiveValue;
		private decimal minNegativeValue;
		#endregion

		#region Constructor
		public TextBoxInteger() : base()
		{
			autoSelect = true;
			maxPositiveValue = DefaultMaxPositiveValue;
			minNegativeValue = DefaultMinNegativeValue;
			this.MaxLength = DefaultMaxLength;

			this.Text = string.Empty;
			this.TextAlign = HorizontalAlignment.Right;
			// Typed characters are filtered here. Pasted text goes through WndProc instead.
			this.KeyPress += new KeyPressEventHandler(this.textBoxPort_KeyPress);
			// With the IME disabled, input arrives as plain key presses that the KeyPress filter
			// sees.
			this.ImeMode = ImeMode.Disable;
		}
		#endregion

		#region Private members
		private void textBoxPort_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Backspace is the only control character let through. Everything not matched below is
			// swallowed.
			if (e.KeyChar == 0x08)
			{
				// backspace
				e.Handled = false;
			}
			else if (e.KeyChar == '-')
			{
				// negative sign
                if (this.minNegativeValue == 0) { 
                    // Negatives are impossible when the lower limit is 0, so the sign key does
                    // nothing.
                    e.Handled = true;
                } else {
                    // the box shouldn't have the negative sign at this point unless it's currently caged.
                    int pos = this.SelectionStart;
                    // The '-' key toggles the sign wherever the caret is: "12" becomes "-12",
                    // "-12" becomes "12", and "0" becomes "-". The caret then moves one place so
                    // it stays next to the same digit.
                    if (this.Text.StartsWith( "-" )) { 
                        base.Text = this.Text.Substring( 1 );
                    }                   
                    else if (this.Text != "0") {
                        base.Text = '-' + this.Text;
                    }
                    else {
                        base.Text = "-";
                    }
                    e.Handled = true;
                    if (this.Text.StartsWith( "-" )) {
                        ++pos;
                    }
                    else if (pos > 0) {
                        --pos;
                    }
                    this.SelectionStart = pos;
                }
			}
			else if (e.KeyChar >= '0' && e.KeyChar <= '9')
			{
                // Nothing may be typed in front of the sign.
                if (this.Text.StartsWith("-") && this.SelectionStart == 0 && this.SelectionLength == 0) {
                    e.Handled = true;
                    return;
                }
				// digit				
				if (e.KeyChar == '0' && !(this.SelectionStart == 0 && this.SelectionLength == this.Text.Length) && TextBoxInteger.IsZero(this.Text.Substring(0, this.SelectionStart)) && this.Text.Length > 0)
				{										
					e.Handled = true;
					return;
				}
				else if (!(this.SelectionStart == 0 && this.SelectionLength == this.Text.Length) && TextBoxInteger.IsZero(this.Text.Substring(0, this.SelectionStart)))
				{
                    // A nonzero digit after only zeros drops the text up to the end of the
                    // selection, keeping the sign. For example, "0" with the caret at the end
                    // followed by '7' ends as "7".
                    if (this.Text.StartsWith("-")) {
                        base.Text = '-' + (this.Text.Substring(this.SelectionStart + this.SelectionLength));
                    } else {
                        base.Text = this.Text.Substring(this.SelectionStart + this.SelectionLength);
                    }
				}
                // In length mode the value limits are not checked here.
                if (this.MaxLength == TextBoxInteger.DefaultMaxLength) {
                    // no restriction on max length, so check the maxPositiveValue and minNegativeValue.
                    try {
                        // Checks the text as it will be once the key is applied. A lone "-" cannot
                        // be parsed, and the FormatException handler lets it through.
                        decimal newValue = Convert.ToDecimal(this.CalculateNewText(e.KeyChar));
                        if (newValue > this.maxPositiveValue || newValue < this.minNegativeValue) {
                            e.Handled = true;
                        }
                    }
                    catch (FormatException) {
                        // just a minus sign.
                    }
                    catch (OverflowException) {
                        // can't convert something that can't convert.
						e.Handled = true;
                    }
                }
			}
			else
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// With AutoSelect, focus selects all the text. Otherwise the caret moves to the end.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			if (this.autoSelect)
			{
				this.SelectAll();
				base.OnGotFocus(e);
			}
			else
			{
				this.SelectionStart = this.Text.Length;
				base.OnGotFocus(e);
			}
		}

		protected override void OnLostFocus(EventArgs e)
		{
            // On leaving focus, "007" becomes "7", "-" and "-0" become "0", and empty text stays
            // empty.
            base.Text = TextBoxInteger.CleanLeadingZeroes(this.Text);
			base.OnLostFocus(e);
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_PASTE)
			{
				string oldText = this.Text;
				int cursorPos = this.SelectionStart;
				// The native control applies the paste first, and then the whole result is
				// validated. Invalid text is replaced by the previous text and caret position.
				base.WndProc(ref m);
				if (!this.IsValid(this.Text))
				{
					// the text pasted in isn't a valid integer
					base.Text = oldText;
					this.SelectionStart = cursorPos;
				}
			}
			else
			{
				base.WndProc(ref m);
			}
		}

		/// <summary>
		/// Computes what the new text of the control will look like to determine if the value
		/// is valid for the input that has been entered into the control.
		/// </summary>
		/// <param name="newCharTyped">The new character that was typed into the control.</param>
		/// <returns>The new string that the control will be when the character is entered.</returns>
		private string CalculateNewText(char newCharTyped)
		{
			// For example, "125" with position 1 selected and '9' typed gives "195".
			string newText = this.Text.Substring(0, this.SelectionStart);
			newText += newCharTyped;

			// make sure you get past the selection that is about to be overwritten
			string endStr = this.Text.Substring(this.SelectionStart + this.SelectionLength);
			newText += endStr;

			return newText;
		}

		/// <summary>
		/// Determines if the value is valid for the current state of the control.
		/// </summary>
		/// <param name="value">The value to compare against the control state.</param>
		/// <returns>True if the value is acceptable for the control, false if not.</returns>
		private bool IsValid(string value)
		{
            // A decimal point is rejected before parsing, since Convert.ToDecimal would accept
            // "1.5".
            if (value.IndexOf('.') >= 0) {
                return false;
            }
			if (this.MaxLength == DefaultMaxLength) 
			{
				try
				{
					// Parses with CurrentUICulture. The KeyPress check uses the current culture.
					decimal newValue = Convert.ToDecimal(value, CultureInfo.CurrentUICulture);
					if (newValue > maxPositiveValue || newValue < minNegativeValue)
					{
						return false;
					}
				}
				catch (FormatException)
				{
                    return false;
				}
				catch (OverflowException)
				{
					return false;
				}
			}
			else if (!IsInteger(value) || value.Length > this.MaxLength)
			{
				// length is too big.
				return false;
			}
			return true;
		}

		/// <summary>
		/// Removes leading zeroes from a string. For example, "00012" and "-00012" would both
		/// become "12" and "-12" respectively. "0" cannot become an empty string.
		/// </summary>
		/// <param name="text">The text to have leading zeroes removed from.</param>
		/// <returns>The text without leading zeroes. "0" would stay as "0".</returns>
		private static string CleanLeadingZeroes(string text)
		{
            if (text.Length == 0) {
                return text;
            }
			// For example, "-0012" gives "-12", and "-000" or a lone "-" gives "0".
			int startingIndex = ((text[0] == '-') ? 1 : 0);
            int i;
			for (i = startingIndex; i < text.Length; ++i)
			{
				if (text[i] != '0')
				{
					if (i > startingIndex)
					{
						if (startingIndex > 0)
						{
							return ('-' + text.Substring(i));
						}
						else
						{
							return (text.Substring(i));
						}
					}
					else
					{
						return (text);
					}
				}
			}
			// Only zeros, with or without a sign, collapse to "0" and drop the '-'.
			return "0";
		}
		#endregion
		#region Properties
		[Browsable(true), Category("Behavior"), Description("Auto select each field when it receives focus."), DefaultValue(true)]
		public bool AutoSelect
		{
			get { return autoSelect; }
			set { autoSelect = value; }
		}
		
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool WordWrap
		{
			// WordWrap and ScrollBars hide the base members without overriding them. They report
			// fixed values only through a TextBoxInteger reference.
			get {return false;}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ScrollBars ScrollBars
		{
			get {return ScrollBars.None;}
		}

		/// <summary>
		/// Specifies whether the control is a multi-line control or a single-line control on the texbox.
		/// </summary>
		/// <value><b>true</b> if the textbox is multiline; <b>false</b> if the textbox is single line.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool Multiline
		{
			// Only the getter is overridden, and it always reports single-line.
			get{return false;}
		}

        /// <summary>
        /// Indicates whether the text box contains no text.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEmpty
        {
            get
            {
                return (this.Text.Length == 0);
            }
        }

        /// <summary>
        /// Gets and sets the value as an Int32 in the textbox.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Int32 Int32
        {
            get
            {
                // Empty text and a lone "-" read as 0. Any other text that cannot be parsed, or
                // that lies outside the Int32 range, throws. For example, "3000000000" passes the
                // decimal limits but overflows here.
                if (this.Text.Length == 0 || this.Text == "-") {
                    return 0;
                }
                else {
                    return Convert.ToInt32(this.Text);
                }
            }
            set
            {
                // Goes through the Text setter, so a value outside the limits or longer than
                // MaxLength throws.
                this.Text = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Safely gets or sets the value as an int. Safely being parsed without an exception.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Int32 SafeInt32
        {
            get
            {
                try {
                    // Any text that fails to parse or overflows reads as 0, including the empty
                    // string.
                    return Convert.ToInt32(this.Text);
                }
                catch (FormatException) {
                    // Just the minus sign has been typed
                }
                catch (OverflowException) { }
                return 0; // return 0.
            }
            set
            {
                // Goes through SafeText, so an invalid value clears the box instead of throwing.
                this.SafeText = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Returns the value as an Int64 in the textbox.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Int64 Int64
        {
            get
            {
                if (this.Text.Length == 0 || this.Text == "-") {
                    return 0;
                }
                else {
                    return Convert.ToInt64(this.Text);
                }
            }
            set
            {
                this.Text = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Safely gets of sets the value as an Int64. Safely implies without an exception.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Int64 SafeInt64
        {
            get
            {
                try {
                    return Convert.ToInt64(this.Text);
                }
                catch (FormatException) {
                    // Just the minus sign has been entered
                }
                catch (OverflowException) { }
                return 0; // return 0.
            }
            set
            {
                this.SafeText = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Returns the value as a decimal in the textbox.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal Decimal
        {
            get
            {
                if (this.Text.Length == 0 || this.Text == "-") {
                    return 0;
                }
                else {
                    return Convert.ToDecimal(this.Text);
                }
            }
            set
            {
                this.Text = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Safely gets and sets the value as a decimal. Safely implies without an exception.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal SafeDecimal
        {
            get
            {
                try {
                    return Convert.ToDecimal(this.Text);
                }
                catch (FormatException) {
                    // Just the minus sign has been entered
                }
                catch (OverflowException) { }
                return 0.0m;
            }
            set
            {
                this.SafeText = value.ToString(CultureInfo.InvariantCulture);
            }
        }

		/// <summary>
		/// Gets/Sets the text of the control. If there is no text, then there will be a string.empty there. Otherwise
		/// it will be the current value displayed in the control. 
		/// </summary>
		/// <value>The text of the control.</value>
		[Description("The text contained in the control"), Bindable(true), Browsable(true), DefaultValue(""), Category("Appearance")]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				// Null and empty both clear the box.
				if (value == null || value.Length == 0)
				{
					base.Text = string.Empty;
				}
				else
				{
					// The designer assigns the control's name as its initial Text, so at design
					// time that text is replaced by "0".
					if (this.Site != null &&this.Site.DesignMode && value.StartsWith("textBoxInteger"))
					{
						// You don't want the text field in the box loaded at design time.
						base.Text = "0";
						return;
					}
					if (this.MaxLength != DefaultMaxLength)
					{
                        // restricted length has been set, so check to see if it's > that value
						if (!IsInteger(value))
						{
							// Length mode throws instead of trimming. "-" alone passes IsInteger.
							throw new FormatException("Not an integer number.");
		}
                        if (value.Length > this.MaxLength)
						{
							throw new ArgumentOutOfRangeException("value", "Number is too big.");
						}
						base.Text = value;
					}
					else
					{
						// default values, don't have to worry about checking the length
						decimal newVal = Convert.ToDecimal(value, CultureInfo.CurrentUICulture);
						if (newVal > maxPositiveValue)
						{
							throw new ArgumentOutOfRangeException("value", "Number is too big.");
						}
						else if (newVal < minNegativeValue)
						{
							throw new ArgumentOutOfRangeException("value", "Number is too small.");
						}

						// Stored in invariant form, so leading zeros disappear. For example, "007"
						// becomes "7".
						base.Text = newVal.ToString(CultureInfo.InvariantCulture);
					}
				}
			}
		}

        // Checks to see if the text value that has been entered is valid
        [Description("The text contained in the control"), Category("Appearance"), Browsable(false), DefaultValue(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SafeText
        {
            get
            {
                return base.Text;
            }
            set
            {
                // checks to see if the text value that has been entered is valid
                if (value == null || value.Length == 0)
                {
                    base.Text = string.Empty;
                }
                else if (!IsValid(value))
                {
                    base.Text = string.Empty;
                }
                else
                {
                    base.Text = CleanLeadingZeroes(value);
                }

            }
        }

		/// <summary>
		/// Indicates how the text should be aligned.
		/// </summary>
		[Browsable(true), Category("Appearance"), Description("Indicates how the text should be aligned."), DefaultValue(typeof(HorizontalAlignment), "Right")]
		public new HorizontalAlignment TextAlign
		{
			get{return base.TextAlign;}
			set{base.TextAlign = value;}
		}
		
		/// <summary>
		/// The maximum number of characters you can edit. When this is 0, the length is not
		/// restricted and the MaxPositiveValue and MinNegativeValue limits apply instead.
		/// </summary>
		[Description("The maximum number of characters that can be entered into this edit control"), DefaultValue(DefaultMaxLength), Category("Behavior"), Browsable(true)]
		public override int MaxLength
		{
			get
			{
				return base.MaxLength;
			}
			set
			{
				base.MaxLength = value;
			}
		}
		
		/// <summary>
		/// The maximum number that you can edit. This limit applies only when MaxLength is 0.
		/// </summary>
		[Description("The maximum numeric value this field is allowed to input"), Category("Behavior"), Browsable(true), DefaultValue(typeof(decimal), "79228162514264337593543950335")]
		public decimal MaxPositiveValue
		{
			get
			{
				return maxPositiveValue;
			}
			set
			{
				// The upper limit is never below 0 and the lower limit never above 0, so 0 is
				// always within range.
				if (value < 0) 
				{
					throw new ArgumentException("Maximum Negative value must be positive or 0.", "value");
				}
				maxPositiveValue = value;
			}
		}
		
		/// <summary>
		/// The minimum value, in terms of magnitude, for a negative number.
		/// </summary>
		[Description("The maximum numeric value this field is allowed to input"), Category("Behavior"), Browsable(true), DefaultValue(typeof(decimal), "-79228162514264337593543950335")]
		public decimal MinNegativeValue
		{
			get
			{
				return minNegativeValue;
			}
			set
			{
				if (value > 0) 
				{
					throw new ArgumentException("Minimum Negative value must be negative or 0.", "value");
				}
				minNegativeValue = value;
			}
		}

		// Checks is the value entered is a proper integer
		public static bool IsInteger(string text)
		{
			// "" and "-" both count as integers. A '-' is allowed only at index 0, so "5-" fails.
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];

				if (c >= '0' && c <= '9')	// digit
                {
					continue;
				}
				else if (i == 0 && c == '-')	// negative sign
                {
					continue;	
    				}
				
				return false;
			}
			return true;
		}

		public static bool IsZero(string text)
		{
			// True for "", "-", "000" and "-00". The key filter uses this to tell whether the text
			// before the caret has any significant digit.
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c != '0')	// digit
				{
					if ((i == 0) && (c == '-'))	// negative sign
					{
						continue;
					}
					else
					{
						return false;
					}
				}
			}
			return true;
		}

		#endregion
	}
}
