/*
 * Builds the start window in code as a vertical stack of buttons: three fixed choices, then one
 * per recent project whose file still exists. Each button first runs its own handler, which sets
 * the flag or path the caller reads. It then sets DialogResult to true, which closes the window.
 * Closing the window any other way leaves every choice unset.
 */
using System.Configuration;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using WFSDesignerLibrary;

namespace WFSDesigner
{
    /// <summary>
    /// The start page of the designer: open the user guide, open a workflow, create a new one, or
    /// pick one of the recent workflow projects still on disk. DialogResult is true once a choice
    /// is made; the choice is read from ShowHelp, OpenWorkflow, NewWorkflow or WorkflowProjectPath.
    /// </summary>
    public class WelcomeScreen : Window
    {
        public WelcomeScreen()
        {
            Title = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowStudio;
            Width = 420;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ResizeMode = ResizeMode.NoResize;

            StackPanel panel = new StackPanel { Margin = new Thickness(12) };
            // Labels come from the main window's command texts, so the buttons read like the
            // matching menu entries.
            panel.Children.Add(ChoiceButton(MainWindow.FileNewProjectCommand.Text, delegate { NewWorkflow = true; }));
            panel.Children.Add(ChoiceButton(MainWindow.FileOpenProjectCommand.Text, delegate { OpenWorkflow = true; }));
            panel.Children.Add(ChoiceButton(MainWindow.HelpUserGuideCommand.Text, delegate { ShowHelp = true; }));

            UserInfoConfigurationSection userAppSettings = Globals.LocalConfiguration.GetSection("UserSettings/UserAppSettings") as UserInfoConfigurationSection;
            // A missing or differently typed settings section simply shows no recent projects.
            if (userAppSettings != null)
            {
                foreach (RecentProjectConfigurationElement element in userAppSettings.RecentProjects)
                {
                    // Projects whose file no longer exists are left out.
                    if (File.Exists(element.ProjectFilePath))
                    {
                        // Copied into a per-iteration local so each delegate captures its own
                        // path.
                        string path = element.ProjectFilePath;
                        Button recent = ChoiceButton(Path.GetFileNameWithoutExtension(path), delegate { WorkflowProjectPath = path; });
                        recent.ToolTip = path;
                        panel.Children.Add(recent);
                    }
                }
            }
            Content = panel;
        }

        public bool ShowHelp { get; private set; }

        public bool OpenWorkflow { get; private set; }

        public bool NewWorkflow { get; private set; }

        public string WorkflowProjectPath { get; private set; }

        private Button ChoiceButton(string text, RoutedEventHandler choose)
        {
            Button button = new Button { Content = text, Margin = new Thickness(0, 0, 0, 6), HorizontalContentAlignment = HorizontalAlignment.Left, Padding = new Thickness(6, 2, 6, 2) };
            button.Click += choose;
            // Subscribed after choose, so the choice is recorded before setting DialogResult
            // closes the window.
            button.Click += delegate { DialogResult = true; };
            return button;
        }
    }
}
