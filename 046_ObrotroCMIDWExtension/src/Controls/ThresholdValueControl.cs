/*
 * A NumericUpDown for non-negative threshold values with at most three decimal places. OnKeyPress
 * drops every key except digits, control characters and one current-culture decimal separator.
 * OnTextChanged then parses the text and either reverts to the last accepted text, placing the
 * caret where the new text first differs, or cuts extra decimal digits. m_LastText and m_LastValue
 * hold the last accepted state, and m_Update keeps the handler from acting on the Text changes it
 * makes itself.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Obrotro.CMI.DWExtension.Controls
{
    /// <summary>
    /// ThresholdValueControl is a specialized UpDown Control to accept Threshold values.
    /// </summary>
    public class ThresholdValueControl : NumericUpDown
    {
        private const int ThresholdDecimalPlaces = 3;

        /// <summary>
        /// Upper limit for typed text, checked in OnTextChanged; it is far below the Maximum of
        /// decimal.MaxValue set in the constructor.
        /// </summary>
        private static decimal m_maxThreshold = new decimal(4611686018427387903L);

        private string m_LastText;
        private decimal m_LastValue;
        /// <summary>
        /// Cleared while OnTextChanged runs, so the Text assignments made inside it return at once
        /// instead of being parsed again.
        /// </summary>
        private bool m_Update = true;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region Constructor
        /// <summary>
        /// Initialize a new instance of Obrotro.CMI.DWExtension.Controls.ThresholdValueControl.
        /// </summary>
        /// <date>3/12/07</date>
        public ThresholdValueControl()
        {
            InitializeComponent();
            this.m_LastText = this.Text;
            this.m_LastValue = this.Value;

            this.Maximum = decimal.MaxValue;
            base.Minimum = 0.0m;
        }
        #endregion

        #region Properties
        public new decimal Value
        {
            get { return base.Value; }
            // Math.Round on decimals rounds half to even, so 1.23456 becomes 1.235 and 1.2345
            // becomes 1.234.
            set { base.Value = Math.Round(value, ThresholdDecimalPlaces); }
        }

        public new decimal Minimum
        {
            get { return base.Minimum; }
            set
            {
                // Negative minimums are refused because the text check rejects any negative input
                // anyway.
                if (value < 0.0m)
                {
                    throw new ArgumentOutOfRangeException();
                }
                base.Minimum = value;
            }
        }
        #endregion

        #region Overrides
        protected override void OnTextChanged(EventArgs a)
        {
            if (!m_Update) return;
            m_Update = false;

            if (!String.IsNullOrEmpty(this.Text))
            {
                bool overflow = false;
                try
                {
                    // Parsed with the current UI culture, the same culture whose decimal separator
                    // OnKeyPress and ValidDecimalPlaces look for.
                    decimal valueParsed = decimal.Parse(this.Text, NumberStyles.Number, CultureInfo.CurrentUICulture);//parse value
                    if (valueParsed < 0.0m || valueParsed > m_maxThreshold)
                    {
                        overflow = true;
                    }
                    else
                    {
                        this.m_LastValue = valueParsed;
                    }
                }
                catch (FormatException)
                {
                    overflow = true;
                }
                catch (OverflowException)
                {
                    overflow = true;
                }
                //if invalid value entered, revert back to the last set value
                if (overflow)
                {
                    String newText = this.Text; //store user-entered value
                    // Finds the length of the common prefix: with last text "125" and new text
                    // "12a5", nSelectionStart ends at 2, so after the revert the caret sits just
                    // before the rejected change.
                    int minLength = Math.Min(this.m_LastText.Length, newText.Length);
                    int nSelectionStart = 0;
                    for (int i = 0; i < minLength; i++)
                    {
                        if (this.m_LastText[i] != newText[i])
                        {
                            break;
                        }
                        nSelectionStart++;
                    }
                    this.Text = this.m_LastText; //restore text to last valid value
                    Select(nSelectionStart, 0);//our new behavior, better User Experience
                }
                else
                {
                    if (!ValidDecimalPlaces())//value entered may have too many decimal places, truncate to the allowed number
                    {
                        int decimalPointIndex = this.Text.IndexOf(CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator);
                        // Truncates rather than rounds: "1.23456" with the separator at index 1
                        // becomes Substring(0, 5), which is "1.234".
                        this.Text = this.Text.Substring(0, 1 + decimalPointIndex + ThresholdDecimalPlaces);
                        Select(this.Text.Length, 0);
                        this.m_LastValue = decimal.Parse(this.Text, NumberStyles.Number, CultureInfo.CurrentUICulture);
                    }
                }
            }
            // Recorded on both paths, so the next failed parse reverts to this text.
            this.m_LastText = this.Text;
            m_Update = true;

            base.OnTextChanged(a);
            UpdateEditText();
        }
        protected override void OnKeyPress(KeyPressEventArgs a)
        {
            // A separator key passes only if the text does not yet contain it (see
            // ValidDecimalSeparator), which allows at most one.
            if (!(Char.IsDigit(a.KeyChar) || ValidDecimalSeparator(a.KeyChar)) && !Char.IsControl(a.KeyChar))
            {//key will be rejected.
                a.Handled = true;
            }
            base.OnKeyPress(a);
        }

        protected override void UpdateEditText()
        {
            // Text is rewritten only when the stored Value differs from the last value accepted
            // from the text, so typing in progress is not reformatted.
            if (m_LastValue != this.Value)
            {
                this.Text = this.Value.ToString();
            }
        }
        #endregion

        #region Helper Methods
        private bool ValidDecimalPlaces()
        {
            int decimalPointIndex = this.Text.IndexOf(CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator);
            // "1.234" gives 5 - 1 - 1 = 3 digits and is valid, while "1.2345" gives 4 and is not;
            // text with no separator always passes.
            return decimalPointIndex <= -1 || (this.Text.Length - 1 - decimalPointIndex) <= ThresholdDecimalPlaces;
        }

        private bool ValidDecimalSeparator(char key)
        {
            return CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator.IndexOf(key) >= 0 && this.Text.IndexOf(key) < 0;
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
