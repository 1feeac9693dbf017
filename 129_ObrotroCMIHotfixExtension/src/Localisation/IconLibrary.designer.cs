using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Ironring.Management.MMC;
using Obrotro.WinFormsControls;

// CODE GENERATED - ADD COMMENT HERE IF YOU WANT CHANGES TO SURVIVE REGENERATION!

namespace Obrotro.CMI.HotfixExtension.Localisation
{
    /// <summary>
    /// Code generated library of enum/icon index mappings
    /// </summary>
    public class IconLibrary : System.ComponentModel.Component
    {
        ///<summary>IconIds generated from input icons.xml file</summary>
        public enum IconId
        {
            /// <summary>HOTFIX_EXTRA</summary>
            HOTFIX_EXTRA = 0,
            /// <summary>HOTFIX_CONFIG</summary>
            HOTFIX_CONFIG = 1,
            /// <summary>SNAPIN</summary>
            SNAPIN = 2,
            /// <summary>HOTFIX</summary>
            HOTFIX = 3,
            /// <summary>HOTFIX_SUMMARY</summary>
            HOTFIX_SUMMARY = 4,
            /// <summary>HOTFIX_MISSING</summary>
            HOTFIX_MISSING = 5,
            /// <summary>SERVER_EXTRA</summary>
            SERVER_EXTRA = 6,
            /// <summary>SERVER_MISSING</summary>
            SERVER_MISSING = 7,
        }
        ///<summary>IconTypes generated from input icons.xml file</summary>
        public enum IconType
        {
            /// <summary>SMALL_ICON</summary>
            SMALL_ICON = 0,
            /// <summary>LARGE_ICON</summary>
            LARGE_ICON = 1,
            /// <summary>CLOSED_ICON</summary>
            CLOSED_ICON = 2,
            /// <summary>OPEN_ICON</summary>
            OPEN_ICON = 3,
        }

	    /// <summary>
	    /// Standard Constructor
	    /// </summary>
        public IconLibrary()
        {
            InitializeComponent();

            // Populate caches to speed image retrieval
            PopulateImageCache(m_smallIconList, m_smallImageCache);
            PopulateImageCache(m_largeIconList, m_largeImageCache);
            PopulateImageCache(m_openIconList, m_openImageCache);
            PopulateImageCache(m_closedIconList, m_closedImageCache);
            PopulateImageCache(m_smallIconListLowRes, m_smallImageLowResCache);
            PopulateImageCache(m_largeIconListLowRes, m_largeImageLowResCache);
            PopulateImageCache(m_openIconListLowRes, m_openImageLowResCache);
            PopulateImageCache(m_closedIconListLowRes, m_closedImageLowResCache);
        }

	    /// <summary>
	    /// Constructor for compontent to add to container
	    /// </summary>
        public IconLibrary(IContainer container) : this()
        {
            container.Add(this);
        }

		/// <summary>
		/// Set icons that correspond to the given iconId on a Node instance
		/// </summary>
		/// <param name="node">Node instance</param>
		/// <param name="iconId">IconId to set icons for</param>
		public static void SetIcons(BaseNode node, IconId iconId)
		{
			node.SmallImageIndex	= (int)GetIconIndex(iconId, IconType.SMALL_ICON);
			node.LargeImageIndex	= (int)GetIconIndex(iconId, IconType.LARGE_ICON);
			node.ClosedImageIndex	= (int)GetIconIndex(iconId, IconType.CLOSED_ICON);
			node.OpenImageIndex		= (int)GetIconIndex(iconId, IconType.OPEN_ICON); 
		}

		/// <summary>
		/// Retrieve image index of a given icon
		/// </summary>
		/// <param name="iconId">IconId to retrieve image for</param>
		/// <param name="type">IconType to retrieve image for</param>
		/// <returns>Returns the index of the icon in the icon list.</returns>
		public static int GetIconIndex(IconId iconId, IconType type)
		{
            int iconCount = Enum.GetValues(typeof(IconType)).Length;
            int index = ((int)iconId * iconCount) + (int)type; // compensated for Type


			return index;
		}

        /// <summary>
        /// Private method to get the icon from the hash, and create it, if it is not in the hash.
        /// </summary>
        /// <param name="iconId">Id of the icon to get.</param>
        /// <param name="iconHash">Hash to use.</param>
        /// <param name="iconList">Icon list to use, if icon is not already in hash.</param>
        private static Icon GetIcon(IconId iconId, Hashtable iconHash, ImageList iconList)
	    {
    	    Icon icon = (Icon)iconHash[iconId];
			if (icon != null)
            return icon;

    	    Bitmap bmp = new Bitmap(iconList.Images[(int)iconId]);
    	    icon = Icon.FromHandle(bmp.GetHicon());
            iconHash.Add(iconId, icon);

            return icon;
	    }
        
