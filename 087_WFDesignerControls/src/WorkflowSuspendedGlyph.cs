/*
 * Draws the workflow-suspended image as a designer glyph just above the top-right corner of an
 * activity designer. GetBounds works out the image's rectangle from the designer's bounds, and
 * OnPaint draws into that same rectangle, so placement and painting always agree.
 */
#region Using directives

using System.Drawing;
using System.Workflow.ComponentModel.Design;
using Obrotro.WorkflowStudio.WFSResources.Properties;

#endregion

namespace WFDesignerControls
{
    /// <summary>
    /// Glyph that marks a suspended workflow
    /// </summary>
    public class WorkflowSuspendedGlyph : DesignerGlyph
    {
        /// <summary>
        /// Internal, so only code in this assembly can create the glyph.
        /// </summary>
        internal WorkflowSuspendedGlyph()
        {
        }

        #region Glyph members

        /// <summary>
        /// Returns the Glyph's bounds
        /// </summary>
        /// <param name="designer"></param>
        /// <param name="activated"></param>
        public override Rectangle GetBounds(ActivityDesigner designer, bool activated)
        {
            // Stays Rectangle.Empty when the image resource is missing. Otherwise the image is
            // centred on the designer's right edge and sits 2 pixels above its top; for a designer
            // with Right 200 and Top 50 and a 16x16 image, the location is (192, 32).
            Rectangle bounds = Rectangle.Empty;
            Image image = Resources.WorkflowSuspendedGlyph;
            if (image != null)
            {
                Size imageSize = Resources.WorkflowSuspendedGlyph.Size;
                Rectangle designerBounds = designer.Bounds;

                bounds.Location = new Point(designerBounds.Right - imageSize.Width / 2, designer.Bounds.Top - (imageSize.Height + 2));
                bounds.Size = imageSize;
            }
            return bounds;
        }

        /// <summary>
        /// Paints the glyph.
        /// </summary>
        protected override void OnPaint(Graphics graphics, bool activated, System.Workflow.ComponentModel.Design.AmbientTheme ambientTheme, ActivityDesigner designer)
        {
            Bitmap image = Resources.WorkflowSuspendedGlyph;
            if (image != null)
            {
                // The whole source image is drawn into bounds that already have its size, so it is
                // not scaled.
                graphics.DrawImage(image, GetBounds(designer, activated), new Rectangle(Point.Empty, image.Size), GraphicsUnit.Pixel);
            }
        }

        #endregion
    }
}
