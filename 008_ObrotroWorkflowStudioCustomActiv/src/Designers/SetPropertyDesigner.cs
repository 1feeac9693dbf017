/*
 * Forwards component-change notifications from the workflow designer to SetProperty activities so
 * that their BindingHasChanged method can re-create the target property when the binding on
 * InputValue changes.
 */
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2.Designers;
using System.ComponentModel.Design;

namespace Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2.Designers
{
    public class SetPropertyDesigner
        : CustomActivities.Designers.BaseActivityDesigner
    {
        protected override void Initialize(Activity activity)
        {
            base.Initialize(activity);
            // The as-cast gives null when no change service is available, and then no handler is
            // attached and no changes are forwarded.
            IComponentChangeService changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            if (changeService != null)
            {
                changeService.ComponentChanged += new ComponentChangedEventHandler(OnComponentChanged);
            }
        }

        private void OnComponentChanged(object sender, ComponentChangedEventArgs e)
        {
            // The handler fires for every component change in the host, so the cast limits it to
            // SetProperty instances.
            SetProperty activity = e.Component as SetProperty;
            if(activity != null)
            {
                activity.BindingHasChanged(e);
            }
        }
    }
}
