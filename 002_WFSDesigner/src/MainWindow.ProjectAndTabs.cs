using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Security;
using System.ServiceModel;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Media;
using WFDesignerControls;
using WFSDesignerLibrary;
using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.WFSResources.Properties;
using Res = Obrotro.WorkflowStudio.WFSResources.Properties.Resources;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;

namespace WFSDesigner
{
    public partial class MainWindow : Window, IWorkflowEventClientCallback, IUserInterfaceService
    {
        /// <summary>
        /// This method will add the activity to the status dictionary and refresh the designer.
        /// </summary>
        private void UpdateActivityFromEvent(ActivityEventNotificationRecord record)
        {
            // Move it to the status dictionary
            if (!Model.WorkflowCore.ActivityStatus.ContainsKey(record.QualifiedName))
            {
                // not in the dictionary so add it
                Queue<ActivityEventNotificationRecord> queue = new Queue<ActivityEventNotificationRecord>();
                // Records are queued per QualifiedName in arrival order. The first record for a
                // name creates its queue.
                queue.Enqueue(record);
                Model.WorkflowCore.ActivityStatus[record.QualifiedName] = queue;
            }
            else
            {
                Model.WorkflowCore.ActivityStatus[record.QualifiedName].Enqueue(record);
            }
            WorkflowView view = (WorkflowView)this.Model.WorkflowCore.DesignSurface.View;
            if (view != null)
            {
                // The view is repainted so the designers show the updated status.
                view.Refresh();
            }
        }
        /// <summary>
        /// Update the designer with information about a currently running workflow
        /// </summary>
        /// <param name="record">event information</param>
        /// <remarks>
        /// This method will need to watch for a certain ID and keep track of which
        /// instances of the workflow are running
        /// </remarks>
        private void UpdateWorkflowFromEvent(WorkflowEventNotificationRecord record)
        {
            // Events that arrive while no workflow is loaded are dropped.
            if (null == this.Model || null == this.Model.WorkflowCore)
            {
                return;
            }
            string wfInstanceId = record.SourceWFInstanceId.ToString();
            // Records are keyed by the source instance id as a string, giving one queue per
            // running instance.
            if (!Model.WorkflowCore.WorkflowStatus.ContainsKey(wfInstanceId))
            {
                // not in the dictionary - add it
                Queue<WorkflowEventNotificationRecord> queue = new Queue<WorkflowEventNotificationRecord>();
                queue.Enqueue(record);
                Model.WorkflowCore.WorkflowStatus[wfInstanceId] = queue;
            }
            else
            {
                Model.WorkflowCore.WorkflowStatus[wfInstanceId].Enqueue(record);
            }
            WorkflowView view = (WorkflowView)this.Model.WorkflowCore.DesignSurface.View;
            if (view != null)
            {
                view.Refresh();
            }
            // This makes WPF re-evaluate command availability against the new workflow status.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Active changes in the following events
        /// 1. Activity / Control is added to the designer canvas (through dragn drop)
        /// 2. Activity / Control is deleted from the designer canvas
        /// 3. Property of the activity / Control are changed (saved). This will be from the propertygrid
        /// </summary>
        private void RegisterWorkflowChangeNotifications()
        {
            // Only DesignSurface is checked here, so Model.WorkflowCore must already be non-null.
            // ComponentChanged ends up with two handlers: this window's and the property grid's.
            if (Model.WorkflowCore.DesignSurface == null)
                return;

            IComponentChangeService componentChangeService = (IComponentChangeService)Model.WorkflowCore.DesignSurface.GetService(typeof(IComponentChangeService));
            if (componentChangeService != null)
            {
                componentChangeService.ComponentAdded += new ComponentEventHandler(componentChangeService_ComponentAdded);
                componentChangeService.ComponentAdding += new ComponentEventHandler(componentChangeService_ComponentAdding);
                componentChangeService.ComponentChanged += new ComponentChangedEventHandler(componentChangeService_ComponentChanged);
                componentChangeService.ComponentChanging += new ComponentChangingEventHandler(componentChangeService_ComponentChanging);
                componentChangeService.ComponentRemoved += new ComponentEventHandler(componentChangeService_ComponentRemoved);
                componentChangeService.ComponentRemoving += new ComponentEventHandler(componentChangeService_ComponentRemoving);
                componentChangeService.ComponentRename += new ComponentRenameEventHandler(componentChangeService_ComponentRename);

                // Register 'Property changed' event handler only for property grid, not for code editor.
                componentChangeService.ComponentChanged += new ComponentChangedEventHandler(propertyGrid.componentChangeService_ComponentChanged);
            }
        }

        /// <summary>
        /// Unregisters the workflow change notifications.
        /// </summary>
        private void ClearWorkflowChangeNotifications()
        {
            if (Model.WorkflowCore == null || Model.WorkflowCore.DesignSurface == null)
                return;
            // Unregister event handlers
            IComponentChangeService componentChangeService = (IComponentChangeService)Model.WorkflowCore.DesignSurface.GetService(typeof(IComponentChangeService));
            if (componentChangeService != null)
            {
                // Removing with new delegate instances works because delegates compare equal by
                // target and method. This must run against the surface the handlers were added to,
                // which is why ShowWorkflow calls it before InitServices.
                componentChangeService.ComponentAdded -= new ComponentEventHandler(componentChangeService_ComponentAdded);
                componentChangeService.ComponentAdding -= new ComponentEventHandler(componentChangeService_ComponentAdding);
                componentChangeService.ComponentChanged -= new ComponentChangedEventHandler(componentChangeService_ComponentChanged);
                componentChangeService.ComponentChanging -= new ComponentChangingEventHandler(componentChangeService_ComponentChanging);
                componentChangeService.ComponentRemoved -= new ComponentEventHandler(componentChangeService_ComponentRemoved);
                componentChangeService.ComponentRemoving -= new ComponentEventHandler(componentChangeService_ComponentRemoving);
                componentChangeService.ComponentRename -= new ComponentRenameEventHandler(componentChangeService_ComponentRename);

                // Unregister 'Property changed' event handler of the property grid.
                componentChangeService.ComponentChanged -= new ComponentChangedEventHandler(propertyGrid.componentChangeService_ComponentChanged);
            }
        }
        /// <summary>
        /// This method allows the UI to be in READ ONLY mode (View Mode)
        /// </summary>
        private void SetViewModeView()
        {
            // Hide left pane, and make it's width 0.
            LayoutRootLeftGridSplitterCol.Width = new GridLength(0, GridUnitType.Pixel);

            // Save current width (will need to use later when switching back to 'EditMode')
            leftPanePreviousWidth = LayoutRootLeftCol.Width;

            // The width is saved before it is set to zero. Reversing the order would store 0, and
            // SetViewModeEdit could not restore the pane. A second call in a row would likewise
            // store the zeroed sizes, so call this only when leaving edit mode.
            LayoutRootLeftCol.Width = new GridLength(0, GridUnitType.Pixel);

            // Do the same for the bottom-most logging panel
            LoggingSplitterRow.Height = new GridLength(0, GridUnitType.Pixel);

            // Save current height (will need to use later when switching back to 'EditMode')
            logPanePreviousHeight = LoggingRow.Height;

            LoggingRow.Height = new GridLength(0, GridUnitType.Pixel);

            mainMenuToolBar.Visibility = System.Windows.Visibility.Collapsed;

            // Enable readonly mode in the property grid
            PropertyGridObjectPropertyDescriptor.ReadOnlyOverride = true;
        }

        /// <summary>
        /// This method allows the UI to be in EDIT mode
        /// </summary>
        private void SetViewModeEdit()
        {
            LayoutRootLeftGridSplitterCol.Width = GridLength.Auto;
            // This restores the sizes recorded by SetViewModeView, so it relies on that method
            // having run first.
            LayoutRootLeftCol.Width = leftPanePreviousWidth;

            LoggingSplitterRow.Height = GridLength.Auto;
            LoggingRow.Height = logPanePreviousHeight;

            mainMenuToolBar.Visibility = System.Windows.Visibility.Visible;
            // Disable readonly mode in the property grid
            PropertyGridObjectPropertyDescriptor.ReadOnlyOverride = false;
        }

        /// <summary>
        /// Open a code file for edit.
        /// </summary>
        /// <param name="codeFileFullPath">The full path of the code file.</param>
        /// <param name="openNew">True if open new edit tab for this code file.</param>
        private TabItem ShowCode(string codeFileFullPath, bool openNew)
        {
            Cursor = Cursors.Wait;
            try
            {
                TabItem codeitem = this.GetCodeEditTab(codeFileFullPath);
                // An open tab is reselected whatever openNew says. Null is returned when openNew
                // is false and no tab is open, or when no project code file matches the path.
                if (codeitem != null)
                {
                    this.tabControlEdit.MainTabControl.SelectedItem = codeitem;
                }
                else if (openNew)
                {
                    foreach (ProjectCodeFile code in this.Model.Project.GetCodeFiles())
                    {
                        string compareFileFullPath = Path.Combine(this.Model.Project.ProjectDirectory, code.Path);
                        if (compareFileFullPath == codeFileFullPath)
                        {
                            int index = AddCodeFileEditTab(code, true);
                            if (index < 0) break;
                            codeitem = (TabItem)this.tabControlEdit.MainTabControl.Items[index];
                            break;
                        }
                    }
                }

                return codeitem;
            }
            finally
            {
                // Resetting to null restores the default cursor, even when an exception leaves the
                // method.
                Cursor = null;
            }
        }

        /// <summary>
        /// Get the edit tab of an opened code file.
        /// </summary>
        /// <param name="codeFileFullPath">The full path of the code file.</param>
        private TabItem GetCodeEditTab(string codeFileFullPath)
        {
            TabItem result = null;

            foreach (TabItem item in this.tabControlEdit.MainTabControl.Items)
            {
                // Every tab must carry a non-null Tag, since GetType is called on it; both Add
                // methods set one. The exact type check means a subclass of ProjectCodeFile would
                // not match.
                Type type = item.Tag.GetType();

                if (type == typeof(ProjectCodeFile))
                {
                    ProjectCodeFile code = (ProjectCodeFile)item.Tag;
                    string thisCodeFileFullPath = Path.Combine(this.Model.Project.ProjectDirectory, code.Path);
                    // Paths are compared as exact strings built with
                    // Path.Combine(ProjectDirectory, code.Path). A caller must pass a path built
                    // the same way for an open tab to be found.
                    if (thisCodeFileFullPath == codeFileFullPath)
                    {
                        result = item;
                        break;
                    }
                }
            }

            return result;
        }

        private void AddProjectToRecentProjects(string workflowProjectFile)
        {
            Configuration config = Globals.LocalConfiguration;
            UserInfoConfigurationSection userInformationsSection = config.GetSection("UserSettings/UserAppSettings") as UserInfoConfigurationSection;
            try
            {
                // A save is attempted before any change is made. If it throws, the configuration
                // is reinitialized and the section is read again, so the edits below go to the
                // reloaded object rather than the one that failed to save.
                config.Save(ConfigurationSaveMode.Minimal, true);
            }
            catch
            {
                Globals.InitializeConfig();
                config = Globals.LocalConfiguration;
                userInformationsSection = config.GetSection("UserSettings/UserAppSettings") as UserInfoConfigurationSection;
            }
            if (userInformationsSection != null)
            {
                int existIndex = -1;

                for (int i = 0; i < userInformationsSection.RecentProjects.Count; i++)
                {
                    // Matching is exact string equality. The same file written with different case
                    // or separators counts as a different entry.
                    if (userInformationsSection.RecentProjects[i].ProjectFilePath == workflowProjectFile)
                    {
                        existIndex = i;
                        break;
                    }
                }

                if (existIndex >= 0)
                {
                    RecentProjectConfigurationElement element = userInformationsSection.RecentProjects[existIndex];

                    userInformationsSection.RecentProjects.RemoveAt(existIndex);
                    userInformationsSection.RecentProjects.Add(0, element);
                }
                else
                {
                    RecentProjectConfigurationElement addedElement = new RecentProjectConfigurationElement();

                    addedElement.ProjectFilePath = workflowProjectFile;

                    userInformationsSection.RecentProjects.Add(0, addedElement);
                    // The list holds at most six entries, newest at index 0. A new path is
                    // inserted first and anything from index 6 on is dropped. For example, six
                    // entries plus the new one make seven, and the old sixth entry, now at index
                    // 6, is removed. A path already listed is only moved to the front, which
                    // leaves the count unchanged, so no trimming is needed there.
                    while (userInformationsSection.RecentProjects.Count > 6)
                    {
                        userInformationsSection.RecentProjects.RemoveAt(6);
                    }
                }

                try
                {
                    config.Save();
                }
                catch (System.Configuration.ConfigurationErrorsException ex)
                {
                    // Save failures are traced and shown but not rethrown, so the caller goes on
                    // even when the recent list could not be written.
                    TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, ex, 8307);
                    System.Windows.MessageBox.Show(ex.Message, Res.WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// This method is used to show the welcome screen to the user.
        /// </summary>
        private void ShowWelcomeScreen()
        {
            // Create the welcome screen.
            WelcomeScreen welcomeDlg = new WelcomeScreen();
            welcomeDlg.Owner = this;
            if (true == welcomeDlg.ShowDialog())
            {
                // The welcome choices are checked in a fixed order: help, open, new, then a recent
                // path. Only the first one set is acted on.
                if (true == welcomeDlg.ShowHelp)
                {
                    HelpUserGuideCommand.Execute(null, this);
                }
                else if (true == welcomeDlg.OpenWorkflow)
                {
                    FileOpenProjectCommand.Execute(null, this);
                }
                else if (true == welcomeDlg.NewWorkflow)
                {
                    FileNewProjectCommand.Execute(null, this);
                }
                else if (false == String.IsNullOrEmpty(welcomeDlg.WorkflowProjectPath))
                {
                    if (System.IO.File.Exists(welcomeDlg.WorkflowProjectPath))
                    {
                        // Any open project is closed through FileCloseProjectCommand, so a cancelled
                        // prompt also cancels the open. A path whose file no longer exists shows an
                        // error with that path instead.
                        if (Model.Project != null)
                        {
                            FileCloseProjectCommand.Execute(null, this);
                        }
                        if (Model.Project == null)
                            OpenWorkflowProject(welcomeDlg.WorkflowProjectPath);
                    }
                    else
                    {
                        string message = string.Format(Obrotro.WorkflowStudio.Helpers.Properties.Resources.EVENTID_8306, welcomeDlg.WorkflowProjectPath);
                        System.Windows.MessageBox.Show(message, WFSDesigner.Properties.Resources.OpenWorkflowError, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    }
                }
            }
        }

        /// <summary>
        /// This method will generate a snapshot image of the selected Activity.
        /// </summary>
        /// <param name="activity">Selected activity</param>
        /// <returns>Returns the newly saved snapshot image (in bitmap)</returns>
        private System.Drawing.Bitmap SaveActivityToImage(System.Workflow.ComponentModel.Activity activity)
        {

            Bitmap imageToSave = null;
            IDesignerHost ihost = this.Model.WorkflowCore.GetService(typeof(IDesignerHost)) as IDesignerHost;
            if (ihost != null)
            {
                // Null is returned when no IDesignerHost is available. Otherwise the caller owns
                // the returned bitmap.
                ActivityDesigner currentDesigner = (ActivityDesigner)ihost.GetDesigner(activity);

                MemoryStream ImageStream = new MemoryStream();
                this.model.WorkflowCore.WorkflowView.SaveWorkflowImage(ImageStream, System.Drawing.Imaging.ImageFormat.Png);
                Bitmap bitmap = new Bitmap(ImageStream);
                // The whole workflow is rendered to PNG, then the designer's bounds are cropped
                // with 2 extra pixels of width and height. For example, a designer at (40,60)
                // sized 100x50 yields a 102x52 image copied from source rectangle (40,60,102,52).
                imageToSave = new Bitmap(currentDesigner.Bounds.Width + 2, currentDesigner.Bounds.Height + 2,
                    System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                Graphics gObject = Graphics.FromImage(imageToSave);

                gObject.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                gObject.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                gObject.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                gObject.DrawImage(bitmap,
                new Rectangle(0, 0, currentDesigner.Bounds.Width + 2, currentDesigner.Bounds.Height + 2),
                new Rectangle(currentDesigner.Bounds.Left, currentDesigner.Bounds.Top, currentDesigner.Bounds.Width + 2, currentDesigner.Bounds.Height + 2),
                GraphicsUnit.Pixel);

                bitmap.Dispose();
                gObject.Dispose();
            }
            return imageToSave;
        }
        /// <summary>
        /// This method will find and select the Tools node from the toolbox tree view
        /// based on the device clicked.
        /// </summary>
        /// <param name="sender">Control which called this method</param>
        /// <param name="e">Mouse click event arguments</param>
        private void toolbox_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Point point = e.GetPosition(sender as UIElement);
            HitTestResult result = VisualTreeHelper.HitTest(toolbox, point);
            if (result != null && result.VisualHit != null)
            {
                System.Windows.DependencyObject dObj = e.OriginalSource as System.Windows.DependencyObject;
                // The event source is usually an inner visual of a node, so the tree is walked up
                // to its TreeViewItem. Selecting that item makes the right-clicked node the
                // current selection.
                while (dObj != null && !(dObj is TreeViewItem))
                    dObj = VisualTreeHelper.GetParent(dObj);
                if (dObj != null && dObj is TreeViewItem)
                {
                    TreeViewItem selectedNode = dObj as TreeViewItem;
                    selectedNode.IsSelected = true;
                }
            }
        }

        private void toolbox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Cursor = Cursors.Wait;
            try
            {
                TabItem item = tabControlEdit.MainTabControl.SelectedItem as TabItem;
                // Items are added only when the selected tab shows a XOML designer. On a code tab
                // the double-click is ignored.
                if (item != null && item.Tag is ProjectXomlFile)
                {
                    if (toolbox.SelectedItem == null)
                        return;

                    System.Windows.Point point = e.GetPosition(sender as UIElement);
                    HitTestResult result = VisualTreeHelper.HitTest(toolbox, point); if (result != null && result.VisualHit != null)
                    {
                        // Only hits on an item's text or icon count, so double-clicks on expander
                        // arrows or empty space do nothing.
                        if (result.VisualHit is TextBlock || result.VisualHit is System.Windows.Controls.Image)
                        {
                            // Get the Designer and Workflow information
                            SelfHostToolboxItem selectedItem = toolbox.SelectedItem as SelfHostToolboxItem;
                            if (selectedItem == null)
                                return;
                            if (selectedItem.ComponentClass == null)
                                return;

                            ISelectionService slService = this.Model.WorkflowCore.GetService(typeof(ISelectionService)) as ISelectionService;
                            if (slService != null)
                            {
                                // Select the workflow by default since we are not sure
                                // if the designer surface loaded has any activities selected.
                                // another way to do this is to select the the root node (first activity).
                                CompositeActivity rootWorkflow = null;
                                IDesignerHost iHost = this.Model.WorkflowCore.GetService(typeof(IDesignerHost)) as IDesignerHost;
                                if (iHost != null)
                                {
                                    rootWorkflow = iHost.RootComponent as CompositeActivity;
                                }

                                // Select the first activity (previous selected node in the designer window)
                                CompositeActivity activity = null;
                                if (slService.PrimarySelection is CompositeActivity)
                                {
                                    activity = slService.PrimarySelection as CompositeActivity;

                                    if (activity == null)
                                    {
                                        activity = rootWorkflow;
                                        slService.SetSelectedComponents(new Activity[] { activity });
                                    }

                                    // The target is the selected composite when it can take
                                    // children. Otherwise the root workflow is used. A composite
                                    // not derived from ActivityBase is kept as the target.
                                    if (activity is ActivityBase && !((ActivityBase)activity).CanAddChildActivities)
                                    {
                                        activity = rootWorkflow;
                                        slService.SetSelectedComponents(new Activity[] { activity });
                                    }
                                }
                                else
                                {
                                    // Select the workflow by default since we are not sure if the designer surface loaded
                                    // has any activities selected. Another way to do this is to select the the root node (first activity).
                                    activity = rootWorkflow;
                                    slService.SetSelectedComponents(new Activity[] { activity });
                                }

                                // If an activity is selected, paste the new activity as a child to this activity
                                if (activity != null)
                                {
                                    // Get copy of the new activity
                                    System.Windows.Forms.IDataObject data = null;
                                    // Get a fresh copy of DesignerHost each time.
                                    if (iHost != null)
                                    {
                                        if (selectedItem is SnippetSelfHostToolboxItem)
                                        {
                                            CustomActivity.Snippet snippet = ((SnippetSelfHostToolboxItem)selectedItem).Snippet;

                                            CustomActivity.SnippetToolboxItem snippetToolboxItem = WFDesignerControls.ToolboxService.GetToolboxItem(selectedItem.ComponentClass) as CustomActivity.SnippetToolboxItem;

                                            // The snippet's XOML and name are written into the
                                            // toolbox item before it is serialized, so the pasted
                                            // data carries this snippet.
                                            snippetToolboxItem.SnippetXoml = snippet.Xoml.OuterXml;
                                            snippetToolboxItem.SnippetDisplayName = snippet.Name;

                                            WFDesignerControls.ToolboxService tbxService = this.Model.WorkflowCore.GetService(typeof(IToolboxService)) as WFDesignerControls.ToolboxService;

                                            data = tbxService.SerializeToolboxItem(snippetToolboxItem) as System.Windows.Forms.IDataObject;
                                        }
                                        else
                                        {
                                            ToolboxItem toolboxItem = WFDesignerControls.ToolboxService.GetToolboxItem(selectedItem.ComponentClass);

                                            WFDesignerControls.ToolboxService tbxService = this.Model.WorkflowCore.GetService(typeof(IToolboxService)) as WFDesignerControls.ToolboxService;

                                            data = tbxService.SerializeToolboxItem(toolboxItem) as System.Windows.Forms.IDataObject;
                                        }

                                        // The item reaches the designer through the clipboard and
                                        // the standard Paste command, so the clipboard's previous
                                        // contents are replaced. The paste goes into the component
                                        // selected above, and that component is selected again
                                        // afterwards.
                                        Clipboard.SetDataObject(data);
                                        IMenuCommandService menuCommandService =
                                        model.WorkflowCore.GetService(typeof(IMenuCommandService)) as IMenuCommandService;
                                        if (menuCommandService != null)
                                        {
                                            MenuCommand command = menuCommandService.FindCommand(StandardCommands.Paste);
                                            command.Invoke();
                                            slService.SetSelectedComponents(new Activity[] { activity });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                Cursor = null;
            }
        }

        /// <summary>
        /// This method will adjust the windows size according to the screen reolution .
        /// </summary>
        private void AdjustWindowStateToScreenResolution()
        {
            try
            {
                System.Windows.Interop.WindowInteropHelper interophelper = null;
                System.Windows.Forms.Screen screen = null;

                interophelper = new System.Windows.Interop.WindowInteropHelper(this);
                screen = System.Windows.Forms.Screen.FromHandle(interophelper.Handle);
                // A window at least as tall as the working area is moved to the left edge and
                // given the full working width. One at least as wide is moved to the top and given
                // the full working height. Any failure, such as a missing window handle, is only
                // traced as a warning.
                if (ActualHeight >= screen.WorkingArea.Height)
                {
                    MainWindow.GetWindow(this).Left = 0;
                    Width = screen.WorkingArea.Width;
                }

                if (ActualWidth >= screen.WorkingArea.Width)
                {
                    MainWindow.GetWindow(this).Top = 0;
                    Height = screen.WorkingArea.Height;
                }
            }
            catch (Exception e)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Warning, e, 8307);
            }
        }

        #region IUserInterfaceService Members

        /// <summary>
        /// Clears the Activity / Workflow status registered during events monitoring
        /// </summary>
        public void ClearStatus()
        {
            // Clearing drops every queue. The next event for any activity or instance starts a new
            // one.
            this.Model.WorkflowCore.ActivityStatus.Clear();
            this.Model.WorkflowCore.WorkflowStatus.Clear();
        }

        #endregion

        #region ILog Members
        /// <summary>
        /// ScrollLogToEnd method will scroll the Debug/Event Log entries to the end of the ScrollViewer control.
        /// </summary>
        public void ScrollLogToEnd()
        {
            if (DebugListView.Items.Count > 0)
            {
                DebugListView.ScrollIntoView(DebugListView.Items[DebugListView.Items.Count - 1]);
                // UpdateLayout applies the scroll at once rather than on the next layout pass.
                DebugListView.UpdateLayout();
            }
        }
        #endregion

        /// <summary>
        /// This method will create a workflow view which will be shown in the view mode
        /// </summary>
        public void ShowWorkflow()
        {
            // Handlers are detached before services are reinitialized and attached again
            // afterwards. Events allow duplicate handlers, so skipping the detach would make every
            // change handled twice.
            ClearWorkflowChangeNotifications();

            // Intialize the Service for the workflow outline and toolbox
            InitServices();

            if (OutlineHost.Child != null)
            {
                // The hosted outline is a Windows Forms control. The old one is disposed before a
                // new one replaces it.
                OutlineHost.Child.Dispose();
                OutlineHost.Child = null;
            }

            // Create the workflow host
            OutlineHost.Child = new WorkflowOutline(this.Model.WorkflowCore);

            RegisterWorkflowChangeNotifications();
        }

        /// <summary>
        /// Opens an existing workflow project.
        /// </summary>
        public void OpenWorkflowProject(string workflowProjectFile)
        {
            Cursor = Cursors.Wait;
            try
            {
                try
                {
                    controller.OpenWorkflowProject(workflowProjectFile, this);

                    // Register for description changed event instead of canvas refresh.
                    model.WorkflowCore.DesignerOrderChanged += new EventHandler(DesignerControl_DesignerOrderChanged);

                    IDesignerHost iHost = model.WorkflowCore.GetService(typeof(IDesignerHost)) as IDesignerHost;
                    if (iHost != null)
                    {
                        propertyGrid.DesignerHost = iHost;
                    }

                    // Need to update the menu item status
                    CommandManager.InvalidateRequerySuggested();

                    // Save newly opened project not the initial welcome screen (high risk)
                    if (0 < System.Windows.Application.Current.Windows.Count &&
                        System.Windows.Application.Current.Windows[0] is MainWindow)
                    {
                        // An empty path means the project NewWorkflowProject just created. Its
                        // full path is then taken from the loaded model.
                        if (workflowProjectFile == "")
                        {
                            string fileName = Path.Combine(model.Project.ProjectDirectory, model.Project.ProjectFile);
                            AddProjectToRecentProjects(fileName);
                        }
                        else
                        {
                            AddProjectToRecentProjects(workflowProjectFile);
                        }
                    }
                    else
                    {
                        // When the first application window is not a MainWindow, the recent list
                        // is left alone and only the deployed-workflow warning is considered.
                        Configuration config = Globals.LocalConfiguration;
                        UserInfoConfigurationSection userInformationsSection = config.GetSection("UserSettings/UserAppSettings") as UserInfoConfigurationSection;
                        if (userInformationsSection != null &&
                            userInformationsSection.ShowDeployedWorkflowWarningMessage)
                        {
                            bool isDeployed = Model.MUIInterface.IsWorkflowDeployed(Model.MUIDalWorkflow.FullName);
                            if (isDeployed)
                            {
                                MessageBoxWithOption msg = new MessageBoxWithOption(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowStudio,
                                    Obrotro.WorkflowStudio.WFSResources.Properties.Resources.DeployedWorkflowWarningMessage,
                                    MessageBoxImage.Information);

                                // Display the dialog box and read the response
                                msg.cbDontShow.IsChecked = false;
                                msg.Owner = this;
                                msg.ShowDialog();

                                // The warning stays enabled unless the box was ticked when the
                                // dialog closed.
                                if (msg.cbDontShow.IsChecked == true && msg.cbDontShow.IsChecked == true)
                                {
                                    userInformationsSection.ShowDeployedWorkflowWarningMessage = false;
                                    config.Save();
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while opening is shown and the project is closed, so no partly
                    // opened project stays loaded. The finally block still restores the cursor and
                    // status.
                    System.Windows.MessageBox.Show(ex.Message, WFSDesigner.Properties.Resources.OpenWorkflowError, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    CloseWorkflowProject();
                }
            }
            finally
            {
                Cursor = null;
                WriteStatusMessage(WFSDesigner.Properties.Resources.Ready);
            }
        }

        /// <summary>
        /// Creates and opens a new project when the command is executed.
        /// </summary>
        public void NewWorkflowProject()
        {
            NewWorkflowPrompt newWorkflowPrompt = new NewWorkflowPrompt();
            newWorkflowPrompt.Owner = this;
            newWorkflowPrompt.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            if (newWorkflowPrompt.ShowDialog() == true)
            {
                Cursor = Cursors.Wait;

                WriteStatusMessage(WFSDesigner.Properties.Resources.CreatingNewWorkflow);

                // first close the project (if open).
                if (Model.Project != null)
                {
                    CloseWorkflowProject();
                }

                // The project folder is the chosen location combined with the name.
                // CreateDirectory also succeeds when the folder already exists.
                string workflowpath = System.IO.Path.Combine(newWorkflowPrompt.tbLocation.Text, newWorkflowPrompt.tbName.Text);

                try
                {
                    //create the workflow path
                    System.IO.Directory.CreateDirectory(workflowpath);

                    // write out the xoml, references and code file
                    controller.NewWorkflow(newWorkflowPrompt.tbLocation.Text, newWorkflowPrompt.tbName.Text, newWorkflowPrompt.WorkflowLanguage, newWorkflowPrompt.WorkflowCode, newWorkflowPrompt.WorkflowType,
                        Globals.AppConfiguration);

                    //Open the newly created project
                    OpenWorkflowProject("");
                }
                catch (Exception ex)
                {
                    // Opening errors are reported inside OpenWorkflowProject itself. Failures here
                    // are shown with the directory-creation message followed by the exception
                    // text.
                    TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Information, ex, EventID.GeneralError);
                    System.Windows.MessageBox.Show(WFSDesigner.Properties.Resources.DirectoryCannotBeCreated + Environment.NewLine + ex.Message, WFSDesigner.Properties.Resources.Error, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
                finally
                {
                    Cursor = null;
                }
            }
        }

        #region Events to UI connection
        /// <summary>
        /// Event notified by modle when an activity was deleted from workflow
        /// </summary>
        private void DesignerControl_DesignerOrderChanged(object sender, EventArgs e)
        {
            WorkflowOutline outline = OutlineHost.Child as WorkflowOutline;
            if (outline != null)
            {
                // The outline is reloaded when designer order changes. Nothing happens when the
                // host holds something other than a WorkflowOutline.
                outline.ReloadWorkflowOutline();
            }
        }

        // The selected node changed event in project explorer will notify this method of change in selected node
        private void treeProject_SelectedItemChanged(object sender, RoutedEventArgs e)
        {
            // set the property grid to the selected object in the project explorer
            propertyGrid.SelectedObject = treeProject.SelectedItem;
        }
        #endregion

        #region Tab Operation.
        /// <summary>
        /// Open an edit tab to show a Xoml file.
        /// </summary>
        internal void AddXomlFileEditTab(ProjectXomlFile xomlFile, bool bSelect)
        {
            TabItem xomlTabItem = new TabItem();
            xomlTabItem.Header = xomlFile.Name;
            WindowsFormsHost host = new WindowsFormsHost();

            WFDesignerControls.DesignerViewControl xomlView =
                new WFDesignerControls.DesignerViewControl(Model.WorkflowCore);

            host.Child = xomlView;
            xomlTabItem.Content = host;
            xomlTabItem.Style = (Style)this.tabControlEdit.Resources["EditorTabItemStyle"]; ;
            xomlTabItem.Tag = xomlFile;
            int index = this.tabControlEdit.MainTabControl.Items.Add(xomlTabItem);

            // The style from the edit tab control's resources is set first. It is then replaced by
            // the application-level style when one is found, so the application resource wins.
            Style style = System.Windows.Application.Current.FindResource("EditorTabItemStyle") as Style;
            if (style != null)
            {
                xomlTabItem.Style = style;
            }

            if (bSelect)
            {
                // The new XOML tab is selected through the index that Add returned.
                this.tabControlEdit.MainTabControl.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Open an edit tab to show a code file.
        /// </summary>
        internal int AddCodeFileEditTab(ProjectCodeFile codeFile, bool bSelect)
        {
            TabItem codeTabItem = new TabItem();
            codeTabItem.Header = codeFile.Name;
            WindowsFormsHost host = new WindowsFormsHost();
            string codeFilePath = Path.Combine(Model.Project.ProjectDirectory, codeFile.Path);
            CodeEditorControl codeView;
            // The file whose path equals the loader's code-beside document filename gets that
            // document object passed to its editor. Other code files use the constructor without
            // it. The comparison is exact string equality, so both paths must be built the same
            // way.
            if (codeFilePath == this.Model.WorkflowCore.WorkflowLoader.CodeBesideDocument.Filename)
            {
                codeView = new CodeEditorControl(Model,
                    this.Model.WorkflowCore.WorkflowLoader.CodeBesideDocument
                    , codeFile);
            }
            else
            {
                codeView = new CodeEditorControl(Model, codeFile);
            }
            host.Child = codeView;

            codeTabItem.Content = host;
            codeTabItem.Tag = codeFile;
            codeTabItem.Style = (Style)this.tabControlEdit.Resources["EditorTabItemStyle"]; ;
            this.tabControlEdit.MainTabControl.Items.Insert(0, codeTabItem);
            Style style = System.Windows.Application.Current.FindResource("EditorTabItemStyle") as Style;
            if (style != null)
            {
                codeTabItem.Style = style;
            }

            if (bSelect)
            {
                this.tabControlEdit.MainTabControl.SelectedIndex = 0;
            }
            codeView.SyntaxEditor.SelectionChanged += SyntaxEditor_SelectionChanged;
            // Code tabs are always inserted at the front, so the index returned to ShowCode is
            // always 0. XOML tabs, by contrast, are appended at the end.
            return 0;
        }

        private void SyntaxEditor_SelectionChanged(object sender, ActiproSoftware.SyntaxEditor.SelectionEventArgs e)
        {
            // WPF command states are re-evaluated whenever the selection in a code editor changes.
            CommandManager.InvalidateRequerySuggested();
        }
        #endregion
    }
}
