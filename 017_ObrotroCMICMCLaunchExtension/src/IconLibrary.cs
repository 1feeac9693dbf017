using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Ironring.Management.MMC;

namespace Obrotro.CMI.CMCLaunchExtension
{
    /// <summary>
    /// Class that encapsulates all the images in the CmcLaunchExtension snapin.
    /// </summary>
    public sealed class IconLibrary : System.ComponentModel.Component
    {
        /// <summary>
        /// Identifies each icon. Each icon has small, large, open and closed type
        /// that can be handled in a more generic way, with lower coding errors risk.
        /// </summary>
        public enum IconId
        {
            /// <summary>
            /// The numeric value is used both as the position in each per-kind image list and as
            /// the multiplier in GetIconIndex, so new ids must follow on without gaps.
            /// </summary>
            Snapin = 0 // Snapin icon.
        }

        // Each icon is composed by icons in four different types. This enumerator is used
        // to distinguish that kind of types.
        public enum IconType
        {
            /// <summary>
            /// Declaration order sets the offset added in GetIconIndex (Small 0, Large 1, Closed 2,
            /// Open 3), so reordering or adding a member moves every computed index.
            /// </summary>
            Small,
            Large,
            Closed,
            Open
        }

        /// <summary>
        /// Built when the type is first touched, which loads all eight image lists from resources;
        /// every static getter reads from this one instance.
        /// </summary>
        private static IconLibrary instance = new IconLibrary();

        private System.ComponentModel.IContainer components;
        private ImageList m_smallIconList;
        private ImageList m_closedIconList;
        private ImageList m_openIconList;
        private ImageList m_largeIconList;
        private ImageList m_smallIconListLowRes;
        private ImageList m_largeIconListLowRes;
        private ImageList m_closedIconListLowRes;
        private ImageList m_openIconListLowRes;

        /// <summary>
        /// Caches of icons already built, one table per kind and colour depth, so each icon handle
        /// is made only once per id.
        /// </summary>
        private Hashtable m_smallIconsHash = new Hashtable();
        private Hashtable m_largeIconsHash = new Hashtable();
        private Hashtable m_closedIconsHash = new Hashtable();
        private Hashtable m_openIconsHash = new Hashtable();
        private Hashtable m_smallIconsHashLowRes = new Hashtable();
        private Hashtable m_largeIconsHashLowRes = new Hashtable();
        private Hashtable m_closedIconsHashLowRes = new Hashtable();
        private Hashtable m_openIconsHashLowRes = new Hashtable();

        /// <summary>
        /// Standard component constructor that also adds the instance to the given container.
        /// </summary>
        private IconLibrary(IContainer container)
            : this()
        {
            container.Add(this);
        }

        private IconLibrary()
        {
            // Required for Windows.Forms Class Composition Designer support
            InitializeComponent();
        }

        #region Public methods

        /// <summary>
        /// Sets the small, large, closed and open icons of a node.
        /// </summary>
        /// <param name="node">Node to set its icons</param>
        /// <param name="iconId">Kind of node</param>
        public static void SetIcons(BaseNode node, IconId iconId)
        {
            // Checked before any index is set, so a null node leaves nothing half-assigned.
            if (node == null) throw new ArgumentNullException("node");

            node.SmallImageIndex = GetIconIndex(iconId, IconType.Small);
            node.LargeImageIndex = GetIconIndex(iconId, IconType.Large);
            node.ClosedImageIndex = GetIconIndex(iconId, IconType.Closed);
            node.OpenImageIndex = GetIconIndex(iconId, IconType.Open);
        }

        /// <summary>
        /// Calculates an index within an ImageList to retreive an icon with the specified
        /// icon id and type.
        /// </summary>
        /// <param name="iconId">Icon id</param>
        /// <param name="type">Icon type</param>
        /// <returns>The index within the ImageList</returns>
        public static int GetIconIndex(IconId iconId, IconType type)
        {
            // Four entries per id, one per type: Snapin (0) with Open (3) gives 0 * 4 + 3 = 3. The
            // stride follows the IconType member count.
            return ((int) iconId) * Enum.GetValues(typeof (IconType)).Length + ((int) type);
        }

        /// <summary>
        /// Gets the small icon with the specified id.
        /// </summary>
        /// <param name="iconId">Icon identifier</param>
        /// <returns>Icon referred by the iconId parameter</returns>
        public static System.Drawing.Icon GetSmallIcon(IconId iconId, bool lowRes)
        {
            // A true lowRes picks the 4-bit colour lists and their separate cache, so the two
            // depths never share an icon.
            Hashtable hash = lowRes ? instance.m_smallIconsHashLowRes : instance.m_smallIconsHash;
            ImageList ilist = lowRes ? instance.m_smallIconListLowRes : instance.m_smallIconList;
            
            // The Hashtable indexer returns null for an absent key, which is read here as "not
            // built yet".
            System.Drawing.Icon icon = (System.Drawing.Icon) hash[iconId];
            if (icon != null) return icon;
            
            // Each per-kind list holds one image per IconId in enum order; an id past the list's
            // end throws ArgumentOutOfRangeException. GetHicon exists only on Bitmap, hence the
            // copy.
            Bitmap map = new Bitmap(ilist.Images[(int) iconId]);
            icon = System.Drawing.Icon.FromHandle(map.GetHicon());

            hash.Add(iconId, icon);
            return icon;
        }

