/*
 * Holds one shared instance of image lists loaded from embedded resources. There are small, large,
 * closed and open images, each in a normal and a low-resolution set chosen by the lowRes flag. The
 * Get…Image methods return the image at the IconId's position in the chosen list. The Get…Icon
 * methods turn that image into an Icon once and cache it in a per-kind, per-resolution Hashtable
 * keyed by IconId. GetIconIndex and SetIcons compute flat image indexes for MMC nodes, four per
 * IconId.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.CMI.LicensingExtension
{
	/// <summary>
	/// Provides the icons and images used by the extension.
	/// </summary>
	public class IconLibrary : System.ComponentModel.Component
	{

		/// <summary>
		/// Owns all eight image lists, which are created with it as their container.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Each list names an image at index 0, the position of IconId.SnapIn. The LowRes lists
		/// hold the alternates chosen when lowRes is true.
		/// </summary>
		private System.Windows.Forms.ImageList m_smallIconList;
		private System.Windows.Forms.ImageList m_largeIconList;
		private System.Windows.Forms.ImageList m_closedIconList;
		private System.Windows.Forms.ImageList m_openIconList;
		private System.Windows.Forms.ImageList m_smallIconListLowRes;
        private System.Windows.Forms.ImageList m_largeIconListLowRes;
        private System.Windows.Forms.ImageList m_closedIconListLowRes;
        private System.Windows.Forms.ImageList m_openIconListLowRes;

        private IconLibrary(IContainer container) : this()
        {
            container.Add(this);
        }

        /// <summary>
        /// Created on first use of the class; every static method reads its lists and caches
        /// through it.
        /// </summary>
        private static IconLibrary instance = new IconLibrary();
        /// <summary>
        /// Caches for the Icon methods, one per kind and resolution, keyed by IconId. An entry is
        /// added on the first request and returned on later ones.
        /// </summary>
        Hashtable m_smallIconsHash = new Hashtable();
        Hashtable m_largeIconsHash = new Hashtable();
        Hashtable m_closedIconsHash = new Hashtable();
        Hashtable m_openIconsHash = new Hashtable();      
        Hashtable m_smallIconsHashLowRes = new Hashtable();
        Hashtable m_largeIconsHashLowRes = new Hashtable();
        Hashtable m_closedIconsHashLowRes = new Hashtable();
        Hashtable m_openIconsHashLowRes = new Hashtable();

        private IconLibrary()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Values are used directly as list positions, and SnapIn is 0. Each list names only an
        /// image at position 0, so a new value needs a matching image at its position in every
        /// list.
        /// </summary>
        public enum IconId
        {
            SnapIn,
        }

        /// <summary>
        /// The count of these values sets the block size in GetIconIndex, so adding a kind shifts
        /// every computed index.
        /// </summary>
        public enum IconType
        {
            SmallIcon,
            LargeIcon,
            ClosedIcon,
            OpenIcon,
        }
        public static void SetIcons(Ironring.Management.MMC.BaseNode node, IconLibrary.IconId iconId)
        {
            // A null node is rejected before any index is assigned.
            if(node == null)
            {
                throw new ArgumentNullException("node");
            }
            // Assigns the four indexes of this IconId's block, for example 0, 1, 2 and 3 for
            // SnapIn.
            node.SmallImageIndex = GetIconIndex(iconId, IconLibrary.IconType.SmallIcon);
            node.LargeImageIndex = GetIconIndex(iconId, IconLibrary.IconType.LargeIcon);
            node.ClosedImageIndex = GetIconIndex(iconId, IconLibrary.IconType.ClosedIcon);
            node.OpenImageIndex = GetIconIndex(iconId, IconLibrary.IconType.OpenIcon);
        }

        public static int GetIconIndex(IconLibrary.IconId iconId, IconLibrary.IconType type)
        {
            int numIconTypes = Enum.GetValues(typeof(IconType)).Length;
            // Indexes are laid out in blocks of four per IconId. SnapIn (0) with ClosedIcon (2)
            // gives 0 * 4 + 2 = 2, and an IconId of value 1 with OpenIcon (3) would give 1 * 4 + 3
            // = 7.
            return (int)iconId * numIconTypes + (int)type;
        }

        /// <summary>
        /// *************************** small icons **************************
        /// </summary>
        public static Icon GetSmallIcon(IconLibrary.IconId iconId, bool lowRes)
        {
            Hashtable hash = lowRes ? instance.m_smallIconsHashLowRes : instance.m_smallIconsHash;
            ImageList list = lowRes ? instance.m_smallIconListLowRes : instance.m_smallIconList;

            // A missing key gives null from the Hashtable, which sends the call on to the
            // conversion below.
            Icon smallIcon = (Icon)hash[iconId];
            if (smallIcon != null)
            {
                return smallIcon;
            }

            // Copies the list image into a Bitmap, wraps its icon handle in an Icon and stores it,
            // so the conversion happens once per IconId and resolution.
            Bitmap bitmap = new Bitmap(list.Images[(int)iconId]);
            smallIcon = Icon.FromHandle(bitmap.GetHicon());
            hash.Add(iconId, smallIcon);

            return smallIcon;
        }

        public static Image GetSmallImage(IconLibrary.IconId iconId, bool lowRes)
        {
            // No cache here: the image comes straight from the chosen list on each call.
            if (lowRes)
            {
                return instance.m_smallIconListLowRes.Images[(int)iconId];
            }
            else
            {
                return instance.m_smallIconList.Images[(int)iconId];
            }
        }

        /// <summary>
        /// *************************** large icons  **************************
        /// </summary>
        public static Icon GetLargeIcon(IconLibrary.IconId iconId, bool lowRes)
        {
            // Same lookup-then-convert scheme as GetSmallIcon, using the large lists and caches.
            Hashtable hash = lowRes ? instance.m_largeIconsHashLowRes : instance.m_largeIconsHash;
            ImageList list = lowRes ? instance.m_largeIconListLowRes : instance.m_largeIconList;

            Icon largeIcon = (Icon)hash[iconId];
            if (largeIcon != null)
            {
                return largeIcon;
            }

            Bitmap bitmap = new Bitmap(list.Images[(int)iconId]);
            largeIcon = Icon.FromHandle(bitmap.GetHicon());
            hash.Add(iconId, largeIcon);

            return largeIcon;
        }

        public static Image GetLargeImage(IconLibrary.IconId iconId, bool lowRes)
        {
            if (lowRes)
            {
                return instance.m_largeIconListLowRes.Images[(int)iconId];
            }
            else
            {
                return instance.m_largeIconList.Images[(int)iconId];
            }
        }

        /// <summary>
        /// *************************** open icons  **************************
        /// </summary>
        public static Icon GetOpenIcon(IconLibrary.IconId iconId, bool lowRes)
        {
            // Same scheme as GetSmallIcon, over the open lists and caches.
            Hashtable hash = lowRes ? instance.m_openIconsHashLowRes : instance.m_openIconsHash;
            ImageList list = lowRes ? instance.m_openIconListLowRes : instance.m_openIconList;

            Icon openIcon = (Icon)hash[iconId];
            if (openIcon != null)
            {
                return openIcon;
            }

            Bitmap bitmap = new Bitmap(list.Images[(int)iconId]);
            openIcon = Icon.FromHandle(bitmap.GetHicon());
            hash.Add(iconId, openIcon);

            return openIcon;
        }

        public static Image GetOpenImage(IconLibrary.IconId iconId, bool lowRes)
        {
            if (lowRes)
            {
                return instance.m_openIconListLowRes.Images[(int)iconId];
            }
            else
            {
                return instance.m_openIconList.Images[(int)iconId];
            }
        }

        /// <summary>
        /// *************************** closed icons  **************************
        /// </summary>
        public static Icon GetClosedIcon(IconLibrary.IconId iconId, bool lowRes)
        {
            // Same scheme as GetSmallIcon, over the closed lists and caches.
            Hashtable hash = lowRes ? instance.m_closedIconsHashLowRes : instance.m_closedIconsHash;
            ImageList list = lowRes ? instance.m_closedIconListLowRes : instance.m_closedIconList;

            Icon closedIcon = (Icon)hash[iconId];
            if (closedIcon != null)
            {
                return closedIcon;
            }

            Bitmap bitmap = new Bitmap(list.Images[(int)iconId]);
            closedIcon = Icon.FromHandle(bitmap.GetHicon());
            hash.Add(iconId, closedIcon);

            return closedIcon;
        }

        public static Image GetClosedImage(IconLibrary.IconId iconId, bool lowRes)
        {
            if (lowRes)
            {
                return instance.m_closedIconListLowRes.Images[(int)iconId];
            }
            else
            {
                return instance.m_closedIconList.Images[(int)iconId];
            }
        }

		/// <summary>
		/// Creates the eight lists inside the components container and fills each from the resource
		/// stream stored under its field name, giving index 0 a key name. The normal and
		/// low-resolution sets use separate streams.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IconLibrary));
			this.m_smallIconList = new System.Windows.Forms.ImageList(this.components);
			this.m_largeIconList = new System.Windows.Forms.ImageList(this.components);
			this.m_closedIconList = new System.Windows.Forms.ImageList(this.components);
			this.m_openIconList = new System.Windows.Forms.ImageList(this.components);
			this.m_smallIconListLowRes = new System.Windows.Forms.ImageList(this.components);
			this.m_largeIconListLowRes = new System.Windows.Forms.ImageList(this.components);
			this.m_closedIconListLowRes = new System.Windows.Forms.ImageList(this.components);
			this.m_openIconListLowRes = new System.Windows.Forms.ImageList(this.components);
			// 
			// m_smallIconList
			// 
			this.m_smallIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_smallIconList.ImageStream")));
			this.m_smallIconList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_smallIconList.Images.SetKeyName(0, "000_licensing_h256_16.ico");
			// 
			// m_largeIconList
			// 
			this.m_largeIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_largeIconList.ImageStream")));
			this.m_largeIconList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_largeIconList.Images.SetKeyName(0, "000_licensing_h256_32.ico");
			// 
			// m_closedIconList
			// 
			this.m_closedIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_closedIconList.ImageStream")));
			this.m_closedIconList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_closedIconList.Images.SetKeyName(0, "000_licensing_h256_16.ico");
			// 
			// m_openIconList
			// 
			this.m_openIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_openIconList.ImageStream")));
			this.m_openIconList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_openIconList.Images.SetKeyName(0, "000_licensing_h256_16.ico");
			// 
			// m_smallIconListLowRes
			// 
			this.m_smallIconListLowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_smallIconListLowRes.ImageStream")));
			this.m_smallIconListLowRes.TransparentColor = System.Drawing.Color.Transparent;
			this.m_smallIconListLowRes.Images.SetKeyName(0, "000_licensing_l16_16.ico");
			// 
			// m_largeIconListLowRes
			// 
			this.m_largeIconListLowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_largeIconListLowRes.ImageStream")));
			this.m_largeIconListLowRes.TransparentColor = System.Drawing.Color.Transparent;
			this.m_largeIconListLowRes.Images.SetKeyName(0, "000_licensing_l16_32.ico");
			// 
			// m_closedIconListLowRes
			// 
			this.m_closedIconListLowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_closedIconListLowRes.ImageStream")));
			this.m_closedIconListLowRes.TransparentColor = System.Drawing.Color.Transparent;
			this.m_closedIconListLowRes.Images.SetKeyName(0, "000_licensing_l16_16.ico");
			// 
			// m_openIconListLowRes
			// 
			this.m_openIconListLowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_openIconListLowRes.ImageStream")));
			this.m_openIconListLowRes.TransparentColor = System.Drawing.Color.Transparent;
			this.m_openIconListLowRes.Images.SetKeyName(0, "000_licensing_l16_16.ico");

		}
	}
}
