/*
 * Intercepts key presses in the workflow designer view and asks the user to confirm before a
 * selected activity is deleted. Only the Delete key is examined. OnKeyDown returns true to consume
 * the key when the user declines, and false in every other case so the key passes on. The
 * selection and designer host services are looked up on each press through the stored service
 * provider.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using Obrotro.WorkflowStudio.WFSResources.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.Designers
{
    public class CustomMessageFilter : WorkflowDesignerMessageFilter
    {
        /// <summary>
        /// Used on each Delete press to fetch the selection service and designer host.
        /// </summary>
        private IServiceProvider serviceProvider;

        private WorkflowView workflowView;
        private WorkflowDesignerLoader designerLoader;

        /// <summary>
        /// Constructor.       
        /// </summary>
        /// <param name="serviceProvider"></param>
        public CustomMessageFilter(IServiceProvider serviceProvider, WorkflowView workflowView, WorkflowDesignerLoader designerLoader)
        {
            this.serviceProvider = serviceProvider;

            this.workflowView = workflowView;
			this.designerLoader = designerLoader;
        }       

        /// <summary>
        /// Overridden OnKeyDown() for handling delete and other keyboard commands.
        /// </summary>
        /// <param name="eventArgs">Standard keyboard event argument.</param>
        /// <returns><b>True</b> to indicate the message was handled.</returns>
        protected override bool OnKeyDown(System.Windows.Forms.KeyEventArgs eventArgs)
        {
            bool ret = false;
            if (eventArgs.KeyCode == System.Windows.Forms.Keys.Delete)
            {
                ISelectionService selService = serviceProvider.GetService(typeof(ISelectionService)) as ISelectionService;
                IDesignerHost host = serviceProvider.GetService(typeof(IDesignerHost)) as IDesignerHost;
                // If either service is unavailable, no prompt is shown and the key passes on.
                if (null != selService && null != host)
                {
                    if (null != selService.PrimarySelection)
                    {
                        Activity selectedActivity = selService.PrimarySelection as Activity;

                        // Deleting the root workflow component gets no prompt and the key passes
                        // on unhandled.
                        if (selectedActivity != host.RootComponent)
                        {
                            if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show
                                (Resources.DeleteActivityConfirmation, Resources.ConfirmDelete,
                                System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question))
                            {
                                // Confirming returns false, so the key is not consumed and the
                                // designer goes on to process the delete itself.
                                ret = false;
                            }
                            else
                            {
                                // Declining returns true, which marks the key as handled, so the
                                // delete does not happen.
                                ret = true;
                            }
                        }
                    }
                }
            }
            return ret;
        }
    }
}
