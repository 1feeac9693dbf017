/*
 * Provides a sequence designer whose child list cannot be edited from the design surface and which
 * marks itself with an exception icon when it holds fault handlers. Initialize loads the icon
 * once. OnPaint checks HasFaultHandlers on every paint and draws the icon in the lower-right
 * corner, but only while the first view is active.
 */
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel.Serialization;
using Obrotro.WorkflowStudio.CustomActivities.Designers.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.Designers
{
    public class ForEachActivityDesigner : SequenceDesigner
    {
        private Image faultHandlerExistsImage;

        protected override void Initialize(Activity activity)
        {
            base.Initialize(activity);
            faultHandlerExistsImage = Obrotro.WorkflowStudio.CustomActivities.Designers.Properties.Resources.System_Workflow_ComponentModel_Resources_Exception;
        }

        /// <summary>
        /// True when any direct FaultHandlersActivity child contains at least one
        /// FaultHandlerActivity. An empty fault handlers container does not count, and an activity
        /// that is not composite gives false.
        /// </summary>
        protected bool HasFaultHandlers
        {
            get
            {
                bool value = false;
                if (this.Activity is CompositeActivity)
                {

                    foreach (Activity activity in ((CompositeActivity)this.Activity).Activities)
                    {
                        if (activity is FaultHandlersActivity)
                        {
                            FaultHandlersActivity fha = activity as FaultHandlersActivity;
                            foreach (Activity faultHandler in fha.Activities)
                            {
                                if (faultHandler is FaultHandlerActivity)
                                {
                                    value = true;
                                    // The break leaves only the inner loop. The outer loop keeps
                                    // scanning the remaining children, which cannot turn a true
                                    // result back to false.
                                    break;
                                }
                            }
                        }
                    }
                }
                return value;
            }
        }

        /// <summary>
        /// Refusing every removal here, and every insertion below, keeps the child list fixed from
        /// the designer.
        /// </summary>
        public override bool CanRemoveActivities(ReadOnlyCollection<Activity> activitiesToRemove)
        {
            return false;
        }

        public override bool CanInsertActivities(HitTestInfo insertLocation, ReadOnlyCollection<Activity> activitiesToInsert)
        {
            return false;
        }

        protected override void OnPaint(ActivityDesignerPaintEventArgs e)
        {
            base.OnPaint(e);
            if (HasFaultHandlers)
            {
                // Only the first of the designer's views gets the icon; the other views are
                // painted without it.
                if (this.ActiveView == this.Views[0])
                {
                    // The offset uses the image's own size plus a 2 pixel margin, while the drawn
                    // size is fixed at 16x16. For example, a 16x16 icon in bounds (0,0,100,50)
                    // lands at (82,32).
                    Rectangle imageRectangle = new Rectangle(this.Bounds.X + this.Bounds.Width - faultHandlerExistsImage.Width - 2,
                        this.Bounds.Y + this.Bounds.Height - faultHandlerExistsImage.Height - 2, 16, 16);
                    e.Graphics.DrawImage(faultHandlerExistsImage, imageRectangle);
                }
            }
        }
    }
}
