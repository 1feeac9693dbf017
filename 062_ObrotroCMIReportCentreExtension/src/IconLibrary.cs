/*
 * Keeps one static instance that loads eight ImageLists from embedded resources: small 16x16,
 * large 32x32, open and closed, each in full colour and 4-bit. Their images are copied into
 * matching ArrayList caches. The static Get*Image methods read those caches using the IconID value
 * as the index. The Get*Icon methods turn the same ImageList entries into Icon objects on first
 * request and keep them in per-kind, per-colour-mode Hashtables. Because every lookup is
 * positional, the image order in each resource stream must match IconID.
 */
using System.Windows.Forms;
using System.Resources;
using System.Collections;
using System.ComponentModel;
using System.Drawing;

namespace Obrotro.CMI.ReportCentreExtension
{
	/// <summary>
	/// This class instantiates a global instance and makes it available as a 
	/// library of icons.
	/// </summary>
	internal class IconLibrary : System.ComponentModel.Component
	{
		/// <summary>
		/// kind of icon.
		/// </summary>
		private enum IconType
		{
			Small,
			Large,
			Closed,
			Open
		}

		/// <summary>
		/// icon IDs.
		/// - if you add a new image, ensure that SmallIcons.bmp etc are updated and that
		///   the order is the same in all the files.
		/// - when adding a new icon, take care to update all the lists that follow.
		/// - ImageList components in this file define the image size
		/// </summary>
		public enum IconID
		{
			/// <summary>
			/// The numeric value of each member (Extension = 0 through FinishedJob = 6) is the
			/// index used in every ImageList and cache, so inserting or reordering members changes
			/// which image each ID returns.
			/// </summary>
			Extension,
			CEO,
			Specification,
			Schedule,
			Report,
			RunningJob,
			FinishedJob
		};

		#region property declarations
		/// <summary>
		/// Icon caches keyed by IconID, filled lazily by GetIcon; the 16Color tables hold icons
		/// built from the 4-bit lists.
		/// </summary>
		private System.Collections.Hashtable m_SmallIcons = new Hashtable();
		private System.Collections.Hashtable m_LargeIcons = new Hashtable();
		private System.Collections.Hashtable m_OpenIcons = new Hashtable();
		private System.Collections.Hashtable m_ClosedIcons = new Hashtable();
		private System.Collections.Hashtable m_SmallIcons16Color = new Hashtable();
		private System.Collections.Hashtable m_LargeIcons16Color = new Hashtable();
		private System.Collections.Hashtable m_OpenIcons16Color = new Hashtable();
		private System.Collections.Hashtable m_ClosedIcons16Color = new Hashtable();

		/// <summary>
		/// Filled once by the parameterless constructor; position i holds image i of the matching
		/// ImageList, so it lines up with IconID.
		/// </summary>
		private System.Collections.ArrayList m_smallImageCache = new ArrayList();
		private System.Collections.ArrayList m_largeImageCache = new ArrayList();
		private System.Collections.ArrayList m_closedImageCache = new ArrayList();
		private System.Collections.ArrayList m_openImageCache = new ArrayList();
		private System.Collections.ArrayList m_smallImage16ColorCache = new ArrayList();
		private System.Collections.ArrayList m_largeImage16ColorCache = new ArrayList();
		private System.Collections.ArrayList m_closedImage16ColorCache = new ArrayList();
		private System.Collections.ArrayList m_openImage16ColorCache = new ArrayList();

		/// <summary>
		/// Created in InitializeComponent with the components container as owner, so disposing the
		/// container also disposes them.
		/// </summary>
		private System.Windows.Forms.ImageList m_SmallImages;
		private System.Windows.Forms.ImageList m_LargeImages;
		private System.Windows.Forms.ImageList m_OpenImages;
		private System.Windows.Forms.ImageList m_ClosedImages;
		private System.Windows.Forms.ImageList m_OpenImages16Color;
		private System.Windows.Forms.ImageList m_LargeImages16Color;
		private System.Windows.Forms.ImageList m_SmallImages16Color;
		private System.Windows.Forms.ImageList m_ClosedImages16Color;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// global instance of the icon library
		/// </summary>
		private static IconLibrary c_Instance = new IconLibrary();
		#endregion

		#region ctor による初期化、終了処理
		/// <summary>
		/// Unlike the parameterless constructor, this one leaves the ArrayList caches empty; the
		/// static getters read only c_Instance, which is built by the parameterless constructor.
		/// </summary>
		public IconLibrary(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}

