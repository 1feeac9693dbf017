/*
 * Modal picker that shows the server categories and servers from the workflow store as a tree and
 * returns the one server the user chooses. When the window loads, it builds a made-up root
 * category and binds it as the tree's only top item; ServerTreeNode produces the children as the
 * tree asks for them. The OK button is enabled only while a server node is selected. OK, or a
 * double-click on a server, stores that server in SelectedServer and closes the window with a true
 * dialog result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using DAL;


namespace WFSManagementUI
{
    public partial class ServerBrowser : Window
    {
        //Root node
        private ServerTreeNode rootNode;

        //Nodes to build the tree from
        List<ServerTreeNode> bindingList;

        //Server categories and servers
        List<ServerCategory> serverCategories;
        List<Server> servers;

        //Main Window
        MainWindowClass mainWindow;

        //Server
        private Server selectedServer;

        //Caches to hold the data when lazy loading
        private Dictionary<string, object> serverViewCache = new Dictionary<string, object>();
        /// <summary>
        /// These two caches are created once here and handed to the root node, which passes the
        /// same instances to every child it builds, so all nodes of this tree share them.
        /// </summary>
        private Dictionary<int, object> categoryViewCache = new Dictionary<int, object>();

        //Constructor
        public ServerBrowser(MainWindowClass mainWindow)
        {
            this.mainWindow = mainWindow;
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(ServerBrowser_Loaded);
        }

        //Server browser loaded
        private void ServerBrowser_Loaded(object sender, RoutedEventArgs e)
        {
            //Get server categories and servers
            serverCategories = this.mainWindow.WorkflowStore.ServerCategories;
            servers = this.mainWindow.WorkflowStore.Servers;

            // The root wraps a category made here rather than one from the store. Its ID of 0
            // makes its children the categories with ParentID 0 and the servers with CategoryID 0.
            rootNode = new ServerTreeNode(    new ServerCategory()
                {
                    ID = 0,
                    ParentID = -1,
                    Name = WFSManagementUI.Properties.Resources.Servers                
                    }, serverCategories, servers, null, serverViewCache, categoryViewCache);

            bindingList = new List<ServerTreeNode>();
            bindingList.Add(rootNode);

            //Set the hierarchy and item templates
            this.ServerTree.ItemTemplate = (HierarchicalDataTemplate)this.FindResource("CategoryTemplate");
            this.ServerTree.ItemsSource = bindingList;

            //Expand the root node
            rootNode.Expanded = true;

            //Select the root node and expand the tree
            string rootNodePath = rootNode.FullPath;
            // The root has no parent, so its full path is just its own name; selecting it by that
            // path gives the tree an initial selection before everything is expanded.
            TreeViewHelper.SetSelectedItem(this.ServerTree, rootNodePath);
            TreeViewHelper.ExpandAll(this.ServerTree); 

        }

        //Selected item changed
        private void SelectedItemChanged(object sender, RoutedEventArgs e)
        {
            ServerTreeNode node = (ServerTreeNode)this.ServerTree.SelectedItem;
            if (node.IsServer)
            {
                OK.IsEnabled = true;
            }
            else
            {
                OK.IsEnabled = false;
            }
        }

        //Selected Server
        public Server SelectedServer
        {
            get { return selectedServer; }
        }

        //OK clicked
        private void OnOK(object sender, RoutedEventArgs e)
        {
            if (this.ServerTree.SelectedItem != null)
            {
                ServerTreeNode servNode = (ServerTreeNode)this.ServerTree.SelectedItem;
                this.selectedServer = servNode.Server;
                this.DialogResult = true;
                this.Close();
            }
        }

        //Cancel clicked
        private void OnCancel(object sender, RoutedEventArgs e)
        {
            // Closing without setting DialogResult leaves SelectedServer null.
            this.Close();
        }

        //Double click
        private void OnDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.ServerTree.SelectedItem != null)
            {
                ServerTreeNode servNode = (ServerTreeNode)this.ServerTree.SelectedItem;
                if (servNode.IsServer)
                {
                    this.selectedServer = servNode.Server;
                    this.DialogResult = true;
                    this.Close();
                }
            }
        }
    }
}
