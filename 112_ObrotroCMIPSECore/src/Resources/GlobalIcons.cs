/*
 * Loads fourteen image lists from this component's embedded resources and hands out their image
 * collections to code in the same assembly. InitializeComponent builds each list inside one shared
 * container, fills it from a serialized image stream and names each image by index. Both
 * constructors run it before any property can be read. The high-res and low-res sets give the same
 * index to the same kind of image, so a caller can switch sets and keep its index. Dispose
 * releases the container and each list, then always calls the base.
 */
using System.ComponentModel;
using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro;

namespace Obrotro.CMI.PSE.Core.Resources
{
	public class GlobalIcons : System.ComponentModel.Component
	{
		/// <summary>
		/// Created first in InitializeComponent and passed to every ImageList constructor, so
		/// disposing it also disposes the lists.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private ImageList u_largeImages;
		private ImageList u_smallImages;
		private ImageList u_openImages;
		private ImageList u_closedImages;

        private ImageList u_openImagesLowRes;
        private ImageList u_largeImagesLowRes;
        private ImageList u_smallImagesLowRes;
        private ImageList u_productImagesLarge;
        private ImageList u_productImagesLargeLowRes;
        private ImageList u_closedImagesLowRes;
        private ImageList u_productIcons16;
        private ImageList u_productIcons16LowRes;
        private ImageList u_productIcons32LowRes;
        private ImageList u_productIcons32;



        public GlobalIcons(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            // Joining the caller's container means that disposing the container also disposes this
            // component.
            container.Add(this);
            InitializeComponent();
        }

        public GlobalIcons()
		{
			//This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

        /// <summary>
        /// The open and closed lists stop at index 14, while the large and small lists, both
        /// high-res and low-res, also have index 15. Index 15 is therefore valid only in the large
        /// and small lists.
        /// </summary>
        internal ImageList.ImageCollection LargeImages
        {
            get { return u_largeImages.Images; }
        }
        internal ImageList.ImageCollection SmallImages
        {
            get { return u_smallImages.Images; }
        }
        internal ImageList.ImageCollection OpenImages
        {
            get { return u_openImages.Images; }
        }
        internal ImageList.ImageCollection ClosedImages
        {
            get { return u_closedImages.Images; }
        }
        internal ImageList.ImageCollection OpenImagesLowRes
        {
            get { return u_openImagesLowRes.Images; }
        }
        internal ImageList.ImageCollection LargeImagesLowRes
        {
            get { return u_largeImagesLowRes.Images; }
        }
        internal ImageList.ImageCollection SmallImagesLowRes
        {
            get { return u_smallImagesLowRes.Images; }
        }
        internal ImageList.ImageCollection ClosedImagesLowRes
        {
            get { return u_closedImagesLowRes.Images; }
        }
        /// <summary>
        /// The product lists hold just two images, at index 0 and 1, and use Color.Transparent as
        /// their transparent color instead of Fuchsia.
        /// </summary>
        internal ImageList.ImageCollection ProductImagesLarge
        {
            get { return u_productImagesLarge.Images; }
        }
        internal ImageList.ImageCollection ProductImagesLargeLowRes
        {
            get { return u_productImagesLargeLowRes.Images; }
        }
        internal ImageList.ImageCollection ProductIcons32
        {
            get { return u_productIcons32.Images; }
        }
        internal ImageList.ImageCollection ProductIcons32LowRes
        {
            get { return u_productIcons32LowRes.Images; }
        }
        internal ImageList.ImageCollection ProductIcons16
        {
            get { return u_productIcons16.Images; }
        }
        internal ImageList.ImageCollection ProductIcons16LowRes
        {
            get { return u_productIcons16LowRes.Images; }
        }



		//Component overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing)
				{
                    // Each list is also disposed directly after the container, which relies on
                    // InitializeComponent having set every field.
                    if (!(components == null))
					{
						components.Dispose();
					}
                    u_openImages.Dispose();
                    u_openImagesLowRes.Dispose();
                    u_closedImages.Dispose();
                    u_closedImagesLowRes.Dispose();
                    u_largeImages.Dispose();
                    u_largeImagesLowRes.Dispose();
                    u_smallImages.Dispose();
                    u_smallImagesLowRes.Dispose();
                    u_productImagesLarge.Dispose();
                    u_productImagesLargeLowRes.Dispose();
                    u_productIcons16.Dispose();
                    u_productIcons16LowRes.Dispose();
                    u_productIcons32.Dispose();
                    u_productIcons32LowRes.Dispose();
                }
			}
            finally
			{
				// Placed in finally so the base cleanup still runs if one of the Dispose calls
				// above throws.
				base.Dispose(disposing);
			}
		}

