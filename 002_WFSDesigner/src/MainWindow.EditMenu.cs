/*
 * Implements the Edit, Project and File menu commands of the main window as WPF routed-command
 * handler pairs. Each CanExecute handler decides availability from the selected tab's Tag (a
 * ProjectXomlFile designer tab or a ProjectCodeFile code tab), the property grid's selected
 * object, and designer services fetched from model.WorkflowCore. The matching Execute handler then
 * either invokes a standard command through the designer's IMenuCommandService or calls the hosted
 * code editor's SyntaxEditor view. Snippet handlers serialize a selected activity and its picture
 * into the snippets XML file at Globals.SnippetsFilePath and refresh the toolbox, or deserialize a
 * stored snippet back into a composite activity. The global-properties handler removes and creates
 * properties on the project's root workflow type. Execute handlers mostly dereference
 * tabControlEdit, propertyGrid and the model without their own null checks, so they depend on
 * their CanExecute guards having run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Forms.Integration;
using System.Collections.ObjectModel;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Activities;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Workflow.ComponentModel.Compiler;
using Microsoft.Win32;
using WFSDesigner.Properties;
using System.Drawing;
using System.Workflow.Runtime;
using Obrotro.WorkflowStudio.CustomActivities;
using WFDesignerControls;
using System.Media;
using System.ServiceModel;
using WFSDesignerLibrary;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using Obrotro.WorkflowStudio.Helpers;
using System.Reflection;
using Obrotro.WorkflowStudio.User;
using DAL;
using UIHelper;
using ActiproSoftware.SyntaxEditor.Addons.DotNet;
using System.Timers;
using System.Windows.Resources;
using Obrotro.WorkflowStudio.Common;
using System.CodeDom;
using System.Collections.Concurrent;

namespace WFSDesigner
{
    #region ServiceCallback
    public partial class MainWindow : Window, IWorkflowEventClientCallback, IUserInterfaceService
    {
        #region Edit Menu Handler
        /// <summary>
        /// Cuts on the active tab. On a designer tab it forwards to the designer's Cut command,
        /// provided the property grid shows an Activity. On a code tab it cuts the editor
        /// selection. If the selected tab's Tag is neither file type, nothing happens.
        /// </summary>
        private void EditCutCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The 'as' cast yields null when the selected item is not a TabItem, and the whole
            // method then does nothing.
            TabItem item = tabControlEdit.MainTabControl.SelectedItem as TabItem;
            if (item != null)
            {
                if (item.Tag is ProjectXomlFile)
                {
                    if ((propertyGrid.SelectedObject is Activity))
                    {
                        IMenuCommandService commandService = model.WorkflowCore.GetService(typeof(IMenuCommandService)) as IMenuCommandService;
                        if (commandService != null)
                        {
                            // The command is looked up by the standard CommandID, so the actual
                            // cut behavior is whatever the workflow designer registered under
                            // StandardCommands.Cut.
                            MenuCommand command = commandService.FindCommand(StandardCommands.Cut);
                            command.Invoke();
                        }
                    }
                }
                else if (item.Tag is ProjectCodeFile)
                {
                    // Code tabs host a Windows Forms CodeEditorControl inside a WindowsFormsHost.
                    // Both casts assume exactly that layout and throw InvalidCastException if the
                    // tab content differs.
                    WindowsFormsHost host = (WindowsFormsHost)item.Content;
                    CodeEditorControl editor = (CodeEditorControl)host.Child;
                    editor.SyntaxEditor.SelectedView.CutToClipboard();
                }

            }
        }




        /// <summary>
        /// Enables Copy on a designer tab only for a non-root Activity selected in the property
        /// grid. On a code tab it requires a non-empty text selection. For any other tab Tag,
        /// CanExecute keeps its default of false.
        /// </summary>
        private void EditCopyCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The || short-circuits, so MainTabControl is only read once tabControlEdit exists.
            // With no open tab the command stays disabled.
            if (tabControlEdit == null || tabControlEdit.MainTabControl.SelectedItem == null)
            {
                e.CanExecute = false;
                return;
            }
            TabItem item = tabControlEdit.MainTabControl.SelectedItem as TabItem;
            if (item != null)
            {
                if (item.Tag is ProjectXomlFile)
                {
                    if ((propertyGrid != null) && (propertyGrid.SelectedObject != null))
                    {
                        if (propertyGrid.SelectedObject is Activity)
                        {
                            Activity activity = (Activity)propertyGrid.SelectedObject;
                            // A null Parent marks the root workflow activity, which cannot be
                            // copied on its own. Any nested activity, such as a child of a
                            // sequence, has a Parent and enables the command.
                            if (activity.Parent == null)
                            {
                                e.CanExecute = false;
                            }
                            else
                            { 
                                e.CanExecute = true;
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
                else if (item.Tag is ProjectCodeFile)
                {
                    WindowsFormsHost host = (WindowsFormsHost)item.Content;
                    CodeEditorControl editor = (CodeEditorControl)host.Child;
                    // A Length of 0 means only a caret is placed, so there is nothing to copy.
                    if (editor.SyntaxEditor.SelectedView.Selection.Length > 0)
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
        /// Mirrors the Cut handler but invokes StandardCommands.Copy on a designer tab and
        /// CopyToClipboard on a code tab.
        /// </summary>
        private void EditCopyCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            TabItem item = tabControlEdit.MainTabControl.SelectedItem as TabItem;
            if (item != null)
            {
                if (item.Tag is ProjectXomlFile)
                {
                    if ((propertyGrid.SelectedObject is Activity))
                    {
                        IMenuCommandService commandService = model.WorkflowCore.GetService(typeof(IMenuCommandService)) as IMenuCommandService;
                        if (commandService != null)
                        {
                            MenuCommand command = commandService.FindCommand(StandardCommands.Copy);
                            command.Invoke();
                        }
                    }
                }
                else if (item.Tag is ProjectCodeFile)
                {
                    WindowsFormsHost host = (WindowsFormsHost)item.Content;
                    CodeEditorControl editor = (CodeEditorControl)host.Child;
                    editor.SyntaxEditor.SelectedView.CopyToClipboard();
                }

            }
        }
        // This logic check for presence of copied component on clipboard. 
        private void EditPasteCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Paste is disabled when no workflow core is loaded, and whenever WorkflowStopCommand
            // is currently executable. In that second case the designer is not edited while stop
            // is available.
            if (model == null || model.WorkflowCore == null || WorkflowStopCommand.CanExecute(null, this))
            {
                e.CanExecute = false;
                return;
            }
            if (tabControlEdit == null || tabControlEdit.MainTabControl.SelectedItem == null)
            {
                e.CanExecute = false;
                return;
            }
            TabItem item = tabControlEdit.MainTabControl.SelectedItem as TabItem;
            if (item != null)
            {
                if (item.Tag is ProjectXomlFile)
                {
                    if ((propertyGrid != null) && (propertyGrid.SelectedObject != null))
                    {
                        // This check comes first and returns early. An ActivityBase reporting
                        // CanAddChildActivities as false blocks paste even if its designer would
                        // otherwise accept children.
                        if (propertyGrid.SelectedObject is ActivityBase)
                        {
                            ActivityBase actBase = (ActivityBase)propertyGrid.SelectedObject;
                            if (!actBase.CanAddChildActivities)
                            {
                                e.CanExecute = false;
                                return;
                            }
                        }
                        if (propertyGrid.SelectedObject is Activity)
                        {
                            Activity activity = (Activity)propertyGrid.SelectedObject;
                            IDesignerHost service = Model.WorkflowCore.GetService(typeof(IDesignerHost)) as IDesignerHost;
                            if (service != null)
                            {
                                // Only an editable composite designer can receive pasted children.
                                // For a simple activity the 'as' cast gives null and paste stays
                                // disabled.
                                CompositeActivityDesigner designer = service.GetDesigner(activity) as CompositeActivityDesigner;
                                if ((designer != null) && designer.IsEditable)
                                {
                                    // GetFormats(false) lists only the formats stored natively,
                                    // without conversions. CanExecute starts false and becomes
                                    // true only when the designer component format is found.
                                    IDataObject i = Clipboard.GetDataObject();
                                    string[] objectFormats = i.GetFormats(false);
                                    e.CanExecute = false;
                                    foreach (string formatName in objectFormats)
                                    {
                                        if (formatName == "CF_WINOEDESIGNERCOMPONENTSSTATE" /*This format corresponds to WF designer serialized components on clipboard*/)
                                        {
                                            e.CanExecute = true;
                                            break;
                                        }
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

                else if (item.Tag is ProjectCodeFile)
                {
                    // Code tabs always allow paste, whatever the clipboard holds.
                    e.CanExecute = true;
                }
            }
        }
        // This logic simply calls standard .Net paste logic to paste the component. 
        //On clipboard it looks for format of mentioned above.
        private void EditPasteCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            TabItem item = tabControlEdit.MainTabControl.SelectedItem as TabItem;
            if (item != null)
            {

                if (item.Tag is ProjectXomlFile)
                {
                    if ((propertyGrid.SelectedObject is Activity))
                    {
                        IMenuCommandService commandService = model.WorkflowCore.GetService(typeof(IMenuCommandService)) as IMenuCommandService;
                        if (commandService != null)
                        {
                            MenuCommand command = commandService.FindCommand(StandardCommands.Paste);
                            // Only the designer paste is wrapped. An exception raised while
                            // pasting components is shown in a message box instead of propagating
                            // out of the command.
                            try
                            {
                                command.Invoke();
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                        }
                    }
                }
                else if (item.Tag is ProjectCodeFile)
                {
                    WindowsFormsHost host = (WindowsFormsHost)item.Content;
                    CodeEditorControl editor = (CodeEditorControl)host.Child;
                    editor.SyntaxEditor.SelectedView.PasteFromClipboard();
                }
            }
        }
        // This logic simply selects the component and switches to delete command provided by .Net out of the box
        private void EditDeleteCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Uses the same rules as Copy for designer tabs, so the root activity can never be
            // deleted. Code tabs enable Delete without checking for a text selection, unlike Copy.
            if (tabControlEdit == null || tabControlEdit.MainTabControl.SelectedItem == null)
            {
                e.CanExecute = false;
                return;
            }
            TabItem item = tabControlEdit.MainTabControl.SelectedItem as TabItem;
            if (item != null)
            {
                if (item.Tag is ProjectXomlFile)
                {
                    if ((propertyGrid != null) && (propertyGrid.SelectedObject != null))
                    {
                        if (propertyGrid.SelectedObject is Activity)
                        {
                            Activity activity = (Activity)propertyGrid.SelectedObject;
                            if (activity.Parent == null)
                            {
                                e.CanExecute = false;
                            }
                            else
                            {
                                e.CanExecute = true;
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
                else if (item.Tag is ProjectCodeFile)
                {
                    WindowsFormsHost host = (WindowsFormsHost)item.Content;
                    CodeEditorControl editor = (CodeEditorControl)host.Child;
                    e.CanExecute = true;
                }
            }
        }
        /// <summary>
        /// Mirrors Cut and Copy, using StandardCommands.Delete in the designer and the view's
        /// Delete on code tabs.
        /// </summary>
        private void EditDeleteCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            TabItem item = tabControlEdit.MainTabControl.SelectedItem as TabItem;
            if (item != null)
            {
                if (item.Tag is ProjectXomlFile)
                {
                    if ((propertyGrid.SelectedObject is Activity))
                    {
                        IMenuCommandService commandService = model.WorkflowCore.GetService(typeof(IMenuCommandService)) as IMenuCommandService;
                        if (commandService != null)
                        {
                            MenuCommand command = commandService.FindCommand(StandardCommands.Delete);
                            command.Invoke();
                        }
                    }
                }
                else if (item.Tag is ProjectCodeFile)
                {
                    WindowsFormsHost host = (WindowsFormsHost)item.Content;
                    CodeEditorControl editor = (CodeEditorControl)host.Child;
                    editor.SyntaxEditor.SelectedView.Delete();
                }
            }
        }
        //CF This logic checks for if there is an activity selected and then its parent. 
        //If parent is not null then it goes to save as snippet logic
        private void EditSaveAsSnippetCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Starting at false makes every failed check below leave the command disabled. Unlike
            // the clipboard commands, this reads the designer's ISelectionService primary
            // selection, not the property grid.
            e.CanExecute = false;
            if (model != null && model.WorkflowCore != null)
            {
                ISelectionService selectionSvc = model.WorkflowCore.GetService(typeof(ISelectionService)) as ISelectionService;
                if (selectionSvc != null && selectionSvc.PrimarySelection != null)
                {
                    Activity selectedActivity = selectionSvc.PrimarySelection as Activity;
                    if (selectedActivity != null && selectedActivity.Parent != null)
                    {
                        e.CanExecute = true;
                    }
                }
            }
        }
        // This logic extracts the serialized xoml from the activity, and serializes selection in to a drawing image 
        //and passes these to a save as snippet window which updates xml file with icons. 
        private void EditSaveAsSnippetCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            System.Drawing.Bitmap bitmap = null;
            try
            {
                // On first use this creates the snippets file holding only a declaration and an
                // empty Snippets root. That gives the later Load a DocumentElement to append to.
                // The using block disposes the writer, flushing the file before it is reloaded.
                if (!File.Exists(Globals.SnippetsFilePath))
                {
                    using (XmlWriter writer = XmlWriter.Create(Globals.SnippetsFilePath))
                    {
                        XmlDocument xmlDocument = new XmlDocument();
                        XmlHelper.AddDeclaration(xmlDocument, "1.0", "utf-8", null);
                        XmlNode rootNode = XmlHelper.CreateUnappendedNode(xmlDocument, "Snippets");
                        XmlHelper.AppendNode(xmlDocument, null, rootNode);
                        xmlDocument.Save(writer);
                    }
                }

                {
                    ISelectionService selectionSvc = Model.WorkflowCore.GetService(typeof(ISelectionService)) as ISelectionService;
                    if (selectionSvc != null && selectionSvc.PrimarySelection != null)
                    {
                        Activity selectedActivity = selectionSvc.PrimarySelection as Activity;
                        StringBuilder activityXml = new StringBuilder();
                        XmlWriterSettings settings = new XmlWriterSettings();
                        // Fragment conformance writes no XML declaration. The captured markup can
                        // therefore later be set as the InnerXml of the snippet's Xoml element.
                        settings.ConformanceLevel = ConformanceLevel.Fragment;

                        using (XmlWriter writer = XmlWriter.Create(activityXml, settings))
                        {
                            WorkflowMarkupSerializer xmlWrkflSerializer = new WorkflowMarkupSerializer();
                            xmlWrkflSerializer.Serialize(writer, selectedActivity);
                        }

                        // The bitmap from SaveActivityToImage is shown in the dialog and later
                        // stored on the snippet as its Bmp.
                        bitmap = SaveActivityToImage(selectedActivity);

                        {
                            SaveAsSnippetWindow saveAsSnippetWindow = new SaveAsSnippetWindow();
                            saveAsSnippetWindow.Owner = this;
                            saveAsSnippetWindow.SnippetXml = activityXml.ToString();
                            saveAsSnippetWindow.SnippetImage = bitmap;

                            // ShowDialog returns a nullable bool. Only an explicit true saves the
                            // snippet; cancel or close leaves the file untouched.
                            if (saveAsSnippetWindow.ShowDialog() == true)
                            {
                                // The file is reloaded here so the new snippet is appended to its
                                // current contents. A null XmlResolver stops external DTDs and
                                // entities from being resolved during Load.
                                XmlDocument snippetsXmlSerialized = new XmlDocument();
                                snippetsXmlSerialized.XmlResolver = null;
                                snippetsXmlSerialized.Load(Globals.SnippetsFilePath);
                                CustomActivity.Snippet snippet = new CustomActivity.Snippet();
                                // Each saved snippet gets a fresh GUID, so two snippets with the
                                // same name stay separate entries.
                                snippet.Id = Guid.NewGuid().ToString();
                                snippet.Name = saveAsSnippetWindow.tbName.Text;
                                snippet.Description = saveAsSnippetWindow.tbDescription.Text;
                                snippet.Bmp = bitmap;
                                snippet.Xoml = snippetsXmlSerialized.CreateElement("Xoml");
                                // The markup is read back from the dialog's SnippetXml, not from
                                // activityXml, so the dialog's value is what gets stored.
                                snippet.Xoml.InnerXml = saveAsSnippetWindow.SnippetXml;

                                StringWriter sw = new StringWriter();
                                XmlSerializer serializer = new XmlSerializer(typeof(CustomActivity.Snippet));
                                XmlFragmentWriter fw = new XmlFragmentWriter(sw);
                                serializer.Serialize(fw, snippet);

                                // The serialized Snippet text is parsed into a fragment owned by
                                // snippetsXmlSerialized. Nodes must belong to the document they
                                // are appended to.
                                XmlDocumentFragment xmlDocFrag = snippetsXmlSerialized.CreateDocumentFragment();
                                xmlDocFrag.InnerXml = sw.ToString();
                                snippetsXmlSerialized.DocumentElement.AppendChild(xmlDocFrag);
                                snippetsXmlSerialized.Save(Globals.SnippetsFilePath);

                                // The 'as' cast targets the concrete ToolboxService. With any
                                // other IToolboxService the snippet is still saved to the file,
                                // but the toolbox is not updated.
                                WFDesignerControls.ToolboxService toolboxService = Model.WorkflowCore.GetService(typeof(IToolboxService)) as WFDesignerControls.ToolboxService;
                                if (toolboxService != null)
                                {
                                    Assembly a = Assembly.GetAssembly(typeof(CustomActivity.Snippet));
                                    WFDesignerControls.SelfHostToolboxItem toolboxItem = null;
                                    // The toolbox item names the SnippetActivity type and the
                                    // assembly that defines Snippet. TreePath files it under the
                                    // snippets category taken from resources.
                                    toolboxItem = new WFDesignerControls.SnippetSelfHostToolboxItem(snippet, typeof(CustomActivity.SnippetActivity).FullName, a.FullName, Model.WorkflowCore);
                                    toolboxItem.TreePath = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.MySnippets;
                                    // AddToolboxItem returns the list the item was placed in. That
                                    // list is sorted in place, and calling UpdateTarget on the
                                    // ItemsSource binding of its tree container makes the tree
                                    // view re-read it.
                                    SelfHostToolboxItemList panel = toolboxService.AddToolboxItem(toolboxItem);
                                    panel.Sort(new SelfHostToolboxItemComparer());
                                    System.Windows.DependencyObject dependencyObject = toolbox.ItemContainerGenerator.ContainerFromItem(panel);
                                    TreeViewItem treeViewItem = dependencyObject as TreeViewItem;
                                    System.Windows.Data.BindingExpression binding = treeViewItem.GetBindingExpression(ItemsControl.ItemsSourceProperty);
                                    binding.UpdateTarget();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures here are only traced with id 8302. Unlike the paste-snippet and
                // manage-snippets handlers, no message box is shown.
                TraceHelper.TraceException(SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Error, ex, 8302);
            }
        }
        /// <summary>
        /// Follows the same guards as Paste, but instead of the clipboard it requires the snippets
        /// file to exist and contain at least one Snippet element. The file is loaded and parsed on
        /// every CanExecute query.
        /// </summary>
        private void EditPasteSnippetCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (model == null || model.WorkflowCore == null || WorkflowStopCommand.CanExecute(null, this))
            {
                e.CanExecute = false;
                return;
            }
            if (tabControlEdit == null || tabControlEdit.MainTabControl.SelectedItem == null)
            {
                e.CanExecute = false;
                return;
            }
            TabItem item = tabControlEdit.MainTabControl.SelectedItem as TabItem;
            if (item != null)
            {
                if (item.Tag is ProjectXomlFile)
                {
                    if ((propertyGrid != null) && (propertyGrid.SelectedObject != null))
                    {
                        if (propertyGrid.SelectedObject is ActivityBase)
                        {
                            ActivityBase actBase = (ActivityBase)propertyGrid.SelectedObject;
                            if (!actBase.CanAddChildActivities)
                            {
                                e.CanExecute = false;
                                return;
                            }
                        }
                        if (propertyGrid.SelectedObject is Activity)
                        {
                            Activity activity = (Activity)propertyGrid.SelectedObject;
                            IDesignerHost service = Model.WorkflowCore.GetService(typeof(IDesignerHost)) as IDesignerHost;
                            if (service != null)
                            {
                                CompositeActivityDesigner designer = service.GetDesigner(activity) as CompositeActivityDesigner;
                                if ((designer != null) && designer.IsEditable)
                                {
                                    if (!File.Exists(Globals.SnippetsFilePath))
                                    {
                                        e.CanExecute = false;
                                        return;
                                    }
                                    XmlDocument snippetsXml = new XmlDocument();
                                    snippetsXml.XmlResolver = null;
                                    snippetsXml.Load(Globals.SnippetsFilePath);
                                    XmlSerializer serializer = new XmlSerializer(typeof(CustomActivity.Snippet));
                                    // "//Snippet" matches Snippet elements at any depth without a
                                    // namespace. An empty Snippets root yields a count of 0 and
                                    // disables the command.
                                    XmlNodeList xmlNodeList = snippetsXml.SelectNodes("//Snippet");
                                    if(xmlNodeList!=null && xmlNodeList.Count>0)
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

                else if (item.Tag is ProjectCodeFile)
                {
                    e.CanExecute = true;
                }
            }
        }
        // This logic shows paste snippet window. Once paste command is invoked the selected snippet is deserialized 
        //using workflow markup serializer and inserted using composite designer, insert activities method.
        private void EditPasteSnippetCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // In Paste mode the dialog only picks a snippet. The chosen snippet is then read
                // from its lbSnippets list after the dialog returns true.
                ManageSnippetsWindow managesnippetWindow = new ManageSnippetsWindow(ManageSnippetsWindowMode.Paste, Model.WorkflowCore);
                managesnippetWindow.Owner = this;
                if (managesnippetWindow.ShowDialog() == true)
                {
                    CustomActivity.Snippet selectedSnippet = managesnippetWindow.lbSnippets.SelectedItem as CustomActivity.Snippet;
                    if (selectedSnippet != null)
                    {
                        ISelectionService selectionSvc = Model.WorkflowCore.GetService(typeof(ISelectionService)) as ISelectionService;
                        if (selectionSvc != null && selectionSvc.PrimarySelection != null)
                        {
                            Activity act = selectionSvc.PrimarySelection as Activity;
                            WorkflowMarkupSerializer xomlSerializer = new WorkflowMarkupSerializer();
                            // The first child of the stored Xoml element is the activity markup
                            // saved by the Save As Snippet command. It is deserialized into a new
                            // Activity instance.
                            Activity pastedAct = xomlSerializer.Deserialize(new XmlNodeReader(selectedSnippet.Xoml.ChildNodes[0])) as Activity;
                            // The snippet is inserted only when the primary selection is a
                            // CompositeActivity. Any other selection makes the command silently do
                            // nothing.
                            if (pastedAct != null && act is CompositeActivity)
                            {
                                IDesignerHost designerHost = Model.WorkflowCore.GetService(typeof(IDesignerHost)) as IDesignerHost;
                                if (designerHost != null)
                                {
                                    ReadOnlyCollection<Activity> actCollection = new ReadOnlyCollection<Activity>(new List<Activity>() { pastedAct });
                                    CompositeActivityDesigner des = designerHost.GetDesigner(act) as CompositeActivityDesigner;
                                    // The single pasted activity is wrapped in a read-only
                                    // collection and passed to InsertActivities. A HitTestInfo on
                                    // the target designer with location Bottom tells the designer
                                    // where to place it.
                                    des.InsertActivities(new HitTestInfo(des, HitTestLocations.Bottom), actCollection);
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Any failure, including a malformed snippet, is traced with id 8316 and reported
                // with the exception message under the snippet-problem text.
                TraceHelper.TraceError(SourceNameConstants.DUI, 8316, ex.Message);
                string message = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.SnippetManagementProblemMsg + System.Environment.NewLine + System.Environment.NewLine + Obrotro.WorkflowStudio.WFSResources.Properties.Resources.MessageColonSpace + ex.Message;
                MessageBox.Show(message, WFSDesigner.Properties.Resources.WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Hand);
            }

        }
        private void EditManageSnippetsCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled, even when no workflow is loaded.
            e.CanExecute = true;
        }

        private void EditManageSnippetsCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                ManageSnippetsWindow managesnippetWindow = new ManageSnippetsWindow(ManageSnippetsWindowMode.Manage, Model.WorkflowCore);
                managesnippetWindow.Owner = this;
                // In Manage mode, confirming the dialog refreshes the My Snippets toolbox list. It
                // uses the same sort-free binding UpdateTarget as after saving a snippet, and only
                // when that list exists.
                if (managesnippetWindow.ShowDialog() == true)
                {
                    WFDesignerControls.ToolboxService toolboxService = Model.WorkflowCore.GetService(typeof(System.Drawing.Design.IToolboxService)) as WFDesignerControls.ToolboxService;
                    if (toolboxService != null)
                    {
                        SelfHostToolboxItemList panel = toolboxService.GetMySnippetsList();
                        if (panel != null)
                        {
                            System.Windows.DependencyObject dependencyObject = toolbox.ItemContainerGenerator.ContainerFromItem(panel);
                            TreeViewItem treeViewItem = dependencyObject as TreeViewItem;
                            System.Windows.Data.BindingExpression binding = treeViewItem.GetBindingExpression(ItemsControl.ItemsSourceProperty);
                            binding.UpdateTarget();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.TraceError(SourceNameConstants.DUI, 8316, ex.Message);
                string message = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.SnippetManagementProblemMsg + System.Environment.NewLine + System.Environment.NewLine + Obrotro.WorkflowStudio.WFSResources.Properties.Resources.MessageColonSpace + ex.Message;
                MessageBox.Show(message, WFSDesigner.Properties.Resources.WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Hand);
            }

        }
        #endregion 

        #region Project Menu Handler



        /// <summary>
        /// Enabled only when a workflow model with a loaded WorkflowCore exists.
        /// </summary>
        private void EditManageGlobalPropertiesCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (model != null && model.WorkflowCore != null)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }
        
        /// <summary>
        /// Applies the dialog's changes to global properties. All properties in the delete list are
        /// removed by name first, then each new one is created on the root workflow type via
        /// MemberCreationService. Because deletions run first, a name present in both lists is
        /// removed before its new definition is created.
        /// </summary>
        private void EditManageGlobalPropertiesCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            ManageGlobalProperties managePropertiesWindow = new ManageGlobalProperties(Model);
            managePropertiesWindow.Owner = this;

            if (managePropertiesWindow.ShowDialog() == true)
            {

                // The wait cursor is cleared in the finally block, so it is reset even when
                // applying a property throws.
                this.Cursor = Cursors.Wait;
                try
                {

                    // remove deleted
                    foreach (GlobalProperty property in managePropertiesWindow.ListGlobalPropertiesToDelete)
                    {
                        this.RemoveProperty(property.Name);
                    }

                    MemberCreationService service = Model.WorkflowCore.GetService(typeof(System.Workflow.ComponentModel.Design.IMemberCreationService)) as MemberCreationService;
                    ITypeProvider typeProvider = Model.WorkflowCore.GetService(typeof(ITypeProvider)) as ITypeProvider;
                    // The root type is looked up as RootNamespace plus "." plus project name. For
                    // example, "Demo.Flows" and "Approval" give "Demo.Flows.Approval".
                    Type dynamicActivityType = typeProvider.GetType(Model.Project.RootNamespace + "." + Model.Project.Name);

                    // Add new ones
                    foreach (GlobalProperty property in managePropertiesWindow.ListGlobalPropertiesToAdd)
                    {
                        List<AttributeInfo> attributes = new List<AttributeInfo>();

                        // if it is Workflow Parameter, add the attribute to be added
                        if (property.IsWorkflowParameter)
                        {
                            // AttributeInfo has no public constructor, so the non-public one is
                            // found by reflection. It takes the attribute type, the argument names
                            // and the argument values as CodeDom expressions.
                            var constructorInfo = typeof(AttributeInfo).GetConstructor(
                                BindingFlags.NonPublic | BindingFlags.Instance,
                                null,
                                new Type[] { typeof(Type), typeof(string[]), typeof(object[]) },
                                null);

                            AttributeInfo attributeInfo = null;
                            // With no default value the WorkflowParameter attribute has no
                            // arguments. Otherwise it gets a named "defaultValue" argument holding
                            // the text as a primitive string expression.
                            if (string.IsNullOrEmpty(property.DefaultParameterValue))
                            {
                                attributeInfo = (AttributeInfo)constructorInfo.Invoke(new object[] { typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.WorkflowParameterAttribute), new string[] { }, new object[] { } });
                            }
                            else
                            {
                                attributeInfo = (AttributeInfo)constructorInfo.Invoke(new object[] { typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.WorkflowParameterAttribute), new string[] { "defaultValue" }, new object[] { new CodePrimitiveExpression(property.DefaultParameterValue) } });
                            }

                            attributes.Add(attributeInfo);
                        }

                        if (property.IsPassword)
                        {
                            var constructorInfo = typeof(AttributeInfo).GetConstructor(
                                BindingFlags.NonPublic | BindingFlags.Instance,
                                null,
                                new Type[] { typeof(Type), typeof(string[]), typeof(object[]) },
                                null);
                            // Password properties get an EditorAttribute whose editor type is
                            // PasswordEditor and whose base type is UITypeEditor. Property grids
                            // pick editors through this attribute.
                            var attributeInfo = (AttributeInfo)constructorInfo.Invoke(new object[] { typeof(System.ComponentModel.EditorAttribute), new string[] { "type", "baseType" }, new object[] { new CodeTypeOfExpression(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.PasswordEditor)), new CodeTypeOfExpression(typeof(UITypeEditor)) } });

                            attributes.Add(attributeInfo);
                        }
                        // The default is passed as source-code text. A string default abc becomes
                        // "abc" in quotes. Other types become a Parse call, so System.Int32 with
                        // default 5 gives System.Int32.Parse("5").
                        string defaultValueToSet = "";
                        if (property.Type == typeof(string))
                        {
                            defaultValueToSet = "\"" + property.DefaultParameterValue + "\"";
                        }
                        else
                        {
                            defaultValueToSet = property.Type.ToString() + ".Parse(\"" + property.DefaultParameterValue + "\")";
                        }
                        service.CreateProperty(dynamicActivityType.FullName, property.Name, property.Type, attributes.ToArray(), dynamicActivityType, defaultValueToSet);
                    }

                }
                catch (Exception ex)
                {
                    // Properties applied before a failure are not undone here. The error is traced
                    // with id 8302 and shown along with the global-property problem text.
                    TraceHelper.TraceException(SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Error, ex, 8302);
                    string message = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.GlobalPropModificationProblemMsg + System.Environment.NewLine + System.Environment.NewLine + Obrotro.WorkflowStudio.WFSResources.Properties.Resources.MessageColonSpace + ex.Message;
                    MessageBox.Show(message, WFSDesigner.Properties.Resources.WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                finally
                {
                    this.Cursor = null;
                }
            }
        }
        #endregion

        #region File Menu Handler
        private void FileNewProjectCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Creating a project is blocked while WorkflowStopCommand can execute.
            e.CanExecute = !WorkflowStopCommand.CanExecute(null, this);
        }

        private void FileNewProjectCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                NewWorkflowProject();
            }
            finally
            {
                // The status bar returns to Ready even if NewWorkflowProject throws. The exception
                // itself still propagates.
                WriteStatusMessage(WFSDesigner.Properties.Resources.Ready);
            }
        }

        private void FileNewProjectFromTemplateCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Uses the same guard as New Project: disabled while WorkflowStopCommand can execute.
            e.CanExecute = !WorkflowStopCommand.CanExecute(null, this);
        }


        private void FileNewProjectFromTemplateCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
        }
        #endregion
    }
    #endregion
}
