/*
 * Removes generated members from the workflow's code-beside document, answers the user interface
 * service's queries, filters the toolbox tree as the user types, and writes status text.
 * RemoveProperty reparses the code-beside, collects a property and its matching "<name>Property"
 * field from the workflow's class declaration, and hands them to RemoveCode, which deletes their
 * text and marks the matching project file dirty. Toolbox search is debounced: each text change
 * restarts searchTimer, and StartSearching stops it and runs SearchHelper. The first character
 * typed into an empty box caches expansion states, and clearing the box restores them.
 * WriteStatusMessage pumps the dispatcher so the new text can paint before the caller carries on.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Security;
using System.Security.Cryptography;
using System.IO;
using System.Media;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using Microsoft.Win32;
using System.Workflow.Runtime;
using System.Workflow.ComponentModel;
using System.Configuration;
using System.ComponentModel.Design;
using System.ServiceModel;
using System.ServiceModel.Description;

using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.DotNet;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;

using UIHelper;

using WFDesignerControls;
using WFSDesignerLibrary;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;

using WFSDesigner.Properties;
using TracingHelper = Obrotro.WorkflowStudio.Helpers.TraceHelper;
using SourceConstants = Obrotro.WorkflowStudio.Helpers.SourceNameConstants;

namespace WFSDesigner
{
    public partial class MainWindow : System.Windows.Window, IWorkflowEventClientCallback, Obrotro.WorkflowStudio.Common.IUserInterfaceService
    {
        /// <summary>
        /// Deletes the text of each given node from the code-beside document, but only when
        /// sourceKey equals that document's Filename; any other key leaves everything unchanged.
        /// </summary>
        public void RemoveCode(string sourceKey, System.Collections.Generic.List<AstNode> codeToRemove)
        {
            try
            {
                var codeBesideDocument = Model.WorkflowCore.WorkflowLoader.CodeBesideDocument;

                if (sourceKey == codeBesideDocument.Filename)
                {
                    // Each delete shifts the offsets of text after it, so the nodes are deleted in
                    // the order AstNodeRangeComparer gives rather than the order they were
                    // collected in.
                    codeToRemove.Sort(new AstNodeRangeComparer());
                    foreach (var entryToRemove in codeToRemove)
                    {
                        // The node's TextRange is the range recorded when the document was parsed.
                        codeBesideDocument.DeleteText(DocumentModificationType.Delete, entryToRemove.TextRange);
                    }

                    // mark code beside dirty
                    foreach (ProjectCodeFile projectItem in Model.Project.GetCodeFiles())
                    {
                        // Project items hold paths relative to the project directory, so each one
                        // is combined with that directory before being compared with sourceKey.
                        // The comparison is exact and case-sensitive, so a path written
                        // differently matches nothing and no item is marked dirty.
                        string filePath = System.IO.Path.Combine(Model.Project.ProjectDirectory, projectItem.Path);
                        if (filePath == sourceKey)
                        {
                            projectItem.IsDirty = true;
                            // Only the first matching item is marked.
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are traced with id 8302 and shown to the user, then swallowed, so the
                // caller gets no sign that the removal failed.
                TracingHelper.TraceException(SourceConstants.DUI, TraceEventType.Error, ex, 8302);
                var errMsg = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.SourceCodeModErrorMsg + Environment.NewLine + Environment.NewLine + Obrotro.WorkflowStudio.WFSResources.Properties.Resources.MessageColonSpace + ex.Message;
                MessageBox.Show(errMsg, WFSDesigner.Properties.Resources.WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Removes the property called name, and a single-variable field called name + "Property",
        /// from the class behind the designer's root component, along with their attribute
        /// sections. The code-beside is reparsed first so the AST reflects the current text.
        /// </summary>
        public void RemoveProperty(string name)
        {
            try
            {
                var codeBesideDocument = Model.WorkflowCore.WorkflowLoader.CodeBesideDocument;

                // restart intellisense
                SemanticParserService.Stop();
                // Stopping and starting the semantic parser service restarts it before the fresh
                // parse request.
                SemanticParserService.Start();

                // The request covers the whole document, from offset 0 to its current Length.
                var request = new SemanticParserServiceRequest(300, codeBesideDocument, new TextRange(0, codeBesideDocument.Length), SemanticParseFlags.None, codeBesideDocument.Language, Model.WorkflowCore.ProjectResolver.SourceProjectContent);
                SemanticParserService.Parse(request);
                // Waits at most 60000 ms. The result is not checked, so after a timeout the search
                // runs against whatever declaration the loader returns.
                SemanticParserService.WaitForParse(request.ParseHashKey, 60000); // one minute should be plenty

                // The service is fetched with "as". A missing host therefore surfaces as an
                // exception on the next line, which the catch below reports.
                var designerHost = Model.WorkflowCore.GetService(typeof(IDesignerHost)) as IDesignerHost;
                var workflow = designerHost.RootComponent;
                string sourceKey;
                ClassDeclaration typeNode;
                // The sourceKey produced here is what RemoveCode later compares with the
                // code-beside filename.
                Helpers.GetClassDeclaration(Model.WorkflowCore.WorkflowLoader, workflow, out sourceKey, out typeNode);

                // For a name of "Count" the field searched for is "CountProperty".
                string expectedFieldName = name + "Property";
                var codeToRemove = new System.Collections.Generic.List<AstNode>();
                foreach (AstNode node in typeNode.Members)
                {
                    if (node is PropertyDeclaration)
                    {
                        var propertyDeclaration = (PropertyDeclaration)(node);
                        // The name match is exact and case-sensitive, and every property with that
                        // name is collected.
                        if (propertyDeclaration.Name.Text == name)
                        {
                            codeToRemove.Add(propertyDeclaration);
                            foreach (AstNode attributeSection in (propertyDeclaration).AttributeSections)
                            {
                                // Attribute sections are added as separate nodes so that their
                                // text is deleted too.
                                codeToRemove.Add(attributeSection);
                            }
                        }
                    }
                    if (node is FieldDeclaration)
                    {
                        var fieldDeclaration = (FieldDeclaration)(node);
                        // Only fields that declare exactly one variable are considered. In a
                        // declaration such as "a, CountProperty" the field is left in place.
                        if (fieldDeclaration.Variables.Count == 1)
                        {
                            if (fieldDeclaration.Variables[0] is VariableDeclarator)
                            {
                                var field = (VariableDeclarator)(fieldDeclaration.Variables[0]);
                                // The comparison uses the declarator's DisplayText.
                                if (field.DisplayText == expectedFieldName)
                                {
                                    codeToRemove.Add(fieldDeclaration);
                                    foreach (AstNode attributeSection in (fieldDeclaration).AttributeSections)
                                    {
                                        codeToRemove.Add(attributeSection);
                                    }
                                }
                            }
                        }
                    }
                }
                // Nothing is deleted and no file is marked dirty when no member matched.
                if (codeToRemove.Count > 0)
                {
                    RemoveCode(sourceKey, codeToRemove);
                }
            }
            catch (Exception ex)
            {
                TracingHelper.TraceException(SourceConstants.DUI, TraceEventType.Error, ex, 8302);
                var errMsg = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.SourceCodeModErrorMsg + Environment.NewLine + Environment.NewLine + Obrotro.WorkflowStudio.WFSResources.Properties.Resources.MessageColonSpace + ex.Message;
                MessageBox.Show(errMsg, WFSDesigner.Properties.Resources.WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #region IUserInterfaceService Members

        /// <summary>
        /// The three configuration getters return the shared objects held in Globals.
        /// </summary>
        public System.Configuration.Configuration GetAppConfiguration()
        {
            return Globals.AppConfiguration;
        }

        public System.Configuration.Configuration GetLocalConfiguration()
        {
            return Globals.LocalConfiguration;
        }

        public System.Configuration.Configuration GetRoamingConfiguration()
        {
            return Globals.RoamingConfiguration;
        }

        /// <summary>
        /// Asks the routed paste command with this window as target, so the answer follows the
        /// window's command bindings.
        /// </summary>
        public bool PasteActivityCanExecute()
        {
            return EditPasteCommand.CanExecute(null, this);
        }

        public bool SaveAsSnippetCanExecute()
        {
            return EditSaveAsSnippetCommand.CanExecute(null, this);
        }

        public void SaveAsSnippetExecute()
        {
            EditSaveAsSnippetCommand.Execute(null, this);
        }

        public void AddLogEntryWarning(String message)
        {
            // Warnings are logged with an empty second field and the current local time.
            controller.AddLogEntry(new LogEntry(LogEntry.Status.Warning, String.Empty, message, DateTime.Now));
        }

        public String GetUserSnippetPath()
        {
            return Globals.SnippetsFilePath;
        }

        /// <summary>
        /// There is no application-level snippet path, so callers always receive an empty string.
        /// </summary>
        public String GetAppSnippetPath()
        {
            return String.Empty;
        }

        /// <summary>
        /// ShowProgress and HideProgress have empty bodies, so progress requests have no visible
        /// effect.
        /// </summary>
        public void ShowProgress(String message)
        {
        }

        public void HideProgress()
        {
        }
        #endregion

        #region searching

        /// <summary>
        /// True for null or "", false for whitespace-only text.
        /// </summary>
        public bool IsEmpty(String text)
        {
            return (String.IsNullOrEmpty(text));
        }

        /// <summary>
        /// Every keystroke stops and restarts the timer, so a search runs only once typing pauses
        /// for the timer's interval.
        /// </summary>
        private void SearchText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (searchTimer.IsEnabled) searchTimer.Stop();
            searchTimer.Start();
        }

        private void SearchText_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The states are cached only when the first character goes into an empty box. This
            // saves the layout from before searching, before SearchHelper's ExpandAll can change
            // it.
            if (!String.IsNullOrEmpty(e.Text) && (String.IsNullOrEmpty(SearchText.Text)))
            {
                CacheToolboxItemStates();
            }
        }

        /// <summary>
        /// Walks every nested toolbox list breadth-first and records its container's IsExpanded in
        /// IsExpandedCached. The lookup goes through the toolbox's own generator, which only
        /// creates containers for top-level items. Nested lists get no container here and keep
        /// their old cached value.
        /// </summary>
        private void CacheToolboxItemStates()
        {
            Queue<SelfHostToolboxItemList> listQueue = new Queue<SelfHostToolboxItemList>();
            foreach (var item in Model.ToolboxService.ToolboxItems.Children)
            {
                SelfHostToolboxItemList child = item as SelfHostToolboxItemList;
                if (child != null)
                {
                    listQueue.Enqueue(child);
                }
            }

            while (listQueue.Count > 0)
            {
                SelfHostToolboxItemList item = listQueue.Dequeue();
                foreach (var entry in item.Children)
                {
                    var subList = entry as SelfHostToolboxItemList;
                    if (subList != null)
                    {
                        listQueue.Enqueue(subList);
                    }
                }
                var treeViewItem = toolbox.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                if (treeViewItem != null)
                {
                    item.IsExpandedCached = treeViewItem.IsExpanded;
                }
            }
        }

        /// <summary>
        /// Mirrors CacheToolboxItemStates, writing IsExpandedCached back to each container it can
        /// find, with the same top-level-only lookup.
        /// </summary>
        private void RestoreCachedToolboxItemStates()
        {
            Queue<SelfHostToolboxItemList> listQueue = new Queue<SelfHostToolboxItemList>();
            foreach (var item in Model.ToolboxService.ToolboxItems.Children)
            {
                SelfHostToolboxItemList child = item as SelfHostToolboxItemList;
                if (child != null)
                {
                    listQueue.Enqueue(child);
                }
            }

            while (listQueue.Count > 0)
            {
                SelfHostToolboxItemList item = listQueue.Dequeue();
                foreach (var entry in item.Children)
                {
                    var subList = entry as SelfHostToolboxItemList;
                    if (subList != null)
                    {
                        listQueue.Enqueue(subList);
                    }
                }
                var treeViewItem = toolbox.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                if (treeViewItem != null)
                {
                    treeViewItem.IsExpanded = item.IsExpandedCached;
                }
            }
        }

        private void SearchHelper()
        {
            Queue<SelfHostToolboxItemList> listQueue = new Queue<SelfHostToolboxItemList>();
            // Expanding everything first lets item containers exist for nested lists before they
            // are looked up below.
            WFSManagementUI.TreeViewHelper.ExpandAll(toolbox);
            foreach (var item in Model.ToolboxService.ToolboxItems.Children)
            {
                SelfHostToolboxItemList child = item as SelfHostToolboxItemList;
                if (child != null)
                {
                    listQueue.Enqueue(child);
                }
            }

            while (listQueue.Count > 0)
            {
                SelfHostToolboxItemList item = listQueue.Dequeue();
                foreach (var entry in item.Children)
                {
                    var subList = entry as SelfHostToolboxItemList;
                    if (subList != null)
                    {
                        listQueue.Enqueue(subList);
                    }
                }
                TreeViewItem treeViewItem = null;
                // A list whose parent has a container is found through that parent's generator.
                // Otherwise it is treated as top-level and found through the toolbox's generator.
                TreeViewItem parentTreeViewItem = toolbox.ItemContainerGenerator.ContainerFromItem(item.ParentList) as TreeViewItem;
                if (parentTreeViewItem == null)
                {
                    treeViewItem = toolbox.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                }
                else
                {
                    treeViewItem = parentTreeViewItem.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                }
                if (treeViewItem != null)
                {
                    // The filter is set on the default view of each list container's ItemsSource,
                    // so every list is filtered separately.
                    System.ComponentModel.ICollectionView view = CollectionViewSource.GetDefaultView(treeViewItem.ItemsSource);
                    if (view != null)
                    {
                        // This check does not trim. Text of only spaces therefore sets
                        // SearchCallback, which trims the filter to "" and matches every item.
                        if (String.IsNullOrEmpty(SearchText.Text))
                        {
                            view.Filter = null;
                        }
                        else
                        {
                            view.Filter = SearchCallback;
                        }
                        view.Refresh();

                        // SearchChanged fires once for each list whose view was refreshed, not
                        // once per search.
                        EventHandler n = SearchChanged;
                        if (n != null)
                        {
                            n(this, new EventArgs());
                        }
                    }
                }
            }
            // Clearing the search brings back the cached layout. Otherwise the whole tree is
            // expanded again so matches in every list are shown.
            if (String.IsNullOrEmpty(SearchText.Text))
            {
                RestoreCachedToolboxItemStates();
            }
            else
            {
                WFSManagementUI.TreeViewHelper.ExpandAll(toolbox);
            }
        }

        /// <summary>
        /// Has an empty body.
        /// </summary>
        private void ShowNoItemsMessage()
        {
        }

        /// <summary>
        /// Stops the timer so the search runs once per pause in typing.
        /// </summary>
        private void StartSearching(object sender, EventArgs e)
        {
            searchTimer.Stop();
            SearchHelper();
        }

        /// <summary>
        /// An item matches when its upper-cased name or description contains the trimmed,
        /// upper-cased search text. A list matches when the list itself, any nested list, or any
        /// direct item of one of those lists has a name containing the text, ignoring case. Any
        /// other object is rejected.
        /// </summary>
        private bool SearchCallback(object itemToEvaluate)
        {
            bool recurseResult = false;
            if (itemToEvaluate is SelfHostToolboxItem)
            {
                string filter = SearchText.Text.Trim().ToUpperInvariant();
                var item = itemToEvaluate as SelfHostToolboxItem;
                if ((item.Name.ToUpperInvariant().Contains(filter)) || (item.Description.ToUpperInvariant().Contains(filter)))
                {
                    recurseResult = true;
                }
            }
            else if (itemToEvaluate is SelfHostToolboxItemList)
            {
                var item = itemToEvaluate as SelfHostToolboxItemList;
                var filter = SearchText.Text.Trim().ToUpperInvariant();

                // The stack gives a depth-first walk over the list and every list nested inside
                // it.
                Stack<SelfHostToolboxItemList> stack = new Stack<SelfHostToolboxItemList>();
                stack.Push(item);

                while (stack.Count > 0)
                {
                    var listToCheck = stack.Pop();
                    foreach (var entry in listToCheck.Children)
                    {
                        var subList = entry as SelfHostToolboxItemList;
                        if (subList != null)
                        {
                            stack.Push(subList);
                        }
                    }
                    // For example, a filter of "log" matches a list named "Logging", so the whole
                    // list stays visible.
                    if (listToCheck.Name.IndexOf(filter, StringComparison.InvariantCultureIgnoreCase) >= 0)
                    {
                        return true;
                    }
                    // Only item names are checked here, not descriptions, unlike the item branch
                    // above.
                    foreach (var subitem in listToCheck.ToList())
                    {
                        if (subitem.Name.IndexOf(filter, StringComparison.InvariantCultureIgnoreCase) >= 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return recurseResult;
        }
        #endregion

        #region IUserInterfaceService Members
        /// <summary>
        /// Pumps the dispatcher right after setting the text so the status bar can repaint while
        /// the calling code keeps the UI thread busy.
        /// </summary>
        public void WriteStatusMessage(string message)
        {
            tbStatusText.Text = message;
            DoEvents();
        }

        /// <summary>
        /// Queues ExitFrames at Background priority and then runs a nested message loop. Work at
        /// higher priority, such as rendering, is processed until the background callback ends the
        /// frame. Other handlers can run re-entrantly during this call.
        /// </summary>
        public void DoEvents()
        {
            DispatcherFrame f = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrames), f);
            Dispatcher.PushFrame(f);
        }

        /// <summary>
        /// Setting Continue to false makes the nested PushFrame return. The null return value is
        /// required by DispatcherOperationCallback.
        /// </summary>
        public Object ExitFrames(Object f)
        {
            ((DispatcherFrame)(f)).Continue = false;

            return null;
        }
        #endregion

        #region Status
        /// <summary>
        /// Replaces the status text with the Done resource string.
        /// </summary>
        public void StopStatus()
        {
            tbStatusText.Text = WFSDesigner.Properties.Resources.Done;
        }

        /// <summary>
        /// Handlers are attached through AddHandler and RemoveHandler on StartStatusEvent, so they
        /// follow routed-event rules.
        /// </summary>
        public event RoutedEventHandler StartStatus
        {
            add
            {
                AddHandler(StartStatusEvent, value);
            }
            remove
            {
                RemoveHandler(StartStatusEvent, value);
            }
        }

        /// <summary>
        /// Has an empty body, so StartStatus is never raised from this method.
        /// </summary>
        void RaiseStartStatusEvent()
        {
        }

        /// <summary>
        /// Has an empty body.
        /// </summary>
        public void BeginStatus()
        {
        }
        #endregion

    }
}
