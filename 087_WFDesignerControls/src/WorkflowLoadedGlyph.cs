/*
 * Shows a resource bitmap as a designer glyph perched above an activity designer's top-right
 * corner; GetBounds computes the spot and OnPaint draws into exactly that rectangle.
 */
using System.Workflow.ComponentModel.Design;
using System.Drawing;
using Obrotro.WorkflowStudio.WFSResources.Properties;

namespace WFDesignerControls
{
    public class WorkflowLoadedGlyph : DesignerGlyph
    {
        internal WorkflowLoadedGlyph()
        {
        }

        public override Rectangle GetBounds(ActivityDesigner designer, bool activated)
        {
            Rectangle glyphBounds = Rectangle.Empty;

            Image theImage = Resources.WorkflowLoadedGlyph;
            // A missing image leaves the result as Rectangle.Empty, and OnPaint then skips
            // drawing.
            if (theImage != null)
            {
                Size glyphSize = Resources.WorkflowLoadedGlyph.Size;
                Rectangle bounds = designer.Bounds;

                // For example, a 24x24 image over bounds with Right 120 and Top 60 is placed at
                // (108, 34), so its bottom edge is 2 pixels above the designer.
                glyphBounds.Location = new Point(bounds.Right - glyphSize.Width / 2,
                                                 designer.Bounds.Top - (glyphSize.Height + 2));

                glyphBounds.Size = glyphSize;

            }

            return glyphBounds;
        }

        protected override void OnPaint(Graphics graphics, bool activated, AmbientTheme ambientTheme, ActivityDesigner designer)
        {
            Bitmap image = Resources.WorkflowLoadedGlyph;
            if (image != null)
            {
                graphics.DrawImage(image,
                                   GetBounds(designer, activated),
                                   new Rectangle(Point.Empty, image.Size),
                                   GraphicsUnit.Pixel);
            }
        }
    }
}
