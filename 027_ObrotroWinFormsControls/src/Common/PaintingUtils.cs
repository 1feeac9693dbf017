using System.Drawing;
using System.Drawing.Drawing2D;

namespace Obrotro.WinFormsControls
{
    /// <summary>
    /// Colour gradients that the console's result-pane controls paint their backgrounds with.
    /// </summary>
    public static class PaintingUtils
    {
        /// <summary>Fills the rectangle from color1 at the top to color2 at the bottom.</summary>
        public static void PaintVerticalColourGradient(Color color1, Color color2, Rectangle rectangle, Graphics g)
        {
            PaintColourGradient(color1, color2, rectangle, g, LinearGradientMode.Vertical);
        }

        /// <summary>Fills the rectangle from color1 at the left to color2 at the right.</summary>
        public static void PaintHorizontalColourGradient(Color color1, Color color2, Rectangle rectangle, Graphics g)
        {
            PaintColourGradient(color1, color2, rectangle, g, LinearGradientMode.Horizontal);
        }

        private static void PaintColourGradient(Color color1, Color color2, Rectangle rectangle, Graphics g, LinearGradientMode mode)
        {
            if (rectangle.Width <= 0 || rectangle.Height <= 0)
            {
                return;
            }
            using (LinearGradientBrush brush = new LinearGradientBrush(rectangle, color1, color2, mode))
            {
                g.FillRectangle(brush, rectangle);
            }
        }
    }
}
