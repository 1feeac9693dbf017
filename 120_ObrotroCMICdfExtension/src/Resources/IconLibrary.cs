/*
 * Loads four embedded image strips (small, large, open and closed) once into a static instance and
 * hands out images or icons by IconId, where an id's position in each strip equals its enum value.
 * The Image getters read lists copied at construction. The Icon getters convert a strip image on
 * first request and cache the result per id. SetSnapinImages and SetIcons share a layout of four
 * consecutive images per id, computed by GetIconIndex.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Ironring.Management.MMC;

namespace Obrotro.CMI.CdfExtension.Resources
{
	public class IconLibrary : System.ComponentModel.Component
	{
		#region Global Data

		public enum IconId
		{
			CDF_SNAPIN = 0,
			CDF_SNAPIN_ERROR,
			CDF_SNAPIN_UNREACHABLE,
			CDF_SNAPIN_WARNING,
            CDF_TRACE,
            CDF_TRACE_ERROR,
            CDF_TRACE_UNREACHABLE,
            CDF_TRACE_WARNING,
			CDF_SERVER
		};

		public enum IconType
		{
			SMALL_ICON = 0,
			LARGE_ICON,
			CLOSED_ICON,
			OPEN_ICON
		};

		#endregion

		#region Designer Codes

		private System.Windows.Forms.ImageList m_smallIconList;
		private System.Windows.Forms.ImageList m_largeIconList;
		private System.Windows.Forms.ImageList m_openIconList;
		private System.Windows.Forms.ImageList m_closedIconList;
		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IconLibrary));
			this.m_smallIconList = new System.Windows.Forms.ImageList(this.components);
			this.m_largeIconList = new System.Windows.Forms.ImageList(this.components);
			this.m_openIconList = new System.Windows.Forms.ImageList(this.components);
			this.m_closedIconList = new System.Windows.Forms.ImageList(this.components);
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
			// m_openIconList
			// 
			this.m_openIconList.ImageSize = new System.Drawing.Size(16, 16);
			this.m_openIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_openIconList.ImageStream")));
			this.m_openIconList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// m_closedIconList
			// 
			this.m_closedIconList.ImageSize = new System.Drawing.Size(16, 16);
			this.m_closedIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_closedIconList.ImageStream")));
			this.m_closedIconList.TransparentColor = System.Drawing.Color.Transparent;

		}
		#endregion

		#region Static Members

		/// <summary>
		/// Created when the type is first used, so every static getter relies on its image lists
		/// and caches.
		/// </summary>
		private static IconLibrary instance = new IconLibrary();

		#endregion

		#region Constructor & Desructor

		public IconLibrary( System.ComponentModel.IContainer container ) : this()
		{
			//
			// Required for Win Form Designer support
			container.Add( this );
			//
		}

		private Hashtable m_smallIconsHash = new Hashtable();
		private Hashtable m_largeIconsHash = new Hashtable();
		private Hashtable m_openIconsHash = new Hashtable();
		private Hashtable m_closedIconsHash = new Hashtable();

		private ArrayList m_smallImageCache = new ArrayList();
		private ArrayList m_largeImageCache = new ArrayList();
		private ArrayList m_openImageCache = new ArrayList();
		private ArrayList m_closedImageCache = new ArrayList();

		public IconLibrary()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			PopulateImageCache( m_smallIconList, m_smallImageCache );
			PopulateImageCache( m_largeIconList, m_largeImageCache );
			PopulateImageCache( m_openIconList, m_openImageCache );
			PopulateImageCache( m_closedIconList, m_closedImageCache );
		}

		/// <summary>
		/// Copies the images in strip order, so the cache index for an id equals its enum value.
		/// </summary>
		private void PopulateImageCache( ImageList list, ArrayList imageCache )
		{
			foreach ( Image image in list.Images )
			{
				imageCache.Add( image );
			}
		}

		#endregion

		#region Public Methods

		public static void SetIcons(BaseNode node, IconId iconId)
		{
			node.SmallImageIndex = GetIconIndex(iconId, IconType.SMALL_ICON);
			node.LargeImageIndex = GetIconIndex(iconId, IconType.LARGE_ICON);
			node.ClosedImageIndex = GetIconIndex(iconId, IconType.CLOSED_ICON);
			node.OpenImageIndex = GetIconIndex(iconId, IconType.OPEN_ICON);
		}

		/// <summary>
		/// Adds four images per id in the order small, large, closed, open. This matches the
		/// IconType values 0 to 3 that GetIconIndex uses.
		/// </summary>
		public static void SetSnapinImages(CdfExtension snapin)
		{
			foreach (IconId id in Enum.GetValues(typeof(IconId)))
			{
				snapin.AddImage(GetSmallIcon(id), false);
				snapin.AddImage(GetLargeIcon(id), false);
				snapin.AddImage(GetClosedIcon(id), false);
				snapin.AddImage(GetOpenIcon(id), false);
			}
		}

		public static int GetIconIndex(IconId iconId, IconType type)
		{
			// Four icon types give index = id * 4 + type. Example: CDF_TRACE (4) with OPEN_ICON
			// (3) gives 4 * 4 + 3 = 19.
			return (int)iconId * Enum.GetValues(typeof(IconType)).Length + (int)type;
		}

		public static System.Drawing.Icon GetSmallIcon(IconId iconId)
		{
			// A Hashtable lookup returns null for a missing key, and that null triggers the
			// one-time conversion below.
			Icon i = (Icon)instance.m_smallIconsHash[iconId];
			if (i != null)
				return i;

			Bitmap b = new Bitmap(instance.m_smallIconList.Images[(int)iconId]);			
			i = Icon.FromHandle(b.GetHicon());
			instance.m_smallIconsHash.Add(iconId, i);

			return i;
		}

		public static System.Drawing.Icon GetLargeIcon(IconId iconId)
		{
			Icon i = (Icon)instance.m_largeIconsHash[iconId];
			if (i != null)
				return i;

			Bitmap b = new Bitmap(instance.m_largeIconList.Images[(int)iconId]);
			i = Icon.FromHandle(b.GetHicon());
			instance.m_largeIconsHash.Add(iconId, i);

			return i;
		}

		public static Image GetSmallImage(IconId iconId)
		{
			// The id's value indexes the strip directly, so the strip order must follow the IconId
			// enum.
			return (Image)instance.m_smallImageCache[(int)iconId];
		}

		public static Image GetLargeImage(IconId iconId)
		{
			return (Image)instance.m_largeImageCache[(int)iconId];
		}

		public static Icon GetOpenIcon(IconId iconId)
		{
			Icon i = (Icon)instance.m_openIconsHash[iconId];
			if (i != null)
				return i;

			Bitmap b = new Bitmap(instance.m_openIconList.Images[(int)iconId]);
			i = Icon.FromHandle(b.GetHicon());
			instance.m_openIconsHash.Add(iconId, i);

			return i;
		}

		public static Icon GetClosedIcon(IconId iconId)
		{
			Icon i = (Icon)instance.m_closedIconsHash[iconId];
			if (i != null)
				return i;

			Bitmap b = new Bitmap(instance.m_closedIconList.Images[(int)iconId]);
			i = Icon.FromHandle(b.GetHicon());
			instance.m_closedIconsHash.Add(iconId, i);

			return i;
		}

		public static Image GetOpenImage(IconId iconId)
		{
			return (Image)instance.m_openImageCache[(int)iconId];
		}
		
		public static Image GetClosedImage(IconId iconId)
		{
			return (Image)instance.m_closedImageCache[(int)iconId];
		}

		#endregion
	}
}
