/*
 * Implements the WPF command handlers of the main window for the toolbox's activity and snippet
 * items, the docked panes and the help file. Each command has a CanExecute handler that enables it
 * only when the model, its workflow core and, where needed, a suitable toolbox selection exist,
 * and an Execute handler that does the work. Snippet handlers keep a local XML snippets file in
 * step with the toolbox service's item lists and then refresh the matching tree-view branch. Pane
 * handlers show or hide grid rows, columns and left-hand tabs, remembering sizes in fields so a
 * hidden pane comes back at its last size. A "KeyBinding" parameter makes a pane handler flip the
 * current toggle state instead of following it.
 */
using System;
using System.ComponentModel.Design;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Xml;
using System.Xml.Serialization;
using Obrotro.WorkflowStudio.Common;
using static Obrotro.WorkflowStudio.CustomActivities.CustomActivity;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.WFSResources.Properties;
using Microsoft.Win32;
using WFDesignerControls;
using WFSDesignerLibrary;
using IToolboxService = System.Drawing.Design.IToolboxService;

namespace WFSDesigner
{
    public partial class MainWindow : Window
    {
        private void ToggleHighlightSelectedOutputDataBindingConnectorsCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Highlighting needs a design surface as well as the workflow core, so the check goes
            // one level deeper than the snippet commands.
            if ((Model != null) && (Model.WorkflowCore != null) && (Model.WorkflowCore.DesignSurface != null))
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void ToggleHighlightSelectedOutputDataBindingConnectorsCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            
        }

        private void ChooseActivitiesCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Adding activities needs the workflow core, because its toolbox service receives the
            // new items.
            if ((model != null) && (model.WorkflowCore != null))
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void ChooseActivitiesCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The dialog collects the chosen entries in ListNewToolBoxItems; nothing is changed
            // unless it returns true.
            ChooseActivitiesWindow chooseActivitiesDialog = new ChooseActivitiesWindow();
            chooseActivitiesDialog.Owner = this;
            chooseActivitiesDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;            

            if ((bool)chooseActivitiesDialog.ShowDialog())
            {
                //update config
                var config = Globals.LocalConfiguration;
                // The defaults section holds the toolbox entries kept across sessions; if the cast
                // fails, pdcs is null and neither the configuration nor the toolbox is changed.
                var pdcs = config.GetSection("ProjectSettings/Defaults") as ProjectDefaultsConfigurationSection;

                try
                {
                    // This first save, forced for all sections, happens before any entry is added,
                    // so a failure here loses nothing chosen in the dialog.
                    config.Save(ConfigurationSaveMode.Minimal, true);
                }
                catch   // Save() can fail on some machines; recover by reinitializing the configuration.
                {
                    Globals.InitializeConfig();
                    config = Globals.LocalConfiguration;
                    // After reinitializing, the section is fetched again from the new
                    // configuration object so the entries below go into the object that is then
                    // saved.
                    pdcs = config.GetSection("ProjectSettings/Defaults") as ProjectDefaultsConfigurationSection;
                }


                if (pdcs != null)
                {
                    var svc = Model.WorkflowCore.GetService(typeof(IToolboxService)) as ToolboxService;
                    // Each chosen entry goes both into the configuration section and, when the
                    // toolbox service is available, into the live toolbox.
                    foreach (ToolBoxItemConfigurationElement element in chooseActivitiesDialog.ListNewToolBoxItems)
                    {
                        pdcs.ToolBoxItems.Add(element);

                        //update toolbox
                        if (svc != null)
                        {
                            SelfHostToolboxItem item = new SelfHostToolboxItem(element.Name, element.AssemblyName, Model.WorkflowCore);
                            item.TreePath = element.ToolBoxPath;
                            var tbil = svc.AddToolboxItem(item);
                            // AddToolboxItem returns the list the item was placed in, and only
                            // that list is re-sorted.
                            tbil.Sort(new SelfHostToolboxItemComparer()); 
                        }
                    }
                    try
                    {
                        // The second save writes the added entries; a configuration error is
                        // logged and shown, and the toolbox update below still runs.
                        config.Save();
                    }
                    catch (ConfigurationErrorsException ex)
                    {
                        TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, ex, 8307);
                        System.Windows.MessageBox.Show(ex.Message, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    if (svc != null)
                    {
                        svc.Refresh();
                        // Setting ItemsSource to null and back makes the tree view rebuild its
                        // items from the refreshed service.
                        var listcopy = toolbox.ItemsSource;
                        this.toolbox.ItemsSource = null;
                        this.toolbox.ItemsSource = listcopy;
                    }
                }
            }
        }

