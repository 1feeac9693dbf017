/*
 * Drives the main window: a frame shows the pages, and three routed commands act on whatever page
 * that frame holds. Back, Install and Refresh only do their own work when the current page is a
 * PreReqCheckPage, and each is disabled while that page's filtered checks are still being worked
 * on. Install first asks for confirmation if any check failed. It then builds logging arguments
 * and starts an installer package chosen by the page's install type and the OS bitness. After that
 * it runs Back, which widens the frame over the button row, hides the buttons and navigates back.
 * Refresh passes the request on to the page's own refresh command.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Serialization;
using System.Resources;
using PreInstaller.Properties;
using System.Diagnostics;

namespace PreInstaller
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        #region Commands
        /// <summary>
        /// The commands are static, so each one is a single shared instance. Their owner type is
        /// Window1, and the CanExecute and Execute handlers below serve them.
        /// </summary>
        public static RoutedUICommand BackCommand = new RoutedUICommand("Back", "BackCommand", typeof(Window1));
        public static RoutedUICommand InstallCommand = new RoutedUICommand("Install", "InstallCommand", typeof(Window1));
        public static RoutedUICommand RefreshCommand = new RoutedUICommand("Refresh", "RefreshCommand", typeof(Window1));
        #endregion
        public Window1()
        {
            InitializeComponent();
            // This allow the use of the app instance as binding source 
            this.DataContext = this;
        }

        #region CommandExecute
        /// <summary>
        /// Back, Install and Refresh share this rule and should change together. The command is
        /// disabled while any filtered check on a check page is Pending or Running, and enabled on
        /// any other page or when the list is empty.
        /// </summary>
        private void BackCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            PreReqCheckPage currentPage = MainFrame.NavigationService.Content as PreReqCheckPage;
            if (currentPage != null)
            {
                foreach (PreReqCheck preReqCheck in currentPage.FilteredPreReqChecks)
                {
                    // The loop stops at the first blocking check. For statuses [Passed, Running,
                    // Failed] it stops at the second one and leaves CanExecute false. An empty
                    // list keeps the default of true.
                    if ((preReqCheck.CheckStatus == PreReqCheck.Status.Pending) ||
                        (preReqCheck.CheckStatus == PreReqCheck.Status.Running))
                    {
                        e.CanExecute = false;
                        break;
                    }
                }
            }
        }

        private void BackCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // This reaches the window through Application.Current.MainWindow. If that is not a
            // Window1, the layout changes are skipped, but the navigation below still happens.
            Window1 rootWindow = Application.Current.MainWindow as Window1;
            if (rootWindow != null)
            {
                // Spanning two rows lets the frame cover the button row. The button panel is then
                // only hidden, so it still takes its layout space, but the frame lies over that
                // space.
                Grid.SetRowSpan(rootWindow.MainFrame, 2);
                StackPanel stackPanel = rootWindow.FindName("ButtonStackPanel") as StackPanel;
                if (stackPanel != null)
                {
                    stackPanel.Visibility = Visibility.Hidden;
                }
                Button button = rootWindow.FindName("BtnRefresh") as Button;
                if (button != null)
                {
                    button.Visibility = Visibility.Hidden;
                }
            }
            // This needs a back entry in the frame's journal; the NavigationService throws when
            // there is nothing to go back to.
            MainFrame.NavigationService.GoBack();
        }

        private void InstallCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            PreReqCheckPage currentPage = MainFrame.NavigationService.Content as PreReqCheckPage;
            if (currentPage != null)
            {
                foreach (PreReqCheck preReqCheck in currentPage.FilteredPreReqChecks)
                {
                    if ((preReqCheck.CheckStatus == PreReqCheck.Status.Pending) ||
                        (preReqCheck.CheckStatus == PreReqCheck.Status.Running))
                    {
                        e.CanExecute = false;
                        break;
                    }
                }
            }
        }
        private void InstallCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            PreReqCheckPage currentPageFinish = MainFrame.NavigationService.Content as PreReqCheckPage;
            if (currentPageFinish != null)
            {
                // Set at the first Failed check. Yes on the prompt goes on to launch the
                // installer. No returns at once, which also skips the Back step at the end.
                Boolean ContinueWithFailures = false;
                foreach (PreReqCheck preReqCheck in currentPageFinish.FilteredPreReqChecks)
                {
                    if (preReqCheck.CheckStatus == PreReqCheck.Status.Failed)
                    {
                        ContinueWithFailures = true;
                        break;
                    }
                }

                if (ContinueWithFailures)
                {
                    MessageBoxResult userChoice = MessageBox.Show(Properties.Resources.ContinueWithFailuresMsg, Properties.Resources.ObrotroWorkflowStudio, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (userChoice == MessageBoxResult.No)
                    {
                        return;
                    }
                }
                try
                {
                    // startup the installer
                    string InstallLogFilePath = Properties.Resources.LogFilePath;
                    // Turns tokens such as %TEMP% in the configured path into real folders before
                    // the path is placed in the installer arguments.
                    InstallLogFilePath = System.Environment.ExpandEnvironmentVariables(InstallLogFilePath); // in case the LogFilePath was specified with environment variables
                    // The format resource receives the expanded log path as its {0} argument.
                    string LogParameters = string.Format(Properties.Resources.LogFileParamString, InstallLogFilePath);

                    CheckHelper chkHelper = new CheckHelper();
                    // The install type is compared with three resource strings using ordinal
                    // string equality. Each match picks the 64-bit or the 32-bit package through
                    // Is64BitOS. Any other value ends in the error message in the else branch.
                    if (currentPageFinish.InstallType == Properties.Resources.Full)
                    {
                        // run Full
                        if (chkHelper.Is64BitOS())
                        {
                            // Process.Start returns as soon as the package is launched. It does
                            // not wait for the installer, so the window goes on to the Back step
                            // at once.
                            Process.Start(Properties.Resources.WFStudio_x64_msi, LogParameters);
                        }
                        else
                        {
                            Process.Start(Properties.Resources.WFStudio_msi, LogParameters);
                        }
                    }
                    else if (currentPageFinish.InstallType == Properties.Resources.Runtime)
                    {
                        // run Runtime
                        if (chkHelper.Is64BitOS())
                        {
                            Process.Start(Properties.Resources.WFSRuntime_x64_msi, LogParameters);
                        }
                        else
                        {
                            Process.Start(Properties.Resources.WFSRuntime_msi, LogParameters);
                        }
                    }
                    else if (currentPageFinish.InstallType == Properties.Resources.ActivityLibraries)
                    {
                        // run Activity Libraries
                        if (chkHelper.Is64BitOS())
                        {
                            Process.Start(Properties.Resources.WFStudioActivities_x64_msi, LogParameters);
                        }
                        else
                        {
                            Process.Start(Properties.Resources.WFStudioActivities_msi, LogParameters);
                        }
                    }
                    else
                    {
                        // An unknown install type only shows this error. Execution still falls
                        // through to the Back step below.
                        MessageBox.Show(Properties.Resources.InstallerLaunchErr1, Properties.Resources.ObrotroWorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                catch (Exception exception)
                {
                    // The format resource receives the line break as {0} and the exception text as
                    // {1}. Any launch failure, such as a missing package file, ends here.
                    string exceptionMessage = string.Format(Properties.Resources.InstallerLaunchErr2, Environment.NewLine, exception.Message);
                    MessageBox.Show(exceptionMessage, Properties.Resources.ObrotroWorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                // Reached when the frame is not showing a check page.
                MessageBox.Show(Properties.Resources.InstallerLaunchErr1, Properties.Resources.ObrotroWorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            // Runs after a launch, after a launch error and after an unknown type. It does not run
            // when the user answers No to the failure prompt.
            BackCommand.Execute(null, this);
        }

        private void RefreshCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            PreReqCheckPage currentPage = MainFrame.NavigationService.Content as PreReqCheckPage;
            if (currentPage != null)
            {
                foreach (PreReqCheck preReqCheck in currentPage.FilteredPreReqChecks)
                {
                    if ((preReqCheck.CheckStatus == PreReqCheck.Status.Pending) ||
                        (preReqCheck.CheckStatus == PreReqCheck.Status.Running))
                    {
                        e.CanExecute = false;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// The request is forwarded to the page's static RefreshCommand with the page as the
        /// target, so the page's own command binding does the refresh. On any other page nothing
        /// happens.
        /// </summary>
        private void RefreshCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (MainFrame.NavigationService.Content is PreReqCheckPage)
            {
                PreReqCheckPage currentPage = MainFrame.NavigationService.Content as PreReqCheckPage;
                PreReqCheckPage.RefreshCommand.Execute(null, currentPage);
            }
        }
        #endregion

    }
}
