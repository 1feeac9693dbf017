/*
 * Starts the WPF application: Main shows a splash image, creates the App, sets its start window to
 * Window1.xaml and runs it. WarningException is a plain Exception subclass that carries only an
 * optional message.
 */
using System;
using System.Windows;

namespace PreInstaller
{
    public class WarningException : Exception
    {
        public WarningException()
        {
        }

        public WarningException(string message)
            : base(message)
        {
        }
    }


    public class App : Application
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent()
        {
            this.StartupUri = new System.Uri("Window1.xaml", System.UriKind.Relative);
        }

        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.STAThreadAttribute()]
        public static void Main()
        {
            SplashScreen ss = new SplashScreen("images/splash.png");
            // Passing true makes the splash close by itself once the application has finished
            // loading.
            ss.Show(true);

            App app = new App();
            // This must come before Run, because Run opens whatever StartupUri holds at that
            // moment.
            app.InitializeComponent();
            app.Run();

        }
    }
}
