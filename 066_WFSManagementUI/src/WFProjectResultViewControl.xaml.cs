/*
 * Lists the workflows of one category in a grid, runs the workflow tasks bound to the main window,
 * and keeps a details pane in step with the grid selection. RefreshView starts a BackgroundWorker
 * whose DoWork loads the category's workflows into the shared workFlows list and sets hasError and
 * errorText. RunWorkerCompleted then either shows an error panel or wraps the list in a collection
 * view, configures the columns, restores the selection and reloads the saved grid layout. A
 * RefreshView call that is not skipped also rebuilds the command bindings, action groups and
 * context menu through InitializeTasks. Commands that change data first save the grid layout, then
 * set forceDetailViewRefresh so that the completed load also reloads the details pane.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using Xceed.Wpf.DataGrid;
using System.Diagnostics.Eventing.Reader;
using DAL;
using WFSDesigner;
using WFSDesignerLibrary;
using Obrotro.WorkflowStudio.Helpers;

namespace WFSManagementUI
{
	/// <summary>
	/// Interaction logic for WFGroupResultViewControl.xaml
	/// </summary>
	public partial class WorkflowsGroupResultViewControl : UserControl, IView
	{
		/// <summary>
		/// Drag origin, relative to the inner grid, which DataGrid_MouseMove measures the pointer
		/// against.
		/// </summary>
		Point mouseDownLocation = new Point();
		/// <summary>
		/// Whether the last preview mouse-down landed on a grid row. A drag starts only when this
		/// is true, so dragging from headers or empty space does nothing.
		/// </summary>
		bool mouseDownOverGridRow;
		/// <summary>
		/// Created once by InitializeTasks, then cleared and refilled on every call so it always
		/// mirrors the current workflow task items.
		/// </summary>
		System.Windows.Controls.ContextMenu _contextMenu;
        /// <summary>
        /// Static, so one lock object is shared by every instance of this control. Only
        /// RunWorkerCompleted takes it, while it replaces the collection view and configures the
        /// columns.
        /// </summary>
        static object refreshLock = new object();

        // This command is used by the Refresh task
		public static RoutedUICommand RefreshCommand = new RoutedUICommand (WFSManagementUI.Properties.Resources.Refresh, "RefreshCommand", typeof(WorkflowsGroupResultViewControl));

        /// <summary>
        /// Items for the workflow task group in the action pane. The same list also fills the
        /// grid's context menu. InitializeTasks clears and refills it.
        /// </summary>
        ObservableCollection<object> workflowMenuItems = new ObservableCollection<object>();
        /// <summary>
        /// Items for the help group. InitializeTasks clears and refills it.
        /// </summary>
        ObservableCollection<object> helpMenuItems = new ObservableCollection<object>();
        /// <summary>
        /// One menu item per menu plugin. The extra action group is created only when this list is
        /// not empty.
        /// </summary>
        ObservableCollection<object> pluginMenuItems = new ObservableCollection<object>();

		/// <summary>
		/// Collection view of the workflow data.
		/// </summary>
		private DataGridCollectionView collectionView;

		/// <summary>
		/// Backgroundworker property to run data finder thread.
		/// </summary>
		private BackgroundWorker backgroundWorker;

		/// <summary>
		/// Host window that holds the command bindings, the action pane, the workflow store, the
		/// run mode and the list of open designer windows.
		/// </summary>
		private MainWindowClass mainWindow;
        /// <summary>
        /// Category whose workflows are listed. It is the background worker's argument, the target
        /// of new and imported workflows, and the source of the ID in the settings file name.
        /// </summary>
        private WorkflowCategoryNode currentCategory;

        /// <summary>
        /// Written by DoWork on the worker thread and read on the UI thread by RunWorkerCompleted
        /// and ExportWorkflowCommandCanExecute. It is null after a failed load.
        /// </summary>
        List<Workflow> workFlows;
        /// <summary>
        /// Workflow to select after the next load. It is cleared only once it is found in the new
        /// view, so a missed match is retried on the following load.
        /// </summary>
        Workflow lastSelectedWorkflow;
        INavigation navPane;

		/// <summary>
		/// This is where we list all the known plugin objects.
		/// </summary>
		List<Obrotro.WorkflowStudio.Common.PluginItem> plugins;

		/// <summary>
		/// Set by DoWork and read by RunWorkerCompleted to choose between the error panel and the
		/// grid. errorText carries the detail message shown by ShowError.
		/// </summary>
		bool hasError;
		/// <summary>
		/// True while DoWork runs. RefreshView and DoWork both return early while it is set.
		/// </summary>
		bool refreshing = false;
        /// <summary>
        /// Gates OnSelectedItemChanged. It is false while RunWorkerCompleted replaces the items
        /// source, so the selection changes that this causes are not forwarded to the details pane.
        /// </summary>
        bool updateDetailsView = false;
		string errorText = "";
		/// <summary>
		/// Set by Delete so that a later Deactivate does not write the settings file back after it
		/// has been removed.
		/// </summary>
		bool deleting = false;
        /// <summary>
        /// Requests one explicit details refresh after the next load that has at least one row. It
        /// is cleared only in that case, so a load with no rows leaves it set for the next load.
        /// </summary>
        bool forceDetailViewRefresh = false;

        /// <summary>
        /// A non-null data argument must be a WorkflowCategoryNode, or the cast throws. No data is
        /// loaded here: the first load waits for the Loaded event, when the grid and its columns
        /// exist.
        /// </summary>
        public WorkflowsGroupResultViewControl(MainWindowClass main, INavigation navPane, object data)
		{
            InitializeComponent();
			mainWindow = main;
            this.navPane = navPane;
            if( data != null )
            {
                currentCategory = (WorkflowCategoryNode)data;
            }
			// SelectedItem is a dependency property of the grid, so a property descriptor is used
			// to get change notifications for it. OnSelectedItemChanged then runs on every
			// selection change.
			DependencyPropertyDescriptor descriptor = DependencyPropertyDescriptor.FromProperty(DataGridControl.SelectedItemProperty, typeof(DataGridControl));
			descriptor.AddValueChanged(GridWrapper.InnerGrid, OnSelectedItemChanged);
			// The worker comes from the control's resources. Its DoWork, ProgressChanged and
			// RunWorkerCompleted handlers are not attached in this constructor.
			backgroundWorker = (BackgroundWorker)FindResource("backgroundWorker");
			Loaded += new RoutedEventHandler(WorkflowsGroupResultViewControl_Loaded);

			GridWrapper.SearchChanged += new EventHandler(GridWrapper_SearchChanged);

			GridWrapper.InnerGrid.MouseDown += new MouseButtonEventHandler( InnerGrid_MouseDown );
			GridWrapper.InnerGrid.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(InnerGrid_PropertyChanged);
		    GridWrapper.InnerGrid.MouseDoubleClick += new MouseButtonEventHandler(InnerGrid_MouseDoubleClick);

		}

		/// <summary>
		/// Right-click support for the context menu. If the clicked row is not part of the
		/// selection, it becomes the current item. If it is already selected, the multi-row
		/// selection is kept, so commands act on every selected row.
		/// </summary>
		private void InnerGrid_MouseDown(object sender, MouseButtonEventArgs e)
		{
			if( e.ChangedButton == MouseButton.Right )
			{
				DataRow clickedRow = GridWrapper.IsRowHitTest();

				if( clickedRow != null )
				{				
					if( clickedRow.IsSelected == false )
					{
						GridWrapper.InnerGrid.CurrentItem = clickedRow.DataContext;
					}
				
					// Lets the grid process the change of current item before focus is moved and
					// the handler returns.
					UIHelper.WPFHelpers.DoEvents();
				}
				
				GridWrapper.InnerGrid.Focus();
			}
		}

		/// <summary>
		/// After a search the selected item may be null. RefreshDetails receives that null as it
		/// stands.
		/// </summary>
		void GridWrapper_SearchChanged(object sender, EventArgs e)
		{
			DetailsResultViewControl.RefreshDetails( (Workflow)GridWrapper.InnerGrid.SelectedItem );
		}

		/// <summary>
		/// Plugins are looked up here, before the first RefreshView, because InitializeTasks
		/// iterates the plugins list. The lookup uses a fixed identifier string.
		/// </summary>
		void WorkflowsGroupResultViewControl_Loaded(object sender, RoutedEventArgs e)
		{
			GridWrapper.EnableFixedColumns();
			GridWrapper.InnerGrid.SelectionMode = SelectionMode.Extended;
			DetailsResultViewControl.MainWindow = mainWindow;

			// Ask for plugins.
			plugins = Obrotro.WorkflowStudio.Common.PluginHostProvider.FindPlugins("{CCEEE168-3848-4c32-8727-67DF3BF0F449}", true);

           // Cause details view to refresh on first load
            forceDetailViewRefresh = true;
			RefreshView(null);
		}

		/// <summary>
		/// e.Parameter is the PluginItem that InitializeTasks stored as the menu item's
		/// CommandParameter. CanExecute keeps its default of false when there is no parameter, the
		/// object is not a menu plugin, or the plugin throws; exceptions are only traced.
		/// </summary>
		private void PluginCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			if( e.Parameter != null )
			{
				Obrotro.WorkflowStudio.Common.PluginItem thisPlugin = (Obrotro.WorkflowStudio.Common.PluginItem)e.Parameter;
				if( thisPlugin.PluginObject is Obrotro.WorkflowStudio.Common.Interfaces.IMenuItemPlugin )
				{
					Obrotro.WorkflowStudio.Common.Interfaces.IMenuItemPlugin menuItemPlugin = thisPlugin.PluginObject as Obrotro.WorkflowStudio.Common.Interfaces.IMenuItemPlugin;
					if( menuItemPlugin != null)
					{
						try
						{
							e.CanExecute = menuItemPlugin.CanExecute(GridWrapper.InnerGrid.SelectedItems, null);
						}
						catch(Exception ex)
						{
							TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, ex, EventID.GeneralError);
						}	
					}
				}			
			}
		}

		/// <summary>
		/// Passes the grid's current selection to the plugin. A true return from Execute reloads
		/// the list so that any changes the plugin made show up. Plugin exceptions are traced and
		/// not shown to the user.
		/// </summary>
		private void PluginCommandExecute(object sender, ExecutedRoutedEventArgs e)
		{
			if( e.Parameter != null )
			{
				Obrotro.WorkflowStudio.Common.PluginItem thisPlugin = (Obrotro.WorkflowStudio.Common.PluginItem)e.Parameter;
				if( thisPlugin.PluginObject is Obrotro.WorkflowStudio.Common.Interfaces.IMenuItemPlugin )
				{
					Obrotro.WorkflowStudio.Common.Interfaces.IMenuItemPlugin menuItemPlugin = thisPlugin.PluginObject as Obrotro.WorkflowStudio.Common.Interfaces.IMenuItemPlugin;
					if( menuItemPlugin != null)
					{
						try
						{
							bool refresh = menuItemPlugin.Execute(GridWrapper.InnerGrid.SelectedItems, null);
							if( refresh == true )
							{
								RefreshView(null);
							}
						}
                        catch (Exception ex)
                        {
                            TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, ex, EventID.GeneralError);
                        }
					}
				}			
			}
		}

        private void ImportWorkflowCommandCanExecute( object sender, CanExecuteRoutedEventArgs e )
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Import runs as a sequence: pick a file, reject a name and version that already exists,
        /// import into the current category, then record history. Whether the user cancels, the
        /// import fails or it succeeds, the layout is saved and the list is reloaded afterwards.
        /// </summary>
        private void ImportWorkflowCommandExecute( object sender, ExecutedRoutedEventArgs e )
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();

            try
            {
                openFileDialog.Title = WFSManagementUI.Properties.Resources.ImportWorkflowProject;
                openFileDialog.Filter = WFSManagementUI.Properties.Resources.ImportFilter;
                System.Windows.Forms.DialogResult result = openFileDialog.ShowDialog();

                if( result == System.Windows.Forms.DialogResult.OK )
                {
                    // Make sure a workflow with this name and version does not already exist. We do not allow the
                    // overwrite in this case.
                    if( mainWindow.WorkflowStore.TestImportWorkflowOverwriteVersion("", currentCategory.ID, openFileDialog.FileName, true) )
                    {
                        MessageBox.Show( WFSManagementUI.Properties.Resources.ImportWorkflowNameVersionMessage, WFSManagementUI.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }

                    // A null result means the store did not import the file, and its LastError
                    // text is shown instead.
                    Workflow importedWorkflow = mainWindow.WorkflowStore.ImportWorkflow("", currentCategory.ID, openFileDialog.FileName, true, null);
                    if (importedWorkflow == null)
                    {
                        MessageBox.Show( mainWindow.WorkflowStore.LastError, WFSManagementUI.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                    else
                    {
                        // Remembered so that the reload below selects the imported row rather than
                        // the first one.
                        lastSelectedWorkflow = importedWorkflow;
                        // Add record to history table
                        mainWindow.WorkflowStore.AddWorkflowHistory(importedWorkflow.ID, WFSManagementUI.Properties.Resources.Imported);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show( ex.Message, WFSManagementUI.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            // Save off current settings before refreshing since grouping could change when workflow is inserted/added
			GridWrapper.SaveSettings(SaveFileName);
            // This will cause the details view to refresh too
            forceDetailViewRefresh = true;
            RefreshView(null);
        }

        /// <summary>
        /// Enabled only when a load has produced a non-empty list and exactly one row is selected.
        /// </summary>
        private void ExportWorkflowCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (workFlows != null)
            {
                if (workFlows.Count > 0)
                {
                    if (GridWrapper.InnerGrid.SelectedItems.Count == 1)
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
        /// Exports the first selected workflow. The save dialog suggests the workflow name with
        /// ".zip" appended, so a workflow named Orders suggests Orders.zip. Any exception from the
        /// dialog or the export is shown in a message box.
        /// </summary>
        private void ExportWorkflowCommandExecute( object sender, ExecutedRoutedEventArgs e )
        {
            if (GridWrapper.InnerGrid.SelectedItems.Count > 0)
            {
                try
                {
                    Workflow workflow = (Workflow)GridWrapper.InnerGrid.SelectedItems[0];
                    if (workflow != null)
                    {
                        System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                        saveFileDialog.Title = WFSManagementUI.Properties.Resources.ExportWorkflow;
                        saveFileDialog.Filter = WFSManagementUI.Properties.Resources.ExportFilter;
                        saveFileDialog.FileName = workflow.Name;
                        saveFileDialog.FileName += ".zip";
                        saveFileDialog.RestoreDirectory = true;
                        System.Windows.Forms.DialogResult result = saveFileDialog.ShowDialog();
                        if( result == System.Windows.Forms.DialogResult.OK )
                        {
                            // Export the workflow file
                            mainWindow.WorkflowStore.ExportWorkflow(workflow.ID, saveFileDialog.FileName, "", false);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show( ex.Message, WFSManagementUI.Properties.Resources.ImportError, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
        }

        private void NewWorkflowCommandCanExecute( object sender, CanExecuteRoutedEventArgs e )
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// The new workflow is built in a temporary project folder, imported into the store under
        /// the current category, and then the folder is removed. A history record is added, and the
        /// workflow is opened in the designer. If creation fails, workflow stays null and
        /// EditWorkflowHelper returns at once, but the layout save and reload still run.
        /// </summary>
        private void NewWorkflowCommandExecute( object sender, ExecutedRoutedEventArgs e )
        {
            Workflow workflow = null;
            NewWorkflowPrompt prompt = new NewWorkflowPrompt( mainWindow.WorkflowStore );           
            prompt.Owner = mainWindow;
            prompt.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            if( prompt.ShowDialog() == true )
            {
                Cursor tempCursor = mainWindow.Cursor;
                mainWindow.Cursor = Cursors.Wait;

                // The folder is the prompt's workflow name under a "temp" folder in local
                // application data. For example, the name Orders gives
                // LocalApplicationData\temp\Orders.
                string wfDirectory = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "temp"), prompt.WorkflowName);
                // A leftover folder with the same name is removed so the designer library starts
                // from an empty project folder.
                if( Directory.Exists(wfDirectory) )
                {
                    Directory.Delete(wfDirectory, true);
                }

                // This stays null when the method fails before the folder is created, so the
                // finally block deletes only a folder that this attempt created.
                DirectoryInfo directoryInfo = null;

                try
                {
                    int categoryId;
                    // A category with an ID of zero or less counts as no category. The thrown
                    // message reaches the user through the catch below.
                    if (currentCategory != null && currentCategory.ID > 0)
                    {
                        categoryId = currentCategory.ID;
                    }
                    else
                    {
                        throw new Exception(WFSManagementUI.Properties.Resources.CategoryNotSelected);
                    }
                    
                    // Create a temp dir to hold our workflowstudio project
                    directoryInfo = Directory.CreateDirectory(wfDirectory);

                    // Use the designer library to fill out the project folder with all the xaml etc.
                    WFSDesignerLib wfsDesignerLib = new WFSDesignerLib();
                    wfsDesignerLib.CreateNewWorkflowProject(wfDirectory, prompt.WorkflowName, prompt.WorkflowLanguage, prompt.WorkflowCode, prompt.WorkflowType, WFSDesigner.Globals.AppConfiguration);
                
                    // Import it into the workflow store
                    workflow = mainWindow.WorkflowStore.ImportWorkflow(null, categoryId, wfDirectory, true, null);
                    
                    // Add a history record saying the workflow was created.
                    if (workflow != null)
                        mainWindow.WorkflowStore.AddWorkflowHistory(workflow.ID, WFSManagementUI.Properties.Resources.Created);
                }
                catch (Exception exception)
                {
                    TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, exception, EventID.GeneralError);
                    MessageBox.Show(WFSManagementUI.Properties.Resources.WorkflowCreationError + " " + Environment.NewLine + exception.Message, WFSManagementUI.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                finally
                {
                    mainWindow.Cursor = tempCursor;
                    // The temporary project is removed whether the import succeeded or failed, and
                    // the cursor is restored first.
                    if( directoryInfo != null )
                        directoryInfo.Delete(true);
                }

                // Save off current settings before refreshing since grouping could change when workflow is inserted/added
                GridWrapper.SaveSettings(SaveFileName);
                
                // This will open the new workflow in the designer so it is ready to be edited.
                EditWorkflowHelper(workflow);
                // This will cause the details view to refresh too
                forceDetailViewRefresh = true;
                RefreshView(null);
            }
        }

        /// <summary>
        /// Enabled only for a single selected row, because editing opens one designer.
        /// </summary>
        private void EditWorkflowCommandCanExecute( object sender, CanExecuteRoutedEventArgs e )
        {
            if (GridWrapper.InnerGrid.SelectedItems.Count == 1)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Exports the workflow into a working folder and opens it in the designer, making up to
        /// three attempts. An exception is traced, and the message is shown only on the last
        /// attempt; earlier attempts pump pending UI work and retry. An export that returns false
        /// shows its message and the loop also moves on to the next attempt.
        /// </summary>
        private void EditWorkflowHelper(Workflow workflow)
        {
            // Try 3 times if there is a problem.
            int retryCount = 3;
            if (workflow == null)
                return;

            mainWindow.Cursor = System.Windows.Input.Cursors.Wait;
            for (int i = 0; i < retryCount; i++)
            {
                try
                {
                    // The folder nests the workflow name, the process ID and the version. For
                    // example, workflow Orders, process 4120 and version 1.0.2 give
                    // LocalApplicationData\temp\Orders\4120\1_0_2.
                    string wfDirectory = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "temp"), workflow.Name);

                    // Add process ID to the directory name to protect agains simultaneous processes modifying same working directory.
                    wfDirectory = Path.Combine(wfDirectory, Process.GetCurrentProcess().Id.ToString(CultureInfo.InvariantCulture));

                    // Add the workflow version to the directory name.
                    string versionDirectory = workflow.Version.Replace(".", "_");
                    wfDirectory = Path.Combine(wfDirectory, versionDirectory);

                    // A stale export from an earlier attempt or session is removed so the folder
                    // holds only this export.
                    if (Directory.Exists(wfDirectory))
                    {
                        Directory.Delete(wfDirectory, true);
                    }

                    // Unlike the export command, which passes a file name, this call passes an
                    // empty file name and the target folder as the third argument.
                    if (mainWindow.WorkflowStore.ExportWorkflow(workflow.ID, "", wfDirectory, true))
                    {
                        OpenWorkflowInDesigner(wfDirectory, workflow);
                        break;
                    }
                    else
                    {
                        string msg = string.Format(CultureInfo.InvariantCulture, WFSManagementUI.Properties.Resources.WorkflowEditExportError, wfDirectory);
                        MessageBox.Show(msg, WFSManagementUI.Properties.Resources.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                catch (Exception exception)
                {
                    TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, exception, EventID.GeneralException);
                    // If this was the last attempt, show the message
                    if (i == retryCount - 1)
                    {
                        string msg = string.Format(CultureInfo.InvariantCulture, WFSManagementUI.Properties.Resources.WorkflowEditError, Environment.NewLine, Environment.NewLine, exception.Message);
                        MessageBox.Show(msg, WFSManagementUI.Properties.Resources.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        // Let pending UI work run before trying again.
                        UIHelper.WPFHelpers.DoEvents();
                    }
                }
                finally
                {
                    // Runs after every attempt, including the successful one, so the wait cursor
                    // is cleared once the first attempt ends.
                    mainWindow.Cursor = null;
                }
            }
        }

        /// <summary>
        /// If a designer window is already open for the selected workflow, it is activated instead
        /// of exporting a second copy.
        /// </summary>
        private void EditWorkflowCommandExecute( object sender, ExecutedRoutedEventArgs e )
        {
            if (GridWrapper.InnerGrid.SelectedItems.Count == 0)
                return;

            Workflow workflow = (Workflow)GridWrapper.InnerGrid.SelectedItems[0];

            // See if this workflow is already checked out and opened in the designer.  In this case, activate the workflow projects designer.
            MainWindow projectDesignerWindow = GetWorkfowProjectDesignerWindow(workflow);
            if (projectDesignerWindow != null)
            {
                // Bring the designer window to the top.
                projectDesignerWindow.Activate();
            }
            else
            {
                EditWorkflowHelper(workflow);
            }
        }

        /// <summary>
        /// Opens the first .wfsp file found anywhere under the folder. When none is found, the
        /// exception propagates to EditWorkflowHelper, which counts it as a failed attempt. The
        /// designer model keeps the workflow, and GetWorkfowProjectDesignerWindow later matches
        /// open windows by that workflow's ID.
        /// </summary>
        private void OpenWorkflowInDesigner(string workflowDirectory, Workflow workflow)
        {
            string[] workflowFiles = Directory.GetFiles(workflowDirectory, "*.wfsp", SearchOption.AllDirectories);
            if (workflowFiles == null || workflowFiles.Length == 0)
            {
                throw new Exception(WFSManagementUI.Properties.Resources.WorkflowNotFound);
            }

            Controller designer = new Controller(new Model());
            designer.Model.MUIInterface = mainWindow;
            designer.Model.MUIDalWorkflow = workflow;
            designer.Show(workflowFiles[0], null, DesignerViewMode.Normal);

            if (designer.Model.Project != null)
            {
                // The project's output path is combined with the export folder. Path.Combine
                // returns the output path unchanged when it is absolute, so that path is the
                // folder deleted in that case.
                string wfOutputDirectory = Path.Combine(workflowDirectory, designer.Model.Project.OutputFilePath);
                if (Directory.Exists(wfOutputDirectory))
                {
                    Directory.Delete(wfOutputDirectory, true);
                }
            }

            // Adding the view to this list lets later edit requests find and activate it instead
            // of exporting again.
            mainWindow.ListDuiWindows.Add(designer.View);
        }

        /// <summary>
        /// Enabled only when exactly one row is selected.
        /// </summary>
        private void ViewWorkflowCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (GridWrapper.InnerGrid.SelectedItems.Count == 1)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void ViewWorkflowCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {

        }

        /// <summary>
        /// Enabled only for a single selected workflow whose Status equals 1.
        /// </summary>
        private void CreateNewJobCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if( GridWrapper.InnerGrid.SelectedItems.Count > 0 )
            {
                if( GridWrapper.InnerGrid.SelectedItems.Count == 1 )
                {
                    Workflow wf = (Workflow)GridWrapper.InnerGrid.SelectedItem;
                    // wf.status ==1, it has been marked active, only then should we create a job for it.
                    if (wf.Status == 1)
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
        /// Server mode first requires the store to return a server list. A null list stops the
        /// command with an informational message. The layout is saved before the wizard, and the
        /// list is reloaded only when the wizard returns true.
        /// </summary>
        private void CreateNewJobCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (GridWrapper.InnerGrid.SelectedItems.Count > 0)
            {
                try
                {
                    if (mainWindow.Mode == Obrotro.WorkflowStudio.Cmdlets.WFSMode.WFSServer)
                    {
                        List<Server> servers = mainWindow.WorkflowStore.Servers;
                        if (servers == null)
                        {
                            MessageBox.Show(WFSManagementUI.Properties.Resources.CreateJobsNoRegisteredServers, WFSManagementUI.Properties.Resources.NoRegisteredServers, MessageBoxButton.OK, MessageBoxImage.Information);
                            return;
                        }
                    }

                    GridWrapper.SaveSettings(SaveFileName);

                    Workflow selectedWorkflow = (Workflow)GridWrapper.InnerGrid.SelectedItems[0];		
                
                    JobWizard pj = new JobWizard(mainWindow, selectedWorkflow);
                    pj.Owner = mainWindow;
                    bool? result = pj.ShowDialog();            
                    if (result == true)
                    {
                        RefreshView(null);
                    }
                }
                catch (Exception exception)
                {
                    MessageBox.Show( exception.Message, WFSManagementUI.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
        }

        private void ChangeStatusCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void GettingStartedCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Opens the Workflows.html page in a Documentation folder next to the executing assembly,
        /// as a file URL. The process is started with the URL as the file name, and any failure is
        /// silently ignored.
        /// </summary>
        private void GettingStartedCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                string currentdir, currentdirSubString;
                currentdir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                currentdirSubString = currentdir.Remove(0, 6);
                string url = string.Format(CultureInfo.InvariantCulture, "file://{0}/Documentation/Workflows.html", currentdirSubString);
                Process prc = new Process();
                prc.StartInfo.FileName = url;
                prc.Start();
            }
            catch { }
        }

        /// <summary>
        /// Enabled when at least one row is selected. All selected rows are copied together.
        /// </summary>
        private void CopyWorkflowCommandCanExecute( object sender, CanExecuteRoutedEventArgs e )
        {
            if( GridWrapper.InnerGrid.SelectedItems.Count >= 1 )
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void CopyWorkflowCommandExecute( object sender, ExecutedRoutedEventArgs e )
        {
            UIHelper.ClipboardHelper.CopyRows( GridWrapper.InnerGrid.SelectedItems );
        }

        private void DeleteWorkflowCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (GridWrapper.InnerGrid.SelectedItems.Count > 0)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Deletion is all or nothing. IDs are collected while each selected workflow is checked
        /// for deployment, and the first deployed workflow aborts the whole delete with a list of
        /// in-use servers. Otherwise every ID goes to one RemoveWorkflow call. On failure the
        /// store's LastError is shown. On success the layout is saved and the list and details are
        /// reloaded.
        /// </summary>
        private void DeleteWorkflowCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (GridWrapper.InnerGrid.SelectedItems.Count > 0)
            {
                string msg = WFSManagementUI.Properties.Resources.DeletePrompt2;
                MessageBoxResult result = MessageBox.Show( msg, WFSManagementUI.Properties.Resources.Title, MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (result == MessageBoxResult.Yes)
                {
                    int[] idArray = new int[GridWrapper.InnerGrid.SelectedItems.Count];
                    for (int i = 0; i < GridWrapper.InnerGrid.SelectedItems.Count; i++)
                    {
                        Workflow wf = (Workflow)GridWrapper.InnerGrid.SelectedItems[i];
                        idArray[i] = wf.ID;

                        if (mainWindow.WorkflowStore.IsWorkflowDeployed( wf.FullName, wf.Version, false ) )
                        {
                            // The server names are joined with commas, so servers A and B give
                            // "A,B". The text stays empty when the store reports no list.
                            string wfList = "";
                            if (mainWindow.WorkflowStore.InUseServers != null)
                            {
                                wfList = string.Join(",", mainWindow.WorkflowStore.InUseServers.ToArray());
                            }
                                
                            string message = string.Format(CultureInfo.InvariantCulture, WFSManagementUI.Properties.Resources.WorkflowInUseMessage, wfList);
                            MessageBox.Show( message, WFSManagementUI.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);

                            // No workflow has been removed at this point; the reload only brings
                            // the grid up to date.
                            RefreshView(null);
                            return;
                        }
                    }
                    
                    bool deleted = mainWindow.WorkflowStore.RemoveWorkflow(idArray);
                    if (deleted == false)
                    {
                        MessageBox.Show( mainWindow.WorkflowStore.LastError, WFSManagementUI.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        RefreshView(null);
                        return;
                    }

                    // Save off current settings before refreshing since grouping could change when workflow is removed
			        GridWrapper.SaveSettings(SaveFileName);

                    // This will cause the details view to refresh too
                    forceDetailViewRefresh = true;
                    RefreshView(null);
                }
            }
        }

        private void RefreshCommandCanExecute( object sender, CanExecuteRoutedEventArgs e )
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// A workflow passed as the command parameter becomes the row to reselect after the reload.
        /// Without one, RefreshView remembers the current single selection.
        /// </summary>
        private void RefreshCommandExecute( object sender, ExecutedRoutedEventArgs e )
        {
            if( e.Parameter != null )
            {
                lastSelectedWorkflow = (Workflow)e.Parameter;
            }

            GridWrapper.SaveSettings(SaveFileName);

            // This will cause the details view to refresh too
            forceDetailViewRefresh = true;
            RefreshView(null);
        }

        /// <summary>
        /// Ignored while the grid has no current item, and while RunWorkerCompleted is swapping the
        /// items source (updateDetailsView false).
        /// </summary>
        protected void OnSelectedItemChanged(object sender, EventArgs e)
        {
            if (GridWrapper.InnerGrid.CurrentItem == null)
            {
                return;
            }

            if( updateDetailsView )
            {
                DetailsResultViewControl.RefreshDetails( (Workflow)GridWrapper.InnerGrid.SelectedItem );
            }
        }

        /// <summary>
        /// Records the drag origin and whether it is on a grid row. DataGrid_MouseMove begins a drag only once the pointer has moved
        /// more than the system drag size from mouseDownLocation on either axis. DataGrid_MouseUp
        /// resets that origin to (0,0).
        /// </summary>
        private void DataGrid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            mouseDownLocation = e.GetPosition(GridWrapper.InnerGrid);
            mouseDownOverGridRow = GridWrapper.MouseCursorOverGridRow(e);
        }

        /// <summary>
        /// Starts a copy drag of the selected workflows. The left button must be down, the press
        /// must have started on a row, and the pointer must have moved further than the system drag
        /// size on either axis. For example, with a 4 by 4 drag size, a 5 pixel horizontal move
        /// starts the drag and a 3 by 3 move does not.
        /// </summary>
        private void DataGrid_MouseMove(object sender, MouseEventArgs e)
        {
            Point currentpos = e.GetPosition(GridWrapper.InnerGrid);

            if (e.LeftButton == MouseButtonState.Pressed && mouseDownOverGridRow)
            {
                System.Drawing.Size dragSize = System.Windows.Forms.SystemInformation.DragSize;

                if (dragSize.Width < Math.Abs(mouseDownLocation.X - currentpos.X) || dragSize.Height < Math.Abs(mouseDownLocation.Y - currentpos.Y))
                {
                    // Start drag and drop
                    List<Workflow> dragList = new List<Workflow>();
                    foreach (var thing in GridWrapper.InnerGrid.SelectedItems)
                    {
                        // The exact type is compared, so items whose type is not exactly Workflow
                        // are left out of the drag.
                        if (thing.GetType() == typeof(Workflow))
                        {
                            Workflow dragItem = (Workflow)thing;
                            dragList.Add(dragItem);
                        }
                    }

                    var dragData = new DataObject();
                    // SetData with a single argument uses the object's type as the format, so a
                    // drop target reads the data back as List<Workflow>.
                    dragData.SetData(dragList);
                    // DoDragDrop does not return until the drop ends, and only the copy effect is
                    // offered.
                    var dragResult = DragDrop.DoDragDrop(GridWrapper.InnerGrid, dragData, DragDropEffects.Copy);
                }
            }
        }

        private void DataGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            mouseDownLocation = e.GetPosition(GridWrapper.InnerGrid);
        }

        private void DataGrid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            mouseDownLocation = new Point(0, 0);
        }

        /// <summary>
        /// Handles double clicks only on data rows. It activates an open designer for the current
        /// workflow, or exports and opens one. Marking the event handled keeps other handlers from
        /// processing the double click again.
        /// </summary>
        private void InnerGrid_MouseDoubleClick( object sender, MouseButtonEventArgs e )
        {
            DataRow clickedRow = GridWrapper.IsRowHitTest();
            
            if( clickedRow != null )
            {
				Workflow workflow = GridWrapper.InnerGrid.CurrentItem as Workflow;

				// See if this workflow is already checked out and opened in the designer.  In this case, activate the workflow projects designer.
				MainWindow projectDesignerWindow = GetWorkfowProjectDesignerWindow(workflow);
				if (projectDesignerWindow != null)
				{
					// Bring the designer window to the top.
					projectDesignerWindow.Activate();
				}
				else
				{
					EditWorkflowHelper(workflow);
				}

                e.Handled = true;
            }
        }

        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Clears every command binding on the main window, not only the ones this control added.
        /// </summary>
        private void RemoveAllBindings()
        {
            mainWindow.CommandBindings.Clear();
        }

        /// <summary>
        /// Rebuilds this view's tasks on each refresh. Groups and bindings tied to this control's
        /// type are removed, the three item lists are cleared, and new command objects are created,
        /// bound to handlers on the main window and placed into action groups. Plugins and the grid
        /// context menu are refreshed the same way.
        /// </summary>
        private void InitializeTasks()
        {
            // Remove all old bindings of "this" to mainwindow
            mainWindow.Actions.Items.ClearGroups(mainWindow.CommandBindings, this.GetType() );
            workflowMenuItems.Clear();
            helpMenuItems.Clear();
            pluginMenuItems.Clear();


            RoutedUICommand createWf = new RoutedUICommand(WFSManagementUI.Properties.Resources.CreateWorkflow, "NewWorkflowCommand", this.GetType());
            RoutedUICommand importWf = new RoutedUICommand(WFSManagementUI.Properties.Resources.Import, "ImportWorkflowCommand", this.GetType());
            RoutedUICommand exportWf = new RoutedUICommand(WFSManagementUI.Properties.Resources.Export, "ExportWorkflowCommand", this.GetType());
            RoutedUICommand editWf = new RoutedUICommand(WFSManagementUI.Properties.Resources.Edit, "EditWorkflowCommand", this.GetType());
            RoutedUICommand copyWf = new RoutedUICommand(WFSManagementUI.Properties.Resources.Copy, "CopyWorkflowCommand", this.GetType());
            RoutedUICommand deleteWf = new RoutedUICommand(WFSManagementUI.Properties.Resources.Delete, "DeleteWorkflowCommand", this.GetType());
            RoutedUICommand pj = new RoutedUICommand( WFSManagementUI.Properties.Resources.CreateJob, "CreateNewJobCommand", this.GetType());

            // The gestures live on this control, so Ctrl+C, Delete and F5 work only while keyboard
            // focus is inside it. The commands then route up to the bindings on the main window.
            this.InputBindings.Add(new KeyBinding(copyWf, Key.C, ModifierKeys.Control));
            this.InputBindings.Add(new KeyBinding(deleteWf, new KeyGesture(Key.Delete)));
            this.InputBindings.Add(new KeyBinding(RefreshCommand, new KeyGesture(Key.F5)));

            // Handlers are bound on the main window so that routed commands raised anywhere below
            // it, including the action pane items, reach this control's methods.
            mainWindow.CommandBindings.Add(new CommandBinding(RefreshCommand, RefreshCommandExecute, RefreshCommandCanExecute));
            mainWindow.CommandBindings.Add(new CommandBinding(pj, CreateNewJobCommandExecute, CreateNewJobCommandCanExecute));
            mainWindow.CommandBindings.Add(new CommandBinding(createWf, NewWorkflowCommandExecute, NewWorkflowCommandCanExecute));
            mainWindow.CommandBindings.Add(new CommandBinding(importWf, ImportWorkflowCommandExecute, ImportWorkflowCommandCanExecute));
            mainWindow.CommandBindings.Add(new CommandBinding(exportWf, ExportWorkflowCommandExecute, ExportWorkflowCommandCanExecute));
            mainWindow.CommandBindings.Add(new CommandBinding(editWf, EditWorkflowCommandExecute, EditWorkflowCommandCanExecute));
            mainWindow.CommandBindings.Add(new CommandBinding(copyWf, CopyWorkflowCommandExecute, CopyWorkflowCommandCanExecute));
            mainWindow.CommandBindings.Add(new CommandBinding(deleteWf, DeleteWorkflowCommandExecute, DeleteWorkflowCommandCanExecute));

            // Group order: create workflow and create job, then import and export, then edit and
            // delete, then refresh, with separators between the sets.
            workflowMenuItems.Add(TaskHelpers.CreateNewMenuItemHelper(createWf, "Images/NewWorkflow.ico", ""));
            workflowMenuItems.Add(TaskHelpers.CreateNewMenuItemHelper(pj, "Images/CreateNewJob.ico", ""));

            Separator workflowMenuSeparator1 = new Separator();
            workflowMenuItems.Add(workflowMenuSeparator1);

            workflowMenuItems.Add(TaskHelpers.CreateNewMenuItemHelper(importWf, "Images/ImportWorkflow.ico", ""));
            workflowMenuItems.Add(TaskHelpers.CreateNewMenuItemHelper(exportWf, "Images/ExportWorkflow.ico", ""));

            Separator workflowMenuSeparator2 = new Separator();
            workflowMenuItems.Add(workflowMenuSeparator2);

            workflowMenuItems.Add(TaskHelpers.CreateNewMenuItemHelper(editWf, "Images/EditWorkflow.ico", ""));
            workflowMenuItems.Add(TaskHelpers.CreateNewMenuItemHelper(deleteWf, "Images/Delete.ico", ""));

            Separator workflowMenuSeparator3 = new Separator();
            workflowMenuItems.Add(workflowMenuSeparator3);

            workflowMenuItems.Add(TaskHelpers.CreateNewMenuItemHelper(RefreshCommand, "Images/Refresh.ico", ""));

            RoutedUICommand gettingStarted = new RoutedUICommand(WFSManagementUI.Properties.Resources.GettingStarted, "GettingStartedCommand", this.GetType());
            mainWindow.CommandBindings.Add(new CommandBinding(gettingStarted, GettingStartedCommandExecute, GettingStartedCommandCanExecute));

            helpMenuItems.Add(TaskHelpers.CreateNewMenuItemHelper(gettingStarted, "Images/GettingStarted.ico", ""));

            // Initialize plugins
            if (plugins.Count > 0)
            {
                int index = 0;
                foreach (Obrotro.WorkflowStudio.Common.PluginItem pluginItem in plugins)
                {
                    if (pluginItem.PluginObject != null && pluginItem.PluginObject is Obrotro.WorkflowStudio.Common.Interfaces.IMenuItemPlugin )
                    {
                        pluginItem.PluginObject.Initialize( mainWindow.WorkflowStore.DataSource, mainWindow.WorkflowStore.Database );

                        Obrotro.WorkflowStudio.Common.Interfaces.IMenuItemPlugin menuItemPlugin = pluginItem.PluginObject as Obrotro.WorkflowStudio.Common.Interfaces.IMenuItemPlugin;

                        if (menuItemPlugin != null)
                        {
                            // index counts only the menu plugins added so far, so the third menu
                            // plugin gets the name PluginCommand2.
                            string commandName = String.Format( CultureInfo.InvariantCulture, "PluginCommand{0}", index );
                            RoutedUICommand pluginCommand = new RoutedUICommand( pluginItem.Name, commandName, this.GetType() );

                            CommandBinding commandBinding = new CommandBinding( pluginCommand, PluginCommandExecute, PluginCommandCanExecute );
                            mainWindow.CommandBindings.Add( commandBinding );

                            System.Windows.Controls.MenuItem pluginMenuItem = TaskHelpers.CreateNewMenuItemHelper( pluginCommand, "Images/JobProperties.ico", "" );

                            // The PluginItem travels as the command parameter and is cast back by
                            // PluginCommandCanExecute and PluginCommandExecute.
                            pluginMenuItem.CommandParameter = pluginItem;
                            pluginMenuItems.Add(pluginMenuItem);

                            index++;
                        }
                    }
                }
            }

            // The extra plugin group is created only when at least one menu plugin was found.
            mainWindow.Actions.Items.CreateGroup( WFSManagementUI.Properties.Resources.Workflows, WFSManagementUI.Properties.Resources.WorkflowTasks, workflowMenuItems );
            if( pluginMenuItems.Count > 0 )
            {
                mainWindow.Actions.Items.CreateGroup( "MISC", WFSManagementUI.Properties.Resources.MoreTasks, pluginMenuItems );
            }
            mainWindow.Actions.Items.CreateGroup( WFSManagementUI.Properties.Resources.Help, WFSManagementUI.Properties.Resources.Help, helpMenuItems );

            if (_contextMenu == null)
            {
                // Create context menu for the datagrid
                _contextMenu = new System.Windows.Controls.ContextMenu();
            }
            
            // Repopulate it with current tasks
            TaskHelpers.PopulateContextMenu(_contextMenu, workflowMenuItems, 4);
            GridWrapper.InnerGrid.ContextMenu = _contextMenu;
        }

        /// <summary>
        /// Linear scan of the open designer windows. Only windows whose type is exactly MainWindow
        /// are checked, and the first one whose model workflow ID matches is returned. It returns
        /// null when no window matches or the list is empty.
        /// </summary>
        private MainWindow GetWorkfowProjectDesignerWindow(Workflow workflow)
        {
            MainWindow foundWindow = null;

            foreach (Window window in mainWindow.ListDuiWindows)
            {
                if (window.GetType() == typeof(MainWindow))
                {
                    MainWindow projectDesignerWindow = (MainWindow)window;
                    if (projectDesignerWindow.Model.MUIDalWorkflow.ID == workflow.ID)
                    {
                        foundWindow = projectDesignerWindow;
                        break;
                    }
                }
            }

            return foundWindow;
        }

        private void SetStatusTemplateSelector()
        {
            if (GridWrapper.InnerGrid != null)
            {
                // The Status column is looked up by field name, so it must exist in the current
                // columns.
                GridWrapper.InnerGrid.Columns["Status"].CellContentTemplateSelector = new WFStatusColumnConverter();
            }
        }

        private void SetCreatedOnTemplateSelector()
        {
            if (GridWrapper.InnerGrid != null)
            {
                GridWrapper.InnerGrid.Columns["CreatedOn"].CellContentTemplateSelector = new LocalDateTimeColumnTemplate();
            }
        }
        
        /// <summary>
        /// Replaces the grid with an error panel that names the store's data source and shows
        /// errorText as detail. Each call creates a new panel whose refresh link starts RefreshView
        /// again.
        /// </summary>
        private void ShowError()
        {
            GridWrapper.HideProgress();

            UIHelper.ErrorControl errorControl = new UIHelper.ErrorControl();
            string message = string.Format(CultureInfo.InvariantCulture, WFSManagementUI.Properties.Resources.ErrorConnecting, mainWindow.WorkflowStore.DataSource);
            errorControl.ErrorMessage = message;
            errorControl.ErrorDetailMessage = errorText;
            errorControl.RefreshLinkClicked += new EventHandler(errorControl_RefreshLinkClicked);
            GridWrapper.ShowInfoPanel(errorControl);
        }

        private void errorControl_RefreshLinkClicked(object sender, EventArgs e)
        {
            this.RefreshView(null);
        }

        /// <summary>
        /// Runs on the worker thread. The argument is the currentCategory passed to RunWorkerAsync,
        /// and the catch turns any exception into hasError and errorText. ReportProgress raises
        /// ProgressChanged on the UI thread to show the loading overlay. A null list from the store
        /// is also treated as an error, using the store's LastError.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
            if( refreshing == true )
            {
                return;
            }

            errorText = "";
			hasError = false;
			refreshing = true;

			TraceHelper.TraceEnter(SourceNameConstants.MUI);
			backgroundWorker.ReportProgress(0);

			try
			{
				WorkflowCategoryNode catNode = (WorkflowCategoryNode)e.Argument;
				workFlows = mainWindow.WorkflowStore.GetWorkflows(catNode.Category);

                if (workFlows == null)
                {
                    hasError = true;
                    errorText = mainWindow.WorkflowStore.LastError;
                }
			}
			catch (Exception exception)
			{
				hasError = true;
				errorText = exception.Message;
				TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, exception, EventID.GeneralException);
			}
			finally
			{
				refreshing = false;
			}

			TraceHelper.TraceExit(SourceNameConstants.MUI);
		}

        /// <summary>
        /// Searches the view in its displayed order, which reflects sorting and grouping, and
        /// returns the position of the matching workflow ID, or -1. For example, if ID 42 is the
        /// fourth row, the result is 3.
        /// </summary>
        private int FindLastSelectedIndex(int id)
        {
            for( int i = 0; i < collectionView.Count; i++ )
            {
                Workflow workflow = (Workflow)collectionView.GetItemAt(i);
                if (workflow.ID == id)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Runs on the UI thread after DoWork. On error it clears the grid and details and shows
        /// the error panel. Otherwise it builds a new view, configures the columns, reselects a
        /// row, refreshes the details if requested, reloads the saved layout and asks WPF to
        /// requery command states. Exceptions are traced as critical and not shown.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
            refreshing = false;
            if (hasError == true)
            {
                GridWrapper.ItemsSource = null;
                
                    DetailsResultViewControl.RefreshDetails( null );
                

                ShowError();
                return;
            }

            try
            {
                updateDetailsView = false;
                lock (refreshLock)
                {
                if (workFlows != null)
                {
                    collectionView = new DataGridCollectionView(workFlows);
                    // The view becomes the items source only when it exposes at least one item
                    // property. Otherwise the grid is left empty.
                    if( collectionView.ItemProperties.Count > 0 )
                        GridWrapper.ItemsSource = collectionView;
                    else
                        GridWrapper.ItemsSource = null;

                    // Set autofilter, auto distinct values
                    collectionView.AutoFilterMode = AutoFilterMode.Enabled;
                    collectionView.DistinctValuesConstraint = DistinctValuesConstraint.Enabled;
                }
                else
                {
                    GridWrapper.ItemsSource = null;
                }
    
                // Turned back on before the selection is set below, so selecting a row there does
                // refresh the details pane through OnSelectedItemChanged.
                updateDetailsView = true;
                // Fill out the column info for our datagrid control
                if( collectionView != null)
                {
                    collectionView.AutoFilterMode = AutoFilterMode.Enabled;
                    collectionView.DistinctValuesConstraint = DistinctValuesConstraint.Enabled;
                
                    SetStatusTemplateSelector();
                    // Columns are addressed by their field names, so every name used below must
                    // exist on the loaded workflow items.
                    GridWrapper.InnerGrid.Columns["Name"].IsMainColumn = true;
                    GridWrapper.InnerGrid.Columns["Status"].VisiblePosition = 0;
                    GridWrapper.InnerGrid.Columns["ID"].Visible = false;
                    GridWrapper.InnerGrid.Columns["CategoryID"].Visible = false;
                    GridWrapper.InnerGrid.Columns["CategoryName"].Visible = false;
                    GridWrapper.InnerGrid.Columns["RowState"].Visible = false;
                    GridWrapper.InnerGrid.Columns["Description"].Visible = false;
                    GridWrapper.InnerGrid.Columns["FullName"].Visible = false;
                    GridWrapper.InnerGrid.Columns["CategoryID"].ShowInColumnChooser = false;
                    GridWrapper.InnerGrid.Columns["CategoryName"].ShowInColumnChooser = false;
                    GridWrapper.InnerGrid.Columns["RowState"].ShowInColumnChooser = false;
                    GridWrapper.InnerGrid.Columns["Status"].ShowInColumnChooser = false;
                    GridWrapper.InnerGrid.Columns["Description"].ShowInColumnChooser = false;
           
                    SetCreatedOnTemplateSelector();
                    // The Status column becomes an untitled, 20-unit-wide first column without
                    // distinct values. It is hidden from the column chooser.
                    GridWrapper.InnerGrid.Columns["Status"].Title = "";
                    GridWrapper.InnerGrid.Columns["Status"].Width = 20.0;
                    collectionView.ItemProperties["Status"].CalculateDistinctValues = false;
                    GridWrapper.InnerGrid.Columns["CreatedOn"].Title = WFSManagementUI.Properties.Resources.CreatedOn;
                    GridWrapper.InnerGrid.Columns["CreatedBy"].Title = WFSManagementUI.Properties.Resources.CreatedBy;
                    GridWrapper.InnerGrid.Columns["TextStatus"].Title = WFSManagementUI.Properties.Resources.Status;
                }

                    GridWrapper.HideProgress();
                }

                // Assumes collectionView has been set by this or an earlier load. The exception
                // handler traces any failure here.
                if( collectionView.Count > 0 )
                {
                    GridWrapper.InnerGrid.SelectionMode = SelectionMode.Extended;
                    if (lastSelectedWorkflow != null)
                    {
                        int index = FindLastSelectedIndex(lastSelectedWorkflow.ID);
                        if (index > -1)
                        {
                            // For example, if the remembered workflow is found at index 3, row 3
                            // is selected and the memory is cleared. If it is no longer present,
                            // row 0 is selected and the memory is kept.
                            GridWrapper.InnerGrid.SelectedIndex = index;
                            lastSelectedWorkflow = null;
                        }
                        else
                        {
                            GridWrapper.InnerGrid.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        GridWrapper.InnerGrid.SelectedIndex = 0;
                    }

                    if (forceDetailViewRefresh == true)
                    {
                        if( GridWrapper.InnerGrid.SelectedItem != null )
                            DetailsResultViewControl.RefreshDetails( (Workflow)GridWrapper.InnerGrid.SelectedItem );
                        forceDetailViewRefresh = false;
                    }

                    // Makes WPF re-evaluate every CanExecute handler now that the selection and
                    // list have changed.
                    CommandManager.InvalidateRequerySuggested();
                }
                else
                {
                    // No results, clear out the details view.
                    DetailsResultViewControl.RefreshDetails( null );
                }

	            // The saved layout for this category is applied after the columns have been
	            // configured.
	            GridWrapper.LoadSettings(SaveFileName);
            }
            catch (Exception exception)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Critical, exception, EventID.GeneralException);
            }
        }

		/// <summary>
		/// Clears the details view when more than one item is selected in the grid.
		/// </summary>
		private void InnerGrid_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "GlobalSelectedItems":
					// With zero or one row selected, the details pane is left to
					// OnSelectedItemChanged.
					if (GridWrapper.InnerGrid.SelectedItems.Count > 1)
					{
                        DetailsResultViewControl.RefreshDetails(null);
					}

					break;
			}
		}

		private void collectionView_CurrentChanging(object sender, System.ComponentModel.CurrentChangingEventArgs e)
		{

		}

		private void collectionView_CurrentChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Shows the loading overlay whatever percentage is reported. HideProgress in
		/// RunWorkerCompleted or ShowError removes it.
		/// </summary>
		private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			GridWrapper.ShowProgress(WFSManagementUI.Properties.Resources.Loading);
		}

		#region IView Members

        public void Activate()
        {
        }

        /// <summary>
        /// Gets the name used to save the state of the view when switching to another view.
        /// </summary>
        public string SaveFileName
        {
            // Reading this property creates the Views folder under the configuration path if it is
            // missing. currentCategory must be set, because its ID names the file; category 7
            // gives WFView7.ViewSettings.
            get
            {
                string configDirectory = WFSDesigner.Globals.ConfigFilePath + "\\Views\\";
                if (Directory.Exists(Path.GetDirectoryName(configDirectory)) != true)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(configDirectory));
                }

                string fileName = string.Format(CultureInfo.InvariantCulture, "{0}\\WFView{1}.ViewSettings", configDirectory, currentCategory.ID.ToString(CultureInfo.InvariantCulture));

                return fileName;
            }
        }

		/// <summary>
		/// Saves the state of the view.
		/// </summary>
		public void Deactivate()
		{
			// Skipped after Delete, so a deleted settings file is not recreated when the view is
			// left.
			if (deleting == false)
			{
				GridWrapper.SaveSettings(SaveFileName);
			}
		}

		/// <summary>
		/// Deletes the state that was saved of the view.
		/// </summary>
		public void Delete()
		{
			// The flag is never reset, so this instance stops saving its layout on deactivation
			// from now on.
			deleting = true;

			string settingsPath = SaveFileName;
			if (System.IO.File.Exists(settingsPath) == true)
			{
				System.IO.File.Delete(settingsPath);
			}
		}

		/// <summary>
		/// Refreshes the view.
		/// </summary>
		public void RefreshView(object data)
		{
            // Update currently selected category
            if (data != null)
            {
                // The new category is stored even when the refresh is skipped below, so the next
                // refresh that runs uses it.
                currentCategory = (WorkflowCategoryNode) data;
            }

			// Check to make sure that the background worker isn't currently busy.
			if (backgroundWorker.IsBusy == true)
			{
				// A load is already queued or running. This call is dropped, not deferred.
				return;
			}

			// Check to make sure that a refresh is not currently happening
			if (refreshing == true)
			{
				return;
			}

            // If last selected is null and we have something selected in the grid, go ahead and remember that
            if (lastSelectedWorkflow == null && GridWrapper.InnerGrid.SelectedItems.Count == 1)
            {
                lastSelectedWorkflow = (Workflow)GridWrapper.InnerGrid.SelectedItems[0];
            }

            // Removes any error panel from a previous failed load before loading again.
            GridWrapper.HideInfoPanel();
            // RunWorkerAsync returns at once, so InitializeTasks rebuilds the tasks on the UI
            // thread while the load is still running.
            backgroundWorker.RunWorkerAsync(currentCategory);
            InitializeTasks();
		}

		/// <summary>
		/// Gets or sets the title that is displayed in the title bar.
		/// </summary>
		public string Title
		{
			get
			{
				return GridWrapper.Title;
			}
			set
			{
				// The stored title is the given text, a space and a suffix. For example, setting
				// "Sales" makes the getter return "Sales" followed by a space and the suffix text.
				string title = value + " " + WFSManagementUI.Properties.Resources.WorkflowProjects;
				GridWrapper.Title = title;
			}
		}
        #endregion
    }
}
