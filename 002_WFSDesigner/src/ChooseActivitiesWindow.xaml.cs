/*
 * Lists the workflow activity toolbox entries found in the local configuration's
 * ProjectSettings/Defaults section and lets the user change each entry's ShowInToolBox flag, one
 * at a time or across a multi-selection. The user can also sort by clicking column headers, reset
 * the flags to the application configuration, and import activity types from chosen assemblies.
 * Window_Loaded fills ListToolBoxItems through PopulateActivityList, and the list view shows them
 * through the "cvs" CollectionViewSource. AddToConfig appends imported types to both
 * ListToolBoxItems and ListNewToolBoxItems, so imported entries can be told apart from configured
 * ones. CheckedHandler and UncheckedHandler record the row last toggled, and
 * CheckActivityCommandExecute reads it later; lastHeaderClicked carries the sort state between
 * PopulateActivityList and GridViewColumnHeaderClickedHandler.
 */
namespace WFSDesigner
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media.Imaging;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.Helpers;
    using Obrotro.WorkflowStudio.User;
    using UIHelper;
    using WFSDesignerLibrary;

    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Reflection;
    using System.Windows.Data;
    using Button = System.Windows.Controls.Button;
    using CheckBox = System.Windows.Controls.CheckBox;
    using GroupBox = System.Windows.Controls.GroupBox;
    using HelperResources = Obrotro.WorkflowStudio.Helpers.Properties.Resources;
    using Image = System.Windows.Controls.Image;
    using ListView = System.Windows.Controls.ListView;
    using MessageBox = System.Windows.MessageBox;
    using StudioResources = Obrotro.WorkflowStudio.WFSResources.Properties.Resources;
    using UserControl = System.Windows.Controls.UserControl;
    using Window = System.Windows.Window;
    using WPFHelpers = UIHelper.WPFHelpers;

    public partial class ChooseActivitiesWindow : Window
    {
        /// <summary>
        /// The command's Parameter selects the branch in CheckActivityCommandExecute: null copies
        /// the state of the row last toggled to the rest of the selection, and "SpaceBar" inverts
        /// the selected item's state across the selection.
        /// </summary>
        public static RoutedUICommand CheckActivityCommand = new RoutedUICommand("CheckActivityCommand", "CheckActivityCommand", typeof(ChooseActivitiesWindow));
        /// <summary>
        /// Set by CheckedHandler and UncheckedHandler to the row whose checkbox changed last; the
        /// null-parameter branch of CheckActivityCommandExecute uses its ShowInToolBox as the value
        /// to copy.
        /// </summary>
        private ToolBoxItemConfigurationElement lastCheckedOrUnCheckedItem;
        //============================================================================
        //
        // Used to prevent window from being resized by user when opened.
        //
        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hwnd, int index);
        /// <summary>
        /// Together with GetWindowLong, reads and rewrites the native style bits of this window's
        /// handle in OnSourceInitialized.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hwnd, int index, int newStyle);

        /// <summary>
        /// Header whose arrow image currently shows the sort direction; null until
        /// PopulateActivityList sets it to the Name column header.
        /// </summary>
        private GridViewColumnHeader lastHeaderClicked;

        /// <summary>
        /// Rows shown in the list, both configured and imported; PopulateActivityList appends to it
        /// without clearing it first.
        /// </summary>
        private ObservableCollection<ToolBoxItemConfigurationElement> listToolBoxItems = new ObservableCollection<ToolBoxItemConfigurationElement>();

        /// <summary>
        /// Entries added by AddToConfig since the window loaded; each entry here is also in
        /// listToolBoxItems.
        /// </summary>
        private List<ToolBoxItemConfigurationElement> listNewToolBoxItems = new List<ToolBoxItemConfigurationElement>();

        public ChooseActivitiesWindow()
        {
            this.InitializeComponent();
            // Making the window its own DataContext lets the XAML bind to ListToolBoxItems and the
            // other public members.
            this.DataContext = this;
        }

        /// <summary>
        /// The native handle exists only from this point, so the style change cannot be made
        /// earlier, for example in the constructor.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            //
            // Fix to prevent resizing of window when opened. This is done by removing the WS_MINIMIZEBOX
            // and WS_MAXIMIZEBOX Windows Styles within the window.
            // Refer to this page for the Window Styles:
            // http://msdn.microsoft.com/en-us/library/ms632600.aspx#window_features
            //
            const int GWL_STYLE = -16;
            var wih = new System.Windows.Interop.WindowInteropHelper(this);
            var hwnd = wih.Handle;
            int style = GetWindowLong(hwnd, GWL_STYLE);

            // Take away the Window Styles for WS_MINIMIZEBOX and WS_MAXIMIZEBOX
            style = style & (~0x00020000) & (~0x00010000);

            // Writes the reduced style back to the same GWL_STYLE slot; only the two masked bits
            // differ from what was read.
            SetWindowLong(hwnd, GWL_STYLE, style);
        }

        private void CheckActivityCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled; CheckActivityCommandExecute itself does nothing when the selection
            // is empty.
            e.CanExecute = true;
        }

        private void CheckActivityCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // With no row selected, neither branch runs and the selection is not touched.
            if (this.ActivityListView.SelectedItems.Count >= 1)
            {
                // Save the currently selected items in a separate List since we are
                //   going to operate on nested items of this list, and if the selection
                //   changes, we lose all the items in the Listview's internal Selected list.
                var savedList = new List<ToolBoxItemConfigurationElement>();
                foreach (ToolBoxItemConfigurationElement item in this.ActivityListView.SelectedItems)
                {
                    savedList.Add(item);
                }

                // Null parameter: the clicked checkbox has already toggled its own row, so its new
                // value is copied to every other selected row. Example: rows A, B and C are
                // selected and the user unchecks B; A and C are then set to false.
                if (null == e.Parameter)
                {
                    foreach (ToolBoxItemConfigurationElement item in savedList)
                    {
                        // The source row already has the new value, so it is skipped.
                        if (item != this.lastCheckedOrUnCheckedItem)
                        {
                            try
                            {
                                item.ShowInToolBox = this.lastCheckedOrUnCheckedItem.ShowInToolBox;
                                // ContainerFromItem returns null for rows that have no generated
                                // container, such as virtualized rows scrolled out of view; those
                                // rows get only the model change.
                                var container = this.ActivityListView.ItemContainerGenerator.ContainerFromItem(item) as ListViewItem;
                                if (null != container)
                                {
                                    var matchList = WPFHelpers.FindDownInTree(container, new WPFHelpers.FinderMatchName("cbShow"));
                                    if (null != matchList && matchList.Count > 0)
                                    {
                                        var checkBox = matchList[0] as CheckBox;
                                        if (null != checkBox)
                                        {
                                            BindingExpression binding = checkBox.GetBindingExpression(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty);
                                            // Makes the checkbox re-read ShowInToolBox so a
                                            // visible row shows the copied value at once.
                                            binding.UpdateTarget();
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure on one item is traced with event id 8302, and the loop
                                // goes on with the next saved item.
                                TraceHelper.TraceException(
                                    SourceNameConstants.DUI,
                                    TraceEventType.Error,
                                    ex,
                                    8302);
                            }
                        }
                    }
                }
                else if (e.Parameter.ToString() == "SpaceBar")
                {
                    // SpaceBar: the new state is the inverse of SelectedItem, and it is applied to
                    // every selected row. Example: A is checked and B is unchecked, and
                    // SelectedItem is A; both rows become unchecked.
                    var lastItem = this.ActivityListView.SelectedItem as ToolBoxItemConfigurationElement;
                    bool newState = !lastItem.ShowInToolBox;
                    foreach (ToolBoxItemConfigurationElement item in savedList)
                    {
                        try
                        {
                            // Unlike the null branch, this branch also writes the row the state
                            // was taken from, because no checkbox has toggled it yet.
                            item.ShowInToolBox = newState;
                            var container = this.ActivityListView.ItemContainerGenerator.ContainerFromItem(item) as ListViewItem;
                            if (null != container)
                            {
                                var matchList = WPFHelpers.FindDownInTree(container, new WPFHelpers.FinderMatchName("cbShow"));
                                if (null != matchList && matchList.Count > 0)
                                {
                                    var checkBox = matchList[0] as CheckBox;
                                    if (null != checkBox)
                                    {
                                        BindingExpression binding = checkBox.GetBindingExpression(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty);
                                        binding.UpdateTarget();
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            TraceHelper.TraceException(
                                SourceNameConstants.DUI,
                                TraceEventType.Error,
                                ex,
                                8302);
                        }
                    }
                }

                // Restore the list of selected items.
                foreach (var item in savedList)
                {
                    // Adds each saved item back to the selection, so the multi-selection survives
                    // any selection change caused by the checkbox interaction.
                    this.ActivityListView.SelectedItems.Add(item);
                }
            }
        }

        /// <summary>
        /// The checkbox sits in a cell template; its TemplatedParent is the ContentPresenter whose
        /// Content is the row's ToolBoxItemConfigurationElement.
        /// </summary>
        public void CheckedHandler(object sender, RoutedEventArgs e)
        {
            var check = sender as CheckBox;
            var cp = check.TemplatedParent as ContentPresenter;
            this.lastCheckedOrUnCheckedItem = cp.Content as ToolBoxItemConfigurationElement;
        }

        /// <summary>
        /// Same as CheckedHandler, so a toggle in either direction records the row for the command.
        /// </summary>
        public void UncheckedHandler(object sender, RoutedEventArgs e)
        {
            var check = sender as CheckBox;
            var cp = check.TemplatedParent as ContentPresenter;
            this.lastCheckedOrUnCheckedItem = cp.Content as ToolBoxItemConfigurationElement;
        }

        /// <summary>
        /// Collection of all rows, configured and imported, that the view reads through its
        /// bindings.
        /// </summary>
        public ObservableCollection<ToolBoxItemConfigurationElement> ListToolBoxItems
        {
            get
            {
                return this.listToolBoxItems;
            }

            set
            {
                this.listToolBoxItems = value;
            }
        }

        /// <summary>
        /// Entries imported by AddToConfig since the window loaded; read-only, so callers cannot
        /// replace the list.
        /// </summary>
        public List<ToolBoxItemConfigurationElement> ListNewToolBoxItems
        {
            get
            {
                return this.listNewToolBoxItems;
            }
        }

        /// <summary>
        /// Loads the configured entries and sets the starting sort to ShortName ascending, with the
        /// up arrow on the Name header.
        /// </summary>
        private void PopulateActivityList()
        {
            // Starts the session with no imported entries.
            this.listNewToolBoxItems.Clear();

            var config = Globals.LocalConfiguration;
            var toolboxItems = config.GetSection("ProjectSettings/Defaults") as ProjectDefaultsConfigurationSection;
            // If the section is missing or is not a ProjectDefaultsConfigurationSection, no rows
            // are added, but the sort setup below still runs.
            if (toolboxItems != null)
            {
                foreach (ToolBoxItemConfigurationElement item in toolboxItems.ToolBoxItems)
                {
                    this.listToolBoxItems.Add(item);
                };
            }

            // Sorting is applied to the view from the "cvs" resource; the order of
            // listToolBoxItems itself stays unchanged.
            var cvs = this.Resources["cvs"] as CollectionViewSource;
            cvs.SortDescriptions.Clear();
            var sort = new SortDescription("ShortName", ListSortDirection.Ascending);
            cvs.SortDescriptions.Add(sort);
            var gvch = this.gvcName.Header as GridViewColumnHeader;
            var matchList = WPFHelpers.FindDownInTree(gvch, new WPFHelpers.FinderMatchName("HeaderImage"));
            if (null != matchList && matchList.Count > 0)
            {
                var image = matchList[0] as Image;
                if (null != image)
                {
                    image.Source = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/SortArrowUp_7x4.png"));
                }
            }

            // Recording the Name header makes the first click on Name toggle the sort to
            // Descending, not start a new sort on it.
            this.lastHeaderClicked = gvch;
        }

        private void ActivityListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The details panel shows SelectedItem, which is the first item in the selection, even
            // when several rows are selected.
            if (this.ActivityListView.SelectedItems.Count >= 1)
            {
                ToolBoxItemConfigurationElement item = this.ActivityListView.SelectedItem as ToolBoxItemConfigurationElement;
                if (item != null)
                {
                    this.DetailGroupBox.Header = item.ShortName;
                    this.TextBlockLanguage.Text = item.Language;
                    this.TextBlockVersion.Text = item.Version;
                    this.SelectedItemImage.Source = item.ItemImageSource;
                }
            }
            else
            {
                // Nothing selected, clear the details
                this.DetailGroupBox.Header = StudioResources.NoneSelected;
                // Clears the remaining detail fields so no values from the previous selection stay
                // on screen.
                this.TextBlockLanguage.Text = "";
                this.TextBlockVersion.Text = "";
                this.SelectedItemImage.Source = null;
            }
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            // Marks the dialog as accepted, so the caller's ShowDialog returns true.
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Sets each row's ShowInToolBox to the value in the application configuration, matched by
        /// assembly and type name, and unchecks rows that have no match. Until the list's
        /// containers are generated, the work is deferred.
        /// </summary>
        private void BtnReset_Click(object sender, RoutedEventArgs e)
        {
            // Leave the bound properties on the listview alone, because there's a good chance,
            //   that if the focus is cleared, the tooltip won't go away on a ListViewItem.
            //   Only reset the checkboxes, but make sure the shared list of properties is set
            //   accondingly.  Setting the bound property on a listview, messes up the tooltip,
            //   and it doesn't go away.
            if (this.ActivityListView.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
            {
                // Reads Globals.AppConfiguration, while the rows were loaded from
                // Globals.LocalConfiguration, so a reset returns to the application-level values.
                var projectSettings = Globals.AppConfiguration.GetSection("ProjectSettings/Defaults") as ProjectDefaultsConfigurationSection;
                if (null != projectSettings)
                {
                    // If values are already in Configuration for a given
                    //   tool box item, then we just need to search the
                    //   configuration ProjectSettings section for same
                    //   assembly name and activity type name.  If we find it,
                    //   put back the configured value in the Choose Activities
                    //
                    foreach (ToolBoxItemConfigurationElement item in this.listToolBoxItems)
                    {
                        bool bFound = false;
                        foreach (ToolBoxItemConfigurationElement configuredItem in projectSettings.ToolBoxItems)
                        {
                            // A configured entry matches only if both AssemblyName and Name are
                            // equal; the first match wins.
                            if (configuredItem.AssemblyName == item.AssemblyName && configuredItem.Name == item.Name)
                            {
                                item.ShowInToolBox = configuredItem.ShowInToolBox;
                                bFound = true;
                                break;
                            }
                        }

                        // Rows with no configured counterpart, such as types imported in this
                        // session, are unchecked.
                        if (!bFound)
                        {
                            item.ShowInToolBox = false;
                        }

                        // Rows without a generated container get only the model value; the
                        // checkbox is written only on rows whose container exists.
                        var container = this.ActivityListView.ItemContainerGenerator.ContainerFromItem(item) as ListViewItem;
                        if (null != container)
                        {
                            var cbMatchList = WPFHelpers.FindDownInTree(container, new WPFHelpers.FinderMatchName("cbShow"));
                            var cb = (null != cbMatchList && cbMatchList.Count > 0) ? cbMatchList[0] as CheckBox : null;
                            if (null != cb)
                            {
                                cb.IsChecked = item.ShowInToolBox;
                            }
                        }
                    }
                }
            }
            else
            {
                // Declared null first so the lambda can refer to itself and unsubscribe. Once the
                // generator reports ContainersGenerated, the lambda detaches and calls
                // BtnReset_Click again with the original arguments, which then takes the first
                // branch.
                EventHandler changeWhenReadyMethod = null;
                changeWhenReadyMethod = (ds, de) =>
                    {
                        if (this.ActivityListView.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
                        {
                            this.ActivityListView.ItemContainerGenerator.StatusChanged
                                -=
                                changeWhenReadyMethod;
                            BtnReset_Click(sender, e);
                        }
                    };

                this.ActivityListView.ItemContainerGenerator.StatusChanged
                    +=
                    changeWhenReadyMethod;
            }
        }

        /// <summary>
        /// Opens AddReferenceWindow in the last folder browsed, or in the executable's folder. Each
        /// chosen assembly is loaded and passed to AddToConfig, and the folder shown in the dialog
        /// is then saved for next time.
        /// </summary>
        private void BtnBrowse_Click(object sender, RoutedEventArgs e)
        {
            // Default start folder: the directory of the running assembly.
            string startUpFolder = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // If there is a stored browsed folder pull it out for reuse
            var config = Globals.LocalConfiguration;
            var userInfoSettings = config.GetSection("UserSettings/UserAppSettings") as UserInfoConfigurationSection;
            // The stored folder is used only if it is non-empty and still exists on disk.
            if (userInfoSettings != null &&
                !string.IsNullOrEmpty(userInfoSettings.ChooseActivitiesLastFolderBrowsed) &&
                System.IO.Directory.Exists(userInfoSettings.ChooseActivitiesLastFolderBrowsed))
            {
                startUpFolder = userInfoSettings.ChooseActivitiesLastFolderBrowsed;
            }

            AddReferenceWindow browse = new AddReferenceWindow(startUpFolder, true);
            browse.Owner = this;
            browse.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            browse.Title = StudioResources.AddActivity;
            
            // Let the user browse the additional references
            if (true == browse.ShowDialog())
            {
                // Add activities from each selected assembly file, if possible
                try
                {
                    // If Browse tab
                    if (browse.BrowseTab.IsSelected)
                    {
                        foreach (string s in browse.SelectedPaths)
                        {
                            // Joins each selected file name to the folder chosen in the directory
                            // combo to get a full path for loading.
                            string fullAssemblyPath = System.IO.Path.Combine(((BrowserComboItem)browse.DirectoryCombo.SelectedItem).Path, s);

                            if (!string.IsNullOrEmpty(fullAssemblyPath))
                            {
                                var helper = new AssemblyHelper();
                                try
                                {
                                    // Load assembly by Assembly File Full Path. This is required because we may have
                                    //   2 different versions with the same public key token of the assembly file,
                                    //   that will resolve to the same assembly name when only using partial or 
                                    //   full assembly name.  Since we actually have multiple assemblies, we need
                                    //   to load each different one.  Loading by assembly name results in only
                                    //   one of the two being actually loaded.
                                    string resolvedAsmFullName = helper.GetAssemblyFullName(fullAssemblyPath);

                                    // Verify public key token is there
                                    AssemblyName asmName = new AssemblyName(resolvedAsmFullName);
                                    byte[] publicKeyToken = asmName.GetPublicKeyToken();

                                    // A missing public key token only raises a warning; the
                                    // assembly is still loaded and imported below.
                                    if (publicKeyToken == null || publicKeyToken.Length == 0)
                                    {
                                        MessageBox.Show(
                                            string.Format(CultureInfo.CurrentCulture, StudioResources.NoPublicKeyTokenMsg, resolvedAsmFullName),
                                            StudioResources.WorkflowStudio,
                                            MessageBoxButton.OK,
                                            MessageBoxImage.Hand);
                                    }

                                    // Load errors for one file show a message, and the loop moves
                                    // on to the next selected file.
                                    Assembly asm = Assembly.Load(resolvedAsmFullName);
                                    AddToConfig(asm);
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(
                                        StudioResources.ChooseActivitiesAsmNoLoadedMsg +
                                        System.Environment.NewLine + System.Environment.NewLine +
                                        StudioResources.MessageColonSpace + ex.Message,
                                        StudioResources.WorkflowStudio,
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Hand);
                                }
                            }
                        }
                    }
                    else // Must be in Add tab
                    {
                        // Add tab: each selected ReferenceInfo is loaded by its full name. The
                        // first failure shows a message and returns, which also skips the rest of
                        // the selection and the folder-saving step below.
                        foreach (AddReferenceWindow.ReferenceInfo info in browse.AssemblyListView.SelectedItems)
                        {
                            var helper = new AssemblyHelper();
                            try
                            {
                                Assembly asm = Assembly.Load(info.FullName);
                                AddToConfig(asm);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(
                                    StudioResources.ChooseActivitiesAsmNoLoadedMsg +
                                    System.Environment.NewLine + System.Environment.NewLine +
                                    StudioResources.MessageColonSpace + ex.Message,
                                    StudioResources.WorkflowStudio,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Hand);

                                return;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Catches errors raised outside the per-assembly handlers and reports them
                    // with the EVENTID_8308 message format.
                    string msgText = string.Format(
                        CultureInfo.CurrentCulture,
                        HelperResources.EVENTID_8308,
                        ex.Message);

                    MessageBox.Show(
                        msgText,
                        WFSDesigner.Properties.Resources.AssemblyReferenceError,
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                }
            }

            // Make sure to record the last folder browsed for anyone else that wants to use it.
            if (null != browse.DirectoryCombo.SelectedItem)
            {
                // Runs whether the browse dialog was accepted or cancelled, but only when a
                // directory is selected in the combo.
                string lastPath = ((BrowserComboItem)(browse.DirectoryCombo.SelectedItem)).Path;
                if (!string.IsNullOrEmpty(lastPath) && System.IO.Directory.Exists(lastPath))
                {
                    if (null != userInfoSettings)
                    {
                        userInfoSettings.ChooseActivitiesLastFolderBrowsed = lastPath;
                        // Saves the local configuration; the folder is stored only if the
                        // UserSettings/UserAppSettings section exists.
                        config.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Turns each Activity subclass in the assembly that does not derive from
        /// SequentialWorkflowActivity or StateMachineWorkflowActivity into a toolbox entry, and
        /// adds it to both lists. If checking a type throws, every entry already added from this
        /// assembly is removed and the rest of its types are skipped.
        /// </summary>
        private void AddToConfig(Assembly asm)
        {
            if (null != asm)
            {
                // Marks where this assembly's entries start. Example: if four entries came from an
                // earlier import, this assembly's entries begin at index 4.
                int firstNewIndex = this.listNewToolBoxItems.Count;
                foreach (Type type in asm.GetTypes())
                {
                    try
                    {
                        if (type.IsSubclassOf(typeof(System.Workflow.ComponentModel.Activity)) &&
                            !type.IsSubclassOf(typeof(System.Workflow.Activities.SequentialWorkflowActivity)) &&
                            !type.IsSubclassOf(typeof(System.Workflow.Activities.StateMachineWorkflowActivity)))
                        {
                            // Create config section for new types
                            ToolBoxItemConfigurationElement newItem = new ToolBoxItemConfigurationElement();
                            newItem.Name = type.FullName;
                            newItem.AssemblyName = asm.FullName;
                            AssemblyName asmName = new AssemblyName(asm.FullName);
                            // The default toolbox path is the assembly's simple name; an
                            // ActivityTreePathAttribute on the type replaces it below.
                            newItem.ToolBoxPath = asmName.Name;

                            foreach (var attribute in type.GetCustomAttributes(true))
                            {
                                // Compares exact attribute types, so subclasses of the attribute
                                // do not match; the first match wins.
                                if (attribute.GetType() == typeof(ActivityTreePathAttribute))
                                {
                                    newItem.ToolBoxPath = ((ActivityTreePathAttribute)attribute).TreePath;
                                    break;
                                }
                            }

                            // Imported types are shown by default; only
                            // HideActivityInToolboxOnImportAttribute turns this off.
                            newItem.ShowInToolBox = true;

                            foreach (var attribute in type.GetCustomAttributes(true))
                            {
                                if (attribute.GetType() == typeof(HideActivityInToolboxOnImportAttribute))
                                {
                                    newItem.ShowInToolBox = false;
                                    break;
                                }
                            }

                            // Added to the visible rows and to the imported list, which keeps the
                            // two lists consistent for the rollback below.
                            this.listToolBoxItems.Add(newItem);
                            this.listNewToolBoxItems.Add(newItem);
                        }
                    }
                    catch (Exception ex)
                    {
                        TraceHelper.TraceException(
                            SourceNameConstants.DUI,
                            TraceEventType.Error,
                            ex,
                            8302);

                        MessageBox.Show(
                            string.Format(
                                CultureInfo.CurrentCulture,
                                HelperResources.EVENTID_8311,
                                type.Name,
                                ex.Message),
                            WFSDesigner.Properties.Resources.WorkflowStudio,
                            MessageBoxButton.OK,
                            MessageBoxImage.Hand);

                        // Stop adding what we've added since an exception occurred
                        foreach (ToolBoxItemConfigurationElement element in this.listNewToolBoxItems.GetRange(firstNewIndex, this.listNewToolBoxItems.Count - firstNewIndex))
                        {
                            // Removes the elements added from this assembly from the visible list
                            // and from ListNewToolBoxItems. Then the rest of this
                            // assembly's types are not examined.
                            this.listToolBoxItems.Remove(element);
                        }

                        // Removes the same span from the imported list. Example: with
                        // firstNewIndex 4 and a count of 7, this removes the 3 entries from this
                        // assembly.
                        this.listNewToolBoxItems.RemoveRange(firstNewIndex, this.listNewToolBoxItems.Count - firstNewIndex);

                        break; // exit foreach (Type type in asm.GetTypes())
                    }
                }
            }
        }

        /// <summary>
        /// Selecting index 0 fills the details panel through ActivityListView_SelectionChanged.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.PopulateActivityList();

            if (this.listToolBoxItems.Count > 0)
            {
                this.ActivityListView.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Sorts the view by the clicked column and moves the arrow image to that header. Clicking
        /// the same header toggles the direction. Clicking another header keeps the current
        /// direction; for example, Name ascending followed by a click on Namespace gives Namespace
        /// ascending. With no sort in place, or no header recorded, the sort is Descending.
        /// </summary>
        public void GridViewColumnHeaderClickedHandler(object sender, RoutedEventArgs e)
        {
            // Clicks whose OriginalSource is not a column header are ignored.
            GridViewColumnHeader column = (e.OriginalSource as GridViewColumnHeader);
            if (column == null)
            {
                return;
            }

            var cvs = this.Resources["cvs"] as CollectionViewSource;

            // Default to whatever the opposite of existing one is
            // Start off with Descending for a new column
            ListSortDirection direction = ListSortDirection.Descending;
            if (cvs.SortDescriptions.Count > 0)
            {
                // Get last setting of search
                direction = cvs.SortDescriptions[0].Direction;

                // Same header selected, toggle last direction
                if (lastHeaderClicked == column)
                {
                    if (direction == ListSortDirection.Descending)
                    {
                        direction = ListSortDirection.Ascending;
                    }
                    else
                    {
                        direction = ListSortDirection.Descending;
                    }
                }
                else if (lastHeaderClicked == null)
                {
                    // No header clicked before, then set to Descending order
                    direction = ListSortDirection.Descending;
                }

                // Remove prior sorts
                cvs.SortDescriptions.Clear();
            }

            SortDescription sort = new SortDescription();
            sort.Direction = direction;
            // Maps each column to the row property it sorts on.
            if (column.Column == this.gvcName)
            {
                sort.PropertyName = "ShortName";
            }
            else if (column.Column == this.gvcNamespace)
            {
                sort.PropertyName = "NameSpace";
            }
            else if (column.Column == this.gvcToolboxLocation)
            {
                sort.PropertyName = "ResolvedToolBoxPath";
            }
            else if (column.Column == this.gvcAssemblyName)
            {
                sort.PropertyName = "AssemblyShortNameWithVersion";
            }
            else if (column.Column == this.gvcDirectory)
            {
                sort.PropertyName = "FriendlyPath";
            }

            cvs.SortDescriptions.Add(sort);

            // Now change the image sort arrow.
            var matchList = WPFHelpers.FindDownInTree(column, new WPFHelpers.FinderMatchName("HeaderImage"));
            if (null != matchList && matchList.Count > 0)
            {
                var image = matchList[0] as Image;

                if (null != image)
                {
                    if (direction == ListSortDirection.Ascending)
                    {
                        image.Source = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/SortArrowUp_7x4.png"));
                    }
                    else
                    {
                        image.Source = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/SortArrowDown_7x4.png"));
                    }
                }
            }

            // Remove sort from prior GridViewColumnHeader
            if (null != lastHeaderClicked && column != lastHeaderClicked)
            {
                // Clears the arrow from the previously sorted header, so only one header shows an
                // arrow at a time.
                matchList = WPFHelpers.FindDownInTree(lastHeaderClicked, new WPFHelpers.FinderMatchName("HeaderImage"));
                Image image = matchList[0] as Image;
                if (null != image)
                {
                    image.Source = null;
                }
            }

            // Recorded so the next click on this header toggles the direction.
            lastHeaderClicked = column;
        }
    }
}
