/*
 * A user control with no code of its own beyond loading its markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace UIHelper
{
    public partial class PropertyTextBlock : UserControl
    {
        public PropertyTextBlock()
        {
            InitializeComponent();
        }
    }
}