		public IconLibrary()
		{
			// Must run before the caches are filled, since they copy from the ImageLists loaded
			// here.
			InitializeComponent();

			PopulateImageCache(m_SmallImages, m_smallImageCache);
			PopulateImageCache(m_LargeImages, m_largeImageCache);
			PopulateImageCache(m_OpenImages, m_openImageCache);
			PopulateImageCache(m_ClosedImages, m_closedImageCache);
			PopulateImageCache(m_SmallImages16Color, m_smallImage16ColorCache);
			PopulateImageCache(m_LargeImages16Color, m_largeImage16ColorCache);
			PopulateImageCache(m_OpenImages16Color, m_openImage16ColorCache);
			PopulateImageCache(m_ClosedImages16Color, m_closedImage16ColorCache);
		}

		private void PopulateImageCache(ImageList list, ArrayList imageCache)
		{
			// Enumeration follows list order, which keeps cache indexes equal to ImageList indexes
			// and IconID values.
			foreach (Image image in list.Images)
			{
				imageCache.Add(image);
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// For each list, size and (for 16Color lists) 4-bit depth are set before ImageStream is
		/// assigned; changing ImageSize or ColorDepth after loading would recreate the list and
		/// drop its images. Streams are looked up by the resource key "&lt;field&gt;.ImageStream".
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IconLibrary));
			this.m_SmallImages = new System.Windows.Forms.ImageList(this.components);
			this.m_LargeImages = new System.Windows.Forms.ImageList(this.components);
			this.m_OpenImages = new System.Windows.Forms.ImageList(this.components);
			this.m_ClosedImages = new System.Windows.Forms.ImageList(this.components);
			this.m_OpenImages16Color = new System.Windows.Forms.ImageList(this.components);
			this.m_LargeImages16Color = new System.Windows.Forms.ImageList(this.components);
			this.m_SmallImages16Color = new System.Windows.Forms.ImageList(this.components);
			this.m_ClosedImages16Color = new System.Windows.Forms.ImageList(this.components);
			
			this.m_SmallImages.ImageSize = new System.Drawing.Size(16, 16);
			this.m_SmallImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_SmallImages.ImageStream")));
			this.m_SmallImages.TransparentColor = System.Drawing.Color.Transparent;
			this.m_LargeImages.ImageSize = new System.Drawing.Size(32, 32);
			this.m_LargeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_LargeImages.ImageStream")));
			this.m_LargeImages.TransparentColor = System.Drawing.Color.Transparent;
			this.m_OpenImages.ImageSize = new System.Drawing.Size(16, 16);
			this.m_OpenImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_OpenImages.ImageStream")));
			this.m_OpenImages.TransparentColor = System.Drawing.Color.Transparent;
			this.m_ClosedImages.ImageSize = new System.Drawing.Size(16, 16);
			this.m_ClosedImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ClosedImages.ImageStream")));
			this.m_ClosedImages.TransparentColor = System.Drawing.Color.Transparent;
			this.m_OpenImages16Color.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
			this.m_OpenImages16Color.ImageSize = new System.Drawing.Size(16, 16);
			this.m_OpenImages16Color.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_OpenImages16Color.ImageStream")));
			this.m_OpenImages16Color.TransparentColor = System.Drawing.Color.Transparent;
			this.m_LargeImages16Color.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
			this.m_LargeImages16Color.ImageSize = new System.Drawing.Size(32, 32);
			this.m_LargeImages16Color.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_LargeImages16Color.ImageStream")));
			this.m_LargeImages16Color.TransparentColor = System.Drawing.Color.Transparent;
			this.m_SmallImages16Color.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
			this.m_SmallImages16Color.ImageSize = new System.Drawing.Size(16, 16);
			this.m_SmallImages16Color.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_SmallImages16Color.ImageStream")));
			this.m_SmallImages16Color.TransparentColor = System.Drawing.Color.Transparent;
			this.m_ClosedImages16Color.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
			this.m_ClosedImages16Color.ImageSize = new System.Drawing.Size(16, 16);
			this.m_ClosedImages16Color.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ClosedImages16Color.ImageStream")));
			this.m_ClosedImages16Color.TransparentColor = System.Drawing.Color.Transparent;
		}
		#endregion

		#region getter

