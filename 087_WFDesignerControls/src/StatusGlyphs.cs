/*
 * Status icons are drawn on activity designers in the workflow view. StatusImageGlyph does all the
 * placing and painting, and each subclass only names a bitmap from the shared resources, so a new
 * status needs just another subclass. The designer glyph framework calls GetBounds and OnPaint
 * with the designer being decorated, and both read Image afresh.
 */
using System.Drawing;
using System.Workflow.ComponentModel.Design;
using Obrotro.WorkflowStudio.WFSResources.Properties;

namespace WFDesignerControls
{
    /// <summary>
    /// A status icon placed like ActivityExecutingGlyph: centred on the designer's right edge,
    /// 2 pixels above its top; Rectangle.Empty and nothing drawn without the image.
    /// </summary>
    public abstract class StatusImageGlyph : DesignerGlyph
    {
        protected abstract Bitmap Image { get; }

        public override Rectangle GetBounds(ActivityDesigner designer, bool activated)
        {
            Rectangle glyphBounds = Rectangle.Empty;
            Bitmap image = Image;
            if (image != null)
            {
                Size glyphSize = image.Size;
                // Half the icon's width lies past the right edge, and its bottom lies 2 pixels
                // above the top: a 16x16 icon on a designer at (100,50) sized 120x40 gives Right
                // 220 and a location of (212,32), so the icon spans x 212 to 228 and y 32 to 48.
                glyphBounds.Location = new Point(designer.Bounds.Right - glyphSize.Width / 2,
                                                 designer.Bounds.Top - (glyphSize.Height + 2));
                glyphBounds.Size = glyphSize;
            }
            return glyphBounds;
        }

        protected override void OnPaint(Graphics graphics, bool activated, AmbientTheme ambientTheme, ActivityDesigner designer)
        {
            Bitmap image = Image;
            if (image != null)
            {
                // The source rectangle is the whole bitmap and the destination is GetBounds, whose
                // size equals the image size, so the icon is drawn unscaled in pixels.
                graphics.DrawImage(image, GetBounds(designer, activated), new Rectangle(Point.Empty, image.Size), GraphicsUnit.Pixel);
            }
        }
    }

    /// <summary>
    /// These subclasses differ only in the resource bitmap they return; the property is read on
    /// each call and not held here.
    /// </summary>
    public class WorkflowCompletedGlyph : StatusImageGlyph
    {
        protected override Bitmap Image { get { return Resources.WorkflowCompleted; } }
    }

    public class WorkflowExecutingGlyph : StatusImageGlyph
    {
        protected override Bitmap Image { get { return Resources.WorkflowExecutingGlyph; } }
    }

    public class WorkflowIdleGlyph : StatusImageGlyph
    {
        protected override Bitmap Image { get { return Resources.WorkflowIdleGlyph; } }
    }

    public class WorkflowResumedGlyph : StatusImageGlyph
    {
        protected override Bitmap Image { get { return Resources.WorkflowResumedGlyph; } }
    }

    public class WorkflowPersistedGlyph : StatusImageGlyph
    {
        protected override Bitmap Image { get { return Resources.WorkflowPersistedGlyph; } }
    }

    public class WorkflowExceptionGlyph : StatusImageGlyph
    {
        protected override Bitmap Image { get { return Resources.WorkflowExceptionGlyph; } }
    }

    public class ActivityInitializedGlyph : StatusImageGlyph
    {
        protected override Bitmap Image { get { return Resources.ActivityInitializedGlyph; } }
    }

    public class ActivityCancelingGlyph : StatusImageGlyph
    {
        protected override Bitmap Image { get { return Resources.ActivityCancelingGlyph; } }
    }

    public class ActivityCompletedCompensatedGlyph : StatusImageGlyph
    {
        protected override Bitmap Image { get { return Resources.ActivityCompletedCompensatedGlyph; } }
    }

    public class ActivityCompletedCancelledGlyph : StatusImageGlyph
    {
        protected override Bitmap Image { get { return Resources.ActivityCompletedCancelledGlyph; } }
    }

    public class ActivityCompletedGlyph : StatusImageGlyph
    {
        protected override Bitmap Image { get { return Resources.ActivityCompletedGlyph; } }
    }

    public class ActivityCompensatingGlyph : StatusImageGlyph
    {
        protected override Bitmap Image { get { return Resources.ActivityCompensatingGlyph; } }
    }

    public class ActivityFaultingGlyph : StatusImageGlyph
    {
        protected override Bitmap Image { get { return Resources.ActivityFaultingGlyph; } }
    }
}
