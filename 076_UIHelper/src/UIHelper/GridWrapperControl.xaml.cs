/*
 * Wraps an Xceed DataGridControl with a title, a search box, a progress panel and an info panel.
 * Typing in the search box restarts a 500 ms DispatcherTimer. When the timer fires, the default
 * collection view of the grid's source gets a predicate that matches text in any property, and an
 * empty result shows a no-items message in the info panel. OnLoaded creates that timer, so the
 * search handler depends on Loaded having run first. Grid layout settings are saved to and loaded
 * from an XML file through XmlSerializer, and hit-test helpers walk up the visual tree under the
 * mouse to find rows.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.ComponentModel;
using System.Windows.Controls;
using System.Workflow.Runtime;
using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Views;
using Xceed.Wpf.DataGrid.Settings;
using Xceed.Wpf.DataGrid.ThemePack;
using UIHelper.Properties;

namespace UIHelper
{
    /// <summary>
    /// Find the WPF Settings for Xceed Datagrid here
    /// http://www.codeproject.com/Articles/150365/How-to-Save-and-Load-WPF-Datagrid-Xceed-s-Toolkit
    /// </summary>
    public partial class GridWrapperControl : UserControl
    {
        /// <summary>
        /// Debounce delay in milliseconds between the last keystroke and the search.
        /// </summary>
        private static readonly int searchTimerInterval = 500;

        /// <summary>
        /// Created once in OnLoaded, then restarted on every text change and stopped on its own
        /// tick, so it behaves as a one-shot timer.
        /// </summary>
        private DispatcherTimer searchTimer;
        /// <summary>
        /// Raised after each filter refresh, whether or not anything matched.
        /// </summary>
        public event EventHandler SearchChanged;

        /// <summary>
        /// Each new value is pushed into the search box by ChangeSearchInfoText.
        /// </summary>
        public static readonly DependencyProperty SearchBoxTextInfoProperty 
            = DependencyProperty.Register("SearchBoxTextInfo", 
            typeof(string), typeof(GridWrapperControl), 
            new FrameworkPropertyMetadata(new PropertyChangedCallback(ChangeSearchInfoText)));

        /// <summary>
        /// Null means ShowNoItemsMessage falls back to the resource text.
        /// </summary>
        private string noItemsMessage = null;

        public GridWrapperControl()
        {
            InitializeComponent();
            // With EditTriggers set to None, no user gesture starts cell editing.
            InnerGrid.EditTriggers = Xceed.Wpf.DataGrid.EditTriggers.None;
            InnerGrid.KeyDown += new KeyEventHandler(InnerGrid_KeyDown);
            InnerGrid.PreviewKeyDown += new KeyEventHandler(InnerGrid_PreviewKeyDown);
        }

        private void InnerGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Marking Ctrl+A handled in the preview phase stops the grid from receiving it, so the
            // select-all shortcut does nothing.
            if (e.Key == Key.A)
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) ||
                        Keyboard.IsKeyDown(Key.RightCtrl))
                    e.Handled = true;
            }
        }

        private void InnerGrid_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private static void ChangeSearchInfoText(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // The callback is registered only for GridWrapperControl, so the as cast matches here.
            GridWrapperControl control = source as GridWrapperControl;
            control.UpdateSearchInfoText((string)e.NewValue);
        }

        private void UpdateSearchInfoText(string newText)
        {
            SearchText.SearchTextBoxInfo = newText;
        }

        private void GridPropChanged(object sender, PropertyChangedEventArgs e)
        {

        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once, and this guard keeps a single timer with a single
            // Tick handler.
            if (searchTimer == null)
            {
                searchTimer = new DispatcherTimer();
                searchTimer.Tick += StartSearching;
                searchTimer.Interval = TimeSpan.FromMilliseconds(searchTimerInterval);
            }

            dataGridControl1.NavigationBehavior = NavigationBehavior.RowOnly;
            this.InnerGrid.HideSelection = false;

            Office2007BlackTheme theme;

            // The view may not be a TableView; in that case none of the styling below is applied.
            TableView tv = dataGridControl1.View as Xceed.Wpf.DataGrid.Views.TableView;

            if (tv != null)
            {
                // A theme is assigned only when none is set, so a theme given elsewhere is kept.
                if (tv.Theme == null)
                    tv.Theme = theme = new Office2007BlackTheme();

                tv.ShowScrollTip = true;

                tv.ShowRowSelectorPane = false;
                tv.VerticalGridLineThickness = 0;
                tv.HorizontalGridLineThickness = 0;
            }
        }

        public string NoItemsMessage
        {
            get { return noItemsMessage; }
            set { noItemsMessage = value; }
        }

        public void SaveSettings(string settingsFile)
        {
            // Every exception from saving is caught and dropped, so the caller cannot tell whether
            // the file was written.
            try
            {
                // When the grid has no items, nothing is written and any existing file is kept.
                if (this.InnerGrid.Items.Count == 0)
                    return;

                // SaveUserSettings fills the repository with every setting kind, and XmlSerializer
                // then writes it. FileMode.Create truncates an existing file.
                SettingsRepository settingsRepository = new SettingsRepository();
                // Task 80878
                InnerGrid.SaveUserSettings(
                    settingsRepository,
                    UserSettings.All);

                XmlSerializer serializer = new XmlSerializer(typeof(SettingsRepository));

                // Save the UserSettings class to a file
                using (FileStream stream = new FileStream(settingsFile, FileMode.Create))
                    serializer.Serialize(stream, settingsRepository);
            }
            catch (Exception)
            {
                // Nothing 03-Jul-2012 (SP1)
            }

        }

        public void LoadSettings(string settingsFile)
        {
            try
            {
                // A missing file leaves the grid's current layout untouched, and read or
                // deserialize errors are caught the same way as in SaveSettings.
                if (File.Exists(settingsFile))
                {
                    SettingsRepository settingsRepository;

                    // Load the UserSettings class from the file
                    using (FileStream stream = new FileStream(settingsFile, FileMode.Open, FileAccess.Read))
                    {
                        XmlSerializer ser = new XmlSerializer(typeof(SettingsRepository));
                        settingsRepository = ser.Deserialize(stream) as SettingsRepository;
                    }

                    // Restore user settings into the DataGridControl
                    InnerGrid.LoadUserSettings(
                        settingsRepository,
                        UserSettings.All);


                }
            }
            catch (Exception)
            {
                // Nothing 03-Jul-2012 (SP1)
            }
        }

        public void DeleteSettings(string settingsFile)
        {
            try
            {
                if (File.Exists(settingsFile))
                    File.Delete(settingsFile);
            }
            catch (Exception)
            {
                // Nothing 03-Jul-2012 (SP1)
            }
        }

        public void DisableTitleArea()
        {
            SearchText.IsEnabled = false;
            GridContainer.RowDefinitions[0].Height = new GridLength(0);
        }

        public void EnableFixedColumns()
        {
            TableView tv = dataGridControl1.View as Xceed.Wpf.DataGrid.Views.TableView;

            if (tv != null)
            {
                // Sets the table view's fixed column count to zero; other view types are left
                // alone.
                tv.FixedColumnCount = 0;
            }
        }

        public void DisableGroupingArea()
        {
            // The first fixed header is removed only when at least two exist, so at least one
            // header always remains.
            if (InnerGrid.View.FixedHeaders.Count > 1)
            {
                InnerGrid.View.FixedHeaders.RemoveAt(0);
            }
        }

        public void SetCompactMode()
        {
            // The title column and label get zero width, and the search box is pinned left at a
            // fixed 200 device-independent units.
            TitleGrid.ColumnDefinitions[0].Width = new GridLength(0);
            TitleLabel.Width = 0;
            SearchText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            SearchText.Width = 200;
        }

        /// <summary>
        /// Returns true if any AutoFilterPopup found under the grid is open; the mouse event
        /// argument is not read.
        /// </summary>
        public bool IsAutoFilterPopupOpen(MouseButtonEventArgs e)
        {
            bool result = false;

            // First check the AutoFilterPopup
            List<FrameworkElement> children = WPFHelpers.FindElementsOfType(InnerGrid, typeof(AutoFilterPopup));
            if (children != null && children.Count > 0)
            {
                for (int i = 0; i < children.Count; i++)
                {
                    AutoFilterPopup aut = (AutoFilterPopup)children[i];
                    if (aut.IsOpen)
                        result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Walks up from the element under the mouse until it finds an object whose exact type is
        /// DataRow, or returns null. The counter stops the walk after 11 elements are checked, the
        /// hit element plus 10 ancestors, so a row nested deeper is not found.
        /// </summary>
        public DataRow IsRowHitTest()
        {
            Point p = Mouse.GetPosition(InnerGrid);
            DependencyObject dep = InnerGrid.InputHitTest(p) as DependencyObject;
            int stopSearchAfter = 0;
            bool stopSearching = false;
            DataRow result = null;

            while (dep != null && !stopSearching)
            {
                if (dep.GetType() == typeof(DataRow))
                {
                    stopSearching = true;
                    result = (DataRow)dep;
                }
                else
                {
                    DependencyObject parent = VisualTreeHelper.GetParent(dep);
                    dep = parent;
                    stopSearchAfter++;
                    // Do not search for more than 10 levels
                    // Just make a safe guard
                    if (stopSearchAfter > 10)
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns false while any auto-filter popup is open. Otherwise it walks up from the
        /// element under the mouse and returns true on the first DataCell or DataRow. Reaching a
        /// ColumnManagerCell, RowSelector or TableViewScrollViewer first ends the walk with false.
        /// Because the walk goes upward, a cell inside the scroll viewer is found before the viewer
        /// itself, while a click on the scroll bar reaches the viewer first and returns false.
        /// </summary>
        public bool MouseCursorOverGridRow(MouseButtonEventArgs e)
        {
            Point p = Mouse.GetPosition(InnerGrid);
            DependencyObject dep = InnerGrid.InputHitTest(p) as DependencyObject;

            // Make sure the mouse position is not within autofilter popup
            if (IsAutoFilterPopupOpen(e))
                return false;


            bool stop = false;

            while (dep != null && !stop)
            {
                if (dep.GetType() == typeof(DataCell))
                {
                    stop = true;
                }
                else if (dep.GetType() == typeof(DataRow))
                {
                    stop = true;
                }

                // Find out whether we're hovering over column manager cell 
                if (dep.GetType() == typeof(ColumnManagerCell))
                {
                    dep = null;
                    continue;
                }

                // Find out whether we're hovering over row selector
                if (dep.GetType() == typeof(RowSelector))
                {
                    dep = null;
                    continue;
                }

                // Find out whether we're hovering over scroll bar
                if (dep.GetType() == typeof(TableViewScrollViewer))
                {
                    dep = null;
                    continue;
                }

                DependencyObject parent = VisualTreeHelper.GetParent(dep);
                dep = parent;
            }

            if (stop)
                return true;

            // Otherwise return false;
            return false;
        }

        private void GridPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        public System.Collections.IEnumerable ItemsSource
        {
            get
            {
                return dataGridControl1.ItemsSource;
            }
            set
            {
                // The info panel is hidden before the source is swapped, so a no-items message
                // from the old data does not remain.
                HideInfoPanel();
                dataGridControl1.ItemsSource = value;
            }
        }

        public DataGridControl InnerGrid
        {
            get
            {
                return dataGridControl1;
            }
        }

        public string Title
        {
            get
            {
                return TitleLabel.Text;
            }
            set
            {
                TitleLabel.Text = value;
            }
        }

        public string SearchTextBoxInfo
        {
            get
            {
                return SearchText.SearchTextBoxInfo;
            }
            set
            {
                SearchText.SearchTextBoxInfo = value;
            }
        }

        public void ShowProgress(string message)
        {
            // The info panel is hidden first so only the progress overlay shows.
            HideInfoPanel();

            this.ProgressPanel.Visibility = System.Windows.Visibility.Visible;
            Progress.ProgressMessage = message;
        }

        public void HideProgress()
        {
            this.ProgressPanel.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void SearchText_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Stopping and starting resets the interval, so the search runs 500 ms after the last
            // keystroke. For example, keys at 0, 300 and 600 ms give a single search at about 1100
            // ms.
            if (searchTimer.IsEnabled)
                searchTimer.Stop();

            searchTimer.Start();
        }

        public bool IsEmpty(string text)
        {
            return String.IsNullOrEmpty(text);
        }

        private void SearchHelper()
        {
            // If ItemsSource is null, there is no view and nothing happens. An empty search box
            // sets the filter to null, which removes all filtering.
            ICollectionView view = CollectionViewSource.GetDefaultView(dataGridControl1.ItemsSource);
            if (view != null)
            {
                view.Filter = IsEmpty(SearchText.Text) ? null : new Predicate<object>(SearchCallback);
                view.Refresh();
                if (SearchChanged != null)
                    SearchChanged(this, new EventArgs());

                // When no items pass the filter, the no-items panel is shown; otherwise the panel
                // is hidden.
                if (view.IsEmpty)
                {
                    ShowNoItemsMessage();
                    return;
                }

                HideInfoPanel();
            }


        }

        private void ShowNoItemsMessage()
        {
            // 24-Dec-2012 First hide the progress control
            HideProgress();

            InfoControl i = new InfoControl();

            if (noItemsMessage == null)
            {
                i.Message = UIHelper.Properties.Resources.NoItemsMessage;
            }
            else
            {
                i.Message = noItemsMessage;
            }

            // ShowInfoPanel clears older children, so repeated empty searches do not stack
            // InfoControl instances.
            ShowInfoPanel(i);

        }

        private void StartSearching(object sender, EventArgs e)
        {
            // Stopping on the first tick makes each restart fire only once.
            searchTimer.Stop();
            SearchHelper();
        }

        /// <summary>
        /// Matches a row if any readable property contains the trimmed, upper-cased search text.
        /// String values are upper-cased before comparing; other values are formatted with the
        /// invariant culture and compared as they are, so searching "12" matches an int 123. Null
        /// values are skipped. Text of only spaces passes IsEmpty but trims to "", which every
        /// non-null property contains, so all such rows match.
        /// </summary>
        private bool SearchCallback(object rowItem)
        {
            PropertyDescriptorCollection prop = TypeDescriptor.GetProperties(rowItem);

            if (prop != null)
            {
                string text = SearchText.Text.Trim().ToUpper(CultureInfo.InvariantCulture);

                foreach (PropertyDescriptor descriptor in prop)
                {

                    object ob = GetPropertyValue(descriptor, rowItem);

                    if (ob != null)
                    {
                        string fld = ob.GetType().ToString();
                        string ost = "";

                        switch (fld)
                        {
                            case "System.String":
                                {
                                    ost = (string)ob;

                                    ost = ost.ToUpper(CultureInfo.InvariantCulture);
                                    break;
                                }

                            default:
                                ost = String.Format(CultureInfo.InvariantCulture, "{0}", ob);
                                break;
                        }

                        if (ost.Contains(text))
                            return true;

                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A getter that throws is written to Trace and treated as null, so the search moves on to
        /// the next property instead of failing.
        /// </summary>
        private object GetPropertyValue(PropertyDescriptor descriptor, object rowObject)
        {
            object ob = null;

            try
            {
                ob = descriptor.GetValue(rowObject);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
            }

            return ob;

        }

        public void ShowInfoPanel(UIElement infoControl)
        {
            InfoPanel.Visibility = System.Windows.Visibility.Visible;
            // Existing children are cleared, so only one info control is shown at a time.
            InfoPanel.Children.Clear();
            InfoPanel.Children.Add(infoControl);
        }

        public void HideInfoPanel()
        {
            // Children are left in place when the panel is hidden; the next ShowInfoPanel call
            // clears them.
            InfoPanel.Visibility = System.Windows.Visibility.Collapsed;
        }

    }
}
