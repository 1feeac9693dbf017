/*
 * Lets the user pick one of three install types, each exposed as a routed command that is always
 * enabled. Executing any of them creates a PreReqCheckPage and tags it with the matching resource
 * value. It then reshapes the main window through PrepForPreReqPage and navigates the page's frame
 * to the new page. Pressing Escape anywhere on the page shuts the application down.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PreInstaller
{
    /// <summary>
    /// Interaction logic for InstallTypePage.xaml
    /// </summary>
    public partial class InstallTypePage : Page
    {
        /// <summary>
        /// These commands have no code bindings here, so the CanExecute and Executed handlers below
        /// must be attached from outside this class for the commands to do anything.
        /// </summary>
        public static RoutedUICommand InstallTypeFullCommand = new RoutedUICommand("InstallTypeFull", "InstallTypeFullCommand", typeof(InstallTypePage));
        public static RoutedUICommand InstallTypeRuntimeCommand = new RoutedUICommand("InstallTypeRuntime", "InstallTypeRuntimeCommand", typeof(InstallTypePage));
        public static RoutedUICommand InstallTypeActivityLibrariesCommand = new RoutedUICommand("InstallTypeActivityLibraries", "InstallTypeActivityLibrariesCommand", typeof(InstallTypePage));


        public InstallTypePage()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Handling the preview event means Escape is seen before any child control can swallow the
        /// key.
        /// </summary>
        void Page_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Application.Current.Shutdown();
            }
        }


        private void InstallTypeFullCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // None of the three install types has a precondition, so each command is always
            // available.
            e.CanExecute = true;
        }

        private void InstallTypeFullCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            PreReqCheckPage page = new PreReqCheckPage();
            // The type is set before navigation, so the new page already has it when it is
            // displayed.
            page.InstallType = Properties.Resources.Full;

            // The main window is adjusted first, so the button panel is already visible when the
            // prerequisite page appears.
            this.PrepForPreReqPage();

            this.NavigationService.Navigate(page);
        }

        private void InstallTypeRuntimeCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void InstallTypeRuntimeCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            PreReqCheckPage page = new PreReqCheckPage();
            page.InstallType = Properties.Resources.Runtime;

            this.PrepForPreReqPage();

            this.NavigationService.Navigate(page);
        }

        private void InstallTypeActivityLibrariesCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void InstallTypeActivityLibrariesCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            PreReqCheckPage page = new PreReqCheckPage();
            page.InstallType = Properties.Resources.ActivityLibraries;

            this.PrepForPreReqPage();

            this.NavigationService.Navigate(page);
        }

        private void PrepForPreReqPage()
        {
            // The as-cast yields null if the main window is not a Window1, and then the window is
            // left unchanged.
            Window1 mainWind = Application.Current.MainWindow as Window1;

            if (mainWind != null)
            {
                // This limits the frame to a single grid row, so it no longer covers the rows
                // beneath it where the buttons sit.
                Grid.SetRowSpan(mainWind.MainFrame, 1);
                // FindName returns null for a missing name or a different element type, and either
                // case is skipped.
                StackPanel buttonStack = mainWind.FindName("ButtonStackPanel") as StackPanel;
                if (buttonStack != null)
                {
                    buttonStack.Visibility = Visibility.Visible;
                }

                Button refresh = mainWind.FindName("BtnRefresh") as Button;
                if (refresh != null)
                {
                    refresh.Visibility = Visibility.Visible;
                }
            }
        }

    }
}
