/*
 * Displays the splash window's XAML layout; the class adds no behavior beyond loading its
 * components.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WFSManagementUI
{
    /// <summary>
    /// Interaction logic for SplashWindow.xaml
    /// </summary>
    public partial class SplashWindow : Window
    {
        public SplashWindow()
        {
            InitializeComponent();
        }
    }
}
