using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.WinFormsControls;
using Obrotro.CMI.PSE.Utils;
using ColorDepth=Obrotro.CMI.PSE.Core.Resources.IconColorDepth;

namespace Obrotro.CMI.PSE.Core.ServiceManager.Resources
{
    /// <summary>
    /// Provides a services for accessing custom icons and images defined in a resource file.
    /// </summary>
    public class IconResourceService : ServiceBase, IResIcon, IDisposable
    {
        /// <summary>
        /// Keys are resource names built by BuildImageName. For example, id X at 32-bit, 16x16 is
        /// stored under "X_H32BIT_16". Images returned from here stay owned by the cache and are
        /// disposed in Dispose.
        /// </summary>
        Dictionary<string, Image> m_imageCache = new Dictionary<string, Image>();
        /// <summary>
        /// Keys are id.ToString(), the same text used to build the "_ICON" resource name.
        /// </summary>
        Dictionary<string, Icon> m_iconCache = new Dictionary<string, Icon>();
        /// <summary>
        /// Keys are the SHA-1 digest of the icon bytes. Entries are never removed.
        /// </summary>
        Dictionary<string, CustomImagesEntry> m_customImages = new Dictionary<string, CustomImagesEntry>();

        /// <summary>
        /// These fallbacks are shared by every instance and are not released by Dispose.
        /// </summary>
        private static readonly Bitmap s_defaultImage = new Bitmap(1, 1);
        private static readonly Icon s_defaultIcon = Icon.FromHandle(s_defaultImage.GetHicon());

        /// <summary>
        /// This caps the number of custom entries. Once it is reached, new data is not cached and
        /// GetCachedCustomImages returns null.
        /// </summary>
        private const int s_maxCustomImageCacheSize = 1000;

        /// <summary>
        /// Suffixes are joined as id + depth part + size part. For example, 8-bit and 32x32 give
        /// "_H256_32".
        /// </summary>
        private const string s_color32bit = "_H32BIT";
        private const string s_color8bit = "_H256";
        private const string s_color4bit = "_L16";
        private const string s_size16x16 = "_16";
        private const string s_size32x32 = "_32";
        /// <summary>
        /// This suffix is used only for IconType.Product.
        /// </summary>
        private const string s_size118x18 = "_118";

        /// <summary>
        /// One hasher instance is shared by all service instances.
        /// </summary>
        static readonly SHA1CryptoServiceProvider hasher = new SHA1CryptoServiceProvider();

        /// <summary>
        /// The small (16x16) image of the icon, in the best colour depth there is.
        /// </summary>
        public System.Drawing.Image GetCachedImage(IconId id)
        {
            return GetCachedImage(id, IconType.Normal16x16, IconColorDepth.Best);
        }

        /// <summary>
        /// The image of the icon in the given size, in the best colour depth there is.
        /// </summary>
        public System.Drawing.Image GetCachedImage(IconId id, IconType imageSize)
        {
            return GetCachedImage(id, imageSize, IconColorDepth.Best);
        }

        /// <summary>
        /// Gets the Image cached by a project level resource file.
        /// </summary>
        /// <param name="id">Id of the image to get.</param>
        /// <param name="imageSize">Image size to get.</param>
        /// <param name="requestedColorDepth">Desired color depth for the icon.</param>
        /// <returns>The image on success. On failure, a resource exception will be thrown.</returns>
        public System.Drawing.Image GetCachedImage(IconId id, IconType imageSize, IconColorDepth requestedColorDepth)
        {
            if (id == null)
                throw new ArgumentNullException("id");

            // Never return null
            return this.LookupImage(id, imageSize, requestedColorDepth) ?? s_defaultImage;
        }

        /// <summary>
        /// Gets the icon cached by a project level resource file.
        /// </summary>
        /// <param name="id">Id of the icon to get.</param>
        /// <returns>The requestd icon object on success.</returns>
        /// <exception cref="ResourceException">On failure, a ResourceException will be thrown.</exception>
        public Icon GetCachedIcon(IconId id)
        {
            if (id == null)
                throw new ArgumentNullException("id");

            // Never return null
            return this.LookupIcon(id) ?? s_defaultIcon;
        }

