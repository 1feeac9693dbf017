/*
 * Makes the standard Help command available on any WPF element that carries an attached HelpString
 * value, through one class-level command binding for FrameworkElement set up in the static
 * constructor. CanExecute enables the command only when the element's help string is non-null, and
 * Executed then opens a fixed user-guide page beside the running assembly, whatever the string
 * holds.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;


namespace ContextSensitiveHelp
{
    /// <summary>
    /// Provides the help for the designer
    /// </summary>
    public static class HelpProvider
    {
        public static readonly DependencyProperty HelpStringProperty =
            DependencyProperty.RegisterAttached(
                "HelpString", typeof(string), typeof(HelpProvider));

        static HelpProvider()
        {
            // Cause default help button to show help from setters in HelpProvider
            CommandBinding helpBinding = new CommandBinding(
                     ApplicationCommands.Help, Executed, CanExecute);
            // Class-level registration covers every FrameworkElement instance, so elements need no
            // binding of their own; it runs once, the first time any HelpProvider member is used.
            CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), helpBinding);
        }
        private static void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            FrameworkElement target = sender as FrameworkElement;
            if (GetHelpString(target) != null)
            {
                // CanExecute is left unset otherwise, so the command stays disabled for elements
                // without a help string.
                e.CanExecute = true;
            }
        }
        private static void Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                string dllPath = Path.GetDirectoryName(
                                        Assembly.GetExecutingAssembly().GetName().CodeBase);

                string helpPath = dllPath.Remove(0, 6); // remove "file:\" from the front
                // The page is always default.htm under Documentation/Help/UserGuide next to the
                // assembly, and starting a process with a file URL passes it to the shell's
                // default handler.
                string helpUrl = string.Format(CultureInfo.InvariantCulture, "file://{0}/Documentation/Help/UserGuide/default.htm", helpPath);
                Process helpProcess = new Process();
                helpProcess.StartInfo.FileName = helpUrl;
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
