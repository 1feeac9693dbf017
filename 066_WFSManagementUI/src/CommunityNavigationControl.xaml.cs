/*
 * Builds and runs a WPF navigation pane of community pages and feeds. RefreshTree fills the tree
 * once with a root node and four child nodes. Each node is tagged with a CommunityFolderNode
 * holding its title, address and feed flag. Selecting a node, or right-clicking it (which selects
 * it), calls UpdateView. UpdateView creates the node's view on first use, caches it on the tag,
 * hands it to the main window and loads the address. ActivateGroup must fill the tree before
 * UpdateView runs with no selection, and SetExpansionState swaps the tree for a collapsed sidebar.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WFSManagementUI.Properties;
using System.Windows.Media;



namespace WFSManagementUI
{
    public partial class CommunityNavigationControl : UserControl, INavigation
    {
        /// <summary>
        /// The execute handler calls RefreshTree, which returns at once when the tree already has
        /// items, so after the first fill this command changes nothing.
        /// </summary>
        public static RoutedUICommand RefreshCategoryCommand = new RoutedUICommand(WFSManagementUI.Properties.Resources.Refresh,
                                                                                 "RefreshCategoryCommand", typeof(WorkflowsGroupNavigationControl));

        private MainWindowClass mainWindow;
        /// <summary>
        /// Set after the first RefreshTree in ActivateGroup so later activations skip building the
        /// tree and only update the view.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// Backing delegate for the SelectedItemChanged event below, whose add and remove write
        /// straight to it; nothing in this class invokes it.
        /// </summary>
        private SelectedItemChanged selectedItemChanged;
        public event SelectedItemChanged SelectedItemChanged { add { selectedItemChanged += value; } remove { selectedItemChanged -= value; } }

        public CommunityNavigationControl(MainWindowClass mainWindow)
        {
            InitializeComponent();
            this.mainWindow = mainWindow;
            Loaded += CommunityNavControl_Loaded;
            StoreTree.SelectedItemChanged += StoreTree_SelectedItemChanged;
            StoreTree.MouseDown += StoreTree_MouseDown; 

            navSideBar.navigationPaneButton.Click += navigationPaneButton_Click;
        }

        /// <summary>
        /// Starts with the element itself and climbs visual parents until it finds a TreeViewItem.
        /// Returns null when the element is null or no ancestor is a TreeViewItem, and also when a
        /// parent is not a UIElement, because the cast then yields null.
        /// </summary>
        private static TreeViewItem GetNearestContainer(UIElement element)
        {
            // Walk up the element tree to the nearest tree view item.
            TreeViewItem container = element as TreeViewItem;
            while ((container == null) && (element != null))
            {
                element = VisualTreeHelper.GetParent(element) as UIElement;
                container = element as TreeViewItem;
            }
            return container;
        }

        /// <summary>
        /// Right-click first selects the item under the pointer, so SelectedItemChanged fires and
        /// the view follows the clicked node before any context action.
        /// </summary>
        private void StoreTree_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.RightButton == MouseButtonState.Pressed)
            {
                TreeViewItem treeViewItem = GetNearestContainer(e.Source as UIElement);
                if (treeViewItem != null)
                    treeViewItem.IsSelected = true;
            }
        }

        /// <summary>
        /// Builds a header of an optional 16x16 icon followed by the text. With a null iconName the
        /// panel keeps its default vertical orientation and holds only the text.
        /// </summary>
        private static TreeViewItem CreateTreeViewItem (
            string header, string iconName)
        {
            TreeViewItem tvi = new TreeViewItem();
            StackPanel sp = new StackPanel();
            string fileName;

            if (iconName != null)
            {
                sp.Orientation = Orientation.Horizontal;

                // Define the Image element
                fileName = "pack://application:,,,/Images/" + iconName;
                Image img = new Image();
                img.Width = 16;
                img.Height = 16;
                img.Source = new BitmapImage(new Uri(fileName));
                sp.Children.Add(img);
            }

            TextBlock tb = new TextBlock();

            //Line below required to have more margin between the icon and text
            DependencyPropertyDescriptor prop9 = DependencyPropertyDescriptor.FromProperty(
                    TextBlock.MarginProperty, typeof(TextBlock));
            prop9.SetValue(tb, new Thickness(2, 0, 0, 0));

            tb.Text = header;
            sp.Children.Add(tb);

            tvi.Header = sp;

            return tvi;
        }

        private void CommunityNavControl_Loaded(object sender, RoutedEventArgs e)
        {
        }


        // ***************** COMMAND HANDLING BEGIN ************************
        private void RefreshCategoryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }


        private void RefreshCategoryCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            RefreshTree();
        }


        private void navigationPaneButton_Click(object sender, RoutedEventArgs e)
        {
            this.mainWindow.ExpandNavigationPane();
        }

        private void StoreTree_SelectedItemChanged(object sender, RoutedEventArgs e)
        {
            UpdateView();
        }

        private void OnItemSelected(object sender, RoutedEventArgs e)
        {
        }

        public void Refresh()
        {
        }

        private void UpdateView()
        {
            // Every item in the tree is added as a TreeViewItem, so this cast holds for any
            // selection.
            TreeViewItem item = ((TreeViewItem)StoreTree.SelectedItem);
            if (item == null)
            {
                // With nothing selected the first root item is used. This throws on an empty tree,
                // so RefreshTree must have run first, as ActivateGroup ensures.
                item = (TreeViewItem)StoreTree.Items[0];
            }

            // Items without a tag show nothing; every node built in RefreshTree has one.
            if (item.Tag != null)
            {
                IView cP = null;
                CommunityFolderNode selectedTag = (CommunityFolderNode)item.Tag;
                // Each node gets its own view the first time it is shown. The view is cached on
                // the tag, so returning to a node reuses the same page instead of building a new
                // one.
                if (selectedTag.View == null)
                {
                    if (selectedTag.IsRssNode)
                    {
                        cP = new CommunityRssPage(mainWindow);
                        selectedTag.View = cP;
                    }
                    else
                    {
                        cP = new CommunityWebPage(mainWindow);
                        selectedTag.View = cP;
                    }
                }
                else
                {
                    cP = selectedTag.View;
                }
                // The title is copied from the tag on every selection.
                cP.Title = selectedTag.Title;
                // The view is put into the results area before it is refreshed.
                mainWindow.SetResultsView((UIElement)cP);
                if (selectedTag.IsRssNode)
                {   
                    // Feed views receive the whole tag, while web views receive only the address
                    // string. For example, the Articles node goes to
                    // CommunityRssPage.RefreshView(tag2), and the root node goes to
                    // CommunityWebPage.RefreshView with its Site.
                    cP.RefreshView(selectedTag);
                }
                else
                {
                    cP.RefreshView(selectedTag.Site);
                }
            }
        }

        public void SelectItem(object itemData)
        {
        }
        // ***************** COMMAND HANDLING END ************************

        public void ActivateGroup()
        {
            // Only the first activation builds the tree.
            if (!initialized)
            {
                RefreshTree();
                initialized = true;
            }

            // Runs on every activation so the results area shows this pane's selected node.
            UpdateView();
        }

        public void DeactivateGroup()
        {
        }

        /// <summary>
        /// Expanded shows the tree and hides the sidebar, and collapsed does the reverse. Hidden
        /// keeps the layout space, unlike Collapsed.
        /// </summary>
        public void SetExpansionState(bool expanded)
        {
            if (expanded)
            {
                SidebarControl.Visibility = Visibility.Hidden;
                StoreTree.Visibility = Visibility.Visible;
            }
            else
            {
                SidebarControl.Visibility = Visibility.Visible;
                StoreTree.Visibility = Visibility.Hidden;
            }
        }

        public void RefreshTree()
        {
            // This guard runs the method once per control: after the first fill, every call
            // returns without rebuilding or reselecting.
            if (StoreTree.Items.Count > 0)
                return;

            // The root is a web node, so it opens as a web page rather than a feed.
            TreeViewItem tvi0 = CreateTreeViewItem(WFSManagementUI.Properties.Resources.ObrotroCommunity, "CommunitySpace16.png");
            tvi0.IsExpanded = true;

            CommunityFolderNode tTag = new CommunityFolderNode();
            tTag.Title = WFSManagementUI.Properties.Resources.ObrotroCommunity;
            tTag.Site = "http://community.example/cdn/wf";
            tTag.IsRssNode = false;

            tvi0.Tag = tTag;
            tvi0.ToolTip = WFSManagementUI.Properties.Resources.ObrotroCommunity;
            StoreTree.Items.Add(tvi0);
          
            // The four children are feed nodes. Each has a 3-unit top margin to space it from the
            // item above.
            TreeViewItem tvi1 = CreateTreeViewItem(WFSManagementUI.Properties.Resources.ActivityLibraries, "000_WFS_ActiveLibraries_h32bit_16.png");
            
            CommunityFolderNode tag1 = new CommunityFolderNode();
            tag1.Title = WFSManagementUI.Properties.Resources.ActivityLibraries;
            tag1.IsRssNode = true;
            tag1.Site = "http://community.example/createrssfeed.action?types=page&sort=modified&spaces=wf&labelString=activity&rssType=rss2&maxResults=10000&timeSpan=1825&showDiff=false&publicFeed=true&title=Activity";

            tvi1.Tag = tag1;
            tvi1.Margin = new System.Windows.Thickness(0, 3, 0, 0);
            tvi1.ToolTip = WFSManagementUI.Properties.Resources.ActivityLibraries;
            tvi0.Items.Add(tvi1);

            TreeViewItem tvi2 = CreateTreeViewItem(WFSManagementUI.Properties.Resources.Articles, "005_GALRETIANotepad_h32bit_16.png");
            
            CommunityFolderNode tag2 = new CommunityFolderNode();
            tag2.Title = WFSManagementUI.Properties.Resources.Articles;
            tag2.IsRssNode = true;
            tag2.Site = "http://community.example/createrssfeed.action?types=page&sort=modified&spaces=wf&labelString=articles&rssType=rss2&maxResults=10000&timeSpan=1825&showDiff=false&publicFeed=true&title=Articles";

            tvi2.Tag = tag2;
            tvi2.Margin = new System.Windows.Thickness(0, 3, 0, 0);
            tvi2.ToolTip = WFSManagementUI.Properties.Resources.Articles;
            tvi0.Items.Add(tvi2);

            TreeViewItem tvi3 = CreateTreeViewItem(WFSManagementUI.Properties.Resources.Blog, "Blog.ico");
           
            CommunityFolderNode tag3 = new CommunityFolderNode();
            // This node's header reads Blog, but its view title and tooltip use the
            // RecentBlogPosts resource.
            tag3.Title = WFSManagementUI.Properties.Resources.RecentBlogPosts;
            tag3.IsRssNode = true;
            tag3.Site = "http://community.example/createrssfeed.action?types=blogpost&sort=modified&showContent=true&labelString=workflow-studio&rssType=rss2&maxResults=10000&timeSpan=1825&showDiff=false&publicFeed=true&title=Blog";

            tvi3.Tag = tag3;
            tvi3.Margin = new System.Windows.Thickness(0, 3, 0, 0);
            tvi3.ToolTip = WFSManagementUI.Properties.Resources.RecentBlogPosts;
            tvi0.Items.Add(tvi3);

            TreeViewItem tvi4 = CreateTreeViewItem(WFSManagementUI.Properties.Resources.Workflows, "WorkflowFeed.ico");
           
            CommunityFolderNode tag4 = new CommunityFolderNode();
            tag4.Title = WFSManagementUI.Properties.Resources.Workflows;
            tag4.IsRssNode = true;
            tag4.Site = "http://community.example/createrssfeed.action?types=page&sort=modified&spaces=wf&labelString=workflows&rssType=rss2&maxResults=10000&timeSpan=1825&showDiff=false&publicFeed=true&title=Workflows";

            tvi4.Tag = tag4;
            tvi4.Margin = new System.Windows.Thickness(0, 3, 0, 0);
            tvi4.ToolTip = WFSManagementUI.Properties.Resources.Workflows;
            tvi0.Items.Add(tvi4);

            tvi0.IsExpanded = true;
            // Selecting the root raises SelectedItemChanged, which runs UpdateView and shows the
            // root's web page. Focus then moves keyboard input into the tree.
            tvi0.IsSelected = true;
            tvi0.Focus();
        }
    }
}
