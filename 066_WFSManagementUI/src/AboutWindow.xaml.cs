using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using WFSManagementUI.Properties;

namespace WFSManagementUI
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
        }
        /// <summary>
        /// Reads the Win32 file version of the running assembly, which can differ from its assembly
        /// version.
        /// </summary>
        private static string FileVersion
        {
            get
            {
                FileVersionInfo fv = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                return fv.FileVersion;
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string Version = FileVersion;
            // 0x2122 is the trademark sign, appended to the product title.
            tbInfo.Text = Properties.Resources.Title + (char)0x2122 + " ";
            tbInfo2.Text = Properties.Resources.Version + " " + Version;
        }
        /// <summary>
        /// Closes the about window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Any mouse press on the window closes it. Escape also closes it through the IsCancel
        /// button.
        /// </summary>
        private void Window_MouseDown(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