        private void DeleteSnippetCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if ((model != null) && (model.WorkflowCore != null))
            {
                // Deleting applies only to snippet items, not to plain activity items or to list
                // branches.
                if (toolbox.SelectedItem is SnippetSelfHostToolboxItem)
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

        private void DeleteSnippetCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            MessageBoxResult result = System.Windows.MessageBox.Show(Properties.Resources.SnippetDeleteConfirmation, Properties.Resources.WorkflowStudio, MessageBoxButton.YesNo, MessageBoxImage.Question);

            // Any answer except Yes leaves both the file and the toolbox unchanged.
            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            SnippetSelfHostToolboxItem snippetToolboxItem = toolbox.SelectedItem as SnippetSelfHostToolboxItem;
            if (snippetToolboxItem != null)
            {
                Snippet snippetToDelete = snippetToolboxItem.Snippet;

                // An empty snippets file is made first, so the Load below does not fail on first use.
                CreateSnippetsFileIfMissing();
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(Globals.SnippetsFilePath);
                XmlSerializer snippetSerializer = new XmlSerializer(typeof(Snippet));
                // Snippets are matched by Id after deserializing each node, not by their position
                // or name in the file.
                XmlNodeList snippets = xmlDoc.SelectNodes("//Snippet");
                foreach (XmlNode snippetNode in snippets)
                {
                    Snippet curSnippet = snippetSerializer.Deserialize(new XmlNodeReader(snippetNode)) as Snippet;
                    if (curSnippet != null && snippetToDelete.Id == curSnippet.Id)
                    {
                        // The file is saved at once, before the toolbox is updated, so the stored
                        // list no longer has the snippet even if the toolbox update fails.
                        xmlDoc.DocumentElement.RemoveChild(snippetNode);
                        xmlDoc.Save(Globals.SnippetsFilePath);
                        var svc = Model.WorkflowCore.GetService(typeof(IToolboxService)) as ToolboxService;  
                        if (svc != null)
                        {
                            // RemoveToolboxItem returns the list the item was in; its tree
                            // container's ItemsSource binding is pushed again so the branch no
                            // longer shows the deleted item.
                            var updatedlist = svc.RemoveToolboxItem(snippetToolboxItem);
                            if (updatedlist != null)
                            {
                                DependencyObject dp = toolbox.ItemContainerGenerator.ContainerFromItem(updatedlist);
                                TreeViewItem item = dp as TreeViewItem;
                                var be = item.GetBindingExpression(ItemsControl.ItemsSourceProperty);
                                be.UpdateTarget();
                            }
                        }                                             
                        // Only the first node whose Id matches is removed; the loop stops here.
                        break;
                    }
                }
            }
        }

        private void ExportSnippetCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if ((model != null) && (model.WorkflowCore != null))
            {
                // Export, like delete and preview, needs a single snippet item selected in the
                // toolbox.
                if (toolbox.SelectedItem is SnippetSelfHostToolboxItem)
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

        /// <summary>
        /// Creates an empty snippets file with just a root element when none exists yet.
        /// </summary>
        private static void CreateSnippetsFileIfMissing()
        {
            // An existing file is left untouched; only a missing one is created.
            if (!File.Exists(Globals.SnippetsFilePath))
            {
                using (XmlWriter xw = XmlWriter.Create(Globals.SnippetsFilePath))
                {
                    XmlDocument xd = new XmlDocument();
                    xd.AddDeclaration("1.0", "utf-8", null);
                    // The root element's name comes from the Snippets resource string, the same
                    // root that export writes, so exported files share the local file's layout.
                    XmlNode rootNode = xd.CreateUnappendedNode(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.Snippets);
                    xd.AppendNode(null, rootNode);
                    xd.Save(xw);
                }
            }
        }

        private void ExportSnippetCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            SaveFileDialog exportSnippetDialog = new SaveFileDialog();
            exportSnippetDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            exportSnippetDialog.Filter = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.SnippetsFileFilter;
            
            // If the dialog is cancelled nothing is written; if no snippet is selected, the dialog
            // still shows but no file is saved.
            if ((bool)exportSnippetDialog.ShowDialog())
            {
                XmlDocument xd = new XmlDocument();
                xd.AddDeclaration("1.0", "utf-8", null);
                XmlNode rootNode = xd.CreateUnappendedNode(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.Snippets);
                xd.AppendNode(null, rootNode);

                SnippetSelfHostToolboxItem snippetToolboxItem = toolbox.SelectedItem as SnippetSelfHostToolboxItem;
                if (snippetToolboxItem != null)
                {
                    Snippet curSnippet = snippetToolboxItem.Snippet;

                    StringWriter sw = new StringWriter();
                    XmlSerializer snippetSerializer = new XmlSerializer(typeof(Snippet));
                    // The snippet is serialized to text through the fragment writer, then parsed
                    // as a document fragment so it can go under the root rather than form a second
                    // document.
                    XmlFragmentWriter fw = new XmlFragmentWriter(sw);
                    snippetSerializer.Serialize(fw, curSnippet);

                    
                    XmlDocumentFragment xf = xd.CreateDocumentFragment();
                    xf.InnerXml = sw.ToString();
                    xd.DocumentElement.AppendChild(xf);
                    // The exported file holds exactly one snippet, wrapped in the same root
                    // element as the local snippets file.
                    xd.Save(exportSnippetDialog.FileName);
                }
            }
        }


