using System.Windows.Forms;

namespace WFDesignerControls
{
    /// <summary>
    /// The Windows Forms control that a designer tab hosts: it shows the workflow view of a
    /// workflow core. Disposing the control leaves the view, which the core owns, intact.
    /// </summary>
    public class DesignerViewControl : UserControl
    {
        private readonly WorkflowCore workflowCore;

        public DesignerViewControl(WorkflowCore workflowCore)
        {
            this.workflowCore = workflowCore;
            if (workflowCore.WorkflowView != null)
            {
                workflowCore.WorkflowView.Dock = DockStyle.Fill;
                this.Controls.Add(workflowCore.WorkflowView);
            }
        }

        public WorkflowCore WorkflowCore
        {
            get { return this.workflowCore; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.workflowCore.WorkflowView != null)
            {
                this.Controls.Remove(this.workflowCore.WorkflowView);
            }
            base.Dispose(disposing);
        }
    }
}
