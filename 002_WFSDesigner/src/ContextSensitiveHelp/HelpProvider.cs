/*
 * Provides an attached HelpString property and a Help command binding that covers every
 * FrameworkElement. The command is enabled only on elements whose HelpString is not null.
 * Executing it opens the local user guide page, whatever the HelpString value is.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.IO;
using System.Reflection;
using System.Diagnostics;

namespace ContextSensitiveHelp
{
    internal static class HelpProvider
    {
        public static readonly DependencyProperty HelpStringProperty;

        static HelpProvider()
        {
            HelpStringProperty = DependencyProperty.RegisterAttached("HelpString", typeof(string), typeof(HelpProvider));
            // A class command binding applies the handlers to every FrameworkElement without each
            // element declaring them.
            CommandManager.RegisterClassCommandBinding(
              typeof(FrameworkElement), new CommandBinding(ApplicationCommands.Help, Executed, CanExecute));
        }

        private static void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            // When no HelpString is set, CanExecute keeps its default of false.
            if (HelpProvider.GetHelpString(fe) != null)
                e.CanExecute = true;
        }

        private static void Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                string CODEBASEPATH = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                // Drops the first six characters, the scheme prefix left on the CodeBase URI after
                // GetDirectoryName, to get a plain directory path.
                string HELPPATH = CODEBASEPATH.Remove(0, 6);
                string HELPURL = string.Format(CultureInfo.InvariantCulture, "file://{0}/Documentation/Help/UserGuide/default.htm", HELPPATH);
                Process helpProcess = new Process();
                helpProcess.StartInfo.FileName = HELPURL;
                // Opens the file URL with its default handler; any failure is silently ignored.
                helpProcess.Start();
            }
            catch { }
        }

        public static string GetHelpString(DependencyObject obj)
        {
            return (string)obj.GetValue(HelpStringProperty);
        }

        public static void SetHelpString(DependencyObject obj, string value)
        {
            obj.SetValue(HelpStringProperty, value);
        }
    }
}
