/*
 * Handles the main window's designer-side events and code-beside editing, all working against the
 * shared Model (project, workflow core and its services) and the user configuration in
 * Globals.LocalConfiguration. Project tree clicks open or reuse edit tabs, designer selection
 * drives the property grid, and toolbox mouse moves start drags of serialized toolbox items.
 * Component change notifications mark the first XOML file dirty, reload the outline and pull in
 * assembly references for newly dropped activities. Runtime tracking callbacks are marshalled onto
 * the UI thread to update status glyphs and the log. ShowCode navigates to handlers, and
 * AppendCode reparses the code-beside document before inserting text at the end of the workflow
 * class; the TRACE define keeps Trace calls compiled in.
 */
#define TRACE

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Configuration;
using System.Diagnostics;
using System.Drawing.Design;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime.Tracking;
using System.Workflow.Runtime.Hosting;
using System.Xml.Serialization;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.DotNet;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;
using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using WFDesignerControls;
using static WFDesignerControls.Helpers;
using WFSDesignerLibrary;
using Obrotro.WorkflowStudio.WFSResources.Properties;
using Microsoft.Win32;
using System.Windows.Controls.Primitives;
using WFSDesigner.Properties;
using System.Windows.Interop;
using System.Security.AccessControl;
using System.Security.Principal;

namespace WFSDesigner
{
    /// <summary>
    /// Main WPF window - container for designer surface.
    /// </summary>
    public partial class MainWindow : Window, IWorkflowEventClientCallback, IUserInterfaceService

    {
        #region Event Handlers
        /// <summary>
        /// Opens an edit tab for the double-clicked project node, or brings forward the tab already
        /// open for it; open tabs are matched by reference against their Tag, which holds the
        /// project item the tab was created for.
        /// </summary>
        private void treeProject_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only XOML and code files open a tab; any other node, or no selection at all (the is
            // checks are false for null), returns here.
            if (((treeProject.SelectedItem is ProjectXomlFile) || (treeProject.SelectedItem is ProjectCodeFile)) != true)
            {
                return;
            }
            // Scanning the existing tabs first keeps a file from getting a second editor.
            foreach (TabItem item in tabControlEdit.MainTabControl.Items)
            {

                if (item.Tag == treeProject.SelectedItem)
                {
                    tabControlEdit.MainTabControl.SelectedItem = item;
                    return;
                }
            }
            // Dispatches on the runtime type's full name as a string, so a subtype of either file
            // class passes the check above but falls to the default branch, which opens a
            // placeholder tab holding an empty TextBox.
            switch (treeProject.SelectedItem.GetType().ToString())
            {
                case "WFSDesignerLibrary.ProjectXomlFile":
                    ProjectXomlFile xomlFile = (ProjectXomlFile)(treeProject.SelectedItem);
                    AddXomlFileEditTab(xomlFile, true);
                    break;
                case "WFSDesignerLibrary.ProjectCodeFile":
                    ProjectCodeFile codeFile = (ProjectCodeFile)(treeProject.SelectedItem);
                    AddCodeFileEditTab(codeFile, true);
                    break;
                default:
                    TabItem xomlTab = new TabItem();
                    xomlTab.Header = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.Unknown;
                    xomlTab.Content = new TextBox();
                    // The placeholder tab gets the same style and Tag convention as real editor
                    // tabs, so the reuse scan above finds it on the next double click.
                    xomlTab.Style = (Style)tabControlEdit.Resources["EditorTabItemStyle"];
                    xomlTab.Tag = treeProject.SelectedItem;
                    int index = tabControlEdit.MainTabControl.Items.Add(xomlTab);
                    tabControlEdit.MainTabControl.SelectedIndex = index;
                    break;
            }

        }

