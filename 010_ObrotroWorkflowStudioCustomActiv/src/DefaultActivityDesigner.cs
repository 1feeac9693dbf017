/*
 * Defines an activity designer that shows a bundled bitmap as its icon. The ActivityDesignerTheme
 * attribute ties it to the theme below, which draws a dotted black border and a vertical
 * light-blue-to-blue gradient background.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.CustomActivities.Designers.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.Designers
{
    [ActivityDesignerTheme(typeof(DefaultActivityDesignerTheme))]
    public class DefaultActivityDesigner : ActivityDesigner
    {
        protected override void Initialize(Activity activity)
        {
            base.Initialize(activity);

            System.Drawing.Bitmap image = Resource1.PSImage;
            // The pixel at (1,1) is taken as the background color, and every pixel of that color
            // becomes transparent. GetPixel requires the bitmap to be at least 2 by 2 pixels.
            System.Drawing.Color keyColor = image.GetPixel(1, 1);
            image.MakeTransparent(keyColor);

            this.Image = image;
        }
    }

    internal sealed class DefaultActivityDesignerTheme : ActivityDesignerTheme
    {
        public DefaultActivityDesignerTheme(WorkflowTheme theme) : base(theme)
        {
            this.BorderColor = Color.Black;
            this.BorderStyle = DashStyle.Dot;
            this.BackgroundStyle = LinearGradientMode.Vertical;
            this.BackColorStart = Color.LightBlue;
            this.BackColorEnd = Color.Blue;
        }
    }
}
