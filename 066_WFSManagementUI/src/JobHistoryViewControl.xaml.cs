/*
 * Shows the tracked workflow events of one runtime job in an Xceed data grid and loads them off
 * the UI thread. RefreshView records the job and starts the BackgroundWorker taken from the
 * control's resources. DoWork connects to the server given at construction, fetches the events
 * into historyItems and disconnects. RunWorkerCompleted wraps that list in a collection view,
 * binds it, sets up the columns once and selects the first row. The static refreshLock serialises
 * these steps, and a request made while a load is running is kept in refreshPending and started
 * from the completion handler.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;
using System.Threading;
using SchedHelper = Obrotro.WorkflowStudio.Helpers;
using WFSManagementUI.Properties;
using Xceed.Wpf.DataGrid;

namespace WFSManagementUI
{
    /// <summary>
    /// Interaction logic for JobHistoryViewControl.xaml
    /// </summary>
    public partial class JobHistoryViewControl : UserControl, IView
    {
        /// <summary>
        /// Rebuilt on every completed load, and read after binding to decide whether to select the
        /// first row.
        /// </summary>
        private DataGridCollectionView collectionView;
        private BackgroundWorker backgroundWorker;
        /// <summary>
        /// Static, so every instance of this control shares one lock. It guards historyItems,
        /// currentJob and refreshPending across the worker thread and the UI thread.
        /// </summary>
        private static Object refreshLock = new Object();
        MainWindowClass mainWindow;
        /// <summary>
        /// Last job passed to RefreshView. It is reused when RefreshView gets null and when a
        /// pending refresh is started.
        /// </summary>
        private UIHelper.RuntimeJob currentJob;
        private string currentServer = "";        
        private bool initialized = false;
        /// <summary>
        /// A bool, not a count, so several requests made during one load collapse into a single
        /// reload of currentJob.
        /// </summary>
        private bool refreshPending = false;

        /// <summary>
        /// Written by DoWork on the worker thread and read by RunWorkerCompleted on the completing
        /// thread, both under refreshLock.
        /// </summary>
        private List<UIHelper.EventItem> historyItems;

        #region Constructor and Initialization

        public JobHistoryViewControl(MainWindowClass main, string currentServer)
        {
            InitializeComponent();
            mainWindow = main;
            this.currentServer = currentServer;

            // The property descriptor routes every change of the inner grid's SelectedItem to
            // OnSelectedItemChanged.
            var dpd = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(DataGridControl.SelectedItemProperty, typeof(DataGridControl));
            dpd.AddValueChanged(GridWrapper.InnerGrid, new EventHandler(OnSelectedItemChanged));

            // FindResource throws if no resource exists under this key.
            backgroundWorker = (BackgroundWorker)this.FindResource("jobHistorybackgroundWorker");
            this.Loaded += new RoutedEventHandler(JobHistoryViewControl_Loaded);
        }

        /// <summary>
        /// Runs when the control is loaded. It hides the wrapper's title and grouping areas and
        /// listens for property changes on the inner grid.
        /// </summary>
        void JobHistoryViewControl_Loaded(object sender, RoutedEventArgs e)
        {
            GridWrapper.DisableTitleArea();
            GridWrapper.DisableGroupingArea();
            GridWrapper.InnerGrid.PropertyChanged += InnerGrid_PropertyChanged;
        }

        #endregion

        #region event handler

        protected void OnSelectedItemChanged(object sender, EventArgs e)
        {

        }

        private void DataGrid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void DataGrid_MouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void DataGrid_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        #endregion

        #region background worker thread

        /// <summary>
        /// Runs on a worker thread. The result is passed back through historyItems rather than
        /// e.Result. The finally block closes the connection and leaves historyItems non-null even
        /// when connecting or fetching throws, empty for a job whose load failed. A null job leaves
        /// the list as it was.
        /// </summary>
        void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            lock (refreshLock)
            {
                Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceEnter(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.MUI);

                // Raises ProgressChanged through the context captured when the worker was started,
                // so the loading indicator is shown there and not on this thread.
                this.backgroundWorker.ReportProgress(0);

                UIHelper.Runtime runtime = new UIHelper.Runtime();
                try
                {
                    UIHelper.RuntimeJob job = (UIHelper.RuntimeJob)e.Argument;
                    if (job != null)
                    {
                        // The previous job's events are dropped first, so a failed load shows none.
                        historyItems = null;
                        runtime.Connect(this.currentServer);
                        // A failed connection shows up through HasError rather than an exception.
                        // The events are then not fetched, and the finally block leaves an empty
                        // list.
                        if (!runtime.HasError)
                        {
                            historyItems = runtime.GetWorkflowTrackingData(job);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceException(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.MUI, TraceEventType.Error, ex, Obrotro.WorkflowStudio.Helpers.EventID.GeneralException);
                }
                finally
                {
                    if (runtime != null)
                    {
                        runtime.Disconnect();
                    }

                    if (historyItems == null)
                    {
                        historyItems = new List<UIHelper.EventItem>();
                    }
                }

                Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceExit(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.MUI);
            }
        }

        private void SetDateTemplateSelector()
        {
            if (GridWrapper.InnerGrid != null)
            {
                // Looks the column up by name and gives the Date column's cells a
                // DateColumnTemplate selector.
                GridWrapper.InnerGrid.Columns["Date"].CellContentTemplateSelector = new DateColumnTemplate();
            }
        }

        /// <summary>
        /// Runs on the thread that started the worker. For a job with 5 events, it binds a view of
        /// 5 rows, titles the columns on the first completion only, selects row 0 and hides the
        /// loading indicator.
        /// </summary>
        void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lock (refreshLock)
            {
                try
                {
                    if (historyItems != null)
                    {
                        collectionView = new DataGridCollectionView(historyItems);
                        // Only a view that exposes item properties is bound. Otherwise the grid is
                        // cleared.
                        if (collectionView.ItemProperties.Count > 0)
                        {
                            this.GridWrapper.InnerGrid.ItemsSource = collectionView;
                        }
                        else
                        {
                            this.GridWrapper.InnerGrid.ItemsSource = null;
                        }
                    }
                    else
                    {
                        this.GridWrapper.InnerGrid.ItemsSource = null;
                    }

                    // The flag is set only after every column change succeeds. A throw here skips
                    // it, so the next completion tries again, and it also skips HideProgress
                    // below.
                    if (!initialized)
                    {
                        GridWrapper.InnerGrid.Columns["WorkflowEventText"].IsMainColumn = true;
                        GridWrapper.InnerGrid.Columns["WorkflowEvent"].Visible = false;
                        GridWrapper.InnerGrid.Columns["WorkflowEventText"].Title = WFSManagementUI.Properties.Resources.Event;
                        GridWrapper.InnerGrid.Columns["WorkflowName"].Title = WFSManagementUI.Properties.Resources.WorkflowName;
                        SetDateTemplateSelector();
                        initialized = true;
                    }

                    if (collectionView.Count > 0)
                    {
                        GridWrapper.InnerGrid.SelectedIndex = 0;
                    }

                    this.GridWrapper.HideProgress();
                }
                catch (Exception ex)
                {
                    Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceException(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.MUI, TraceEventType.Critical, ex, Obrotro.WorkflowStudio.Helpers.EventID.GeneralException);
                }

                // A refresh asked for during this load runs now, for the job it last named.
                if (refreshPending)
                {
                    refreshPending = false;
                    // Starts the reload with currentJob as it is now, which may have changed
                    // several times during the previous load.
                    backgroundWorker.RunWorkerAsync(currentJob);
                }
            }
        }

        void InnerGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Shows the grid's loading indicator for every progress report and ignores the percentage.
        /// </summary>
        void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.GridWrapper.ShowProgress(WFSManagementUI.Properties.Resources.Loading);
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
        /// This method is called when the user clicked the Delete button
        /// </summary>
        public void Delete()
        {
        }

        /// <summary>
        /// data is the RuntimeJob to show. Null re-runs the load for the last job given.
        /// </summary>
        public void RefreshView(object data)
        {

            lock (refreshLock)
            {
                // pass in the Runtime Job
                if (data != null)
                {
                    currentJob = (UIHelper.RuntimeJob)data;
                }

                // Polls up to 3 times at 200 ms each, at most 600 ms in all, while holding
                // refreshLock on the calling thread. It stops as soon as the worker is free.
                if (backgroundWorker.IsBusy)
                {
                    int tries = 3;
                    for (int i = 0; i < tries; i++)
                    {
                        System.Threading.Thread.Sleep(200);
                        if (!backgroundWorker.IsBusy)
                            break;
                    }
                }

                // If a load is still running after the wait, this request runs once that load
                // completes.
                if (!backgroundWorker.IsBusy)
                {
                    backgroundWorker.RunWorkerAsync(currentJob);
                }
                else
                {
                    refreshPending = true;
                }
            }
        }

        public string Title
        {
            get
            {
                return this.GridWrapper.Title;
            }

            set
            {
                this.GridWrapper.Title = value;
            }
        }
        #endregion
    }
}
