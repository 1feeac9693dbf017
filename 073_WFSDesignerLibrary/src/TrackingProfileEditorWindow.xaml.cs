/*
 * Code-behind for the tracking profile editor window; it only builds the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WFSDesignerLibrary
{
    public partial class TrackingProfileEditorWindow : Window
    {
        public TrackingProfileEditorWindow()
        {
            InitializeComponent();
        }
    }
}
