using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.IO;
using System.Drawing;
using System.Windows.Interop;
using Obrotro.WorkflowStudio.WFSResources.Properties;

namespace WFSDesigner
{
    /// <summary>
    /// Decodes the bound image bytes (a byte array as it is, a string UTF-8 encoded) as an
    /// image stream for WPF display.
    /// </summary>
    public class ByteArrayToBitmapSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            // A null value, or one that is neither a byte array nor a string, fails here.
            byte[] encodedBytes = value as byte[] ?? encoding.GetBytes((string)value);

            MemoryStream ms = new MemoryStream(encodedBytes);
            Bitmap bitmap = new Bitmap(ms);
            IntPtr hBitmap = bitmap.GetHbitmap();
            BitmapSource bitmapSource;
            try
            {
                bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(hBitmap);
            }
            return bitmapSource;
        }

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way converter: converting back always throws.
            throw new Exception(Resources.ERR_METHOD_NOTIMPLEMENTED);
        }
    }
}
