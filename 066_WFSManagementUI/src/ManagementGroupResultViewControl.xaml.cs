/*
 * Lists the jobs of one server in a grid with a details pane, and drives job actions from the main
 * window's task pane, a context menu and key gestures. RefreshView starts a shared background
 * worker that connects to the server and fetches the job list off the UI thread. The worker's
 * completion handler runs back on the UI thread: it binds the list, configures the columns,
 * restores the previous selection and saved layout, and reloads the permission data that the
 * CanExecute handlers check. Every refresh also calls InitializeTasks, which rebuilds the
 * commands, their bindings on the main window, the menu items (including those from menu-item
 * plugins) and the grid's context menu. Actions that change jobs connect through the runtimeHelper
 * field, act on each selected job, then save the grid layout and refresh. The layout is kept in a
 * per-server settings file, saved before refreshes and on deactivation, and loaded after each
 * successful load.
 */
namespace WFSManagementUI
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.Eventing.Reader;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Xml.Serialization;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.Common.Interfaces;
    using Obrotro.WorkflowStudio.Helpers;
    using Obrotro.WorkflowStudio.Helpers.UISecurityHelper;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;
    using Obrotro.WorkflowStudio.WFSJobInspection;
    using UIHelper;
    using WFSDesigner;
    using Xceed.Wpf.DataGrid;
    using DateTime = System.DateTime;
    using Environment = System.Environment;
    using Path = System.IO.Path;
    using Runtime = UIHelper.Runtime;

    /// <summary>
    /// Interaction logic for ManagementGroupResultViewControl.xaml
    /// </summary>
    public partial class ManagementGroupResultViewControl : UserControl, IView
    {
        #region Constants
        /// <summary>
        /// Items for the Jobs group of the main window's action pane. InitializeTasks empties and
        /// refills this collection on every refresh, and also passes it to PopulateContextMenu to
        /// build the grid's context menu.
        /// </summary>
        private ObservableCollection<object> jobMenuItems = new ObservableCollection<object>();
        /// <summary>
        /// Items for the Help group. It is rebuilt on every refresh just like the job items.
        /// </summary>
        private ObservableCollection<object> helpMenuItems = new ObservableCollection<object>();
        /// <summary>
        /// Items for the plugin group. The group is only created when at least one menu-item plugin
        /// produced an entry.
        /// </summary>
        private ObservableCollection<object> pluginMenuItems = new ObservableCollection<object>();
        #endregion

        #region Members
        /// <summary>
        /// Context menu for the tree items.
        /// </summary>
        private ContextMenu _contextMenu;

        /// <summary>
        /// Will maintain filtering, grouping and sorting for the view.
        /// </summary>
        private DataGridCollectionView collectionView;

        /// <summary>
        /// Onobject for thread locking.
        /// </summary>
        private static object refreshLock = new object();

        /// <summary>
        /// Background worker thread.
        /// </summary>
        private BackgroundWorker backgroundWorker;

        /// <summary>
        /// Main window instance.
        /// </summary>
        private MainWindowClass mainWindow;

        /// <summary>
        /// Current server.
        /// </summary>
        private ServerTreeNode currentServer;

        /// <summary>
        ///  List of jobs that was found.
        /// </summary>
        private List<RuntimeJob> jobs;

        /// <summary>
        ///  Last selected job.
        /// </summary>
        private RuntimeJob lastSelectedJob;

        /// <summary>
        /// True if there is an error, false otherwise.
        /// </summary>
        private bool hasError;

        /// <summary>
        /// Error message to display.
        /// </summary>
        private string errorText = "";

        /// <summary>
        /// True if show deleted jobs.
        /// </summary>
        private bool showDeletedJobs;

        /// <summary>
        /// True if refreshing the grid.
        /// </summary>
        private bool refreshing;

        /// <summary>
        /// True if performing a delete action.
        /// </summary>
        private bool deleting;

        /// <summary>
        /// Default runtime.
        /// </summary>
        private Runtime runtimeHelper = new Runtime();

        /// <summary>
        /// Server security info.
        /// </summary>
        private Server serverInfo;

        /// <summary>
        /// Plugins found once in the Loaded handler. InitializeTasks reads this list on every
        /// refresh, and Loaded fills it before it makes the first RefreshView call.
        /// </summary>
        List<PluginItem> plugins;
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="ManagementGroupResultViewControl"/> class.
        /// </summary>
        /// <param name="main">The main control.</param>>
        /// <param name="data">The base tree node.</param>
        public ManagementGroupResultViewControl(MainWindowClass main, object data)
        {
            // InitializeComponent must run first, so that GridWrapper, DetailsResultViewControl
            // and the XAML resources exist before the handlers and lookups below use them.
            InitializeComponent();
            this.mainWindow = main;
            if (data != null)
            {
                // A non-null argument is cast directly, so anything other than a ServerTreeNode
                // throws here. A null argument leaves currentServer unset until RefreshView is
                // given a node.
                this.currentServer = (ServerTreeNode)data;
            }

            // Selected item changed event.
            DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(DataGridControl.SelectedItemProperty, typeof(DataGridControl));
            // Subscribes through the property descriptor to value changes of the grid's
            // SelectedItem dependency property. Each change calls OnSelectedItemChanged, which
            // refreshes the details pane for the newly selected job.
            dpd.AddValueChanged(this.GridWrapper.InnerGrid, this.OnSelectedItemChanged);

            // The worker is taken from the control's resources; FindResource throws if no resource
            // has that key. The same instance serves every refresh, which is why RefreshView
            // returns early while it is busy.
            this.backgroundWorker = (BackgroundWorker)this.FindResource("backgroundWorker");

            // Setup that touches the grid's behaviour, the details pane and the server name is
            // deferred to the Loaded event.
            this.Loaded += this.ManagementGroupResultViewControl_Loaded;
        }

        /// <summary>
        /// Runtimes the result view control_ loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void ManagementGroupResultViewControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Extended selection lets the user select several rows. The Enable, Disable, Delete,
            // Copy and plugin handlers all walk SelectedItems.
            this.GridWrapper.InnerGrid.SelectionMode = System.Windows.Controls.SelectionMode.Extended;
            this.GridWrapper.EnableFixedColumns();
            // PropertyChanged is watched so that a multi-row selection can clear the details pane.
            this.GridWrapper.InnerGrid.PropertyChanged += this.InnerGrid_PropertyChanged;
            // When the search text changes, the details pane is refreshed for whatever item is
            // selected afterwards.
            this.GridWrapper.SearchChanged += this.GridWrapper_SearchChanged;

            // Double-click opens the job wizard, and the mouse-down handler deals with
            // right-clicks before the context menu opens.
            this.GridWrapper.InnerGrid.MouseDoubleClick += this.InnerGrid_MouseDoubleClick;
            this.GridWrapper.InnerGrid.MouseDown += this.InnerGrid_MouseDown;

            // This message is shown by the wrapper when the grid has no rows, for example when the
            // server has no jobs.
            this.GridWrapper.NoItemsMessage = WFSManagementUI.Properties.Resources.NoJobsMessage;
            this.DetailsResultViewControl.MainWindow = this.mainWindow;
            // The details pane needs the main window and the server name. This line dereferences
            // currentServer, so a server node must have been supplied by this point.
            this.DetailsResultViewControl.CurrentServer = this.currentServer.Name;

            // Loads the plugins registered under this fixed identifier, passing true as the second
            // argument. The result is cached in the plugins field for InitializeTasks.
            plugins = Obrotro.WorkflowStudio.Common.PluginHostProvider.FindPlugins("{B8332453-AA58-46bd-A407-8D32F8D93F12}", true);

            // Performs the first load. Passing null keeps the server set by the constructor.
            this.RefreshView(null);
        }

        /// <summary>
        /// Handles the SearchChanged event of the GridWrapper control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void GridWrapper_SearchChanged(object sender, EventArgs e)
        {
            // SelectedItem can be null after a search filters out every row; null passes through
            // the cast and clears the details.
            this.DetailsResultViewControl.RefreshDetails((RuntimeJob)this.GridWrapper.InnerGrid.SelectedItem);
        }

        /// <summary>
        /// Inner Grid Right click event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void InnerGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only the right button is handled here; left-button selection is left to the grid
            // itself.
            if (e.ChangedButton == MouseButton.Right)
            {
                // IsRowHitTest returns the data row under the mouse, or null when the click lands
                // on a header, the empty area or anything else that is not a row.
                DataRow hitDataRow = this.GridWrapper.IsRowHitTest();
                if (hitDataRow != null)
                {
                    if (!hitDataRow.IsSelected)
                    {
                        // Right-clicking a row that is not selected moves the current item to it,
                        // so the context-menu commands evaluate that row. Right-clicking a row
                        // that is already part of a multi-selection leaves the whole selection
                        // intact.
                        this.GridWrapper.InnerGrid.CurrentItem = hitDataRow.DataContext;
                    }

                    // DoEvents lets queued dispatcher work, such as the selection change just
                    // made, finish before the context menu opens and its CanExecute handlers read
                    // SelectedItems.
                    WPFHelpers.DoEvents();
                }

                // Focus returns to the grid on every right-click, including clicks that hit no
                // row.
                this.GridWrapper.InnerGrid.Focus();
            }
        }

        /// <summary>
        /// InnerGrid selected items changed.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event data.</param>
        private void InnerGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Only the change of GlobalSelectedItems matters here; every other property change
                // falls through with no effect.
                case "GlobalSelectedItems":
                    // With more than one row selected, the details pane is cleared because it
                    // shows a single job. Single-row changes reach the pane through
                    // OnSelectedItemChanged instead.
                    if (this.GridWrapper.InnerGrid.SelectedItems.Count > 1)
                    {
                        this.DetailsResultViewControl.RefreshDetails(null);
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Plugin Command Can Execute.
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void PluginCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The parameter is the PluginItem attached as CommandParameter in InitializeTasks.
            // When it is null, CanExecute keeps its default of false.
            if (e.Parameter != null)
            {
                PluginItem plugin = (PluginItem)e.Parameter;
                if (plugin.PluginObject is IMenuItemPlugin)
                {
                    IMenuItemPlugin item = plugin.PluginObject as IMenuItemPlugin;
                    if (item != null)
                    {
                        try
                        {
                            // The plugin decides from the current selection and the server name.
                            // If it throws, the exception is traced and CanExecute stays false, so
                            // a failing plugin shows as a disabled menu item.
                            e.CanExecute = item.CanExecute(this.GridWrapper.InnerGrid.SelectedItems, this.currentServer.Name);
                        }
                        catch (Exception plugginEx)
                        {
                            TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, plugginEx, EventID.GeneralError);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Plugin Command Execute.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void PluginCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter != null)
            {
                PluginItem plugin = (PluginItem)e.Parameter;
                if (plugin.PluginObject is IMenuItemPlugin)
                {
                    IMenuItemPlugin item = plugin.PluginObject as IMenuItemPlugin;
                    if (item != null)
                    {
                        try
                        {
                            // The plugin runs against the selection and the server name. A true
                            // return value means the grid should reload; false leaves the view as
                            // it is.
                            bool refresh = item.Execute(this.GridWrapper.InnerGrid.SelectedItems, this.currentServer.Name);
                            if (refresh)
                            {
                                this.RefreshView(null);
                            }
                        }
                        catch (Exception menuItemEx)
                        {
                            // Exceptions from the plugin are only traced and never shown to the
                            // user.
                            TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, menuItemEx, EventID.GeneralError);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deleted jobs can execute.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void ShowHideDeletedJobsCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // While a background load is in progress (refreshing is set in
            // backgroundWorker_DoWork), the show/hide toggle is disabled, so showDeletedJobs
            // cannot change during a GetJobs call that is using it.
            if (this.refreshing)
            {
                e.CanExecute = false;
                return;
            }

            e.CanExecute = true;
        }

        /// <summary>
        /// Update Show Deleted Jobs Text.
        /// </summary>
        /// <param name="text">Menu text.</param>
        private void UpdateShowHideJobsMenuText(string text)
        {
            // Reaches into the action pane by fixed position: the first group's TaskGroup, then
            // its fifth child, whose header is cast to a TextBlock. Which item this changes
            // therefore depends on the group and item order that InitializeTasks builds.
            TaskGroup taskGroup = this.mainWindow.Actions.Items.GroupItems.Items[0] as TaskGroup;
            MenuItem mnu = taskGroup.GroupItems.Children[4] as MenuItem;
            TextBlock tb = mnu.Header as TextBlock;
            tb.Text = text;
        }

        /// <summary>
        /// Returns the current text for deleted jobs menu.
        /// </summary>
        /// <returns>The menu text.</returns>
        private string GetDeletedJobsMenuText()
        {
            // The text names the next action: while deleted jobs are shown the menu offers to hide
            // them, and otherwise it offers to show them.
            if (this.showDeletedJobs)
            {
                return WFSManagementUI.Properties.Resources.HideDeletedJobs;
            }

            return WFSManagementUI.Properties.Resources.ShowDeletedJobs;
        }

        /// <summary>
        /// Deleted jobs execute.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void ShowHideDeletedJobsCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The flag is flipped before the text is read, so GetDeletedJobsMenuText already
            // describes the new state. For example, going from false to true makes both the
            // command text and the menu header read HideDeletedJobs.
            if (this.showDeletedJobs)
            {
                this.showDeletedJobs = false;
                ((RoutedUICommand)e.Command).Text = this.GetDeletedJobsMenuText();
                // Updates the header of the menu item already in the pane. The command text set
                // just above only reaches items created later.
                this.UpdateShowHideJobsMenuText(this.GetDeletedJobsMenuText());
            }
            else
            {
                this.showDeletedJobs = true;
                ((RoutedUICommand)e.Command).Text = this.GetDeletedJobsMenuText();
                this.UpdateShowHideJobsMenuText(this.GetDeletedJobsMenuText());
            }

            // The layout is saved before reloading, and the completion handler calls LoadSettings
            // afterwards, so column changes made by the user survive the refresh.
            this.GridWrapper.SaveSettings(this.SaveFileName);
            // The reload passes the new showDeletedJobs value to GetJobs on the worker thread.
            this.RefreshView(null);
        }

        /// <summary>
        /// Updaets the server security info.
        /// </summary>
        private void UpdatePermissionInfo()
        {
            // Clears the security helper's cache (with false as the argument) and reloads the
            // server list for this node's Server.Name, before looking up this node's own Name
            // below.
            UISecurityHelper.Instance.Clear(false);
            UISecurityHelper.Instance.RefreshServers(true, this.currentServer.Server.Name);

            // serverInfo becomes null when no server matches the name. HasPermission then denies
            // everything.
            this.serverInfo = UISecurityHelper.Instance.Servers.FindByName(this.currentServer.Name);
        }

        /// <summary>
        /// Checks permissions for items.
        /// </summary>
        /// <param name="job">The job.</param>
        /// <param name="permission">The permission to check.</param>
        /// <returns>True if has the permission, false otherwise.</returns>
        private bool HasPermission(RuntimeJob job, UISecurityHelper.Permissions permission)
        {
            // Permissions are denied by default. While serverInfo is null (before the first
            // successful load, or after a failed lookup), every permission-gated command stays
            // disabled.
            bool result = false;
            if (this.serverInfo != null)
            {
                // The runtime entry is found by the job's Runtime name. The result is passed to
                // CheckPermission as found, so how a missing runtime is judged is up to
                // CheckPermission.
                Obrotro.WorkflowStudio.Helpers.UISecurityHelper.Runtime runtime = this.serverInfo.Runtimes.FindRuntimeByName(job.Runtime);
                result = UISecurityHelper.Instance.CheckPermission(permission, runtime);
            }

            return result;
        }

        /// <summary>
        /// Enable Command Can Execute.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void EnableCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // CanExecute starts false and becomes true only if at least one job is selected and
            // every selected job passes the checks.
            e.CanExecute = false;
            if (this.GridWrapper.InnerGrid.SelectedItems.Count > 0)
            {
                bool canEnableAll = true;
                // Every selected job must be scheduled and currently disabled; non-deleted jobs
                // also need CanDeploy. For example, with one scheduled disabled job and one
                // scheduled enabled job selected, the second sets canEnableAll to false and the
                // command is disabled.
                for (int i = 0; i < this.GridWrapper.InnerGrid.SelectedItems.Count; i++)
                {
                    RuntimeJob selectedJob = (RuntimeJob)this.GridWrapper.InnerGrid.SelectedItems[i];
                    if (selectedJob.Scheduled)
                    {
                        if (selectedJob.Disabled)
                        {
                            // A deleted job that is scheduled and disabled passes without any
                            // permission check.
                            if (selectedJob.Status != JobStatus.Deleted)
                            {
                                bool hasPerm = this.HasPermission(selectedJob, UISecurityHelper.Permissions.CanDeploy);
                                if (!hasPerm)
                                {
                                    canEnableAll = false;
                                }
                            }
                        }
                        else
                        {
                            canEnableAll = false;
                        }
                    }
                    else
                    {
                        canEnableAll = false;
                    }
                }

                if (canEnableAll)
                {
                    e.CanExecute = true;
                }
            }
        }

        /// <summary>
        /// Enable job execute.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void EnableCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The wait cursor is set on the main window for the whole action, and the finally
            // block restores the arrow on every path.
            this.mainWindow.Cursor = System.Windows.Input.Cursors.Wait;
            try
            {
                if (this.GridWrapper.InnerGrid.SelectedItems.Count > 0)
                {
                    // The field helper is used here and by Disable and Delete on the UI thread,
                    // separate from the instance the background load creates. A failed connection
                    // is reported through HasError and LastErrorMessage rather than by an
                    // exception.
                    this.runtimeHelper.Connect(this.currentServer.Name);
                    if (!this.runtimeHelper.HasError)
                    {
                        for (int i = 0; i < this.GridWrapper.InnerGrid.SelectedItems.Count; i++)
                        {
                            RuntimeJob job = (RuntimeJob)this.GridWrapper.InnerGrid.SelectedItems[i];
                            // The runtime is looked up by the job's Runtime name. A job whose
                            // runtime isn't found is skipped without any message.
                            GALRETIAWorkflowRuntime runtime = this.runtimeHelper.FindRuntimeByName(job.Runtime);
                            if (runtime != null)
                            {
                                // Only runtimes whose service is Running are changed. Each job on
                                // a stopped runtime produces its own message box, so three such
                                // jobs show three boxes.
                                if (runtime.ServiceStatus == RuntimeStatus.Running)
                                {
                                    // Run down in this thread.
                                    // because its fast! 
                                    this.runtimeHelper.EnabledScheduledWorkflow(runtime, job.ID.ToString(), false);
                                }
                                else
                                {
                                    MessageBox.Show(WFSManagementUI.Properties.Resources.RuntimeNotRunningError, WFSManagementUI.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                }
                            }
                        }

                        // The connection is closed once, after every selected job has been
                        // processed. The layout is then saved and the view reloaded so the new
                        // Disabled states appear.
                        this.runtimeHelper.Disconnect();
                        this.GridWrapper.SaveSettings(this.SaveFileName);
                        this.RefreshView(null);
                    }
                    else
                    {
                        // Shown when the connection failed; in that case no job is touched and no
                        // refresh happens.
                        MessageBox.Show(this.runtimeHelper.LastErrorMessage, WFSManagementUI.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during the loop ends the action at that job; jobs processed before
                // it keep their change.
                MessageBox.Show(ex.Message, WFSManagementUI.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            finally
            {
                this.mainWindow.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Command can execute.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void DisableCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Mirrors the Enable rules: every selected job must be scheduled and currently
            // enabled, and non-deleted jobs also need CanDeploy. A selection that contains any
            // disabled or unscheduled job disables the command.
            e.CanExecute = false;
            if (this.GridWrapper.InnerGrid.SelectedItems.Count > 0)
            {
                bool canDisableAll = true;
                for (int i = 0; i < this.GridWrapper.InnerGrid.SelectedItems.Count; i++)
                {
                    RuntimeJob selectedJob = (RuntimeJob)this.GridWrapper.InnerGrid.SelectedItems[i];
                    if (selectedJob.Scheduled)
                    {
                        // A job that is already disabled blocks the whole selection, so Disable
                        // and Enable are never both available for the same selection.
                        if (!selectedJob.Disabled)
                        {
                            if (selectedJob.Status != JobStatus.Deleted)
                            {
                                bool hasPerm = this.HasPermission(selectedJob, UISecurityHelper.Permissions.CanDeploy);
                                if (!hasPerm)
                                {
                                    canDisableAll = false;
                                }
                            }
                        }
                        else
                        {
                            canDisableAll = false;
                        }
                    }
                    else
                    {
                        canDisableAll = false;
                    }
                }

                if (canDisableAll)
                {
                    e.CanExecute = true;
                }
            }
        }

        /// <summary>
        /// Disable job execute.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void DisableCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            this.mainWindow.Cursor = System.Windows.Input.Cursors.Wait;
            try
            {
                if (this.GridWrapper.InnerGrid.SelectedItems.Count > 0)
                {
                    this.runtimeHelper.Connect(this.currentServer.Name);
                    if (!this.runtimeHelper.HasError)
                    {
                        for (int i = 0; i < this.GridWrapper.InnerGrid.SelectedItems.Count; i++)
                        {
                            RuntimeJob job = (RuntimeJob)this.GridWrapper.InnerGrid.SelectedItems[i];
                            // Same lookup as Enable: jobs whose runtime isn't found are skipped
                            // silently, and stopped runtimes produce a message per job.
                            GALRETIAWorkflowRuntime runtime = this.runtimeHelper.FindRuntimeByName(job.Runtime);
                            if (runtime != null)
                            {
                                if (runtime.ServiceStatus == RuntimeStatus.Running)
                                {
                                    // Run down in this thread.
                                    // because its fast! 
                                    this.runtimeHelper.EnabledScheduledWorkflow(runtime, job.ID.ToString(), true);
                                }
                                else
                                {
                                    MessageBox.Show(WFSManagementUI.Properties.Resources.RuntimeNotRunningError, WFSManagementUI.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                }
                            }
                        }

                        // Disconnects, saves the layout and reloads once all jobs have been
                        // processed, as in EnableCommandExecute.
                        this.runtimeHelper.Disconnect();
                        this.GridWrapper.SaveSettings(this.SaveFileName);
                        this.RefreshView(null);
                    }
                    else
                    {
                        MessageBox.Show(this.runtimeHelper.LastErrorMessage, WFSManagementUI.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, WFSManagementUI.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            finally
            {
                this.mainWindow.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Delete jobs can execute.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void DeleteCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // An empty selection disables Delete through the else branch below.
            if (this.GridWrapper.InnerGrid.SelectedItems.Count > 0)
            {
                bool canDeleteAll = true;
                for (int i = 0; i < this.GridWrapper.InnerGrid.SelectedItems.Count; i++)
                {
                    RuntimeJob selectedJob = (RuntimeJob)this.GridWrapper.InnerGrid.SelectedItems[i];
                    // The first pass requires CanDeleteJob on every selected job, including
                    // deleted ones.
                    bool hasPermissions = this.HasPermission(selectedJob, UISecurityHelper.Permissions.CanDeleteJob);
                    if (!hasPermissions)
                    {
                        canDeleteAll = false;
                    }
                }

                for (int i = 0; i < this.GridWrapper.InnerGrid.SelectedItems.Count; i++)
                {
                    RuntimeJob selectedJob = (RuntimeJob)this.GridWrapper.InnerGrid.SelectedItems[i];
                    // The second pass rejects any job whose status is already Deleted and rechecks
                    // the permission on the rest. So the command is enabled only when every job is
                    // live and deletable; for example, a selection of two live jobs plus one
                    // deleted job is refused.
                    if (selectedJob.Status != JobStatus.Deleted)
                    {
                        bool hasPermissions = this.HasPermission(selectedJob, UISecurityHelper.Permissions.CanDeleteJob);
                        if (!hasPermissions)
                        {
                            canDeleteAll = false;
                        }
                    }
                    else
                    {
                        canDeleteAll = false;
                    }
                }

                // The result of both passes is written once, after every job has been checked.
                e.CanExecute = canDeleteAll;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Delete job execute.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void DeleteCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                if (this.GridWrapper.InnerGrid.SelectedItems.Count > 0)
                {
                    // The user must confirm with Yes; any other answer leaves everything
                    // unchanged, and the finally block still resets the cursor.
                    string promptMessage = WFSManagementUI.Properties.Resources.DeleteSelectedItemPrompt;
                    MessageBoxResult result = MessageBox.Show(promptMessage, WFSManagementUI.Properties.Resources.Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Yes)
                    {
                        this.mainWindow.Cursor = System.Windows.Input.Cursors.Wait;
                        // DoEvents lets the wait cursor paint before the blocking connect and
                        // delete calls below.
                        WPFHelpers.DoEvents();

                        this.runtimeHelper.Connect(this.currentServer.Name);
                        if (!this.runtimeHelper.HasError)
                        {
                            for (int i = 0; i < this.GridWrapper.InnerGrid.SelectedItems.Count; i++)
                            {
                                RuntimeJob job = (RuntimeJob)this.GridWrapper.InnerGrid.SelectedItems[i];
                                // Jobs whose runtime name isn't found are skipped. They get no
                                // delete and no cache refresh.
                                GALRETIAWorkflowRuntime runtime = this.runtimeHelper.FindRuntimeByName(job.Runtime);
                                if (runtime != null)
                                {
                                    if (runtime.ServiceStatus == RuntimeStatus.Running)
                                    {
                                        // Run down in this thread.
                                        // because its fast! 
                                        this.runtimeHelper.DeleteWorkflow(runtime, job.ID.ToString());
                                    }
                                    else
                                    {
                                        MessageBox.Show(WFSManagementUI.Properties.Resources.RuntimeNotRunningError, WFSManagementUI.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    }

                                    // The main window's deployment cache is refreshed for each job
                                    // whose runtime was found, including jobs whose delete was
                                    // skipped because the runtime was stopped.
                                    this.mainWindow.RefreshDeploymentCache(this.runtimeHelper, runtime.ServerName);
                                }
                            }

                            // Unlike Enable and Disable, this path does not call Disconnect before
                            // saving and reloading.
                            this.GridWrapper.SaveSettings(this.SaveFileName);
                            this.RefreshView(null);
                        }
                        else
                        {
                            MessageBox.Show(this.runtimeHelper.LastErrorMessage, WFSManagementUI.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, WFSManagementUI.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            finally
            {
                // The finally block restores the arrow cursor whether the user confirmed, declined
                // or hit an error.
                this.mainWindow.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Copy execute can execute.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void CopyCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Copy works for any non-empty selection, with no status or permission check.
            if (this.GridWrapper.InnerGrid.SelectedItems.Count >= 1)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Copy execute.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void CopyCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // ClipboardHelper receives the selected rows exactly as the grid holds them.
            ClipboardHelper.CopyRows(this.GridWrapper.InnerGrid.SelectedItems);
        }

        /// <summary>
        /// Properties execute can execute.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void PropertiesCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Exactly one job must be selected and it must not be Deleted. A single deleted job
            // leaves CanExecute at its default of false.
            if (this.GridWrapper.InnerGrid.SelectedItems.Count == 1)
            {
                RuntimeJob job = (RuntimeJob)this.GridWrapper.InnerGrid.SelectedItems[0];
                if (job.Status != JobStatus.Deleted)
                {
                    e.CanExecute = true;
                }
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Properties execute.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void PropertiesCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.GridWrapper.InnerGrid.SelectedItems.Count == 1)
            {
                try
                {
                    // With exactly one row selected, SelectedItem is that row.
                    RuntimeJob job = (RuntimeJob)this.GridWrapper.InnerGrid.SelectedItem;
                    // The wizard opens modally, owned by the main window.
                    JobWizard jw = new JobWizard(this.mainWindow, job, this.currentServer.Name);
                    jw.Owner = this.mainWindow;
                    jw.ShowDialog();
                    // ShowDialog leaves DialogResult as a nullable bool. Only true (the user
                    // accepted the wizard) saves the layout and reloads; null or false leaves the
                    // grid as it is.
                    if (jw.DialogResult != null)
                    {
                        if ((bool)jw.DialogResult)
                        {
                            this.GridWrapper.SaveSettings(this.SaveFileName);
                            this.RefreshView(null);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, WFSManagementUI.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
        }

        /// <summary>
        /// Open job can execute.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OpenJobCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Same rule as Properties: exactly one selected job, and it must not be Deleted.
            if (this.GridWrapper.InnerGrid.SelectedItems.Count == 1)
            {
                RuntimeJob job = (RuntimeJob)this.GridWrapper.InnerGrid.SelectedItems[0];
                if (job.Status != JobStatus.Deleted)
                {
                    e.CanExecute = true;
                }
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Open job execute.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OpenJobCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.GridWrapper.InnerGrid.SelectedItems.Count == 1)
            {
                try
                {
                    RuntimeJob job = (RuntimeJob)this.GridWrapper.InnerGrid.SelectedItem;
                    // An inspection window already open for this job is reused rather than opened
                    // a second time.
                    JobInspectionWindow inspectionWindow = this.GetJobInspectionWindow(job);

                    if (inspectionWindow == null)
                    {
                        // A new window is built from the job's name, scheduled instance and
                        // deployment instance. It is added to the main window's list so later
                        // opens and other views can find it.
                        inspectionWindow = new JobInspectionWindow(job.Name, job.ScheduledInstance, job.DeploymentInstance, this.mainWindow);
                        inspectionWindow.Show();
                        this.mainWindow.ListJobInpectionWindows.Add(inspectionWindow);
                    }
                    else
                    {
                        // Brings the existing window to the front instead of creating a duplicate.
                        inspectionWindow.Activate();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, WFSManagementUI.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
        }

        /// <summary>
        /// Gets the job window of the selected job.
        /// </summary>
        /// <param name="job">The selected job.</param>
        /// <returns>The window found, or null.</returns>
        private JobInspectionWindow GetJobInspectionWindow(RuntimeJob job)
        {
            JobInspectionWindow result = null;

            JobInspectionWindow window;
            // Scans the main window's list of inspection windows. Only windows whose exact runtime
            // type is JobInspectionWindow are considered, so derived types are skipped.
            foreach (Window currentWindow in this.mainWindow.ListJobInpectionWindows)
            {
                if (currentWindow.GetType() == typeof(JobInspectionWindow))
                {
                    window = (JobInspectionWindow)currentWindow;
                    // Windows are matched on the JobId of their scheduled instance. The first
                    // match ends the search; if nothing matches, the method returns null.
                    if (window.ScheduleInstance.JobId == job.ScheduledInstance.JobId)
                    {
                        result = window;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Refresh command can execute.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void RefreshCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Refresh is always available. RefreshView itself ignores a request while a load is
            // already running.
            e.CanExecute = true;
        }

        /// <summary>
        /// Refresh command execute.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void RefreshCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Saves the layout first so the reload, which calls LoadSettings on completion,
            // restores it.
            this.GridWrapper.SaveSettings(this.SaveFileName);
            this.RefreshView(null);
        }

        /// <summary>
        /// Getting started command can execute.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void GettingStartedCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The Getting Started help is always available.
            e.CanExecute = true;
        }

        /// <summary>
        /// Getting started command execute.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void GettingStartedCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Any failure while building the path or launching is swallowed by the empty catch, so
            // the command then does nothing visible.
            try
            {
                // CodeBase is a URI. Taking its directory name keeps the scheme prefix at the
                // start of the string.
                string fptah = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                // Drops the first six characters, the scheme prefix, leaving a plain folder path.
                string folder = fptah.Remove(0, 6);
                // Builds a file URL to Documentation/Jobs.html inside the folder that holds the
                // executing assembly.
                string url = string.Format(CultureInfo.InvariantCulture, "file://{0}/Documentation/Jobs.html", folder);
                Process process = new Process()
                {
                    StartInfo = new ProcessStartInfo()
                    {
                        FileName = url,
                    }
                };

                // Launches the URL as the process file name.
                process.Start();
            }
            catch
            {
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Selected item changed.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        protected void OnSelectedItemChanged(object sender, EventArgs e)
        {
            // Enter and exit are traced around the details refresh.
            TraceHelper.TraceEnter(SourceNameConstants.MUI);
            // A null SelectedItem, when nothing is selected, is passed through and clears the
            // details pane.
            this.DetailsResultViewControl.RefreshDetails((RuntimeJob)this.GridWrapper.InnerGrid.SelectedItem);
            TraceHelper.TraceExit(SourceNameConstants.MUI);
        }

        /// <summary>
        /// Row grid up (do nothing).
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void DataGrid_MouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Row grid move (do nothing).
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void DataGrid_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Row grip double click.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void InnerGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The hit test makes double-clicks on headers or empty space do nothing. The wizard
            // opens only when a row was hit and exactly one row is selected.
            DataRow hitDataRow = this.GridWrapper.IsRowHitTest();
            if (hitDataRow != null && this.GridWrapper.InnerGrid.SelectedItems.Count == 1)
            {
                try
                {
                    RuntimeJob job = (RuntimeJob)this.GridWrapper.InnerGrid.SelectedItem;
                    JobWizard jw = new JobWizard(this.mainWindow, job, this.currentServer.Name);
                    jw.Owner = this.mainWindow;

                    // The wizard reports construction problems through HasError. In that case no
                    // dialog is shown and nothing is refreshed.
                    if (!jw.HasError)
                    {
                        jw.ShowDialog();
                        // As in Properties, only a true DialogResult triggers save and reload.
                        if (jw.DialogResult != null)
                        {
                            if ((bool)jw.DialogResult)
                            {
                                this.GridWrapper.SaveSettings(this.SaveFileName);
                                this.RefreshView(null);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, WFSManagementUI.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }

                // The event is marked handled whenever a row was double-clicked with a single
                // selection, even when the wizard failed or had an error, so the grid does no
                // further double-click processing.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Row grip double click (do nothing).
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Row grip mousedown (do nothing).
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void DataGrid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Initialize tasks.
        /// </summary>
        private void InitializeTasks()
        {
            // Each refresh rebuilds the action pane. ClearGroups is given the main window's
            // command bindings and this control's type, and then all three item collections are
            // emptied.
            this.mainWindow.Actions.Items.ClearGroups(this.mainWindow.CommandBindings, this.GetType());
            this.jobMenuItems.Clear();
            this.helpMenuItems.Clear();
            this.pluginMenuItems.Clear();

            // The collection was just cleared, so this block runs on every call and creates fresh
            // command objects, key gestures and bindings each time.
            if (this.jobMenuItems.Count == 0)
            {
                // Create manage job group and tasks.
                RoutedUICommand enableJobCommand = new RoutedUICommand(WFSManagementUI.Properties.Resources.Enable, "EnableCommand", this.GetType());
                RoutedUICommand disableJobCommand = new RoutedUICommand(WFSManagementUI.Properties.Resources.Disable, "DisableCommand", this.GetType());
                RoutedUICommand deleteJobCommand = new RoutedUICommand(WFSManagementUI.Properties.Resources.Delete, "DeleteCommand", this.GetType());
                RoutedUICommand copyCommand = new RoutedUICommand(WFSManagementUI.Properties.Resources.Copy, "CopyCommand", this.GetType());
                RoutedUICommand refreshCommand = new RoutedUICommand(WFSManagementUI.Properties.Resources.Refresh, "RefreshCommand", this.GetType());
                RoutedUICommand propertiesCommand = new RoutedUICommand(WFSManagementUI.Properties.Resources.Properties, "PropertiesCommand", this.GetType());
                // The show/hide command is created with text for the current showDeletedJobs
                // state, so a rebuild after a toggle shows the right wording.
                RoutedUICommand showdeletedJobsCommand = new RoutedUICommand(this.GetDeletedJobsMenuText(), "ShowHideDeletedJobsCommand", this.GetType());
                RoutedUICommand openCommand = new RoutedUICommand(WFSManagementUI.Properties.Resources.OpenWithEllipses, "OpenCommand", this.GetType());

                // Delete
                this.InputBindings.Add(new KeyBinding(deleteJobCommand, new KeyGesture(Key.Delete)));

                // CTRL + C
                this.InputBindings.Add(new KeyBinding(copyCommand, Key.C, ModifierKeys.Control));

                // F5 (Refresh) binding
                this.InputBindings.Add(new KeyBinding(refreshCommand, new KeyGesture(Key.F5)));

                // CTRL + O (Open), 
                this.InputBindings.Add(new KeyBinding(openCommand, Key.O, ModifierKeys.Control));

                // Command bindings go on the main window so that commands raised from the action
                // pane, which sits outside this control, find these handlers. Key gestures added
                // to this control route up to the same bindings.
                this.mainWindow.CommandBindings.Add(new CommandBinding(refreshCommand, this.RefreshCommandExecute, this.RefreshCommandCanExecute));
                this.mainWindow.CommandBindings.Add(new CommandBinding(enableJobCommand, this.EnableCommandExecute, this.EnableCommandCanExecute));
                this.mainWindow.CommandBindings.Add(new CommandBinding(disableJobCommand, this.DisableCommandExecute, this.DisableCommandCanExecute));
                this.mainWindow.CommandBindings.Add(new CommandBinding(deleteJobCommand, this.DeleteCommandExecute, this.DeleteCommandCanExecute));
                this.mainWindow.CommandBindings.Add(new CommandBinding(copyCommand, this.CopyCommandExecute, this.CopyCommandCanExecute));
                this.mainWindow.CommandBindings.Add(new CommandBinding(propertiesCommand, this.PropertiesCommandExecute, this.PropertiesCommandCanExecute));
                this.mainWindow.CommandBindings.Add(new CommandBinding(showdeletedJobsCommand, this.ShowHideDeletedJobsCommandExecute, this.ShowHideDeletedJobsCommandCanExecute));
                this.mainWindow.CommandBindings.Add(new CommandBinding(openCommand, this.OpenJobCommandExecute, this.OpenJobCommandCanExecute));

                // Enable
                MenuItem enableMenu = TaskHelpers.CreateNewMenuItemHelper(enableJobCommand, "Images/EnableJob.ico", string.Empty);
                // Final order of jobMenuItems: Enable, Disable, separator, Delete, Open, Refresh,
                // Show/Hide, separator, Properties. Code that reaches items by position depends on
                // this order.
                this.jobMenuItems.Add(enableMenu);

                // Disable
                MenuItem disableMenu = TaskHelpers.CreateNewMenuItemHelper(disableJobCommand, "Images/DisableJob.ico", string.Empty);
                this.jobMenuItems.Add(disableMenu);

                // Spacer
                this.jobMenuItems.Add(new Separator());

                // Delete
                MenuItem deleteMenu = TaskHelpers.CreateNewMenuItemHelper(deleteJobCommand, "Images/Delete.ico", string.Empty);
                this.jobMenuItems.Add(deleteMenu);

                // Open
                MenuItem openMenu = TaskHelpers.CreateNewMenuItemHelper(openCommand, "Images/folder_open.ico", string.Empty);
                this.jobMenuItems.Add(openMenu);

                // Refresh
                MenuItem refreshMenu = TaskHelpers.CreateNewMenuItemHelper(refreshCommand, "Images/Refresh.ico", string.Empty);
                this.jobMenuItems.Add(refreshMenu);

                // Show/Hide deleted
                string deleteImage = "Images/ShowItem.png";
                // The Show/Hide icon follows the current state: HideItem while deleted jobs are
                // shown, and ShowItem otherwise.
                if (this.showDeletedJobs)
                {
                    deleteImage = "Images/HideItem.png";
                }

                // The command text comes from GetDeletedJobsMenuText, so the icon and the wording
                // always describe the same action.
                MenuItem showDeletedMenu = TaskHelpers.CreateNewMenuItemHelper(showdeletedJobsCommand, deleteImage, string.Empty);
                this.jobMenuItems.Add(showDeletedMenu);

                // Spacer
                this.jobMenuItems.Add(new Separator());

                MenuItem propertiesMenu = TaskHelpers.CreateNewMenuItemHelper(propertiesCommand, "Images/JobProperties.ico", string.Empty);
                this.jobMenuItems.Add(propertiesMenu);
            }

            // Like the job group, the help group is rebuilt on every call, since its collection
            // was just emptied.
            if (this.helpMenuItems.Count == 0)
            {
                // Create help group and tasks.
                RoutedUICommand gettingStart = new RoutedUICommand(WFSManagementUI.Properties.Resources.GettingStarted, "GettingStartedCommand", this.GetType());
                this.mainWindow.CommandBindings.Add(new CommandBinding(gettingStart, this.GettingStartedCommandExecute, this.GettingStartedCommandCanExecute));
                MenuItem gettingStartedMenu = TaskHelpers.CreateNewMenuItemHelper(gettingStart, "Images/GettingStarted.ico", string.Empty);
                this.helpMenuItems.Add(gettingStartedMenu);
            }

            // Only plugins whose object implements IMenuItemPlugin get a menu entry. Plugins with
            // a null object, or of other kinds, are skipped.
            if (this.plugins.Count > 0)
            {
                int count = 0;
                foreach (PluginItem pluginItem in this.plugins)
                {
                    if (pluginItem.PluginObject != null)
                    {
                        if (pluginItem.PluginObject is IMenuItemPlugin)
                        {
                            // The plugin is initialized with the main window's workflow store data
                            // source and database. This happens on every refresh, because
                            // InitializeTasks runs each time.
                            pluginItem.PluginObject.Initialize(this.mainWindow.WorkflowStore.DataSource, this.mainWindow.WorkflowStore.Database);
                            IMenuItemPlugin menuItemPlugin = pluginItem.PluginObject as IMenuItemPlugin;
                            if (menuItemPlugin != null)
                            {
                                // The command name is "PluginCommand" followed by the value of
                                // count.
                                string commandName = string.Format(CultureInfo.InvariantCulture, "PluginCommand{0}", count);
                                RoutedUICommand pluginCommand = new RoutedUICommand(pluginItem.Name, commandName, this.GetType());
                                CommandBinding pluginCommandBinding = new CommandBinding(pluginCommand, this.PluginCommandExecute, this.PluginCommandCanExecute);
                                this.mainWindow.CommandBindings.Add(pluginCommandBinding);
                                MenuItem pluginMenu = TaskHelpers.CreateNewMenuItemHelper(pluginCommand, "Images/JobProperties.ico", string.Empty);
                                // The PluginItem becomes the menu item's CommandParameter.
                                // PluginCommandCanExecute and PluginCommandExecute read it back
                                // from e.Parameter to find which plugin to call.
                                pluginMenu.CommandParameter = pluginItem;
                                this.pluginMenuItems.Add(pluginMenu);
                            }
                        }
                    }
                }
            }

            // Groups are created in this order: Jobs, then the optional plugin group, then Help.
            this.mainWindow.Actions.Items.CreateGroup(WFSManagementUI.Properties.Resources.Jobs, WFSManagementUI.Properties.Resources.JobTasks, this.jobMenuItems);

            // Create plugin group and tasks.
            if (this.pluginMenuItems.Count > 0)
            {
                this.mainWindow.Actions.Items.CreateGroup("MISC", WFSManagementUI.Properties.Resources.MoreTasks, this.pluginMenuItems);
            }

            this.mainWindow.Actions.Items.CreateGroup(WFSManagementUI.Properties.Resources.Help, WFSManagementUI.Properties.Resources.Help, this.helpMenuItems);

            // The context menu object is created once and reused; PopulateContextMenu refills it
            // on each rebuild.
            if (this._contextMenu == null)
            {
                this._contextMenu = new ContextMenu();
            }

            const int ImportMenuSpacer = 6;
            // The job items and the spacer constant 6 are passed to PopulateContextMenu, which
            // builds the context menu entries from them.
            TaskHelpers.PopulateContextMenu(this._contextMenu, this.jobMenuItems, ImportMenuSpacer);
            this.GridWrapper.InnerGrid.ContextMenu = this._contextMenu;
        }

        /// <summary>
        /// Gets save file name.
        /// </summary>
        public string SaveFileName
        {
            get
            {
                // The folder string ends with a separator, so GetDirectoryName returns the Views
                // folder itself. That folder is created on the first access where it is missing.
                string folder = Globals.ConfigFilePath + "\\Views\\";
                if (!Directory.Exists(Path.GetDirectoryName(folder)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(folder));
                }

                // Each server gets its own file; for a server named SRV1 it is
                // JobViewSRV1.ViewSettings inside the Views folder under Globals.ConfigFilePath.
                string fileName = string.Format(CultureInfo.InvariantCulture, "{0}\\JobView{1}.ViewSettings", folder, this.currentServer.Name);
                return fileName;
            }
        }

        /// <summary>
        /// Use custom content template select.
        /// </summary>
        private void SetUseCustomContentTemplateSelector()
        {
            if (this.GridWrapper.InnerGrid != null)
            {
                // The Status column's cells are drawn through ManagementStatusColumnConverter
                // instead of the default text. The column is also narrowed to 20 and left untitled
                // in the completion handler.
                this.GridWrapper.InnerGrid.Columns["Status"].CellContentTemplateSelector = new ManagementStatusColumnConverter();
            }
        }

        /// <summary>
        /// Returns true, if there's at least one running runtime, false if there's no running runtimes.
        /// </summary>
        /// <param name="runtime">The helper for performing runtime operations.</param>
        /// <returns>If there's a runtime runing.</returns>
        private static bool HasRunningRuntime(Runtime runtime)
        {
            // Returns true if any runtime reports Running. An empty runtime list gives false, and
            // every runtime is checked rather than stopping at the first match.
            bool hasRuntime = false;
            foreach (GALRETIAWorkflowRuntime run in runtime.Runtimes)
            {
                if (run.ServiceStatus == RuntimeStatus.Running)
                {
                    hasRuntime = true;
                }
            }

            return hasRuntime;
        }

        /// <summary>
        /// Works through the selected server we are to load the runtimes from.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The guard stops overlapping loads. refreshing is also read on the UI thread by the
            // show/hide CanExecute handler.
            if (this.refreshing)
            {
                return;
            }

            this.refreshing = true;
            // Clears the previous error state so the completion handler sees only the outcome of
            // this run.
            errorText = string.Empty;
            this.hasError = false;
            // Without a server node there is nothing to connect to, so the method returns before
            // tracing or fetching anything.
            if (currentServer == null)
            {
                return;
            }

            TraceHelper.TraceEnter(SourceNameConstants.MUI);
            // ReportProgress raises ProgressChanged on the UI thread, which shows the connecting
            // message in the grid. The percentage value is ignored.
            this.backgroundWorker.ReportProgress(0);
            // A local helper is used for the load, separate from the runtimeHelper field that the
            // UI-thread command handlers use.
            Runtime runtimeHelper = new Runtime();
            try
            {
                // jobs is set to null before connecting, so a failed connection or an exception
                // leaves no list from an earlier load.
                this.jobs = null;
                runtimeHelper.Connect(this.currentServer.Name);
                if (!runtimeHelper.HasError)
                {
                    // With no running runtime, an error is recorded but the jobs are still
                    // fetched. Because hasError is set, the completion handler shows the error
                    // panel and an empty grid instead of the list.
                    if (!HasRunningRuntime(runtimeHelper))
                    {
                        this.hasError = true;
                        this.errorText = WFSManagementUI.Properties.Resources.RuntimeNotRunningError;
                    }

                    // showDeletedJobs decides whether deleted jobs are included in the result.
                    this.jobs = runtimeHelper.GetJobs(this.showDeletedJobs);
                }
                else
                {
                    // The helper reports connection failures through HasError and
                    // LastErrorMessage, which become the error detail text.
                    this.hasError = true;
                    this.errorText = runtimeHelper.LastErrorMessage;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are traced and turned into the error panel's detail text instead of
                // failing the worker.
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, ex, EventID.GeneralException);

                this.hasError = true;
                this.errorText = ex.Message;
            }
            finally
            {
                // refreshing is reset here on every path out of the try. The completion handler
                // resets it again on the UI thread.
                this.refreshing = false;
                if (runtimeHelper != null)
                {
                    runtimeHelper.Disconnect();
                }
            }

            TraceHelper.TraceExit(SourceNameConstants.MUI);
        }

        /// <summary>
        /// Shows any error if occured.
        /// </summary>
        private void ShowError()
        {
            // The connecting progress display is hidden before the error panel replaces it.
            this.GridWrapper.HideProgress();
            ErrorControl ec = new ErrorControl();
            // The headline names the server; the detail line carries errorText from the last load.
            string msg = string.Format(CultureInfo.InvariantCulture, WFSManagementUI.Properties.Resources.ErrorConnecting, this.currentServer.Name);
            ec.ErrorMessage = msg;
            ec.ErrorDetailMessage = this.errorText;
            // A new ErrorControl is built on each call. Its refresh link retries the load through
            // RefreshView.
            ec.RefreshLinkClicked += this.errorControl_RefreshLinkClicked;
            this.GridWrapper.ShowInfoPanel(ec);
        }

        /// <summary>
        /// Event handler for refresh links.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event argument.</param>
        private void errorControl_RefreshLinkClicked(object sender, EventArgs e)
        {
            // Retries with the current server. RefreshView hides the error panel before starting
            // the worker.
            this.RefreshView(null);
        }

        /// <summary>
        /// Set custom scheduled on selector.
        /// </summary>
        private void SetScheduledOnSelector()
        {
            if (this.GridWrapper.InnerGrid != null)
            {
                // ScheduledOn cells are rendered through DateColumnTemplate.
                this.GridWrapper.InnerGrid.Columns["ScheduledOn"].CellContentTemplateSelector = new DateColumnTemplate();
            }
        }

        /// <summary>
        /// Update after the data grid has been loaded with content.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after DoWork, so the grid and other controls can be touched
            // directly here.
            this.refreshing = false;
            // On error, the grid and the details pane are emptied and the error panel is shown.
            // Selection restore, settings load and the permission refresh are all skipped.
            if (this.hasError)
            {
                this.GridWrapper.ItemsSource = null;
                this.DetailsResultViewControl.RefreshDetails(null);
                this.ShowError();
            }
            else
            {
                // refreshLock is static, so this binding and column setup is serialized across
                // every instance of the control.
                lock (refreshLock)
                {
                    try
                    {
                        if (this.jobs != null)
                        {
                            // Each load wraps the fresh job list in a new collection view, which
                            // supplies the filtering, grouping and sorting used by the grid.
                            this.collectionView = new DataGridCollectionView(this.jobs);

                            // The view is bound only if it discovered item properties; otherwise
                            // the grid is left without a source.
                            if (this.collectionView.ItemProperties.Count > 0)
                            {
                                this.GridWrapper.ItemsSource = this.collectionView;
                            }
                            else
                            {
                                this.GridWrapper.ItemsSource = null;
                            }
                        }
                        else
                        {
                            this.GridWrapper.ItemsSource = null;
                        }

                        // Auto-filtering includes the checked values, and distinct filter values
                        // are taken from both the top level and the view.
                        this.collectionView.AutoFilterMode = Xceed.Wpf.DataGrid.AutoFilterMode.Include;
                        this.collectionView.DistinctValuesConstraint = Xceed.Wpf.DataGrid.DistinctValuesConstraint.TopLevelAndView;

                        // Sets the status column template.
                        this.SetUseCustomContentTemplateSelector();

                        // Columns are addressed by the names of RuntimeJob properties. A name that
                        // matches no column makes this block fail, and the catch then shows the
                        // error panel.
                        this.GridWrapper.InnerGrid.Columns["Name"].IsMainColumn = true;
                        // These columns hold identifiers and internal state that stay out of the
                        // visible grid.
                        this.GridWrapper.InnerGrid.Columns["ID"].Visible = false;
                        this.GridWrapper.InnerGrid.Columns["WorkflowStrongName"].Visible = false;
                        this.GridWrapper.InnerGrid.Columns["ScheduledInstance"].Visible = false;
                        this.GridWrapper.InnerGrid.Columns["DeploymentInstanceId"].Visible = false;
                        this.GridWrapper.InnerGrid.Columns["Disabled"].Visible = false;
                        this.GridWrapper.InnerGrid.Columns["Scheduled"].Visible = false;
                        this.GridWrapper.InnerGrid.Columns["FullName"].Visible = false;
                        this.GridWrapper.InnerGrid.Columns["DeploymentInstance"].Visible = false;

                        // Hiding a column from the column chooser also stops the user from
                        // bringing it back. Status is visible but cannot be removed this way.
                        this.GridWrapper.InnerGrid.Columns["ScheduledInstance"].ShowInColumnChooser = false;
                        this.GridWrapper.InnerGrid.Columns["DeploymentInstanceId"].ShowInColumnChooser = false;
                        this.GridWrapper.InnerGrid.Columns["Disabled"].ShowInColumnChooser = false;
                        this.GridWrapper.InnerGrid.Columns["Scheduled"].ShowInColumnChooser = false;
                        this.GridWrapper.InnerGrid.Columns["FullName"].ShowInColumnChooser = false;
                        this.GridWrapper.InnerGrid.Columns["DeploymentInstance"].ShowInColumnChooser = false;
                        this.GridWrapper.InnerGrid.Columns["Status"].ShowInColumnChooser = false;
                        this.GridWrapper.InnerGrid.Columns["WorkflowStrongName"].ShowInColumnChooser = false;

                        // Default left-to-right order: status icon, name, status text, deployed
                        // by, scheduled on, version, runtime. A saved layout loaded afterwards can
                        // override it.
                        this.GridWrapper.InnerGrid.Columns["Status"].VisiblePosition = 1;
                        this.GridWrapper.InnerGrid.Columns["Name"].VisiblePosition = 2;
                        this.GridWrapper.InnerGrid.Columns["StatusText"].VisiblePosition = 3;
                        this.GridWrapper.InnerGrid.Columns["DeployedBy"].VisiblePosition = 4;
                        this.GridWrapper.InnerGrid.Columns["ScheduledOn"].VisiblePosition = 5;
                        this.GridWrapper.InnerGrid.Columns["Version"].VisiblePosition = 6;
                        this.GridWrapper.InnerGrid.Columns["Runtime"].VisiblePosition = 7;
                        this.GridWrapper.InnerGrid.Columns["Status"].Title = string.Empty;
                        // The icon-only Status column is 20 units wide, and the status text column
                        // is 70.
                        this.GridWrapper.InnerGrid.Columns["Status"].Width = 20;
                        this.GridWrapper.InnerGrid.Columns["StatusText"].Width = 70;

                        // Status has no distinct-value list, so it offers no auto-filter choices.
                        this.collectionView.ItemProperties["Status"].CalculateDistinctValues = false;

                        // Sets the titles.
                        this.GridWrapper.InnerGrid.Columns["DeployedBy"].Title = WFSManagementUI.Properties.Resources.DeployedBy;
                        // Column titles come from the resource strings.
                        this.GridWrapper.InnerGrid.Columns["ScheduledOn"].Title = WFSManagementUI.Properties.Resources.ScheduledOn;
                        this.GridWrapper.InnerGrid.Columns["StatusText"].Title = WFSManagementUI.Properties.Resources.Status;

                        // Sets the date time template.
                        this.SetScheduledOnSelector();
                        // The progress display is hidden only once configuration succeeds; on
                        // failure, ShowError hides it instead.
                        this.GridWrapper.HideProgress();

                        // Set the bolded font
                        this.GridWrapper.InnerGrid.Columns["Name"].IsMainColumn = true;
                    }
                    catch (Exception ex)
                    {
                        // Configuration failures are traced at Critical level and then shown in
                        // the error panel.
                        TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Critical, ex, EventID.GeneralException);
                        this.ShowError();
                    }
                }

                try
                {
                    // Row 0 is the fallback selection when there is no earlier job to restore or
                    // it can't be found.
                    int gridSelectedRow = 0;

                    // An empty view has no row to select, so only the details pane is cleared.
                    if (this.collectionView.Count > 0)
                    {
                        this.GridWrapper.InnerGrid.Focus();
                        // lastSelectedJob was captured by RefreshView before the load started.
                        if (this.lastSelectedJob != null)
                        {
                            // If they are refreshing, attempt to maintain the last selection.
                            int index = this.FindLastSelectedIndex(this.lastSelectedJob.ID.ToString());
                            // If the remembered job is still in the view, its row is selected and
                            // the memory is cleared. If not, row 0 is selected and the memory is
                            // kept, so the next load tries again; RefreshView only captures a new
                            // job while the old one is null.
                            if (index > -1)
                            {
                                this.GridWrapper.InnerGrid.SelectedIndex = index;
                                gridSelectedRow = index;
                                this.lastSelectedJob = null;
                            }
                            else
                            {
                                this.GridWrapper.InnerGrid.SelectedIndex = 0;
                            }
                        }
                        else
                        {
                            this.GridWrapper.InnerGrid.SelectedIndex = 0;
                        }

                        if (this.collectionView.Count > 0)
                        {
                            // The current item is moved to the same row that was selected, either
                            // the restored index or row 0.
                            this.GridWrapper.InnerGrid.CurrentItem = this.collectionView.GetItemAt(gridSelectedRow);
                        }

                        this.GridWrapper.InnerGrid.Focus();
                        // The details pane is refreshed for the row that ends up selected.
                        this.DetailsResultViewControl.RefreshDetails((RuntimeJob)this.GridWrapper.InnerGrid.SelectedItem);
                    }
                    else
                    {
                        // No rows means no job to show, so the details pane is cleared.
                        this.DetailsResultViewControl.RefreshDetails(null);
                    }
                }
                catch (Exception ex)
                {
                    // Failures while restoring the selection are traced and shown in the same
                    // error panel.
                    TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Critical, ex, EventID.GeneralException);
                    this.ShowError();
                }

                // The saved layout is applied after the default column setup, so the user's saved
                // layout takes precedence over the defaults.
                this.GridWrapper.LoadSettings(this.SaveFileName);
                // Permission data is reloaded after each successful load. Until this runs, the
                // permission-gated commands stay disabled.
                this.UpdatePermissionInfo();
            }
        }

        /// <summary>
        /// Finds the last selected index.
        /// </summary>
        /// <param name="id">ID to find.</param>
        /// <returns>The index found.</returns>
        private int FindLastSelectedIndex(string id)
        {
            // Walks the view in display order and compares IDs as strings, ignoring case. For
            // example, if the remembered ID matches the item at position 3, the method returns 3;
            // if nothing matches, it returns -1.
            for (int i = 0; i < this.collectionView.Count; i++)
            {
                RuntimeJob current = (RuntimeJob)this.collectionView.GetItemAt(i);
                if (string.Compare(current.ID.ToString(), id, true, CultureInfo.CurrentCulture) == 0)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Event handler for progress changed event. Used to show a message while connecting.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The progress message names the server being connected to.
            string msg = string.Format(CultureInfo.InvariantCulture, WFSManagementUI.Properties.Resources.ConnectingToMessage, this.currentServer.Name);
            this.GridWrapper.ShowProgress(msg);
        }

        #region IView methods
        /// <summary>
        /// Called by main window when the view is activated.
        /// </summary>
        public void Activate()
        {
        }

        /// <summary>
        /// Called by main window when the view is deactivated.
        /// </summary>
        public void Deactivate()
        {
            // There's nothing to do here if we're planning to delete this view.
            if (!this.deleting)
            {
                // Saves the current layout when the view is deactivated, unless Delete has already
                // removed the settings file.
                this.GridWrapper.SaveSettings(this.SaveFileName);
            }
        }

        /// <summary>
        /// Deletes any profiles associated with this view.
        /// </summary>
        public void Delete()
        {
            // The flag is set before the file is removed, so a later Deactivate does not write it
            // again.
            this.deleting = true;
            string file = this.SaveFileName;
            if (File.Exists(file))
            {
                // Only the settings file for this server is removed; a missing file is ignored.
                File.Delete(file);
            }
        }

        /// <summary>
        /// Refreshes the view.
        /// </summary>
        /// <param name="data">Data to pass and refresh to.</param>
        public void RefreshView(object data)
        {
            // A non-null argument switches the view to another server. It is cast to
            // ServerTreeNode, like the constructor's argument.
            if (data != null)
            {
                this.currentServer = (ServerTreeNode)data;
            }

            // While a load is running, the request is dropped and no second load is queued. A new
            // server passed in data is still stored above, but is only fetched on a later refresh.
            if (this.backgroundWorker.IsBusy)
            {
                return;
            }

            // Remembers a single selected job so the completion handler can reselect it. A job
            // already remembered from an earlier unsuccessful restore is kept.
            if (this.lastSelectedJob == null && this.GridWrapper.InnerGrid.SelectedItems.Count == 1)
            {
                this.lastSelectedJob = (RuntimeJob)this.GridWrapper.InnerGrid.SelectedItems[0];
            }

            // Any error panel from a previous load is removed before the new attempt.
            this.GridWrapper.HideInfoPanel();
            // The server node is passed as the worker argument, although DoWork reads the
            // currentServer field directly.
            this.backgroundWorker.RunWorkerAsync(this.currentServer);
            // The action pane and context menu are rebuilt on the UI thread while the worker runs.
            // The command states are re-evaluated later, after the new data and permissions
            // arrive.
            this.InitializeTasks();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title
        {
            get
            {
                // The title is stored on the grid wrapper rather than in this control.
                return this.GridWrapper.Title;
            }

            set
            {
                this.GridWrapper.Title = value;
            }
        }
        #endregion
    }
}
