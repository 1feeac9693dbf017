using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Obrotro.CMI.PSE.Core.Classes
{
    /// <summary>
    /// Image helpers of the icon service.
    /// </summary>
    public static class ImageUtils
    {
        /// <summary>
        /// On a display of fewer than 24 bits per pixel, a copy of the bitmap in 16-bit colour;
        /// otherwise the bitmap itself.
        /// </summary>
        public static Bitmap ReduceColorDepth(Bitmap bitmap)
        {
            if (bitmap == null || Screen.PrimaryScreen == null || Screen.PrimaryScreen.BitsPerPixel >= 24)
                return bitmap;

            return bitmap.Clone(new Rectangle(0, 0, bitmap.Width, bitmap.Height), PixelFormat.Format16bppRgb555);
        }
    }
}
