/*
 * Handles the designer window's own events and commands. The Loaded handler reads the user
 * configuration, sets up tracing, and adapts the menus and key bindings to one of two modes:
 * standalone, when the first application window is a MainWindow, or hosted otherwise. It also
 * starts the express runtime and wires up the tab, log, message-filter, property-grid and
 * assembly-resolve handlers defined here. Shared fields tie these handlers together. pgTextBox is
 * found by propertyGrid_SelectedGridItemChanged and then used by the keyboard message filter, and
 * logEntryLength carries the log column width between log changes. MainWindow1_Closing uses the
 * same two modes to decide whether to prompt, save to file or database, clean up through
 * CloseWorkflowProject, and notify the host.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel.Design;
using ActiproSoftware.SyntaxEditor;
using Obrotro.WorkflowStudio.CustomActivities;
using DAL;
using Obrotro.WorkflowStudio.Helpers;
using System.Workflow.ComponentModel.Serialization;
using Microsoft.Win32;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ServiceModel.Description;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.WFSResources.Properties;
using System.ServiceModel;
using Obrotro.WorkflowStudio.WFSResources;
using System.Windows.Media.Imaging;
using WFDesignerControls;
using ToolboxService = WFDesignerControls.ToolboxService;
using System.Windows.Threading;
using WFSDesignerLibrary;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using System.Windows.Interop;
using System.Collections.Specialized;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.ServiceModel.Web;
using System.CodeDom.Compiler;
using System.Drawing.Design;
using System.ServiceModel.Channels;
using System.Web;
using System.Xml.Linq;
using System.Collections;
using WFSDesigner.Properties;
using System.Windows.Media.Effects;
using BitmapEffect = System.Windows.Media.Effects.BitmapEffect;
using System.Windows.Media.Imaging;
using System.Runtime.CompilerServices;
using Obrotro.WorkflowStudio.Helpers.Properties;

namespace WFSDesigner
{
	public partial class MainWindow : Window, IWorkflowEventClientCallback, IUserInterfaceService
    {
        #region Private Methods

        /// <summary>
        /// Enables Clear only when the log holds at least one entry, so an empty log always shows
        /// the command disabled.
        /// </summary>
        private void LogWindowClearCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (Model.LogEntries.Count > 0)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }

        }

        /// <summary>
        /// If the collection reports this clear as a Reset, LogEntries_CollectionChanged also
        /// resets the tracked description column width.
        /// </summary>
        private void LogWindowClearCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            model.LogEntries.Clear();
        }

        /// <summary>
        /// Enabled only when a workflow core is loaded, the Project tab is the active left tab, and
        /// the project tree selection is an assembly reference; every other combination disables
        /// the command.
        /// </summary>
        private void RemoveAssemblyReferenceCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (model != null && (model.WorkflowCore != null))
            {
                if (this.tabControlLeft.SelectedItem == this.tabProject)
                {
                    if (this.treeProject.SelectedItem is ProjectAssemblyReference)
                    {
                        e.CanExecute = true;
                    }
                    else
                    {
                        e.CanExecute = false;
                    }
                }
                else
                {
                    e.CanExecute = false;
                }
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Repeats the tab and selection checks from the CanExecute handler, then asks the user to
        /// confirm, naming the reference by its full assembly name.
        /// </summary>
        private void RemoveAssemblyReferenceCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.tabControlLeft.SelectedItem == this.tabProject)
            {
                if (this.treeProject.SelectedItem is ProjectAssemblyReference)
                {
                    ProjectAssemblyReference selectedRef = (ProjectAssemblyReference)this.treeProject.SelectedItem;

                    string confMessage = String.Format(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.RemoveProjAsmRefConfirmation, selectedRef.AssemblyFullName);
                    MessageBoxResult result = MessageBox.Show(confMessage, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowStudio, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    // Only Yes removes the reference; marking the project dirty makes the
                    // standalone close path in MainWindow1_Closing prompt to save.
                    if (result == MessageBoxResult.Yes)
                    {
                        model.Project.RemoveAssemblyReference((ProjectAssemblyReference)this.treeProject.SelectedItem);
                        model.Project.IsDirty = true;
                    }
                }
            }
        }
        
        private void ToggleEventOrderLogColumnVisibilityCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// A width of 0 hides the column. The toggle maps 0 to 100 and any other width, including
        /// one the user dragged, to 0; for example 100 becomes 0, and 0 becomes 100 again.
        /// </summary>
        private void ToggleEventOrderLogColumnVisibilityCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (LogEventOrderColumn.Width == 0)
            {
                LogEventOrderColumn.Width = 100;
            }
            else
            {
                LogEventOrderColumn.Width = 0;
            }
        }

        #endregion

        #region IUserInterfaceMethodCalls Members

        public event EventHandler SearchChanged;

        #endregion

        #region Properties
        /// <summary>
        /// Assigning the current value does nothing. Edit and NoSavesAllowed share the edit layout
        /// and View uses the view layout; any other value only changes the field.
        /// </summary>
        public DesignerViewMode ViewMode
        {            
            get { return viewMode; }
            set
            {
                if (value != viewMode)
                {
                    viewMode = value;
                    if (viewMode == DesignerViewMode.Edit || viewMode == DesignerViewMode.NoSavesAllowed)
                    {
                       SetViewModeEdit();
                    }
                    else if (viewMode == DesignerViewMode.View)
                    {
                       SetViewModeView();
                    }

                    // Re-applies the current selection so selection listeners, such as
                    // OnSelectionChanged subscribed in InitServices, run again under the new mode.
                    if (this.Model.WorkflowCore != null)
                    {
                        ISelectionService selectionService = (ISelectionService)this.Model.WorkflowCore.GetService(typeof(ISelectionService));
                        if (selectionService != null)
                        {
                            ICollection selected = selectionService.GetSelectedComponents();
                            if (selected != null)
                            {
                                // Clearing first means that setting the same components again
                                // counts as a change for the selection service.
                                selectionService.SetSelectedComponents(null);
                                selectionService.SetSelectedComponents(selected);
                            }
                        }
                    } 
                }
            }
        }

        /// <summary>
        /// The setter pushes the value to the workflow core before caching it; the getter returns
        /// only the cached field and never queries the core.
        /// </summary>
        public bool ShowDataBindingConnectors
        {
            get { return showDataBindingConnectors; }
            set
            {
               this.Model.WorkflowCore.ShowDataBindingConnectors(value);   
               showDataBindingConnectors = value;
            }
        }


        /// <summary>
        /// Same pattern as ShowDataBindingConnectors: the core is updated first, then the cached
        /// flag.
        /// </summary>
        public bool HighlightSelectedInputDataBindingConnectors
        {
            get { return highlightSelectedInputDataBindingConnectors; }
            set
            {               
                this.Model.WorkflowCore.HighlightSelectedInputDataBindingConnectors(value);
                highlightSelectedInputDataBindingConnectors = value;
            }
        }

        /// <summary>
        /// Same pattern for output connectors: the core is updated first, then the cached flag.
        /// </summary>
        public bool HighlightSelectedOutputDataBindingConnectors
        {
            get { return highlightSelectedOutputDataBindingConnectors; }
            set
            {             
                this.Model.WorkflowCore.HighlightSelectedOutputDataBindingConnectors(value);
                highlightSelectedOutputDataBindingConnectors = value;
            }
        }
        #endregion
        #region Event Handlers

        public Model Model
        {
            get
            {
                return model;
            }
            set
            {
                model = value;
            }
        }

        public Controller Controller
        {
            get { return controller; }
            set { controller = value; }
        }

        /// <summary>
        /// The wait cursor stays for the whole load and is reset in the finally block. Any
        /// exception escaping the steps below is added to the log as an error entry instead of
        /// propagating, and the status bar still shows Ready.
        /// </summary>
        private void MainWindow1_Loaded(object sender, RoutedEventArgs e)
        {       
            this.Cursor = Cursors.Wait;
            try
            {
                //setup log file
                EventTypeFilter logFilter = null;
                Configuration config = Globals.LocalConfiguration;
                UserInfoConfigurationSection userSection = config.GetSection("UserSettings/UserAppSettings") as UserInfoConfigurationSection;              
                // A minimal save works as a probe of the configuration; if it throws, the
                // configuration is re-initialized and the user section is read again from the
                // fresh object.
                try
                {
                   config.Save(ConfigurationSaveMode.Minimal,true);
                }
                catch
                {
                    Globals.InitializeConfig();
                    config = Globals.LocalConfiguration;
                    userSection = config.GetSection("UserSettings/UserAppSettings") as UserInfoConfigurationSection;
                }

                if (userSection != null)
                {
                    // A non-blank MinLogLevel is converted to a trace filter. A null or blank
                    // value is normalised to an empty string and saved; a save error is traced and
                    // shown, but loading continues.
                    if (userSection.MinLogLevel != null && userSection.MinLogLevel.Trim().Length > 0)
                    {
                        logFilter = TraceHelper.ConvertLogLevelTextToFilter(userSection.MinLogLevel);
                    }
                    else
                    {
                        userSection.MinLogLevel = "";
                        try
                        {
                            config.Save();
                        }
                        catch (ConfigurationErrorsException err)
                        {
                            TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, err, 8307);
                            MessageBox.Show(err.Message, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
                // With no usable level, for example an empty MinLogLevel, the filter falls back to
                // Error level.
                if (logFilter == null)
                {
                    logFilter = new EventTypeFilter(SourceLevels.Error);  //default
                }
                // The DUI trace source is set up here, so TraceEnter and the later TraceException
                // calls in this class write to the DUI log file through this filter.
                TraceHelper.InitializeSource(LogNameConstants.DUILogFile, SourceNameConstants.DUI, logFilter);
                TraceHelper.TraceEnter(SourceNameConstants.DUI);
               
                AdjustWindowStateToScreenResolution();
                //Property grid settings
                this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.CategorizedAlphabetical;
                this.propertyGrid.DescriptionWindowHeight = 120;
                
                // Binding the window to itself lets XAML bindings resolve against window
                // properties such as Model and ViewMode.
                DataContext = this;             
                this.Model.WorkflowDesignerTitle = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowStudioDesigner;


                // When the first application window is a MainWindow, this is standalone mode and
                // only database saving is hidden. Otherwise the window is treated as hosted: the
                // file project, open, save, recent and help items and their separators are hidden.
                if (System.Windows.Application.Current.Windows.Count > 0 && System.Windows.Application.Current.Windows[0] is MainWindow)
                {
                    btnSaveToDatabase.Visibility = Visibility.Collapsed;
                    miFileSaveToDatabase.Visibility = Visibility.Collapsed;
                }
                else
                {
                    btnNewWorkflow.Visibility = Visibility.Collapsed;
                    btnOpenWorkflow.Visibility = Visibility.Collapsed;
                    btnSave.Visibility = Visibility.Collapsed;
                    FileNewProject.Visibility = Visibility.Collapsed;
                    FileOpenProject.Visibility = Visibility.Collapsed;
                    FileRecentWorkflows.Visibility = Visibility.Collapsed;
                    FileCloseProject.Visibility = Visibility.Collapsed;
                    FileSave.Visibility = Visibility.Collapsed;
                    FileSaveProjectAs.Visibility = Visibility.Collapsed;
                    fileMenuSeparator1.Visibility = Visibility.Collapsed;
                    fileMenuSeparator2.Visibility = Visibility.Collapsed;
                    fileMenuSeparator3.Visibility = Visibility.Collapsed;
                    HelpWelcomeScreen.Visibility = Visibility.Collapsed;
                    HelpAboutWindow.Visibility = Visibility.Collapsed;
                    helpMenuSeparator1.Visibility = Visibility.Collapsed;
                    helpMenuSeparator2.Visibility = Visibility.Collapsed;


                    // Matching bindings are collected first and removed afterwards, because
                    // removing from InputBindings while enumerating it would break the
                    // enumeration. Ctrl+O and Ctrl+N are removed, Ctrl+S is redirected to the
                    // database save command, and all other bindings stay as they are.
                    List<KeyBinding> toRemove = new List<KeyBinding>();

                    foreach (InputBinding ib in this.InputBindings)
                    {
                        if (ib is KeyBinding)
                        {
                            KeyBinding kb = (KeyBinding)ib;
                            if (kb.Key == Key.O && kb.Modifiers == ModifierKeys.Control)
                            {
                                toRemove.Add(kb);
                            }
                            else if (kb.Key == Key.N && kb.Modifiers == ModifierKeys.Control)
                            {
                                toRemove.Add(kb);
                            }
                            else if (kb.Key == Key.S && kb.Modifiers == ModifierKeys.Control)
                            {
                                kb.Command = FileSaveToDatabaseCommand;
                            }
                        }
                    }

                    foreach (KeyBinding ib in toRemove)
                    {
                        this.InputBindings.Remove(ib);
                    }
                }

                // Records the starting widths of the left and right columns and the height of the
                // logging row into fields.
                leftPanePreviousWidth = this.LayoutRootLeftCol.Width;
                logPanePreviousHeight = this.LoggingRow.Height;
                rightPanePreviousWidth = this.LayoutRootRightCol.Width;
                
                this.treeProject.Focus();
                
                // With no MUIInterface, the resolve handler is attached only while the welcome
                // screen may be shown. This lets assemblies requested there load from project
                // references or the AssemblyResolver dictionary.
                if (this.Model.MUIInterface == null)
                {
                    AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

                    //does user want welcome screen?
                    Configuration configUser = Globals.LocalConfiguration;
                    UserInfoConfigurationSection userDataSectionR = configUser.GetSection("UserSettings/UserAppSettings") as UserInfoConfigurationSection;
                    if (userDataSectionR != null && userDataSectionR.ShowWelcomeScreen)
                    {
                        // launch the welcome screen
                        ShowWelcomeScreen();
                    }
                    AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomain_AssemblyResolve);
                }

                // The runtime lives in Globals and is started only when none exists yet. A start
                // failure becomes an error log entry with the exception message appended, and
                // loading carries on.
                if (Globals.ExpressRuntime == null)
                {
                    // start the express runtime
                    WriteStatusMessage(WFSDesigner.Properties.Resources.InitializingWorkflow);
                    try
                    {
                        Globals.StartExpressRuntime();
                    }
                    catch (System.Exception ex)
                    {
                        LogEntry entry = new LogEntry(LogEntry.Status.Error, "", Obrotro.WorkflowStudio.WFSResources.Properties.Resources.ExpressRuntimeNotStarted + ex.Message, DateTime.Now);
                        this.Model.LogEntries.Add(entry);
                    }
                }
                
            
                // Tab selection drives the close-button state, and log changes drive the
                // description column width; both handlers are defined below.
                this.tabControlEdit.MainTabControl.SelectionChanged += new SelectionChangedEventHandler(MainTabControl_SelectionChanged);
                this.Model.LogEntries.CollectionChanged += new NotifyCollectionChangedEventHandler(LogEntries_CollectionChanged);
            
                // Every thread message passes through ComponentDispatcher_ThreadFilterMessage
                // before dispatch, and setting handled there stops further processing.
                ComponentDispatcher.ThreadFilterMessage += new ThreadMessageEventHandler(ComponentDispatcher_ThreadFilterMessage);
                
              

                // The timer is created only when none exists, so a second load does not add
                // another Tick handler; it is not started here.
                if (searchTimer == null)
                {
                    searchTimer = new DispatcherTimer();
                    searchTimer.Tick += new EventHandler(StartSearching);
                    searchTimer.Interval = TimeSpan.FromMilliseconds(searchTimerInterval);
                }
                this.propertyGrid.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(propertyGrid_SelectedGridItemChanged);

                // From here on, the resolve handler stays attached after loading, not only around
                // the welcome screen.
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
                
            }
            catch (System.Exception ex)
            {
                LogEntry entry = new LogEntry(LogEntry.Status.Error, "", ex.Message, DateTime.Now);
                this.Model.LogEntries.Add(entry);
            }
            finally
            {
                WriteStatusMessage(WFSDesigner.Properties.Resources.Ready);
                this.Cursor = null;       
            }
        }

        /// <summary>
        /// Lookup order: project references by exact full name, then the AssemblyResolver
        /// dictionary. The work runs through Dispatcher.Invoke, which blocks until the delegate
        /// finishes, so asm is assigned before it is returned. A null result means neither source
        /// matched.
        /// </summary>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly asm = null;

            this.Dispatcher.Invoke(DispatcherPriority.Normal, (System.Threading.ThreadStart)delegate {
        
                    // Check if this assembly comes from a project reference.
                    if (this.Model != null && this.Model.Project != null)
                    {
                        ICollection<ProjectAssemblyReference> projRefCol = this.Model.Project.GetReferencedAssemblies();
                        foreach (ProjectAssemblyReference projRef in projRefCol)
                        {
                            // Exact string comparison of the full display name, so a request that
                            // differs in version, culture or key token does not match.
                            if (args.Name == projRef.AssemblyFullName)
                            {
                                asm = Assembly.LoadFrom(projRef.Path);
                                break;
                            }
                        }
                    }

                    // Check if this assembly was added during a previous session, but no longer exists in the AppDomain.
                    if (asm == null)
                    {
                        // A dictionary hit is loaded from its stored path, re-added to the project
                        // as a reference (passing false), and registered with the core's project
                        // resolver. Later lookups can then match the project-reference branch
                        // first.
                        if (AssemblyResolver.Instance.AsmDictionary.ContainsKey(args.Name))
                        {
                            asm = Assembly.LoadFrom(AssemblyResolver.Instance.AsmDictionary[args.Name]);
                            if (this.Model != null && this.Model.Project != null)
                            {
                                // Add the project reference.
                                this.Model.Project.AddAssemblyReference(AssemblyResolver.Instance.AsmDictionary[args.Name], false,Globals.LocalConfiguration);
                            }

                            // Add the external reference to the resolver.
                            if (this.Model != null && this.Model.WorkflowCore != null)
                            {
                                this.Model.WorkflowCore.ProjectResolver.AddExternalReference(asm);
                            }
                        }
                    }
                
            });        
            
            return asm;
        }

        /// <summary>
        /// Scans the property grid's active control for its edit box, stores it in pgTextBox for
        /// the arrow-key handling in the message filter, and stops at the first match.
        /// </summary>
        private void propertyGrid_SelectedGridItemChanged(object sender, System.Windows.Forms.SelectedGridItemChangedEventArgs e)
        {
            if (this.propertyGrid.ActiveControl != null)
            {
                foreach (System.Windows.Forms.Control c in this.propertyGrid.ActiveControl.Controls)
                {                    
                    String Type = c.GetType().FullName;
                    // The edit box is recognised by its full type name string, since that type is
                    // nested inside Windows Forms' internal property grid view.
                    if (Type == "System.Windows.Forms.PropertyGridInternal.PropertyGridView+GridViewEdit")
                    {
                        pgTextBox = c as System.Windows.Forms.TextBox;
                        // The flag ensures KeyDown is attached only once, however many times the
                        // selected grid item changes.
                        if (this.bHookedUpPropertyGridEditEvents == false)
                        {
                            pgTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(textBox_KeyDown);
                            this.bHookedUpPropertyGridEditEvents = true;
                        }
                        break;
                    }
                }

            }
        }

        /// <summary>
        /// Left and Right are marked handled in the Windows Forms key event; Up and every other key
        /// are left as they are. Caret movement for Left and Right happens in
        /// ComponentDispatcher_ThreadFilterMessage instead.
        /// </summary>
        private void textBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            int pos = this.pgTextBox.SelectionStart;
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Left:
                    e.Handled = true;

                    break;
                case System.Windows.Forms.Keys.Right:
                    e.Handled = true;
                    
                    break;
                case System.Windows.Forms.Keys.Up:
                    break;
            }
        }


        /// <summary>
        /// Looks at keyboard messages while this window is active, covering Delete aimed at the
        /// designer or property grid and Left/Right aimed at the property grid edit box. Every
        /// other message passes through untouched.
        /// </summary>
        private void ComponentDispatcher_ThreadFilterMessage(ref MSG msg, ref bool handled)
        {
            IntPtr VK_LEFT = new IntPtr(0x25);
            IntPtr VK_RIGHT = new IntPtr(0x27);
            IntPtr VK_DELETE = new IntPtr(0x2E);

            int messageCode = msg.message;
            switch (messageCode)
            {
                // Only this one message code is examined, and only while the window is active.
                case 0x100:
                    if (IsActive)
                    {
                        // Delete handling applies only when the selected edit tab holds a
                        // ProjectXomlFile. A Delete aimed at the workflow view itself, or at one
                        // of its direct child controls, is swallowed.
                        if (msg.wParam == VK_DELETE)
                        {                            
                            TabItem selTab = tabControlEdit.MainTabControl.SelectedItem as TabItem;
                            if (selTab != null && selTab.Tag is ProjectXomlFile)
                            {
                                // This branch reads Model.WorkflowCore.WorkflowView without a null
                                // check, so it relies on a loaded workflow core whenever a XOML
                                // tab is selected.
                                if (msg.hwnd == this.Model.WorkflowCore.WorkflowView.Handle)
                                {
                                    handled = true;
                                    return;
                                }

                                bool handledByOutline = false;
                                foreach (System.Windows.Forms.Control c in Model.WorkflowCore.WorkflowView.Controls)
                                {
                                    if (c.Handle == msg.hwnd)
                                    {
                                        handledByOutline = true;
                                        break;
                                    }
                                }
                                if (handledByOutline == true)
                                {
                                    handled = true;
                                    return;
                                }
                                else
                                {
                                    handled = false;
                                }
                               

                                // Walks up the parent chain from the target window. If the
                                // property grid is an ancestor, Delete is re-sent with SendKeys
                                // and the original is marked handled. The walk ends at a zero
                                // handle, leaving the message unhandled for other targets.
                                IntPtr window = msg.hwnd;

                                while (System.IntPtr.Zero != window)
                                {
                                  
                                    if (window == this.propertyGrid.Handle)
                                    {

                                        System.Windows.Forms.SendKeys.SendWait("{DELETE}");
                                        handled = true;
                                        break;
                                        
                                    }
                                    else
                                    {
                                        window = GetParent(window);
                                    }
                                }
                                
                            }
                        }
                        else if (msg.wParam == VK_LEFT)
                        {
                            // Left moves the edit box caret back by one, never below 0, and always
                            // marks the message handled when it targets pgTextBox. For example,
                            // caret 0 stays 0 but the key is still consumed.
                            if (pgTextBox != null && msg.hwnd == pgTextBox.Handle)
                            {
                                int selPos=pgTextBox.SelectionStart;
                                
                                if (selPos > 0)
                                {                                                          
                                        pgTextBox.SelectionStart -= 1;                                    
                                }

                                handled = true;
                            }
                        }
                        else if (msg.wParam == VK_RIGHT)
                        {
                            // Right moves the caret forward by one up to the text length. For
                            // example, with text "abc" and caret 3 it stays 3, but the key is
                            // still consumed.
                            if (pgTextBox != null && msg.hwnd == pgTextBox.Handle)
                            {
                                int selPos = pgTextBox.SelectionStart;
                                
                                if (selPos < pgTextBox.Text.Length)
                                {
                                    pgTextBox.SelectionStart += 1;
                                }
                                
                                handled = true;
                            }
                        }
                    }
                    break;
            }
        }

        //if value doesn't exceed max, populate logEntryLength with value
        void LogEntries_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // On Reset the width is set to NaN so the GridView column auto-sizes, the tracked
            // length is zeroed, and the width is then pinned to the column's ActualWidth.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                gvcLogEntryDescription.Width = double.NaN;
                logEntryLength = 0;
                gvcLogEntryDescription.Width = gvcLogEntryDescription.ActualWidth;
            }

            // A zero tracked length is replaced by the column's current actual width, which then
            // serves as the baseline.
            if (logEntryLength == 0)
            {
                logEntryLength = gvcLogEntryDescription.ActualWidth;
            }

            // The column only grows. Each new description is measured in the list view's font, and
            // the widest one is capped at maxLogEntryLength, with 20 added for the final width.
            // For example, with a baseline of 300 and a cap of 800, text 450 wide gives 470, text
            // 1000 wide gives 820, and text 250 wide changes nothing.
            double max = logEntryLength;

            //update logEntryLength based on new text
            if (e.NewItems != null)
            {
                foreach (LogEntry le in e.NewItems)
                {
                    // Measures with the current UI culture, left-to-right flow and the
                    // DebugListView's typeface and size, so the width matches how the list renders
                    // the text.
                    FormattedText ft = new FormattedText(le.LogDescription, System.Threading.Thread.CurrentThread.CurrentUICulture, FlowDirection.LeftToRight, new Typeface(this.DebugListView.FontFamily, this.DebugListView.FontStyle, this.DebugListView.FontWeight, this.DebugListView.FontStretch), this.DebugListView.FontSize, this.DebugListView.Foreground);
                    if (ft.Width > max)
                    {
                        max = ft.Width;
                    }
                }

                if (max > logEntryLength)
                {
                    if (max > maxLogEntryLength)
                    {
                        logEntryLength = maxLogEntryLength;
                        gvcLogEntryDescription.Width = logEntryLength + 20;
                    }
                    else
                    {
                        logEntryLength = max;
                        gvcLogEntryDescription.Width = logEntryLength + 20;
                    }
                }
            }     
        }

        /// <summary>
        /// Restores the saved window state, applying the saved size only when that state is Normal.
        /// Any saved size with a positive width or height counts. A missing section, no positive
        /// size, or any exception (which is traced) falls back to 1000 by 700 in Normal state.
        /// </summary>
        private void SetWindowSizeFromConfig()
        {
            try
            {
                Configuration config = Globals.LocalConfiguration;
                UserInfoConfigurationSection userSection = config.GetSection("UserSettings/UserAppSettings") as UserInfoConfigurationSection;

                if (userSection != null)
                {
                    if (userSection.DuiWindowSize.Width > 0 || userSection.DuiWindowSize.Height > 0)
                    {
                        this.WindowState = userSection.DuiWindowState;
                        
                        if (userSection.DuiWindowState == System.Windows.WindowState.Normal)
                        {
                            this.Width = userSection.DuiWindowSize.Width;
                            this.Height = userSection.DuiWindowSize.Height;                           
                        }
                    }
                    else
                    {
                        this.Width = 1000;
                        this.Height = 700;
                        this.WindowState = WindowState.Normal;
                    }
                }
                else
                {                  
                    this.Width = 1000;
                    this.Height = 700;
                    this.WindowState = WindowState.Normal;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, ex, 8307);

                this.Width = 1000;
                this.Height = 700;
                this.WindowState = WindowState.Normal;
            }
        }

        /// <summary>
        /// Disables the tab control's close button and shows its gray image when the newly selected
        /// tab holds the project's first XOML file; any other selection enables it. With no added
        /// item, removePage stays true and the button is enabled.
        /// </summary>
        private void MainTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool removePage = true;
            if (e.AddedItems.Count > 0)
            {
                if (e.AddedItems[0] != null)
                {
                    TabItem ti = e.AddedItems[0] as TabItem;
                    ProjectEntry selProjectEntry = ti.Tag as ProjectEntry;
                    // Reference comparison against element 0 of GetXomlFiles, so only that exact
                    // entry object keeps its tab closable-disabled.
                    if (selProjectEntry != null && selProjectEntry == this.model.Project.GetXomlFiles()[0])
                    {
                        removePage = false;
                    }
                    ti.Focus();
                    
                }                
            }
            Button btn = tabControlEdit.MainTabControl.Template.FindName("CloseButton", tabControlEdit.MainTabControl) as Button;
            if (btn != null)
            {
                btn.IsEnabled = removePage;
                Image btnImg = btn.FindName("CloseButtonImage") as Image;
                if (btnImg != null)
                {
                    ImageSource source = null;
                    if (removePage == false)
                    {
                        
                        source = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/Close_X_Gray.png"));
                    }
                    else
                    {
                        source = new BitmapImage(new Uri("pack://application:,,,/WFSResources;component\\images/Close_X.png"));
                    }

                    if (source != null)
                    {
                        btnImg.Source = source;
                    }
                }
            }
            // Forces WPF to re-query every command's CanExecute, so handlers such as
            // RemoveAssemblyReferenceCommandCanExecute reflect the new tab right away.
            CommandManager.InvalidateRequerySuggested();

           
           
        }

        #endregion

        #region Window Handlers

        /// <summary>
        /// Tears down in order. Change notifications are cleared first, and resolver-cache pruning
        /// is flagged only when at most one designer window exists. Each tab's content is cleaned
        /// before the tab collection is cleared, and the toolbox is emptied before the model is
        /// disposed; the outline control is disposed last.
        /// </summary>
        private void CloseWorkflowProject()
        {
            ClearWorkflowChangeNotifications();
            if (GetDesignerWindowCount() <= 1 && this.Model.WorkflowCore != null)
            {
                this.Model.WorkflowCore.PruneProjectResolverCache = true;
            }
            foreach (TabItem ti in this.tabControlEdit.MainTabControl.Items)
            {
                this.tabControlEdit.CleanupTabContent(ti);
            }
            this.tabControlEdit.MainTabControl.Items.Clear();
            if (this.Model.WorkflowCore != null)
            {
                //Cleans up any loaded custom Workflow View Designers
                ToolboxService ts = this.Model.WorkflowCore.GetService(typeof(System.Drawing.Design.IToolboxService)) as ToolboxService;
                if (ts != null)
                {
                    // Clears the nested child lists as well as the top-level item collection of
                    // the toolbox.
                    ts.ToolboxItems.Children.Clear();
                    ts.ToolboxItems.ChildLists.Clear();
                    ts.ToolboxItems.Clear();
                    toolbox.DataContext = null; // Clears out the cached LastCategory for the treeview
                }
            }
            this.Model.Dispose();
            
            WorkflowOutline wo = this.OutlineHost.Child as WorkflowOutline;
            if (wo != null)
            {
                wo.Dispose();
            }
        }

        /// <summary>
        /// Changes the last item of the window's system menu by position, passing MF_BYPOSITION,
        /// and redraws the menu bar. When the menu has no items, the last Win32 error is read and
        /// discarded; exceptions are traced and swallowed.
        /// </summary>
        private void EnableSystemClose()
        {
            try
            {
                WindowInteropHelper windowHelper = new WindowInteropHelper(this);
                IntPtr hWnd = windowHelper.Handle;

                IntPtr hSysMenu = GetSystemMenu(hWnd, false);

                int cnt = GetMenuItemCount(hSysMenu);
                if (cnt > 0)
                {
                    ModifyMenu(hSysMenu, (uint)(cnt - 1), MF_BYPOSITION, (UIntPtr)0, "");
                    DrawMenuBar(hWnd);
                }
                else
                {
                    Marshal.GetLastWin32Error();
                }
            }
            catch (System.Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, ex, 8307);
            }
        }

        /// <summary>
        /// Same steps as EnableSystemClose on the last system menu item, but passing a different
        /// literal flag value to ModifyMenu.
        /// </summary>
        private void DisableSystemClose()
        {
            try
            {
                WindowInteropHelper windowHelper = new WindowInteropHelper(this);
                IntPtr hWnd = windowHelper.Handle;
                IntPtr hSysMenu = GetSystemMenu(hWnd, false);

                int cnt = GetMenuItemCount(hSysMenu);
                if (cnt > 0)
                {
                    ModifyMenu(hSysMenu, (uint)(cnt - 1), 0x0401, (UIntPtr)0, "");
                    DrawMenuBar(hWnd);
                }
                else
                {
                    Marshal.GetLastWin32Error();
                }
            }
            catch (System.Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, ex, 8307);
            }
        }

        /// <summary>
        /// Closing is refused outright while isSaving is set. Otherwise the same
        /// standalone-or-hosted test as in Loaded picks between file saving with runtime shutdown
        /// and database saving with host notification.
        /// </summary>
        private void MainWindow1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.isSaving)
            {
                e.Cancel = true;
                return;
            }

            if (System.Windows.Application.Current.Windows.Count > 0 && System.Windows.Application.Current.Windows[0] is MainWindow)
            {
                if (model.Project != null)
                {
                    bool isDirty = false;
                    // In NoSavesAllowed mode isDirty stays false, so the project closes without
                    // any prompt. Otherwise it counts as dirty if any open tab's ProjectEntry is
                    // dirty or the project itself is dirty.
                    if (ViewMode != DesignerViewMode.NoSavesAllowed)
                    {
                        foreach (TabItem ti in this.tabControlEdit.MainTabControl.Items)
                        {
                            if (ti.Tag is ProjectEntry)
                            {
                                ProjectEntry pe = (ProjectEntry)ti.Tag;
                                if (pe.IsDirty)
                                {
                                    isDirty = true;
                                    break;
                                }
                            }
                        }

                        if (isDirty == false)
                        {
                            isDirty = this.Model.Project.IsDirty;
                        }
                    }
                    if (isDirty == true)
                    {
                        MessageBoxResult messageBoxResult = MessageBox.Show(WFSDesigner.Properties.Resources.SaveChangesPrompt, WFSDesigner.Properties.Resources.SaveChangesPrompt, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Yes);
                        if (messageBoxResult == MessageBoxResult.Yes)
                        {
                            // Yes saves and then closes, unless the project save failed or did
                            // not run, and No closes without saving. Cancel keeps the window open
                            // and leaves the project loaded.
                            lastProjectSaveSucceeded = false;
                            FileSaveCommand.Execute(null, this);
                            if (lastProjectSaveSucceeded)
                                CloseWorkflowProject();
                            e.Cancel = !lastProjectSaveSucceeded;
                        }
                        else if (messageBoxResult == MessageBoxResult.No)
                        {
                            CloseWorkflowProject();
                            e.Cancel = false;
                        }
                        else
                        {
                            e.Cancel = true;
                        }
                    }
                    else
                    {
                        CloseWorkflowProject();
                        e.Cancel = false;
                    }
                }
                else
                {
                    e.Cancel = false;
                }

                // Stop failures are only traced with their message and do not affect whether the
                // window closes.
                try
                {
                    if (Globals.ExpressRuntime != null)
                    {
                        Globals.StopExpressRuntime();
                    }
                }
                catch (System.Exception ex)
                {
                    TraceHelper.TraceError(SourceNameConstants.DUI, 8303, ex.Message);
                }
            }
            else
            {
                // The host interface is captured before CloseWorkflowProject disposes the model,
                // so the reference is held independently of the model for the notification at the
                // end.
                IMUIInterface muiInterface = null;
                if (this.Model != null && this.Model.MUIInterface != null)
                {
                    muiInterface = this.Model.MUIInterface;
                }

                if (model.Project != null)
                {
                    // Hosted mode prompts only when the project changed since its last database
                    // save, not on tab dirty flags. On Yes it saves to the database; compile
                    // errors produce a warning, but the project is still closed and the window
                    // still closes.
                    bool wasContextMenuCheckoutClicked = this.Model.Project.IsDirtySinceDBSave;
                    if (wasContextMenuCheckoutClicked && ViewMode != DesignerViewMode.NoSavesAllowed)
                    {
                        MessageBoxResult messageBoxResult = MessageBox.Show(WFSDesigner.Properties.Resources.SaveChangesPrompt, Model.Project.Name + " - " + WFSDesigner.Properties.Resources.WorkflowStudio, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Yes);
                        if (messageBoxResult == MessageBoxResult.Yes)
                        {
                            FileSaveToDatabaseCommand.Execute(null, this);
                            if (model.CompilerResults.Errors.HasErrors)
                            {
                                MessageBox.Show(Obrotro.WorkflowStudio.Helpers.Properties.Resources.EVENTID_8802, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Warning);
                            }
                            CloseWorkflowProject();
                            e.Cancel = false;
                        }
                        else if (messageBoxResult == MessageBoxResult.No)
                        {
                            CloseWorkflowProject();
                            e.Cancel = false;
                        }
                        else
                        {
                            e.Cancel = true;
                        }
                    }
                    else
                    {
                        CloseWorkflowProject();
                        e.Cancel = false;
                    }
                }
                else
                {
                    e.Cancel = false;
                }

                // The host is told only when the close actually proceeds; Cancel leaves it
                // unnotified.
                if (!e.Cancel && muiInterface != null)
                {
                    muiInterface.DuiWindowClosed(this);
                }
            }
        }

        /// <summary>
        /// Returns the number of workflow designer windows currently open. (useful if 2x or > opened.)
        /// </summary>
        /// <returns></returns>
        private int GetDesignerWindowCount()
        {
            // Counts windows whose runtime type is exactly MainWindow, so subclasses are not
            // included.
            int cntDesignerWindows = 0;
            foreach (Window wi in System.Windows.Application.Current.Windows)
            {
                if (wi.GetType() == typeof(MainWindow))
                {
                    cntDesignerWindows++;
                }
            }
            return cntDesignerWindows;
        }

        /// <summary>
        /// Requires Model.WorkflowCore to be set. Caches the core's toolbox service, which is null
        /// if it is not the WFDesignerControls type, and subscribes OnSelectionChanged to selection
        /// changes when a selection service exists.
        /// </summary>
        private void InitServices()
        {            
            this.Model.ToolboxService = this.Model.WorkflowCore.GetService(typeof(System.Drawing.Design.IToolboxService)) as ToolboxService;
            ISelectionService selectionService = this.Model.WorkflowCore.GetService(typeof(ISelectionService)) as ISelectionService;
            if (selectionService != null)
            {
                selectionService.SelectionChanged += new EventHandler(OnSelectionChanged);
            }
            
        }

        #endregion
    }
}
