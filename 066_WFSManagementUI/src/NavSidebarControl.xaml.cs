/*
 * Navigation sidebar control; its code only loads the XAML, and the pane button's click handler
 * does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WFSManagementUI {
    /// <summary>
    /// Interaction logic for NavSidebarControl.xaml
    /// </summary>
    public partial class NavigationSidebar : UserControl
    {

        public NavigationSidebar()
		{
			InitializeComponent();
        }

        private void NavigationPaneButton_Click(object sender, RoutedEventArgs e)
        {
           
        }
	}
}
