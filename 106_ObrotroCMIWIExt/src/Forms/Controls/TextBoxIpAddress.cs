/*
 * Provides a Windows Forms IPv4 address input: a panel that hosts four nested TextBoxOctet text
 * boxes with three dot labels between them. The Text and SafeText setters split a dotted string
 * and normalize each part through the matching octet's FormatText, and the getters join the four
 * octet texts back with dots. Each octet filters its own key presses, checks its OctetRange
 * (optionally through a message box), and moves focus to its neighbour through its
 * PreviousOctet/NextOctet links. Arrow, Home and End moves pass a caret hint through the parent's
 * shared specialOnGetFocus field. Every octet edit is forwarded to the panel's TextChanged event,
 * and a list of special addresses makes IsValid and SafeText reject exact matches.
 */
namespace Obrotro.CMI.WIExt.Forms.Controls
{
	using System;
	using System.Drawing;
	using System.Globalization;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.ComponentModel;

    /// <summary>
    /// A Panel that behaves as one text field: the octet boxes have no border, share the panel's
    /// colors and cursor, and AutoResize sizes the panel to fit them.
    /// </summary>
    [
    Designer(typeof(ControlDesigner)),
    ToolboxBitmap(typeof(TextBoxIpAddress), "TextBoxIpAddress.bmp")
    ]
    public class TextBoxIpAddress : Panel
	{
		public TextBoxIpAddress()
            : this(false)
		{
		}

        /// <summary>
        /// Octet 0 accepts 1 to 255 and the other three accept 0 to 255; the ValidRangeOctet
        /// properties can change these later.
        /// </summary>
        public TextBoxIpAddress(bool allowWildCards)
        {
            this.allowWildCards = allowWildCards;

            textBox0 = new TextBoxOctet(new OctetRange(1, 255), allowWildCards);
            textBox1 = new TextBoxOctet(new OctetRange(0, 255), allowWildCards);
            textBox2 = new TextBoxOctet(new OctetRange(0, 255), allowWildCards);
            textBox3 = new TextBoxOctet(new OctetRange(0, 255), allowWildCards);

            // Links the octets into a chain for backspace, dot and wildcard navigation; textBox3
            // never gets a NextOctet, so it stays the last octet and its isLastOctet remains true.
            textBox0.NextOctet = textBox1;
            textBox1.PreviousOctet = textBox0;
            textBox1.NextOctet = textBox2;
            textBox2.PreviousOctet = textBox1;
            textBox2.NextOctet = textBox3;
            textBox3.PreviousOctet = textBox2;

            // Lets the panel itself take focus; OnGotFocus then passes focus on to the first
            // octet.
            SetStyle(ControlStyles.Selectable, true);

            BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            BackColor = backColor = System.Drawing.SystemColors.Window;
            Cursor = Cursors.IBeam;

            // Children must be added before AutoResize and the BackColor/Cursor setters run,
            // because those setters reach all seven children.
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(textBox3);
            Controls.Add(textBox2);
            Controls.Add(textBox1);
            Controls.Add(textBox0);

            label1.TabIndex = 0;
            label1.Text = ".";
            label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;

            label2.TabIndex = 0;
            label2.Text = ".";
            label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;

            label3.TabIndex = 0;
            label3.Text = ".";
            label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;

            // TabIndex fixes the order in which SelectNextControl walks the octets for dot, Left
            // and Right moves; the labels cannot take focus, so their TabIndex of 0 does not
            // interfere.
            textBox0.TabIndex = 0;
            textBox1.TabIndex = 1;
            textBox2.TabIndex = 2;
            textBox3.TabIndex = 3;

            // Positions the children and sets the panel size from the current font; Font's setter
            // repeats this when the font changes.
            AutoResize();
        }

        /// <summary>
        /// Backed by its own delegate field and raised by the OnTextChanged override below, which
        /// each octet calls whenever its text changes.
        /// </summary>
        [
        Browsable(true),
        Category("Behavior"),
        Description("Fired when the IP address is edited")
        ]
        public event EventHandler TextChanged
        {
            add { _onTextChangedEvent += value; }
            remove { _onTextChangedEvent -= value; }
        }

        /// <summary>
        /// Called by every TextBoxOctet on each change of its text, so a single keystroke or an
        /// assignment to Text can raise this event once per octet that changed.
        /// </summary>
        protected override void OnTextChanged(EventArgs eventArgument)
        {
            if (_onTextChangedEvent != null)
                _onTextChangedEvent(this, eventArgument);
        }

        #region IpAddress methods

