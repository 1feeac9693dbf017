/*
 * Prepares the configuration tool before its first window appears. It hooks a handler for
 * configuration-file errors, starts the runtime install trace source, stops if the user is not an
 * administrator, and then fills static settings on Helpers from command-line parameters.
 * DisplayTypeOption, for one, is read by the page commands to decide whether they advance like a
 * wizard. On a configuration error the application offers to relaunch itself with the same
 * arguments, and it shuts down either way.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Diagnostics;
using Obrotro.WorkflowStudio.Helpers;

namespace WFSConfiguration
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // Hooked first so that configuration errors raised on the UI thread reach
            // Dispatcher_UnhandledException.
            Dispatcher.UnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(Dispatcher_UnhandledException);

            // The install log source accepts every event level (SourceLevels.All). The sources set
            // up in RegisterTraceSources keep only errors.
            Obrotro.WorkflowStudio.Helpers.TraceHelper.InitializeSource(Obrotro.WorkflowStudio.Helpers.LogNameConstants.RuntimeInstallLogFile,
                Obrotro.WorkflowStudio.Helpers.SourceNameConstants.RUNTIME, new System.Diagnostics.EventTypeFilter(System.Diagnostics.SourceLevels.All));

            System.Security.Principal.WindowsIdentity wi = System.Security.Principal.WindowsIdentity.GetCurrent();
            System.Security.Principal.WindowsPrincipal wp = new System.Security.Principal.WindowsPrincipal(wi);

            // Non-administrators see an error box and the method returns here. No folder,
            // trace-source or display settings are set, and base.OnStartup is not called.
            if (!wp.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator))
            {
                System.Windows.MessageBox.Show(WFSConfiguration.Properties.Resources.ERR_USER_NOT_ADMIN, WFSConfiguration.Properties.Resources.ERR_GENERIC_MSG_TITLE,
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // A folder parameter on the command line wins. When it is absent, the folder defaults
            // to DEFAULT_RUNTIME_FOLDER under the directory that holds this executable.
            string folderParamValue = Helpers.GetParameterValue(EnglishOnly.CMDLINE_PARAMNAME_FOLDER);
            if (folderParamValue != null)
            {
                Helpers.SQLFolder = folderParamValue;
            }
            else
            {
                Helpers.SQLFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                Helpers.SQLFolder = Path.Combine(Helpers.SQLFolder, EnglishOnly.DEFAULT_RUNTIME_FOLDER);
            }
            RegisterTraceSources();
            WFSDesigner.Globals.InitializeConfig();

            string displayMode = Helpers.GetParameterValue(EnglishOnly.CMDLINE_PARAMNAME_DISPLAYMODE);
            // The mode changes only on a case-insensitive match with the runtime value. A missing,
            // empty or different value leaves DisplayModeOption as it was.
            if (!string.IsNullOrEmpty(displayMode) && displayMode.Equals(EnglishOnly.DISPLAYMODE_VALUE_RUNTIME, 
                StringComparison.InvariantCultureIgnoreCase))
            {
                Helpers.DisplayModeOption = EnglishOnly.DISPLAYMODE_VALUE_RUNTIME;
            }

            displayMode = Helpers.GetParameterValue(EnglishOnly.CMDLINE_PARAMNAME_DISPLAYTYPE);
            // Same rule for the display type: only the wizard value, in any casing, sets
            // DisplayTypeOption to wizard.
            if (!string.IsNullOrEmpty(displayMode) && displayMode.Equals(EnglishOnly.DISPLAYTYPE_VALUE_WIZARD,
                StringComparison.InvariantCultureIgnoreCase))
            {
                Helpers.DisplayTypeOption = EnglishOnly.DISPLAYTYPE_VALUE_WIZARD;
            }

            base.OnStartup(e);
        }

        private void Dispatcher_UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // GetType equality matches ConfigurationErrorsException itself and not types derived
            // from it. Any other exception is left unhandled here.
            if (e.Exception.GetType() == typeof(System.Configuration.ConfigurationErrorsException))
            {
                // This handler covers a very unlikely exception, which can only occur if the user modified 
                // the configuration file with a text editor
                HandleConfigException(e.Exception);
                // Marking it handled stops the dispatcher from treating the exception as fatal.
                // HandleConfigException has already asked the application to shut down.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Informs the user about the configuration error and then attempts to relaunch the application
        /// </summary>
        /// <param name="ex"></param>
        private void HandleConfigException(Exception ex)
        {
            MessageBoxResult result = MessageBox.Show(WFSConfiguration.Properties.Resources.ERR_CONFIG_CHANGED + Environment.NewLine + Environment.NewLine + "Error: " + ex.Message,
                WFSConfiguration.Properties.Resources.ERR_GENERIC_MSG_TITLE, MessageBoxButton.OKCancel, MessageBoxImage.Hand);
            // OK relaunches this executable with the current arguments, while Cancel only shuts
            // down. The finally block shuts the application down even when Process.Start throws.
            try
            {
                if (result == MessageBoxResult.OK)
                {
                    string paramList = string.Empty;
                    string[] cmdArgs = Environment.GetCommandLineArgs();

                    // Index 0 is the executable path, so only the arguments after it are joined.
                    // For arguments a and b the list becomes "a b " with a trailing space.
                    for (int i = 1; i < cmdArgs.Length; i++)
                    {
                        paramList += cmdArgs[i] + " ";
                    }
                    Process.Start(System.Reflection.Assembly.GetExecutingAssembly().Location, paramList);
                }
            }
            finally
            {
                this.Shutdown();
            }
        }

        /// <summary>
        /// Starts the MUI, cmdlet, DS cmdlet, runtime service and DUI trace sources, all sharing
        /// one filter that passes error and critical events. An exception from any source is caught
        /// and ignored, so the sources after a failing one are skipped and startup carries on.
        /// </summary>
        private static void RegisterTraceSources()
        {
            try
            {
                EventTypeFilter eventTypeFilter = null;

                if (eventTypeFilter == null)
                {
                    eventTypeFilter = new EventTypeFilter(SourceLevels.Error);
                }
                TraceHelper.InitializeSource(LogNameConstants.MUILogFile, SourceNameConstants.MUI, eventTypeFilter);
                TraceHelper.InitializeSource(LogNameConstants.CmdletLogFile, SourceNameConstants.CMDLETS, eventTypeFilter);
                TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS, eventTypeFilter);
                TraceHelper.InitializeSource(LogNameConstants.RuntimeServiceLogFile, SourceNameConstants.RUNTIME, eventTypeFilter);
                TraceHelper.InitializeSource(LogNameConstants.DUILogFile, SourceNameConstants.DUI, eventTypeFilter);
            }
            catch
            {
            }
        }
    }
}
