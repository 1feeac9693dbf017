namespace WFSDesigner
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Design;
    using System.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using System.Runtime.InteropServices;
    using System.ServiceModel;
    using System.Windows.Automation.Provider;
    using System.Windows.Automation.Peers;

    using Obrotro.WorkflowStudio.Common;
    using WFSDesignerLibrary;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;

    using System.Linq;
    using System.Windows.Threading;
    using System.Windows.Forms.Integration;
    using Obrotro.WorkflowStudio.WFSResources.Properties;

    /// <summary>
    /// Main UI component window
    /// </summary>
    [CallbackBehavior(UseSynchronizationContext = false)]
    public partial class MainWindow : System.Windows.Window, IWorkflowEventClientCallback, IUserInterfaceService
    {
        #region Constants

        /// <summary>
        /// by position
        /// </summary>
        private const uint MF_BYPOSITION = 1024;

        /// <summary>
        /// grayed item
        /// </summary>
        private const uint MF_GRAYED = 1;

        /// <summary>
        /// enabled item
        /// </summary>
        private const uint MF_ENABLED = 0;

        #endregion

        #region Routed UI Commands

#pragma warning disable CS8618 // Non-nullable field must contain a non-null value. Consider declaring as nullable.
        /// <summary>
        /// Command for creating a new workflow project
        /// </summary>
        public static RoutedUICommand FileNewProjectCommand = new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.FileNewProjectCommandText, "FileNewProjectCommand", typeof(MainWindow));

        /// <summary>
        /// Command for creating a new project from a template
        /// </summary>
        public static RoutedUICommand FileNewProjectFromTemplateCommand =
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.FileNewProjectFromTemplateCommandText, "FileNewProjectFromTemplateCommand", typeof(MainWindow));

        /// <summary>
        /// Command for opening a workflow project
        /// </summary>
        public static RoutedUICommand FileOpenProjectCommand =
             new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.FileOpenProjectCommandText, "FileOpenProjectCommand", typeof(MainWindow));

        /// <summary>
        /// Command for closing the current project
        /// </summary>
        public static RoutedUICommand FileCloseProjectCommand =
             new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.FileCloseProjectCommandText, "FileCloseProjectCommand", typeof(MainWindow));

        /// <summary>
        /// Command for saving the current workflow
        /// </summary>
        public static RoutedUICommand FileSaveCommand =
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.FileSaveCommandText, "FileSaveCommand", typeof(MainWindow));

        /// <summary>
        /// The second argument is the command's Name, here "FileSaveToDatabase" without the
        /// "Command" suffix, so anything that looks this command up by name must use that exact
        /// string.
        /// </summary>
        public static RoutedUICommand FileSaveToDatabaseCommand =
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.FileSaveToDatabaseCommandText, "FileSaveToDatabase", typeof(MainWindow));

        /// <summary>
        /// Command for saving the current workflow as an image
        /// </summary>
        public static RoutedUICommand FileSaveAsImageCommand =
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.FileSaveAsImageCommandText, "FileSaveAsImage", typeof(MainWindow));

        /// <summary>
        /// Command for saving the current project
        /// </summary>
        public static RoutedUICommand FileSaveProjectCommand =
             new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.FileSaveProjectCommandText, "FileSaveProjectCommand", typeof(MainWindow));

        /// <summary>
        /// Command for saving the current project as a new name
        /// </summary>
        public static RoutedUICommand FileSaveProjectAsCommand =
             new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.FileSaveProjectAsCommandText, "FileSaveProjectAsCommand", typeof(MainWindow));

        /// <summary>
        /// Command for saving the current project as a new template
        /// </summary>
        public static RoutedUICommand FileSaveProjectAsTemplateCommand =
             new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.FileSaveProjectAsTemplateCommandText, "FileSaveProjectAsTemplateCommand", typeof(MainWindow));

        /// <summary>
        /// Command for choosing page setup options
        /// </summary>
        public static RoutedUICommand FilePageSetupCommand =
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.FilePageSetupCommandText, "FilePageSetupCommand", typeof(MainWindow));

        /// <summary>
        /// Command for printing a workflow
        /// </summary>
        public static RoutedUICommand FilePrintCommand =
             new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.FilePrintCommandText, "FilePrintCommand", typeof(MainWindow));
     
        /// <summary>
        /// Command for exiting the designer
        /// </summary>
        public static RoutedUICommand FileExitCommand =
             new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.FileExitCommandText, "FileExitCommand", typeof(MainWindow));

        /// <summary>
        /// Command for opening a list of recently-used workflows
        /// </summary>
        public static RoutedUICommand FileRecentWorkflowsCommand =
                     new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.FileRecentWorkflowsCommandText, "FileRecentWorkflowsCommand", typeof(MainWindow));

        /// <summary>
        /// Command for opening a particular recently-used workflow
        /// </summary>
        public static RoutedUICommand FileRecentWorkflowCommand =
                     new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.FileRecentWorkflowCommandText, "FileRecentWorkflowCommand", typeof(MainWindow));

        /// <summary>
        /// Command for cutting the selection to the Windows clipboard.
        /// </summary>
        public static RoutedUICommand EditCutCommand =
             new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.EditCutCommandText, "EditCutCommand", typeof(MainWindow));

        /// <summary>
        /// Command for copying the selection to the Windows clipboard.
        /// </summary>
        public static RoutedUICommand EditCopyCommand =
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.EditCopyCommandText, "EditCopyCommand", typeof(MainWindow));

        /// <summary>
        /// Command for pasting the content of the Windows clipboard at the insertion point. 
        /// </summary>
        public static RoutedUICommand EditPasteCommand =
             new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.EditPasteCommandText, "EditPasteCommand", typeof(MainWindow));

        /// <summary>
        /// Command for deleting the selection without copying it to the Windows clipboard.
        /// </summary>
        public static RoutedUICommand EditDeleteCommand =
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.EditDeleteCommandText, "EditDeleteCommand", typeof(MainWindow));

        /// <summary>
        /// Command for saving a workflow as a snippet
        /// </summary>
        public static RoutedUICommand EditSaveAsSnippetCommand =
             new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.EditSaveAsSnippetCommandText, "EditSaveAsSnippetCommand", typeof(MainWindow));
        
        /// <summary>
        /// Command for pasting a snippet
        /// </summary>
        public static RoutedUICommand EditPasteSnippetCommand =
             new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.EditPasteSnippetCommandText, "EditPasteSnippetCommand", typeof(MainWindow));

        /// <summary>
        /// Command for managing snippets
        /// </summary>
        public static RoutedUICommand EditManageSnippetsCommand
            = new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.EditManageSnippetsCommandText, "EditManageSnippetsCommand", typeof(MainWindow));

        /// <summary>
        /// Command for managing global properties
        /// </summary>
        public static RoutedUICommand EditManageGlobalPropertiesCommand
            = new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.EditManageGlobalPropertiesCommandText, "EditManageGlobalPropertiesCommand", typeof(MainWindow));

        /// <summary>
        /// Command for hiding or showing the project window
        /// </summary>
        public static RoutedUICommand ViewProjectWindowCommand =
             new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.ViewProjectWindowCommandText, "ViewProjectWindowCommand", typeof(MainWindow));

        /// <summary>
        /// Command for hiding or showing the outline window
        /// </summary>
        public static RoutedUICommand ViewOutlineWindowCommand =
             new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.ViewOutlineWindowCommandText, "ViewOutlineWindowCommand", typeof(MainWindow));

        /// <summary>
        /// Command for hiding or showing the toolbox window
        /// </summary>
        public static RoutedUICommand ViewToolboxWindowCommand =
             new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.ViewToolboxWindowCommandText, "ViewToolboxWindowCommand", typeof(MainWindow));

        /// <summary>
        /// Command for hiding or showing the left window
        /// </summary>
        public static RoutedUICommand ViewLeftWindowCommand =
             new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.ViewLeftWindowCommandText, "ViewLeftWindowCommand", typeof(MainWindow));

        /// <summary>
        /// Command for hiding or showing the bottom window
        /// </summary>
        public static RoutedUICommand ViewBottomWindowCommand =
             new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.ViewBottomWindowCommandText, "ViewBottomWindowCommand", typeof(MainWindow));

        /// <summary>
        /// Command for hiding or showing the right window
        /// </summary>
        public static RoutedUICommand ViewRightWindowCommand =
             new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.ViewRightWindowCommandText, "ViewRightWindowCommand", typeof(MainWindow));

        /// <summary>
        /// Command for hiding or showing the commands pane
        /// </summary>
        public static RoutedUICommand ViewCommandsPaneCommand =
             new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.ViewCommandsPaneCommandText, "ViewCommandsPaneCommand", typeof(MainWindow));

        /// <summary>
        /// Command for starting a new workflow run
        /// </summary>
        public static RoutedUICommand WorkflowStartCommand =
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowStartCommandText, "WorkflowStartCommand", typeof(MainWindow));

        /// <summary>
        /// Command for resuming execution of a paused workflow
        /// </summary>
        public static RoutedUICommand WorkflowResumeCommand =
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowResumeCommandText, "WorkflowResumeCommand", typeof(MainWindow));

        /// <summary>
        /// Command for pausing execution of a running workflow
        /// </summary>
        public static RoutedUICommand WorkflowPauseCommand =
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowPauseCommandText, "WorkflowPauseCommand", typeof(MainWindow));

        /// <summary>
        /// Command for stopping execution of a running workflow
        /// </summary>
        public static RoutedUICommand WorkflowStopCommand =
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowStopCommandText, "WorkflowStopCommand", typeof(MainWindow));

        /// <summary>
        /// Command for adding an assembly reference to a project
        /// </summary>
        public static RoutedUICommand ProjectAddReferenceCommand =
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.ProjectAddReferenceCommandText, "ProjectAddReferenceCommand", typeof(MainWindow));

        /// <summary>
        /// Command for building (compiling, sandboxing etc) a project
        /// </summary>
        public static RoutedUICommand BuildBuildProjectCommand =
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.BuildBuildProjectCommandText, "BuildBuildProjectCommand", typeof(MainWindow));

        /// <summary>
        /// Command for switching back and forth between different design views.
        /// </summary>
        public static RoutedUICommand ToggleViewModeCommand
            = new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.ToggleViewModeCommandText, "ToggleViewModeCommand", typeof(MainWindow));

        /// <summary>
        /// Command for hiding or showing the data binding connectors.
        /// </summary>
        public static RoutedUICommand ToggleShowDataBindingConnectorsCommand
            = new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.ToggleShowDataBindingConnectorsCommandText, "ToggleShowDataBindingConnectorsCommand", typeof(MainWindow));

        /// <summary>
        /// Command for hiding or showing the input data-binding connectors of the currently selected activity.
        /// </summary>
        public static RoutedUICommand ToggleHighlightSelectedInputDataBindingConnectorsCommand
            = new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.ToggleHighlightSelectedInputDataBindingConnectorsCommandText, "ToggleHighlightSelectedInputDataBindingConnectorsCommand", typeof(MainWindow));

        /// <summary>
        /// Command for hiding or showing the output data-binding connectors of the currently selected activity.
        /// </summary>
        public static RoutedUICommand ToggleHighlightSelectedOutputDataBindingConnectorsCommand
            = new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.ToggleHighlightSelectedOutputDataBindingConnectorsCommandText, "ToggleHighlightSelectedOutputDataBindingConnectorsCommand", typeof(MainWindow));

        /// <summary>
        /// Command for selecting certificate used in Certificate Authentication Settings.
        /// </summary>
        public static RoutedUICommand WorkflowSelectCertificateCommand =
            new RoutedUICommand("WorkflowSelectCertificateCommand", "WorkflowSelectCertificateCommand", typeof(MainWindow));

        /// <summary>
        /// Command for viewing certificate used in Certificate Authentication Settings.
        /// </summary>
        public static RoutedUICommand WorkflowViewCertificateCommand =
            new RoutedUICommand("WorkflowViewCertificateCommand", "WorkflowViewCertificateCommand", typeof(MainWindow));

        /// <summary>
        /// Command for copying logging message
        /// </summary>
        public static RoutedUICommand CopyDebugListViewCommand = 
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.CopyDebugListViewCommandText, "CopyDebugListViewCommand", typeof(MainWindow));

        /// <summary>
        /// Command for clearing logging message
        /// </summary>
        public static RoutedUICommand LogWindowClearCommand = 
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.LogWindowClearCommandText, "LogWindowClearCommand", typeof(MainWindow));

        /// <summary>
        /// Command for showing User Guide
        /// </summary>
        public static RoutedUICommand HelpUserGuideCommand = 
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.HelpUserGuideCommandText, "HelpUserGuideCommand", typeof(MainWindow));

        /// <summary>
        /// Command for Choose Activities dialog
        /// </summary>
        public static RoutedUICommand ChooseActivitiesCommand = 
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.ChooseActivitiesCommandText, "ChooseActivitiesCommand", typeof(MainWindow));

        /// <summary>
        /// Command for Delete Snippet
        /// </summary>
        public static RoutedUICommand DeleteSnippetCommand =
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.DeleteSnippetCommandText, "DeleteSnippetCommand", typeof(MainWindow));

        /// <summary>
        /// Command for Export Snippet
        /// </summary>
        public static RoutedUICommand ExportSnippetCommand = 
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.ExportSnippetCommandText, "ExportSnippetCommand", typeof(MainWindow));

        /// <summary>
        /// Command for Import Snippet
        /// </summary>
        public static RoutedUICommand ImportSnippetCommand = 
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.ImportSnippetCommandText, "ImportSnippetCommand", typeof(MainWindow));

        /// <summary>
        /// Command for Preview Snippet
        /// </summary>
        public static RoutedUICommand PreviewSnippetCommand = 
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.PreviewSnippetCommandText, "PreviewSnippetCommand", typeof(MainWindow));

        /// <summary>
        /// Command for removing an assembly reference from a project
        /// </summary>
        public static RoutedUICommand RemoveAssemblyReferenceCommand =
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.RemoveAssemblyReferenceCommandText, "RemoveAssemblyReferenceCommand", typeof(MainWindow));
        
        /// <summary>
        /// Command for closing the active tab in the editor
        /// </summary>
        public static RoutedUICommand CloseEditorTabCommand = 
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.CloseEditorTabCommandText, "CloseEditorTabCommand", typeof(MainWindow));

        /// <summary>
        /// Command for showing/hiding logging window column
        /// </summary>
        public static RoutedUICommand ToggleEventOrderLogColumnVisibilityCommand =
            new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.ToggleEventOrderLogColumnVisibilityCommandText, "ToggleEventOrderLogColumnVisibilityCommand", typeof(MainWindow));
