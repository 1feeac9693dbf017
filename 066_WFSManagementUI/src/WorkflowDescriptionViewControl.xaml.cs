/*
 * Shows the description of one workflow in a text box. RefreshView is the only member that changes
 * what is shown: it keeps the workflow it is given and copies that workflow's description into the
 * box. Activate, Deactivate and Delete have empty bodies, and Title always returns an empty string
 * and ignores any value set. The menu item collections are kept but never filled here.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Obrotro.WorkflowStudio.Helpers;
using DAL;
using System.ComponentModel;
using Obrotro.WorkflowStudio.Cmdlets;

namespace WFSManagementUI
{
    /// <summary>
    /// Result view for workflows.
    /// </summary>
    public partial class WorkflowDescriptionViewControl : UserControl, IView
    {
        private ObservableCollection<MenuItem> workflowMenuItems = new ObservableCollection<MenuItem>();
        private ObservableCollection<MenuItem> otherMenuItems = new ObservableCollection<MenuItem>();
        private ObservableCollection<MenuItem> helpMenuItems = new ObservableCollection<MenuItem>();
        private ObservableCollection<MenuItem> contextMenuItems = new ObservableCollection<MenuItem>();
        /// <summary>
        /// The window that owns this view, kept from the constructor.
        /// </summary>
        private MainWindowClass mainWindow;
        private Workflow currentWorkflow;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="main"></param>
        public WorkflowDescriptionViewControl(MainWindowClass main)
        {
            InitializeComponent();
            // Stored after InitializeComponent; no code here reads it during component setup.
            mainWindow = main;
            Loaded += WorkflowDescriptionViewControl_Loaded;
        }

        /// <summary>
        /// Implicit initialization
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void WorkflowDescriptionViewControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Build the feature menu
        /// </summary>
        void InitializeTasks()
        {
            int count = 0; 
            if (workflowMenuItems != null)
            {
                count = workflowMenuItems.Count;
            }

            count = 0;
            if (contextMenuItems != null)
            {
                count = contextMenuItems.Count;
            }
        }

        #region IView Members

        public void Activate()
        {
        }

        public void Deactivate()
        {
        }

        public void Delete() { }

        /// <summary>
        /// Refresh the view
        /// </summary>
        /// <param name="data"></param>
        public void RefreshView(object data)
        {
            // Null leaves the last shown workflow and text in place; any other object must be a
            // Workflow or the cast throws InvalidCastException.
            if (data != null)
            {
                currentWorkflow = (Workflow)data;
                InitializeTasks();
                // The text box shows exactly the workflow's stored description.
                DescriptionText.Text = currentWorkflow.Description;
            }
        }

        /// <summary>
        /// property containing the title for this view
        /// </summary>
        public string Title
        {
            get
            {
                // Always an empty string, so any host that shows Title shows an empty title for
                // this view.
                return "";
            }
            set
            {
            }
        }
        #endregion
    }
}