        /// <summary>
        /// Clears all four octets; each octet whose text actually changes raises TextChanged, so
        /// this can fire the event up to four times.
        /// </summary>
        public void Empty()
        {
            textBox0.Empty();
            textBox1.Empty();
            textBox2.Empty();
            textBox3.Empty();
        }

        #endregion

        #region IpAddress properties

        [
        DefaultValue(false),
        Browsable(true),
        Category("Behavior"),
        Description("Gets or sets a value indicating whether or not to allow wild cards to represent IP ranges for this control.")
        ]
        public bool AllowWildCards
        {
            get { return allowWildCards; }
            // Pushes the flag to every octet; text that is already entered is not rechecked
            // against the new setting.
            set
            {
                allowWildCards = value;
                textBox0.AllowWildCards = allowWildCards;
                textBox1.AllowWildCards = allowWildCards;
                textBox2.AllowWildCards = allowWildCards;
                textBox3.AllowWildCards = allowWildCards;
            }
        }

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsValid
        {
            get
            {
                return (!textBox0.IsEmpty && !textBox1.IsEmpty && !textBox2.IsEmpty
                    && !textBox3.IsEmpty && !IsSpecialAddress);
            }
        }

        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)
        ]
        public bool IsEmpty
        {
            get
            {
                return textBox0.IsEmpty || textBox1.IsEmpty || textBox2.IsEmpty
                    || textBox3.IsEmpty;
            }
        }

        [
        DefaultValue(false),
        Category("Behavior"),
        Description("Controls whether the text in the edit control can be changed or not."),
        Browsable(true)
        ]
        public bool ReadOnly
        {
            get { return readOnly; }
            // The octets get the flag first; BackColor is then reassigned from the cached
            // backColor so the setter can choose between SystemColors.Control (read-only) and the
            // cached color.
            set
            {
                textBox0.ReadOnly = value;
                textBox1.ReadOnly = value;
                textBox2.ReadOnly = value;
                textBox3.ReadOnly = value;

                readOnly = value;
                BackColor = backColor;
            }
        }

        [
        Category("Behavior"),
        DefaultValue(true),
        Browsable(true),
        Description("Auto select each field when it receives focus.")
        ]
        public bool AutoSelect
        {
            get { return autoSelect; }
            set { autoSelect = value; }
        }

        [
        Browsable(true),
        Description("Message to be displayed if the user inputs an octet value out of range(1 - 255)."),
        Localizable(true),
        Category("Behavior")
        ]
        public string RangeValidationMessage
        {
            get { return rangeValidationMessage; }
            set { rangeValidationMessage = value; }
        }

        [
        Localizable(true),
        Browsable(true),
        Description("Caption of the message box to be displayed if the user inputs an octet value out of range(1 - 255)."),
        Category("Behavior")
        ]
        public string RangeValidationCaption
        {
            get { return rangeValidationCaption; }
            set { rangeValidationCaption = value; }
        }

        [
        Browsable(false),
        Description("The text contained in the control."),
        DefaultValue(""),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Category("Appearance")
        ]
        public string SafeText
        {
            get
            {
                if (!IsValid)
                    return String.Empty;

                return textBox0.Text + '.' + textBox1.Text + '.' + textBox2.Text + '.' + textBox3.Text;
            }
            set
            {
                if (value == null || value.Length == 0)
                {
                    Empty();
                    return;
                }

                // Split keeps empty parts, so "1.2.3" gives three parts and "1.2.3.4." gives five;
                // both take the Empty branch.
                string[] octets = value.Split(dot_separator);

                if (octets.Length == 4)
                {
                    textBox0.Text = textBox0.FormatText(octets[0]);
                    textBox1.Text = textBox1.FormatText(octets[1]);
                    textBox2.Text = textBox2.FormatText(octets[2]);
                    textBox3.Text = textBox3.FormatText(octets[3]);

                    if (!IsValid)
                        Empty();
                }
                else
                    Empty();
            }
        }

        [
        Browsable(true),
        Description("The text contained in the control."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Appearance")
        ]
        public override string Text
        {
            get
            {
                if (!textBox0.IsEmpty && !textBox1.IsEmpty && !textBox2.IsEmpty
                    && !textBox3.IsEmpty)
                    return textBox0.Text + '.' + textBox1.Text + '.'
                        + textBox2.Text + '.' + textBox3.Text;

                return String.Empty;
            }
            set
            {
                // In design mode, a value starting with "textBoxIpAddress" clears the control
                // instead of being parsed.
                if (Site != null && Site.DesignMode)
                    if (value.StartsWith("textBoxIpAddress"))
                    {
                        Empty();
                        return;
                    }

                if (value == null || value.Length == 0)
                {
                    Empty();
                    return;
                }

                string[] octets = value.Split(dot_separator);
                string octet0, octet1, octet2, octet3;

                if (octets.Length == 4)
                {
                    octet0 = textBox0.FormatText(octets[0]);

                    if (octet0.Length == 0)
                        throw new ArgumentException("First octet is invalid.", "value");

                    octet1 = textBox1.FormatText(octets[1]);

                    if (octet1.Length == 0)
                        throw new ArgumentException("Second octet is invalid.", "value");

                    octet2 = textBox2.FormatText(octets[2]);

                    if (octet2.Length == 0)
                        throw new ArgumentException("Third octet is invalid.", "value");

                    octet3 = textBox3.FormatText(octets[3]);

                    if (octet3.Length == 0)
                        throw new ArgumentException("Fourth octet is invalid.", "value");
                }
                else
                    throw new ArgumentException("IP Address contains the wrong number of octets.", "value");

                textBox0.Text = octet0;
                textBox1.Text = octet1;
                textBox2.Text = octet2;
                textBox3.Text = octet3;
            }
        }

        [
        Description("The font used to display text in the control."),
        Browsable(true),
        AmbientValue(null),
        Category("Appearance")
        ]
        public override Font Font
        {
            get { return base.Font; }
            set
            {
                // Re-measuring after the base font changes keeps the octet boxes and labels sized
                // to the new text metrics.
                base.Font = value;
                AutoResize();
            }
        }

        [
        TypeConverter(typeof(ColorConverter)),
        Browsable(true),
        DefaultValue(typeof(Color), "Window"),
        Category("Appearance"),
        Description("The background color used to display text in the control.")
        ]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                backColor = value;

                if (readOnly)
                    value = SystemColors.Control;
                else
                    value = backColor;

                base.BackColor = value;
                label1.BackColor = value;
                label2.BackColor = value;
                label3.BackColor = value;
                textBox0.BackColor = value;
                textBox1.BackColor = value;
                textBox2.BackColor = value;
                textBox3.BackColor = value;
            }
        }

        [
        Category("Appearance"),
        Browsable(true),
        DefaultValue(typeof(Cursor), "IBeam"),
        AmbientValue(null),
        TypeConverter(typeof(CursorConverter)),
        Description("The background color used to display text in the control.")
        ]
        public override Cursor Cursor
        {
            get { return base.Cursor; }
            set
            {
                base.Cursor = value;
                label1.Cursor = value;
                label2.Cursor = value;
                label3.Cursor = value;
                textBox0.Cursor = value;
                textBox1.Cursor = value;
                textBox2.Cursor = value;
                textBox3.Cursor = value;
            }
        }

        [
        Browsable(true),
        Description("Indicates the type of border the control should display."),
        DefaultValue(BorderStyle.Fixed3D),
        Category("Appearance")
        ]
        public BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }

        [
        Browsable(true),
        Description("Determines the range of valid values for the octet."),
        TypeConverter(typeof(OctetRangeConverter)),
        DefaultValue(typeof(OctetRange), "1, 255"),
        Category("Behavior")
        ]
        public OctetRange ValidRangeOctet0
        {
            get { return textBox0.validRange;  }
            set { textBox0.validRange = value; }
        }

        [
        Browsable(true),
        Description("Determines the range of valid values for the octet."),
        TypeConverter(typeof(OctetRangeConverter)),
        DefaultValue(typeof(OctetRange), "0, 255"),
        Category("Behavior")
        ]
        public OctetRange ValidRangeOctet1
        {
            get { return textBox1.validRange;  }
            set { textBox1.validRange = value; }
        }

        [
        Browsable(true),
        Description("Determines the range of valid values for the octet."),
        TypeConverter(typeof(OctetRangeConverter)),
        DefaultValue(typeof(OctetRange), "0, 255"),
        Category("Behavior")
        ]
        public OctetRange ValidRangeOctet2
        {
            get { return textBox2.validRange;  }
            set { textBox2.validRange = value; }
        }

        [
        Browsable(true),
        Description("Determines the range of valid values for the octet."),
        TypeConverter(typeof(OctetRangeConverter)),
        DefaultValue(typeof(OctetRange), "0, 255"),
        Category("Behavior")
        ]
        public OctetRange ValidRangeOctet3
        {
            get { return textBox3.validRange;  }
            set { textBox3.validRange = value; }
        }

        [
        Browsable(true),
        Description("List of special IP Addresses that are considered invalid input."),
        TypeConverter(typeof(CollectionConverter)),
        Category("Behavior"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Editor(typeof(Design.SpecialAddressesEditor), typeof(System.Drawing.Design.UITypeEditor))
        ]
        public string[] SpecialAddresses
        {
            get { return specialAddresses; }
            set
            {
                TextBoxIpAddress temp = new TextBoxIpAddress(true);
                OctetRange range = new OctetRange(0, 255);
                temp.ValidRangeOctet0 = range;
                temp.ValidRangeOctet1 = range;
                temp.ValidRangeOctet2 = range;
                temp.ValidRangeOctet3 = range;
                temp.specialAddresses = new string[0];

                int count = 0, i;

                for (i = 0; i < value.Length; i++)
                {
                    temp.SafeText = value[i];

                    if (temp.IsValid)
                        count++;
                    else
                        value[i] = null;
                }

                string[] valueCopy = new string[count];
                int j = 0;

                for (i = 0; i < value.Length; i++)
                    if (value[i] != null)
                        valueCopy[j++] = value[i];

                specialAddresses = valueCopy;
            }
        }

        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)
        ]
        public string SpecialAddressesAsString
        {
            get
            {
                if (specialAddresses.Length == 0)
                    return String.Empty;

                System.Text.StringBuilder result = new System.Text.StringBuilder(300);
                result.Append(specialAddresses[0]);

                for (int i = 1; i < specialAddresses.Length; i++)
                {
                    result.Append(", ");
                    result.Append(specialAddresses[i]);
                }

                return result.ToString();
            }
        }

        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public bool IsSpecialAddress
        {
            get
            {
                string ip = textBox0.Text + '.' + textBox1.Text + '.' + textBox2.Text + '.' + textBox3.Text;

                foreach (string item in specialAddresses)
                    if (ip == item)
                        return true;

                return false;
            }
        }

        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)
        ]
        public new Size Size
        {
            get { return base.Size; }
        }

        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public override bool AutoScroll
        {
            get { return false; }
        }

        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)
        ]
        public new Size AutoScrollMargin
        {
            get { return Size.Empty; }
        }

        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)
        ]
        public new Size AutoScrollMinSize
        {
            get { return Size.Empty; }
        }

        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public override Image BackgroundImage
        {
            get { return null; }
        }

        #endregion

        /// <summary>
        /// The panel is selectable, so focus that lands on it is passed straight to the first
        /// octet.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            textBox0.Focus();
            base.OnGotFocus(e);
        }

        #region TextBoxOctet

        /// <summary>
        /// Shared separator for splitting addresses in both the Text and SafeText setters.
        /// </summary>
        private static readonly char[] dot_separator = new char[] { '.' };

        /// <summary>
        /// A borderless, three-character, centered TextBox that edits one octet. It reaches its
        /// owning TextBoxIpAddress through the Parent property, to read settings and share the
        /// specialOnGetFocus hint.
        /// </summary>
        private class TextBoxOctet : System.Windows.Forms.TextBox
        {
            // Variables
            public const char WildCardChar = '*';
            /// <summary>
            /// Neighbour links set by the owner's constructor; previousOctet is null for the first
            /// octet and nextOctet is null for the last.
            /// </summary>
            private TextBoxOctet  previousOctet;
            private TextBoxOctet  nextOctet;
            /// <summary>
            /// String form of WildCardChar, used to compare against and assign to Text.
            /// </summary>
            private readonly string WildCardString = WildCardChar.ToString(CultureInfo.InvariantCulture);
            private bool isLastOctet;
            private bool allowWildCards;
            public OctetRange validRange;
            /// <summary>
            /// A re-entrancy counter: while it is above zero, OnLostFocus does nothing. It is
            /// raised during OnGotFocus and while LateRangeValidation moves focus and shows its
            /// message box.
            /// </summary>
            private int inLostFocusDepth;

            private TextBoxOctet()
            {
            }

            public TextBoxOctet(OctetRange validRange, bool allowWildCards)
            {
                // nextOctet is still null at this point, so every octet starts as the last one
                // until the NextOctet setter links it.
                isLastOctet = nextOctet == null;
                this.validRange = validRange;
                AllowWildCards = allowWildCards;

                // TabStop is false so Tab leaves the whole address control; moves between octets
                // are made explicitly with SelectNextControl, whose tabStopOnly argument is passed
                // as false.
                TabStop = false;
                AutoSize = false;
                  
                BorderStyle = System.Windows.Forms.BorderStyle.None;
                MaxLength = 3;
                TextAlign = HorizontalAlignment.Center;
            }

            public TextBoxOctet NextOctet
            {
                get { return nextOctet; }
                set
                {
                    nextOctet = value;
                    isLastOctet = nextOctet == null;
                }
            }

            public TextBoxOctet PreviousOctet
            {
                get { return previousOctet; }
                set { previousOctet = value; }
            }

            /// <summary>
            /// Normalizes one octet string: the wildcard is returned unchanged when allowed, and a
            /// number in range comes back in invariant form without leading zeros. For example,
            /// "007" becomes "7", while "300" with range 0 to 255 becomes an empty string, which
            /// callers treat as invalid.
            /// </summary>
            public string FormatText(string value)
            {
                if (allowWildCards && value == WildCardString)
                    return WildCardString;

                if (value == String.Empty)
                    return String.Empty;    // minimum num. of digits is 1

                try
                {
                    int intValue = ToInt32(value);

                    if (intValue < validRange.Min || intValue > validRange.Max)
                        return String.Empty;

                    return intValue.ToString(CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    return String.Empty;
                }
                catch (OverflowException)
                {
                    return String.Empty;
                }
            }

            public void Empty()
            {
                Text = String.Empty;
            }

            public bool IsEmpty
            {
                get { return Text.Length == 0; }
            }

            public bool IsWildCard
            {
                get { return allowWildCards && Text == WildCardString; }
            }

            /// <summary>
            /// specialOnGetFocus chooses where the caret goes: 0 applies AutoSelect; -1 puts the
            /// caret at the start (used by Right and Home); 1 puts it at the end (used by Left and
            /// End); 2 removes the last character and puts the caret at the end. When the previous
            /// octet is a wildcard, the caret goes to the start instead of selecting everything.
            /// </summary>
            protected override void OnGotFocus(EventArgs e)
            {
                inLostFocusDepth++;

                if (Parent.specialOnGetFocus == 0)
                {
                    if (Parent.autoSelect)
                    {
                        if (allowWildCards && previousOctet != null && previousOctet.IsWildCard)
                            SelectionStart = SelectionLength = 0;
                        else
                            SelectAll();

                        base.OnGotFocus(e);
                    }
                    else
                        SelectionStart = Text.Length;
                }
                else
                    if (Parent.specialOnGetFocus == -1)
                        SelectionStart = 0;
                    else
                        if (Parent.specialOnGetFocus == 1)
                            SelectionStart = Text.Length;
                        else
                            if (Parent.specialOnGetFocus == 2)
                            {
                                if (Text.Length > 0)
                                    Text = Text.Substring(0, Text.Length - 1);

                                SelectionStart = Text.Length;
                            }

                inLostFocusDepth--;
            }

            /// <summary>
            /// Runs only when focus truly leaves the octet. If the range check fails, it has
            /// already refocused the box with a clamped value, so the text is not reformatted and
            /// base.OnLostFocus is not raised; otherwise the text is normalized, for example "08"
            /// to "8".
            /// </summary>
            protected override void OnLostFocus(EventArgs e)
            {
                if (inLostFocusDepth == 0)
                {
                    inLostFocusDepth++;

                    if (LateRangeValidation(ToInt32(Text)))
                    {
                        Text = FormatText(Text);
                        base.OnLostFocus(e);
                    }

                    inLostFocusDepth--;
                }
            }

            /// <summary>
            /// base.OnTextChanged is not called, so each change surfaces only as the parent's
            /// TextChanged event.
            /// </summary>
            protected override void OnTextChanged(EventArgs e)
            {
                Parent.OnTextChanged(e);
            }

            /// <summary>
            /// Returns false after correcting an out-of-range value. For example, with range 1 to
            /// 255, entering 0 shows "0 is not a valid entry. Please specify a value between 1 and
            /// 255" and then sets the text to "1"; a value above the maximum is set to the maximum.
            /// An empty message, a blank octet or an allowed wildcard always pass.
            /// </summary>
            private bool LateRangeValidation(int newIntValue)
            {
                string msg = Parent.rangeValidationMessage;

                if (msg.Length == 0)
                    return true;

                if (Text == WildCardString && AllowWildCards || Text.Length == 0)
                    return true;

                if (newIntValue < validRange.Min || newIntValue > validRange.Max)
                {
                    // Holding the counter up keeps the Focus calls and the modal message box from
                    // re-entering OnLostFocus.
                    inLostFocusDepth++;
                    Text = newIntValue.ToString(CultureInfo.CurrentUICulture);
                    Refresh();
                    Focus();
                    SelectAll();
                    MessageBox.Show(string.Format(msg, newIntValue, validRange.Min, validRange.Max),
                        Parent.rangeValidationCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);

                    // since we don't handle the keypress we 'must' put the value inside the box by hand
                    if (newIntValue > validRange.Max)
                        Text = validRange.Max.ToString(CultureInfo.CurrentUICulture);
                    else
                        Text = validRange.Min.ToString(CultureInfo.CurrentUICulture);

                    // activate the focus, reselect the content, and then de-activate the focus
                    Refresh();
                    Focus();
                    SelectAll();

                    inLostFocusDepth--;
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Unparsable text, including an empty string or "*", converts to 0 instead of
            /// throwing, so callers can compare the result with the range directly.
            /// </summary>
            private static int ToInt32(string text)
            {
                try
                {
                    return Convert.ToInt32(text, CultureInfo.CurrentUICulture);
                }
                catch (FormatException)
                {
                }
                catch (OverflowException)
                {
                }

                return 0;
            }

            /// <summary>
            /// Tab without Alt is reported as an input key so that its WM_KEYDOWN reaches
            /// ProcessKeyMessage, which moves focus out of the whole address control.
            /// </summary>
            protected override bool IsInputKey(Keys keyData)
            {
                if ((keyData & Keys.Alt) != Keys.Alt)
                {
                    Keys key = keyData & Keys.KeyCode;

                    if (key == Keys.Tab)
                        return true;
                }
                return base.IsInputKey(keyData);
            }

            /// <summary>
            /// Only digits, backspace, '.' and the allowed wildcard are handled here; every other
            /// character is swallowed. While ReadOnly, the method returns without handling
            /// anything, leaving the base TextBox to refuse edits.
            /// </summary>
            protected override void OnKeyPress(KeyPressEventArgs e)
            {
                if (ReadOnly)
                    return;

                if (e.KeyChar == '\b')
                {
                    // Backspace in an empty octet moves back to the previous octet; in a non-empty
                    // one it falls through to normal deletion.
                    if (IsEmpty && previousOctet != null)
                    {
                        previousOctet.Focus();
                        e.Handled = true;
                        return;
                    }
                }
                else
                    if (e.KeyChar == '.')
                    {
                        // The dot is never inserted; it moves to the next octet only when this one
                        // has text and is not the last.
                        e.Handled = true;

                        if (!IsEmpty && !isLastOctet)
                            Parent.SelectNextControl(this, true, false, false, false);
                        return;
                    }
                    else
                        if (allowWildCards && e.KeyChar == WildCardChar)
                        {
                            // A wildcard is accepted only in the last octet or when the next octet
                            // is already a wildcard, so wildcards fill from the right, for example
                            // "192.168.*.*". Otherwise the key is swallowed.
                            e.Handled = true;

                            if (nextOctet == null || nextOctet.IsWildCard)
                            {
                                Text = WildCardString;
                                SelectionStart = Text.Length;

                                if (!isLastOctet)
                                    nextOctet.Focus();

                                return;
                            }
                        }
                        else
                            if (e.KeyChar >= '0' && e.KeyChar <= '9') // is digit?
                            {
                                // Builds the text as it would look with the key applied, so the
                                // range can be checked before the TextBox inserts it. For example,
                                // "25" plus '6' gives 256, which is refused at once when no
                                // validation message is set.
                                string text = CalculateNewText(e.KeyChar);
                                int newIntValue = ToInt32(text);

                                if (newIntValue > validRange.Max && Parent.rangeValidationMessage.Length == 0)
                                {
                                    e.Handled = true;
                                    return;
                                }

                                // Once the previous octet is a wildcard, later octets can only
                                // hold a wildcard, so any digit typed here becomes "*".
                                if (allowWildCards && previousOctet != null && previousOctet.IsWildCard)
                                {
                                    e.Handled = true;
                                    Text = WildCardString;
                                    return;
                                }

                                // Only the third digit gets special handling; shorter text lets
                                // the TextBox insert the digit itself. With the caret at the end,
                                // the key is applied by hand, normalized, and focus jumps ahead,
                                // so typing "255" in one octet moves on to the next.
                                if (Text.Length == MaxLength - 1)
                                {
                                    if (LateRangeValidation(newIntValue))
                                    {
                                        // if there is no selection of text
                                        if (SelectionStart == (MaxLength - 1) && SelectionLength == 0)
                                        {
                                            e.Handled = true;
                                            Text = FormatText(text);
                                            SelectionStart = Text.Length;

                                            if (!isLastOctet)    // doesn't matter formattted content
                                                nextOctet.Focus();
                                        }
                                    }
                                    else
                                    {
                                        e.Handled = true;
                                        return;
                                    }
                                }
                            }
                            else
                                e.Handled = true;
            }

            /// <summary>
            /// Tab and Shift+Tab move focus to the next or previous control after the whole address
            /// control on the form. Right at the end of the text and Left at the start step to the
            /// neighbouring octet, and Home/End jump to the first/last octet. specialOnGetFocus is
            /// set around each move so the receiving octet's OnGotFocus can place the caret, then
            /// reset to 0.
            /// </summary>
            protected override bool ProcessKeyMessage(ref Message m)
            {
                if (m.Msg == WM_KEYDOWN)
                {
                    if (ModifierKeys == Keys.None)
                    {
                        if (m.WParam == (IntPtr)Keys.Tab)
                        {
                            TopLevelControl.SelectNextControl(Parent, true, true, true, true);
                        }
                        else
                        {
                            if (m.WParam == (IntPtr)Keys.Right)
                            {
                                if (SelectionStart == Text.Length)
                                {
                                    Parent.specialOnGetFocus = -1;
                                    Parent.SelectNextControl(this, true, false, false, false);
                                    Parent.specialOnGetFocus = 0;
                                }
                            }
                            else
                            {
                                if (m.WParam == (IntPtr)Keys.Left)
                                {
                                    if (SelectionStart == 0)
                                    {
                                        Parent.specialOnGetFocus = 1;
                                        Parent.SelectNextControl(this, false, false, false, false);
                                        Parent.specialOnGetFocus = 0;
                                    }
                                }
                                else
                                {
                                    if (m.WParam == (IntPtr)Keys.Home)
                                    {
                                        Parent.specialOnGetFocus = -1;
                                        Parent.textBox0.Select();
                                        Parent.specialOnGetFocus = 0;
                                    }
                                    else
                                    {
                                        if (m.WParam == (IntPtr)Keys.End)
                                        {
                                            Parent.specialOnGetFocus = 1;
                                            Parent.textBox3.Select();
                                            Parent.specialOnGetFocus = 0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                        if (ModifierKeys == Keys.Shift && m.WParam == (IntPtr)Keys.Tab)
                            TopLevelControl.SelectNextControl(Parent, false, true, true, true);
                }

                return base.ProcessKeyMessage(ref m);
            }

            protected override void WndProc(ref Message m)
            {
                // Pastes normally, then restores the previous text and caret unless the result
                // passes TextBoxInteger.IsInteger and lies within the octet's range; for example,
                // pasting "300" into a 0 to 255 octet is undone.
                if (m.Msg == WM_PASTE)
                {
                    // make a backup of current text
                    string oldText = Text;
                    int oldSelectionIndex = SelectionStart;

                    // paste new text
                    base.WndProc(ref m);

                    // if pasted text is invalid restore original text
                    int newIntValue = ToInt32(Text);
                    if (! TextBoxInteger.IsInteger(Text) || newIntValue < validRange.Min || newIntValue > validRange.Max)
                    {
                        Text = oldText;
                        SelectionStart = oldSelectionIndex;
                        return;
                    }
                }
                else
                    // do a little trick to make the events happen in the desired order
                    if (m.Msg == WM_KILLFOCUS)
                    {
                        // call base first
                        base.WndProc(ref m);

                        IntPtr handle = m.WParam; // == 0 if the component doesn't have the focus

                        // call the last event
                        if (Parent.textBox0.Handle != handle && Parent.textBox1.Handle != handle
                            && Parent.textBox2.Handle != handle && Parent.textBox3.Handle != handle)
                            Parent.OnLostFocus(EventArgs.Empty);
                    }
                    else
                        base.WndProc(ref m);
            }

            /// <summary>
            /// Replaces the current selection with the typed character: with "12", the caret at 1
            /// and no selection, typing '5' gives "152". A wildcard is cleared first, so a digit
            /// replaces "*"; that clearing changes Text before the key is accepted.
            /// </summary>
            private string CalculateNewText(char newCharTyped)
            {
                if (IsWildCard)
                    Text = String.Empty;

                string textBeforeSelection = Text.Substring(0, SelectionStart);
                string textAfterSelection = Text.Substring(SelectionStart + SelectionLength);

                return textBeforeSelection + newCharTyped + textAfterSelection;
            }

            /// <summary>
            /// Hides Control.Parent with a cast; it holds because the octets are only added to a
            /// TextBoxIpAddress in its constructor.
            /// </summary>
            private TextBoxIpAddress Parent
            {
                get { return (TextBoxIpAddress) base.Parent; }
            }

            public bool AllowWildCards
            {
                get { return allowWildCards; }
                set { allowWildCards = value; }
            }
        }
        #endregion

        #region Labels

        private Label label1 = new Label();
        private Label label2 = new Label();
        private Label label3 = new Label();

        #endregion

        #region Data

        private TextBoxOctet textBox0;
        private TextBoxOctet textBox1;
        private TextBoxOctet textBox2;
        private TextBoxOctet textBox3;
        private EventHandler _onTextChangedEvent;

        /// <summary>
        /// Caret hint read by TextBoxOctet.OnGotFocus; ProcessKeyMessage sets it to -1 or 1 only
        /// around a focus move, and it is 0 otherwise.
        /// </summary>
        private int  specialOnGetFocus;
        private bool autoSelect = true;
        private bool readOnly;
        private bool allowWildCards;

        private string   rangeValidationMessage = "{0} is not a valid entry. Please specify a value between {1} and {2}";
        private string   rangeValidationCaption = "Error";
        /// <summary>
        /// Holds the requested background color while read-only mode displays SystemColors.Control
        /// instead.
        /// </summary>
        private Color    backColor; // cache background color while readOnly is not set
        /// <summary>
        /// Default exact-match entries for IsSpecialAddress; the SpecialAddresses setter replaces
        /// this array.
        /// </summary>
        private string[] specialAddresses =
            {"0.0.0.0", "10.0.0.0", "14.0.0.0", "24.0.0.0", "39.0.0.0",
                "127.0.0.0", "128.0.0.0", "169.254.0.0", "172.16.0.0", "191.255.0.0",
                "192.0.0.0", "192.0.2.0", "192.88.99.0", "192.168.0.0", "198.18.0.0",
                "223.255.255.0", "224.0.0.0", "240.0.0.0"};

        /// <summary>
        /// Win32 message numbers checked in ProcessKeyMessage and WndProc.
        /// </summary>
        private const int WM_KEYDOWN = 0x100; // 256
        private const int WM_PASTE   = 0x302; // 770
        private const int WM_KILLFOCUS = 8; // used to fire the events in the desired order

        #endregion

        /// <summary>
        /// Sizes every octet to the measured width of "555" and advances along the row by that
        /// width plus dotHeight. dotHeight is half the measured dot width rounded up and made odd;
        /// for example, a width of 7.3 gives a ceiling of 4, bumped to 5. With a box width of 24,
        /// the octets sit at 0, 29, 58 and 87, and the panel becomes 87 + 24 + 5 + 2 = 118 wide and
        /// the text height plus 8 tall.
        /// </summary>
        private void AutoResize()
        {
            Font font = Font;
            Font fontBold = new Font(font, FontStyle.Bold);

            // Reading Handle creates the window handle if it does not exist yet, which lets this
            // run from the constructor.
            Graphics graphics = Graphics.FromHwnd(Handle);

            // 555, octet text box size
            SizeF textSize = graphics.MeasureString("555", font);
            // ., separator box size
            SizeF separatorSize = graphics.MeasureString(".", fontBold);

            int textBoxWidth = (int) textSize.Width;
            int textBoxHeight = (int) textSize.Height;
            int labelWidth = (int) separatorSize.Width;
            int dotHeight = (int) Math.Ceiling(separatorSize.Width / 2.0f);

            if (dotHeight%2 == 0)
                dotHeight++;

            Size textBoxSize = new Size(textBoxWidth, textBoxHeight);
            Size labelSize = new Size(labelWidth, textBoxHeight);

            int step = 0;

            textBox0.Font = font;
            textBox0.Location = new Point(step, 1);
            textBox0.Size = textBoxSize;
            step += textBoxWidth;

            label1.Font = fontBold;
            label1.Location = new Point(step, 1);
            label1.Size = labelSize;
            step += dotHeight;

            textBox1.Font = font;
            textBox1.Location = new Point(step, 1);
            textBox1.Size = textBoxSize;
            step += textBoxWidth;

            label2.Font = fontBold;
            label2.Location = new Point(step, 1);
            label2.Size = labelSize;
            step += dotHeight;

            textBox2.Font = font;
            textBox2.Location = new Point(step, 1);
            textBox2.Size = textBoxSize;
            step += textBoxWidth;

            label3.Font = fontBold;
            label3.Location = new Point(step, 1);
            label3.Size = labelSize;
            step += dotHeight;

            textBox3.Font = font;
            textBox3.Location = new Point(step, 1);
            textBox3.Size = textBoxSize;
            step += textBoxWidth + dotHeight + 2;

            base.Size = new Size(step, textBoxHeight + 8);
        }
    }
}
