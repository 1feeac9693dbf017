/*
 * Adds context-sensitive help to WPF elements through an attached HelpString property and a
 * class-wide binding of the standard Help command. The static constructor registers that binding
 * once for every FrameworkElement. CanExecute enables Help only on elements that carry a help
 * string, and Executed opens the local user guide.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Obrotro.WorkflowStudio.WFSheller;

namespace ContextSensitiveHelp
{
    public static class HelpProvider
    {
        /// <summary>
        /// Set in XAML or through SetHelpString; the value only decides whether Help is enabled,
        /// because Executed never reads it.
        /// </summary>
        public static readonly DependencyProperty HelpStringProperty =
            DependencyProperty.RegisterAttached("HelpString", typeof(string), typeof(HelpProvider));

        static HelpProvider()
        {
            CommandManager.RegisterClassCommandBinding(
                typeof(FrameworkElement),
                new CommandBinding(
                    ApplicationCommands.Help,
                    Executed,
                    CanExecute));
        }

        private static void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;

            // With no string attached, CanExecute keeps its default of false.
            if (GetHelpString(element) != null)
            {
                e.CanExecute = true;
            }
        }

        private static void Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                var objRef = Assembly.GetExecutingAssembly();
                var codeBase = objRef.GetName().CodeBase;
                var path = Path.GetDirectoryName(codeBase);
                // Drops the first six characters, the scheme prefix left on the code-base
                // directory, so only a local path is wrapped back into the file URL.
                var fName = path.Remove(0, 6);
                var url = String.Format(CultureInfo.InvariantCulture,
                    "file://{0}" + @"/Documentation/Help/UserGuide/default.htm", fName);
                var p = new Process
                {
                    StartInfo = { FileName = url }
                };
                // Passing a URL as FileName relies on the shell to open the default browser; any
                // failure is swallowed, so Help then does nothing visible.
                p.Start();
            }
            catch
            {
            }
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
