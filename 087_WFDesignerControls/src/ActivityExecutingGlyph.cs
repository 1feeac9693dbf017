/*
 * Paints a resource bitmap as a glyph floating over an activity designer's top-right corner, with
 * OnPaint reusing GetBounds for the target rectangle.
 */
using System.Workflow.ComponentModel.Design;
using System.Drawing;
using Obrotro.WorkflowStudio.WFSResources.Properties;

namespace WFDesignerControls
{
    public class ActivityExecutingGlyph : DesignerGlyph
    {
        internal ActivityExecutingGlyph()
        {
        }

        public override Rectangle GetBounds(ActivityDesigner designer, bool activated)
        {
            Rectangle glyphBounds = Rectangle.Empty;

            Image theImage = Resources.ActivityExecutingGlyph;
            // Without the image the bounds stay Rectangle.Empty and OnPaint draws nothing.
            if (theImage != null)
            {
                Size glyphSize = Resources.ActivityExecutingGlyph.Size;
                Rectangle bounds = designer.Bounds;

                // For a 20x20 image and bounds Right 300, Top 50, this gives (290, 28): centred on
                // the right edge horizontally, 2 pixels clear of the top.
                glyphBounds.Location = new Point(bounds.Right - glyphSize.Width/2,
                                                 designer.Bounds.Top - (glyphSize.Height + 2));

                glyphBounds.Size = glyphSize;

            }


            return glyphBounds;
        }

        protected override void OnPaint(Graphics graphics, bool activated, AmbientTheme ambientTheme, ActivityDesigner designer)
        {
            Bitmap image = Resources.ActivityExecutingGlyph;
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