        /// <summary>
        /// Gets the small image with the specified id.
        /// </summary>
        /// <param name="iconId">Icon identifier</param>
        /// <returns>Image referred by the iconId parameter</returns>
        public static Image GetSmallImage(IconId iconId, bool lowRes)
        {
            // Returns the image straight from the list, with no icon handle or caching.
            if (lowRes)
                return instance.m_smallIconListLowRes.Images[(int)iconId];

            return instance.m_smallIconList.Images[(int)iconId];
        }

        /// <summary>
        /// Gets the large icon with the specified id.
        /// </summary>
        /// <param name="iconId">Icon identifier</param>
        /// <returns>Icon referred by the iconId parameter</returns>
        public static System.Drawing.Icon GetLargeIcon(IconId iconId, bool lowRes)
        {
            Hashtable hash = lowRes ? instance.m_largeIconsHashLowRes : instance.m_largeIconsHash;
            ImageList ilist = lowRes ? instance.m_largeIconListLowRes : instance.m_largeIconList;

            // Same caching as the small icon, over the 32 by 32 lists.
            System.Drawing.Icon icon = (System.Drawing.Icon) hash[iconId];
            if (icon != null) return icon;
				
            Bitmap map = new Bitmap(ilist.Images[(int) iconId]);
            icon = System.Drawing.Icon.FromHandle(map.GetHicon());
            
            hash.Add(iconId, icon);
            return icon;
        }

        /// <summary>
        /// Gets the large image with the specified id.
        /// </summary>
        /// <param name="iconId">Icon identifier</param>
        /// <returns>Image referred by the iconId parameter</returns>
        public static Image GetLargeImage(IconId iconId, bool lowRes)
        {
            if (lowRes)
                return instance.m_largeIconListLowRes.Images[(int)iconId];

            return instance.m_largeIconList.Images[(int)iconId];
        }

        /// <summary>
        /// Gets the open icon with the specified id.
        /// </summary>
        /// <param name="iconId">Icon identifier</param>
        /// <returns>Icon referred by the iconId parameter</returns>
        public static System.Drawing.Icon GetOpenIcon(IconId iconId, bool lowRes)
        {
            Hashtable hash = lowRes ? instance.m_openIconsHashLowRes : instance.m_openIconsHash;
            ImageList ilist = lowRes ? instance.m_openIconListLowRes : instance.m_openIconList;

            // Same caching as the small icon, over the open-state lists.
            System.Drawing.Icon icon = (System.Drawing.Icon) hash[iconId];
            if (icon != null) return icon;

            Bitmap map = new Bitmap(ilist.Images[(int) iconId]);
            icon = System.Drawing.Icon.FromHandle(map.GetHicon());

            hash.Add(iconId, icon);
            return icon;
        }

        /// <summary>
        /// Gets the open image with the specified id.
        /// </summary>
        /// <param name="iconId">Icon identifier</param>
        /// <returns>Image referred by the iconId parameter</returns>
        public static Image GetOpenImage(IconId iconId, bool lowRes)
        {
            if (lowRes)
                return instance.m_openIconListLowRes.Images[(int)iconId];

            return instance.m_openIconList.Images[(int)iconId];
        }

        /// <summary>
        /// Gets the closed icon with the specified id.
        /// </summary>
        /// <param name="iconId">Icon identifier</param>
        /// <returns>Icon referred by the iconId parameter</returns>
        public static System.Drawing.Icon GetClosedIcon(IconId iconId, bool lowRes)
        {
            Hashtable hash = lowRes ? instance.m_closedIconsHashLowRes : instance.m_closedIconsHash;
            ImageList ilist = lowRes ? instance.m_closedIconListLowRes : instance.m_closedIconList;

            // Same caching as the small icon, over the closed-state lists.
            System.Drawing.Icon icon = (System.Drawing.Icon) hash[iconId];
            if (icon != null) return icon;

            Bitmap map = new Bitmap(ilist.Images[(int) iconId]);
            icon = System.Drawing.Icon.FromHandle(map.GetHicon());

            hash.Add(iconId, icon);
            return icon;
        }

        /// <summary>
        /// Gets the closed image with the specified id.
        /// </summary>
        /// <param name="iconId">Icon identifier</param>
        /// <returns>Image referred by the iconId parameter</returns>
        public static Image GetClosedImage(IconId iconId, bool lowRes)
        {
            if (lowRes)
                return instance.m_closedIconListLowRes.Images[(int)iconId];

            return instance.m_closedIconList.Images[(int)iconId];
        }

        #endregion // Public methods

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IconLibrary));
            this.m_smallIconList = new System.Windows.Forms.ImageList(this.components);
            this.m_closedIconList = new System.Windows.Forms.ImageList(this.components);
            this.m_openIconList = new System.Windows.Forms.ImageList(this.components);
            this.m_largeIconList = new System.Windows.Forms.ImageList(this.components);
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
            // m_largeIconList
            // 
            this.m_largeIconList.ImageSize = new System.Drawing.Size(32, 32);
            this.m_largeIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_largeIconList.ImageStream")));
            this.m_largeIconList.TransparentColor = System.Drawing.Color.Transparent;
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
