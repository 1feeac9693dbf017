/*
 * Defines a designer theme, built on the given workflow theme, whose background is a linear
 * gradient running from white at the top-left to Gainsboro at the bottom-right.
 */
using System.Drawing;
using System.Workflow.ComponentModel.Design;

namespace Obrotro.WorkflowStudio.CustomActivities.Designers
{
    class FreeFormSequentialWorkflowActivityDesignerTheme : ActivityDesignerTheme
    {
        public FreeFormSequentialWorkflowActivityDesignerTheme(WorkflowTheme theme)
            : base(theme)
        {
            this.BackColorStart = Color.White;
            this.BackColorEnd = Color.Gainsboro;
            this.BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
        }
    }
}