		//Required by the Windows.Forms Designer
		private void InitializeComponent()
        {
    		this.components = new System.ComponentModel.Container();
    		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlobalIcons));
    		this.u_largeImages = new System.Windows.Forms.ImageList(this.components);
    		this.u_smallImages = new System.Windows.Forms.ImageList(this.components);
    		this.u_openImages = new System.Windows.Forms.ImageList(this.components);
    		this.u_closedImages = new System.Windows.Forms.ImageList(this.components);
    		this.u_openImagesLowRes = new System.Windows.Forms.ImageList(this.components);
    		this.u_largeImagesLowRes = new System.Windows.Forms.ImageList(this.components);
    		this.u_smallImagesLowRes = new System.Windows.Forms.ImageList(this.components);
    		this.u_closedImagesLowRes = new System.Windows.Forms.ImageList(this.components);
    		this.u_productImagesLarge = new System.Windows.Forms.ImageList(this.components);
    		this.u_productImagesLargeLowRes = new System.Windows.Forms.ImageList(this.components);
    		this.u_productIcons16 = new System.Windows.Forms.ImageList(this.components);
    		this.u_productIcons16LowRes = new System.Windows.Forms.ImageList(this.components);
    		this.u_productIcons32LowRes = new System.Windows.Forms.ImageList(this.components);
    		this.u_productIcons32 = new System.Windows.Forms.ImageList(this.components);
    		// 
    		// u_largeImages
    		// 
    		this.u_largeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_largeImages.ImageStream")));
    		this.u_largeImages.TransparentColor = System.Drawing.Color.Fuchsia;
    		this.u_largeImages.Images.SetKeyName(0, "000_ICA_h32bit_32.png");
    		this.u_largeImages.Images.SetKeyName(1, "000_AppFolder_h256_32.ico");
    		this.u_largeImages.Images.SetKeyName(2, "000_ClientModule_h256_32.ico");
    		this.u_largeImages.Images.SetKeyName(3, "015_UsersAndGroups_h256_32.ico");
    		this.u_largeImages.Images.SetKeyName(4, "000_Process_h256_32.ico");
    		this.u_largeImages.Images.SetKeyName(5, "005_PublishedApp_h256_32.ico");
    		this.u_largeImages.Images.SetKeyName(6, "005_PublishedContent_h256_32.ico");
    		this.u_largeImages.Images.SetKeyName(7, "005_PublishedDesktop_h256_32.ico");
    		this.u_largeImages.Images.SetKeyName(8, "005_ImPublishedApp_h256_32.ico");
    		this.u_largeImages.Images.SetKeyName(9, "005_Session_h256_32.ico");
    		this.u_largeImages.Images.SetKeyName(10, "015_User_h256_32.ico");
    		this.u_largeImages.Images.SetKeyName(11, "005_SessionCurrent_h256_32.ico");
    		this.u_largeImages.Images.SetKeyName(12, "005_UserCurrent_h256_32.ico");
    		this.u_largeImages.Images.SetKeyName(13, "005_SessionConsoleCurrent_h256_32.ico");
    		this.u_largeImages.Images.SetKeyName(14, "005_DisableUser_h256_32.ico");
    		this.u_largeImages.Images.SetKeyName(15, "015_UsersAndGroups_h256_32.ico");
    		// 
    		// u_smallImages
    		// 
    		this.u_smallImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_smallImages.ImageStream")));
    		this.u_smallImages.TransparentColor = System.Drawing.Color.Fuchsia;
    		this.u_smallImages.Images.SetKeyName(0, "000_ICA_h32bit_16.png");
    		this.u_smallImages.Images.SetKeyName(1, "000_AppFolder_h256_16.ico");
    		this.u_smallImages.Images.SetKeyName(2, "000_ClientModule_h256_16.ico");
    		this.u_smallImages.Images.SetKeyName(3, "015_UsersAndGroups_h256_16.ico");
    		this.u_smallImages.Images.SetKeyName(4, "000_Process_h256_16.ico");
    		this.u_smallImages.Images.SetKeyName(5, "005_PublishedApp_h256_16.ico");
    		this.u_smallImages.Images.SetKeyName(6, "005_PublishedContent_h256_16.ico");
    		this.u_smallImages.Images.SetKeyName(7, "005_PublishedDesktop_h256_16.ico");
    		this.u_smallImages.Images.SetKeyName(8, "005_ImPublishedApp_h256_16.ico");
    		this.u_smallImages.Images.SetKeyName(9, "005_Session_h256_16.ico");
    		this.u_smallImages.Images.SetKeyName(10, "015_User_h256_24.ico");
    		this.u_smallImages.Images.SetKeyName(11, "005_SessionCurrent_h256_16.ico");
    		this.u_smallImages.Images.SetKeyName(12, "005_UserCurrent_h256_16.ico");
    		this.u_smallImages.Images.SetKeyName(13, "005_SessionConsoleCurrent_h256_16.ico");
    		this.u_smallImages.Images.SetKeyName(14, "005_DisableUser_h256_16.ico");
    		this.u_smallImages.Images.SetKeyName(15, "015_UsersAndGroups_h256_16.ico");
    		// 
    		// u_openImages
    		// 
    		this.u_openImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_openImages.ImageStream")));
    		this.u_openImages.TransparentColor = System.Drawing.Color.Fuchsia;
    		this.u_openImages.Images.SetKeyName(0, "000_ica_h32bit_16.png");
    		this.u_openImages.Images.SetKeyName(1, "000_AppFolder_h256_16.ico");
    		this.u_openImages.Images.SetKeyName(2, "000_ClientModule_h256_16.ico");
    		this.u_openImages.Images.SetKeyName(3, "015_UsersAndGroups_h256_16.ico");
    		this.u_openImages.Images.SetKeyName(4, "000_Process_h256_16.ico");
    		this.u_openImages.Images.SetKeyName(5, "005_PublishedApp_h256_16.ico");
    		this.u_openImages.Images.SetKeyName(6, "005_PublishedContent_h256_16.ico");
    		this.u_openImages.Images.SetKeyName(7, "005_PublishedDesktop_h256_16.ico");
    		this.u_openImages.Images.SetKeyName(8, "005_ImPublishedApp_h256_16.ico");
    		this.u_openImages.Images.SetKeyName(9, "005_Session_h256_16.ico");
    		this.u_openImages.Images.SetKeyName(10, "015_User_h256_24.ico");
    		this.u_openImages.Images.SetKeyName(11, "005_SessionCurrent_h256_16.ico");
    		this.u_openImages.Images.SetKeyName(12, "005_UserCurrent_h256_16.ico");
    		this.u_openImages.Images.SetKeyName(13, "005_SessionConsoleCurrent_h256_16.ico");
    		this.u_openImages.Images.SetKeyName(14, "005_DisableUser_h256_16.ico");
    		// 
    		// u_closedImages
    		// 
    		this.u_closedImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_closedImages.ImageStream")));
    		this.u_closedImages.TransparentColor = System.Drawing.Color.Fuchsia;
    		this.u_closedImages.Images.SetKeyName(0, "000_ica_h32bit_16.png");
    		this.u_closedImages.Images.SetKeyName(1, "000_AppFolder_h256_16.ico");
    		this.u_closedImages.Images.SetKeyName(2, "000_ClientModule_h256_16.ico");
    		this.u_closedImages.Images.SetKeyName(3, "015_UsersAndGroups_h256_16.ico");
    		this.u_closedImages.Images.SetKeyName(4, "000_Process_h256_16.ico");
    		this.u_closedImages.Images.SetKeyName(5, "005_PublishedApp_h256_16.ico");
    		this.u_closedImages.Images.SetKeyName(6, "005_PublishedContent_h256_16.ico");
    		this.u_closedImages.Images.SetKeyName(7, "005_PublishedDesktop_h256_16.ico");
    		this.u_closedImages.Images.SetKeyName(8, "005_ImPublishedApp_h256_16.ico");
    		this.u_closedImages.Images.SetKeyName(9, "005_Session_h256_16.ico");
    		this.u_closedImages.Images.SetKeyName(10, "015_User_h256_24.ico");
    		this.u_closedImages.Images.SetKeyName(11, "005_SessionCurrent_h256_16.ico");
    		this.u_closedImages.Images.SetKeyName(12, "005_UserCurrent_h256_16.ico");
    		this.u_closedImages.Images.SetKeyName(13, "005_SessionConsoleCurrent_h256_16.ico");
    		this.u_closedImages.Images.SetKeyName(14, "005_DisableUser_h256_16.ico");
    		// 
    		// u_openImagesLowRes
    		// 
    		this.u_openImagesLowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_openImagesLowRes.ImageStream")));
    		this.u_openImagesLowRes.TransparentColor = System.Drawing.Color.Fuchsia;
    		this.u_openImagesLowRes.Images.SetKeyName(0, "000_ica_l16_16.gif");
    		this.u_openImagesLowRes.Images.SetKeyName(1, "000_AppFolder_l16_16.ico");
    		this.u_openImagesLowRes.Images.SetKeyName(2, "000_ClientModule_l16_16.ico");
    		this.u_openImagesLowRes.Images.SetKeyName(3, "015_UsersAndGroups_l16_16.ico");
    		this.u_openImagesLowRes.Images.SetKeyName(4, "000_Process_l16_16.ico");
    		this.u_openImagesLowRes.Images.SetKeyName(5, "005_PublishedApp_l16_16.ico");
    		this.u_openImagesLowRes.Images.SetKeyName(6, "005_PublishedContent_l16_16.ico");
    		this.u_openImagesLowRes.Images.SetKeyName(7, "005_PublishedDesktop_l16_16.ico");
    		this.u_openImagesLowRes.Images.SetKeyName(8, "005_ImPublishedApp_l16_16.ico");
    		this.u_openImagesLowRes.Images.SetKeyName(9, "005_Session_l16_16.ico");
    		this.u_openImagesLowRes.Images.SetKeyName(10, "015_User_l16_24.ico");
    		this.u_openImagesLowRes.Images.SetKeyName(11, "005_SessionCurrent_l16_16.ico");
    		this.u_openImagesLowRes.Images.SetKeyName(12, "005_UserCurrent_l16_16.ico");
    		this.u_openImagesLowRes.Images.SetKeyName(13, "005_SessionConsoleCurrent_l16_16.ico");
    		this.u_openImagesLowRes.Images.SetKeyName(14, "005_DisableUser_l16_16.ico");
    		// 
    		// u_largeImagesLowRes
    		// 
    		this.u_largeImagesLowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_largeImagesLowRes.ImageStream")));
    		this.u_largeImagesLowRes.TransparentColor = System.Drawing.Color.Fuchsia;
    		this.u_largeImagesLowRes.Images.SetKeyName(0, "000_ica_l16_32.gif");
    		this.u_largeImagesLowRes.Images.SetKeyName(1, "000_AppFolder_l16_32.ico");
    		this.u_largeImagesLowRes.Images.SetKeyName(2, "000_ClientModule_l16_32.ico");
    		this.u_largeImagesLowRes.Images.SetKeyName(3, "015_UsersAndGroups_l16_32.ico");
    		this.u_largeImagesLowRes.Images.SetKeyName(4, "000_Process_l16_32.ico");
    		this.u_largeImagesLowRes.Images.SetKeyName(5, "005_PublishedApp_l16_32.ico");
    		this.u_largeImagesLowRes.Images.SetKeyName(6, "005_PublishedContent_l16_32.ico");
    		this.u_largeImagesLowRes.Images.SetKeyName(7, "005_PublishedDesktop_l16_32.ico");
    		this.u_largeImagesLowRes.Images.SetKeyName(8, "005_ImPublishedApp_l16_32.ico");
    		this.u_largeImagesLowRes.Images.SetKeyName(9, "005_Session_l16_32.ico");
    		this.u_largeImagesLowRes.Images.SetKeyName(10, "015_User_l16_24.ico");
    		this.u_largeImagesLowRes.Images.SetKeyName(11, "005_SessionCurrent_l16_32.ico");
    		this.u_largeImagesLowRes.Images.SetKeyName(12, "005_UserCurrent_l16_32.ico");
    		this.u_largeImagesLowRes.Images.SetKeyName(13, "005_SessionConsoleCurrent_l16_32.ico");
    		this.u_largeImagesLowRes.Images.SetKeyName(14, "005_DisableUser_l16_32.ico");
    		this.u_largeImagesLowRes.Images.SetKeyName(15, "015_UsersAndGroups_l16_32.ico");
    		// 
    		// u_smallImagesLowRes
    		// 
    		this.u_smallImagesLowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_smallImagesLowRes.ImageStream")));
    		this.u_smallImagesLowRes.TransparentColor = System.Drawing.Color.Fuchsia;
    		this.u_smallImagesLowRes.Images.SetKeyName(0, "000_ica_l16_16.gif");
    		this.u_smallImagesLowRes.Images.SetKeyName(1, "000_AppFolder_l16_16.ico");
    		this.u_smallImagesLowRes.Images.SetKeyName(2, "000_ClientModule_l16_16.ico");
    		this.u_smallImagesLowRes.Images.SetKeyName(3, "015_UsersAndGroups_l16_16.ico");
    		this.u_smallImagesLowRes.Images.SetKeyName(4, "000_Process_l16_16.ico");
    		this.u_smallImagesLowRes.Images.SetKeyName(5, "005_PublishedApp_l16_16.ico");
    		this.u_smallImagesLowRes.Images.SetKeyName(6, "005_PublishedContent_l16_16.ico");
    		this.u_smallImagesLowRes.Images.SetKeyName(7, "005_PublishedDesktop_l16_16.ico");
    		this.u_smallImagesLowRes.Images.SetKeyName(8, "005_ImPublishedApp_l16_16.ico");
    		this.u_smallImagesLowRes.Images.SetKeyName(9, "005_Session_l16_16.ico");
    		this.u_smallImagesLowRes.Images.SetKeyName(10, "015_User_l16_24.ico");
    		this.u_smallImagesLowRes.Images.SetKeyName(11, "005_SessionCurrent_l16_16.ico");
    		this.u_smallImagesLowRes.Images.SetKeyName(12, "005_UserCurrent_l16_16.ico");
    		this.u_smallImagesLowRes.Images.SetKeyName(13, "005_SessionConsoleCurrent_l16_16.ico");
    		this.u_smallImagesLowRes.Images.SetKeyName(14, "005_DisableUser_l16_16.ico");
    		this.u_smallImagesLowRes.Images.SetKeyName(15, "015_UsersAndGroups_l16_16.ico");
    		// 
    		// u_closedImagesLowRes
    		// 
    		this.u_closedImagesLowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_closedImagesLowRes.ImageStream")));
    		this.u_closedImagesLowRes.TransparentColor = System.Drawing.Color.Fuchsia;
    		this.u_closedImagesLowRes.Images.SetKeyName(0, "000_ica_l16_16.gif");
    		this.u_closedImagesLowRes.Images.SetKeyName(1, "000_AppFolder_l16_16.ico");
    		this.u_closedImagesLowRes.Images.SetKeyName(2, "000_ClientModule_l16_16.ico");
    		this.u_closedImagesLowRes.Images.SetKeyName(3, "015_UsersAndGroups_l16_16.ico");
    		this.u_closedImagesLowRes.Images.SetKeyName(4, "000_Process_l16_16.ico");
    		this.u_closedImagesLowRes.Images.SetKeyName(5, "005_PublishedApp_l16_16.ico");
    		this.u_closedImagesLowRes.Images.SetKeyName(6, "005_PublishedContent_l16_16.ico");
    		this.u_closedImagesLowRes.Images.SetKeyName(7, "005_PublishedDesktop_l16_16.ico");
    		this.u_closedImagesLowRes.Images.SetKeyName(8, "005_ImPublishedApp_l16_16.ico");
    		this.u_closedImagesLowRes.Images.SetKeyName(9, "005_Session_l16_16.ico");
    		this.u_closedImagesLowRes.Images.SetKeyName(10, "015_User_l16_24.ico");
    		this.u_closedImagesLowRes.Images.SetKeyName(11, "005_SessionCurrent_l16_16.ico");
    		this.u_closedImagesLowRes.Images.SetKeyName(12, "005_UserCurrent_l16_16.ico");
    		this.u_closedImagesLowRes.Images.SetKeyName(13, "005_SessionConsoleCurrent_l16_16.ico");
    		this.u_closedImagesLowRes.Images.SetKeyName(14, "005_DisableUser_l16_16.ico");
    		// 
    		// u_productImagesLarge
    		// 
    		this.u_productImagesLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_productImagesLarge.ImageStream")));
    		this.u_productImagesLarge.TransparentColor = System.Drawing.Color.Transparent;
    		this.u_productImagesLarge.Images.SetKeyName(0, "000_ICA_h32bit_118.png");
    		this.u_productImagesLarge.Images.SetKeyName(1, "000_Rade_h256_118.gif");
    		// 
    		// u_productImagesLargeLowRes
    		// 
    		this.u_productImagesLargeLowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_productImagesLargeLowRes.ImageStream")));
    		this.u_productImagesLargeLowRes.TransparentColor = System.Drawing.Color.Transparent;
    		this.u_productImagesLargeLowRes.Images.SetKeyName(0, "000_ICA_l16_118.gif");
    		this.u_productImagesLargeLowRes.Images.SetKeyName(1, "000_Rade_l16_118.gif");
    		// 
    		// u_productIcons16
    		// 
    		this.u_productIcons16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_productIcons16.ImageStream")));
    		this.u_productIcons16.TransparentColor = System.Drawing.Color.Transparent;
    		this.u_productIcons16.Images.SetKeyName(0, "000_ica_h32bit_16.png");
    		this.u_productIcons16.Images.SetKeyName(1, "000_Rade_h256_16.gif");
    		// 
    		// u_productIcons16LowRes
    		// 
    		this.u_productIcons16LowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_productIcons16LowRes.ImageStream")));
    		this.u_productIcons16LowRes.TransparentColor = System.Drawing.Color.Transparent;
    		this.u_productIcons16LowRes.Images.SetKeyName(0, "000_ica_l16_16.gif");
    		this.u_productIcons16LowRes.Images.SetKeyName(1, "000_Rade_l16_16.gif");
    		// 
    		// u_productIcons32LowRes
    		// 
    		this.u_productIcons32LowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_productIcons32LowRes.ImageStream")));
    		this.u_productIcons32LowRes.TransparentColor = System.Drawing.Color.Transparent;
    		this.u_productIcons32LowRes.Images.SetKeyName(0, "000_ica_l16_32.gif");
    		this.u_productIcons32LowRes.Images.SetKeyName(1, "000_Rade_l16_32.gif");
    		// 
    		// u_productIcons32
    		// 
    		this.u_productIcons32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_productIcons32.ImageStream")));
    		this.u_productIcons32.TransparentColor = System.Drawing.Color.Transparent;
    		this.u_productIcons32.Images.SetKeyName(0, "000_ica_h32bit_32.png");
    		this.u_productIcons32.Images.SetKeyName(1, "000_Rade_h256_32.gif");
        }
	}
}
