/*
 * Draws a workflow activity as a fixed-size tile: a stretched background bitmap, a bold white
 * caption and a 16 by 16 icon near the lower-left corner. Initialize assigns the icon,
 * OnLayoutSize fixes the tile size, and OnPaint hands all drawing to CustomPaint, which reads the
 * icon position from ImageRectangle through CalcImageRectangle.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Workflow.Activities;
using System.Windows.Forms.Design;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.ComponentModel.Design;
using Obrotro.WorkflowStudio.CustomActivities;

namespace Obrotro.WorkflowStudio.CustomActivities.Designers
{
    public class BasicActivityDesigner : ActivityDesigner
    {
        protected override void Initialize(Activity activity)
        {
            base.Initialize(activity);

            // Assigned after base initialization; CustomPaint later reads this Image and draws it
            // only when it is non-null.
            this.Image = global::Obrotro.WorkflowStudio.CustomActivities.Designers.Resource1.PSImage_16x16;
        }

        protected override Size OnLayoutSize(ActivityDesignerLayoutEventArgs e)
        {
            // Measure the caption length and increase the size of the activity if necessary.
            // 140 is the default width. 66 is the default height.
            const int DefaultHeight = 66;

            string caption = this.Text;
            if (caption.Length > 32)
            {
                caption = caption.Substring(0, 32);
            }

            Font captionFont = new Font(e.AmbientTheme.Font, FontStyle.Bold);
            SizeF captionSize = e.Graphics.MeasureString(caption, captionFont);
            captionFont.Dispose();
            int actualHeight = DefaultHeight;
            if(this.Size.Height > DefaultHeight)
            {
                actualHeight = this.Size.Height;
            }

            int actualWidth = (int)(captionSize.Width / 0.70);
            if (actualWidth < 140)
            {
                actualWidth = 140;
            }

            // The designer is always laid out 115 wide and 52 high, whatever the caption
            // measurement above produced.
            actualHeight = 52;
            actualWidth = 115;

            return new Size(actualWidth, actualHeight);
        }

        protected override Rectangle ImageRectangle
        {
            get 
            {
                return this.CalcImageRectangle();
            }
        }

        private Rectangle CalcImageRectangle()
        {
            // Worked example: with bounds at (0,0) sized 115 by 52, X is 0 + 16 - 8 = 8 and Y is 0
            // + 52 - 16 - 16 = 20, so the icon covers (8,20) to (24,36).
            Rectangle bounds = base.Bounds;
            // Our image will be 16 x 16 pixels, padded 16 pixels from the left and bottom.
            Size imageSize = new Size(16, 16);
            Rectangle imageRect;
            imageRect = new Rectangle();
            imageRect.X = bounds.Left + 16;
            imageRect.Y = bounds.Top + bounds.Height - imageSize.Height - 16;
            imageRect.Size = imageSize;
            // Shifts the icon 8 pixels left of the 16-pixel padding, leaving 8 pixels from the
            // left edge.
            imageRect.Offset(-3 - 5, 0);
            return imageRect;
        }

        protected override void OnPaint(ActivityDesignerPaintEventArgs e)
        {
            // base.OnPaint is not called, so the default activity rendering is replaced entirely
            // by the custom drawing.
            this.CustomPaint(e);
        }

        private void CustomPaint(ActivityDesignerPaintEventArgs e)
        {
            Graphics graphics = e.Graphics;

            Bitmap img = global::Obrotro.WorkflowStudio.CustomActivities.Designers.Resource1.TaskBlue;
            // Drawn first and stretched over the whole bounds, so the caption and icon painted
            // afterwards appear on top of it.
            graphics.DrawImage(img, this.Bounds);

            Font captionFont = new Font(e.AmbientTheme.Font, FontStyle.Bold);

            string caption = this.Text;
            // Only the first 32 characters of the caption are drawn.
            if (caption.Length > 32)
            {
                caption = caption.Substring(0, 32);
            }

            Size captionSize;
            captionSize = new Size();
            captionSize.Height = TextRectangle.Height;
            // Keeps 80% of the text area and the same left edge, e.g. a width of 100 becomes 80,
            // so the caption is centred in the left part of the tile.
            captionSize.Width = (int)Math.Round(TextRectangle.Width - TextRectangle.Width * 0.20);
            Rectangle actualTextRectangle = new Rectangle(TextRectangle.Location, captionSize);

            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;
            // Centres the caption horizontally and aligns it to the bottom of the shortened
            // rectangle.
            stringFormat.LineAlignment = StringAlignment.Far;

            graphics.DrawString(caption, captionFont, Brushes.White, actualTextRectangle, stringFormat);
            // The format and font were created in this method, so they are disposed once the
            // caption is drawn.
            stringFormat.Dispose();
            captionFont.Dispose();

            // Draw the image
            Image activityImage = this.Image;
            Rectangle imageRectangle = this.ImageRectangle;
            // Skips the icon when no image is set or its rectangle is empty.
            if (activityImage != null && !imageRectangle.IsEmpty)
            {
                graphics.DrawImage(activityImage, imageRectangle);
            }
        }

        protected override ActivityDesignerVerbCollection Verbs
        {
            get
            {
                return base.Verbs;
            }
        }
    }
}
