/*
 * Builds the jigsaw of product pieces and serves each well-known product's name, descriptions,
 * link, icons and large image. InitializePieces fills static tables from six image lists in the
 * order of c_prodIdMap, adds localised strings, and creates one JigsawPiece per product into
 * m_pieces. Every public lookup first asks the IExtensionSuppliedMarketing of the matching loaded
 * extension, found through m_framework, and falls back to the static tables when that extension or
 * the value is missing. A colour-depth change rebuilds the image lists and the pieces through
 * ReloadImages.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Obrotro.WinFormsControls;
using Obrotro.CMI.CmiInterface;
using WellKnownProductId = Obrotro.CMI.CmiInterface.WellKnownProductId;
using Obrotro.CMI.CmiFramework.Types;

namespace Obrotro.CMI.CmiFramework.Controls.Jigsaw
{
	/// <summary>
	/// CMI jigsaw user control
	/// </summary>
	public class Jigsaw : UserControl
	{
		/// <summary>
		/// Each of the six image lists holds one image per entry of c_prodIdMap, matched by
		/// position: image i belongs to c_prodIdMap[i], so reordering either side breaks the match.
		/// </summary>
		private ImageList u_productIcons16LowRes;
		private ImageList u_productIcons16;
		private ImageList u_productIcons32LowRes;
		private ImageList u_productIcons32;
		private ImageList u_productImagesLargeLowRes;
		private ImageList u_productImagesLarge;
		private Label u_hiddenCMLbl;
		private Label u_hiddenPMLbl;
		private Label u_hiddenPSLbl;
		private Label u_hiddenSAMLbl;
		private Label u_hiddenMASLbl;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Live pieces keyed by WellKnownProductId; emptied and rebuilt on every InitializePieces
		/// call.
		/// </summary>
		private Hashtable m_pieces = new Hashtable();

		#region Static Data Members

		/// <summary>
		/// Default values per product, keyed by WellKnownProductId and shared by all instances; a
		/// Hashtable returns null for a missing key, so a product never filled here yields null
		/// from the fallback paths.
		/// </summary>
		private static Hashtable c_names = new Hashtable(),
							     c_pdLinkName = new Hashtable(),
								 c_pdLinkURL = new Hashtable(),
								 c_icon16s = new Hashtable(),
								 c_icon32s = new Hashtable(),
								 c_icon16sLowRes = new Hashtable(),
								 c_icon32sLowRes = new Hashtable(),
								 c_descriptions = new Hashtable();

		private static Hashtable c_image = new Hashtable();
		private static Hashtable c_imageLowRes = new Hashtable();
		/// <summary>
		/// Backing field of Instance; stays null until the first access.
		/// </summary>
		private static Jigsaw c_jigsaw = null;
		/// <summary>
		/// Product order that drives InitializePieces; its six entries line up with image indices 0
		/// to 5. MAS is not listed, so it gets a name and descriptions but no images or links.
		/// </summary>
		private static WellKnownProductId[] c_prodIdMap = new WellKnownProductId[]
			{
				WellKnownProductId.PS,
				WellKnownProductId.SAM,
				WellKnownProductId.PM,
				WellKnownProductId.CM,
				WellKnownProductId.RADE,
				WellKnownProductId.DEUCE
			};
		#endregion

        /// <summary>
        /// Stays null until the Framework setter runs; while null, GetESMForPID finds no extension
        /// and every lookup uses the defaults.
        /// </summary>
        private CmiFramework m_framework;
        
        #region Static ESM-override methods

		internal static string PostDiscoveryAccessSuiteDescription
		{
			get {
				// Reads the second description of MAS, which only InitializePieces stores, so an
				// instance must exist before this is read.
				string[] description = (string[])c_descriptions[WellKnownProductId.MAS];
				return description[1];
			}
		}

		public string LocalisedNameOfWellKnownProduct(WellKnownProductId pid)
		{
			return ExtensionProvidedLocalisedProductName(pid);
		}

		public string[] LocalisedDescriptionOfWellKnownProduct(WellKnownProductId pid)
		{
			return ExtensionProvidedLocalisedProductDescription(pid);
		}

		public Image Icon16OfWellKnownProduct(Obrotro.CMI.CmiInterface.WellKnownProductId pid, 
												AlarmState alarmState, 
												bool lowRes)
		{
			return ExtensionProvidedIcon16(pid, alarmState, lowRes);
		}

		public Image Icon32OfWellKnownProduct(Obrotro.CMI.CmiInterface.WellKnownProductId pid, 
												AlarmState alarmState, 
												bool lowRes)
		{
			return ExtensionProvidedIcon32(pid, alarmState, lowRes);
		}

		public string ProductLinkName(Obrotro.CMI.CmiInterface.WellKnownProductId pid)
		{
			return ExtensionProvidedProductLinkName(pid);
		}

		public string ProductLinkURL(Obrotro.CMI.CmiInterface.WellKnownProductId pid)
		{
			return ExtensionProvidedProductLinkURL(pid);
		}

		/// <summary>
		/// Returns the marketing data of the first extension whose ProductId equals pid, or null
		/// when there is no framework, no extension list or no match. The loop stops at the first
		/// match even when that extension does not implement IExtensionSuppliedMarketing, so a
		/// later extension with the same pid is never tried and the result is null.
		/// </summary>
		internal IExtensionSuppliedMarketing GetESMForPID(WellKnownProductId pid)
		{
			IExtensionSuppliedMarketing esm = null;

			if (m_framework != null && m_framework.ExtensionList != null)
			{
				foreach (ExtensionInfo ei in m_framework.ExtensionList)
				{
					if (ei.Extension != null && ei.Extension.ProductId == pid)
					{
						esm = ei.Extension as IExtensionSuppliedMarketing;
						break;
					}
				}
			}

			return esm;
		}

		/// <summary>
		/// The extension value wins only when non-null; otherwise the default stored by
		/// InitializePieces is used. The description, link name and link URL lookups below follow
		/// the same rule.
		/// </summary>
		private string ExtensionProvidedLocalisedProductName(WellKnownProductId pid)
		{
			IExtensionSuppliedMarketing esm = GetESMForPID(pid);

			if ((esm != null) && (esm.LocalisedName != null))
				return esm.LocalisedName;

			return (string)c_names[pid];
		}

		private string[] ExtensionProvidedLocalisedProductDescription(WellKnownProductId pid)
		{
			IExtensionSuppliedMarketing esm = GetESMForPID(pid);

			if((esm != null) && (esm.LocalisedDescription != null))
				return esm.LocalisedDescription;

			return (string[])c_descriptions[pid];
		}

		/// <summary>
		/// Picks the 16-pixel icon at the requested resolution from the extension, falls back to
		/// the default table when the extension gives none, then passes it to the icon library to
		/// overlay the alarm state; the 32-pixel variant below does the same with the large
		/// overlay.
		/// </summary>
		private Image ExtensionProvidedIcon16(WellKnownProductId pid, AlarmState alarmState, bool lowRes)
		{
			Image icon16OfProduct = null;

			IExtensionSuppliedMarketing esm = GetESMForPID(pid);

			if (esm != null)
			{
				if (lowRes)
				{
					icon16OfProduct = esm.Icon16LowRes;
				}
				else
				{
					icon16OfProduct = esm.Icon16;
				}
			}

			// Reached both when no extension matches and when the matching extension's icon is
			// null.
			if (icon16OfProduct == null)
			{
				if (lowRes)
				{
					icon16OfProduct = (Image)c_icon16sLowRes[pid];
				}
				else
				{
					icon16OfProduct = (Image)c_icon16s[pid];
				}
			}

			return CmiIconLibrary.SuperImposeSmallAlarmState(alarmState, icon16OfProduct, lowRes);
		}

		private Image ExtensionProvidedIcon32(WellKnownProductId pid, AlarmState alarmState, bool lowRes)
		{
			Image icon32OfProduct = null;

			IExtensionSuppliedMarketing esm = GetESMForPID(pid);

			if (esm != null)
			{
				if (lowRes)
				{
					icon32OfProduct = esm.Icon32LowRes;
				}
				else
				{
					icon32OfProduct = esm.Icon32;
				}
			}

			if (icon32OfProduct == null)
			{
				if (lowRes)
				{
					icon32OfProduct = (Image)c_icon32sLowRes[pid];
				}
				else
				{
					icon32OfProduct = (Image)c_icon32s[pid];
				}
			}

			return CmiIconLibrary.SuperImposeLargeAlarmState(alarmState, icon32OfProduct, lowRes);
		}

		/// <summary>
		/// Same extension-then-default choice for the large product image, with no alarm overlay;
		/// reached through the virtual GetImageForPid.
		/// </summary>
		private Image ExtensionProvidedProductImage(WellKnownProductId pid, bool lowRes)
		{
			Image productImage = null;

			IExtensionSuppliedMarketing esm = GetESMForPID(pid);

			if (esm != null)
			{
				if (lowRes)
				{
					productImage = esm.ProductImageLowRes;
				}
				else
				{
					productImage = esm.ProductImage;
				}
			}

			if (productImage == null)
			{
				if (lowRes)
				{
					productImage = (Image)c_imageLowRes[pid];
				}
				else
				{
					productImage = (Image)c_image[pid];
				}
			}

			return productImage;
		}

		private string ExtensionProvidedProductLinkName(WellKnownProductId pid)
		{
			IExtensionSuppliedMarketing esm = GetESMForPID(pid);

			if ((esm != null) && (esm.LinkName != null))
				return esm.LinkName;

			return (string)c_pdLinkName[pid];
		}

		private string ExtensionProvidedProductLinkURL(WellKnownProductId pid)
		{
			IExtensionSuppliedMarketing esm = GetESMForPID(pid);

			if ((esm != null) && (esm.LinkURL != null))
			{
				return esm.LinkURL;
			}

			return (string)c_pdLinkURL[pid];
		}

		#endregion
		#region Properties

		/// <summary>
		/// Hashtable of pieces in the control.  Key is WellKnownProductId.
		/// </summary>
		public Hashtable Pieces
		{
			// Hands out the live table itself, so callers see the pieces replaced when
			// InitializePieces runs again.
			get { return m_pieces; }
		}

        /// <summary>
        /// Set the framework instance
        /// </summary>
        public CmiFramework Framework
        {
            // Set this before relying on extension overrides; the constructor is private and
            // builds pieces before this can be set, so those pieces hold default names,
            // descriptions and images until the next ReloadImages.
            set { m_framework = value; }
        }

		/// <summary>
		/// singleton Jigsaw
		/// </summary>
		public static Jigsaw Instance
		{
			// Lazily creates the single instance, since the constructor is private.
			get {
				if (c_jigsaw == null)
				{
					c_jigsaw = new Jigsaw();
				}
				return c_jigsaw;
			}
		}

		#endregion
		#region Constructor & Destructor

		private Jigsaw()
		{
			InitializeComponent();
			InitializePieces();

			// User painting with double buffering draws each frame off screen first, which avoids
			// flicker when the control repaints.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true); 
			SetStyle(ControlStyles.DoubleBuffer, true); 
			// The static event keeps a reference to this control until Dispose removes the
			// handler.
			ObrotroColors.ColorDepthChanged += ObrotroColors_ColorDepthChanged;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Without this the static event would keep the disposed control reachable and
				// still call ReloadImages on it.
				ObrotroColors.ColorDepthChanged -= ObrotroColors_ColorDepthChanged;
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region UI Initialization

		/// <summary>
		/// Initialize the pieces in the control based on the single-image
		/// properties of the control
		/// </summary>
		private void InitializePieces()
		{
			// Get rid of existing pieces to prevent memory leaks, etc

            foreach (JigsawPiece jp in m_pieces.Values)
                if (jp != null) { jp.Dispose(); }

            // Clears old entries so pieces of the previous pass are not kept alongside the new
            // ones.
            m_pieces.Clear();
			{   
				// Position in c_prodIdMap, used as the index into every image list.
				int iter = 0;
				// MAS gets no image and no piece, only its name and two descriptions, set before
				// the loop.
				c_descriptions[WellKnownProductId.MAS] = 
					new string[] { CmiFramework._loc("$MF_Description"), CmiFramework._loc("$MF_PostDiscoveryDescription") };
				c_names[WellKnownProductId.MAS] = CmiFramework._loc("$MF_ProductName");

				foreach (Obrotro.CMI.CmiInterface.WellKnownProductId pid in c_prodIdMap)
				{
					string name = null, pdLinkName = null, pdLinkURL = null;

					// Images are taken by position: iter 0 (PS) reads index 0 of each list, iter 3
					// (CM) reads index 3.
					c_image[pid] = u_productImagesLarge.Images[iter];
					c_imageLowRes[pid] = u_productImagesLargeLowRes.Images[iter];

					c_icon32s[pid] = u_productIcons32.Images[iter];
					c_icon32sLowRes[pid] = u_productIcons32LowRes.Images[iter];

					c_icon16s[pid] = u_productIcons16.Images[iter];
					c_icon16sLowRes[pid] = u_productIcons16LowRes.Images[iter];

					// Starts as two empty strings so the array always has the two slots
					// JigsawPiece reads, even for a pid with no case below; such a pid would still
					// get a null name and null links.
					String[] descriptions = new string[] { "", "" };

					switch (pid)
					{
						case Obrotro.CMI.CmiInterface.WellKnownProductId.PS :
						{
							descriptions[0] = CmiFramework._loc("$PS_Description");
							descriptions[1] = CmiFramework._loc("$PS_PostDiscoveryDescription");
							name = CmiFramework._loc("$PS_ProductName");
							pdLinkName = CmiFramework._loc("$PS_LinkName_1");
							pdLinkURL = CmiFramework._loc("$PS_LinkURL_1");
							break;
						}
						case Obrotro.CMI.CmiInterface.WellKnownProductId.SAM:
						{
							descriptions[0] = CmiFramework._loc("$SAM_Description");
							descriptions[1] = CmiFramework._loc("$SAM_PostDiscoveryDescription");
							name = CmiFramework._loc("$SAM_ProductName");
							pdLinkName = CmiFramework._loc("$SAM_LinkName_1");
							pdLinkURL = CmiFramework._loc("$SAM_LinkURL_1");
							break;
						}
						case Obrotro.CMI.CmiInterface.WellKnownProductId.PM:
						{
							descriptions[0] = CmiFramework._loc("$PM_Description");
							descriptions[1] = CmiFramework._loc("$PM_PostDiscoveryDescription");
							name = CmiFramework._loc("$PM_ProductName");
							pdLinkName = CmiFramework._loc("$PM_LinkName_1");
							pdLinkURL = CmiFramework._loc("$PM_LinkURL_1");
							break;
						}
						case Obrotro.CMI.CmiInterface.WellKnownProductId.CM:
						{
							descriptions[0] = CmiFramework._loc("$CM_Description");
							descriptions[1] = CmiFramework._loc("$CM_PostDiscoveryDescription");
							name = CmiFramework._loc("$CM_ProductName");
							pdLinkName = CmiFramework._loc("$CM_LinkName_1");
							pdLinkURL = CmiFramework._loc("$CM_LinkURL_1");
							break;
						}
						case Obrotro.CMI.CmiInterface.WellKnownProductId.RADE:
						{
							descriptions[0] = CmiFramework._loc("$RADE_Description");
							descriptions[1] = CmiFramework._loc("$RADE_PostDiscoveryDescription");
							name = CmiFramework._loc("$RADE_ProductName");
							pdLinkName = CmiFramework._loc("$RADE_LinkName_1");
							pdLinkURL = CmiFramework._loc("$RADE_LinkURL_1");
							break;
						}
						case Obrotro.CMI.CmiInterface.WellKnownProductId.DEUCE:
						{
							descriptions[0] = CmiFramework._loc("$DEUCE_Description");
							descriptions[1] = CmiFramework._loc("$DEUCE_PostDiscoveryDescription");
							name = CmiFramework._loc("$DEUCE_ProductName");
							pdLinkName = CmiFramework._loc("$DEUCE_LinkName_1");
							pdLinkURL = CmiFramework._loc("$DEUCE_LinkURL_1");
							break;
						}
					}

					c_descriptions[pid] = descriptions;
					c_names[pid] = name;
					c_pdLinkName[pid] = pdLinkName;
					c_pdLinkURL[pid] = pdLinkURL;

					// Built through the public lookups, so an extension's values win when the
					// framework is set; the image resolution follows the current
					// ObrotroColors.LowResColorMode.
					JigsawPiece jp = new JigsawPiece(pid, LocalisedNameOfWellKnownProduct(pid), LocalisedDescriptionOfWellKnownProduct(pid), GetImageForPid(pid, ObrotroColors.LowResColorMode));
					m_pieces[pid] = jp;

					++iter;
				}
			}
			// Each product's name label names its piece.
			u_hiddenPSLbl.Text = LocalisedNameOfWellKnownProduct(WellKnownProductId.PS);
			u_hiddenSAMLbl.Text = LocalisedNameOfWellKnownProduct(WellKnownProductId.SAM);
			u_hiddenPMLbl.Text = LocalisedNameOfWellKnownProduct(WellKnownProductId.PM);
			u_hiddenCMLbl.Text = LocalisedNameOfWellKnownProduct(WellKnownProductId.CM);
			u_hiddenMASLbl.Text = LocalisedNameOfWellKnownProduct(WellKnownProductId.MAS);
		}

		/// <summary>
		/// Subclasses should override this if they wish to do something including a
		/// default image that isn't included by the framework.  Otherwise it is simply
		/// passed to <see cref="Jigsaw.ExtensionProvidedProductImage"/>
		/// </summary>
		/// <param name="pid">The Product ID to get an image for</param>
		/// <param name="lowRes"><c>true</c> for low resolution mode</param>
		/// <returns>The image to be associated with that product ID</returns>
		protected virtual Image GetImageForPid(WellKnownProductId pid, bool lowRes)
		{
			// Default path: the extension's image if any, else the stored default for the given
			// resolution.
			return ExtensionProvidedProductImage(pid, lowRes);
		}

		#endregion
		#region Hybrid Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		    this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Jigsaw));
            this.u_hiddenCMLbl = new System.Windows.Forms.Label();
            this.u_hiddenPMLbl = new System.Windows.Forms.Label();
            this.u_hiddenPSLbl = new System.Windows.Forms.Label();
            this.u_hiddenSAMLbl = new System.Windows.Forms.Label();
            this.u_hiddenMASLbl = new System.Windows.Forms.Label();
            this.u_productIcons16LowRes = new System.Windows.Forms.ImageList(this.components);
            this.u_productIcons16 = new System.Windows.Forms.ImageList(this.components);
            this.u_productIcons32LowRes = new System.Windows.Forms.ImageList(this.components);
            this.u_productIcons32 = new System.Windows.Forms.ImageList(this.components);
            this.u_productImagesLargeLowRes = new System.Windows.Forms.ImageList(this.components);
            this.u_productImagesLarge = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // u_hiddenCMLbl
            // 
            this.u_hiddenCMLbl.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.u_hiddenCMLbl, "u_hiddenCMLbl");
            this.u_hiddenCMLbl.Name = "u_hiddenCMLbl";
            // 
            // u_hiddenPMLbl
            // 
            this.u_hiddenPMLbl.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.u_hiddenPMLbl, "u_hiddenPMLbl");
            this.u_hiddenPMLbl.Name = "u_hiddenPMLbl";
            // 
            // u_hiddenPSLbl
            // 
            this.u_hiddenPSLbl.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.u_hiddenPSLbl, "u_hiddenPSLbl");
            this.u_hiddenPSLbl.Name = "u_hiddenPSLbl";
            // 
            // u_hiddenSAMLbl
            // 
            this.u_hiddenSAMLbl.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.u_hiddenSAMLbl, "u_hiddenSAMLbl");
            this.u_hiddenSAMLbl.Name = "u_hiddenSAMLbl";
            // 
            // u_hiddenMASLbl
            // 
            this.u_hiddenMASLbl.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.u_hiddenMASLbl, "u_hiddenMASLbl");
            this.u_hiddenMASLbl.Name = "u_hiddenMASLbl";
            // 
            // u_productIcons16LowRes
            // 
            this.u_productIcons16LowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_productIcons16LowRes.ImageStream")));
            this.u_productIcons16LowRes.TransparentColor = System.Drawing.Color.Transparent;
            this.u_productIcons16LowRes.Images.SetKeyName(0, "000_cps_l16_16.gif");
            this.u_productIcons16LowRes.Images.SetKeyName(1, "000_age_l16_16.gif");
            this.u_productIcons16LowRes.Images.SetKeyName(2, "000_cpm_l16_16.gif");
            this.u_productIcons16LowRes.Images.SetKeyName(3, "icon16LowRes.gif");
            this.u_productIcons16LowRes.Images.SetKeyName(4, "000_cps_l16_16.gif");
            this.u_productIcons16LowRes.Images.SetKeyName(5, "000_cps_l16_16.gif");
            // 
            // u_productIcons16
            // 
            this.u_productIcons16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_productIcons16.ImageStream")));
            this.u_productIcons16.TransparentColor = System.Drawing.Color.Transparent;
            this.u_productIcons16.Images.SetKeyName(0, "000_cps_h256_16.gif");
            this.u_productIcons16.Images.SetKeyName(1, "000_age_h256_16.gif");
            this.u_productIcons16.Images.SetKeyName(2, "000_cpm_h256_16.gif");
            this.u_productIcons16.Images.SetKeyName(3, "icon16.gif");
            this.u_productIcons16.Images.SetKeyName(4, "000_cps_h256_16.gif");
            this.u_productIcons16.Images.SetKeyName(5, "000_cps_h256_16.gif");
            // 
            // u_productIcons32LowRes
            // 
            this.u_productIcons32LowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_productIcons32LowRes.ImageStream")));
            this.u_productIcons32LowRes.TransparentColor = System.Drawing.Color.Transparent;
            this.u_productIcons32LowRes.Images.SetKeyName(0, "000_cps_l16_32.gif");
            this.u_productIcons32LowRes.Images.SetKeyName(1, "000_age_l16_32.gif");
            this.u_productIcons32LowRes.Images.SetKeyName(2, "000_cpm_l16_32.gif");
            this.u_productIcons32LowRes.Images.SetKeyName(3, "icon32LowRes.gif");
            this.u_productIcons32LowRes.Images.SetKeyName(4, "000_cps_l16_32.gif");
            this.u_productIcons32LowRes.Images.SetKeyName(5, "000_cps_l16_32.gif");
            // 
            // u_productIcons32
            // 
            this.u_productIcons32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_productIcons32.ImageStream")));
            this.u_productIcons32.TransparentColor = System.Drawing.Color.Transparent;
            this.u_productIcons32.Images.SetKeyName(0, "000_cps_h256_32.gif");
            this.u_productIcons32.Images.SetKeyName(1, "000_age_h256_32.gif");
            this.u_productIcons32.Images.SetKeyName(2, "000_cpm_h256_32.gif");
            this.u_productIcons32.Images.SetKeyName(3, "icon32.gif");
            this.u_productIcons32.Images.SetKeyName(4, "000_cps_h256_32.gif");
            this.u_productIcons32.Images.SetKeyName(5, "000_cps_h256_32.gif");
            // 
            // u_productImagesLargeLowRes
            // 
            this.u_productImagesLargeLowRes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_productImagesLargeLowRes.ImageStream")));
            this.u_productImagesLargeLowRes.TransparentColor = System.Drawing.Color.Transparent;
            this.u_productImagesLargeLowRes.Images.SetKeyName(0, "000_CPS_l16_118.gif");
            this.u_productImagesLargeLowRes.Images.SetKeyName(1, "000_AGE_l16_118.gif");
            this.u_productImagesLargeLowRes.Images.SetKeyName(2, "000_CPM_l16_118.gif");
            this.u_productImagesLargeLowRes.Images.SetKeyName(3, "CM_Inst=N-Focus=N-Select=N-LowRes=Y.gif");
            this.u_productImagesLargeLowRes.Images.SetKeyName(4, "000_CPS_l16_118.gif");
            this.u_productImagesLargeLowRes.Images.SetKeyName(5, "000_CPS_l16_118.gif");
            // 
            // u_productImagesLarge
            // 
            this.u_productImagesLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("u_productImagesLarge.ImageStream")));
            this.u_productImagesLarge.TransparentColor = System.Drawing.Color.Transparent;
            this.u_productImagesLarge.Images.SetKeyName(0, "000_CPS_h256_118.gif");
            this.u_productImagesLarge.Images.SetKeyName(1, "000_AGE_h256_118.gif");
            this.u_productImagesLarge.Images.SetKeyName(2, "000_CPM_h256_118.gif");
            this.u_productImagesLarge.Images.SetKeyName(3, "");
            this.u_productImagesLarge.Images.SetKeyName(4, "000_CPS_h256_118.gif");
            this.u_productImagesLarge.Images.SetKeyName(5, "000_CPS_h256_118.gif");
            // 
            // Jigsaw
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.u_hiddenMASLbl);
            this.Controls.Add(this.u_hiddenSAMLbl);
            this.Controls.Add(this.u_hiddenPSLbl);
            this.Controls.Add(this.u_hiddenPMLbl);
            this.Controls.Add(this.u_hiddenCMLbl);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Name = "Jigsaw";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Raised by the static ObrotroColors event; rebuilds so the images match the new colour
		/// mode.
		/// </summary>
		private void ObrotroColors_ColorDepthChanged(object sender, EventArgs e)
		{
			ReloadImages();
		}

		/// <summary>
		/// Reload the pieces and images in the control
		/// </summary>
		public void ReloadImages()
		{
			// Re-runs the designer setup to reload the image lists from resources, then rebuilds
			// the tables and pieces from them and repaints the control with its children.
			InitializeComponent();
			InitializePieces();
			this.Invalidate(true);
		}
	}

	/// <summary>
	/// One product tile holding its product id, two descriptions, image and, for extension
	/// products, the marketing source it came from.
	/// </summary>
	public class JigsawPiece : UserControl
	{
		private System.ComponentModel.Container components;

		private WellKnownProductId m_productId;
		private Image m_image;
		private IExtensionSuppliedMarketing m_esm;
		#region Properties

		public IExtensionSuppliedMarketing ExtensionSuppliedMarketing
		{
			get { return m_esm; }
		}

		public WellKnownProductId ProductId
		{
			get { return m_productId; }
		}

		private string m_description = "";
		[Localizable(true)]
		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		private string m_postDiscoveryDescription = "";
		[Localizable(true)]
		public string PostDiscoveryDescription
		{
			get { return m_postDiscoveryDescription; }
			set { m_postDiscoveryDescription = value; }
		}

		public Image Image
		{
			get { return m_image; }
			// Resizes the piece to the image; the constructors assign m_image directly, so their
			// image does not change the size.
			set
			{
				m_image = value;
				// Set size of Jigsaw piece to be same as image
				if (m_image != null)
					this.Size = new Size(m_image.Width, m_image.Height);
			}
		}
		#endregion

		public JigsawPiece(WellKnownProductId pid, string name, string[] descriptions, Image image)
		{
			InitializeComponent();
			m_productId = pid;
			// Must follow InitializeComponent, which sets Name to "JigsawPiece" and would
			// otherwise overwrite the product name.
			this.Name = name;
			// descriptions needs at least two elements: index 0 is the normal text, index 1 the
			// post-discovery text.
			m_description = descriptions[0];
			m_postDiscoveryDescription = descriptions[1];
			m_image = image;
		}

		/// <summary>
		/// Builds a piece for an extension product; esm must be non-null with at least two
		/// localised descriptions, and the id is always WellKnownProductId.Extension.
		/// </summary>
		public JigsawPiece(IExtensionSuppliedMarketing esm)
		{
			InitializeComponent();
			m_esm = esm;
			m_productId = WellKnownProductId.Extension;
			this.Name = esm.LocalisedName;
			m_description = esm.LocalisedDescription[0];
			m_postDiscoveryDescription = esm.LocalisedDescription[1];
			// The image resolution is fixed at construction from the current colour mode and is
			// not refreshed later by this class.
			if (ObrotroColors.LowResColorMode)
				m_image = esm.ProductImageLowRes;
			else
				m_image = esm.ProductImage;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Hybrid Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(JigsawPiece));
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "JigsawPiece";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
		}
		#endregion
	}
}