        private static Icon GetICon(IconId iconId, bool lowRes, Hashtable iconHash, Hashtable iconHashLowRes, ImageList iconList, ImageList iconListLowRes)
        {
            if(ObrotroColors.LowResColorMode)
    		    return GetIcon(iconId, iconHashLowRes, iconListLowRes);
            else            
    		    return GetIcon(iconId, iconHash, iconList); 
        }

		/// <summary>
		/// Retrieve the image of the requested type and id from the icon library in Icon form
		/// </summary>
		/// <param name="icanId">Id of the small image to retrieve.</param>
		/// <param name="lowRes">Use the low res icon library or not. If running in undermists, this is done by the MMC, based on the users settings.</param>
		/// <returns>Icon with the requested icon</returns>
        public static Icon GetSmallIcon(IconId iconId, bool lowRes)
	    {
            return GetICon(iconId, lowRes, instance.m_smallIconsHash, instance.m_smallIconsLowResHash, instance.m_smallIconList, instance.m_smallIconListLowRes);            
	    }

		/// <summary>
		/// Retrieve the image of the requested type and id from the icon library in Image form
		/// </summary>
		/// <param name="icanId">Id of the small image to retrieve.</param>
		/// <param name="lowRes">Use the low res icon library or not. If running in undermists, this is done by the MMC, based on the users settings.</param>
		/// <returns>Image with the requested icon</returns>
		public static Image GetSmallImage(IconId iconId, bool lowRes)
		{
            if(lowRes)
				return (Image)instance.m_smallImageLowResCache[(int)iconId];
            else 
				return (Image)instance.m_smallImageCache[(int)iconId];
		}
        /// <summary>
		/// Retrieve the image of the requested type and id from the icon library in Icon form
		/// </summary>
		/// <param name="icanId">Id of the small image to retrieve.</param>
		/// <param name="lowRes">Use the low res icon library or not. If running in undermists, this is done by the MMC, based on the users settings.</param>
		/// <returns>Icon with the requested icon</returns>
	    public static Icon GetLargeIcon(IconId iconId, bool lowRes)
	    {
            return GetICon(iconId, lowRes, instance.m_largeIconsHash, instance.m_largeIconsLowResHash, instance.m_largeIconList, instance.m_largeIconListLowRes);            
	    }
        /// <summary>
		/// Retrieve the image of the requested type and id from the icon library in Image form
		/// </summary>
		/// <param name="icanId">Id of the small image to retrieve.</param>
		/// <param name="lowRes">Use the low res icon library or not. If running in undermists, this is done by the MMC, based on the users settings.</param>
		/// <returns>Image with the requested icon</returns>
		public static Image GetLargeImage(IconId iconId, bool lowRes)
		{
            if(lowRes)
				return (Image)instance.m_largeImageLowResCache[(int)iconId];
            else 
				return (Image)instance.m_largeImageCache[(int)iconId];
		}

		/// <summary>
		/// Retrieve the image of the requested type and id from the icon library in Icon form
		/// </summary>
		/// <param name="icanId">Id of the small image to retrieve.</param>
		/// <param name="lowRes">Use the low res icon library or not. If running in undermists, this is done by the MMC, based on the users settings.</param>
		/// <returns>Icon with the requested icon</returns>
	    public static Icon GetOpenIcon(IconId iconId, bool lowRes)
	    {
            return GetICon(iconId, lowRes, instance.m_openIconsHash, instance.m_openIconsLowResHash, instance.m_openIconList, instance.m_openIconListLowRes);            
        }
        /// <summary>
		/// Retrieve the image of the requested type and id from the icon library in Image form
		/// </summary>
		/// <param name="icanId">Id of the small image to retrieve.</param>
		/// <param name="lowRes">Use the low res icon library or not. If running in undermists, this is done by the MMC, based on the users settings.</param>
		/// <returns>Image with the requested icon</returns>
		public static Image GetOpenImage(IconId iconId, bool lowRes)
		{
            if(lowRes)
				return (Image)instance.m_openImageLowResCache[(int)iconId];
            else 
				return (Image)instance.m_openImageCache[(int)iconId];
		}

		/// <summary>
		/// Retrieve the image of the requested type and id from the icon library in Icon form
		/// </summary>
		/// <param name="icanId">Id of the small image to retrieve.</param>
		/// <param name="lowRes">Use the low res icon library or not. If running in undermists, this is done by the MMC, based on the users settings.</param>
		/// <returns>Icon with the requested icon</returns>
	    public static Icon GetClosedIcon(IconId iconId, bool lowRes)
	    {
            return GetICon(iconId, lowRes, instance.m_closedIconsHash, instance.m_closedIconsLowResHash, instance.m_closedIconList, instance.m_closedIconListLowRes);            
        }
        /// <summary>
		/// Retrieve the image of the requested type and id from the icon library in Image form
		/// </summary>
		/// <param name="icanId">Id of the small image to retrieve.</param>
		/// <param name="lowRes">Use the low res icon library or not. If running in undermists, this is done by the MMC, based on the users settings.</param>
		/// <returns>Image with the requested icon</returns>
		public static Image GetClosedImage(IconId iconId, bool lowRes)
		{
            if(lowRes)
				return (Image)instance.m_closedImageLowResCache[(int)iconId];
            else 
				return (Image)instance.m_closedImageCache[(int)iconId];
		}