		/// <summary>
		/// gets a small icon from the library.
		/// </summary>
		/// <param name="id">id of the icon to retrieve</param>
		/// <returns>an icon</returns>
		public static System.Drawing.Icon GetSmallIcon(IconID id, bool lowColor)
		{
			// The lowColor flag only chooses which cache and list pair GetIcon uses; repeated
			// calls with the same id and mode return the same Icon.
			if (lowColor)
			{
				return GetIcon(id,
						 c_Instance.m_SmallIcons16Color,
						 c_Instance.m_SmallImages16Color);
			}
			else
			{
				return GetIcon(id,
						 c_Instance.m_SmallIcons,
						 c_Instance.m_SmallImages);
			}
		}

		/// <summary>
		/// gets a large icon from the library.
		/// </summary>
		/// <param name="id">id of the icon to retrieve</param>
		/// <returns>an icon</returns>
		public static System.Drawing.Icon GetLargeIcon(IconID id, bool lowColor)
		{
			if (lowColor)
			{
				return GetIcon(id,
						 c_Instance.m_LargeIcons16Color,
						 c_Instance.m_LargeImages16Color);
			}
			else
			{
				return GetIcon(id,
						 c_Instance.m_LargeIcons,
						 c_Instance.m_LargeImages);
			}
		}

		/// <summary>
		/// gets a small open icon from the library.
		/// </summary>
		/// <param name="id">id of the icon to retrieve</param>
		/// <returns>an icon</returns>
		public static System.Drawing.Icon GetOpenIcon(IconID id, bool lowColor)
		{
			if (lowColor)
			{
				return GetIcon(id,
						 c_Instance.m_OpenIcons16Color,
						 c_Instance.m_OpenImages16Color);
			}
			else
			{
				return GetIcon(id,
						 c_Instance.m_OpenIcons,
						 c_Instance.m_OpenImages);
			}
		}

		/// <summary>
		/// gets a small closed icon from the library.
		/// </summary>
		/// <param name="id">id of the icon to retrieve</param>
		/// <returns>an icon</returns>
		public static System.Drawing.Icon GetClosedIcon(IconID id, bool lowColor)
		{
			if (lowColor)
			{
				return GetIcon(id,
						 c_Instance.m_ClosedIcons16Color,
						 c_Instance.m_ClosedImages16Color);
			}
			else
			{
				return GetIcon(id,
						 c_Instance.m_ClosedIcons,
						 c_Instance.m_ClosedImages);
			}
		}
		#endregion

		#region get images
		static public Image GetSmallImage(IconID iconId, bool lowColor)
		{
			if (lowColor)
			{
				// ArrayList indexing throws ArgumentOutOfRangeException for an ID beyond the
				// cached images. Example: GetSmallImage(IconID.Report, true) reads
				// m_smallImage16ColorCache[4].
				return (Image)c_Instance.m_smallImage16ColorCache[(int)iconId];
			}
			else
			{
				return (Image)c_Instance.m_smallImageCache[(int)iconId];
			}
		}

		static public Image GetLargeImage(IconID iconId, bool lowColor)
		{
			if (lowColor)
			{
				return (Image)c_Instance.m_largeImage16ColorCache[(int)iconId];
			}
			else
			{
				return (Image)c_Instance.m_largeImageCache[(int)iconId];
			}
		}

		static public Image GetOpenImage(IconID iconId, bool lowColor)
		{
			if (lowColor)
			{
				return (Image)c_Instance.m_openImage16ColorCache[(int)iconId];
			}
			else
			{
				return (Image)c_Instance.m_openImageCache[(int)iconId];
			}
		}

		static public Image GetClosedImage(IconID iconId, bool lowColor)
		{
			if (lowColor)
			{
				return (Image)c_Instance.m_closedImage16ColorCache[(int)iconId];
			}
			else
			{
				return (Image)c_Instance.m_closedImageCache[(int)iconId];
			}
		}
		#endregion

		private static Icon GetIcon(IconID id, Hashtable iconList, ImageList imageList)
		{
			// The Hashtable indexer yields null for a missing key, which means this icon has not
			// been built yet.
			Icon icon = (Icon)iconList[id];

			if (icon != null)
			{
				return icon;
			}

			// Takes the image at index (int)id, makes a Bitmap from it, and wraps the native icon
			// handle from GetHicon as an Icon.
			Bitmap bmp = new Bitmap(imageList.Images[(int)id]);

			icon = Icon.FromHandle(bmp.GetHicon());

			iconList.Add(id, icon);

			return icon;
		}
	}
}
