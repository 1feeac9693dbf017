/*
 * Runs a three-page wizard for adding or removing security role assignments on a set of servers.
 * The constructor sets the title for the mode, adds the user selection, role selection and status
 * pages to the WizardManager taken from the window's resources, and starts at the first page. On
 * Loaded, the given tree nodes are flattened into a server list, and the window closes with an
 * error if that list is empty. The chosen roles and users are exposed as live lists, and the Next
 * and Back buttons hand off to the manager.
 */
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using WFSManagementUI.Properties;
using UIHelper;
using Editors = Obrotro.WorkflowStudio.CustomActivities.Editors;

namespace WFSManagementUI
{
    /// <summary>
    /// Interaction logic for SecurityRoleWizard.xaml
    /// </summary>
    public partial class SecurityRoleWizard : Window
    {
        private bool isAddMode;
        /// <summary>
        /// Both selection lists are returned by their properties without copying, so anything added
        /// through them changes the wizard's own state.
        /// </summary>
        private List<string> selectedRoles = new List<string>();
        private List<Editors.ADObject> selectedUsers = new List<Editors.ADObject>();
        private WizardManager wizardManager;
        private MainWindowClass mainWindow;
        /// <summary>
        /// Tree nodes as passed in. Each node is either a server or a category holding further
        /// nodes.
        /// </summary>
        private List<ServerTreeNode> serverNodes;
        private List<DAL.Server> servers;

        public SecurityRoleWizard(MainWindowClass mainWindow, List<ServerTreeNode> serverNodes, bool isAddMode)
        {
            InitializeComponent();
            this.mainWindow = mainWindow;
            this.serverNodes = serverNodes;
            this.isAddMode = isAddMode;
            wizardManager = (WizardManager)this.FindResource("presentation");
            wizardManager.Initialize(this.WizardFrame, this);
            // Each navigation copies the new page's title into the subtitle.
            this.WizardFrame.Navigated += new System.Windows.Navigation.NavigatedEventHandler(WizardFrame_Navigated);


            if (isAddMode)
            {
                WizardTitle.Text = WFSManagementUI.Properties.Resources.AddRoleAssignmentsMessage;
            }
            else
            {
                WizardTitle.Text = WFSManagementUI.Properties.Resources.RemoveRoleAssignmentsMessage;
            }

            wizardManager.Pages.Add("SecurityRoleUserSelectionPage.xaml");
            wizardManager.Pages.Add("SecurityRolesSelectionPage.xaml");
            wizardManager.Pages.Add("SecurityRolesStatusPage.xaml");
            // The order of the pages above is the order of the wizard's steps: users, then roles,
            // then status.
            wizardManager.CurrentIndex = 0;

            Loaded += new RoutedEventHandler(SecurityRoleWizard_Loaded);
        }

        void SecurityRoleWizard_Loaded(object sender, RoutedEventArgs e)
        {
            PopulateServers();

            // PopulateServers, called just above, always builds servers, so it is non-null here.
            if (servers.Count == 0)
            {
                MessageBox.Show(WFSManagementUI.Properties.Resources.NoServersSelected, WFSManagementUI.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
                this.Close();
            }
        }

        public bool IsAddMode
        {
            get
            {
                return isAddMode;
            }
        }

        public List<string> SelectedRoles
        {
            get
            {
                return selectedRoles;
            }
        }

        public List<Editors.ADObject> SelectedUsers
        {
            get
            {
                return selectedUsers;
            }
        }

        public MainWindowClass MainWindow
        {
            get
            {
                return mainWindow;
            }
        }

        public List<DAL.Server> Servers
        {
            get
            {
                return servers;
            }
        }

        /// <summary>
        /// Walks a category depth-first, adding servers in tree order and descending into nested
        /// categories. There is no duplicate check, so a server reached twice is listed twice.
        /// </summary>
        private void EnumerateServerCategoryHelper(ServerTreeNode category)
        {
            foreach (ServerTreeNode node in category.SubNodes)
            {
                if (node.IsServer)
                {
                    servers.Add(node.Server);
                }
                else
                {
                    EnumerateServerCategoryHelper(node);
                }
            }
        }

        private void PopulateServers()
        {
            // Rebuilt from scratch on each call, so a second call does not append to the older
            // list.
            servers = new List<DAL.Server>();
            foreach (ServerTreeNode node in serverNodes)
            {
                if (node.IsServer)
                {
                    servers.Add(node.Server);
                }
                else
                {
                    EnumerateServerCategoryHelper(node);
                }
            }
        }

        void WizardFrame_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            // A direct cast, so content that is not a Page throws. Only null content is skipped.
            System.Windows.Controls.Page page = (System.Windows.Controls.Page)e.Content;
            if (page != null)
            {
                this.SubTitle.Text = page.Title;
            }
        }

        #region Button events

        private void OnNextButtonClick(object sender, RoutedEventArgs e)
        {
            if (wizardManager != null)
            {
                wizardManager.GoNext();
            }
        }

        private void OnBackButtonClick(object sender, RoutedEventArgs e)
        {
            if (wizardManager != null)
            {
                wizardManager.GoBack();
            }
        }

        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            // Cancel reports false to the caller, while Finish below closes without setting
            // DialogResult.
            this.DialogResult = false;
            this.Close();
        }

        private void OnFinishButtonClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #endregion
    }
}
