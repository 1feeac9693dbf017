/*
 * Shows the security roles of one workflow server as nested lists of servers, runtimes, roles,
 * users and groups, and lets the user add or remove role assignments. RefreshView rebuilds the
 * action pane groups and context menus, clears the shared UISecurityHelper data and starts the
 * background worker. DoWork runs on a worker thread and only checks that the server's runtime can
 * be reached and has a running service. RunWorkerCompleted then loads the roles on the UI thread,
 * can prune empty roles, and binds the result to mainList, with progress and errors shown in
 * overlay panels. The selection handlers set the selected* fields that the command handlers read,
 * and they clear selections in other list boxes of the same level.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.DirectoryServices;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Helpers.UISecurityHelper;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using UIHelper;
using CTXUIHelper = Obrotro.WorkflowStudio.Helpers;
using Application = System.Windows.Application;
using ContextMenu = System.Windows.Controls.ContextMenu;
using ListBox = System.Windows.Controls.ListBox;
using MenuItem = System.Windows.Controls.MenuItem;
using MessageBox = System.Windows.MessageBox;
using Role = Obrotro.WorkflowStudio.Helpers.UISecurityHelper.Role;
using Runtime = UIHelper.Runtime;
using Server = Obrotro.WorkflowStudio.Helpers.UISecurityHelper.Server;
using TextBox = System.Windows.Controls.TextBox;
using User = Obrotro.WorkflowStudio.Helpers.UISecurityHelper.User;
using EventHandler = System.EventHandler;

namespace WFSManagementUI
{
    public partial class SecurityRolesResultViewControl : IView
    {
        #region privates

        /// <summary>
        /// Menu items for the action pane groups. InitializeTasks expects miscMenuItems to hold the
        /// toggle item at index 0 and the refresh item at index 1, the order in which
        /// InitializeMiscTasks adds them.
        /// </summary>
        private readonly ObservableCollection<object> miscMenuItems = new ObservableCollection<object>();
        private readonly ObservableCollection<object> userGroupMenuItems = new ObservableCollection<object>();
        private readonly ObservableCollection<object> roleMenuItems = new ObservableCollection<object>();
        private readonly ObservableCollection<object> helpMenuItems = new ObservableCollection<object>();

        /// <summary>
        /// Nested list boxes that have received a selection, one set per level. A list box joins
        /// its set the first time it selects an item, and the set is then used to clear the
        /// selection in the other lists of that level.
        /// </summary>
        private readonly HashSet<ListBox> serverListBoxes = new HashSet<ListBox>();
        private readonly HashSet<ListBox> runtimeListBoxes = new HashSet<ListBox>();
        private readonly HashSet<ListBox> roleListBoxes = new HashSet<ListBox>();
        private readonly HashSet<ListBox> userListBoxes = new HashSet<ListBox>();
        private readonly HashSet<ListBox> groupListBoxes = new HashSet<ListBox>();

        private MainWindowClass mainWindow;
        private ContextMenu roleContextMenu;
        private ContextMenu userContextMenu;
        /// <summary>
        /// Taken from the control's XAML resources in the constructor rather than created in code.
        /// </summary>
        private BackgroundWorker backgroundWorker;
        /// <summary>
        /// When true, RunWorkerCompleted strips roles that have neither users nor groups. The flag
        /// also sets the label and icon of the toggle menu item.
        /// </summary>
        private bool hideEmptyRoles;
        /// <summary>
        /// Current selections. The selection handlers set and clear them, and the command handlers
        /// read them to decide whether a command can run and what it acts on.
        /// </summary>
        private User selectedUser;
        private ServerTreeNode currentServer;
        private Obrotro.WorkflowStudio.Helpers.UISecurityHelper.Group selectedGroup;
        private Role selectedRole;
        private CTXUIHelper.UISecurityHelper.Runtime selectedRuntime;
        private Server selectedServer;
        /// <summary>
        /// Written by DoWork on the worker thread and read on the UI thread by RunWorkerCompleted
        /// and ShowError after the work ends. DoWork resets both before it does anything else.
        /// </summary>
        private bool hasError;
        private string errorText = "";
        /// <summary>
        /// The role list box that holds the current role selection. OnRoleSelectionChanged compares
        /// against it so that clearing a role in another list does not null selectedRole.
        /// </summary>
        private ListBox currentlySelectedRoleListBox;

        #endregion privates

        #region ctor

        /// <summary>
        ///   Создаёт новый экземпляр класса <see cref = "SecurityRolesResultViewControl" />.
        /// </summary>
        public SecurityRolesResultViewControl(MainWindowClass mainWindow, object data)
        {
            InitializeComponent();
            // Makes this control the binding source for its own XAML.
            DataContext = this;

            // With null data, currentServer stays null, and DoWork, ProgressChanged and ShowError
            // all dereference it. A server node must therefore be supplied before RefreshView
            // runs.
            if (data != null)
            {
                currentServer = (ServerTreeNode)data;
            }

            // The worker is declared as a resource in the XAML, so it can only be looked up after
            // InitializeComponent has loaded that markup.
            backgroundWorker = (BackgroundWorker)FindResource("backgroundWorker");
            this.mainWindow = mainWindow;            
        }

        #endregion ctor

        #region commands

        private void GettingStartedCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Opens Security.html from the Documentation folder next to the running assembly.
        /// </summary>
        private void GettingStartedCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                var currentDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                var appPath = currentDir.Remove(0, 6);
                var startPath = String.Format(CultureInfo.InvariantCulture, @"file://{0}/Documentation/Security.html", appPath);
                // A file URL started through Process goes to the shell, so the page opens in
                // whatever program handles that file type.
                var docTopic = new Process {StartInfo = {FileName = startPath}};
                docTopic.Start();
            }
            catch
            {
                // We ignore any exception encountered here. Most likely cause is that Security.html 
                // was not properly deployed or missing due to user error. We MUST silence this exception 
                // because the only other option is to crash. This is not acceptable since this is a help 
                // document and should not affect crucial ability of the application.
            }
        }

        #endregion commands

        #region activities

        #region General

        /// <summary>
        /// Rebuilds the action pane and both context menus from scratch; RefreshView, RefreshTasks
        /// and the toggle command all call it. The four item collections are cleared first, so each
        /// Initialize*Tasks call finds its collection empty and creates fresh commands and
        /// bindings.
        /// </summary>
        private void InitializeTasks()
        {
            mainWindow.Actions.Items.ClearGroups(mainWindow.CommandBindings, GetType());
            miscMenuItems.Clear();
            userGroupMenuItems.Clear();
            roleMenuItems.Clear();
            helpMenuItems.Clear();

            // Misc tasks have to be built first, because the context menu code below reads
            // miscMenuItems by index.
            InitializeMiscTasks();
            InitializeRoleTasks();
            InitializeUserGroupTasks();

            // helpMenuItems was cleared just above, so the Getting Started item is rebuilt on
            // every call.
            if (helpMenuItems.Count == 0)
            {
                var gettingStartedCommand = new RoutedUICommand(Properties.Resources.GettingStarted, "GettingStartedCommand", GetType());
                mainWindow.CommandBindings.Add(new CommandBinding(gettingStartedCommand, GettingStartedCommandExecute, GettingStartedCommandCanExecute));
                var gettingStartedMenuItem = TaskHelpers.CreateNewMenuItemHelper(gettingStartedCommand, "Images/GettingStarted.ico", "");
                helpMenuItems.Add(gettingStartedMenuItem);
            }
            mainWindow.Actions.Items.CreateGroup(Properties.Resources.Help, Properties.Resources.Help, helpMenuItems);
            
            if (roleContextMenu == null)
            {
                roleContextMenu = new ContextMenu();
            }
            // The role context menu gets the role tasks plus copies of the toggle item (index 0)
            // and the refresh item (index 1). Copies are used because a WPF element can have only
            // one parent, and the originals already sit in the action pane.
            TaskHelpers.PopulateContextMenu(roleContextMenu, roleMenuItems, -1);
            TaskHelpers.AddClonedItemToContextMenu(roleContextMenu, (MenuItem) miscMenuItems[0], false);
            TaskHelpers.AddClonedItemToContextMenu(roleContextMenu, (MenuItem) miscMenuItems[1], false);

            if (userContextMenu == null)
            {
                userContextMenu = new ContextMenu();
            }
            // The user and group context menu gets the remove-assignment task and a copy of
            // Refresh only, without the toggle.
            TaskHelpers.PopulateContextMenu(userContextMenu, userGroupMenuItems, -1);
            TaskHelpers.AddClonedItemToContextMenu(userContextMenu, (MenuItem) miscMenuItems[1], false);
        }

        #endregion General

        #region Misc

        /// <summary>
        /// Builds the Tasks group with the empty-roles toggle and Refresh, and binds F5 to Refresh.
        /// </summary>
        private void InitializeMiscTasks()
        {
            if (miscMenuItems.Count == 0)
            {
                // The label names the action a click will perform. While empty roles are shown
                // (hideEmptyRoles false) it offers Hide, otherwise Show, and the icon below
                // follows the same rule.
                string hideEmptyItem = Properties.Resources.ShowEmptyRoles;
                if (!hideEmptyRoles)
                {
                    hideEmptyItem = Properties.Resources.HideEmptyRoles;
                }
                var toggleEmptyRolesCommand = new RoutedUICommand(hideEmptyItem, "ToggleEmptyRolesCommand", GetType());
                var refreshCommand = new RoutedUICommand(Properties.Resources.Refresh, "RefreshCommand", GetType());

                mainWindow.CommandBindings.Add(new CommandBinding(toggleEmptyRolesCommand, ToggleEmptyRolesVisibilityCommandExecute,
                                                                  ToggleEmptyRolesVisibilityCommandCanExecute));

                mainWindow.CommandBindings.Add(new CommandBinding(refreshCommand, RefreshCommandExecute, RefreshCommandCanExecute));

                /* Toggle Empty Roles */
                var iconPath = "Images/ShowItem.png";
                if (!hideEmptyRoles)
                {
                    iconPath = "Images/HideItem.png";
                }
                
                var toggleShowEmptyRolesMenuItem = TaskHelpers.CreateNewMenuItemHelper(toggleEmptyRolesCommand, iconPath, "");
                miscMenuItems.Add(toggleShowEmptyRolesMenuItem);

                /* Refresh */
                var refreshMenuItem = TaskHelpers.CreateNewMenuItemHelper(refreshCommand, "Images/Refresh.ico", "");
                miscMenuItems.Add(refreshMenuItem);

                // F5 works only while focus is inside this control, because the gesture is added
                // to this control's own InputBindings.
                InputBindings.Add(new KeyBinding(refreshCommand, new KeyGesture(Key.F5)));
            }
            mainWindow.Actions.Items.CreateGroup(Properties.Resources.Tasks, Properties.Resources.Tasks, miscMenuItems);
        }

        #endregion Misc

        #region Users and Groups

        /// <summary>
        /// Builds the Users and Groups group. Its only task removes the selected user or group from
        /// the selected role.
        /// </summary>
        private void InitializeUserGroupTasks()
        {
            if (userGroupMenuItems.Count == 0)
            {
                var removeRoleAssignmentCommand =
                    new RoutedUICommand(Properties.Resources.RemoveFromRole, "RemoveRoleAssignmentCommand", GetType());

                mainWindow.CommandBindings.Add(new CommandBinding(removeRoleAssignmentCommand, RemoveRoleAssignmentCommandExecute,
                                                                  RemoveRoleAssignmentCommandCanExecute));

                var removeRoleAssignmentMenuItem = TaskHelpers.CreateNewMenuItemHelper(removeRoleAssignmentCommand,
                                                                                       "Images/RemoveFromRole.ico", "");
                userGroupMenuItems.Add(removeRoleAssignmentMenuItem);
            }
            mainWindow.Actions.Items.CreateGroup("UsersAndGroups", Properties.Resources.UsersAndGroups, userGroupMenuItems);
        }

        #endregion Users and Groups

        #region Role

        /// <summary>
        /// Builds the Role group. Its only task adds picked users to the selected role.
        /// </summary>
        private void InitializeRoleTasks()
        {
            if (roleMenuItems.Count == 0)
            {
                var addRoleAssignmentCommand = new RoutedUICommand(Properties.Resources.AddRoleAssignment, "AddRoleAssignmentCommand", GetType());

                mainWindow.CommandBindings.Add(new CommandBinding(addRoleAssignmentCommand, AddRoleAssignmentCommandExecute,
                                                                  AddRoleAssignmentCommandCanExecute));

                var addRoleAssignmentMenuItem = TaskHelpers.CreateNewMenuItemHelper(addRoleAssignmentCommand, "Images/AddRoleAssignment.ico", "");

                roleMenuItems.Add(addRoleAssignmentMenuItem);
            }
            mainWindow.Actions.Items.CreateGroup("Role", Properties.Resources.Role, roleMenuItems);
        }

        #region AddRoleAssignmentCommand

        /// <summary>
        /// Adding needs a target role, so the command stays disabled until a role is selected.
        /// </summary>
        private void AddRoleAssignmentCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (selectedRole != null)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Opens the user picker from SecurityUtils. A null result adds nothing; otherwise every
        /// returned object is added to selectedRole.
        /// </summary>
        private void AddRoleAssignmentCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            var control = new SecurityUtils(mainWindow);

            ADObject[] users = control.SelectUsers(mainWindow);

            if (users != null)
            {
                control.AddUser(selectedRole, users, false);
            }
        }

        #endregion AddRoleAssignmentCommand

        #region RemoveRoleAssignmentCommand

        /// <summary>
        /// Reads the binary objectSid property of a directory entry and converts it to its string
        /// form (S-1-5-...) with ConvertSidToStringSid. It throws Win32Exception if the conversion
        /// fails. The string buffer the API allocates is released with LocalFree in finally, even
        /// if marshalling the string throws.
        /// </summary>
        public static string GetSIDString(DirectoryEntry dirEntry)
        {
            var sidAsBytes = (byte[]) dirEntry.Properties["objectSid"].Value;
            IntPtr sidAsString;
            String tt = "";
            if (!ConvertSidToStringSid(sidAsBytes, out sidAsString))
                throw new Win32Exception();


            try
            {
                tt = Marshal.PtrToStringAuto(sidAsString);
            }
            finally
            {
                LocalFree(sidAsString);
            }
            return tt;
        }

        /// <summary>
        /// Win32 SID helpers used by GetSIDString and GetName. SetLastError lets
        /// Marshal.GetLastWin32Error report why a call failed.
        /// </summary>
        [DllImport("advapi32", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool ConvertSidToStringSid([MarshalAs(UnmanagedType.LPArray)] byte[] pSID, out IntPtr ptrSid);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr LocalFree(IntPtr hMem);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool LookupAccountSid(
            [In, MarshalAs(UnmanagedType.LPTStr)] string systemName,
            IntPtr sid,
            [Out, MarshalAs(UnmanagedType.LPTStr)] StringBuilder name,
            ref int cbName,
            StringBuilder referencedDomainName,
            ref int cbReferencedDomainName,
            out int use
            );

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool ConvertStringSidToSid(
            [In, MarshalAs(UnmanagedType.LPTStr)] string pStringSid,
            ref IntPtr sid
            );

        /// <summary>
        /// Resolves a string SID to DOMAIN\account with the two-call LookupAccountSid pattern. The
        /// first call passes empty buffers and zero sizes; it only reports the required lengths in
        /// cchName and cchReferencedDomainName, and its result is ignored. The second call fills
        /// buffers of those sizes. A failed conversion or lookup throws an Exception carrying the
        /// Win32 error text.
        /// </summary>
        public static string GetName(string sid)
        {
            IntPtr sidPtr = IntPtr.Zero;

            int cchName = 0;
            int cchReferencedDomainName = 0;
            int peUse;
            StringBuilder referencedDomainName = new StringBuilder();
            uint error;
            StringBuilder name = new StringBuilder();

            bool converted = ConvertStringSidToSid(sid, ref sidPtr);

            if (!converted)
            {
                // The last error is read before FreeHGlobal so that the freeing call cannot
                // overwrite it.
                error = (uint)Marshal.GetLastWin32Error();
                Marshal.FreeHGlobal(sidPtr);
                throw new Exception((new Win32Exception((int)error)).Message);
            }

            bool success = LookupAccountSid(
                null, // name of local or remote computer
                sidPtr, // security identifier
                name, // account name buffer
                ref cchName, // size of account name buffer 
                referencedDomainName, // domain name
                ref cchReferencedDomainName, // size of domain name buffer
                out peUse); // SID type

            // Buffers are sized from the lengths the first call reported.
            referencedDomainName = new StringBuilder(cchReferencedDomainName);
            name = new StringBuilder(cchName);
            success = LookupAccountSid(
                null, // name of local or remote computer
                sidPtr, // security identifier
                name, // account name buffer
                ref cchName, // size of account name buffer 
                referencedDomainName, // domain name
                ref cchReferencedDomainName, // size of domain name buffer
                out peUse); // SID type

            if (!success)
            {
                error = (uint)Marshal.GetLastWin32Error();
                Marshal.FreeHGlobal(sidPtr);
                throw new Exception((new Win32Exception((int)error)).Message); ;
            }

            Marshal.FreeHGlobal(sidPtr);

            // For example, a domain part of BUILTIN and a name of Administrators yields
            // BUILTIN\Administrators.
            return referencedDomainName.ToString() + @"\" + name.ToString();
        }
        /// <summary>
        /// Enabled when a user or a group is selected; this check does not look at selectedRole.
        /// </summary>
        private void RemoveRoleAssignmentCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if ((selectedGroup != null) || (selectedUser != null))
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Removes the selected user through SecurityUtils and the selected group directly on the
        /// role. Selecting a user deselects the group lists and the reverse, so normally only one
        /// branch runs. A failure shows an error box built from the EVENTID_6302 resource (item
        /// name, role name, two line breaks, exception message) and does not stop the other branch.
        /// </summary>
        private void RemoveRoleAssignmentCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            var control = new SecurityUtils(mainWindow);

            if (selectedUser != null)
            {
                try
                {
                    control.RemoveUser(selectedRole, selectedUser);
                }
                catch (Exception ex)
                {
                    string localMessage = String.Format(CultureInfo.InvariantCulture, Obrotro.WorkflowStudio.Helpers.Properties.Resources.EVENTID_6302, selectedUser.Name, selectedRole.Name, Environment.NewLine, Environment.NewLine, ex.Message);
                    MessageBox.Show(localMessage, Properties.Resources.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }

            if (selectedGroup != null)
            {
                try
                {
                    selectedRole.RemoveAssignment(selectedGroup);
                }
                catch (Exception ex)
                {
                    string localMessage = String.Format(CultureInfo.InvariantCulture, Obrotro.WorkflowStudio.Helpers.Properties.Resources.EVENTID_6302, selectedGroup.Name, selectedRole.Name, Environment.NewLine, Environment.NewLine, ex.Message);

                    MessageBox.Show(localMessage, Properties.Resources.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            // Makes WPF run the CanExecute handlers again, so menu items reflect the changed
            // assignments and selection.
            CommandManager.InvalidateRequerySuggested();            
        }

        #endregion RemoveRoleAssignmentCommand

        #region ToggleEmptyRolesVisibilityCommand

        private void ToggleEmptyRolesVisibilityCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Flips HideEmptyRoles, relabels the toggle in the action pane and reloads. It assumes the
        /// first action pane group is Tasks with the toggle as its first child, which matches the
        /// order in which InitializeTasks creates groups and items. RefreshView already calls
        /// InitializeTasks; the call at the end rebuilds the menus once more so the icon and label
        /// follow the new flag.
        /// </summary>
        private void ToggleEmptyRolesVisibilityCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (HideEmptyRoles)
            {
                HideEmptyRoles = false;

                var group = (TaskGroup) (mainWindow.Actions.Items.GroupItems.Items[0]);

                var item = (MenuItem) group.GroupItems.Children[0];
                var header = (TextBlock) item.Header;
                header.Text = Properties.Resources.HideEmptyRoles;

                RefreshView(null);
            }
            else
            {
                HideEmptyRoles = true;

                var group = (TaskGroup) (mainWindow.Actions.Items.GroupItems.Items[0]);
                var item = (MenuItem) group.GroupItems.Children[0];
                var header = (TextBlock) item.Header;
                header.Text = Properties.Resources.ShowEmptyRoles;

                RefreshView(null);
            }
            InitializeTasks();
        }

        #endregion ToggleEmptyRolesVisibilityCommand

        /// <summary>
        ///   The ListBox doesn't handle the parent event well
        /// </summary>
        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A nested list box would otherwise consume wheel events. The original event is marked
            // handled, and a fresh MouseWheel event is raised on the ScrollViewer named
            // ListScrollViewer inside mainList, so the whole page scrolls. If that ScrollViewer is
            // not found, the wheel movement is dropped.
            if (sender is ListBox && !e.Handled)
            {
                e.Handled = true;
                var evt = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta) {RoutedEvent = MouseWheelEvent, Source = sender};
                var parent = (ScrollViewer) UIHelper.WPFHelpers.FindVisualElement(mainList, "ListScrollViewer");
                if (parent != null)
                {
                    parent.RaiseEvent(evt);
                }
            }
        }

        #endregion Role

        #region RefreshCommand

        private void RefreshCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void RuntimeTemplateExpander_Expanded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The Refresh menu item and F5 both reload through RefreshView.
        /// </summary>
        private void RefreshCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            RefreshView(null);
        }

        #endregion RefreshCommand

        #region Background Worker

        /// <summary>
        /// Returns true if any service in runtime.Runtimes reports Running, and false for an empty
        /// list. The loop does not stop at the first match.
        /// </summary>
        private static bool HasRunningRuntime(Runtime runtime)
        {
            bool hasRunningRuntime = false;
            foreach (GALRETIAWorkflowRuntime r in runtime.Runtimes)
            {
                if (r.ServiceStatus == RuntimeStatus.Running)
                {
                    hasRunningRuntime = true;
                }
            }
            return hasRunningRuntime;
        }

        /// <summary>
        /// Runs on the worker thread and only checks reachability. It connects to currentServer's
        /// runtime, records an error if the connection reported one or no runtime service is
        /// running, and disconnects in finally. Role data is loaded later on the UI thread. DoWork
        /// reads the currentServer field, not e.Argument.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            errorText = "";
            hasError = false;

            // Raises ProgressChanged on the UI thread, which shows the connecting message.
            backgroundWorker.ReportProgress(0);

            Runtime runtime = new Runtime();
            try
            {
                // A failed connection can surface either through HasError and LastErrorMessage or
                // as an exception, and both paths end with hasError set.
                runtime.Connect(currentServer.Name);
                if (!runtime.HasError)
                {
                    if (!HasRunningRuntime(runtime))
                    {
                        hasError = true;
                        errorText = Properties.Resources.RuntimeNotRunningError;
                    }
                }
                else
                {
                    hasError = true;
                    errorText = runtime.LastErrorMessage;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are traced and turned into the same error state, so
                // RunWorkerCompleted shows the error panel from hasError.
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, ex, EventID.GeneralException);
                hasError = true;
                errorText = ex.Message;
            }
            finally
            {
                if (runtime != null)
                {
                    runtime.Disconnect();
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork. On error it shows the error panel and leaves
        /// mainList unbound. Otherwise it reloads security data for the current server into the
        /// shared helper, prunes empty roles if asked, and binds the server list.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (hasError)
            {
                ShowError();
                return;
            }

            try
            {
                // Clears first so that data from an earlier load does not linger in the shared
                // singleton.
                UISecurityHelper.Instance.Clear(true);
                UISecurityHelper.Instance.RefreshServers(true, currentServer.Server.Name);

                if (hideEmptyRoles)
                {
                    foreach (Server server in UISecurityHelper.Servers)
                    {
                        foreach (global::Obrotro.WorkflowStudio.Helpers.UISecurityHelper.Runtime runtime in server.Runtimes)
                        {
                            // Scans from the end, and after each removal restarts at the new last
                            // index. Example with roles [A empty, B with users, C empty]: i=2
                            // removes C and restarts at 1; B stays and i becomes 0; A is removed
                            // and i restarts at 0 (B), then drops to -1, leaving [B].
                            for (int i = runtime.Roles.Count -1; i >=0 ; )
                            {
                                var role = runtime.Roles[i];
                                if ((role.Users.Count == 0) && (role.Groups.Count == 0))
                                {
                                    runtime.Roles.RemoveAt(i);
                                    i = runtime.Roles.Count -1;
                                }
                                else
                                {
                                    i--;
                                }
                            }
                        }
                    }
                }
                HideProgress();

                // Bound only after pruning, so the list never shows roles that are about to be
                // removed.
                mainList.ItemsSource = UISecurityHelper.Servers;
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, ex, EventID.GeneralException);
                ShowError();
            }
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // ConnectingToMessage is formatted with the server name; the percentage passed to
            // ReportProgress is not used.
            var message = String.Format(CultureInfo.InvariantCulture, Properties.Resources.ConnectingToMessage, currentServer.Name);

            ShowProgress(message);
        }
        /// <summary>
        /// Shortcut to the shared helper singleton, used above to reach Instance and Servers.
        /// </summary>
        public static CTXUIHelper.UISecurityHelper.UISecurityHelper UISecurityHelper { get { return CTXUIHelper.UISecurityHelper.UISecurityHelper.Instance; } }


        /// <summary>
        /// Replaces the progress panel with an error control that names the server and shows
        /// errorText as the detail. Its refresh link restarts the load through RefreshView.
        /// </summary>
        private void ShowError()
        {
            HideProgress();
            var errorControl = new ErrorControl();

            var message = String.Format(CultureInfo.InvariantCulture, Properties.Resources.ErrorConnecting, currentServer.Name);

            errorControl.ErrorMessage = message;
            errorControl.ErrorDetailMessage = errorText;
            errorControl.RefreshLinkClicked += errorControl_RefreshLinkClicked;
            ShowInfoPanel(errorControl);
        }
        #endregion Background Worker

        #endregion activities

        #region IView Members

        /// <summary>
        /// Only flips the flag; the list changes on the next load, so callers follow it with
        /// RefreshView.
        /// </summary>
        public bool HideEmptyRoles
        {
            get { return hideEmptyRoles; }
            set { hideEmptyRoles = value; }
        }

        public void Activate()
        {
        }

        /// <summary>
        /// Unbinds the list and empties the shared helper when the view is left. Exceptions are
        /// caught, so leaving the view cannot fail here.
        /// </summary>
        public void Deactivate()
        {

            try
            {
                mainList.ItemsSource = null;
                CTXUIHelper.UISecurityHelper.UISecurityHelper.Instance.Clear(true);
            }
            catch (Exception e)
            {
                string localError = e.Message;
            }
        }

        public void Delete()
        {
        }

        /// <summary>
        /// Stored directly in TitleLabel's content.
        /// </summary>
        public string Title
        {
            get { return (string) TitleLabel.Content; }
            set { TitleLabel.Content = value; }
        }

        /// <summary>
        /// Rebuilds the menus and starts a load unless one is already running. The list is unbound
        /// and the helper cleared before the worker starts, since RunWorkerCompleted refills that
        /// shared data. The wait cursor lasts only until the worker is started, because the work
        /// continues asynchronously; the progress panel covers the rest.
        /// </summary>
        public void RefreshView(object data)
        {
            mainWindow.Cursor = Cursors.Wait;
            try
            {
                InitializeTasks();
                // A second refresh during a load is ignored, though the menus above have already
                // been rebuilt.
                if (backgroundWorker.IsBusy)
                {
                    return;
                }

                mainList.ItemsSource = null;
                CTXUIHelper.UISecurityHelper.UISecurityHelper.Instance.Clear(true);

                backgroundWorker.RunWorkerAsync(currentServer);
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, ex, EventID.GeneralException);
            }
            finally
            {
                mainWindow.Cursor = null;
            }
        }

        /// <summary>
        /// Rebuilds the action pane and context menus without reloading any data.
        /// </summary>
        public void RefreshTasks()
        {
            InitializeTasks();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Keeps one selected server across all server list boxes. A list joins serverListBoxes on
        /// its first selection, and every other registered list is deselected. A removed server
        /// clears selectedServer.
        /// </summary>
        public void OnServerSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0 && e.RemovedItems[0] is Server)
            {
                selectedServer = null;
            }

            if (e.AddedItems.Count > 0 && e.AddedItems[0] is Server)
            {
                selectedServer = e.AddedItems[0] as Server;


                var selectedSender = sender as ListBox;

                serverListBoxes.Add(selectedSender);

                foreach (var list in serverListBoxes)
                {
                    if (list != selectedSender)
                    {
                        if (list.SelectedIndex != -1)
                        {
                            list.SelectedIndex = -1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selecting a runtime deselects the other runtime lists, then clears deeper selections. It
        /// finds the roles list inside the selected runtime's item. It deselects every other
        /// registered roles list, and for each role in those lists it deselects every registered
        /// users and groups list except that role's own.
        /// </summary>
        public void OnRuntimeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0 && e.RemovedItems[0] is CTXUIHelper.UISecurityHelper.Runtime)
            {
                selectedRuntime = null;
            }

            if (e.AddedItems.Count > 0 && e.AddedItems[0] is CTXUIHelper.UISecurityHelper.Runtime)
            {
                selectedRuntime = e.AddedItems[0] as CTXUIHelper.UISecurityHelper.Runtime;
                var selectedSender = sender as ListBox;

                runtimeListBoxes.Add(selectedSender);

                foreach (var list in runtimeListBoxes)
                {
                    if (list != selectedSender)
                    {
                        if (list.SelectedIndex != -1)
                        {
                            list.SelectedIndex = -1;
                        }
                    }
                }

                CTXUIHelper.UISecurityHelper.Runtime item = e.AddedItems[0] as CTXUIHelper.UISecurityHelper.Runtime;

                // ContainerFromItem returns null when no container has been generated for the
                // item, and the deeper clearing is then skipped. The lookup assumes the item's
                // first visual child is a Border wrapping the ContentPresenter that hosts the data
                // template, so that FindName can find the named list inside it.
                ListBoxItem a = selectedSender.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;

                if (a != null)
                {
                    DataTemplate myDataTemplate = a.ContentTemplate;
                    var myBorder = VisualTreeHelper.GetChild(a, 0) as Border;
                    var myContentPresenter = myBorder.Child as ContentPresenter;
                    ListBox lbRoles = myDataTemplate.FindName("lbRoles", myContentPresenter) as ListBox;

                    foreach (var list in roleListBoxes)
                    {
                        if (list != lbRoles)
                        {
                            if (list.SelectedIndex != -1)
                            {
                                list.SelectedIndex = -1;
                            }

                            if (list.Items.Count > 0)
                            {
                                foreach (Role role in list.Items)
                                {
                                    ListBoxItem l = list.ItemContainerGenerator.ContainerFromItem(role) as ListBoxItem;
                                    if (l != null)
                                    {
                                        DataTemplate data = l.ContentTemplate;
                                        var border = VisualTreeHelper.GetChild(l, 0) as Border;
                                        var content = border.Child as ContentPresenter;
                                        ListBox lbUsers = data.FindName("lbUsers", content) as ListBox;

                                        foreach (var listBox in userListBoxes)
                                        {
                                            if (listBox != lbUsers)
                                            {
                                                if (listBox.SelectedIndex != -1)
                                                {
                                                    listBox.SelectedIndex = -1;
                                                }
                                            }
                                        }

                                        ListBox lbGroups = data.FindName("lbGroups", content) as ListBox;

                                        foreach (var listBox in groupListBoxes)
                                        {
                                            if (listBox != lbGroups)
                                            {
                                                if (listBox.SelectedIndex != -1)
                                                {
                                                    listBox.SelectedIndex = -1;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps a single selected role across all role lists and clears user and group selections
        /// outside the newly selected role.
        /// </summary>
        public void OnRoleSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0 && e.RemovedItems[0] is Role)
            {

                var selectedSender1 = sender as ListBox;

                // When a role is picked in another list, this handler has already moved
                // currentlySelectedRoleListBox to that list before deselecting the old one. The
                // removal event from the old list therefore leaves the new selectedRole in place.
                if (selectedSender1 == currentlySelectedRoleListBox)
                {
                    selectedRole = null;
                }
            }

            if (e.AddedItems.Count > 0 && e.AddedItems[0] is Role)
            {
                selectedRole = e.AddedItems[0] as Role;
                currentlySelectedRoleListBox = sender as ListBox;
                roleListBoxes.Add(currentlySelectedRoleListBox);

                foreach (var list in roleListBoxes)
                {
                    if (list != currentlySelectedRoleListBox)
                    {
                        if (list.SelectedIndex != -1)
                        {
                            list.SelectedIndex = -1;
                        }
                    }
                }

                Role item = e.AddedItems[0] as Role;

                ListBoxItem a = currentlySelectedRoleListBox.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;

                if (a != null)
                {
                    DataTemplate myDataTemplate = a.ContentTemplate;
                    var myBorder = VisualTreeHelper.GetChild(a, 0) as Border;
                    var myContentPresenter = myBorder.Child as ContentPresenter;
                    // Lists inside the selected role keep their selection; user and group lists of
                    // every other role are deselected.
                    ListBox lbUsers = myDataTemplate.FindName("lbUsers", myContentPresenter) as ListBox;

                    foreach (var list in userListBoxes)
                    {
                        if (list != lbUsers)
                        {
                            if (list.SelectedIndex != -1)
                            {
                                list.SelectedIndex = -1;
                            }
                        }
                    }

                    ListBox lbGroups = myDataTemplate.FindName("lbGroups", myContentPresenter) as ListBox;

                    foreach (var list in groupListBoxes)
                    {
                        if (list != lbGroups)
                        {
                            if (list.SelectedIndex != -1)
                            {
                                list.SelectedIndex = -1;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps a single user selection across all user lists and also deselects every group list,
        /// so selecting a user drops any group selection and the remove command acts on the user.
        /// </summary>
        public void OnUserSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0 && e.RemovedItems[0] is User)
            {
                selectedUser = null;
            }

            if (e.AddedItems.Count > 0 && e.AddedItems[0] is User)
            {
                selectedUser = e.AddedItems[0] as User;
                var selectedSender = sender as ListBox;

                userListBoxes.Add(selectedSender);

                foreach (var list in userListBoxes)
                {
                    if (list != selectedSender)
                    {
                        if (list.SelectedIndex != -1)
                        {
                            list.SelectedIndex = -1;
                        }
                    }
                }

                foreach (var list in groupListBoxes)
                {
                    if (list.SelectedIndex != -1)
                    {
                        list.SelectedIndex = -1;
                    }
                }
            }
        }

        /// <summary>
        /// The group counterpart of OnUserSelectionChanged: selecting a group deselects the other
        /// group lists and all user lists.
        /// </summary>
        public void OnGroupSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0 && e.RemovedItems[0] is Obrotro.WorkflowStudio.Helpers.UISecurityHelper.Group)
            {
                selectedGroup = null;
            }

            if (e.AddedItems.Count > 0 && e.AddedItems[0] is Obrotro.WorkflowStudio.Helpers.UISecurityHelper.Group)
            {
                selectedGroup = e.AddedItems[0] as Obrotro.WorkflowStudio.Helpers.UISecurityHelper.Group;
                var selectedSender = sender as ListBox;

                groupListBoxes.Add(selectedSender);

                foreach (var list in groupListBoxes)
                {
                    if (list != selectedSender)
                    {
                        if (list.SelectedIndex != -1)
                        {
                            list.SelectedIndex = -1;
                        }
                    }
                }

                foreach (var list in userListBoxes)
                {
                    if (list.SelectedIndex != -1)
                    {
                        list.SelectedIndex = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Gives each users or groups list the user context menu. InitializeTasks must have created
        /// userContextMenu by then; otherwise the list gets no menu.
        /// </summary>
        private void ListLoaded(object sender, RoutedEventArgs e)
        {
            var listBox = sender as ListBox;
            listBox.ContextMenu = userContextMenu;
        }

        /// <summary>
        /// Gives each role expander the role context menu, with the same precondition on
        /// InitializeTasks.
        /// </summary>
        private void ExpanderLoaded(object sender, RoutedEventArgs e)
        {
            var expander = sender as Expander;
            expander.ContextMenu = roleContextMenu;
        }

        void errorControl_RefreshLinkClicked(object sender, EventArgs e)
        {
            RefreshView(null);
        }

        /// <summary>
        /// Focusing an item selects it, then walks up the visual tree and selects each enclosing
        /// ListBoxItem in its own list. For a user inside role R of runtime T, this sets the role
        /// list to R, the runtime list to T and the server list to the owning server, then returns.
        /// The walk also ends when the tree runs out without a Server item.
        /// </summary>
        public void OnListItemFocus(object sender, RoutedEventArgs e)
        {
            var item = sender as ListBoxItem;
            var selected = ItemsControl.ItemsControlFromItemContainer(item) as ListBox;
            selected.SelectedIndex = selected.ItemContainerGenerator.IndexFromContainer(item);
            var parent = (DependencyObject)selected;
            while (parent != null)
            {
                parent = VisualTreeHelper.GetParent(parent);
                if (parent is ListBoxItem)
                {
                    var parentItem = parent as ListBoxItem;
                    selected = ItemsControl.ItemsControlFromItemContainer(parentItem) as ListBox;
                    int index = selected.ItemContainerGenerator.IndexFromContainer(parentItem);
                    if (selected.SelectedIndex != index)
                    {
                        selected.SelectedIndex = index;
                    }
                    if (parentItem.Content is Server)
                    {
                        return;
                    }
                }
            }
        }

        #endregion Event Handlers

        #region Info Panel
        /// <summary>
        /// Replaces any earlier info control, so only one message is shown at a time.
        /// </summary>
        public void ShowInfoPanel(UIElement infoControl)
        {
            InfoPanel.Visibility = Visibility.Visible;
            InfoPanel.Children.Clear();

            InfoPanel.Children.Add(infoControl);
        }

        public void HideInfoPanel()
        {
            InfoPanel.Visibility = Visibility.Hidden;
        }
        #endregion Info Panel

        #region Progress Panel

        public void ShowProgress(string message)
        {
            // Progress and the info panel share the same space, so the info panel is hidden first.
            HideInfoPanel();
            ProgressPanel.Visibility = Visibility.Visible;
            Progress.ProgressMessage = message;
        }

        public void HideProgress()
        {
            ProgressPanel.Visibility = Visibility.Hidden;
        }

        #endregion Progress Panel
    }
}
