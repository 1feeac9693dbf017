/*
 * Starts the application by reading command-line switches into application-wide properties,
 * showing a splash window for about a second and then opening the logon window. FindArgIndex and
 * FindArgValue scan the process arguments. Application_Startup stores SERVER and DATABASE and a
 * MULTI flag in Application.Current.Properties before any window opens, so later windows can read
 * them. The Logon window created here is kept in a field so that Dispose can release it.
 */
using System;
using System.Windows;
using System.Windows.Automation.Provider;
using System.Windows.Automation;
using System.Windows.Interop;
using System.Windows.Automation.Peers;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Obrotro.WorkflowStudio.Helpers;
using Xceed.Wpf.DataGrid;
using System.Runtime.ExceptionServices;
using System.Security;

namespace WFSManagementUI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application, IDisposable
    {

        /// <summary>
        /// Win32 Sleep, used below to pause the startup thread.
        /// </summary>
        [DllImport("Kernel32.dll")]
        private static extern void Sleep(int nIndex);

        private SplashWindow splashWindow;
        private Logon logonWindow;

        /// <summary>
        /// Returns the index of the first argument containing argName as a case-insensitive
        /// substring, or -1. argv[0] is the executable path, so it is searched too. Example: for
        /// app.exe, -Server, db01 and the name "SERVER", the result is 1.
        /// </summary>
        public static int FindArgIndex(string argName)
        {
            int argvIndex = -1;

            string[] argv = System.Environment.GetCommandLineArgs();
            for (int i = 0; i < argv.Length; i++)
            {
                int p = argv[i].IndexOf(argName, StringComparison.InvariantCultureIgnoreCase);
                if (p >= 0)
                {
                    argvIndex = i;
                    break;
                }
            }
            return argvIndex;
        }
        /// <summary>
        /// Returns the argument that follows the matched switch, or "" when the switch is absent or
        /// is the last argument. Example: app.exe, -SERVER, db01 gives "db01", while app.exe,
        /// -SERVER gives "".
        /// </summary>
        public static String FindArgValue(string argName)
        {
            string[] argv = System.Environment.GetCommandLineArgs();
            string rt = "";
            int argvIndex = App.FindArgIndex(argName);
            if (argvIndex > -1)
            {
                if (argvIndex + 1 <= argv.GetUpperBound(0))
                {
                    rt = (string)argv.GetValue(argvIndex + 1);
                }
            }
            return rt;

        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // free managed resources
                logonWindow.Dispose();
            }
        }

        #region Override Project1.App

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            System.Windows.Forms.Application.EnableVisualStyles();
        }

        #endregion

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Xceed.Wpf.DataGrid.Licenser.LicenseKey = @"<XCEED_DATAGRID_LICENSE_KEY>";
            Xceed.Zip.Licenser.LicenseKey = @"<XCEED_ZIP_LICENSE_KEY>";

            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Application.Current.Properties["SERVER"] = FindArgValue("SERVER");
            System.Windows.Application.Current.Properties["DATABASE"] = FindArgValue("DATABASE"); ;
            // MULTI is a flag with no value: it is "1" when present and "" otherwise.
            if (FindArgIndex("MULTI") > -1)
            {
                System.Windows.Application.Current.Properties["MULTI"] = "1";
            }
            else
            {
                System.Windows.Application.Current.Properties["MULTI"] = "";
            }
            // The splash is shown before Logon is constructed, so it stays visible during that
            // construction and the pause.
            OpenSplashScreen();
            logonWindow = new Logon();

            // Blocks the UI thread for 1000 ms, so the splash stays up at least that long before
            // it closes.
            Sleep(1000);
            CloseSplashScreen();
            logonWindow.Show();
        }

        private void OpenSplashScreen()
        {
            splashWindow = new SplashWindow();
            splashWindow.Show();
        }

        private void CloseSplashScreen()
        {
            if (splashWindow != null)
            {
                splashWindow.Close();
                splashWindow = null;
            }

        }
    }
}
