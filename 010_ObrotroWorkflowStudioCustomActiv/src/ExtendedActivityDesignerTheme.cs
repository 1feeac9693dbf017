/*
 * Defines a designer theme that fills activities with a mint-cream to pale-turquoise gradient
 * running from the upper-left corner to the lower-right corner, keeping the base theme's other
 * settings.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.CustomActivities.Designers.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.Designers
{
    public class ExtendedActivityDesignerTheme : ActivityDesignerTheme
    {
        public ExtendedActivityDesignerTheme(WorkflowTheme theme) : base(theme)
        {
            this.BackColorStart = Color.MintCream;
            this.BackColorEnd = Color.PaleTurquoise;
            this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;
        }
    }
}
