/*
 * A WorkflowView subclass that adds no behavior of its own; both constructors simply pass through
 * to the matching base view constructors.
 */
using System;
using System.Workflow.ComponentModel.Design;

namespace Obrotro.WorkflowStudio.CustomActivities.Designers
{
    public class CustomWorkflowView : WorkflowView
    {
        public CustomWorkflowView(): base()
        {
          
        }

        public CustomWorkflowView(IServiceProvider serviceProvider) : base(serviceProvider)
        {

        }
    }
}
