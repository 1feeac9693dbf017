/*
 * Serves 16- and 32-pixel icons and images from four image lists loaded out of embedded resources,
 * each in a full-colour and a 4-bit low-colour version. One instance, made by the static
 * constructor, holds the lists, and every public getter is static and reads from it. Images are
 * copied into array caches once, at construction. Icons are built on first request and then kept
 * in hash tables keyed by IconId.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WinFormsControls;

namespace Obrotro.CMI.KnowledgeBaseExtension
{
	public class CmiIconLibrary : System.ComponentModel.Component
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList m_smallIconList;
		private System.Windows.Forms.ImageList m_largeIconList;
		private System.Windows.Forms.ImageList m_smallIconListLowRes;
		private System.Windows.Forms.ImageList m_largeIconListLowRes;

		/// <summary>
		/// Shared instance behind all the static getters; the static constructor creates it, so the
		/// image lists are loaded before any getter runs.
		/// </summary>
		private static CmiIconLibrary instance;

		public enum IconType
		{
			SMALL_ICON,
			LARGE_ICON
		}

		/// <summary>
		/// Each value's integer is used as an index into the image lists and caches, so the order
		/// here must match the image order in the resource streams.
		/// </summary>
		public enum IconId
		{
			AVAILABLE_ALERT_ACTIVE,
			AVAILABLE_ALERT_INACTIVE,
			AVAILABLE_ALERT_OP_PENDING,
			AVAILABLE_ALERT_UNAVAILABLE,
			AVAILABLE_ALERT_UNKNOWN,
			ADD_KNOWLEDGE_ARTICLE
		}

		static CmiIconLibrary()
		{
			instance = new CmiIconLibrary();
		}

		/// <summary>
		/// Registers the component with the container so that it is disposed along with it.
		/// </summary>
		public CmiIconLibrary(System.ComponentModel.IContainer container) : this()
		{
			container.Add(this);
		}

		private Hashtable m_smallIconsHash = new Hashtable();
		private Hashtable m_largeIconsHash = new Hashtable();
		private Hashtable m_smallIconsLowResHash = new Hashtable();
		private Hashtable m_largeIconsLowResHash = new Hashtable();
	
		private ArrayList m_smallImageCache = new ArrayList();
		private ArrayList m_largeImageCache = new ArrayList();
		private ArrayList m_smallImageLowResCache = new ArrayList();
		private ArrayList m_largeImageLowResCache = new ArrayList();

		public CmiIconLibrary()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			PopulateImageCache(m_smallIconList, m_smallImageCache);
			PopulateImageCache(m_largeIconList, m_largeImageCache);
			PopulateImageCache(m_smallIconListLowRes, m_smallImageLowResCache);
			PopulateImageCache(m_largeIconListLowRes, m_largeImageLowResCache);
		}

		/// <summary>
		/// Copies every image of the list into the cache in order, so cache index i matches list
		/// index i and hence the IconId with that integer value.
		/// </summary>
		private void PopulateImageCache(ImageList list, ArrayList imageCache)
		{
			foreach(System.Drawing.Image img in list.Images)
			{
				imageCache.Add(img);
			}
		}

		/// <summary>
		/// Picks the low-colour list and cache from ObrotroColors.LowResColorMode, not from the
		/// lowRes argument.
		/// </summary>
		private static Icon GetICon(IconId iconId, bool lowRes, Hashtable iconHash, Hashtable iconHashLowRes, ImageList iconList, ImageList iconListLowRes)
		{
			if(ObrotroColors.LowResColorMode)
			{
				return GetIcon(iconId, iconHashLowRes, iconListLowRes);
			}
			return GetIcon(iconId, iconHash, iconList);
		}

		/// <summary>
		/// Builds an icon from the image at the IconId's index on the first request and stores it
		/// in the hash table. Later calls return the stored icon.
		/// </summary>
		private static Icon GetIcon(IconId iconId, Hashtable iconHash, ImageList iconList)
		{
			Icon icon = (Icon)iconHash[iconId];

			if(icon != null)
				return icon;
			
			Bitmap bitmap = new Bitmap(iconList.Images[(int) iconId]);
			icon = Icon.FromHandle(bitmap.GetHicon());
			iconHash.Add(iconId, icon);
				
			return icon;
		}

		public static Icon GetSmallIcon(IconId iconId, bool lowRes)
		{
			return GetICon(iconId, lowRes, instance.m_smallIconsHash, instance.m_smallIconsLowResHash, instance.m_smallIconList, instance.m_smallIconListLowRes);
		}

		/// <summary>
		/// Unlike the icon getters, the image getters choose the low-colour cache from the lowRes
		/// argument.
		/// </summary>
		public static Image GetSmallImage(IconId iconId, bool lowRes)
		{
			if(lowRes)
			{
				return (Image) instance.m_smallImageLowResCache[(int) iconId];
			}
			return (Image) instance.m_smallImageCache[(int) iconId];
		}

		public static Icon GetLargeIcon(IconId iconId, bool lowRes)
		{
			return GetICon(iconId, lowRes, instance.m_largeIconsHash, instance.m_largeIconsLowResHash, instance.m_largeIconList, instance.m_largeIconListLowRes);
		}

		public static Image GetLargeImage(IconId iconId, bool lowRes)
		{
			if(lowRes)
			{
				return (Image) instance.m_largeImageLowResCache[(int) iconId];
			}
			return (Image) instance.m_largeImageCache[(int) iconId];
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CmiIconLibrary));
			this.m_smallIconList = new System.Windows.Forms.ImageList(this.components);
			this.m_largeIconList = new System.Windows.Forms.ImageList(this.components);
			this.m_smallIconListLowRes = new System.Windows.Forms.ImageList(this.components);
			this.m_largeIconListLowRes = new System.Windows.Forms.ImageList(this.components);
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
            // m_smallIconListLowRes
            //
            this.m_smallIconListLowRes.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
            this.m_smallIconListLowRes.ImageSize = new System.Drawing.Size(16,16);
            this.m_smallIconListLowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_smallIconListLowRes.ImageStream")));
            this.m_smallIconListLowRes.TransparentColor = System.Drawing.Color.Transparent;
            //
            // m_largeIconListLowRes
            //
            this.m_largeIconListLowRes.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
            this.m_largeIconListLowRes.ImageSize = new System.Drawing.Size(32,32);
            this.m_largeIconListLowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_largeIconListLowRes.ImageStream")));
            this.m_largeIconListLowRes.TransparentColor = System.Drawing.Color.Transparent;
		}
		#endregion
	}
}
