using System;
using System.Windows;
using System.Windows.Controls;

namespace WFSDesigner
{
    /// <summary>
    /// The designer run on its own: the splash window while the configuration is read, then the
    /// main window as the application's first window, which keeps the file commands (the
    /// management console hosts the same window with its database commands instead).
    /// </summary>
    public static class App
    {
        [STAThread]
        public static void Main()
        {
            Application application = new Application();
            // The editor tabs take their style from the application's resources.
            application.Resources["EditorTabItemStyle"] = new Style(typeof(TabItem));
            SplashWindow splash = new SplashWindow();
            splash.Show();
            Globals.InitializeConfig();
            Controller controller = new Controller(new Model());
            splash.Close();
            application.Run(controller.View);
        }
    }
}
