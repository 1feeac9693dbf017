using Obrotro.WorkflowStudio.CustomActivities.Designers;

namespace Obrotro.WorkflowStudio.CustomActivities.WorkflowMgmt.V2
{
    /// <summary>
    /// Draws the start-workflow step as one activity box; its child sequence is the step's own
    /// machinery and is not edited in the designer.
    /// </summary>
    public class StartWorkflowActivityDesigner : BaseActivityDesigner
    {
        public override bool CanInsertActivities(System.Workflow.ComponentModel.Design.HitTestInfo insertLocation, System.Collections.ObjectModel.ReadOnlyCollection<System.Workflow.ComponentModel.Activity> activitiesToInsert)
        {
            return false;
        }
    }
}
