/*
 * A property editor that shows a two-entry combo box and writes a bool back to the bound
 * PropertyItem. Initialize must run first. It stores the item, fills the box with the two labels
 * and preselects an entry from the item's current value, which may be a bool or its string form.
 * After that, the selection handler maps index 0 to false and index 1 to true, so the order of the
 * label array decides the mapping.
 */
using System.Windows.Controls;

namespace UIHelper
{
    /// <summary>
    /// Interaction logic for BooleanEditor.xaml
    /// </summary>
    public partial class BooleanEditor : UserControl, IPropertyEditor
    {
        private PropertyItem propertyItem;
        /// <summary>
        /// Order matters: both the selection handler and Initialize read index 0 as false and index
        /// 1 as true.
        /// </summary>
        private string[] booleanOperators = new string[] { "False", "True" };

        public BooleanEditor()
        {
            InitializeComponent();
            InnerComboBox.SelectionChanged += new SelectionChangedEventHandler(InnerComboBox_SelectionChanged);
        }

        void InnerComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string operatorValue = (string)InnerComboBox.SelectedItem;
            // Any other index, such as -1 when nothing is selected, leaves the item's value
            // unchanged.
            switch (InnerComboBox.SelectedIndex)
            {
                case 0:
                    propertyItem.Value = false;
                    break;
                case 1:
                    propertyItem.Value = true;
                    break;
            }
        }

        #region IPropertyEditor Members

        public void Initialize(PropertyItem property)
        {
            bool test = true;
            
            // Assigned before the items are added and the index is set, because setting
            // SelectedIndex below raises SelectionChanged, whose handler writes to this item.
            propertyItem = property;
            foreach (string booleanOperator in booleanOperators)
            {
                InnerComboBox.Items.Add(booleanOperator);
            }

            if (propertyItem.Value != null)
            {
                // Any exception while preselecting is swallowed, and the box is left with whatever
                // selection it had reached.
                try
                {
                    // A string value matches only the exact texts "False" or "True"; any other
                    // string leaves nothing selected.
                    if (propertyItem.Value is string)
                    {
                        string value = (string)propertyItem.Value;
                        switch (value)
                        {
                            case "False":
                                InnerComboBox.SelectedIndex = 0;
                                break;
                            case "True":
                                InnerComboBox.SelectedIndex = 1;
                                break;
                        }
                    }
                    // Preselecting a bool raises SelectionChanged, which writes the same bool back
                    // to the item.
                    if (propertyItem.Value is bool)
                    {   
                        bool value = (bool)propertyItem.Value;
                        switch (value)
                        {
                            case false:
                                {
                                    InnerComboBox.SelectedIndex = 0;
                                    break;
                                }
                            case true when true == test:
                                {
                                    InnerComboBox.SelectedIndex = 1;
                                    break;
                                }

                        }
                    }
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

        /// <summary>
        /// Always true, because the editor offers no input it rejects.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return true;
            }
        }
        #endregion
    }
}
