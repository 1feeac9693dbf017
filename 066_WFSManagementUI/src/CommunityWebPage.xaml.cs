/*
 * Shows a web page inside a WPF user control by hosting a Windows Forms WebBrowser, and adds two
 * commands to the main window: open the page in an external browser, and refresh it. RefreshView
 * is the entry point. A non-null string argument becomes currentSite. It then rebuilds the command
 * bindings and the Tasks group on mainWindow, and navigates to currentSite. The refresh command
 * calls RefreshView(null), so it reloads the stored site and rebuilds the tasks again. Dispose
 * releases the WebBrowser.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Obrotro.WorkflowStudio.Helpers;
using System.Collections.ObjectModel;
using Microsoft.Win32;
using System.Diagnostics;

namespace WFSManagementUI
{
    /// <summary>
    /// Interaction logic for CommunityWebPage.xaml
    /// </summary>
    public partial class CommunityWebPage : UserControl, IView, IDisposable
    {
        #region Members
        private ObservableCollection<object> menuItems = new ObservableCollection<object>();
        private ObservableCollection<object> helpMenuItems = new ObservableCollection<object>();
        /// <summary>
        /// Rebuilt on each InitializeTasks call from the same items as the Tasks group.
        /// </summary>
        private System.Windows.Controls.ContextMenu _contextMenu;
        private MainWindowClass mainWindow;
        /// <summary>
        /// Set only by RefreshView when it is given data; a refresh with null reuses the value
        /// already held here.
        /// </summary>
        private string currentSite;
        private System.Windows.Forms.WebBrowser webBrowser;

        #endregion

        #region Constructor/Destructor
        public CommunityWebPage(MainWindowClass mainWindow)
        {
            InitializeComponent();
            this.mainWindow = mainWindow;
            this.Loaded += new System.Windows.RoutedEventHandler(CommunityPage_Loaded);
            webBrowser = new System.Windows.Forms.WebBrowser();
            // Stops pages' script errors from raising dialogs inside the control.
            webBrowser.ScriptErrorsSuppressed = true;
            // The WinForms control can appear in the WPF tree only as the child of the
            // WindowsFormsHost.
            this.windowsFormsHost1.Child = webBrowser;
        }
        void CommunityPage_Loaded(object sender, RoutedEventArgs e)
        {    

        }
        #endregion
        #region Command Bindings
       /// <summary>
        /// CanExecute method for launching command
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // The command is always offered; OpenCommandExecute itself checks the URL before
            // acting.
            try
            {
                e.CanExecute = true;          
            }
            catch (Exception ex)
            {
                e.CanExecute = false;
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, ex, EventID.GeneralError);
            }
        }

        /// <summary>
        /// OpenCommandExecute method for launching command
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenCommandExecute(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            try 
            {
                // Uses the address the browser is showing now, which can differ from currentSite
                // after the user follows links.
                if (!String.IsNullOrEmpty(webBrowser.Url.ToString()))
                {
                    // On the .NET Framework, ProcessStartInfo defaults to shell execute, so a URL
                    // given as the file name opens in the default browser.
                    ProcessStartInfo startInfo = new ProcessStartInfo(webBrowser.Url.ToString());
                    Process mProcess;
                    mProcess = System.Diagnostics.Process.Start(startInfo);

                }

            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, ex, EventID.GeneralError);
            }

        }

        /// <summary>
        /// CanExecute method for refresh command
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RefreshCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;         
        }

        /// <summary>
        /// RefreshCommandExecute method for refresh command
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RefreshCommandExecute(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {            
            // Null keeps currentSite unchanged, so this reloads the last site and rebuilds the
            // tasks.
            RefreshView(null);
        }

        #endregion
        #region Private Methods
        private void InitializeTasks()
        {
            // Every RefreshView comes through here, so the earlier groups for this type are
            // cleared and both item lists emptied before new commands are made.
            mainWindow.Actions.Items.ClearGroups(mainWindow.CommandBindings, this.GetType());
            menuItems.Clear();
            helpMenuItems.Clear();

            // New command objects are created on each call and owned by this type; bindings on
            // mainWindow route them to this control's handlers.
            RoutedUICommand openInBrowser = new RoutedUICommand(Properties.Resources.OpenInBrowser, "OpenCommand", this.GetType());
            RoutedUICommand refresh = new RoutedUICommand(Properties.Resources.Refresh, "RefreshCommand", this.GetType());

            mainWindow.CommandBindings.Add(new CommandBinding(openInBrowser, OpenCommandExecute, OpenCommandCanExecute));
            mainWindow.CommandBindings.Add(new CommandBinding(refresh, RefreshCommandExecute, RefreshCommandCanExecute));

            MenuItem openInBrowserMenuItem = TaskHelpers.CreateNewMenuItemHelper(openInBrowser, "Images/OpenInBrowser.ico","");
            menuItems.Add(openInBrowserMenuItem);            
            MenuItem refreshMenuItem = TaskHelpers.CreateNewMenuItemHelper(refresh, "Images/Refresh.ico","");
            menuItems.Add(refreshMenuItem);
            // Both menu items go into one group, titled with the Tasks resource text.
            mainWindow.Actions.Items.CreateGroup(Properties.Resources.Tasks, Properties.Resources.Tasks, menuItems);

            _contextMenu = new System.Windows.Controls.ContextMenu();
            TaskHelpers.PopulateContextMenu(_contextMenu, menuItems, 0);
        }     
        #endregion

        #region IView Members

        public void Activate()
        {
            
        }

        public void Deactivate()
        {
          
        }

        /// <summary>
        /// delete the view
        /// </summary>
        public void Delete()
        {
                   
        }

        /// <summary>
        /// Refresh the view
        /// </summary>
        /// <param name="data"></param>
        public void RefreshView(object data)
        {
            // Data must be a string; any other type throws InvalidCastException here, outside the
            // try below.
            if (data != null)
                currentSite = (string)data;
            InitializeTasks();
            try
            {
                // A null, empty or relative currentSite makes the Uri constructor throw; the
                // exception is traced and the page stays as it was.
                webBrowser.Navigate(new Uri(currentSite));
            }
            catch(Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, ex, EventID.GeneralError);

            }
        }

        public string Title
        {
            get
            {
                // The title is kept in TitleLabel's Content, so setting it changes the header
                // shown.
                return (string)TitleLabel.Content;
            }
            set
            {
                TitleLabel.Content = value;
            }
        }
        #endregion

        #region IDisposable Implementation

        public void Dispose()
        {        
            Dispose(true);
            // The usual dispose pattern: subclasses override Dispose(bool) to release their own
            // resources.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // The browser is released only on an explicit Dispose() call, not from a finalizer.
            if (disposing)
            {
                this.webBrowser.Dispose();  
            }
        }
        #endregion

      
    }
}