#pragma warning restore CS8618 // Non-nullable field must contain a non-null value. Consider declaring as nullable.

        #endregion

        #region Fields

        /// <summary>
        /// model of the designer
        /// </summary>
        private Model model;

        /// <summary>
        /// controller of the designer
        /// </summary>
        private Controller controller;

        /// <summary>
        /// current designer view mode
        /// </summary>
        private DesignerViewMode viewMode;

        /// <summary>
        /// width of the left pane before it was hidden
        /// </summary>
        private GridLength leftPanePreviousWidth;

        /// <summary>
        /// height of the log pane before it was hidden
        /// </summary>
        private GridLength logPanePreviousHeight;

        /// <summary>
        /// width of the right pane before it was hidden
        /// </summary>
        private GridLength rightPanePreviousWidth;

        /// <summary>
        /// window used for previewing snippets
        /// </summary>
        private System.Windows.Window snippetsPreviewWindow;

        /// <summary>
        /// whether a workflow is executing
        /// </summary>
        private bool isExecuting;

        /// <summary>
        /// whether a save is in progress
        /// </summary>
        private bool isSaving;

        /// <summary>
        /// interval of the search timer in milliseconds
        /// </summary>
        private static readonly int searchTimerInterval = 500;

        /// <summary>
        /// timer for the toolbox search
        /// </summary>
        private DispatcherTimer searchTimer;

        /// <summary>
        /// handler for the search timer
        /// </summary>
        private EventHandler searchTimerTickHandler;

        /// <summary>
        /// message shown when there are no items
        /// </summary>
        private string noItemsMessage;

        /// <summary>
        /// whether the property grid edit events are hooked up
        /// </summary>
        private bool bHookedUpPropertyGridEditEvents;

        /// <summary>
        /// text box of the property grid
        /// </summary>
        private System.Windows.Forms.TextBox pgTextBox;

        /// <summary>
        /// length of the log entry
        /// </summary>
        private static double logEntryLength = 0d;

        /// <summary>
        /// Routed event raised to start the status
        /// </summary>
        public static readonly RoutedEvent StartStatusEvent = EventManager.RegisterRoutedEvent("StartStatus", RoutingStrategy.Tunnel, typeof(RoutedEventHandler), typeof(MainWindow));

        /// <summary>
        /// whether the data binding connectors are shown
        /// </summary>
        private bool showDataBindingConnectors = true;

        /// <summary>
        /// whether the input data binding connectors of the selected activity are highlighted
        /// </summary>
        private bool highlightSelectedInputDataBindingConnectors = true;

        /// <summary>
        /// whether the output data binding connectors of the selected activity are highlighted
        /// </summary>
        private bool highlightSelectedOutputDataBindingConnectors = true;

        /// <summary>
        /// maximum length of a log entry
        /// </summary>
        private double maxLogEntryLength = 400d;

        /// <summary>
        /// lock for event notifications
        /// </summary>
        private object eventNotificationLock = new object();

        #endregion

        #region Native Methods

        /// <summary>
        /// With revert false this returns the handle of the window's system menu for changing it.
        /// With true it resets the menu to the default and returns IntPtr.Zero.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetSystemMenu")]
        private static extern IntPtr GetSystemMenu(IntPtr hwnd, bool revert);

        /// <summary>
        /// This returns -1 on failure. SetLastError lets Marshal.GetLastWin32Error report the
        /// reason.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetMenuItemCount", SetLastError = true)]
        private static extern int GetMenuItemCount(IntPtr hmenu);

        /// <summary>
        /// With MF_BYPOSITION in uFlags, uPosition is a zero-based item index rather than a command
        /// ID. MF_GRAYED or MF_ENABLED sets the item's state.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ModifyMenu")]
        private static extern bool ModifyMenu(IntPtr hMnu, uint uPosition, uint uFlags, UIntPtr uIDNewItem, string lpNewItem);

        /// <summary>
        /// After a change the menu bar has to be redrawn before the new item states appear.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "DrawMenuBar")]
        private static extern bool DrawMenuBar(IntPtr hwnd);

        /// <summary>
        /// This returns IntPtr.Zero when the window has no parent or owner.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetParent", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr GetParent(IntPtr hWnd);

        #endregion

        #region Constructors

        /// <summary>
        /// Static initialization
        /// </summary>
        static MainWindow()
        {
            // This runs once per AppDomain, before the first MainWindow is created or any static
            // member is used. The static command fields above are initialised before this body
            // runs, so they cannot depend on assemblies this refresh makes resolvable.
            AssemblyResolver.Instance.Refresh();
        }

        /// <summary>
        /// Creates the main window
        /// </summary>
        public MainWindow()
        {
            // The XAML is loaded here and the named elements are assigned. Nothing that touches
            // them may run before this call.
            InitializeComponent();
            // This runs after the XAML load, so values it applies are not overwritten by the
            // markup. With this constructor, model and controller stay null.
            SetWindowSizeFromConfig();
        }

        /// <summary>
        /// Creates the main window with the given model and controller
        /// </summary>
        /// <param name="model"></param>
        /// <param name="controller"></param>
        public MainWindow(Model model, Controller controller)
        {
            InitializeComponent();
            // Model and controller are assigned only after InitializeComponent. Any handler fired
            // while the XAML loads still sees them as null.
            this.model = model;
            this.controller = controller;
            // Sizing comes last, after the model and controller are set.
            SetWindowSizeFromConfig();
        }

        #endregion

        /// <summary>
        /// Can the active editor tab be closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseEditorTabCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The editor tab control can still be null while the window is being built, when
            // commands are already being queried.
            if (tabControlEdit != null)
            {
                // Looks up the element named "CloseButton" in the template applied to
                // MainTabControl. This returns null if the template has not been applied yet or
                // has no element by that name, and in either case CanExecute stays at its default
                // of false.
                Button closeTabButton = tabControlEdit.MainTabControl.Template.FindName("CloseButton", tabControlEdit.MainTabControl) as Button;
                // A missing button leaves CanExecute false, because the event args start out
                // false.
                if (closeTabButton != null)
                {
                    // The command's state mirrors the close button's IsEnabled, so the keyboard or
                    // menu route and the on-tab button are enabled under the same conditions.
                    if (closeTabButton.IsEnabled)
                    {
                        e.CanExecute = true;
                    }
                    else
                    {
                        e.CanExecute = false;
                    }
                }
            }
        }

        /// <summary>
        /// Close active WorkflowXOML tab
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseEditorTabCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // This relies on tabControlEdit being present, which CanExecute requires before it
            // reports true.
            Button closeTabButton = tabControlEdit.MainTabControl.Template.FindName("CloseButton", tabControlEdit.MainTabControl) as Button;
            if (closeTabButton != null)
            {
                // The click goes through the automation peer, so the button's own Click handling
                // runs exactly as if the user had pressed it, and tab-closing logic stays in one
                // place.
                ButtonAutomationPeer SaveButtonPeer = new ButtonAutomationPeer(closeTabButton);
                // The result is null if the peer offers no Invoke pattern, and then nothing
                // happens.
                IInvokeProvider peerPattern = SaveButtonPeer.GetPattern(PatternInterface.Invoke) as IInvokeProvider;

                if (peerPattern != null)
                {
                    // This raises the button's Click event.
                    peerPattern.Invoke();
                }
            }
        }

        /// <summary>
        /// can copy debug listview
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopyDebugListViewCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Copy starts out disabled and is enabled only when at least one log row is selected.
            e.CanExecute = false;
            if (DebugListView.SelectedItems.Count > 0)
            {
                e.CanExecute = true;
            }
        }

        /// <summary>
        /// Copy debug listview
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopyDebugListViewCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // This copies every selected row, not just the focused one.
            UIHelper.ClipboardHelper.CopyRows(this.DebugListView.SelectedItems);
        }

        /// <summary>
        /// can execute cut command
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditCutCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // With no editor tab control or no selected tab, cut is disabled outright.
            if (tabControlEdit == null || tabControlEdit.MainTabControl.SelectedItem == null)
            {
                e.CanExecute = false;
                return;
            }

            // SelectedItem may be something other than a TabItem. In that case the cast yields
            // null and CanExecute stays false.
            TabItem selectedTab = tabControlEdit.MainTabControl.SelectedItem as TabItem;
            if (selectedTab != null)
            {
                // Only XOML and code tabs can enable cut. A tab with any other Tag leaves
                // CanExecute at its default of false.
                if (selectedTab.Tag is ProjectXomlFile)
                {
                    // In the WorkflowXOML editor window, cut is only enabled when the property grid shows
                    // an activity that has a parent; top level activities cannot be cut
                    if (this.propertyGrid != null && this.propertyGrid.SelectedObject != null)
                    {
                        // A selected object that is not an Activity (another component shown in
                        // the grid) disables cut.
                        if (this.propertyGrid.SelectedObject is Activity)
                        {
                            Activity selectedActivity = (Activity)this.propertyGrid.SelectedObject;
                            // An activity with no parent is the root of the workflow. Cutting it
                            // would leave the designer with nothing to show, so it is excluded.
                            if (selectedActivity.Parent == null)
                            {
                                e.CanExecute = false;
                                // Returns right away, because a root activity is never cut
                                // whatever else is selected.
                                return;
                            }
                            else
                            {
                                e.CanExecute = true;
                            }
                        }
                        else
                        {
                            // The property grid can show objects that are not activities, and
                            // those are never cut from here.
                            e.CanExecute = false;
                        }
                    }
                    else
                    {
                        // With no property grid or nothing shown in it, there is nothing to cut in
                        // the XOML view.
                        e.CanExecute = false;
                    }
                }
                else if (selectedTab.Tag is ProjectCodeFile)
                {
                    // Code tabs are assumed to host a WindowsFormsHost whose Child is a
                    // CodeEditorControl. Any other content throws InvalidCastException here rather
                    // than just disabling the command.
                    WindowsFormsHost wfHost = (WindowsFormsHost)selectedTab.Content;
                    CodeEditorControl cEditorControl = (CodeEditorControl)wfHost.Child;
                    // Cut needs a non-empty text selection. A bare caret gives a length of 0 and
                    // disables it.
                    if (cEditorControl.SyntaxEditor.SelectedView.Selection.Length > 0)
                    {
                        e.CanExecute = true;
                    }
                    else
                    {
                        // An empty selection disables cut, so the handler is never asked to cut
                        // zero characters through normal command routing.
                        e.CanExecute = false;
                    }
                }
            }
        }
    }
}
