using System.Diagnostics;
using System.Reflection;
using System.Windows;
using WFSDesigner.Properties;
using Obrotro.WorkflowStudio.WFSResources;

namespace WFSDesigner
{
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
        }

        //get the file version
        private static string FileVersion
        {
            // Reads the Win32 file version resource of this assembly's file, not the assembly
            // version.
            get
            {
                FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                return fileVersion.FileVersion;
            }

        }
        /// <summary>
        /// Window load - shows the product information and the file version
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // show title and version info
            string asmVersion = FileVersion;

            // show the information 
            tbInfo.Text = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.AboutWindowInfoText + "™";
            tbInfo2.Text = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.VersionPlusSpace + asmVersion;
        }
        /// <summary>
        /// Close button clicked
        /// </summary>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Declare that window closes if you click it
        /// </summary>
        private void Window_MouseDown(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
