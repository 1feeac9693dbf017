/*
 * Start page view shown in the main window. Activation, deactivation and deletion do nothing; its
 * only work is clearing the action groups when it is refreshed.
 */
using System.Windows;
using System.Windows.Controls;
using Obrotro.WorkflowStudio.Helpers;

namespace WFSManagementUI
{
    /// <summary>
    /// Interaction logic for WFGroupStartPage.xaml
    /// </summary>
    public partial class WFStartPage : UserControl, IView
    {
        private MainWindowClass mainWindow;
        public WFStartPage(MainWindowClass mainWindow)
        {
            InitializeComponent();
            this.mainWindow = mainWindow;
        }
        #region IView Members

        public void Activate()
        {
        }

        public void Deactivate()
        {
        }

        public void Delete()
        {
        }

        public void RefreshView(object data)
        {
            // Clears the action groups keyed to this view's type, using the main window's command
            // bindings; the data argument is ignored.
            mainWindow.Actions.Items.ClearGroups(
                mainWindow.CommandBindings, this.GetType());
        }

        public string Title
        {
            get
            {
                // The title lives only in the label's content, so getting it returns whatever the
                // label currently shows.
                return (string)TitleLabel.Content;
            }
            set
            {
                TitleLabel.Content = value;
            }
        }

        #endregion
    }
}
