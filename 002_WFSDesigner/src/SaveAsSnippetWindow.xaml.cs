/*
 * Dialog that shows a preview image of a snippet and asks for a name, keeping the snippet's XML
 * for its caller. Setting SnippetImage converts the GDI+ bitmap into a WPF image source. The OK
 * button is enabled only while the name box has text. On load, the zoom slider's range is fitted
 * to how far the image overflows its scroll viewer.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices;
using System.Windows.Forms.Integration;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WFSDesigner
{
    public partial class SaveAsSnippetWindow : System.Windows.Window
    {
        /// <summary>
        /// GDI DeleteObject frees the bitmap handle the image setter creates.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        public SaveAsSnippetWindow()
        {
            InitializeComponent();
        }

        private System.Drawing.Bitmap snippetImage = null;

        public System.Drawing.Bitmap SnippetImage
        {
            get 
            { 
                return snippetImage; 
            }
            set 
            { 
                snippetImage = value;
                // GetHbitmap makes a new GDI bitmap owned by the caller, so the setter needs a
                // non-null value and must free the handle.
                IntPtr hbitmap = snippetImage.GetHbitmap();
                System.Windows.Media.Imaging.BitmapSource bitmapSrc = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                    hbitmap,
                    IntPtr.Zero,
                    Int32Rect.Empty,
                    System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                // CreateBitmapSourceFromHBitmap has already copied the pixels, so the handle can
                // be deleted at once.
                DeleteObject(hbitmap);
                this.imgSnippet.Source = bitmapSrc;
            }
        }

        private string snippetXml = "";
        public string SnippetXml
        { 
            get
            {
                return snippetXml;
            }
            set
            {
                snippetXml = value;
            }
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;

            this.Close();
        }

        private void tbName_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Only an empty name disables OK; whitespace still enables it.
            if (String.IsNullOrEmpty(this.tbName.Text))
            {
                this.BtnOK.IsEnabled = false;
            }
            else
            {
                this.BtnOK.IsEnabled = true;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Ratios of content size to visible size, above 1 when the image overflows.
            double h = this.svImage.ExtentWidth / this.svImage.ViewportWidth;
            double v = this.svImage.ExtentHeight / this.svImage.ViewportHeight;
            double max = Math.Max(h, v);

            if (max <= 1.0)
            {
                this.zoomSlider.Minimum = 1;
                this.zoomSlider.Maximum = 5;
                this.zoomSlider.Value = 1;
            }
            else
            {
                // Example: extent 2000 by 800 in a 500 by 400 viewport gives h=4, v=2 and max=4,
                // so the range is 0.245 to 1.25. The slider starts at the minimum.
                this.zoomSlider.Minimum = (1 / max)*0.98;
                this.zoomSlider.Maximum = 5 * (1/max);
                this.zoomSlider.Value = this.zoomSlider.Minimum;
            }

            tbName.Focus();
        }
    }
}
