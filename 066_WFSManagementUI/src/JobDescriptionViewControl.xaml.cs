/*
 * Shows a text summary of the schedule of one RuntimeJob as an IView results pane. RefreshView is
 * the only member that acts: it builds the summary text and writes it into DescriptionText.
 * Activate, Deactivate and Delete do nothing, and Title always reads "" and ignores any value set.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using UIHelper;
using System.Windows.Forms.Integration;
using WFSManagementUI.Properties;
using Obrotro.WorkflowStudio.Helpers.SchedHelper;

namespace WFSManagementUI
{
    /// <summary>
    /// Interaction logic for JobDescriptionViewControl.xaml
    /// </summary>
    public partial class JobDescriptionViewControl : UserControl, IView
    {
        private RuntimeJob currentJob;
        private ObservableCollection<MenuItem> workflowMenuItems = new ObservableCollection<MenuItem>();
        private ObservableCollection<MenuItem> contextMenuItems = new ObservableCollection<MenuItem>();

        public JobDescriptionViewControl()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(JobDescriptionViewControl_Loaded);
        }

        private void JobDescriptionViewControl_Loaded(object sender, RoutedEventArgs e) {
            
        }

        public void Activate()
        {
         
        }

        /// <summary>
        /// This is for cleanup prior to exiting this workspace type.
        /// </summary>
        public void Deactivate()
        {   
            
        }

        public void Delete() 
        {            
        }

        /// <summary>
        /// A null argument returns at once, so the last shown summary and currentJob are kept. Any
        /// other argument must be a RuntimeJob, or the cast throws InvalidCastException.
        /// </summary>
        public void RefreshView(Object data)
        {
            if (data == null)
            {
                return;
            }
            currentJob = (RuntimeJob)data;
            
            if (currentJob != null)
            {
                // The job's ScheduledDetailBytes are decoded into readable text through a
                // Win10Task built with the name "TASK"; only the returned summary is shown.
                Win10Task t = new Win10Task("TASK");
                DescriptionText.Text = t.GetTaskSummary(currentJob.ScheduledDetailBytes);
            }

        }
        public string Title
        {
            set
            {

            }
            get
            {
                return "";
            }
        }
    
    }
}
