/*
 * Shows an RSS feed for a community folder in a grid and previews the chosen article in an
 * embedded browser. RefreshView stores the folder and starts a BackgroundWorker; its DoWork builds
 * an XmlParse, which downloads and parses the feed into RssNode objects collected in the shared
 * articles field, and RunWorkerCompleted binds that list to the Xceed grid and sets up its
 * columns. Selecting a row makes OnSelectedItemChanged navigate a hosted WinForms WebBrowser to
 * the article's http or https link, and the Open command passes the browser's current URL to the
 * shell. The browser is created in the Loaded handler, so row selection and Open depend on the
 * page having loaded first. Every refresh also rebuilds the task menu and the grid's context menu
 * through InitializeTasks.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using UIHelper;
using System.Collections.ObjectModel;
using System.Security.Authentication;
using Xceed.Wpf.DataGrid;
using System.ComponentModel;
using System.Xml;
using System.Net;
using System.Xml.Linq;
using Obrotro.WorkflowStudio.Helpers;
using System.IO;
using System.Diagnostics;
using System.Globalization;


namespace WFSManagementUI
{
    /// <summary>
    /// Interaction logic for CommunityRssPage.xaml
    /// </summary>
    public partial class CommunityRssPage : System.Windows.Controls.UserControl, IView, IDisposable
    {
        /// <summary>
        /// A new menu is built and attached to the grid on every refresh, filled from the same
        /// items as the Actions pane group.
        /// </summary>
        private System.Windows.Controls.ContextMenu _contextMenu;
        /// <summary>
        /// One list serves both the Actions pane task group and the grid context menu, so both show
        /// the same Open and Refresh entries.
        /// </summary>
        private ObservableCollection<object> rssMenuItems = new ObservableCollection<object>();
        private ObservableCollection<object> helpMenuItems = new ObservableCollection<object>();
        /// <summary>
        /// Created in RunWorkerCompleted from articles; it is used for the item-property check, the
        /// date sort and the row count there.
        /// </summary>
        private DataGridCollectionView collectionView;
        private BackgroundWorker backgroundWorker;
        private MainWindowClass mainWindow;                              // mainwindow of the product
        private CommunityFolderNode currentFolder;            // The community folder
        /// <summary>
        /// Written by DoWork on the worker thread and read by RunWorkerCompleted on the UI thread;
        /// each run replaces it with a new list.
        /// </summary>
        private List<RssNode> articles;                            // Articles of the feed
        private System.Windows.Forms.WebBrowser webBrowser;            // browser control
        
        public CommunityRssPage(MainWindowClass mainWindow)
        {
            InitializeComponent();
            this.mainWindow = mainWindow;

            // The worker comes from the control's resources rather than being constructed here, so
            // its settings come from the markup; FindResource throws if the key is absent.
            backgroundWorker = (BackgroundWorker)this.FindResource("backgroundWorker");
            this.Loaded += CommunityPage_Loaded;

            // DependencyPropertyDescriptor.AddValueChanged lets the page watch SelectedItem on the
            // inner grid, and OnSelectedItemChanged then drives the preview browser.
            DependencyPropertyDescriptor selectedItemPropertyDescriptor = DependencyPropertyDescriptor.FromProperty (DataGridControl.SelectedItemProperty, typeof(DataGridControl));
            selectedItemPropertyDescriptor.AddValueChanged (GridWrapper.InnerGrid, OnSelectedItemChanged);
        }

        private void CommunityPage_Loaded(object sender, RoutedEventArgs e)
        {
            GridWrapper.DisableGroupingArea();
            GridWrapper.SetCompactMode();
            GridWrapper.InnerGrid.SelectionMode = SelectionMode.Single;

            // Right clicks are caught here so the row under the pointer becomes current before the
            // context menu acts on it.
            this.GridWrapper.InnerGrid.MouseDown += new MouseButtonEventHandler(InnerGrid_MouseDown);

            // WebBrowser is a WinForms control, so it sits in a WindowsFormsHost;
            // ScriptErrorsSuppressed stops script error dialogs from pages in feeds.
            webBrowser = new System.Windows.Forms.WebBrowser();
            webBrowser.ScriptErrorsSuppressed = true;
            windowsFormsHost1.Child = webBrowser;
        }

        #region MouseDown events

        private void InnerGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only the right button matters; left clicks are left to the grid's normal selection.
            if (e.ChangedButton == MouseButton.Right)
            {
                // check where we are -- we are only really interested in the body of the grid (right click in the headers not interesting)
                DataRow hit = GridWrapper.IsRowHitTest();

                if (hit != null)
                {
                    // Change the current item to the item which registered the right mouse click
                    GridWrapper.InnerGrid.CurrentItem = ((FrameworkElement)hit).DataContext;

                    // make sure that the context menu has fully opened before continuing
                    WPFHelpers.DoEvents();
                }

                // place the focus on the grid after the current item as been changed
                GridWrapper.InnerGrid.Focus();
            }
        }

        #endregion

        #region WebBrowser events
        
        /// <summary>
        /// Load the selected article
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnSelectedItemChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when the selection is cleared, which the check below handles.
            RssNode nextArticle = (RssNode)GridWrapper.InnerGrid.SelectedItem;

            if (nextArticle != null)
            {
                Uri articleUri;
                // Only absolute http or https links are loaded. A relative link such as "/post/1",
                // or any other scheme, is ignored and the browser keeps its current page.
                if (Uri.TryCreate(nextArticle.Url, UriKind.Absolute, out articleUri) &&
                    (articleUri.Scheme == Uri.UriSchemeHttp || articleUri.Scheme == Uri.UriSchemeHttps))
                {
                    webBrowser.Navigate(articleUri);
                }
            }
        }

        /// <summary>
        /// Setting ReturnValue to false cancels the browser's own right-click menu for the
        /// document.
        /// </summary>
        private void Document_ContextMenuShowing(object sender, System.Windows.Forms.HtmlElementEventArgs e)
        {
            //  Prevent context menu from being launched
            e.ReturnValue = false;
        }

        #endregion
               
        #region OpenCommand
        private void OpenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                e.CanExecute = true;
            }
            catch (Exception ex)
            {
                e.CanExecute = false;
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, ex, EventID.GeneralError);
            }
        }

        private void OpenCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Only an http or https page is handed on, and Process.Start with such a URL opens
                // it in the shell's default browser.
                if (!String.IsNullOrEmpty(webBrowser.Url.ToString()) &&
                    (webBrowser.Url.Scheme == Uri.UriSchemeHttp || webBrowser.Url.Scheme == Uri.UriSchemeHttps))
                {
                    Process.Start(webBrowser.Url.ToString());
                }
            }

            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, ex, EventID.GeneralError);
            }
        }
        #endregion

        #region refresh
        private void RefreshCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void RefreshCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Passing null keeps currentFolder, so Refresh reloads the same feed.
            RefreshView(null);
        }
        #endregion

        #region Task Menu

        /// <summary>
        /// Create the commands
        /// </summary>
        private void InitializeTasks()
        {
            mainWindow.Actions.Items.ClearGroups(mainWindow.CommandBindings, this.GetType());
            rssMenuItems.Clear();
            helpMenuItems.Clear();

            // Both lists are cleared just above, so this branch runs on every call and creates new
            // command objects each time.
            if (rssMenuItems.Count == 0)
            {
                RoutedUICommand OpenCommand = new RoutedUICommand(WFSManagementUI.Properties.Resources.OpenInBrowser, "OpenCommand", this.GetType());
                RoutedUICommand RefreshCommand = new RoutedUICommand(WFSManagementUI.Properties.Resources.Refresh, "RefreshCommand", this.GetType());

                MenuItem openRssEntries = TaskHelpers.CreateNewMenuItemHelper(OpenCommand, "Images/OpenInBrowser.ico", "");
                rssMenuItems.Add(openRssEntries);

                MenuItem refreshMenuItem = TaskHelpers.CreateNewMenuItemHelper(RefreshCommand, "Images/Refresh.ico", "");
                rssMenuItems.Add(refreshMenuItem);
                // F5 on this page triggers the same Refresh command as the menu entry.
                this.InputBindings.Add(new KeyBinding(RefreshCommand, new KeyGesture(System.Windows.Input.Key.F5)));

                // The bindings sit on the main window so that menu items in the Actions pane,
                // outside this control, reach the handlers here.
                mainWindow.CommandBindings.Add(new CommandBinding(OpenCommand, OpenCommandExecute, OpenCommandCanExecute));
                mainWindow.CommandBindings.Add(new CommandBinding(RefreshCommand, RefreshCommandExecute, RefreshCommandCanExecute));
            }

            mainWindow.Actions.Items.CreateGroup(WFSManagementUI.Properties.Resources.Tasks, WFSManagementUI.Properties.Resources.Tasks, rssMenuItems);
                        
            _contextMenu = new System.Windows.Controls.ContextMenu();
            TaskHelpers.PopulateContextMenu(_contextMenu, rssMenuItems, 0);
            GridWrapper.InnerGrid.ContextMenu = _contextMenu;
        }

        #endregion

        #region backgroundWorker events

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            TraceHelper.TraceEnter(SourceNameConstants.MUI);
            // ReportProgress raises ProgressChanged on the UI thread, which shows the loading text
            // before the network call blocks; this needs the worker to have WorkerReportsProgress
            // enabled.
            backgroundWorker.ReportProgress(0);

            CommunityFolderNode node = (CommunityFolderNode)e.Argument;
            // The list is assigned before the feed is fetched, so if building the Uri throws, the
            // completion handler still sees an empty list and not the previous feed.
            articles = new System.Collections.Generic.List<RssNode>();
            
            // Site must be an absolute URI string. XmlParse traces and swallows download and parse
            // errors, so a failed fetch gives zero articles rather than an exception.
            XmlParse feed = new XmlParse(new Uri(node.Site));
            foreach (var entry in feed.FeedContents)
            {
                articles.Add(entry);
            }
            
            TraceHelper.TraceExit(SourceNameConstants.MUI);
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (articles != null)
                {
                    collectionView = new DataGridCollectionView(articles);
                    // The grid gets the list only when the view exposes item properties; otherwise
                    // it is left empty.
                    if (collectionView.ItemProperties.Count > 0)
                    {
                        GridWrapper.ItemsSource = articles;
                    }
                    else
                    {
                        GridWrapper.ItemsSource = null;
                    }
                    // Column keys are the RssNode property names. Only Title and the date column
                    // stay visible, and Summary is also kept out of the column chooser.
                    GridWrapper.InnerGrid.Columns["Title"].IsMainColumn = true;
                    GridWrapper.InnerGrid.Columns["Author"].Visible = false;
                    GridWrapper.InnerGrid.Columns["Url"].Visible = false;
                    GridWrapper.InnerGrid.Columns["Summary"].Visible = false;
                    GridWrapper.InnerGrid.Columns["Posted"].Visible = false;
                    GridWrapper.InnerGrid.Columns["Summary"].ShowInColumnChooser = false;
                    GridWrapper.InnerGrid.Columns["Title"].Width = 400;
                    GridWrapper.InnerGrid.Columns["PostedDate"].Width = 200;
                    GridWrapper.InnerGrid.Columns["PostedDate"].Title = WFSManagementUI.Properties.Resources.DatePosted;
                    // Orders the collection view newest first; PostedDate has no time part, so
                    // articles from the same day compare equal.
                    collectionView.SortDescriptions.Add(new SortDescription("PostedDate", System.ComponentModel.ListSortDirection.Descending));
                }
                else
                {
                    GridWrapper.ItemsSource = null;
                }
                GridWrapper.HideProgress();
                // Selecting index 0 fires OnSelectedItemChanged, so the first listed article loads
                // in the browser without a click; HideSelection false keeps that row highlighted.
                if (collectionView.Count > 0)
                {
                    GridWrapper.InnerGrid.HideSelection = false;
                    GridWrapper.InnerGrid.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // Any failure while binding is traced as Critical and not rethrown, leaving the
                // grid as far as it got.
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Critical, ex, EventID.GeneralException);
            }
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The percentage is ignored; any report just shows the loading text.
            GridWrapper.ShowProgress(WFSManagementUI.Properties.Resources.Loading); 
        }

        #endregion

        #region IView  Members

        public void Activate()
        {
        }

        public void Deactivate()
        {
        }

        public void Delete()
        {
        }

        public void RefreshView(object data)
        {
            // A null argument keeps the folder from the last call, which is what the Refresh
            // command relies on.
            if (data != null)
            {
                currentFolder = (CommunityFolderNode)data;
            }

            // A refresh during a load is dropped, not queued, because RunWorkerAsync throws
            // InvalidOperationException while the worker is busy.
            if (backgroundWorker.IsBusy)
            {
                return;
            }
            backgroundWorker.RunWorkerAsync(currentFolder);
            // Tasks are rebuilt only when a load actually starts.
            InitializeTasks();

        }

        /// <summary>
        /// View Title
        /// </summary>
        public string Title
        {
            get { return (string)TitleLabel.Content; }
            set { TitleLabel.Content = value; }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// To Dispose
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false nothing is released; the worker and the browser are the only
        /// objects freed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                backgroundWorker.Dispose();
                webBrowser.Dispose();
            }
        }
        #endregion
        
    }

    public class RssTitle
    {
        public string Title { get; set; }
        public string Url { get; set; }
    }

    public class RssNode
    {
        public string Title { get; set; }
        public string Posted { get; set; }
        /// <summary>
        /// Worked out on each read from Posted. The time part is dropped, so a value parsed as
        /// 14:30 on some day becomes midnight of that day. An item with no pubDate has a null
        /// Posted; the Length check then throws, and the result is the same MinValue fallback.
        /// </summary>
        public DateTime PostedDate
        {
            get
            {
                DateTime date = new DateTime();
                try
                {
                    if (Posted.Length > 0)
                    {
                        // This parses with the invariant culture. A format it cannot read throws, is
                        // traced, and falls back to MinValue.
                        DateTime parsedDate = DateTime.Parse(Posted, CultureInfo.InvariantCulture);
                        return parsedDate.Date;
                    }
                }
                catch (Exception ex)
                {
                    TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, ex, EventID.GeneralError);
                }
                return date;
                }
        }

        public string Author { get; set; }
        public string Summary { get; set; }
        public string Url { get; set; }

        /// <summary>
        /// String representation of this object
        /// </summary>
        /// <returns>Title</returns>
        public override string ToString()
        {
            // Returns Title, which is null when the item had no title element.
            return Title;
        }
    }

    /// <summary>
    /// Code that parses the feed.
    /// </summary>
    public class XmlParse
    {
        /// <summary>
        /// Root element of the downloaded document, expected to hold channel and then item
        /// children.
        /// </summary>
        private XElement feed;

        public List<RssNode> FeedContents
        {
            get { return contents; }
        }

        /// <summary>
        /// Starts empty, so FeedContents is never null even when the constructor fails before
        /// ParseFeed runs.
        /// </summary>
        List<RssNode> contents = new List<RssNode>();

        /// <summary>
        /// All of the work happens in the constructor and it blocks until the response is read,
        /// which is why DoWork calls it on the worker thread.
        /// </summary>
        public XmlParse(Uri feedUri)
        {
            try
            {
                WebRequest request;
                HttpWebResponse response;
                System.IO.Stream resStream;
                XmlReader reader;

                request = WebRequest.Create(feedUri);
                // Uses the system proxy and the current user's Windows credentials for the
                // request.
                request.Proxy = WebRequest.DefaultWebProxy;
                request.Credentials = CredentialCache.DefaultCredentials;
                // The cast to HttpWebResponse needs an http or https URI; any other scheme throws
                // here and ends in the catch below.
                using (response = (HttpWebResponse)request.GetResponse())
                using (resStream = response.GetResponseStream())
                using (reader = XmlReader.Create(resStream))
                {
                    // Read moves the reader onto the first node before XElement.Load reads the
                    // root element and its whole subtree.
                    reader.Read();
                    feed = XElement.Load(reader);
                    ParseFeed();
                }
            }
            catch (Exception ex)
            {
                // Every failure ends here: it is traced and swallowed, and FeedContents keeps
                // whatever list it held.
                TraceHelper.TraceException(SourceNameConstants.MUI, TraceEventType.Error, ex, EventID.GeneralError);
            }

        }

        void ParseFeed()
        {
            // The element names have no namespace, so only unprefixed children match; a missing
            // child casts to a null string.
            var rssEntry =
                    from item in feed.Elements("channel").Elements("item")
                    select new RssNode
                    {
                        Author = ((string)(item.Element("creator"))),
                        Posted = (string)item.Element("pubDate"),
                        Url = (string)item.Element("link"),
                        Summary = (string)item.Element("description"),
                        Title = (string)item.Element("title")
                    };

            // ToList runs the query once, so later reads of FeedContents do not walk the XML
            // again.
            contents = rssEntry.ToList();
        }
    }
}
