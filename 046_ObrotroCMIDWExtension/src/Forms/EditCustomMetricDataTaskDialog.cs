using System;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.DWExtension.Tasks.ActiveContent.Custom;

using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.DWExtension.Forms;

namespace Obrotro.CMI.DWExtension.Forms
{
    /// <summary>
    /// Dialog for editing a custom metric data task
    /// </summary>
    public partial class EditCustomMetricDataTaskDialog : NewCustomMetricDataTaskDialog
    {
        /// <summary>
        /// Constructor.  Required for designer support.
        /// </summary>
        public EditCustomMetricDataTaskDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="cmos">The currently selected scope</param>
        /// <param name="extension">The main CMI extension</param>
        /// <param name="context">The UI context</param>
        public EditCustomMetricDataTaskDialog(CollectionOfICmo cmos, DWCmiExtension extension, object context)
            : base(cmos, extension, context)
        {
            // The base class keeps its own private copy. This one serves this class's help
            // handler.
            m_extension = extension;

            // Runs after the base layout and changes only the size, name, designer title and help
            // handler. OnLoad replaces the title.
            InitializeComponent();
        }

        /// <summary>
        /// Pre-populates the dialog to edit a custom task
        /// </summary>
        /// <param name="task">The task to edit</param>
        internal void SetTaskInfoToEdit(ICustomActiveContentTask task)
        {
            m_customTask = task;
            // The form edits a clone, leaving the live task untouched until the caller applies the
            // result. The clone is also the baseline for ValidateCounters.
            m_taskInfoClone = (CustomMetricTaskInfo) task.CustomTaskInfo.Clone();
            
            TaskNameTextBox.Text = m_taskInfoClone.TaskName;
            LeftDisplayNameTextBox.Text = m_taskInfoClone.LeftDisplayName;
            LeftDisplayNameTextBox.Enabled = true;
            // Uses the two-argument overload so the stored display name set above is not replaced
            // by the counter's Object.
            SetMetricCounter(LeftCounterTextBox, m_taskInfoClone.LeftHandCounter);
            
            // The left counter already exists, so the second-metric option is offered at once.
            RightCounterCheckBox.Enabled = true;// secound metric check box
            if (m_taskInfoClone.RightHandCounter != null)
            {

                // Raises CheckedChanged, which enables the right-side controls. With no right
                // counter, the box stays unchecked and the prompt remains.
                RightCounterCheckBox.Checked = true;
                RightDisplayNameTextBox.Text = m_taskInfoClone.RightDisplayName;
                RightDisplayNameTextBox.Enabled = true;

                SetMetricCounter(RightCounterTextBox, m_taskInfoClone.RightHandCounter);
            }

            TaskNameTextBox.SelectAll();
        }
        /// <summary>
        /// Overrides the OnLoad method to change the title
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Set at load so that it overrides the title applied during construction.
            Text = LocalisedString.Load("$EditCustomTaskTitle");
            base.OnLoad(e);
        }

        /// <summary>
        /// Checks if the task name was already used
        /// </summary>
        /// <returns>If name not already used</returns>
        protected override bool ValidateName()
        {
            CustomMetricTaskInfo customMetricTaskInfo = GetCustomTaskInfo();
  
            foreach (IActiveContentTask existingTask in ExistingTasks)
            {
                // The task being edited is skipped by reference, so keeping its own name passes.
                if (existingTask != m_customTask)
                {
                    ICustomActiveContentTask customTask = existingTask as ICustomActiveContentTask;
                    if (customTask != null)
                    {
                        // Unlike the base check, this compares CustomTaskInfo.TaskName and ignores
                        // tasks that are not custom.
                        if (customTask.CustomTaskInfo.TaskName == customMetricTaskInfo.TaskName)
                            return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks if the counter combination was already used
        /// </summary>
        /// <returns>If counters not already used</returns>
        protected override bool ValidateCounters()
        {
            CustomMetricTaskInfo customMetricTaskInfo = GetCustomTaskInfo();
            // When the entered info equals the original clone, the scan is skipped and the task is
            // accepted.
            if (m_taskInfoClone.Equals(customMetricTaskInfo))
            {
                //nothing changed so validate the task
                return true;
            }
            else
            {
                foreach (IActiveContentTask existingTask in ExistingTasks)
                {
                    if (existingTask != m_customTask)
                    {
                        ICustomActiveContentTask customTask = (existingTask as ICustomActiveContentTask);
                        if (customTask != null && customTask.CustomTaskInfo.NoNameCompareTo(customMetricTaskInfo) == 0)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void EditCustomMetricDataTaskDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (m_extension != null)
            {
                m_extension.Framework.ShowHelp(DWCmiExtension.GetHelpTopic());
            }
        }

        #endregion Component Designer generated code
        
        #region Fields
        /// <summary>
        /// Required designer variable.
        /// </summary>
          private System.ComponentModel.IContainer components;
        private CustomMetricTaskInfo m_taskInfoClone;
        private ICustomActiveContentTask m_customTask;
        private DWCmiExtension m_extension;
        #endregion Fields
    }
}
