using System.Windows;
using System.Windows.Controls;

namespace WFSDesigner
{
    /// <summary>
    /// Interaction logic for SplashWindow.xaml
    /// </summary>
    public partial class SplashWindow : Window
    {
        /// <summary>
        /// The constructor of the SplashWindow.
        /// </summary>
        public SplashWindow()
        {
            // Size, chrome and centring are all set in the XAML.
            InitializeComponent();
        }
    }
}
