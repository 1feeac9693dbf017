/*
 * Draws the workflow-created status image as a designer glyph just above the top-right corner of a
 * designer. The same bounds are used to place it and to paint it.
 */
using System.Drawing;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;

using Obrotro.WorkflowStudio.WFSResources;

namespace WFDesignerControls
{
    public class WorkflowCreatedGlyph : DesignerGlyph
    {
        /// <summary>
        /// Centres the image horizontally on the designer's right edge and places it 2 pixels above
        /// the top edge. For example, with Right 200, Top 50 and a 16x16 image, the location is
        /// (192, 32). A missing resource gives an empty rectangle.
        /// </summary>
        public override Rectangle GetBounds(ActivityDesigner designer, bool activated)
        {
            Rectangle bounds = Rectangle.Empty;
            Image img = global::Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowCreatedGlyph;
            if (img != null)
            {
                Size size = global::Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowCreatedGlyph.Size;
                Rectangle br = designer.Bounds;
                bounds.Location = new Point(br.Right - (size.Width / 2), designer.Bounds.Top - (size.Height + 2));
                bounds.Size = size;
            }
            return bounds;
        }

        protected override void OnPaint(Graphics graphics, bool activated, AmbientTheme ambientTheme, ActivityDesigner designer)
        {
            Bitmap img = global::Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowCreatedGlyph;
            if (img != null)
            {
                // The source rectangle covers the whole image, so it is scaled to exactly fill the
                // computed bounds.
                graphics.DrawImage(img, GetBounds(designer, activated), new Rectangle(Point.Empty, img.Size), GraphicsUnit.Pixel);
            }
        }
    }
}
