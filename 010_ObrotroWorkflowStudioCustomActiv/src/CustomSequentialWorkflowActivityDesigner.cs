/*
 * Root designer for sequential workflows, drawn with a composite theme subclass that adds nothing
 * of its own. When it is initialized, its header shows the workflow activity's name. Drag-enter is
 * passed straight to the base class.
 */
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Activities.Rules;

namespace Obrotro.WorkflowStudio.CustomActivities.Designers
{
    public class CustomSequentialWorkflowActivityDesignerTheme : CompositeDesignerTheme
    {
        public CustomSequentialWorkflowActivityDesignerTheme(WorkflowTheme theme)
            : base(theme)
        {
        }
    }

    [ActivityDesignerTheme(typeof(CustomSequentialWorkflowActivityDesignerTheme))]
    public class CustomSequentialWorkflowActivityDesigner : SequentialWorkflowRootDesigner
    {
        protected override void Initialize(Activity activity)
        {
            // The base call comes first, so the header text below is set after the designer is
            // initialized and is read from Activity.Name only once.
            base.Initialize(activity);

            //design time activity caption.
            this.Header.Text = this.Activity.Name;
        }

        protected override void OnDragEnter(ActivityDragEventArgs e)
        {
            base.OnDragEnter(e);
        }
    }
}
