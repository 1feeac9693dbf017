/*
 * Edits a numeric PropertyItem value through a text box, as an IPropertyEditor. Initialize stores
 * the item and shows its current value, and both input handlers read that item, so Initialize must
 * run before any typing. PreviewTextInput rejects typed text that the type-based character check
 * fails. TextChanged parses the box with the TryParse for the property's type name and writes the
 * result back to propertyItem.Value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Globalization;

namespace UIHelper
{
    /// <summary>
    /// Interaction logic for NumericOnlyEditor.xaml
    /// </summary>
    public partial class NumericOnlyEditor : UserControl , IPropertyEditor
    {
        /// <summary>
        /// Set by Initialize; both input handlers dereference it.
        /// </summary>
        private PropertyItem propertyItem = null;

        public NumericOnlyEditor()
        {
            InitializeComponent();
            InnerTextBox.Loaded += new RoutedEventHandler(InnerTextBox_Loaded);
            InnerTextBox.TextChanged += new TextChangedEventHandler(TextBoxEditor_TextChanged);
            InnerTextBox.PreviewTextInput += new TextCompositionEventHandler(InnerTextBox_PreviewTextInput);
        }

        private void InnerTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled to true keeps rejected text from reaching the text box.
            e.Handled = !AreAllValidNumericChars(e.Text);
            
            base.OnPreviewTextInput(e);
        }

        public void Initialize(PropertyItem property)
        {
            propertyItem = property;

            // A null Value leaves the box empty, and exceptions from ToString are ignored.
            if (propertyItem.Value != null)
            {
                try
                {
                    InnerTextBox.Text = propertyItem.Value.ToString();
                }
                catch
                {
                }
            }
        }

        public bool IsValid
        {
            get
            {
                // Always true; the input is constrained by the character filter and the parsing in
                // TextChanged instead.
                return true;
            }
        }

        /// <summary>
        /// A lone negative sign, positive sign or negative-infinity symbol passes as a whole.
        /// Otherwise every character must be a Unicode decimal digit, so "-5" typed as one
        /// composition fails because '-' is not a digit, and an empty string passes.
        /// </summary>
        static bool AreAllValidNONFloatingPointNumericChars(string str)
        {
            bool ret = true;

            if (str == System.Globalization.NumberFormatInfo.CurrentInfo.NegativeSign ||
                str == System.Globalization.NumberFormatInfo.CurrentInfo.NegativeInfinitySymbol ||
                str == System.Globalization.NumberFormatInfo.CurrentInfo.PositiveSign
                )
                return ret;

            int len = str.Length;
            for (int i = 0; i < len; i++)
            {
                char ch = str[i];
                ret &= Char.IsDigit(ch);
            }

            return ret;
        }

        static bool AreAllValidFloatingPointNumericChars(string str)
        {
            bool ret = true;

            // Same check as the integer version, except that the culture's currency decimal
            // separator is also accepted on its own.
            if (str == System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator ||
                str == System.Globalization.NumberFormatInfo.CurrentInfo.NegativeSign ||
                str == System.Globalization.NumberFormatInfo.CurrentInfo.NegativeInfinitySymbol ||
                str == System.Globalization.NumberFormatInfo.CurrentInfo.PositiveSign
                )
                return ret;

            int len = str.Length;
            for (int i = 0; i < len; i++)
            {
                char ch = str[i];
                ret &= Char.IsDigit(ch);
            }

            return ret;
        }

        /// <summary>
        /// The switch is on the property type's name. Any name not listed, for example
        /// System.Single or System.String, leaves result true and lets every character through.
        /// </summary>
        private bool AreAllValidNumericChars(string str) 
        {
            bool result = true;

            switch (propertyItem.PropertyType.ToString())
            {
                case "System.Int16":
                case "System.Int32":
                case "System.Int64":
                case "long":
                case "int":
                case "short":
                case "ulong":
                case "uint":
                case "ushort":
                case "System.UInt16":
                case "System.UInt32":
                case "System.UInt64":
                    result = AreAllValidNONFloatingPointNumericChars(str);
                    break;

                case "System.Double":
                case "float":
                case "System.Decimal":
                    result = AreAllValidFloatingPointNumericChars(str);
                    break;
            }
                        

            return result;
        }

        public double RowHeight
        {
            get
            {
                // Min textbox height
                return 20;
            }
        }

        void InnerTextBox_Loaded(object sender, RoutedEventArgs e)
        {
        }

        void TextBoxEditor_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Clearing the box leaves Value at its last parsed value. For example, deleting "42"
            // keeps 42.
            if (InnerTextBox.Text.Length == 0)
                return;

            try
            {
                // Each case boxes the result as the matching CLR type. A failed TryParse leaves v
                // at 0, and that 0 is stored, so "-" for Int32 or "40000" for Int16, which
                // overflows, both set Value to 0. Floating-point and decimal text is parsed with
                // the current culture. Types not listed leave Value unchanged, and exceptions from
                // the Value setter are swallowed by the catch.
                switch (propertyItem.PropertyType.ToString())
                {
                    case "System.Int16":
                        {
                            short v;
                            short.TryParse(InnerTextBox.Text, out v);
                            propertyItem.Value = v;
                            break;
                        }

                    case "System.Int32":
                        {
                            int v;
                            int.TryParse(InnerTextBox.Text, out v);
                            propertyItem.Value = v;
                            break;
                        }

                    case "System.Int64":
                        {
                            long v;
                            long.TryParse(InnerTextBox.Text, out v);
                            propertyItem.Value = v;
                            break;
                        }

                    case "System.Double":
                        {
                            double v;
                            double.TryParse(InnerTextBox.Text, out v);
                            propertyItem.Value = v;
                            break;
                        }

                    case "System.Single":
                        {
                            float v;
                            float.TryParse(InnerTextBox.Text, out v);
                            propertyItem.Value = v;
                            break;
                        }
                
                    case "System.Decimal":
                        {
                            decimal v;
                            decimal.TryParse(InnerTextBox.Text, out v);
                            propertyItem.Value = v;
                            break;
                        }

                    case "long":
                        {
                            long v;
                            long.TryParse(InnerTextBox.Text, out v);
                            propertyItem.Value = v;
                            break;
                        }

                    case "int":
                        {
                            int v;
                            int.TryParse(InnerTextBox.Text, out v);
                            propertyItem.Value = v;
                            break;
                        }

                    case "short":
                        {
                            short v;
                            short.TryParse(InnerTextBox.Text, out v);
                            propertyItem.Value = v;
                            break;
                        }

                    case "ulong":
                    case "System.UInt64":
                        {
                            ulong v;
                            ulong.TryParse(InnerTextBox.Text, out v);
                            propertyItem.Value = v;
                            break;
                        }

                    case "uint":
                    case "System.UInt32":
                        {
                            uint v;
                            uint.TryParse(InnerTextBox.Text, out v);
                            propertyItem.Value = v;
                            break;
                        }

                    case "ushort":
                    case "System.UInt16":
                        {
                            ushort v;
                            ushort.TryParse(InnerTextBox.Text, out v);
                            propertyItem.Value = v;
                            break;
                        }
                }
            }
            catch
            {
            }
        }

    }
}