        /// <summary>
        /// Gets the icon not cached by a project level resource file.
        /// </summary>
        /// <param name="id">Id of the icon to get.</param>
        /// <param name="imageSize">Image size of the icon to get.</param>
        /// <param name="requestedColorDepth">Desired color depth for the icon.</param>
        /// <returns>The uncached icon object on success.</returns>
        public Icon GetUncachedIcon(IconId id, IconType imageSize, IconColorDepth requestedColorDepth)
        {
            if (id == null)
                throw new ArgumentNullException("id");

            // This may be a cached image. The icon built from it is new on every call.
            Image image = this.LookupImage(id, imageSize, requestedColorDepth);

            // Never return null
            return (image == null) ? s_defaultIcon : ((image != null) ? ConvertImageToIcon(image) : s_defaultIcon);
        }

        /// <summary>
        /// Resize the image to a small image.
        /// </summary>
        /// <param name="fullSizeImage">The image to resize.</param>
        /// <returns>The resized image.</returns>
        public Image ResizeToSmallImage(Image fullSizeImage)
        {
            return CreateSmallImage(fullSizeImage);
        }

        /// <summary>
        /// Resize the image to a large image.
        /// </summary>
        /// <param name="smallImage">The image to resize.</param>
        /// <returns>The resized image.</returns>
        public Image ResizeToLargeImage(Image smallImage)
        {
            return CreateLargeImage(smallImage);
        }

        /// <summary>
        /// Gets the image cached by the icon resource service, converting the specified image into an iconf in the process if necessary.
        /// </summary>
        /// <param name="imageData">A byte array containing image data.</param>
        /// <returns>The converted image entry.</returns>
        /// <exception cref="InvalidDataException">if the format of <paramref name="imageData"/> cannot be understood.</exception>
        public CustomImagesEntry GetCachedCustomImages(byte[] imageData)
        {
            // Byte arrays can't be keys into another dictionary directly (because they always probably won't
            // have the same hashcode), so compute a hash on it and use that.
            string key = new string(Encoding.Unicode.GetChars(hasher.ComputeHash(imageData)));

            // The 20-byte SHA-1 digest is read as UTF-16 characters to form the string key, so
            // identical data always maps to the same entry.
            CustomImagesEntry entry;
            if (m_customImages.TryGetValue(key, out entry))
                // Found it in the cache!
                return entry;

            // When the cache is full, the caller gets null and must handle it; nothing is evicted.
            if (m_customImages.Count >= s_maxCustomImageCacheSize)
                // Cache full!
                return null;

            using (MemoryStream stm = new MemoryStream(imageData))
            {
                // imageData must be in icon format. Any other format makes the Icon constructor
                // throw, and nothing is cached.
                using (Icon newIcon = new Icon(stm))
                {
                    // ToBitmap returns a separate bitmap, so it stays valid after newIcon is
                    // disposed.
                    Bitmap bmp = newIcon.ToBitmap();
                    Bitmap reducedBmp = ImageUtils.ReduceColorDepth(bmp);

                    // ReduceColorDepth may hand back its input, so the original is disposed only
                    // when a different bitmap came back.
                    if (!object.ReferenceEquals(bmp, reducedBmp))
                        bmp.Dispose();

                    entry = new CustomImagesEntry();
                    entry.LargeImage = reducedBmp;
                    // If the large image already has a side of 16, SmallImage is the same object
                    // as LargeImage.
                    entry.SmallImage = this.ResizeToSmallImage(entry.LargeImage);
                }
            }

            m_customImages.Add(key, entry);

            return entry;
        }

        /// <summary>
        /// The large image made from custom icon data, through the custom image cache; null when
        /// the cache is full.
        /// </summary>
        public System.Drawing.Image GetCustomLargeImage(byte[] imageData)
        {
            CustomImagesEntry entry = GetCachedCustomImages(imageData);
            return (entry == null) ? null : entry.LargeImage;
        }

