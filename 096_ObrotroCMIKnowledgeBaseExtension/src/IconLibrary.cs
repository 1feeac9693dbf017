/*
 * Loads 16- and 32-pixel console images from embedded resources into eight image lists: a normal
 * set and a 4-bit low-resolution set, each with small, large, closed and open lists. Static
 * methods expose them through one instance built in the static constructor. SetSnapinImages
 * registers four images per IconId in the order small, large, closed, open, and GetIconIndex
 * relies on that same order to compute a node's image indices. Icons are converted from bitmaps on
 * first request and cached per list in hashtables, while plain images are copied into array lists
 * once at construction.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Ironring.Management.MMC;
using System.Resources;

namespace Obrotro.CMI.KnowledgeBaseExtension
{
    /// <summary>
    /// Provides the icons and images used by the console extension.
    /// </summary>
    public class IconLibrary : System.ComponentModel.Component
    {
        /// <summary>
        /// Each value is used directly as an index into every image list and cache, so its ordinal
        /// must match the image's position in the resource streams.
        /// </summary>
        public enum IconId
        {
            SNAPIN,
		};

        /// <summary>
        /// The count and order of these values drive GetIconIndex and must match the order in which
        /// SetSnapinImages adds images.
        /// </summary>
        public enum IconType
        {
            SMALL_ICON,
            LARGE_ICON,
            CLOSED_ICON,
            OPEN_ICON,
        };
		#region Data
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList m_smallIconList;
        private System.Windows.Forms.ImageList m_largeIconList;
        private System.Windows.Forms.ImageList m_closedIconList;
        private System.Windows.Forms.ImageList m_openIconList;

        private System.Windows.Forms.ImageList m_smallIconListLowRes;
        private System.Windows.Forms.ImageList m_largeIconListLowRes;
        private System.Windows.Forms.ImageList m_closedIconListLowRes;
        private System.Windows.Forms.ImageList m_openIconListLowRes;

		/// <summary>
		/// Icon caches keyed by IconId, one per image list, filled lazily by GetIcon.
		/// </summary>
		private Hashtable m_smallIconsHash = new Hashtable();
		private Hashtable m_largeIconsHash = new Hashtable();
		private Hashtable m_closedIconsHash = new Hashtable();
		private Hashtable m_openIconsHash = new Hashtable();

		private Hashtable m_smallIconsLowResHash = new Hashtable();
		private Hashtable m_largeIconsLowResHash = new Hashtable();
		private Hashtable m_closedIconsLowResHash = new Hashtable();
		private Hashtable m_openIconsLowResHash = new Hashtable();


		/// <summary>
		/// Copies of the image list contents, filled once by the constructor and indexed by IconId
		/// ordinal in the Get*Image methods.
		/// </summary>
		private ArrayList m_smallImageCache = new ArrayList();
		private ArrayList m_largeImageCache = new ArrayList();
		private ArrayList m_closedImageCache = new ArrayList();
		private ArrayList m_openImageCache = new ArrayList();

		private ArrayList m_smallImageLowResCache = new ArrayList();
		private ArrayList m_largeImageLowResCache = new ArrayList();
		private ArrayList m_closedImageLowResCache = new ArrayList();
		private ArrayList m_openImageLowResCache = new ArrayList();


        /// <summary>
        /// Shared instance behind all static accessors; the static constructor creates it before
        /// any static member runs.
        /// </summary>
        private static IconLibrary instance;

        static IconLibrary()
        {
            instance = new IconLibrary();
        }



        /// <summary>
        /// Chains to the parameterless constructor, so the images are loaded before the component
        /// is added to the container.
        /// </summary>
        public IconLibrary(System.ComponentModel.IContainer container)
            : this()
		{
             /// <summary>
             /// Required for Windows.Forms Class Composition Designer support
             /// </summary>
			container.Add(this);
		}

		#endregion

		#region Construction and Destruction
		public IconLibrary()
		{
            /// <summary>
            /// This call is required by the Windows.Forms Designer.
            /// </summary>
			InitializeComponent();

			// InitializeComponent must run first because it creates and fills the image lists read
			// here.
			this.PopulateImageCache( m_smallIconList, m_smallImageCache );
			this.PopulateImageCache( m_largeIconList, m_largeImageCache );
			this.PopulateImageCache( m_openIconList, m_openImageCache );
			this.PopulateImageCache( m_closedIconList, m_closedImageCache );

			this.PopulateImageCache( m_smallIconListLowRes, m_smallImageLowResCache );
			this.PopulateImageCache( m_largeIconListLowRes, m_largeImageLowResCache );
			this.PopulateImageCache( m_openIconListLowRes, m_openImageLowResCache );
			this.PopulateImageCache( m_closedIconListLowRes, m_closedImageLowResCache );
		}

        #endregion

        #region Images and Icons

        /// <summary>
        /// This method populates <paramref name="imageCache" /> with images in
        /// the <paramref name="list" />, which were used for the console
        /// dynamically loading bitmaps.
        /// </summary>
        /// <param name="list">image list to find images in</param>
        /// <param name="imageCache">arraylist which to cache images in</param>
        private void PopulateImageCache( ImageList list, ArrayList imageCache )
        {
            foreach ( Image image in list.Images )
            {
                // Images are appended in list order, so a cache position equals the IconId
                // ordinal.
                imageCache.Add( image );
            }
        }

		public static void SetIcons( BaseNode node, IconId iconId )
		{
			// These indices point into the combined image strip registered by SetSnapinImages, not
			// into any single list.
			node.SmallImageIndex = GetIconIndex( iconId, IconType.SMALL_ICON );
			node.LargeImageIndex = GetIconIndex( iconId, IconType.LARGE_ICON );
			node.ClosedImageIndex = GetIconIndex( iconId, IconType.CLOSED_ICON );
			node.OpenImageIndex = GetIconIndex( iconId, IconType.OPEN_ICON );
		}

		public static void SetSnapinImages( MMCExtension snapin )
		{
			// Every IconId adds four images, so image type k of IconId n lands at position 4n+k in
			// the console's strip.
			Array iconValues = Enum.GetValues(typeof(IconId));
			IEnumerator iconEnum = iconValues.GetEnumerator();
			while( iconEnum.MoveNext() )
			{
				IconId iconId = (IconId) iconEnum.Current;
				// The colour mode is read on each call; both branches add the same four kinds of
				// image in the same order.
				if ( Obrotro.WinFormsControls.ObrotroColors.LowResColorMode )
				{
					snapin.AddImage( GetSmallIcon( iconId, true ), false );
					snapin.AddImage( GetLargeIcon( iconId, true ), false );
					snapin.AddImage( GetClosedIcon( iconId, true ), false );
					snapin.AddImage( GetOpenIcon( iconId, true ), false );
				}
				else
				{
					snapin.AddImage( GetSmallIcon( iconId, false ), false );
					snapin.AddImage( GetLargeIcon( iconId, false ), false );
					snapin.AddImage( GetClosedIcon( iconId, false ), false );
					snapin.AddImage( GetOpenIcon( iconId, false ), false );
				}
			}
		}

		public static int GetIconIndex( IconId iconId, IconType type )
		{
			// Example: with four IconType values, IconId 0 and CLOSED_ICON (2) give 0*4+2 = 2; a
			// second IconId with OPEN_ICON would give 1*4+3 = 7.
			return ((int) iconId * Enum.GetValues( typeof( IconType ) ).Length) +( int ) type;
		}


		/// <summary>
		/// Picks the cache and list pair for the requested resolution and leaves the lookup to
		/// GetIcon.
		/// </summary>
		private static Icon GetICon( IconId iconId, bool lowRes, Hashtable iconHash, Hashtable iconHashLowRes, ImageList iconList, ImageList iconListLowRes )
		{
			if ( lowRes )
			{
				return GetIcon( iconId, iconHashLowRes, iconListLowRes );
			}
			else
			{
				return GetIcon( iconId, iconHash, iconList );
			}

		}

		private static Icon GetIcon( IconId iconId, Hashtable iconHash, ImageList iconList )
		{
			// Hashtable returns null for a missing key, which marks a cache miss.
			Icon result = ( Icon ) iconHash[iconId];

			if ( result != null )
			{
				return result;
			}

			// Copies the list image into a bitmap and wraps its icon handle; the Icon is then
			// stored so later calls return that same object.
			Bitmap iconImage = new Bitmap( iconList.Images[(int) iconId]);
			result = Icon.FromHandle( iconImage.GetHicon() );
			iconHash.Add( iconId, result );

			return result;
		}

		public static Icon GetSmallIcon( IconId iconId, bool lowRes )
		{
			return GetICon( iconId, lowRes, instance.m_smallIconsHash, instance.m_smallIconsLowResHash, instance.m_smallIconList, instance.m_smallIconListLowRes );
		}

		public static Image GetSmallImage( IconId iconId, bool lowRes )
		{
			if ( lowRes )
			{
				// Reads the cache filled at construction; an IconId past the cache length makes
				// ArrayList throw ArgumentOutOfRangeException.
				return ( Image ) instance.m_smallImageLowResCache[(int) iconId];
			}
			else
			{
				return ( Image ) instance.m_smallImageCache[(int) iconId];
			}
		}

		public static Icon GetLargeIcon( IconId iconId, bool lowRes )
		{
			return GetICon( iconId, lowRes, instance.m_largeIconsHash, instance.m_largeIconsLowResHash, instance.m_largeIconList, instance.m_largeIconListLowRes );
		}

		public static Image GetLargeImage( IconId iconId, bool lowRes )
		{
			if ( lowRes )
			{
				return ( Image ) instance.m_largeImageLowResCache[(int) iconId];
			}
			else
			{
				return ( Image ) instance.m_largeImageCache[(int) iconId];
			}
		}

		public static Icon GetOpenIcon( IconId iconId, bool lowRes )
		{
			return GetICon( iconId, lowRes, instance.m_openIconsHash, instance.m_openIconsLowResHash, instance.m_openIconList, instance.m_openIconListLowRes );
		}

		public static Image GetOpenImage( IconId iconId, bool lowRes )
		{
			if ( lowRes )
			{
				return ( Image ) instance.m_openImageLowResCache[(int) iconId];
			}
			else
			{
				return ( Image ) instance.m_openImageCache[(int) iconId];
			}
		}


		public static Icon GetClosedIcon( IconId iconId, bool lowRes )
		{
			return GetICon( iconId, lowRes, instance.m_closedIconsHash, instance.m_closedIconsLowResHash, instance.m_closedIconList, instance.m_closedIconListLowRes );
		}

		public static Image GetClosedImage( IconId iconId, bool lowRes )
		{
			if ( lowRes )
			{
				return ( Image ) instance.m_closedImageLowResCache[(int) iconId];
			}
			else
			{
				return ( Image ) instance.m_closedImageCache[(int) iconId];
			}
		}

		#endregion

		#region Initialise Component
		/// <summary>
		/// Each list gets its image size (16 or 32 pixels), a transparent colour and a serialized
		/// image stream from the resources keyed by this type. The low-resolution lists also use
		/// 4-bit colour depth. All eight lists belong to the components container.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IconLibrary));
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
			this.m_smallIconList.ImageSize = new System.Drawing.Size(16, 16);
			this.m_smallIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_smallIconList.ImageStream")));
			this.m_smallIconList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// m_largeIconList
			// 
			this.m_largeIconList.ImageSize = new System.Drawing.Size(32, 32);
			this.m_largeIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_largeIconList.ImageStream")));
			this.m_largeIconList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// m_closedIconList
			// 
			this.m_closedIconList.ImageSize = new System.Drawing.Size(16, 16);
			this.m_closedIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_closedIconList.ImageStream")));
			this.m_closedIconList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// m_openIconList
			// 
			this.m_openIconList.ImageSize = new System.Drawing.Size(16, 16);
			this.m_openIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_openIconList.ImageStream")));
			this.m_openIconList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// m_smallIconListLowRes
			// 
			this.m_smallIconListLowRes.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
			this.m_smallIconListLowRes.ImageSize = new System.Drawing.Size(16, 16);
			this.m_smallIconListLowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_smallIconListLowRes.ImageStream")));
			this.m_smallIconListLowRes.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// m_largeIconListLowRes
			// 
			this.m_largeIconListLowRes.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
			this.m_largeIconListLowRes.ImageSize = new System.Drawing.Size(32, 32);
			this.m_largeIconListLowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_largeIconListLowRes.ImageStream")));
			this.m_largeIconListLowRes.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// m_closedIconListLowRes
			// 
			this.m_closedIconListLowRes.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
			this.m_closedIconListLowRes.ImageSize = new System.Drawing.Size(16, 16);
			this.m_closedIconListLowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_closedIconListLowRes.ImageStream")));
			this.m_closedIconListLowRes.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// m_openIconListLowRes
			// 
			this.m_openIconListLowRes.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
			this.m_openIconListLowRes.ImageSize = new System.Drawing.Size(16, 16);
			this.m_openIconListLowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_openIconListLowRes.ImageStream")));
			this.m_openIconListLowRes.TransparentColor = System.Drawing.Color.Transparent;

		}
        #endregion
	}
}
