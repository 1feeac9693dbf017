/*
 * Loads a fixed set of icons from the assembly resources and serves them as 16x16 and 32x32 Icon
 * or Image objects at 32-bit or 8-bit color depth. A single static instance, built on first use of
 * the type, does all the loading in its constructor. InitializeComponent creates nine ImageLists,
 * LoadImageLists fills each with one image per IconId in enum order, and PopulateImageCache copies
 * each list into a List<Image>. The static getters then index those lists and caches by
 * (int)IconId. GetIcon converts an ImageList entry to an Icon once per id and keeps it in a
 * Hashtable.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using Obrotro.PasswordManager.Admin.CommonControls.Properties;
using Obrotro.WinFormsControls;

namespace Obrotro.PasswordManager.Admin.CommonControls
{
    public class IconLibrary : System.ComponentModel.Component
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created when the class is first used, and every static getter reads from this instance
        /// only; IconLibrary objects made through the public constructors or the designer load
        /// their own copies, which the getters never touch.
        /// </summary>
        private static IconLibrary instance = new IconLibrary();
        public enum IconType
        {
            ICON_16x16 = 0,
            ICON_32x32 = 1,
            ICON_48x48 = 2,
        }
        public enum IconId
        {
            DEPLOYMENTS_FOLDER = 0,
            DEPLOYMENT,
            APPLICATIONGROUP,
            APPLICATIONS_FOLDER,
            APPLICATION_HOST,
            APPLICATION_WEB,
            APPLICATION_DESKTOP,
            POLICIES_FOLDER,
            POLICY,
            IDENTITY_VERIFICATION_FOLDER,
            QUESTION_BASED_AUTHENTICATION,
            APPLICATION_UNKNOWN,
            ADT_TOOL,
            GROUP_DEPLOYMENT,
            SNAPIN,
            /// <summary>
            /// Sentinel: LoadImageLists stops before it, so the 15 ids above it are the valid
            /// indexes, and passing MAX_ICON to a getter indexes past the end of the lists.
            /// </summary>
            MAX_ICON
        }
        /// <summary>
        /// Each list gets one image per IconId in ascending id order, so position (int)IconId holds
        /// that icon; size and color depth come from InitializeComponent.
        /// </summary>
        private ImageList m_16x16IconList32Bit;
        private ImageList m_32x32IconList32Bit;
        private ImageList m_48x48IconList32Bit;
        private ImageList m_16x16IconList8Bit;
        private ImageList m_32x32IconList8Bit;
        private ImageList m_48x48IconList8Bit;
        private ImageList m_16x16IconList4Bit;
        private ImageList m_32x32IconList4Bit;
        private ImageList m_48x48IconList4Bit;
        // Icon id to Icon object
        private Hashtable m_16x16Icons4BitHash = new Hashtable();
        private Hashtable m_16x16Icons8BitHash = new Hashtable();
        private Hashtable m_16x16Icons32BitHash = new Hashtable();
        private Hashtable m_32x32Icons4BitHash = new Hashtable();
        private Hashtable m_32x32Icons8BitHash = new Hashtable();
        private Hashtable m_32x32Icons32BitHash = new Hashtable();
        private Hashtable m_48x48Icons4BitHash = new Hashtable();
        private Hashtable m_48x48Icons8BitHash = new Hashtable();
        private Hashtable m_48x48Icons32BitHash = new Hashtable();

        // Images from ImageList
        private List<Image> m_16x16Image4BitCache = new List<Image>();
        /// <summary>
        /// Filled once in the constructor so the image getters return the same Image object on
        /// every call instead of reading the ImageList again.
        /// </summary>
        private List<Image> m_16x16Image8BitCache = new List<Image>();
        private List<Image> m_16x16Image32BitCache = new List<Image>();
        private List<Image> m_32x32Image4BitCache = new List<Image>();
        private List<Image> m_32x32Image8BitCache = new List<Image>();
        private List<Image> m_32x32Image32BitCache = new List<Image>();
        private List<Image> m_48x48Image4BitCache = new List<Image>();
        private List<Image> m_48x48Image8BitCache = new List<Image>();
        private List<Image> m_48x48Image32BitCache = new List<Image>();

        /// <summary>
        /// Chains to the parameterless constructor so the icons are loaded before the instance is
        /// registered with the container, which then disposes it along with its other components.
        /// </summary>
        public IconLibrary(IContainer container)
            : this()
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
        }
        public IconLibrary()
        {
            // Order matters: InitializeComponent creates the ImageLists that LoadImageLists fills,
            // and the caches copy whatever the lists hold at that moment, so caching before
            // loading would leave them empty.
            InitializeComponent();
            LoadImageLists();
            PopulateImageCache(m_16x16IconList4Bit, m_16x16Image4BitCache);
            PopulateImageCache(m_16x16IconList8Bit, m_16x16Image8BitCache);
            PopulateImageCache(m_16x16IconList32Bit, m_16x16Image32BitCache);
            PopulateImageCache(m_32x32IconList4Bit, m_32x32Image4BitCache);
            PopulateImageCache(m_32x32IconList8Bit, m_32x32Image8BitCache);
            PopulateImageCache(m_32x32IconList32Bit, m_32x32Image32BitCache);
            PopulateImageCache(m_48x48IconList4Bit, m_48x48Image4BitCache);
            PopulateImageCache(m_48x48IconList8Bit, m_48x48Image8BitCache);
            PopulateImageCache(m_48x48IconList32Bit, m_48x48Image32BitCache);
        }

        private void PopulateImageCache(ImageList list, List<Image> imageCache)
        {
            foreach (Image image in list.Images)
            {
                imageCache.Add(image);
            }
        }

        private void LoadImageLists()
        {
            System.Resources.ResourceManager resMgr = Obrotro.PasswordManager.Admin.CommonControls.Properties.Resources.ResourceManager;

            Icon icon;

            for (int iconResId = (int)IconId.DEPLOYMENTS_FOLDER; iconResId < (int)IconId.MAX_ICON; iconResId++)
            {
                // The enum member name is the resource key, e.g. IconId.POLICY reads the resource
                // named "POLICY"; a key with no Icon resource yields null, and icon.Save then
                // throws in GetIconStream.
                string resName = ((IconId)iconResId).ToString();

                icon = (Icon)resMgr.GetObject(resName);
                // The extractor is built from the saved icon data, and each GetBestIcon call below
                // asks it for one size and bit depth; the result goes to the list of matching size
                // and depth.
                Stream strm = GetIconStream(icon);
                IconExtractor extractor = new IconExtractor(strm);

                // Images with sizes 16X16 and 32X32 supporting different colors
                icon = extractor.GetBestIcon(new Size(16, 16), 4);
                m_16x16IconList4Bit.Images.Add(icon);

                icon = extractor.GetBestIcon(new Size(32, 32), 4);
                m_32x32IconList4Bit.Images.Add(icon);

                icon = extractor.GetBestIcon(new Size(16, 16), 8);
                m_16x16IconList8Bit.Images.Add(icon);

                icon = extractor.GetBestIcon(new Size(32, 32), 8);
                m_32x32IconList8Bit.Images.Add(icon);

                icon = extractor.GetBestIcon(new Size(16, 16), 32);
                m_16x16IconList32Bit.Images.Add(icon);

                icon = extractor.GetBestIcon(new Size(32, 32), 32);
                m_32x32IconList32Bit.Images.Add(icon);

                // Images with sizes 48X48 supporting different colors
                icon = extractor.GetBestIcon(new Size(48, 48), 4);
                m_48x48IconList4Bit.Images.Add(icon);

                icon = extractor.GetBestIcon(new Size(48, 48), 8);
                m_48x48IconList8Bit.Images.Add(icon);

                icon = extractor.GetBestIcon(new Size(48, 48), 32);
                m_48x48IconList32Bit.Images.Add(icon);
            }
        }

        private static Stream GetIconStream(Icon icon)
        {
            Stream strm = new MemoryStream();
            icon.Save(strm);
            // Rewinds the stream so a reader starts at the first byte Save wrote instead of at the
            // end.
            strm.Position = 0;
            return strm;
        }

        private static Icon GetICon(
            IconId iconId,
            bool lowRes,
            Hashtable iconHash,
            Hashtable iconHashLowRes,
            ImageList iconList,
            ImageList iconListLowRes)
        {
            // The 8-bit hash and list are used when ObrotroColors.LowResColorMode is set, the
            // 32-bit pair otherwise.
            if (ObrotroColors.LowResColorMode)
            {
                return GetIcon(iconId,iconHashLowRes, iconListLowRes);
            }

            return GetIcon(iconId, iconHash, iconList);
        }

        private static Icon GetIcon(
            IconId iconId,
            Hashtable iconHash,
            ImageList iconList)
        {
            // The Hashtable key is the boxed IconId, so each id is converted once per color depth
            // and later calls return the same Icon object.
            Icon icon = (Icon)iconHash[iconId];

            if (icon != null)
            {
                return icon;
            }

            // The ImageList entry at the id's index is copied into a Bitmap whose icon handle
            // backs the returned Icon.
            Bitmap bitmap = new Bitmap(iconList.Images[(int)iconId]);
            icon = Icon.FromHandle(bitmap.GetHicon());

            iconHash.Add(iconId, icon);

            return icon;
        }
       
        /// <summary>
        /// Both icon getters resolve through GetICon, so their color depth follows
        /// ObrotroColors.LowResColorMode.
        /// </summary>
        public static Icon GetSmallIcon(IconId iconId, bool lowRes)
        {
            return GetICon(
                iconId,
                lowRes,
                instance.m_16x16Icons32BitHash, 
                instance.m_16x16Icons8BitHash,
                instance.m_16x16IconList32Bit, 
                instance.m_16x16IconList8Bit);
        }

        /// <summary>
        /// The lowRes argument picks the cache: GetSmallImage(IconId.POLICY, true) returns element
        /// 8 of the 16x16 8-bit cache, and false returns element 8 of the 32-bit one.
        /// </summary>
        public static Image GetSmallImage(IconId iconId, bool lowRes)
        {
            if (lowRes)
            {
                return instance.m_16x16Image8BitCache[(int) iconId];
            }
            else
            {
                return instance.m_16x16Image32BitCache[(int)iconId];
            }
        }


        public static Icon GetLargeIcon(IconId iconId, bool lowRes)
        {
            return GetICon(
                iconId,
                lowRes,
                instance.m_32x32Icons32BitHash, 
                instance.m_32x32Icons8BitHash,
                instance.m_32x32IconList32Bit, 
                instance.m_32x32IconList8Bit);
        }

        /// <summary>
        /// Same indexing as GetSmallImage, on the 32x32 caches.
        /// </summary>
        public static Image GetLargeImage(IconId iconId, bool lowRes)
        {
            if (lowRes)
            {
                return instance.m_32x32Image8BitCache[(int)iconId];
            }
            else
            {
                return instance.m_32x32Image32BitCache[(int)iconId];
            }
        }


        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_16x16IconList32Bit = new System.Windows.Forms.ImageList(this.components);
            this.m_32x32IconList32Bit = new System.Windows.Forms.ImageList(this.components);
            this.m_16x16IconList8Bit = new System.Windows.Forms.ImageList(this.components);
            this.m_32x32IconList8Bit = new System.Windows.Forms.ImageList(this.components);
            this.m_16x16IconList4Bit = new System.Windows.Forms.ImageList(this.components);
            this.m_32x32IconList4Bit = new System.Windows.Forms.ImageList(this.components);
            this.m_48x48IconList4Bit = new System.Windows.Forms.ImageList(this.components);
            this.m_48x48IconList8Bit = new System.Windows.Forms.ImageList(this.components);
            this.m_48x48IconList32Bit = new System.Windows.Forms.ImageList(this.components);
            // 
            // m_16x16IconList32Bit
            // 
            this.m_16x16IconList32Bit.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.m_16x16IconList32Bit.ImageSize = new System.Drawing.Size(16, 16);
            this.m_16x16IconList32Bit.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_32x32IconList32Bit
            // 
            this.m_32x32IconList32Bit.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.m_32x32IconList32Bit.ImageSize = new System.Drawing.Size(32, 32);
            this.m_32x32IconList32Bit.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_16x16IconList8Bit
            // 
            this.m_16x16IconList8Bit.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.m_16x16IconList8Bit.ImageSize = new System.Drawing.Size(16, 16);
            this.m_16x16IconList8Bit.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_32x32IconList8Bit
            // 
            this.m_32x32IconList8Bit.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.m_32x32IconList8Bit.ImageSize = new System.Drawing.Size(32, 32);
            this.m_32x32IconList8Bit.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_16x16IconList4Bit
            // 
            this.m_16x16IconList4Bit.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
            this.m_16x16IconList4Bit.ImageSize = new System.Drawing.Size(16, 16);
            this.m_16x16IconList4Bit.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_32x32IconList4Bit
            // 
            this.m_32x32IconList4Bit.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
            this.m_32x32IconList4Bit.ImageSize = new System.Drawing.Size(32, 32);
            this.m_32x32IconList4Bit.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_48x48IconList4Bit
            // 
            this.m_48x48IconList4Bit.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
            this.m_48x48IconList4Bit.ImageSize = new System.Drawing.Size(48, 48);
            this.m_48x48IconList4Bit.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_48x48IconList8Bit
            // 
            this.m_48x48IconList8Bit.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.m_48x48IconList8Bit.ImageSize = new System.Drawing.Size(48, 48);
            this.m_48x48IconList8Bit.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_48x48IconList32Bit
            // 
            this.m_48x48IconList32Bit.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.m_48x48IconList32Bit.ImageSize = new System.Drawing.Size(48, 48);
            this.m_48x48IconList32Bit.TransparentColor = System.Drawing.Color.Transparent;

        }
    }
}
