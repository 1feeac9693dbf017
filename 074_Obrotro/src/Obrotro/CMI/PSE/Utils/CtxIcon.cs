/*
 * Holds one icon both as raw icon bytes and as a decoded bitmap, keeping the two in step when
 * built from either form or when the bytes are set. Only the byte form takes part in XML
 * serialization; the image is rebuilt whenever IconStream is assigned a non-null value.
 */
using System;
using System.IO;
using System.Drawing;
using System.Xml.Serialization;

namespace Obrotro.CMI.PSE.Utils
{
    public class CtxIcon
    {
        private byte[] iconStream;

        private Image image;

        /// <summary>
        /// Decodes the bytes through an Icon into a Bitmap; the streams and Icon are disposed,
        /// while the stored array is the caller's own.
        /// </summary>
        public CtxIcon(byte[] iconStream)
        {
            this.iconStream = iconStream;
            using (MemoryStream imageStream = new MemoryStream(iconStream))
            {
                using (Icon icon = new Icon(imageStream))
                {
                    image = icon.ToBitmap();
                }
            }
        }

        public CtxIcon(Icon icon)
        {
            if (icon == null)
            {
                throw new ArgumentNullException("icon");
            }

            // The bitmap is taken before saving, so both fields come from the same icon.
            image = icon.ToBitmap();

            using (MemoryStream imageStream = new MemoryStream())
            {
                icon.Save(imageStream);
                imageStream.Flush();
                // ToArray copies only the written bytes, not the stream's whole buffer.
                iconStream = imageStream.ToArray();
            }
        }

        private CtxIcon()
        {

        }

        public byte[] IconStream
        {
            get
            {
                return iconStream;
            }
            // Setting the bytes rebuilds IconImage from them.
            set
            {
                iconStream = value;
                // Assigning null clears the bytes but leaves the previously decoded image in
                // place.
                if (value != null)
                {
                    using (MemoryStream imageStream = new MemoryStream(value))
                    {
                        using (Icon icon = new Icon(imageStream))
                        {
                            image = icon.ToBitmap();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Excluded from XML so serialization round-trips through IconStream alone; setting this
        /// property does not update IconStream.
        /// </summary>
        [XmlIgnore]
        public Image IconImage
        {
            get
            {
                return image;
            }
            set
            {
                image = value;
            }
        }
    }
}
