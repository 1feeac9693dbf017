/*
 * Shows one workflow's history in a grid and loads it on a BackgroundWorker. RefreshView records
 * the workflow and starts the worker. DoWork fetches history items from the main window's workflow
 * store into a shared field. RunWorkerCompleted then wraps them in a collection view, binds the
 * grid and, on the first load, sets up the columns. A request that arrives during a load sets a
 * pending flag, and the completed handler then reruns once.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;

using DAL;
using UIHelper;

using System.Collections.ObjectModel;
using System.Diagnostics;

using Obrotro.WorkflowStudio.Helpers;
using Xceed.Wpf.DataGrid;

namespace WFSManagementUI
{
    /// <summary>
    /// Interaction logic for WorkflowHistoryView.xaml
    /// </summary>
    public partial class WorkflowHistoryViewControl : UserControl, IView
    {
        /// <summary>
        /// Stays null until a load produces items, which holds back first-time column setup.
        /// </summary>
        private DataGridCollectionView collectionView;
        private BackgroundWorker backgroundWorker;

        private MainWindowClass mainWindow;

        // the m_workflow : set only when calling Refresh
        private Workflow currentWorkflow;
        /// <summary>
        /// Set after the columns are configured, so setup and first-row selection happen once.
        /// </summary>
        private bool initialized = false;
        /// <summary>
        /// Set when RefreshView finds the worker busy; any number of requests made during one load
        /// lead to a single rerun.
        /// </summary>
        private bool refreshPending = false;
        private static object wfHistoryRefreshLock =  
            new object();

        /// <summary>
        /// Written by DoWork and read by RunWorkerCompleted; if a fetch fails, it keeps the
        /// previous list.
        /// </summary>
        private List<WorkflowHistoryItem> workFlowHistoryItems;

        private ObservableCollection<MenuItem> workflowMenuItems =
            new ObservableCollection<MenuItem>();

        private ObservableCollection<MenuItem> otherMenuItems =
            new ObservableCollection<MenuItem>();

        private ObservableCollection<MenuItem> helpMenuItems =
            new ObservableCollection<MenuItem>();

        private ObservableCollection<MenuItem> contextMenuItems =
            new ObservableCollection<MenuItem>();

        /// <summary>
        /// Constructor
        /// </summary>
        public WorkflowHistoryViewControl(MainWindowClass main)
        {
            InitializeComponent();

            mainWindow = main;

            DependencyPropertyDescriptor dpd =
                DependencyPropertyDescriptor.FromProperty(
                DataGridControl.SelectedItemProperty, typeof(DataGridControl));

            // if this view is not hostewd in the data grid then this will crash
            dpd.AddValueChanged(
                this.GridWrapper.InnerGrid, OnSelectedItemChanged);

            backgroundWorker = (BackgroundWorker)FindResource(
                "wfHistorybackgroundWorker");

            this.Loaded +=
                new RoutedEventHandler(WorkflowHistoryViewControl_Loaded);
            
        }

        void WorkflowHistoryViewControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Hides the wrapper's title and grouping areas so only the history rows show.
            GridWrapper.DisableTitleArea();
            GridWrapper.DisableGroupingArea();
            GridWrapper.InnerGrid.PropertyChanged +=
                    new PropertyChangedEventHandler(InnerGrid_PropertyChanged);
        }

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


        private void backgroundWorker_DoWork(
            object sender, DoWorkEventArgs e)
        {
            try {
                // retrieve the m_workflow participants (only if there is a m_workflow)
                Workflow workflow = (Workflow)e.Argument;

                // The null test reads the field, while the ID comes from the argument; both come
                // from currentWorkflow in the callers shown. With no workflow, the grid gets an
                // empty list.
                if (currentWorkflow != null)
                {
                    // the history...
                    workFlowHistoryItems = mainWindow.WorkflowStore.GetWorkflowHistory(
                        workflow.ID);
                }
                else
                {
                    workFlowHistoryItems = new List<WorkflowHistoryItem>();
                }
                    
                    
            }
            catch (Exception exc)
            {
                //error - skip
                TraceHelper.TraceException(SourceNameConstants.MUI,
                    TraceEventType.Error, exc,
                    EventID.GeneralException);

            }

        }  

        private void SetDateTemplateSelector()
        {
            if (GridWrapper.InnerGrid != null)
            {
                GridWrapper.InnerGrid.Columns["Date"].CellContentTemplateSelector = 
                    new LocalDateTimeColumnTemplate();                  
            }
        }

        private void backgroundWorker_RunWorkerCompleted(
            object sender, RunWorkerCompletedEventArgs e)
        {
            try 
            {
                if (workFlowHistoryItems != null)
                {
                    //update the source
                    collectionView = new DataGridCollectionView(workFlowHistoryItems);
                    // When the view exposes no item properties, the grid's source is cleared.
                    if (collectionView.ItemProperties.Count > 0)
                    {
                        GridWrapper.InnerGrid.ItemsSource = collectionView;
                    }
                    else
                    {
                        GridWrapper.InnerGrid.ItemsSource = null;
                    }
                }
                else
                {
                    GridWrapper.InnerGrid.ItemsSource = null;
                }
                
                // Runs after the first load that produced a view; it expects columns named Name,
                // WorkflowID, RowState and Date to exist by then.
                if (!initialized && collectionView != null)
                {
                    GridWrapper.InnerGrid.Columns["Name"].IsMainColumn = true;
                    GridWrapper.InnerGrid.Columns["WorkflowID"].Visible = false;
                    GridWrapper.InnerGrid.Columns["RowState"].Visible = false;
                    SetDateTemplateSelector();
                    if (collectionView.Count > 0)
                    {
                        GridWrapper.InnerGrid.SelectedIndex = 0;
                    }
                    initialized = true;
                }

                GridWrapper.HideProgress();
            }
            catch (Exception exc)
            {
                //error - skip
                TraceHelper.TraceException(SourceNameConstants.MUI,  
                        TraceEventType.Critical, exc, EventID.GeneralException);
            }
            finally
            {
                GridWrapper.HideProgress();
                if (refreshPending)
                {
                    refreshPending = false;
                    // Uses the latest currentWorkflow. For example, if RefreshView(B) and then
                    // RefreshView(C) arrive while A is loading, only C is loaded next.
                    this.backgroundWorker.RunWorkerAsync(this.currentWorkflow);
                }
            }
        }

        void InnerGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            
        }

        private void backgroundWorker_ProgressChanged(
            object sender, ProgressChangedEventArgs e)
        {
            // The loading text appears only when the worker reports progress.
            this.GridWrapper.ShowProgress(Properties.Resources.Loading);
        }

        #region IView Members

        public void Activate()
        {
        }

        public void Deactivate()
        {
        }

        public void Delete()
        {
            //nothing as we don't have custom delete behaviour
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="data"></param>
        public void RefreshView(object data)
        {
            // A null argument keeps the previous workflow, so RefreshView(null) reloads the same
            // history.
            if (data != null)
            {
                this.currentWorkflow = (Workflow)data;
            }

            // if still working on older data - cancel it now because we have more
            // recent request
            if (this.backgroundWorker.IsBusy)
            {
                // Waits on the calling thread for up to three 200 ms polls, about 600 ms in all.
                // req never changes, so the loop ends either by count or by the break. DoWork does
                // not read CancellationPending, so CancelAsync alone does not end the load sooner.
                int count = 3;
                int counter = 0;
                bool req = true; //helper to stop avoid double cancel
                this.backgroundWorker.CancelAsync();
                for (; counter < count&&req!=false; counter++)
                {
                    System.Threading.Thread.Sleep(200);
                    // but wait a bit to see if it got done
                    if (backgroundWorker.IsBusy == false)
                    {
                        // it got cancelled already!
                        break;
                    }

                }
            }

            // now start the worker if it's not doing anything
            if (this.backgroundWorker.IsBusy == false)
            {
                // RunWorkerAsync throws when the worker is busy, hence the check. If the wait
                // above did not free the worker, this request runs once the current load completes.
                this.backgroundWorker.RunWorkerAsync(
                    this.currentWorkflow);
            }
            else
            {
                // The completed handler sees this flag and reruns with currentWorkflow.
                refreshPending = true;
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