        /// <summary>
        /// Gets a byte array containing the specified image's icon data.
        /// </summary>
        /// <param name="srcImage">An image object containing image data.</param>
        /// <returns>A byte array containing icon data.</returns>
        public byte[] GetIconData(Image srcImage)
        {
            if (srcImage == null)
                throw new ArgumentNullException("srcImage");

            // The temporary icon is disposed only after its bytes have been copied out.
            using (Icon icon = ConvertImageToIcon(srcImage))
            {
                return GetIconData(icon);
            }
        }

        /// <summary>
        /// Gets a byte array containing the specified icon data.
        /// </summary>
        /// <param name="srcIcon">An icon object containing valid icon data.</param>
        /// <returns>A byte array containing icon data.</returns>
        public byte[] GetIconData(Icon srcIcon)
        {
            if (srcIcon == null)
                throw new ArgumentNullException("srcIcon");

            using (MemoryStream ms = new MemoryStream())
            {
                // Save writes the icon file format, so the bytes can be read back with new
                // Icon(stream).
                srcIcon.Save(ms);

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Gets an image from the iconStream uncached.
        /// </summary>
        /// <param name="ctxIcon">icon object containing image data.</param>
        /// <returns>An Image object generated from image stream.</returns>
        public Image GetUncachedImage(CtxIcon ctxIcon)
        {
            if (ctxIcon == null)
                throw new ArgumentNullException("ctxIcon");

            using (MemoryStream ms = new MemoryStream(ctxIcon.IconStream))
            {
                using (Icon icon = new Icon(ms))
                {
                    // ToBitmap copies the pixels, so the result outlives the icon and stream. The
                    // caller owns it.
                    return icon.ToBitmap();
                }
            }
        }

        /// <summary>
        /// Create a resource manager from an ResIcon resource file.
        /// </summary>
        /// <param name="iconIdType">Type of an ResIcon resource file.</param>
        /// <returns>The resource managet on success. Otherwise, the function will throw a resouce exception.</returns>
        private static ResourceManager GetResourceManager(Type iconIdType)
        {
            // The resource base name is the full name of the IconId subtype, looked up in that
            // type's assembly. Each IconId subclass therefore has its own resource set.
            return new ResourceManager(iconIdType.FullName, iconIdType.Assembly);
        }

        /// <summary>
        /// Creates a cached image.
        /// </summary>
        /// <param name="id">Id of the image.</param>
        /// <param name="size">Size of the image.</param>
        /// <returns>The image. Otherwise, a resource exception will be thrown.</returns>
        private Image LookupImage(IconId id, IconType size, IconColorDepth colorDepth)
        {
            // Is the image cached?
            Image result = this.LookupImageInCache(id, size, colorDepth);
            // A cache hit returns the shared cached instance without touching the resources.
            if (result != null)
                return result;

            // Nope, find it in the resource.

            result = LookupImageInResx(id, size, colorDepth, GetResourceManager(id.GetType()));

            // The assert only reports. A null result still returns, and GetCachedImage replaces it
            // with the default image. Results are cached under their Tag, except Product size,
            // which is reloaded on every call.
            Services.Tracer.Main.Assert(result != null, "Image {0} not found", id.ToString());

            // Add to cache if not 118x18
            if (size != IconType.Product && result != null)
                m_imageCache.Add(result.Tag.ToString(), result);

            return result;
        }

        private Image LookupImageInResx(IconId id, IconType size, IconColorDepth requestedColorDepth, ResourceManager manager)
        {
            // The requested depth is clamped to what the primary screen supports before the name
            // is built.
            IconColorDepth colorDepth = GetBestColorDepth(requestedColorDepth);

            string imgName = BuildImageName(id, size, colorDepth);

            // GetObject returns null for a missing name, which triggers the fallback below.
            object obj = manager.GetObject(imgName);

            Image result = obj as Image;
            if (result == null)
            {
                // A resource stored as an Icon is accepted too and converted to a new bitmap.
                Icon ret = obj as Icon;
                if (ret != null)
                    result = ret.ToBitmap();
            }

            // Only an unspecified depth falls back, one level at a time (32 to 8 to 4). Stepping
            // with -- needs Color4Bit, Color8Bit and Color32Bit to be consecutive ascending
            // values.
            if (result == null && requestedColorDepth == IconColorDepth.Unspecified)
            {
                while (result == null && colorDepth != IconColorDepth.Color4Bit)
                {
                    colorDepth--;
                    result = LookupImageInResx(id, size, colorDepth, manager);
                }
            }

            // After a successful fallback, this overwrites the Tag set by the inner call. The Tag,
            // and so the cache key, carry the depth first tried, not the one found.
            if (result != null)
                result.Tag = imgName;

            return result;
        }

        // Locate the image in the cache
        private Image LookupImageInCache(IconId id, IconType size, IconColorDepth requestedColorDepth)
        {
            Image result;

            // The name uses the same clamped depth as LookupImageInResx, so cache keys line up
            // with the Tags stored by LookupImage.
            IconColorDepth colorDepth = GetBestColorDepth(requestedColorDepth);

            string imgName = BuildImageName(id, size, colorDepth);

            if (m_imageCache.TryGetValue(imgName, out result))
                return result;

            // If not found and no color depth is specified, need looknup the lower color icon.
            if (requestedColorDepth == IconColorDepth.Unspecified)
            {
                // This steps down the same way as the resource lookup, so an unspecified request
                // can be answered by a lower-depth entry.
                while (result == null && colorDepth != IconColorDepth.Color4Bit)
                {
                    colorDepth--;
                    result = LookupImageInCache(id, size, colorDepth);
                }
            }

            return result;
        }

        /// <summary>
        /// Creates a cached icon.
        /// </summary>
        /// <param name="id">Id of the icon.</param>
        /// <returns>The icon. Otherwise, a resource exception will be thrown.</returns>
        private Icon LookupIcon(IconId id)
        {
            ResourceManager resourceManager = GetResourceManager(id.GetType());

            // Is the icon cached?
            Icon result = this.LookupIconInCache(id);
            if (result != null)
                return result;

            // Nope, find it in the resource.

            result = LookupIconInResx(id, resourceManager);

            // The assert only reports. A null icon is not cached, and GetCachedIcon returns the
            // default icon instead.
            Services.Tracer.Main.Assert(result != null, "Icon {0} not found", id.ToString());

            // Add to cache
            if (result != null)
                m_iconCache.Add(id.ToString(), result);

            return result;
        }

        // Locate the icon in the cache
        private Icon LookupIconInCache(IconId id)
        {
            Icon found;
            if (!m_iconCache.TryGetValue(id.ToString(), out found))
                return null;

            return found;
        }

        private static Icon LookupIconInResx(IconId id, ResourceManager manager)
        {
            // A missing resource gives null. A resource of another type makes the cast throw.
            return (Icon)manager.GetObject(id.ToString() + "_ICON");
        }

        private static Image CreateSmallImage(Image largeImage)
        {
            // If either side is already 16, the same instance is returned; for example, 16x32
            // comes back unchanged.
            if (largeImage.Height == 16 || largeImage.Width == 16)  // Only if not already resolve
                return largeImage;

            // This scales to exactly 16x16 and does not keep the aspect ratio.
            Image smallImage = largeImage.GetThumbnailImage(16, 16, () => { return true; }, IntPtr.Zero);

            using (var ilist = new ImageList())
            {
                // In low-resolution colour mode the list stores 8-bit images, otherwise 32-bit.
                ilist.ColorDepth = (ObrotroColors.LowResColorMode) ? System.Windows.Forms.ColorDepth.Depth8Bit : System.Windows.Forms.ColorDepth.Depth32Bit;
                ilist.ImageSize = new Size(16, 16);
                ilist.Images.Add(smallImage);

                // The ImageList indexer returns a new bitmap, so the result outlives the disposed
                // list.
                return ilist.Images[0];
            }
        }

        // Can't use image.GetThumbnailImage() in this case b/c that will scale the iamge up with jaggies.
        private static Image CreateLargeImage(Image smallImage)
        {
            // Only if not already resolve
            if (smallImage.Height == 32 || smallImage.Width == 32)
                return smallImage;

            // A 16x16 source is stretched to 32x32, a scale factor of 2.
            var ret = new Bitmap(32, 32);

            using (var g = Graphics.FromImage(ret))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.DrawImage(smallImage, 0, 0, 32, 32);
            }

            return ret;
        }

        /// <summary>
        /// Convert an Image into an Icon.
        /// </summary>
        /// <param name="image">The Image to convert.</param>
        /// <returns>The Icon on success. Otherwise, a ResourceException will be thrown.</returns>
        private static Icon ConvertImageToIcon(Image image)
        {
            // GetHicon copies the pixels into a new icon handle, so disposing the bitmap
            // afterwards leaves the icon usable.
            using (Bitmap bitmap = new Bitmap(image))
            {
                IntPtr hIcon = bitmap.GetHicon();
                try
                {
                    using (Icon temp = Icon.FromHandle(hIcon))
                    {
                        return (Icon)temp.Clone();
                    }
                }
                finally
                {
                    try
                    {
                        DestroyIcon(hIcon);
                    }
                    // Where user32 has no DestroyIcon (Mono on Linux), the handle is not a Windows icon.
                    catch (Exception e) when (e is EntryPointNotFoundException || e is DllNotFoundException)
                    {
                    }
                }
            }
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyIcon(IntPtr hIcon);

        // Choose the color depth
        // The color depth of a 124x18 image and a normal image can not be different.
        // The default color depth is the current color depth.
        private static IconColorDepth GetBestColorDepth(IconColorDepth requestedColorDepth)
        {
            // bpp is bits per pixel
            int bitsPerPixel = Screen.PrimaryScreen.BitsPerPixel;

            // For example, a 16 bpp screen gives Color8Bit and a 4 bpp screen gives Color4Bit.
            if (requestedColorDepth == IconColorDepth.Unspecified)
            {
                if (bitsPerPixel >= 32)
                    return IconColorDepth.Color32Bit;

                else if (bitsPerPixel >= 8)
                    return IconColorDepth.Color8Bit;

                else
                    return IconColorDepth.Color4Bit;
            }
            else
            {
                // A requested depth is kept only if the screen supports it. Everything else, such
                // as Color32Bit on a 24 bpp screen, drops straight to Color4Bit, not to Color8Bit.
                if (bitsPerPixel >= 32 && requestedColorDepth == IconColorDepth.Color32Bit)
                    return IconColorDepth.Color32Bit;

                else if (bitsPerPixel >= 8 && requestedColorDepth == IconColorDepth.Color8Bit)
                    return IconColorDepth.Color8Bit;

                else
                    return IconColorDepth.Color4Bit;
            }
        }

        // Build the name of a image
        // The image name defods the icon id, the image color depth and image size
        private static string BuildImageName(IconId id, IconType size, IconColorDepth colorDepth)
        {
            // For example, id X, Color4Bit and IconType.Product give "X_L16_118".
            return id + GetFileNamePart(colorDepth) + GetFileNamePart(size);
        }

        // Converts an icon depth to a string
        private static string GetFileNamePart(IconColorDepth depth)
        {
            switch (depth)
            {
                case ColorDepth.Color32Bit:
                    return IconResourceService.s_color32bit;

                case ColorDepth.Color8Bit:
                    return IconResourceService.s_color8bit;

                case ColorDepth.Color4Bit:
                // Unspecified and unknown depths map to the 4-bit suffix.
                default:
                    return IconResourceService.s_color4bit;
            }
        }

        // Converts an image size to a file name
        private static string GetFileNamePart(IconType size)
        {
            switch (size)
            {
                case IconType.Product:
                    return IconResourceService.s_size118x18;

                case IconType.Normal32x32:
                    return IconResourceService.s_size32x32;

                case IconType.Normal16x16:
                // Unknown sizes map to the 16x16 suffix.
                default:
                    return IconResourceService.s_size16x16;
            }
        }

        #region Service Implementation

        /// <summary>
        /// Initializes this service.
        /// </summary>
        /// <returns>True when successful, False otherwise.</returns>
        protected override bool InitializeServiceImp()
        {
            return true;
        }

        /// <summary>
        /// Unloads this service.
        /// </summary>
        protected override void UnloadServiceImp()
        {
        }

        /// <summary>
        /// Dispose. Free up cached data.
        /// </summary>
        /// <param name="disposing">True if we're disposing this object.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only a call with true releases the cached objects. The finalizer passes false, so it
            // releases nothing.
            if (disposing)
            {
                foreach (IDisposable d in m_imageCache.Values)
                    d.Dispose();

                foreach (IDisposable d in m_iconCache.Values)
                    d.Dispose();

                foreach (CustomImagesEntry d in m_customImages.Values)
                {
                    d.LargeImage.Dispose();
                    d.SmallImage.Dispose();
                }

                // After Dispose, any call that touches these caches throws NullReferenceException.
                this.m_imageCache = null;
                this.m_iconCache = null;
                this.m_customImages = null;
            }
        }

        /// <summary>
        /// Called to Dispose.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalize.
        /// </summary>
        ~IconResourceService()
        {
            this.Dispose(false);
        }

        #endregion
    }

