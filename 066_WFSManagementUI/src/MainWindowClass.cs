namespace WFSManagementUI
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Controls;
    using UIHelper;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;
    using System.ComponentModel;
    using Obrotro.WorkflowStudio.Cmdlets;
    using Microsoft.Win32;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.Helpers;
    using DAL;
    using WFSDesigner;
    using WFSDesignerLibrary;

    /// <summary>
    /// Interaction logic for MainWindowClass.xaml
    /// </summary>
    public partial class MainWindowClass : Window, IMUIInterface
    {
        #region Private member variables.

        private ServerTreeHelpers serverTreeHelpers;
        private readonly List<Window> listJobInspectionWindows = new List<Window>();
        private readonly List<Window> listDuiWindows = new List<Window>();

        private WFSMode wfsMode = WFSMode.Single;
        private WFStoreDB wfStore;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindowClass"/> class.
        /// Constructor for main window
        /// </summary>
        /// <param name="wfStore">wfstore connection passed from datasource window</param> 
        public MainWindowClass(WFStoreDB wfStore)
        {
            this.InitializeComponent();
            this.WorkflowStore = wfStore;

            this.serverTreeHelpers = new ServerTreeHelpers(this);
            
            // wfStore must not be null; its DataSource and Database fill the two placeholders of
            // the title resource.
            string tempTitle = String.Format(CultureInfo.InvariantCulture, Properties.Resources.WindowTitle, this.WorkflowStore.DataSource, this.WorkflowStore.Database);
            this.Title = tempTitle;

            // FB698 -- determine wf mode based on wfs server version
            Runtime runtimeHelper = new Runtime();
            // The runtime's mode is only the fallback for Mode; the MULTI application property can
            // still override it.
            this.wfsMode = runtimeHelper.WFSMode;

            this.InitializeGroups();
            this.SubscribeToEvents();
        }

        #endregion

        #region UI event handlers

        /// <summary>
        /// Handles the mainwindow close menu item
        /// </summary>
        /// <param name="sender">UI object causing the event</param> 
        /// <param name="e">Event arguments object</param> 
        private void Exit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Handles the Go, community menu item
        /// </summary>
        /// <param name="sender">UI object causing the event</param> 
        /// <param name="e">Event arguments object</param> 
        private void GoCommunity_Click(object sender, RoutedEventArgs e)
        {
            // Indices 0 to 3 follow the order of the groups added in InitializeGroups: Community,
            // Workflows, Jobs, Security. Reordering there changes what each Go menu item opens.
            OutlookBar.SelectGroup(0);
        }

        /// <summary>
        /// Handles the Go, design menu item
        /// </summary>
        /// <param name="sender">UI object causing the event</param> 
        /// <param name="e">Event arguments object</param> 
        private void GoDesign_Click(object sender, RoutedEventArgs e)
        {
            OutlookBar.SelectGroup(1);
        }

        /// <summary>
        /// Handles the Go, management menu item
        /// </summary>
        /// <param name="sender">UI object causing the event</param> 
        /// <param name="e">Event arguments object</param> 
        private void GoManagement_Click(object sender, RoutedEventArgs e)
        {
            OutlookBar.SelectGroup(2);
        }

        /// <summary>
        /// Handles the Go, settings menu item
        /// </summary>
        /// <param name="sender">UI object causing the event</param> 
        /// <param name="e">Event arguments object</param> 
        private void GoSettings_Click(object sender, RoutedEventArgs e)
        {
            OutlookBar.SelectGroup(3);
        }

        /// <summary>
        /// Enables the help command
        /// </summary>
        /// <param name="sender">UI object causing the event</param> 
        /// <param name="e">Event arguments object</param> 
        private void HelpCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Event handler to open the product documentation. 
        /// </summary>
        /// <param name="sender">UI object causing the event</param> 
        /// <param name="e">Event arguments object</param> 
        private void HelpCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // CodeBase looks like E:/ws1/WebStudio/Dev/trunk/source/WFS/Tests/bin/Debug/WFS.EXE for binaries
                string tempPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                // Path.GetDirectoryName keeps the scheme from the CodeBase URI, so the directory
                // comes back as e.g. "file:\C:\App". Dropping six characters leaves "C:\App",
                // which is rebuilt as a file URL. Any failure, including a path shorter than six
                // characters, ends in the empty catch.
                string converted = tempPath.Remove(0, 6);
                string helpFile = String.Format(CultureInfo.InvariantCulture, "file://{0}/Documentation/Help/UserGuide/default.htm", converted);

                Process tempProcess = new Process();
                tempProcess.StartInfo.FileName = helpFile;
                tempProcess.Start();
            }
            catch
            {
                // Even if opening the URI fails we shouldn't get a crash - so design doesn't opens with an unhandled exception dialog if opening the help file didn't work
            }
        }

        /// <summary>
        /// Handles the mainwindow about menu item
        /// </summary>
        /// <param name="sender">UI object causing the event</param>
        /// <param name="e">Event arguments object</param>
        private void HelpAboutWindow_Click(object sender, RoutedEventArgs e)
        {
            AboutWindow aboutWindow = new AboutWindow();
            aboutWindow.Owner = this;
            aboutWindow.ShowDialog();
        }

        /// <summary>
        /// Enables the new workflow/project command
        /// </summary>
        /// <param name="sender">UI object causing the event</param> 
        /// <param name="e">Event arguments object</param> 
        private void NewWorkflowProjectCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Command to create a new workflow project
        /// </summary>
        /// <param name="sender">UI object causing the event</param> 
        /// <param name="e">Event arguments object</param> 
        private void NewWorkflowProjectCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Set cursor to waiting.
            System.Windows.Input.Cursor oldCursor = Cursor;
            // The previous cursor is kept and restored in finally, even if the prompt throws.
            Cursor = Cursors.Wait;
            try
            {
                string projectLoc = String.Empty;
                // New workflows are offered the user's Documents folder as their default location.
                projectLoc = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                NewWorkflowPrompt promptWindow = new NewWorkflowPrompt(projectLoc);
                promptWindow.Owner = this;
                promptWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                if (promptWindow.ShowDialog() == true)
                {
                    string workflowdir = System.IO.Path.Combine(promptWindow.WorkflowLocation, promptWindow.WorkflowName);
                    try
                    {
                        // The workflow folder is created before the designer model is built. Any
                        // failure from here until the designer is shown is reported as a directory
                        // creation error.
                        System.IO.Directory.CreateDirectory(workflowdir);

                        string filePath;
                        Controller controller = new Controller(new Model());
                        controller.NewWorkflow(promptWindow.WorkflowLocation, promptWindow.WorkflowName, promptWindow.WorkflowLanguage, promptWindow.WorkflowCode, promptWindow.WorkflowType, Globals.AppConfiguration);
                        filePath = System.IO.Path.Combine(controller.Model.Project.ProjectDirectory, controller.Model.Project.ProjectFile);
                        controller.Show(filePath, null, DesignerViewMode.Modal);
                    }
                    catch (Exception dirExc)
                    {
                        MessageBox.Show(Properties.Resources.DirectoryCreationError + Environment.NewLine + dirExc.Message, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            finally
            {
                // Reset the cursor to normal
                Cursor = oldCursor;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Command to create a new workflow project
        /// </summary>
        public static RoutedUICommand NewWorkflowProjectCommand = new RoutedUICommand(Properties.Resources.NewWorkflowProject, "NewWorkflowProjectCommand", typeof(MainWindowClass));

        /// <summary>
        /// Command to open the product documentation
        /// </summary>
        public static RoutedUICommand HelpCommand = new RoutedUICommand(Properties.Resources.Help, "HelpCommand", typeof(MainWindowClass));

        public WFSMode Mode
        {
            get
            {
                // Any non-empty value stored under "MULTI" forces multi mode, overriding the mode
                // read from the runtime in the constructor.
                string jobsMode = System.Windows.Application.Current.Properties["MULTI"].ToString();
                if (jobsMode.Length > 0)
                {
                    return WFSMode.Multi;
                }

                return this.wfsMode;
            }
        }

        /// <summary>
        /// Gets the windows opened by designer
        /// </summary>
        public List<Window> ListDuiWindows
        {
            get { return this.listDuiWindows; }
        }

        /// <summary>
        /// Gets the job inspection windows opened by outlook bar
        /// </summary>
        public List<Window> ListJobInpectionWindows
        {
            get { return this.listJobInspectionWindows; }
        }

        /// <summary>
        /// Gets the wfstore database reference for use in other controls
        /// </summary>
        public WFStoreDB WorkflowStore
        {
            get { return this.wfStore; }
            set { this.wfStore = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the actions pane is visible
        /// </summary>
        public static readonly DependencyProperty IsActionPaneVisibleProperty =
          DependencyProperty.Register("IsActionPaneVisible", typeof(bool), typeof(MainWindowClass));

        public StackedItemControl Actions
        {
            get { return this.ActionsControl; }
        }

        #endregion

        private void RestoreSettings()
        {
            try
            {
                Globals.InitializeConfig();
                Configuration config = Globals.LocalConfiguration;
                UserInfoConfigurationSection section = config.GetSection("UserSettings/UserAppSettings") as UserInfoConfigurationSection;
                if (section != null)
                {
                    if (!section.ActionPaneVisible)
                    {
                        this.CloseActionPane();
                    }
                    else
                    {
                        this.OpenActionPane();
                    }

                    // A group must be selected before the collapse below, because
                    // OutlookBar_Collapse reads the selected group's navigation control. The
                    // Workflows group is always the starting group, whatever was saved.
                    this.OutlookBar.SelectGroup(EnumGroup.Design);

                    if (section.NavPaneCollapsed)
                    {
                        // Shrinks the column first, then marks the bar collapsed and switches it
                        // into collapsed display.
                        this.OutlookBar_Collapse(null, new System.EventArgs());
                        this.OutlookBar.IsCollapsed = true;
                        this.OutlookBar.SetCollapsedMode(false);
                    }
                }
            }
            catch
            {
                // just show the defaults
                this.OutlookBar.SelectGroup(EnumGroup.Design);
            }
        }

        /// <summary>
        /// Restores the window system state
        /// </summary>
        private void RestoreWindowState()
        {
            try
            {
                Globals.InitializeConfig();
                Configuration config = Globals.LocalConfiguration;
                UserInfoConfigurationSection section = config.GetSection("UserSettings/UserAppSettings") as UserInfoConfigurationSection;
                if (section != null)
                {
                    WindowsPlacementData windowsPlacement = section.WindowsPlacement;
                    if (windowsPlacement != null)
                    {
                        WINDOWPLACEMENT oPlacement = windowsPlacement.WindowsPlacement;
                        // SetWindowPlacement needs length set to the structure size. Flags are
                        // zeroed so no saved flag is reapplied.
                        oPlacement.length = Marshal.SizeOf(typeof(WINDOWPLACEMENT));
                        oPlacement.flags = 0;
                        // A saved show state of 2 is restored as 1; every other value is used as
                        // saved.
                        oPlacement.showCmd = oPlacement.showCmd == 2 ? 1 : oPlacement.showCmd;
                        IntPtr handle = new WindowInteropHelper(this).Handle;
                        // if there is no location saved show defaults, otherwise restore saved location
                        if (oPlacement.normalPosition.Right > 0 || oPlacement.normalPosition.Bottom > 0)
                        {
                            // An all-zero normal rectangle means no placement was ever stored, so
                            // the window keeps its default position and size. The handle exists
                            // here because this runs from Loaded.
                            WindowsPlacementData.SetWindowPlacement(handle, ref oPlacement);
                        }
                    }
                }
            }
            catch
            {
                // just show the defaults
            }
        }

        /// <summary>
        /// Initializes the groups and nodes for the outlook bar.
        /// </summary>
        private void InitializeGroups()
        {
            // Initialize the community group
            Group group = new Group(EnumGroup.Community, Properties.Resources.Community, @"images\Community32.png", @"images\Community32.png");
            // The Go menu selects groups by position, so the order of these AddGroup calls must
            // stay in step with its items.
            group.NavigationControl = new CommunityNavigationControl(this);
            this.OutlookBar.AddGroup(group);

            // Initialize the design group
            group = new Group(EnumGroup.Design, Properties.Resources.Workflows, @"images\Workflow32.png", @"images\Workflow.ico");
            group.NavigationControl = new WorkflowsGroupNavigationControl(this);
            this.OutlookBar.AddGroup(group);

            // Initialize the management group.
            group = new Group(EnumGroup.Manage, Properties.Resources.Jobs, @"images\Jobs32.png", @"images\Jobs.ico");
            group.NavigationControl = new ManagementGroupNavigationControl(this);
            this.OutlookBar.AddGroup(group);

            // Initialize the settings group.
            group = new Group(EnumGroup.Settings, Properties.Resources.Security, @"images\Security32.png", @"images\Security.ico");
            group.NavigationControl = new SettingsGroupNavigationControl(this);
            this.OutlookBar.AddGroup(group);
        }

        /// <summary>
        /// Subscribes to the outlook bar events
        /// </summary>
        private void SubscribeToEvents()
        {
            this.OutlookBar.Collapse += new System.EventHandler(this.OutlookBar_Collapse);
            this.OutlookBar.Expand += new System.EventHandler(this.OutlookBar_Expand);
            this.OutlookBar.SelectedGroupChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OutlookBar_SelectedGroupChanged);
            this.OutlookBar.GroupDeactivated += new System.Windows.Controls.SelectionChangedEventHandler(this.OutlookBar_GroupDeActivated);
            this.ActionsControl.Closed += new System.EventHandler(this.ActionsControl_Closed);
        }

        /// <summary>
        /// Removes and deactivates the center pane view
        /// </summary>
        public void DeactivateView()
        {
            // Only the first child of CenterPanel is treated as the view. Content that is not an
            // IView is not deactivated.
            if (this.CenterPanel.Children.Count > 0 && this.CenterPanel.Children[0] is IView)
            {
                IView tempView = (IView)this.CenterPanel.Children[0];
                tempView.Deactivate();
            }
        }

        /// <summary>
        /// Sets the visible region of the window
        /// </summary>
        /// <param name="resultsControl">The result control to set the view to</param> 
        public void SetResultsView(UIElement resultsControl)
        {
            // A null control leaves the current view in place. The old view is deactivated before
            // it is removed, and the new one is activated only after insertion.
            if (resultsControl != null)
            {
                // Remove the current result view
                this.DeactivateView();

                // Get rid of the old results control
                if (this.CenterPanel.Children.Count > 0)
                {
                    this.CenterPanel.Children.RemoveAt(0);
                }

                // Insert the new result control and activate it
                this.CenterPanel.Children.Insert(0, resultsControl);
                if (resultsControl is IView)
                {
                    IView tempView = (IView)resultsControl;
                    tempView.Activate();
                }
            }
        }

        /// <summary>
        /// Closes the actions pane of the mainwindow
        /// </summary>
        public void CloseActionPane()
        {
            this.RightSplitter.IsEnabled = false;
            this.RightSplitter.Visibility = Visibility.Collapsed;
            // MinWidth is dropped to 0 so the column can actually reach a width of 0; with the
            // XAML minimum of 40 it would stay visible.
            this.LayoutColRight.MinWidth = 0;
            this.LayoutColRight.Width = new System.Windows.GridLength(0.0, GridUnitType.Pixel);
            // This dependency property is what MainWindow_Closing saves as ActionPaneVisible.
            this.SetValue(IsActionPaneVisibleProperty, false);
        }

        /// <summary>
        /// Opens the actions pane of the mainwindow
        /// </summary>
        public void OpenActionPane()
        {
            this.RightSplitter.IsEnabled = true;
            this.RightSplitter.Visibility = Visibility.Visible;
            // Restores the XAML defaults of the right column: minimum 40, width 150.
            this.LayoutColRight.MinWidth = 40;
            this.LayoutColRight.Width = new System.Windows.GridLength(150.0, GridUnitType.Pixel);
            this.SetValue(IsActionPaneVisibleProperty, true);
        }

        /// <summary>
        /// Determines if the action pane is visible
        /// </summary>
        public bool IsActionPaneVisible
        {
            get
            {
                // Visibility is read from the splitter, not from IsActionPaneVisibleProperty.
                // CloseActionPane and OpenActionPane always set both together, so the two agree as
                // long as only those methods change them.
                if (this.RightSplitter.IsEnabled == true)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Expands the navigation pane if it's collapsed
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "The expanded pane does not need an argument.")]
        public void ExpandNavigationPane()
        {
            // 140 matches the left column's width in XAML. A selected group is required; with
            // none, reading NavigationControl fails.
            this.LayoutColLeft.Width = new System.Windows.GridLength(140.0, GridUnitType.Pixel);
            Group selectedGroup = this.OutlookBar.SelectedGroup;
            INavigation navigation = (INavigation)selectedGroup.NavigationControl;
            navigation.SetExpansionState(true);
            this.OutlookBar.SetExpandMode(false);
        }

        /// <summary>
        /// Update the deployment store cache with latest jobs
        /// </summary>
        /// <param name="runtimeHelper">used to make calls to the wf runtimes</param>
        /// <param name="server">name of the deployment server</param>
        public void RefreshDeploymentCache(Runtime runtimeHelper, string server)
        {
            string localServer = server;
            // When a runtime is available, its server name replaces the passed name, so the cache
            // is keyed by the first runtime's server.
            if (runtimeHelper.Runtimes.Length > 0)
            {
                GALRETIAWorkflowRuntime galretiaWorkflowRuntime = (GALRETIAWorkflowRuntime)runtimeHelper.Runtimes.GetValue(0);
                localServer = galretiaWorkflowRuntime.ServerName;
            }

            // A null job list leaves the cache untouched. An empty list still calls the update,
            // with no items.
            List<RuntimeJob> jobs = runtimeHelper.GetJobs(false);
            if (jobs != null)
            {
                // Build the list of deploymentcache
                List<DeploymentCacheItem> deployedJobs = new List<DeploymentCacheItem>();
                foreach (RuntimeJob job in jobs)
                {
                    DeploymentCacheItem deploymentCacheItem = new DeploymentCacheItem(job.FullName, localServer, job.Version);
                    deployedJobs.Add(deploymentCacheItem);
                }

                this.wfStore.UpdateDeploymentCache(localServer, deployedJobs);
            }
        }

        #region Splitter events

        /// <summary>
        /// Automatically collapses the left pane if its width is less than the minimum width specified in the Col definition
        /// </summary>
        /// <param name="sender">UI object causing the event</param> 
        /// <param name="e">Event arguments object</param> 
        private void LeftSplitterDragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            Group selectedGroup = this.OutlookBar.SelectedGroup;
            // With MinWidth 40, a left pane dragged to 40 pixels or less collapses the navigation,
            // and anything wider expands it. The bar is toggled only when its state differs from
            // the target, so repeated drag events do not flip it back and forth.
            if (this.LeftPane.ActualWidth <= this.LayoutColLeft.MinWidth)
            {
                INavigation nav = (INavigation)selectedGroup.NavigationControl;
                nav.SetExpansionState(false);

                if (this.OutlookBar.IsCollapsed == false)
                {
                    this.OutlookBar.ToggleExpandCollapseState(false);
                }
            }
            else if (this.LeftPane.ActualWidth >= this.LayoutColLeft.MinWidth)
            {
                INavigation nav = (INavigation)selectedGroup.NavigationControl;
                nav.SetExpansionState(true);

                if (this.OutlookBar.IsCollapsed == true)
                {
                    this.OutlookBar.ToggleExpandCollapseState(false);
                }
            }
        }

        /// <summary>
        /// Not currently used
        /// </summary>
        /// <param name="sender">UI object causing the event</param> 
        /// <param name="e">Event arguments object</param> 
        private void RightSplitterDragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
        }

        #endregion

        #region Outlook event handlers

        /// <summary>
        /// Handles the deactivation of an outlook group
        /// </summary>
        /// <param name="sender">UI object causing the event</param> 
        /// <param name="e">Event arguments object</param> 
        private void OutlookBar_GroupDeActivated(object sender, SelectionChangedEventArgs e)
        {
            Group selectedGroup = this.OutlookBar.SelectedGroup;

            //// If there is no currently selected group, then we are done...
            if (selectedGroup != null)
            {
                INavigation navigation = (INavigation)selectedGroup.NavigationControl;
                navigation.DeactivateGroup();
            }
        }

        /// <summary>
        /// Handles the selected group change of an outlook group
        /// </summary>
        /// <param name="sender">UI object causing the event</param> 
        /// <param name="e">Event arguments object</param> 
        private void OutlookBar_SelectedGroupChanged(object sender, SelectionChangedEventArgs e)
        {
            // Assumes the event carries at least one added item; an empty AddedItems throws here.
            Group selectedGroup = (Group)e.AddedItems[0];

            if (selectedGroup != null)
            {
                INavigation navigation = (INavigation)selectedGroup.NavigationControl;
                navigation.ActivateGroup();

                if (this.OutlookBar.IsCollapsed == true)
                {
                    navigation.SetExpansionState(false);
                }
                else
                {
                    navigation.SetExpansionState(true);
                }
            }
        }

        /// <summary>
        /// Handles the Expanding of the outlook bar
        /// </summary>
        /// <param name="sender">UI object causing the event</param> 
        /// <param name="e">Event arguments object</param> 
        private void OutlookBar_Expand(object sender, System.EventArgs e)
        {
            this.ExpandNavigationPane();
        }

        /// <summary>
        /// Handles the Collapsing of the outlook bar
        /// </summary>
        /// <param name="sender">UI object causing the event</param> 
        /// <param name="e">Event arguments object</param> 
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "No need to validate sender since we don't use it")]
        private void OutlookBar_Collapse(object sender, System.EventArgs e)
        {
            // Shrinks the left column to its minimum (40 pixels) instead of hiding it, so the
            // collapsed bar stays reachable.
            this.LayoutColLeft.Width = new System.Windows.GridLength(this.LayoutColLeft.MinWidth, GridUnitType.Pixel);
            Group selectedGroup = this.OutlookBar.SelectedGroup;
            INavigation navigation = (INavigation)selectedGroup.NavigationControl;
            navigation.SetExpansionState(false);
        }

        #endregion

        #region Action event handlers

        /// <summary>
        /// Handles the Closing of the actions control
        /// </summary>
        /// <param name="sender">UI object causing the event</param> 
        /// <param name="e">Event arguments object</param> 
        private void ActionsControl_Closed(object sender, System.EventArgs e)
        {
            this.CloseActionPane();
        }

        #endregion

        /// <summary>
        /// Toggles the action pane when user choose the actions pane from View menu
        /// </summary>
        /// <param name="sender">UI object causing the event</param> 
        /// <param name="e">Event arguments object</param> 
        private void ToggleActionPane_Click(object sender, RoutedEventArgs e)
        {
            if (this.IsActionPaneVisible)
            {
                this.CloseActionPane();
            }
            else
            {
                this.OpenActionPane();
            }
        }

        /// <summary>
        /// Activates the database in the UISecurityHelper and the View's data context
        /// </summary>
        /// <param name="sender">UI object causing the event</param> 
        /// <param name="e">Event arguments object</param> 
        private void MainWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Pass the wfstore database datasource to the UISecurityHelper, which is used universally
            Obrotro.WorkflowStudio.Helpers.UISecurityHelper.UISecurityHelper.Instance.WorkflowStore = this.WorkflowStore;

            // The security helper receives the store before RestoreSettings activates a group.
            // Placement is restored before the resolution check so the adjustment sees the
            // restored size.
            this.RestoreWindowState();
            this.RestoreSettings();
            this.AdjustWindowStateToScreenResolution();
            // DisplaySettingsChanged is a static event and holds this window alive until the
            // handler is removed in MainWindow_Closed. There, a new delegate for the same method
            // and target removes this one.
            SystemEvents.DisplaySettingsChanged += new EventHandler(this.SystemEvents_DisplaySettingsChanged);
        }

        /// <summary>
        /// Display Handler. Adjust windows size to fit new screen resolution set by user.
        /// </summary>
        /// <param name="sender">UI object causing the event</param> 
        /// <param name="e">Event arguments object</param> 
        private void SystemEvents_DisplaySettingsChanged(object sender, System.EventArgs e)
        {
            this.AdjustWindowStateToScreenResolution();
        }

        /// <summary>
        /// Adjust windows top and/or left position to fit the new screen resolution.
        /// </summary>
        private void AdjustWindowStateToScreenResolution()
        {
            try
            {
                WindowInteropHelper windowHelper = null;
                System.Windows.Forms.Screen screen = null;

                // Adjust the Designer windows
                foreach (Window designerWindow in this.listDuiWindows)
                {
                    windowHelper = new WindowInteropHelper(designerWindow);
                    screen = System.Windows.Forms.Screen.FromHandle(windowHelper.Handle);
                    // A window at least as tall as its screen's working area is moved to the left
                    // edge and given the full working width. A window at least as wide is moved to
                    // the top and given the full working height. For example, on a 1920x1040
                    // working area a window 1100 tall gets Left 0 and Width 1920.
                    // Screen.FromHandle picks the monitor showing most of the window.
                    if (designerWindow.ActualHeight >= screen.WorkingArea.Height)
                    {
                        designerWindow.Left = 0;
                        designerWindow.Width = screen.WorkingArea.Width;
                    }

                    if (designerWindow.ActualWidth >= screen.WorkingArea.Width)
                    {
                        designerWindow.Top = 0;
                        designerWindow.Height = screen.WorkingArea.Height;
                    }
                }

                // Adjust the management ui window
                windowHelper = new WindowInteropHelper(this);
                screen = System.Windows.Forms.Screen.FromHandle(windowHelper.Handle);
                if (this.ActualHeight >= screen.WorkingArea.Height)
                {
                    this.Left = 0;
                    this.Width = screen.WorkingArea.Width;
                }

                if (this.ActualWidth >= screen.WorkingArea.Width)
                {
                    this.Top = 0;
                    this.Height = screen.WorkingArea.Height;
                }
            }
            catch (Exception exception)
            {
                // System error should not stop UI operation, hence logged and ignored.
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Warning, exception, 8307);
            }
        }

        public ServerTreeHelpers TreeHelpers
        {
            get { return this.serverTreeHelpers; }
        }

        /// <summary>
        /// Closes the main window
        /// </summary>
        /// <param name="sender">UI object causing the event</param> 
        /// <param name="e">Event arguments object</param> 
        private void MainWindow_Closed(object sender, System.EventArgs e)
        {
            SystemEvents.DisplaySettingsChanged -= new EventHandler(this.SystemEvents_DisplaySettingsChanged);

            // Clean temporary directories used for job inspection
            Obrotro.WorkflowStudio.WFSJobInspection.JobInspectionGlobals.CleanUpTempDirectories();
        }

        /// <summary>
        /// Handles the Source Initalized event
        /// </summary>
        /// <param name="e">Event arguments object</param>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
        }

        /// <summary>
        /// Saves the size of the main window, and any windows related to designer closing
        /// </summary>
        /// <param name="sender">UI object causing the event</param> 
        /// <param name="e">Event arguments object</param> 
        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Store only local settings not roaming settings.
                this.DeactivateView();
                Configuration config = Globals.LocalConfiguration;
                UserInfoConfigurationSection section = config.GetSection("UserSettings/UserAppSettings") as UserInfoConfigurationSection;

                // TFS Bug# 411338, close of MGMT UI fails the first time if settings file is not upgraded.
                try
                {
                    // Saves once before any value is changed. If that save throws, the
                    // configuration is reinitialized and the section read again, so the save
                    // further down works on a fresh object.
                    config.Save(ConfigurationSaveMode.Minimal, true);
                }
                catch
                {
                    // Solution, re-initialize to do upgrade on config file and continue.
                    Globals.InitializeConfig();
                    config = Globals.LocalConfiguration;
                    section = config.GetSection("UserSettings/UserAppSettings") as UserInfoConfigurationSection;
                }

                if (section != null)
                {
                    WindowsPlacementData windowsPlacement = section.WindowsPlacement;
                    if (windowsPlacement != null)
                    {
                        WINDOWPLACEMENT oPlacement = new WINDOWPLACEMENT();
                        IntPtr handle = new WindowInteropHelper(this).Handle;
                        WindowsPlacementData.GetWindowPlacement(handle, out oPlacement);
                        windowsPlacement.WindowsPlacement = oPlacement;
                    }

                    // Read from the dependency property, which OpenActionPane and CloseActionPane
                    // keep current.
                    section.ActionPaneVisible = (bool)this.GetValue(IsActionPaneVisibleProperty);
                    section.NavPaneCollapsed = this.OutlookBar.IsCollapsed;
                    if (this.OutlookBar.SelectedGroup != null)
                    {
                        // Written only when a group is selected; otherwise the previously saved
                        // value stays.
                        section.LastSelectedSpace = this.OutlookBar.SelectedGroup.GroupID;
                    }

                    try
                    {
                        config.Save();
                    }
                    catch (ConfigurationErrorsException configError)
                    {
                        TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, configError, 8307);
                        // A failed final save is traced and shown, but closing continues.
                        MessageBox.Show(configError.Message, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception exc)
            {
                // Any other failure while saving settings is traced, and closing still goes on to
                // the child windows.
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Critical, exc, EventID.LogonError);
            }

            // Settings are saved above before any child window is asked to close, so a shutdown
            // that gets cancelled still keeps the stored layout. The list is copied into a stack,
            // so windows close from the most recently added back to the first, and the list itself
            // may change while they close.
            Stack<Window> duiWindows = new Stack<Window>(this.ListDuiWindows);
            while (duiWindows.Count > 0)
            {
                Window duiWindow = duiWindows.Pop();
                if (duiWindow != null)
                {
                    if (duiWindow is WFSDesigner.MainWindow)
                    {
                        WindowInteropHelper windowHelper = new WindowInteropHelper(duiWindow);
                        duiWindow.Close();
                        // A designer window that still has a handle after Close refused to close.
                        // The main window then cancels its own closing and returns at once,
                        // leaving the remaining designers, every job inspection window and the
                        // express runtime running.
                        if (windowHelper.Handle != IntPtr.Zero)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                }
            }

            Stack<Window> jInspectionWindows = new Stack<Window>(this.ListJobInpectionWindows);
            while (jInspectionWindows.Count > 0)
            {
                Window jobInspectionWindow = jInspectionWindows.Pop();
                if (jobInspectionWindow != null)
                {
                    if (jobInspectionWindow is Obrotro.WorkflowStudio.WFSJobInspection.JobInspectionWindow)
                    {
                        WindowInteropHelper windowHelper = new WindowInteropHelper(jobInspectionWindow);
                        jobInspectionWindow.Close();
                        // Same rule as for designer windows: a job inspection window that survives
                        // Close cancels the whole shutdown, and the express runtime is not
                        // stopped.
                        if (windowHelper.Handle != IntPtr.Zero)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                }
            }

            // if we launched an express runtime, time to stop it
            if (Globals.ExpressRuntime != null)
            {
                // Reached only when every designer and job inspection window has closed.
                Globals.StopExpressRuntime();
            }
        }

        /// <summary>
        /// Refresh the workflow cache after user has saved a workflow profile
        /// </summary>
        /// <param name="workflowName">Name of the workflow</param> 
        /// <param name="workflowDirectory">Directory in which to save the workflow</param> 
        /// <param name="workflow">Workflow currently being saved</param> 
        /// <returns>Potentially updated workflow</returns>
        public Workflow SaveWorkflow(string workflowName, string workflowDirectory, Workflow workflow)
        {
            // Imports under the existing workflow ID and category. If the import yields nothing,
            // the original workflow is returned and no history entry is written.
            Workflow tempWorkflow = this.WorkflowStore.ImportWorkflow(workflowName, workflow.CategoryID, workflowDirectory, true, workflow.ID);
            if (tempWorkflow != null)
            {
                this.WorkflowStore.AddWorkflowHistory(tempWorkflow.ID, Properties.Resources.Updated);
                WorkflowsGroupResultViewControl.RefreshCommand.Execute(tempWorkflow, this);
                return tempWorkflow;
            }

            return workflow;
        }

        /// <summary>
        /// Removes JobInspectionWindow and clean up.
        /// </summary>
        /// <param name="window">JobInspectionWindow instance</param>
        public void JobInspectionWindowClosed(System.Windows.Window window)
        {
            this.ListJobInpectionWindows.Remove(window);
            window = null;
        }

        /// <summary>
        /// Removes DUI window and clean up.
        /// </summary>
        /// <param name="window">DUI window instance</param>
        public void DuiWindowClosed(System.Windows.Window window)
        {
            this.ListDuiWindows.Remove(window);
            window = null;
        }

        /// <summary>
        /// get the workflow project file corresponding to the given workflow name and version in workflow store.
        /// </summary>
        /// <param name="name">name of the workflow</param> 
        /// <param name="version">version of the workflow</param> 
        /// <returns>Path of the project file</returns>
        public string GetWorkflowProjectFromStoreForInspection(string name, string version)
        {
            string projectPath = null;
            List<Workflow> workflows = this.WorkflowStore.GetWorkflowWithNameAndVersion(name, version);
            // Only an exact single match is exported; no match or several matches return null. The
            // value returned is the export directory.
            if (workflows.Count == 1)
            {
                Workflow selectedWorkflow = workflows[0];
                try
                {
                    string tempPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    string wfslocalPath = Path.Combine(tempPath, "temp");
                    string extractDir = Path.Combine(wfslocalPath, selectedWorkflow.Name);
                    // Inspection copies live under LocalApplicationData\temp\<workflow
                    // name>\<process id>\<version>_Inspection. For example, version "1.2.0" in
                    // process 4120 gives ...\temp\<name>\4120\1_2_0_Inspection. The process id
                    // keeps running instances apart, and the suffix keeps this copy apart from the
                    // designer copy of the same version.
                    extractDir = Path.Combine(extractDir, Process.GetCurrentProcess().Id.ToString(CultureInfo.InvariantCulture));
                    string tempVersion = selectedWorkflow.Version.Replace(".", "_");
                    tempVersion += "_Inspection";
                    extractDir = Path.Combine(extractDir, tempVersion);
                    if (Directory.Exists(extractDir))
                    {
                        // Any earlier copy is removed so the export starts from an empty
                        // directory.
                        Directory.Delete(extractDir, true);
                    }

                    this.WorkflowStore.ExportWorkflow(selectedWorkflow.ID, string.Empty, extractDir, true);
                    projectPath = extractDir;
                }
                catch (Exception exception)
                {
                    TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, exception, 8307);
                    // Export or delete failures are traced and reported to the caller as null.
                    projectPath = null;
                }
            }

            return projectPath;
        }

        /// <summary>
        /// This opens the DUI with a workflow information
        /// </summary>
        /// <param name="name">name of selected workflow</param> 
        /// <param name="version">version of selected workflow</param> 
        /// <param name="noSavesAllowed">determines in designer is editmode</param> 
        public void OpenDuiWindow(string name, string version, bool noSavesAllowed)
        {
            List<Workflow> workflows = this.WorkflowStore.GetWorkflowWithNameAndVersion(name, version);
            if (workflows.Count == 1)
            {
                Workflow selectedWorkflow = workflows[0];
                WFSDesigner.MainWindow window = this.GetWorkfowProjectDesignerWindow(selectedWorkflow);

                // A workflow already open in a designer is brought to the front rather than
                // exported and opened a second time. Matching is by workflow ID.
                if (window != null)
                {
                    window.Activate();
                }
                else
                {
                    // Set cursor to waiting.
                    Cursor = Cursors.Wait;
                    try
                    {
                        string tempPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                        string wfslocalPath = Path.Combine(tempPath, "temp");
                        string extractDir = Path.Combine(wfslocalPath, selectedWorkflow.Name);
                        // Same layout as the inspection copy but without the _Inspection suffix,
                        // e.g. ...\temp\<name>\<process id>\1_2_0. An existing copy is deleted
                        // first, which also discards anything left in it.
                        extractDir = Path.Combine(extractDir, Process.GetCurrentProcess().Id.ToString(CultureInfo.InvariantCulture));
                        string tempVersion = selectedWorkflow.Version.Replace(".", "_");
                        extractDir = Path.Combine(extractDir, tempVersion);
                        if (Directory.Exists(extractDir))
                        {
                            Directory.Delete(extractDir, true);
                        }

                        this.WorkflowStore.ExportWorkflow(selectedWorkflow.ID, string.Empty, extractDir, true);
                        this.OpenWorkflowInDesigner(extractDir, selectedWorkflow, noSavesAllowed);
                    }
                    catch (Exception exception)
                    {
                        // Failures, including a project file that could not be found, are traced
                        // only; no message is shown.
                        TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, exception, EventID.GeneralException);
                    }
                    finally
                    {
                        // Reset the cursor to normal
                        Cursor = null;
                    }
                }
            }
        }

        private WFSDesigner.MainWindow GetWorkfowProjectDesignerWindow(Workflow workflow)
        {
            WFSDesigner.MainWindow openWorkflowWindow = null;
            foreach (Window designerWindow in ListDuiWindows)
            {
                // Only exact WFSDesigner.MainWindow instances are compared; other windows in the
                // list are skipped.
                if (designerWindow.GetType() == typeof(WFSDesigner.MainWindow))
                {
                    WFSDesigner.MainWindow designWindow = (WFSDesigner.MainWindow)designerWindow;
                    // Relies on MUIDalWorkflow being set on the model, which
                    // OpenWorkflowInDesigner does for every window it adds.
                    if (designWindow.Model.MUIDalWorkflow.ID == workflow.ID)
                    {
                        openWorkflowWindow = designWindow;
                        break;
                    }
                }
            }

            return openWorkflowWindow;
        }

        /// <summary>
        /// Open the workflow project in designer.
        /// </summary>
        /// <param name="workflowDirectory">Workflow directory to open</param> 
        /// <param name="workflow">Workflow DAL object</param> 
        /// <param name="noSavesAllowed">Indicates that saves are not allowed</param> 
        private void OpenWorkflowInDesigner(string workflowDirectory, Workflow workflow, bool noSavesAllowed)
        {
            // The first .wfsp file found anywhere under the export directory is opened. If there
            // is none, this throws, and OpenDuiWindow traces it.
            string[] projectPaths = Directory.GetFiles(workflowDirectory, "*.wfsp", SearchOption.AllDirectories);
            if (projectPaths == null || projectPaths.Length == 0)
            {
                throw new Exception(Properties.Resources.WorkflowNotFound);
            }

            Controller controller = new Controller(new Model());
            // The designer gets this window and the store workflow, so it can call back here and
            // so GetWorkfowProjectDesignerWindow can later match it by ID.
            controller.Model.MUIInterface = this;
            controller.Model.MUIDalWorkflow = workflow;
            DesignerViewMode mode = DesignerViewMode.Normal;
            if (noSavesAllowed)
            {
                mode = DesignerViewMode.NoSavesAllowed;
            }

            controller.Show(projectPaths[0], null, mode);
            if (controller.Model.Project != null)
            {
                // Once the project is loaded, its output directory inside the export is deleted.
                string projectOutput = Path.Combine(workflowDirectory, controller.Model.Project.OutputFilePath);
                if (Directory.Exists(projectOutput))
                {
                    Directory.Delete(projectOutput, true);
                }
            }

            // Registering the view lets closing the main window close it too, and lets a later
            // open request for the same workflow find it.
            this.ListDuiWindows.Add(controller.View);
        }

        /// <summary>
        /// Determines if a particular workflow is existing in the deployment cache
        /// </summary>
        /// <param name="workflowName">Name of the workflow</param>
        /// <returns>True if the workflow is deployed, otherwise false</returns>
        public bool IsWorkflowDeployed(string workflowName)
        {
            bool isDeployed = this.WorkflowStore.IsWorkflowDeployed(workflowName, null, true);
            return isDeployed;
        }

        /// <summary>
        /// get the local configuration of WFS
        /// </summary>
        /// <returns>Instance of WFS system level configuration</returns>
        public System.Configuration.Configuration GetLocalConfiguration()
        {
            return WFSDesigner.Globals.LocalConfiguration;
        }
    }
}
