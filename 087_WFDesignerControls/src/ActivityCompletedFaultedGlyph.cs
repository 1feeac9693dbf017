/*
 * Draws a resource bitmap as a designer glyph just above an activity designer's top-right corner;
 * OnPaint asks GetBounds where to draw, so placement and painting always agree.
 */
using System.Workflow.ComponentModel.Design;
using System.Drawing;
using Obrotro.WorkflowStudio.WFSResources.Properties;

namespace WFDesignerControls
{
    public class ActivityCompletedFaultedGlyph : DesignerGlyph
    {
        internal ActivityCompletedFaultedGlyph()
        {
        }

        public override Rectangle GetBounds(ActivityDesigner designer, bool activated)
        {
            Rectangle glyphBounds = Rectangle.Empty;
            
            Image theImage = Resources.ActivityCompletedFaultedGlyph;
            if(theImage != null)
            {
                Size glyphSize = Resources.ActivityCompletedFaultedGlyph.Size;
                Rectangle bounds = designer.Bounds;

                // With a 16x16 image and designer bounds Right 200, Top 100, the glyph lands at
                // (192, 82): half its width overhangs the right edge and its bottom sits 2 pixels
                // above the designer.
                glyphBounds.Location = new Point(bounds.Right - glyphSize.Width/2,
                                                 designer.Bounds.Top - (glyphSize.Height + 2));

                glyphBounds.Size = glyphSize;

            }


            return glyphBounds;
        }

        protected override void OnPaint(Graphics graphics, bool activated, AmbientTheme ambientTheme, ActivityDesigner designer)
        {
            Bitmap image = Resources.ActivityCompletedFaultedGlyph;
            if (image != null)
            {
                // The full image is copied into a rectangle of its own size, so nothing is scaled.
                graphics.DrawImage(image,
                                   GetBounds(designer, activated),
                                   new Rectangle(Point.Empty, image.Size),
                                   GraphicsUnit.Pixel);
            }
        }
    }
}
