/*
 * A user control whose code only loads its markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace UIHelper
{
    public partial class SpacerControl : UserControl
    {
        public SpacerControl()
        {
            InitializeComponent();            
        }
    }
}
