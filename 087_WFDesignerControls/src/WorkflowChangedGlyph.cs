using System.Workflow.ComponentModel.Design;
using System.Drawing;

namespace WFDesignerControls
{
    //This class is used to draw a glyph in the upper right corner to designer fields whose values are going to change when
    // the workflow is run or debugged
    public class WorkflowChangedGlyph : DesignerGlyph
    {
        internal WorkflowChangedGlyph() { }

        public override Rectangle GetBounds(ActivityDesigner designer, bool activated)
        {
            // When the resource image is missing the bounds stay empty and nothing is drawn.
            Rectangle glyphBounds = Rectangle.Empty;
            Image glyph = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowChangedGlyph;
            if (glyph != null)
            {
                Size glyphSize = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowChangedGlyph.Size;
                Rectangle designerBounds = designer.Bounds;
                // The glyph's horizontal center sits on the designer's right edge, with its bottom
                // 2 pixels above the top; e.g. Right 200, Top 50, a 16x16 image gives location
                // (192, 32).
                glyphBounds.Location = new Point(designerBounds.Right - (glyphSize.Width / 2), designer.Bounds.Top - (glyphSize.Height + 2));
                glyphBounds.Size = glyphSize;
            }
            return glyphBounds;
        }

        protected override void OnPaint(Graphics graphics, bool activated, AmbientTheme ambientTheme, ActivityDesigner designer)
        {
            Bitmap glyph = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowChangedGlyph;

            if (glyph != null)
            {
                // The whole image is drawn into bounds of its own size, so it is not scaled.
                graphics.DrawImage(glyph, GetBounds(designer, activated), new Rectangle(Point.Empty, glyph.Size), GraphicsUnit.Pixel);
            }
        }


    }
}