        private void ImportSnippetCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if ((model != null) && (model.WorkflowCore != null))
            {
                // Import is allowed only when the selected toolbox branch is the list whose name
                // equals the MySnippets resource, the list imported snippets are added to.
                if (toolbox.SelectedItem is SelfHostToolboxItemList)
                {
                    SelfHostToolboxItemList tlist = toolbox.SelectedItem as SelfHostToolboxItemList;
                    if (tlist.Name == Obrotro.WorkflowStudio.WFSResources.Properties.Resources.MySnippets)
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

        private void ImportSnippetCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            OpenFileDialog openSnippetDialog = new OpenFileDialog();
            openSnippetDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            openSnippetDialog.Filter = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.SnippetsFileFilter;
            

            if ((bool)openSnippetDialog.ShowDialog())
            {
                try
                {
                    // An empty snippets file is made first, so the Load below does not fail on first use.
                    CreateSnippetsFileIfMissing();
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(Globals.SnippetsFilePath);
                    XmlSerializer snippetSerializer = new XmlSerializer(typeof(Snippet));

                    XmlDocument xdoc = new XmlDocument();
                    // With no resolver, loading the chosen file does not fetch external resources
                    // it refers to, such as DTDs or entities.
                    xdoc.XmlResolver = null;
                    xdoc.Load(openSnippetDialog.FileName);
                    // Every Snippet element in the chosen file is taken, at any depth, so one file
                    // may add several snippets.
                    XmlNodeList snippets = xdoc.SelectNodes("//Snippet");
                    foreach (XmlNode node in snippets)
                    {
                        // ImportNode deep-copies the node into the local document, which is
                        // required before it can be appended there.
                        XmlNode newNode = xmlDoc.ImportNode(node, true);
                        if (newNode != null)
                        {
                            xmlDoc.DocumentElement.AppendChild(newNode);
                            Snippet curSnippet = snippetSerializer.Deserialize(new XmlNodeReader(newNode)) as Snippet;
                            if (curSnippet != null)
                            {
                                var svc = Model.WorkflowCore.GetService(typeof(IToolboxService)) as ToolboxService;  
                                if (svc != null)
                                {
                                    Assembly a = Assembly.GetAssembly(typeof(Snippet));
                                    SnippetSelfHostToolboxItem item = null; 
                                    // Imported snippets get a toolbox item whose type name is
                                    // SnippetActivity and whose assembly is the one that defines
                                    // Snippet.
                                    item = new SnippetSelfHostToolboxItem(curSnippet, typeof(SnippetActivity).FullName, a.FullName, Model.WorkflowCore);
                                    item.TreePath = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.MySnippets;
                                    var tbil = svc.AddToolboxItem(item);
                                    tbil.Sort(new SelfHostToolboxItemComparer());

                                    // The container of the returned list is looked up so that its
                                    // ItemsSource binding can be pushed again, showing the new
                                    // sorted order.
                                    DependencyObject dp = toolbox.ItemContainerGenerator.ContainerFromItem(tbil);
                                    TreeViewItem branch = dp as TreeViewItem;
                                    var be = branch.GetBindingExpression(ItemsControl.ItemsSourceProperty);
                                    be.UpdateTarget();
                                }
                            }
                        }
                    }
                    // The local file is written once, after all nodes are processed; an exception
                    // before this leaves the file as it was, though items already added stay in
                    // the toolbox.
                    xmlDoc.Save(Globals.SnippetsFilePath);
                }
                catch (Exception ex)
                {
                    TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, ex, 8307);
                    // The error text is the import message, a blank line and then the exception's
                    // message formatted through MessageWithTxt.
                    string errorMsg = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.SnippetFileImportErrorMsg + System.Environment.NewLine + System.Environment.NewLine;
                    errorMsg += string.Format(CultureInfo.CurrentCulture, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.MessageWithTxt, ex.Message); 
                    System.Windows.MessageBox.Show(errorMsg, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        private void PreviewSnippetCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if ((model != null) && (model.WorkflowCore != null))
            {
                if (toolbox.SelectedItem is SnippetSelfHostToolboxItem)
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

        private void PreviewSnippetCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            SnippetSelfHostToolboxItem snippetToolboxItem = toolbox.SelectedItem as SnippetSelfHostToolboxItem;
            if (snippetToolboxItem != null)
            {
                TreeViewItem item = null;
                var svc = Model.WorkflowCore.GetService(typeof(IToolboxService)) as ToolboxService;  
                if (svc != null)
                {
                    // The snippet's tree container is found in two steps: first the MySnippets
                    // branch container, then the snippet's container inside it; if either is not
                    // generated, no preview is shown.
                    item = toolbox.ItemContainerGenerator.ContainerFromItem(svc.GetMySnippetsList()) as TreeViewItem;
                    if (item != null)
                    {
                        item = item.ItemContainerGenerator.ContainerFromItem(snippetToolboxItem) as TreeViewItem;
                    }
                }

                if (item != null)
                {
                    // The preview window is made once and reused; registering its name is done
                    // only here because registering the same name twice throws.
                    if (snippetsPreviewWindow == null)
                    {
                        snippetsPreviewWindow = new Window();

                        snippetsPreviewWindow.Name = "SnippetPreviewWindow";
                        // The name is registered in this window's namescope so the storyboard's
                        // target names, resolved by sb.Begin(this), can find the preview window.
                        this.RegisterName(snippetsPreviewWindow.Name, snippetsPreviewWindow); 
                        snippetsPreviewWindow.ShowInTaskbar = false;
                        snippetsPreviewWindow.WindowStyle = WindowStyle.None;
                        // It starts at zero size and hidden; the animation grows it to full size
                        // each time it is shown.
                        snippetsPreviewWindow.Width = 0;
                        snippetsPreviewWindow.Height = 0;
                        snippetsPreviewWindow.Owner = this;
                        snippetsPreviewWindow.Visibility = Visibility.Hidden;
                    }

                    Snippet curSnippet = snippetToolboxItem.Snippet;
                    // The window is the bitmap plus 12 pixels, capped at 300 wide and 400 high;
                    // for example a 200 by 500 bitmap gives 212 by 400.
                    double width = Math.Min(curSnippet.Bmp.Width + 12, 300);
                    double height = Math.Min(curSnippet.Bmp.Height + 12, 400);

                    DoubleAnimation animationHeight = new DoubleAnimation(); 
                    animationHeight.From = 0; 
                    animationHeight.To = height;
                    DoubleAnimation animationWidth = new DoubleAnimation();
                    animationWidth.From = 0; 
                    animationWidth.To = width;

                    Storyboard sb = new Storyboard();
                    sb.Children.Add(animationHeight);
                    sb.Children.Add(animationWidth);

                    // A third animation moves Top so the window can grow upward while its bottom
                    // edge stays fixed.
                    DoubleAnimation animationTop = new DoubleAnimation();
                    sb.Children.Add(animationTop);
                                                
                    // All three animations last 350 milliseconds, so size and position change
                    // together.
                    Duration animationDuration = new Duration(TimeSpan.FromMilliseconds(350)); 
                    animationHeight.Duration = animationDuration; 
                    animationWidth.Duration = animationDuration; 
                    animationTop.Duration = animationDuration; 

                    System.Windows.Media.Animation.Storyboard.SetTargetName(animationHeight, snippetsPreviewWindow.Name);
                    System.Windows.Media.Animation.Storyboard.SetTargetProperty(animationHeight, new PropertyPath(Window.HeightProperty));
                    System.Windows.Media.Animation.Storyboard.SetTargetName(animationWidth, snippetsPreviewWindow.Name);
                    System.Windows.Media.Animation.Storyboard.SetTargetProperty(animationWidth, new PropertyPath(Window.WidthProperty));
                    System.Windows.Media.Animation.Storyboard.SetTargetName(animationTop, snippetsPreviewWindow.Name);
                    System.Windows.Media.Animation.Storyboard.SetTargetProperty(animationTop, new PropertyPath(Window.TopProperty));

                    Image snippetPreviewImage = new Image();
                    snippetPreviewImage.Source = curSnippet.BmpSource;
                    snippetsPreviewWindow.Content = snippetPreviewImage;
                    // The anchor is the item's top-right corner in screen coordinates.
                    System.Windows.Point screenPos = item.PointToScreen(new System.Windows.Point(item.ActualWidth, 0));
                    // If there is room above, the window starts at the item's top and Top falls by
                    // the full height while Height grows, so it opens upward: with Y 600 and
                    // height 400, Top goes from 600 to 200.
                    if (screenPos.Y > height)
                    {
                        snippetsPreviewWindow.Top = screenPos.Y; 
                        animationTop.From = screenPos.Y; 
                        animationTop.To = screenPos.Y - height;
                    }
                    else
                    {
                        // Otherwise it opens downward below the item, and From and To are equal so
                        // Top stays put: with Y 150 and height 400 it sits at 150 plus the item's
                        // height.
                        snippetsPreviewWindow.Top = screenPos.Y + item.ActualHeight;
                        animationTop.From = screenPos.Y + item.ActualHeight; 
                        animationTop.To = screenPos.Y + item.ActualHeight;
                    }
                    snippetsPreviewWindow.Left = screenPos.X;

                    EventHandler windowDeactivated = null;
                    // When the preview loses activation it is hidden and shrunk to zero, so the
                    // next preview animates from zero again.
                    windowDeactivated = (ds, de) =>
                    {
                        snippetsPreviewWindow.Visibility = Visibility.Hidden;
                        snippetsPreviewWindow.Width = 0;
                        snippetsPreviewWindow.Height = 0;
                    };

                    snippetsPreviewWindow.Deactivated += windowDeactivated;

                    snippetsPreviewWindow.Visibility = Visibility.Visible;
                    sb.Begin(this);
                }
            }
        }

        private void ViewProjectWindowCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Showing a single tab is offered only while the left pane itself is checked.
            if (ToggleLeftView.IsChecked)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void ViewProjectWindowCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {

            // With the "KeyBinding" parameter the handler flips the toggle; with any other
            // parameter it follows the toggle's current state. For example, unchecked with
            // "KeyBinding" shows the tab, unchecked with null hides it.
            if ((ToggleProjectView.IsChecked && (string)e.Parameter != "KeyBinding") || (!ToggleProjectView.IsChecked && (string)e.Parameter == "KeyBinding"))
            {
                ToggleProjectView.IsChecked = true;
                tabProject.Visibility = Visibility.Visible;
                tabControlLeft.SelectedItem = tabProject;
                if (!ToggleLeftView.IsChecked)
                {
                    // With a null parameter the left-pane handler follows ToggleLeftView's current
                    // state instead of flipping it.
                    ViewLeftWindowCommand.Execute(null, this);
                }
            }
            else
            {
                ToggleProjectView.IsChecked = false;
                tabProject.Visibility = Visibility.Collapsed;
                var onlyCollapsedTabs = true; 
                // The first tab still visible becomes selected so the tab control does not stay on
                // the collapsed tab.
                foreach (TabItem tabItem in tabControlLeft.Items)
                {
                    if (tabItem.Visibility == Visibility.Visible)
                    {
                        tabControlLeft.SelectedItem = tabItem;
                        onlyCollapsedTabs = false;
                        break; 
                    }
                }

                if (onlyCollapsedTabs && ToggleLeftView.IsChecked)
                {
                    // When no tab is left visible, "KeyBinding" flips the left pane, and since it
                    // is checked here, that closes it.
                    ViewLeftWindowCommand.Execute("KeyBinding", this);
                }   
            }
        }

        private void ViewOutlineWindowCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (ToggleLeftView.IsChecked)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void ViewOutlineWindowCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {

            // Same toggle rule as the project tab, applied to the outline tab.
            if ((ToggleOutlineView.IsChecked && (string)e.Parameter != "KeyBinding") || (!ToggleOutlineView.IsChecked && (string)e.Parameter == "KeyBinding"))
            {
                ToggleOutlineView.IsChecked = true;
                tabWorkflowOutlive.Visibility = Visibility.Visible;
                tabControlLeft.SelectedItem = tabWorkflowOutlive;
                if (!ToggleLeftView.IsChecked)
                {
                    ViewLeftWindowCommand.Execute(null, this);
                }
            }
            else
            {
                ToggleOutlineView.IsChecked = false;
                // Collapsing this tab is followed by the same search for another visible tab, and
                // by closing the left pane when none is left.
                tabWorkflowOutlive.Visibility = Visibility.Collapsed;
                var onlyCollapsedTabs = true;
                foreach (TabItem tabItem in tabControlLeft.Items)
                {
                    if (tabItem.Visibility == Visibility.Visible)
                    {
                        tabControlLeft.SelectedItem = tabItem;
                        onlyCollapsedTabs = false;
                        break;
                    }
                }

                if (onlyCollapsedTabs && ToggleLeftView.IsChecked)
                {
                    ViewLeftWindowCommand.Execute("KeyBinding", this);
                }   
            }
        }

        private void ViewToolboxWindowCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (ToggleLeftView.IsChecked)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void ViewToolboxWindowCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {

            // Same toggle rule, applied to the toolbox tab.
            if ((ToggleToolboxView.IsChecked && (string)e.Parameter != "KeyBinding") || (!ToggleToolboxView.IsChecked && (string)e.Parameter == "KeyBinding"))
            {
                ToggleToolboxView.IsChecked = true;
                tabToolbox.Visibility = Visibility.Visible;
                tabControlLeft.SelectedItem = tabToolbox;
                if (!ToggleLeftView.IsChecked)
                {
                    ViewLeftWindowCommand.Execute(null, this);
                }
            }
            else
            {
                ToggleToolboxView.IsChecked = false;
                // Collapsing the toolbox tab runs the same fallback as the other tabs.
                tabToolbox.Visibility = Visibility.Collapsed;
                var onlyCollapsedTabs = true;
                foreach (TabItem tabItem in tabControlLeft.Items)
                {
                    if (tabItem.Visibility == Visibility.Visible)
                    {
                        tabControlLeft.SelectedItem = tabItem;
                        onlyCollapsedTabs = false;
                        break;
                    }
                }

                if (onlyCollapsedTabs && ToggleLeftView.IsChecked)
                {
                    ViewLeftWindowCommand.Execute("KeyBinding", this);
                }   
            }
        }

        private void ViewLeftWindowCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The left pane can always be toggled; the tab commands depend on it being checked.
            e.CanExecute = true;
        }

        private void ViewLeftWindowCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {

            // Same toggle rule as the tab commands: "KeyBinding" flips the current state, any
            // other parameter follows ToggleLeftView.
            if ((ToggleLeftView.IsChecked && (string)e.Parameter != "KeyBinding") || (!ToggleLeftView.IsChecked && (string)e.Parameter == "KeyBinding"))
            {
                // IsChecked is set before the toolbox command below runs, so that handler sees the
                // pane as open and does not call back into this one.
                ToggleLeftView.IsChecked = true;

                LayoutRootLeftGridSplitterCol.Width = GridLength.Auto;

                // The column gets back the width saved when the pane was last hidden.
                LayoutRootLeftCol.Width = leftPanePreviousWidth;

                var onlyCollapsedTabs = true;
                foreach (TabItem tabItem in tabControlLeft.Items)
                {
                    if (tabItem.Visibility == Visibility.Visible)
                    {
                        onlyCollapsedTabs = false;
                        break;
                    }
                }

                if (onlyCollapsedTabs)
                {
                    // Opening the pane with every tab collapsed flips the toolbox toggle, which
                    // shows the toolbox tab when that toggle is unchecked, so the pane is not
                    // empty.
                    ViewToolboxWindowCommand.Execute("KeyBinding", this);
                }   
            }
            else
            {
                ToggleLeftView.IsChecked = false;

                LayoutRootLeftGridSplitterCol.Width = new GridLength(0, GridUnitType.Pixel);

                // The width is saved before the column is zeroed; in the other order the saved
                // width would be zero and the pane would reopen with no width.
                leftPanePreviousWidth = LayoutRootLeftCol.Width;
                LayoutRootLeftCol.Width = new GridLength(0, GridUnitType.Pixel);
            }
        }


        private void ViewBottomWindowCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ViewBottomWindowCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Same toggle rule, applied to the logging row at the bottom.
            if ((ToggleBottomView.IsChecked && (string)e.Parameter != "KeyBinding") || (!ToggleBottomView.IsChecked && (string)e.Parameter == "KeyBinding"))
            {
                ToggleBottomView.IsChecked = true;

                LoggingSplitterRow.Height = GridLength.Auto;

                LoggingRow.Height = logPanePreviousHeight;
            }
            else
            {
                ToggleBottomView.IsChecked = false;

                LoggingSplitterRow.Height = new GridLength(0, GridUnitType.Pixel);

                // The height is saved before the row is zeroed, so showing the pane again restores
                // it.
                logPanePreviousHeight = LoggingRow.Height;
                LoggingRow.Height = new GridLength(0, GridUnitType.Pixel);
            }
        }

        private void ViewRightWindowCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ViewRightWindowCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Same toggle rule, applied to the right-hand column.
            if ((ToggleRightView.IsChecked && (string)e.Parameter != "KeyBinding") || (!ToggleRightView.IsChecked && (string)e.Parameter == "KeyBinding"))
            {
                ToggleRightView.IsChecked = true;

                LayoutRootRightGridSplitterCol.Width = GridLength.Auto;

                LayoutRootRightCol.Width = rightPanePreviousWidth;
            }
            else
            {
                ToggleRightView.IsChecked = false;

                LayoutRootRightGridSplitterCol.Width = new GridLength(0, GridUnitType.Pixel);

                // The width is saved before zeroing, so showing the pane again restores it.
                rightPanePreviousWidth = LayoutRootRightCol.Width;
                LayoutRootRightCol.Width = new GridLength(0, GridUnitType.Pixel);
            }
        }

        private void ViewCommandsPaneCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ViewCommandsPaneCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Same toggle rule; here the toggle controls whether command items appear in the
            // property grid and in the menu service.
            if ((ToggleCommandsPane.IsChecked && (string)e.Parameter != "KeyBinding") || (!ToggleCommandsPane.IsChecked && (string)e.Parameter == "KeyBinding"))
            {
                ToggleCommandsPane.IsChecked = true;
                propertyGrid.CommandsVisibleIfAvailable = true;
                // The menu service is looked up only when a workflow core exists; without one only
                // the property grid setting changes.
                var ms = ((Model != null) && (Model.WorkflowCore != null)) ? Model.WorkflowCore.GetService(typeof(IMenuCommandService)) as WorkflowMenuCommandService : null;
                if (ms != null)
                {
                    ms.ShowActionsMenuItems = true;
                    ms.ShowGeneralMenuItems = true;
                }
            }
            else
            {
                ToggleCommandsPane.IsChecked = false;
                propertyGrid.CommandsVisibleIfAvailable = false;
                // Hiding clears the same two menu flags that showing sets.
                var ms = ((Model != null) && (Model.WorkflowCore != null)) ? Model.WorkflowCore.GetService(typeof(IMenuCommandService)) as WorkflowMenuCommandService : null;
                if (ms != null)
                {
                    ms.ShowActionsMenuItems = false;
                    ms.ShowGeneralMenuItems = false;
                }
            }
        }

        private void HelpUserGuideCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void HelpUserGuideCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // The folder comes from the executing assembly's code-base URI.
                String exePath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                String baseLocation = exePath.Remove(0, 6);
                string url = string.Format(CultureInfo.InvariantCulture, "file://{0}/Documentation/Help/UserGuide/default.htm", baseLocation);

                System.Diagnostics.Process p = new System.Diagnostics.Process();
                // The help page URL is started as a process file name, so the shell opens it with
                // the program registered for it.
                p.StartInfo.FileName = url;
                p.Start();
            }
            catch
            {
            }
        }
    }
}