    /// <summary>
    /// Wrapper to describe a custom image for a custom button.
    /// </summary>
    public class CustomImagesEntry
    {
        /// <summary>
        /// Access the large image.
        /// </summary>
        public Image LargeImage { get; internal set; }

        /// <summary>
        /// Access the small image.
        /// </summary>
        public Image SmallImage { get; internal set; }

        /// <summary>
        /// Override of the CommonBase Equals function.
        /// We need to implement this because it specificially implements ==
        /// </summary>
        /// <param name="obj">The object to compare this to.</param>
        /// <returns>True if the objects are equal.</returns>
        public override bool Equals(object obj)
        {
            var other = obj as CustomImagesEntry;

            if (other == null)
                return false;

            // Image does not overload ==, so two entries are equal only when they hold the same
            // image objects.
            return (this.LargeImage == other.LargeImage) && (this.SmallImage == other.SmallImage);
        }

        /// <summary>
        /// Override of the CommonBase GetHashCode function.
        /// We need to implement this because it specificially implements ==
        /// </summary>
        /// <returns>The hash code of this object.</returns>
        public override int GetHashCode()
        {
            // This throws if either image is null. Entries built by GetCachedCustomImages always
            // have both images set.
            return this.LargeImage.GetHashCode() ^ this.SmallImage.GetHashCode();
        }

        /// <summary>
        /// Compare myself to another, value based
        /// </summary>
        /// <param name="left">Object to compare.</param>
        /// <param name="right">Comparison wrt to this object.</param>
        /// <returns>T/F</returns>
        public static bool operator==(CustomImagesEntry left, CustomImagesEntry right)
        {
            // Same reference, including both null, counts as equal. The null checks below cast to
            // object so they don't call this operator again.
            if (object.ReferenceEquals(left, right))
                return true;

            // If one is null and the other isn't, they are not equal
            if ((object)left == null || (object)right == null)
                return false;

            return left.Equals(right);
        }

        /// <summary>
        /// Compare myself to another, value based for OPPOSITE
        /// </summary>
        /// <param name="left">Object to compare.</param>
        /// <param name="right">Comparison wrt to this object.</param>
        /// <returns>T/F</returns>
        public static bool operator!=(CustomImagesEntry left, CustomImagesEntry right)
        {
            // This is defined through == so the two operators can never disagree.
            return !(left == right);
        }
    }
}
