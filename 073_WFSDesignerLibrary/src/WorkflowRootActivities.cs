using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.Activities;
using Obrotro.WorkflowStudio.CustomActivities.Designers;

namespace Obrotro.WorkflowStudio.CustomActivities
{
    /// <summary>
    /// The root activity of a new sequential workflow project, drawn by the studio's sequential
    /// root designer.
    /// </summary>
    [Designer(typeof(CustomSequentialWorkflowActivityDesigner), typeof(IRootDesigner))]
    public class CustomSequentialWorkflowActivity : SequentialWorkflowActivity
    {
    }

    /// <summary>
    /// The root activity of a new free-form sequential workflow project, whose children are
    /// placed freely and joined by data-binding connectors.
    /// </summary>
    [Designer(typeof(FreeFormSequentialWorkflowActivityDesigner), typeof(IRootDesigner))]
    public class FreeFormSequentialWorkflowActivity : SequentialWorkflowActivity
    {
    }
}
