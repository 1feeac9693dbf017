/*
 * Draws the workflow-terminated status image above the top-right corner of a designer.
 * StatusGlyphProvider uses it for both Terminated and Aborted workflow events.
 */
using System.Drawing;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;

using Obrotro.WorkflowStudio.WFSResources;
using Obrotro.WorkflowStudio.Helpers;

namespace WFDesignerControls
{
    public class WorkflowTerminatedGlyph : DesignerGlyph
    {
        /// <summary>
        /// Being internal, this constructor lets only code in the same assembly create the glyph.
        /// </summary>
        internal WorkflowTerminatedGlyph()
        {
        }

        /// <summary>
        /// Uses the same placement as the created glyph: centred on the right edge and 2 pixels
        /// above the top. For example, a 20x20 image on a designer with Right 100 and Top 40 is
        /// placed at (90, 18). If the resource is null, an empty rectangle is returned.
        /// </summary>
        public override Rectangle GetBounds(ActivityDesigner designer, bool activated)
        {
            Rectangle bounds = Rectangle.Empty;
            Image img = global::Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowTerminatedGlyph;
            if (img != null)
            {
                Size size = global::Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowTerminatedGlyph.Size;
                Rectangle br = designer.Bounds;
                bounds.Location = new Point(br.Right - (size.Width / 2), designer.Bounds.Top - (size.Height + 2));
                bounds.Size = size;
            }
            return bounds;
        }

        protected override void OnPaint(Graphics graphics, bool activated, AmbientTheme ambientTheme, ActivityDesigner designer)
        {
            Bitmap img = global::Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowTerminatedGlyph;

            if (img != null)
            {
                // Repaints the full image into the same bounds that GetBounds reports, which keeps
                // the drawn area and the hit area the same.
                graphics.DrawImage(img, GetBounds(designer, activated), new Rectangle(Point.Empty, img.Size), GraphicsUnit.Pixel);
            }
        }
    }
}
