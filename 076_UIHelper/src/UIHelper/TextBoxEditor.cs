/*
 * A property editor that edits a PropertyItem as free text. Initialize stores the item and copies
 * its current value, as text, into the box. Every later edit writes the box's text back to the
 * item as a string, whatever type the original value had.
 */
using System.Windows.Controls;

namespace UIHelper
{
    /// <summary>
    /// Interaction logic for TextBoxEditor.xaml
    /// </summary>
    public partial class TextBoxEditor : UserControl, IPropertyEditor
    {
        private PropertyItem propertyItem;

        public TextBoxEditor()
        {
            InitializeComponent();
            InnerTextBox.TextChanged += new TextChangedEventHandler(TextBoxEditor_TextChanged);
        }

        #region IPropertyEditor Members

        public void Initialize(PropertyItem property)
        {
            // Assigned first, because setting Text below raises TextChanged, whose handler writes
            // to this item.
            propertyItem = property;
            if (propertyItem.Value != null)
            {
                try
                {
                    // The item therefore ends up holding the string form of its value right after
                    // Initialize, even if it started as another type.
                    InnerTextBox.Text = propertyItem.Value.ToString();
                }
                catch
                {
                }
            }
        }

        public double RowHeight
        {
            get
            {
                return 20;
            }
        }

        public bool IsValid
        {
            get
            {
                return true;
            }
        }
        #endregion

        void TextBoxEditor_TextChanged(object sender, TextChangedEventArgs e)
        {
            propertyItem.Value = InnerTextBox.Text;
        }
    }
}
