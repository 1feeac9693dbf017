using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using System.Windows.Markup;
using System.Windows.Controls.Primitives;
using System.Management.Automation;


namespace UIHelper
{
    /// <summary>
    /// Masked text editor, use for password editing.
    /// </summary>
    public partial class MaskedEditor : UserControl, IPropertyEditor
    {

        /// <summary>
        /// Property item associated with current editor.
        /// </summary>
        private PropertyItem propertyItem;



        /// <summary> Initializes new instance of this 
        ///   class </summary>
        public MaskedEditor()
        {
            this.InitializeComponent();
            // Each change writes the plain text into propertyItem.Value. Initialize must have run
            // first, or propertyItem is null.
            PasswordBox.PasswordChanged += new RoutedEventHandler(PasswordBox_PasswordChanged);
        }

        void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            propertyItem.Value = PasswordBox.Password;            
        }


        /// <summary>
        /// Applies transformation on current property item using current editor.
        /// </summary>
        /// <param name="property">The instance of <see cref="PropertyItem" /> class to attach current editor to.</param>
        public void Initialize(PropertyItem property)
        {
            // This must be assigned before Password is set below, because setting Password raises
            // PasswordChanged, which writes through propertyItem.
            this.propertyItem = property;
            if (propertyItem.Value != null)
            {
                try
                {
                    // Non-string values are stored through ToString. If this throws, the box is
                    // left empty.
                    PasswordBox.Password = propertyItem.Value.ToString();
                }
                catch
                { 
                    //do nothing
                }

            }


        }

        /// <summary>
        /// Hard-coded row height
        /// </summary>
        public double RowHeight
        {
            get
            {
                // A fixed 20 is returned regardless of content.
                return 20;
            }
        }

        /// <summary>
        /// Hard-coded validity because everything is valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return true;
            }
        }
    }




}