        /// <summary>
        /// Rebuilds the property grid from the designer's current selection each time it changes,
        /// then re-attaches a site built from the root component so the Events tab can work.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            ISelectionService selectionService = Model.WorkflowCore.GetService(typeof(ISelectionService)) as ISelectionService;
            if (selectionService != null)
            {
                // The site is cleared before the selected object changes and set again below, so
                // the grid never shows the new object under the previous site.
                propertyGrid.Site = null;

                // Get selected components.
                ArrayList selectedComponents = new ArrayList(selectionService.GetSelectedComponents());

                // If more than one component is selected (we do not display this in the property grid),
                // display the property grid as disabled.  Otherwise display the property grid for the selected component.
                if (selectedComponents.Count > 1)
                {
                    // With several components selected, the grid is only disabled and keeps its
                    // previous SelectedObject; with none selected the object is cleared but
                    // Enabled is left unchanged, so after a multi-selection the grid stays
                    // disabled until exactly one component is selected.
                    propertyGrid.Enabled = false;
                }
                else if (selectedComponents.Count == 1)
                {
                    propertyGrid.Enabled = true;
                    propertyGrid.SelectedObject = selectedComponents[0];
                }
                else
                {
                    propertyGrid.SelectedObject = null;
                }

                IDesignerHost host = Model.WorkflowCore.GetService(typeof(IDesignerHost)) as IDesignerHost;
                if (host.RootComponent != null)
                {
                    // SiteProxy combines the root component's site with the loader host, giving
                    // the grid a service provider that reaches both.
                    SiteProxy siteProxy = new SiteProxy(host.RootComponent.Site, Model.WorkflowCore.WorkflowLoader.DesignerLoaderHost);

                    propertyGrid.Site = siteProxy;
                    // Adding the Events tab type and showing events lets event handlers be bound
                    // from the grid.
                    propertyGrid.PropertyTabs.AddTabType(typeof(System.Windows.Forms.Design.EventsTab));
                    propertyGrid.ShowEvents(true);
                }
            }
            // Forces WPF commands to re-run their CanExecute checks, since many depend on what is
            // selected.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Starts a drag of the selected toolbox item when the left button is held and the pointer
        /// is over a text block or image, so dragging from empty space in the list does nothing.
        /// </summary>
        private void toolbox_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && toolbox.SelectedItem != null)
            {
                Point position = e.GetPosition((UIElement)sender);

                HitTestResult result = VisualTreeHelper.HitTest(toolbox, position);
                if (result != null)
                {
                    if (result.VisualHit != null && (result.VisualHit is System.Windows.Controls.TextBlock || result.VisualHit is Image))
                    {
                        SelfHostToolboxItem toolboxItem = toolbox.SelectedItem as SelfHostToolboxItem;
                        if (toolboxItem == null)
                        {
                            return;
                        }
                        // An item without a component class has nothing to build a toolbox item
                        // from.
                        if (toolboxItem.ComponentClass == null)
                        {
                            return;
                        }


                        System.Windows.Forms.IDataObject df = null;
                        // If the tool box item is a snippet - set its Xoml and build a DataObject out of it.
                        // Otherwise, just use a regular tool box item, and build a DataObject of it.
                        if (toolboxItem is SnippetSelfHostToolboxItem)
                        {
                            CustomActivity.Snippet snippet = ((SnippetSelfHostToolboxItem)toolboxItem).Snippet;
                            CustomActivity.SnippetToolboxItem tool = WFDesignerControls.ToolboxService.GetToolboxItem(toolboxItem.ComponentClass) as CustomActivity.SnippetToolboxItem;

                            tool.SnippetXoml = snippet.Xoml.OuterXml;
                            tool.SnippetDisplayName = snippet.Name;

                            WFDesignerControls.ToolboxService toolService = Model.WorkflowCore.GetService(typeof(IToolboxService)) as WFDesignerControls.ToolboxService;
                            // The toolbox service turns the item into a Windows Forms data object,
                            // the format the workflow designer surface accepts on drop.
                            df = toolService.SerializeToolboxItem(tool) as System.Windows.Forms.IDataObject;
                        }
                        else
                        {
                            ToolboxItem tool = WFDesignerControls.ToolboxService.GetToolboxItem(toolboxItem.ComponentClass);
                            WFDesignerControls.ToolboxService toolService = Model.WorkflowCore.GetService(typeof(IToolboxService)) as WFDesignerControls.ToolboxService;
                            df = toolService.SerializeToolboxItem(tool) as System.Windows.Forms.IDataObject;
                        }
                        // DoDragDrop blocks until the drop completes or is cancelled.
                        DragDrop.DoDragDrop(toolbox, df, DragDropEffects.Copy | DragDropEffects.Move);

                    }
                }
            }
        }

        private void ToggleOutlineView_Checked(object sender, RoutedEventArgs e)
        {
            tabWorkflowOutlive.Visibility = Visibility.Visible;
        }

        private void ToggleOutlineView_Unchecked(object sender, RoutedEventArgs e)
        {
            tabWorkflowOutlive.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Rebuilds the recent-workflows submenu from user configuration every time it opens;
        /// entries whose project file no longer exists on disk are skipped.
        /// </summary>
        private void FileRecentWorkflows_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            FileRecentWorkflows.Items.Clear();
            Configuration localConfiguration = Globals.LocalConfiguration;
            UserInfoConfigurationSection userAppSettings = localConfiguration.GetSection("UserSettings/UserAppSettings") as UserInfoConfigurationSection;
            if (userAppSettings != null)
            {
                foreach (RecentProjectConfigurationElement element in userAppSettings.RecentProjects)
                {
                    if (System.IO.File.Exists(element.ProjectFilePath) == true)
                    {
                        MenuItem newFileMenu = new MenuItem();
                        newFileMenu.Header = System.IO.Path.GetFileNameWithoutExtension(element.ProjectFilePath);
                        newFileMenu.ToolTip = element.ProjectFilePath;
                        newFileMenu.Command = FileRecentWorkflowCommand;
                        // Each entry binds the shared recent-workflow command with its own
                        // CommandBinding; the entry's ToolTip carries the full project path.
                        newFileMenu.CommandBindings.Add(new CommandBinding(FileRecentWorkflowCommand, new ExecutedRoutedEventHandler(FileRecentWorkflowCommandExecute), new CanExecuteRoutedEventHandler(FileRecentWorkflowCommandCanExecute)));
                        FileRecentWorkflows.Items.Add(newFileMenu);
                    }
                }
            }


            //we must have something on the menu or it doesn't highlight when we hover over it
            if (FileRecentWorkflows.Items.Count == 0)
            {
                // The collapsed placeholder keeps the submenu non-empty while showing nothing.
                MenuItem item = new MenuItem();
                item.Visibility = Visibility.Collapsed;
                FileRecentWorkflows.Items.Add(item);
            }
        }

        private void HelpWelcomeScreen_Click(object sender, RoutedEventArgs e)
        {
            // Opens the welcome screen on demand from the Help menu.
            ShowWelcomeScreen();
        }

        private void HelpAboutWindow_Click(object sender, RoutedEventArgs e)
        {
            // The About window is owned by this window and shown modally, so the main window is
            // blocked until it closes.
            AboutWindow about = new AboutWindow();
            about.Owner = this;
            about.ShowDialog();
        }

        /// <summary>
        /// Persists the window state and actual size into user configuration whenever the window is
        /// resized.
        /// </summary>
        private void MainWindow1_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            //don't save new values if this window has just been created
            if ((e.PreviousSize.Width == 0) && (e.PreviousSize.Height == 0))
            {
                return;
            }
            Configuration localConfiguration = Globals.LocalConfiguration;
            UserInfoConfigurationSection userAppSettings = localConfiguration.GetSection("UserSettings/UserAppSettings") as UserInfoConfigurationSection;
            try
            {
                //for some reason, when we just update the config for the first time, sometimes we get a Configuration Errors Exception telling us to 
                // add <clear/> to our 'RecentProjectConfigurationElement' element
                //but then after we hit OK and this error box, the config file goes back to the way it was - missing the <clear/> tag
                localConfiguration.Save(ConfigurationSaveMode.Minimal, true);
            }
            catch
            {
                Globals.InitializeConfig();
                localConfiguration = Globals.LocalConfiguration;
                userAppSettings = localConfiguration.GetSection("UserSettings/UserAppSettings") as UserInfoConfigurationSection;
            }
            if (userAppSettings != null)
            {
                // Window state and size are written only when the section exists; ActualWidth and
                // ActualHeight give the rendered size.
                userAppSettings.DuiWindowState = this.WindowState;
                Size size = new Size(this.ActualWidth, this.ActualHeight);
                userAppSettings.DuiWindowSize = size;
                try
                {
                    // A configuration error on this save is traced with event id 8307 and shown to
                    // the user, and the resize itself continues.
                    localConfiguration.Save();
                }
                catch (ConfigurationErrorsException ex)
                {
                    TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, ex, 8307);
                    MessageBox.Show(ex.Message, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Error);

                }
            }
        }

        private void ViewOnlyMode_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking view-only mode returns the designer to editing.
            ViewMode = DesignerViewMode.Edit;
        }

        private void ViewOnlyMode_Checked(object sender, RoutedEventArgs e)
        {
            // Checking view-only mode switches the designer to view mode.
            ViewMode = DesignerViewMode.View;
        }

        private void HideActivitiesCompleted(object sender, EventArgs e)
        { }

        private void ShowActivitiesCompleted(object sender, EventArgs e)
        { }

        private void HidePropertiesCompleted(object sender, EventArgs e)
        { }

        private void ShowPropertiesCompleted(object sender, EventArgs e)
        { }

        /// <summary>
        /// Every rename, removal, change and addition marks the first XOML file in the project
        /// dirty; these handlers index element 0, so they rely on the project having at least one
        /// XOML file.
        /// </summary>
        private void componentChangeService_ComponentRename(object sender, ComponentRenameEventArgs e)
        {
            Model.Project.GetXomlFiles()[0].IsDirty = true;
        }

        private void componentChangeService_ComponentRemoving(object sender, ComponentEventArgs e)
        {
        }

        /// <summary>
        /// After a removal on the design surface, the outline is reloaded so it no longer lists the
        /// removed activity, then the workflow is marked dirty.
        /// </summary>
        private void componentChangeService_ComponentRemoved(object sender, ComponentEventArgs e)
        {
            //handle when user removes object in designer surface
            WorkflowOutline outlineCtrl = OutlineHost.Child as WorkflowOutline;
            // The outline is reloaded only when the host currently holds a WorkflowOutline
            // control.
            if (outlineCtrl != null)
            {
                outlineCtrl.ReloadWorkflowOutline();
            }
            Model.Project.GetXomlFiles()[0].IsDirty = true;
        }

        private void componentChangeService_ComponentChanging(object sender, ComponentChangingEventArgs e)
        {
        }

        private void componentChangeService_ComponentChanged(object sender, ComponentChangedEventArgs e)
        {
            Model.Project.GetXomlFiles()[0].IsDirty = true;
        }

        /// <summary>
        /// Builds a unique fault handler name from the name of the activity two levels up, trying
        /// numeric suffixes from 1 until the fault handler's parent holds no activity by that name;
        /// for example with a grandparent named workflow1 where workflow1FaultHandler1 exists, it
        /// returns workflow1FaultHandler2. It returns an empty string when the fault handler has no
        /// parent.
        /// </summary>
        private string GetFaultHandlerActivityName(FaultHandlerActivity faultHandler)
        {
            CompositeActivity parentToFault = faultHandler.Parent;
            string faultName = "";
            if (parentToFault != null)
            {
                // Create a FaultHandler Activity Name
                string baseName = parentToFault.Parent.Name;
                bool bFound = false;
                int suffix = 1;
                while (!bFound)
                {
                    string newName = baseName + "FaultHandler" + suffix;
                    // Uniqueness is checked only through the immediate parent's GetActivityByName
                    // lookup.
                    Activity activity = parentToFault.GetActivityByName(newName);
                    if (activity == null)
                    {
                        faultName = newName;
                        bFound = true;
                    }
                    suffix++;
                }
            }
            return faultName;

        }

        /// <summary>
        /// Runs before a component joins the workflow: defaults a fault handler's exception type,
        /// then adds every assembly the activity's toolbox item depends on, and any listed by its
        /// ActivityReferenceAssembliesAttribute, to the project, the resolver and the type
        /// provider.
        /// </summary>
        private void componentChangeService_ComponentAdding(object sender, ComponentEventArgs e)
        {
            //We need to add new activty assemblies to our Project
            try
            {
                Type t = e.Component.GetType();

                //For FaultHAndler, Need to set default Exception Type
                if (e.Component is FaultHandlerActivity)
                {
                    FaultHandlerActivity faultHandler = (FaultHandlerActivity)e.Component;
                    // Setting the fault type here means the handler arrives on the surface already
                    // typed to System.Exception.
                    if (faultHandler.FaultType == null)
                    {
                        faultHandler.FaultType = typeof(System.Exception);
                    }
                }


                ToolboxItem toolboxItem = WFDesignerControls.ToolboxService.GetToolboxItem(t);
                if (toolboxItem != null)
                {

                    foreach (AssemblyName name in toolboxItem.DependentAssemblies)
                    {
                        // The project reference is recorded before loading, so it is added even if
                        // the load below fails.
                        ProjectAssemblyReference item = this.Model.Project.AddAssemblyReference(name.FullName, true, Globals.LocalConfiguration);

                        try
                        {
                            // Loading by full name is tried first; if it fails, the assembly's
                            // CodeBase URI is converted to a local file path and registered
                            // instead.
                            Assembly assembly = Assembly.Load(name.FullName);
                            this.Model.WorkflowCore.ProjectResolver.AddExternalReference(assembly);
                        }
                        catch (Exception loadException)
                        {
                            try
                            {
                                Uri assemblyUri = new Uri(name.CodeBase);
                                this.Model.WorkflowCore.ProjectResolver.AddExternalReference(assemblyUri.LocalPath);
                            }
                            catch
                            {
                                // When the path fallback also fails, the original load exception
                                // is rethrown so the user sees why the name-based load failed.
                                throw (loadException);
                            }
                        }
                        ITypeProvider typeProvider = this.Model.WorkflowCore.GetService(typeof(ITypeProvider)) as ITypeProvider;
                        // The type provider learns of the reference only when both the provider
                        // and the project reference exist, and only then is the project flagged as
                        // changed.
                        if (typeProvider != null && item != null)
                        {
                            ((CustomTypeProvider)typeProvider).AddAssemblyReference(item.Path);

                            //Tell our project it has changed
                            Model.SetProjectDirtyFlag(true);
                        }
                    }

                    // Handle activities that load external assemblies
                    ActivityReferenceAssembliesAttribute additionalReferenceAttribute = (ActivityReferenceAssembliesAttribute)TypeDescriptor.GetAttributes(t)[typeof(ActivityReferenceAssembliesAttribute)];
                    // Assemblies named by the attribute are loaded by full name with no path
                    // fallback, so a failed load goes straight to the handler below.
                    if (additionalReferenceAttribute != null)
                    {
                        foreach (string strItem in additionalReferenceAttribute.ListAssemblyFullNames)
                        {
                            ProjectAssemblyReference item = this.Model.Project.AddAssemblyReference(strItem, true, Globals.LocalConfiguration);
                            Assembly assembly = Assembly.Load(strItem);
                            if (assembly != null)
                            {
                                this.Model.WorkflowCore.ProjectResolver.AddExternalReference(assembly);
                            }
                            ITypeProvider typeProvider = this.Model.WorkflowCore.GetService(typeof(ITypeProvider)) as ITypeProvider;
                            if (typeProvider != null && item != null)
                            {
                                ((CustomTypeProvider)typeProvider).AddAssemblyReference(item.Path);
                                //Tell our project it has changed
                                Model.SetProjectDirtyFlag(true);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are traced with event id 8302, shown with the inner exception's message
                // appended after a blank line when it has one, and rethrown to the component
                // change service's caller.
                TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, ex, 8302);
                string faultDetails = ex.Message;
                if ((ex.InnerException != null) && (!string.IsNullOrEmpty(ex.InnerException.Message)))
                    faultDetails = faultDetails + Environment.NewLine + Environment.NewLine + ex.InnerException.Message;
                MessageBox.Show(String.Format(Obrotro.WorkflowStudio.Helpers.Properties.Resources.EVENTID_8310, faultDetails), WFSDesigner.Properties.Resources.WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Error);

                throw ex;
            }
        }

        /// <summary>
        /// Runs after a component joins the workflow; a fault handler gets its generated name on
        /// both the activity and its site, and its designer is initialized again with it.
        /// </summary>
        private void componentChangeService_ComponentAdded(object sender, ComponentEventArgs e)
        {
            // If the added component is a fault handler - make sure it has a valid name and bind it to its designer.
            if (e.Component is FaultHandlerActivity)
            {
                FaultHandlerActivity faultHandlerActivity = (FaultHandlerActivity)e.Component;
                string faultName = GetFaultHandlerActivityName(faultHandlerActivity);
                faultHandlerActivity.Name = faultName;
                // Setting the site name as well keeps the name held by the design host in step
                // with the activity's Name.
                faultHandlerActivity.Site.Name = faultName;
                IDesignerHost designerHost = faultHandlerActivity.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
                System.ComponentModel.Design.IDesigner designer = designerHost.GetDesigner(faultHandlerActivity);
                designer.Initialize(faultHandlerActivity);
            }

            // Every addition reloads the outline and marks the workflow dirty, whether or not it
            // was a fault handler.
            WorkflowOutline outlineCtrl = OutlineHost.Child as WorkflowOutline;
            if (outlineCtrl != null)
            {
                outlineCtrl.ReloadWorkflowOutline();
            }
            Model.Project.GetXomlFiles()[0].IsDirty = true;
        }

        /// <summary>
        /// Prevents the Delete key from getting processed by the workflow designer surface when it has focus.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // The base handler runs first; since PreviewKeyDown tunnels down from the window,
            // marking Delete handled here keeps it from reaching the designer surface while an
            // editor inside the property grid has focus.
            base.OnPreviewKeyDown(e);

            if (propertyGrid.ActiveControl != null)
            {
                // If the edit tools portion of the property grid has focus, don't let the Delete key get through to the toolbox window.
                if (propertyGrid.ActiveControl.Focused)
                {
                    if (e.Key == Key.Delete)
                    {
                        e.Handled = true;
                        return;
                    }
                }
            }
        }
        #endregion // Event Handlers

        #region IWorkflowEventClientCallback Members
        /// <summary>
        /// Runtime event callbacks can arrive on a service thread, so the record is passed to
        /// Dispatcher.Invoke, which runs the handler on the UI thread and blocks the caller until
        /// it finishes; the target is looked up by the method name string, so renaming
        /// EventNotificationDelegateMethod breaks this at run time.
        /// </summary>
        public void EventNotification(EventNotificationRequest eventNotificationRequest)
        {
            object[] Parameters = new object[1];
            Parameters[0] = eventNotificationRequest;
            Dispatcher.Invoke(Delegate.CreateDelegate(typeof(EventNotificationDelegate), this, "EventNotificationDelegateMethod"), Parameters);
        }

        private delegate void EventNotificationDelegate(EventNotificationRequest eventNotificationRequest);

        /// <summary>
        /// Applies one tracking record to the designer: activity records set the status glyph
        /// provider's idle override and update that activity, workflow records clear the override
        /// only on the Idle event and update the workflow, and user records are only logged.
        /// </summary>
        private void EventNotificationDelegateMethod(EventNotificationRequest eventNotificationRequest)
        {
            // Ignore notifications until the workflow core is successfully created.
            if ((Model == null) || (Model.WorkflowCore == null))
            {
                return;
            }

            // The lock serializes record processing against any other code holding
            // eventNotificationLock.
            lock (eventNotificationLock)
            {
                TraceHelper.TraceEnter(SourceNameConstants.DUI);

                if (eventNotificationRequest.EventNotificationRecord is ActivityEventNotificationRecord)
                {
                    ActivityEventNotificationRecord activityEventNotificationRecord = eventNotificationRequest.EventNotificationRecord as ActivityEventNotificationRecord;
                    if (activityEventNotificationRecord != null)
                    {
                        // The first StatusGlyphProvider registered with the design surface is
                        // used; without one, the record is still applied and logged.
                        IDesignerGlyphProviderService anyglyph = (IDesignerGlyphProviderService)(Model.WorkflowCore.DesignSurface.GetService(typeof(IDesignerGlyphProviderService)));
                        if ((anyglyph != null) && (anyglyph.GlyphProviders.Count > 0))
                        {
                            StatusGlyphProvider statusGlyphProvider = null;
                            foreach (IDesignerGlyphProvider provider in anyglyph.GlyphProviders)
                            {
                                if (provider is StatusGlyphProvider)
                                {
                                    statusGlyphProvider = provider as StatusGlyphProvider;
                                    break;
                                }
                            }
                            if (statusGlyphProvider != null)
                            {
                                statusGlyphProvider.IdleGlyphOverride = true;
                            }
                        }
                        UpdateActivityFromEvent(activityEventNotificationRecord);
                        // Each handled record is also appended to the controller's log after the
                        // designer is updated.
                        controller.AddLogEntry(activityEventNotificationRecord);
                    }
                }
                else if (eventNotificationRequest.EventNotificationRecord is WorkflowEventNotificationRecord)
                {
                    WorkflowEventNotificationRecord workflowEventNotificationRecord = eventNotificationRequest.EventNotificationRecord as WorkflowEventNotificationRecord;
                    if (workflowEventNotificationRecord != null)
                    {
                        IDesignerGlyphProviderService anyglyph = (IDesignerGlyphProviderService)(Model.WorkflowCore.DesignSurface.GetService(typeof(IDesignerGlyphProviderService)));
                        if ((anyglyph != null) && (anyglyph.GlyphProviders.Count > 0))
                        {
                            StatusGlyphProvider statusGlyphProvider = null;
                            foreach (IDesignerGlyphProvider provider in anyglyph.GlyphProviders)
                            {
                                if (provider is StatusGlyphProvider)
                                {
                                    statusGlyphProvider = provider as StatusGlyphProvider;
                                    break;
                                }
                            }

                            if ((statusGlyphProvider != null) && (workflowEventNotificationRecord.WorkflowEvent == TrackingWorkflowEvent.Idle))
                            {
                                statusGlyphProvider.IdleGlyphOverride = false;
                            }
                        }
                        UpdateWorkflowFromEvent(workflowEventNotificationRecord);
                        controller.AddLogEntry(workflowEventNotificationRecord);
                    }
                }
                else if (eventNotificationRequest.EventNotificationRecord is UserEventNotificationRecord)
                {
                    UserEventNotificationRecord userEventNotificationRecord = eventNotificationRequest.EventNotificationRecord as UserEventNotificationRecord;
                    if (userEventNotificationRecord != null)
                    {
                        controller.AddLogEntry(userEventNotificationRecord);
                    }
                }

                TraceHelper.TraceExit(SourceNameConstants.DUI);
            }
        }

        public System.IntPtr GetHandle()
        {
            // Returns the window's Win32 handle, which is zero until the window's source has been
            // created.
            return new WindowInteropHelper(this).Handle;
        }
        #endregion // IWorkflowEventClientCallback Members

        #region IUserInterfaceService Members
        /// <summary>
        /// NavigateToProperty will will select a particular property in the Property Window, takes
        /// focus from the DUI if the DUI is the focused window, and displays the property's edit tool.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public bool NavigateToProperty(string propertyName)
        {

            bool result = false;

            result = propertyGrid.SelectProperty(propertyName);
            PropertyGridWindowsFormsHost.Focus();
            propertyGrid.Focus();
            System.Windows.Forms.SendKeys.SendWait("{TAB}");
            return result;
        }

        #endregion // IUserInterfaceService Members

        #region ShowCode

        /// <summary>
        /// Derives the code-beside path by appending the language extension to the first XOML
        /// file's full path, so Workflow1.xoml in a C# project becomes Workflow1.xoml.cs in the
        /// project directory; languages other than C# and Visual Basic give an empty string.
        /// </summary>
        private string GetCodeFilename()
        {
            string codeFilename = "";
            string baseFilename = System.IO.Path.Combine(model.Project.ProjectDirectory, model.Project.GetXomlFiles()[0].Path);
            if (model.Project.Language == WorkflowProject.CodeLanguageEnum.CSharp)
            {
                codeFilename = baseFilename + ".cs";
            }
            else if (model.Project.Language == WorkflowProject.CodeLanguageEnum.VisualBasic)
            {
                codeFilename = baseFilename + ".vb";
            }
            return codeFilename;
        }

        public void ShowCode()
        {
            string codeFilename = "";

            // The code-beside tab is opened for the first XOML file.
            codeFilename = GetCodeFilename();

            ShowCode(codeFilename, true);
        }

        /// <summary>
        /// Opens the code-beside file and scrolls to the method called name in the class that
        /// defines component, showing a wait cursor that the finally block always resets.
        /// </summary>
        public void ShowCode(System.ComponentModel.IComponent component, string name)
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;
            try
            {
                string fullName = component.GetType().FullName;
                // The workflow root activity's type maps to the base component class name, since
                // that is the class the code-beside source declares.
                if (fullName == Model.WorkflowCore.WorkflowLoader.WorkflowActivityClassName)
                {
                    fullName = Model.WorkflowCore.WorkflowLoader.BaseComponentClassName;
                }
                IDomType dType = null;
                string fileName = "";

                System.Collections.ICollection keys = Model.WorkflowCore.ProjectResolver.SourceProjectContent.GetSourceKeys();
                System.Collections.IEnumerator iKeys = keys.GetEnumerator();
                string key = "";
                // Walks each parsed source key's types until one has a matching full name; the
                // outer loop stops as soon as a type is found.
                while ((iKeys.MoveNext() && (dType == null)))
                {
                    key = (string)(iKeys.Current);
                    System.Collections.ICollection types = Model.WorkflowCore.ProjectResolver.SourceProjectContent.GetTypesForSourceKey(key, false);

                    System.Collections.IEnumerator i = types.GetEnumerator();
                    while ((i.MoveNext()))
                    {
                        IDomType candidateType = ((IDomType)(i.Current));
                        if (candidateType.FullName == fullName)
                        {
                            dType = candidateType;
                            break;
                        }
                    }
                }

                // The tab opened is always the code-beside file from GetCodeFilename, whichever
                // source key held the matching type.
                fileName = GetCodeFilename();
                TabItem xomlTab = ShowCode(fileName, true);

                if (xomlTab != null && (dType != null))
                {
                    ClassDeclaration classDeclaration = (ClassDeclaration)dType;
                    // The loop does not stop at a match, so with overloads the view ends scrolled
                    // to the last method of that name.
                    foreach (IAstNode node in classDeclaration.Members)
                    {
                        if (node is MethodDeclaration)
                        {
                            MethodDeclaration method = (MethodDeclaration)node;
                            if (method.Name.Text == name)
                            {
                                WindowsFormsHost codeCtrlHost = (WindowsFormsHost)(xomlTab.Content);
                                CodeEditorControl codeCtrl = (CodeEditorControl)codeCtrlHost.Child;
                                codeCtrl.SyntaxEditor.SelectedView.EnsureVisible(method.StartOffset,true);
                            }
                        }
                    }
                }
            }
            finally
            {
                this.Cursor = null;
            }
        }


        /// <summary>
        /// Inserts codeToAppend just inside the closing brace of the workflow's base component
        /// class, re-indented to member depth, then either shows it in an editor tab or marks its
        /// project code file dirty.
        /// </summary>
        public void AppendCode(string codeToAppend, bool showCode)
        {

            // We need to find out the end of Workflow Activity class so we can place the new code there.
            //so refresh the parser on the code beside document

            Document doc = Model.WorkflowCore.WorkflowLoader.CodeBesideDocument;

            //will refresh the parser for this document
            SemanticParserService.Stop();
            // Restarting the parser service and waiting up to 60000 ms for a full-range parse
            // makes the class declaration's offsets match the document's current text before they
            // are used.
            SemanticParserService.Start();
            SemanticParserServiceRequest request = new SemanticParserServiceRequest(
          300,
          doc,
          new ActiproSoftware.SyntaxEditor.TextRange(0, doc.Length), // range to parse
          SemanticParseFlags.StartParse,
          doc.Language,
          Model.WorkflowCore.ProjectResolver.SourceProjectContent);

            SemanticParserService.Parse(request);
            SemanticParserService.WaitForParse(request.ParseHashKey, 60000);

            string endTextKey = Model.WorkflowCore.WorkflowLoader.BaseComponentClassName;
            string key; ClassDeclaration classDeclaration;
            // Returns both the source key, which is the file path compared below, and the class
            // declaration whose end offset marks where to insert.
            WFDesignerControls.Helpers.GetClassDeclaration(Model.WorkflowCore.WorkflowLoader, endTextKey, out key, out classDeclaration);

            System.Diagnostics.Trace.WriteLine("classDeclaration endoffset = " + classDeclaration.EndOffset);
            System.Diagnostics.Trace.WriteLine("codeLength = " + codeToAppend.Length.ToString());

            // For a class whose closing line is indented 8 columns with a tab size of 4, two tabs
            // are inserted before the closing brace and each new line of the appended code starts
            // with three tabs, one level deeper than the class.
            int addAtPosition = (classDeclaration.EndOffset - 1);
            DocumentLine documentLine = doc.Lines[doc.Lines.IndexOf(classDeclaration.EndOffset)];

            //get the indent of this line
            int numTabsToCopy = documentLine.IndentAmount / doc.TabSize;
            int numTabsToAdd = numTabsToCopy + 1;
            for (int i = 0; i < numTabsToCopy; i++)
            {
                // The tabs go in at the same position each time, ahead of the brace; the code
                // inserted at addAtPosition later lands before these tabs, so they end up
                // indenting the brace on its own line.
                doc.InsertText(DocumentModificationType.Smart, classDeclaration.EndOffset - 1, "\t");
            }

            //appended code needs different line endings so that they are all tabbed the same
            string tabsString = (new string('\t', numTabsToAdd));
            tabsString = Environment.NewLine + tabsString;
            // Only line breaks inside the appended code gain the indentation; its first line
            // starts at the insertion point as given.
            codeToAppend = codeToAppend.Replace(Environment.NewLine, tabsString);

            //before sending to the parser, remove all of the trailing tabs from this code block
            codeToAppend = codeToAppend.TrimEnd('\t');

            doc.InsertText(DocumentModificationType.Smart, addAtPosition, codeToAppend);

            if (showCode == true)
            {
                // Shows the file in a tab, scrolls to the insertion point and marks that tab's
                // code file dirty.
                TabItem item = ShowCode(key, true);
                if (item != null)
                {
                    WindowsFormsHost codeCtrlHost = (WindowsFormsHost)(item.Content);
                    CodeEditorControl codeCtrl = (CodeEditorControl)codeCtrlHost.Child;
                    codeCtrl.SyntaxEditor.SelectedView.EnsureVisible(addAtPosition, true);
                    codeCtrl.ProjectCodeFile.IsDirty = true;
                }
            }
            else
            {
                foreach (ProjectCodeFile projectCodeFile in Model.Project.GetCodeFiles())
                {
                    string tempFilename = System.IO.Path.Combine(Model.Project.ProjectDirectory, projectCodeFile.Path);
                    // The project file matches only when its combined path string equals the key
                    // exactly, so a difference in case or separators finds no file and nothing is
                    // marked dirty.
                    if (tempFilename == key)
                    {
                        projectCodeFile.IsDirty = true;
                        break;
                    }
                }
            }
        }

        #endregion // ShowCode
    }
}