	    ArrayList m_smallImageCache = new ArrayList();
	    ArrayList m_largeImageCache = new ArrayList();
	    ArrayList m_closedImageCache = new ArrayList();
	    ArrayList m_openImageCache = new ArrayList();

	    ArrayList m_smallImageLowResCache = new ArrayList();
	    ArrayList m_largeImageLowResCache = new ArrayList();
	    ArrayList m_closedImageLowResCache = new ArrayList();
	    ArrayList m_openImageLowResCache = new ArrayList();

	    Hashtable m_smallIconsHash = new Hashtable();
	    Hashtable m_largeIconsHash = new Hashtable();
	    Hashtable m_closedIconsHash = new Hashtable();
	    Hashtable m_openIconsHash = new Hashtable();

	    Hashtable m_smallIconsLowResHash = new Hashtable();
	    Hashtable m_largeIconsLowResHash = new Hashtable();
	    Hashtable m_closedIconsLowResHash = new Hashtable();
	    Hashtable m_openIconsLowResHash = new Hashtable();
        
        #region Designer
        private IContainer components;
        private  System.Windows.Forms.ImageList m_smallIconList;
        private  System.Windows.Forms.ImageList m_largeIconList;
        private  System.Windows.Forms.ImageList m_closedIconList;
        private  System.Windows.Forms.ImageList m_openIconList;
        private  System.Windows.Forms.ImageList m_openIconListLowRes;
        private  System.Windows.Forms.ImageList m_closedIconListLowRes;
        private  System.Windows.Forms.ImageList m_largeIconListLowRes;
        private  System.Windows.Forms.ImageList m_smallIconListLowRes;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IconLibrary));
            this.m_smallIconList = new System.Windows.Forms.ImageList(this.components);
            this.m_largeIconList = new System.Windows.Forms.ImageList(this.components);
            this.m_closedIconList = new System.Windows.Forms.ImageList(this.components);
            this.m_openIconList = new System.Windows.Forms.ImageList(this.components);
            this.m_openIconListLowRes = new System.Windows.Forms.ImageList(this.components);
            this.m_closedIconListLowRes = new System.Windows.Forms.ImageList(this.components);
            this.m_largeIconListLowRes = new System.Windows.Forms.ImageList(this.components);
            this.m_smallIconListLowRes = new System.Windows.Forms.ImageList(this.components);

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
            // m_openIconListLowRes
            // 
            this.m_openIconListLowRes.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
            this.m_openIconListLowRes.ImageSize = new System.Drawing.Size(16, 16);
            this.m_openIconListLowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_openIconListLowRes.ImageStream")));
            this.m_openIconListLowRes.TransparentColor = System.Drawing.Color.Transparent;

            // 
            // m_closedIconListLowRes
            // 
            this.m_closedIconListLowRes.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
            this.m_closedIconListLowRes.ImageSize = new System.Drawing.Size(16, 16);
            this.m_closedIconListLowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_closedIconListLowRes.ImageStream")));
            this.m_closedIconListLowRes.TransparentColor = System.Drawing.Color.Transparent;
            
            // 
            // m_largeIconListLowRes
            // 
            this.m_largeIconListLowRes.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
            this.m_largeIconListLowRes.ImageSize = new System.Drawing.Size(32, 32);
            this.m_largeIconListLowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_largeIconListLowRes.ImageStream")));
            this.m_largeIconListLowRes.TransparentColor = System.Drawing.Color.Transparent;

            // 
            // m_smallIconListLowRes
            // 
            this.m_smallIconListLowRes.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
            this.m_smallIconListLowRes.ImageSize = new System.Drawing.Size(16, 16);
            this.m_smallIconListLowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_smallIconListLowRes.ImageStream")));
            this.m_smallIconListLowRes.TransparentColor = System.Drawing.Color.Transparent;
        }
        #endregion

        // LOCAL INSTANCE

		/// <summary>Singleton instance of IconLibrary</summary>
		private static IconLibrary instance = new IconLibrary();
        
        private void PopulateImageCache(ImageList list, ArrayList imageCache)
        {
           foreach(Image image in list.Images)
           {            	
              imageCache.Add(image);
           }
        }
	}	
}
