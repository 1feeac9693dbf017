/*
 * Draws the workflow-unloaded image as a designer glyph just above the top-right corner of an
 * activity designer. GetBounds derives the glyph rectangle from the designer's bounds, and OnPaint
 * reuses that rectangle, so painting and hit areas line up.
 */
#region Using directives

using System.Drawing;
using System.Workflow.ComponentModel.Design;
using Obrotro.WorkflowStudio.WFSResources.Properties;

#endregion

namespace WFDesignerControls
{
    /// <summary>
    /// Glyph that marks an unloaded workflow
    /// </summary>
    public class WorkflowUnloadedGlyph : DesignerGlyph
    {
        /// <summary>
        /// Internal, so instances can only be created within this assembly.
        /// </summary>
        internal WorkflowUnloadedGlyph()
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
            // Remains Rectangle.Empty when the image resource is missing. Otherwise the x position
            // is Right minus half the image width and the y position is Top minus the height minus
            // 2; for example, Right 120 and Top 40 with a 16x16 image gives (112, 22).
            Rectangle bounds = Rectangle.Empty;
            Image image = Resources.WorkflowUnloadedGlyph;
            if (image != null)
            {
                Size imageSize = Resources.WorkflowUnloadedGlyph.Size;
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
            Bitmap image = Resources.WorkflowUnloadedGlyph;
            if (image != null)
            {
                // The full image is copied into a rectangle of its own size, so it is drawn
                // unscaled.
                graphics.DrawImage(image, GetBounds(designer, activated), new Rectangle(Point.Empty, image.Size), GraphicsUnit.Pixel);
            }
        }

        #endregion
    }
}
