/*
 * Draws one IconLibrary image centred in the control and reloads it whenever the image ID, the
 * size or the enabled state changes. LoadImage is the one place that fetches the image, resizes
 * the control when AutoSize is on, and invalidates it so that OnPaint draws the new image.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Resources;

namespace Obrotro.CMI.WIExt.WIForms.Controls
{
    /// <summary>
    /// Shows an image of the extension's IconLibrary, named by ImageID and ImageSize; the disabled
    /// image is shown while the control is disabled.
    /// </summary>
    public class IconLibraryHolder : UserControl
    {
        /// <summary>
        /// Nothing is loaded until ImageID, ImageSize or Enabled changes; until then m_Image stays
        /// null and nothing is drawn.
        /// </summary>
        private IconLibrary.ImageID m_ImageID = IconLibrary.ImageID.Transparent;
        private IconLibrary.IconSize m_ImageSize = IconLibrary.IconSize.Size_NA;
        private Image m_Image;

        public IconLibraryHolder()
        {
            this.TabStop = false;
            this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>The image shown, centred.</summary>
        [Browsable(false)]
        public Image Image
        {
            get { return m_Image; }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            return m_Image != null ? m_Image.Size : base.GetPreferredSize(proposedSize);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_Image != null)
            {
                // Centring uses integer division: a 16-pixel image in a 25-pixel control starts at
                // (25 − 16) / 2 = 4. An image larger than the control gets a negative offset and
                // is cut off on both sides.
                e.Graphics.DrawImage(m_Image, (Width - m_Image.Width) / 2, (Height - m_Image.Height) / 2, m_Image.Width, m_Image.Height);
            }
        }

        [Category("Appearance")]
        public IconLibrary.ImageID ImageID
        {
            get { return m_ImageID; }
            set { m_ImageID = value; LoadImage(); }
        }

        [Category("Appearance")]
        public IconLibrary.IconSize ImageSize
        {
            get { return m_ImageSize; }
            set { m_ImageSize = value; LoadImage(); }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // The enabled flag is an input to GetImage, so the image is fetched again here.
            LoadImage();
        }

        private void LoadImage()
        {
            m_Image = IconLibrary.GetImage(m_ImageID, this.Enabled, m_ImageSize);
            if (this.AutoSize)
            {
                // Size.Empty only matters for the base fallback, because GetPreferredSize ignores
                // the proposed size whenever an image exists.
                this.Size = GetPreferredSize(Size.Empty);
            }
            this.Invalidate();
        }
    }
}
