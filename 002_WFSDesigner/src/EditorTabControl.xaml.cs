/*
 * A user control that wraps MainTabControl and adds two buttons found in its template: an overflow
 * button that lists all open tabs and a close button that closes the selected one. OnApplyTemplate
 * must run before either button works, since that is where their click handlers are attached.
 * Picking an entry from the overflow list moves that tab to the front and selects it. Closing may
 * ask to save or may save without asking, and then calls CleanupTabContent so a hosted Windows
 * Forms designer is disposed along with its tab.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using WFSDesigner;
using System;
using WFSDesignerLibrary;
using System.Windows.Forms.Integration;
using UIHelper;
using WFDesignerControls;
using Obrotro.WorkflowStudio.Helpers;

namespace WFSDesigner
{
    /// <summary>
    /// Interaction logic for EditorTabControl.xaml
    /// </summary>
    public partial class EditorTabControl : UserControl
    {
        public EditorTabControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The buttons exist only in the applied template, so they are looked up by name here; if a
        /// name is not found, that button gets no handler and clicking it does nothing.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            Button btnOverflow = WPFHelpers.FindVisualElement(this, "OverflowButton") as Button;
            if (btnOverflow != null)
            {
                btnOverflow.Click += new RoutedEventHandler(OverflowButton_Click);
            };

            Button btnClose = WPFHelpers.FindVisualElement(this, "CloseButton") as Button;
            if (btnClose != null)
            {
                btnClose.Click += new RoutedEventHandler(CloseButton_Click);
            };           
        }
        /// <summary>
        /// Shows the list of all open files
        /// </summary>
        private void OverflowButton_Click(object sender, RoutedEventArgs e)
        {
            // A new menu is built on every click, so it always lists the tabs in their current
            // order.
            ContextMenu fileList = new ContextMenu();

            for (int i = 0; i < MainTabControl.Items.Count; i++)
            {
                TabItem item = (TabItem)MainTabControl.Items[i];
                MenuItem menuItem = new MenuItem();
                menuItem.Header = item.Header;
                // The tab's position is stored when the menu is built, and menuItem_Click relies
                // on it still being valid when an entry is picked.
                menuItem.Tag = i;
                menuItem.Click += new RoutedEventHandler(menuItem_Click);

                fileList.Items.Add(menuItem);
            }
            Button overflowButton = (Button)sender;
            overflowButton.ContextMenu = fileList;
            fileList.IsOpen = true;
        }

        private void menuItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            int TabIndex = (int)mi.Tag;

            TabItem item = (TabItem)MainTabControl.Items[TabIndex];
            // The chosen tab is moved to the front. With tabs A, B, C, picking C (index 2) gives
            // C, A, B with C selected.
            MainTabControl.Items.RemoveAt(TabIndex);
            MainTabControl.Items.Insert(0, item);
            MainTabControl.SelectedIndex = 0;
        }

        /// <summary>
        /// Function that closes open item
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // With no tabs, or with nothing selected (SelectedIndex -1), nothing is closed.
            if (MainTabControl.Items.Count > 0 && (MainTabControl.SelectedIndex >= 0 && MainTabControl.SelectedIndex < MainTabControl.Items.Count))
            {
                // if this is a main window, check if file is saved 
                if (Application.Current.Windows.Count > 0 && Application.Current.Windows[0] is MainWindow)
                {
                    TabItem mustbeclosed = (TabItem)MainTabControl.SelectedItem;
                    // A tab whose Tag is not a ProjectEntry is left open on either branch.
                    ProjectEntry ope = mustbeclosed.Tag as ProjectEntry;
                    if (ope != null)
                    {
                        if (ope.IsDirty)
                        {
                            
                            // Yes is the default button, so pressing Enter saves and then closes.
                            MessageBoxResult rtn = MessageBox.Show(Properties.Resources.SaveFileChanges, Properties.Resources.SaveFile, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Yes);
                            if (rtn == MessageBoxResult.Yes)
                            {
                                // The save command runs with this control as both parameter and
                                // target, before the tab is removed from the control.
                                MainWindow.FileSaveCommand.Execute(this, this);
                                MainTabControl.Items.RemoveAt(MainTabControl.SelectedIndex);
                                // The saved reference is used here because SelectedItem already
                                // points at another tab once the removal is done.
                                CleanupTabContent(mustbeclosed);
                                mustbeclosed = null;
                            }
                            else if (rtn == MessageBoxResult.No)
                            {
                                MainTabControl.Items.RemoveAt(MainTabControl.SelectedIndex);
                                CleanupTabContent(mustbeclosed);
                                mustbeclosed = null;
                            }
                            else if (rtn == MessageBoxResult.Cancel)
                            {
                                // Cancel leaves the tab open and its changes unsaved.
                                return;
                            }
                        }
                        else
                        {
                            MainTabControl.Items.RemoveAt(MainTabControl.SelectedIndex);
                            CleanupTabContent(mustbeclosed);
                            mustbeclosed = null;
                        }
                    }
                }
                else
                {
                    // When the first application window is not MainWindow, closing never asks the
                    // user.
                    TabItem mustbeclosed = (TabItem)MainTabControl.SelectedItem;
                    ProjectEntry ope = mustbeclosed.Tag as ProjectEntry;
                    if (ope != null)
                    {
                        // if this is RO instance, always save since for the user it is RO one 
                        if (ope.IsDirty)
                        {

                            // Dirty entries are saved without asking and then closed.
                            MainWindow.FileSaveCommand.Execute(this, this);
                            MainTabControl.Items.RemoveAt(MainTabControl.SelectedIndex);
                            CleanupTabContent(mustbeclosed);
                            mustbeclosed = null;
                        }
                        else
                        {
                            // for RO simply discard every change since save is performed every time 
                            MainTabControl.Items.RemoveAt(MainTabControl.SelectedIndex);
                            CleanupTabContent(mustbeclosed);
                            mustbeclosed = null;
                        }
                    }
                }
            }
        }
  
        /// <summary>
        /// Cleanup the data from Winforms control
        /// When using Windows Forms control inside the WPF tab control, tab control is not automatically
        /// discarding the content added via code - there can easiy occur the memory leek. This function is here to
        /// provided manual cleanup of data 
        /// </summary>
        /// <param name="currentTab"></param>
        public void CleanupTabContent(TabItem currentTab)
        {
            try
            {
                // Only tabs tagged with a ProjectXomlFile are cleaned up; any other tab content is
                // left as it is.
                if (currentTab.Tag is ProjectXomlFile)
                {
                    WindowsFormsHost fb = currentTab.Content as WindowsFormsHost;
                    if (fb != null)
                    {
                        DesignerViewControl dc = fb.Child as DesignerViewControl;
                        if (dc != null)
                        {
                            // The designer is disposed first and then detached, so the host no
                            // longer holds on to it.
                            dc.Dispose();
                            fb.Child = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are traced and not rethrown, so a failed cleanup does not stop the tab
                // from closing.
                TraceHelper.TraceException(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Error, ex, 8307);                
            }

        }
    }
}
