/*
 * Shows the start page of a settings group in the main window. SettingsTreeNodeData pairs a
 * settings node type with the view shown for it. The page implements IView with empty Activate,
 * Deactivate and Delete methods. RefreshView only clears the main window's action groups and the
 * command bindings owned by this page's type name. Title reads and writes TitleLabel's content.
 */
namespace WFSManagementUI
{
    using System.Windows;
    using System.Windows.Controls;

    public class SettingsTreeNodeData
    {
        public SettingsTreeNodeData(SettingsNodeType nodeType)
        {
            NodeType = nodeType;
        }
        public IView View
        {
            get;
            set;
        }
        public SettingsNodeType NodeType
        {
            get;
            set;
        }
    }

    public partial class SettingsGroupStartPage : UserControl, IView
    {
        #region Private Members
        private MainWindowClass mainWindow;
        #endregion

        #region Constructors
        public SettingsGroupStartPage(MainWindowClass mainWindow)
        {
            InitializeComponent();
            this.mainWindow = mainWindow;
        }
        #endregion

        #region Public Methods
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
            // The page contributes no actions, so refreshing it just removes the groups and
            // command bindings left by the previous view.
            mainWindow.Actions.Items.ClearGroups(mainWindow.CommandBindings, this.GetType());
        }
        #endregion

        #region Public Properties
        public string Title
        {
            get 
            { 
                // The cast assumes the label's content is a string; other content would throw
                // InvalidCastException.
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
