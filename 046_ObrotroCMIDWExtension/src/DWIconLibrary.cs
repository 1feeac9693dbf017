using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;

namespace Obrotro.CMI.DWExtension
{
	/// <summary>
	/// Process-wide singleton. The constructor loads all four image variants of every mapped id up
	/// front. Icons are built from those images on first request and then cached.
	/// </summary>
	public class DWIconLibrary
	{
		// Indexes into the image list
		public enum IconId {
			/// <summary>
			/// NONE is -1, so SERVER is 0 and every later member takes its position. Inserting a
			/// member shifts the value of all members after it.
			/// </summary>
			NONE = -1,
			SERVER,
			GREEN_STATE,						// ok
			YELLOW_STATE,						// warning
			RED_STATE,							// critical
			NOTCONFUGURED_STATE,				// n/a
			NOTMONITORING_STATE,				// stopped
			SNOOZED_STATE,						// snoozed
			ERROR_LEFT,
			ERROR_RIGHT,
			WAITING_LEFT,
			WAITING_RIGHT,
			NOTMONITORED_LEFT,
			NOTMONITORED_RIGHT,
			ERROR_CENTER,
			WAITING_CENTER,
			NOTMONITORED_CENTER,
			INFO,								// info
			UNREACHABLE,
			EXTENSION,							// root resultpane image
			MONITORING_CONFIG,
			SERVER_DEFAULT_MONITORING,			// server based config, all tests
			FARM_WIDE_MONITORING,				// farm based config, all tests
			MONITORING_PROFILE_FOLDER,
			MONITORING_PROFILE,					// farm based config, selected tests
			PERFMON_METRIC,
		};

		#region Local Variables

        /// <summary>
        /// A resource name is the base name, then the resolution suffix, then the size suffix. For
        /// example, "000_ok" + "_h256" + "_16" gives "000_ok_h256_16".
        /// </summary>
        static private string g_HighResFilenameAppend = "_h256";
        static private string g_LowResFilenameAppend = "_l16";
        static private string g_smallIconFilenameAppend = "_16";
        static private string g_largeIconFilenameAppend = "_32";
		

		ResourceManager m_manager;
        Hashtable m_smallIconsHash = new Hashtable();
        Hashtable m_largeIconsHash = new Hashtable();
        
        Hashtable m_smallIconsLowRes = new Hashtable();
        Hashtable m_largeIconsLowRes = new Hashtable();

		Dictionary<IconId, string> m_codeToNameMap = new Dictionary<IconId, string>();

		Dictionary<IconId, Image> m_smallImageCacheHiRes = new Dictionary<IconId, Image>();
		Dictionary<IconId, Image> m_smallImageCacheLowRes = new Dictionary<IconId, Image>();
		Dictionary<IconId, Image> m_largeImageCacheHiRes = new Dictionary<IconId, Image>();
		Dictionary<IconId, Image> m_largeImageCacheLowRes = new Dictionary<IconId, Image>();

		#endregion

        #region Constructors

        public DWIconLibrary() {
			m_manager = new ResourceManager("Obrotro.CMI.DWExtension.DWIcons", System.Reflection.Assembly.GetExecutingAssembly());				
			PopulateNameMap();
			PopulateImageCache();
		}

		#endregion

		#region Helper methods

		/// <summary>
		/// Every IconId that callers may request must be added here, or the image getters throw
		/// KeyNotFoundException. Adding the same id twice throws in the constructor.
		/// </summary>
		private void PopulateNameMap() {
			m_codeToNameMap.Add(IconId.GREEN_STATE,"000_ok");
			m_codeToNameMap.Add(IconId.YELLOW_STATE,"000_warning");
			m_codeToNameMap.Add(IconId.RED_STATE,"000_error");
			m_codeToNameMap.Add(IconId.SNOOZED_STATE,"000_snoozed");
			m_codeToNameMap.Add(IconId.NOTCONFUGURED_STATE,"000_not_configured");
			m_codeToNameMap.Add(IconId.NOTMONITORING_STATE,"000_stopped");
			m_codeToNameMap.Add(IconId.UNREACHABLE,"000_unreachable");
			m_codeToNameMap.Add(IconId.INFO,"000_info");

			m_codeToNameMap.Add(IconId.ERROR_CENTER, "CenterError");
			m_codeToNameMap.Add(IconId.NOTMONITORED_CENTER, "CenterNotMonitored");
			m_codeToNameMap.Add(IconId.WAITING_CENTER, "CenterWaiting");
			m_codeToNameMap.Add(IconId.ERROR_LEFT, "LeftError");
			m_codeToNameMap.Add(IconId.NOTMONITORED_LEFT, "LeftNotMonitored");
			m_codeToNameMap.Add(IconId.WAITING_LEFT, "LeftWaiting");
			m_codeToNameMap.Add(IconId.ERROR_RIGHT, "RightError");
			m_codeToNameMap.Add(IconId.NOTMONITORED_RIGHT, "RightNotMonitored");
			m_codeToNameMap.Add(IconId.WAITING_RIGHT, "RightWaiting");
            m_codeToNameMap.Add(IconId.SERVER, "000_Server");
			m_codeToNameMap.Add(IconId.EXTENSION, "005_DashboardWatch");
			m_codeToNameMap.Add(IconId.FARM_WIDE_MONITORING, "005_FarmMonitoring");
			m_codeToNameMap.Add(IconId.MONITORING_CONFIG, "005_MonitoringConfig");
			m_codeToNameMap.Add(IconId.MONITORING_PROFILE_FOLDER, "005_MonitoringProfileFolder");
			m_codeToNameMap.Add(IconId.MONITORING_PROFILE, "005_MonitoringProfile");
			m_codeToNameMap.Add(IconId.SERVER_DEFAULT_MONITORING, "005_ServerMonitoring");
			m_codeToNameMap.Add(IconId.PERFMON_METRIC, "005_ServerPerfMetrics");
		}

		/// <summary>
		/// Relies on PopulateNameMap having run. A resource name with no entry yields null, and
		/// that null is cached, so the getters return null rather than throwing.
		/// </summary>
		private void PopulateImageCache() {
			string imageName;
			foreach( IconId imageId in m_codeToNameMap.Keys ) {
				imageName = m_codeToNameMap[imageId];
				m_smallImageCacheHiRes.Add(imageId, (Image)m_manager.GetObject(imageName+g_HighResFilenameAppend+g_smallIconFilenameAppend));
				m_smallImageCacheLowRes.Add(imageId, (Image)m_manager.GetObject(imageName+g_LowResFilenameAppend+g_smallIconFilenameAppend));
                m_largeImageCacheHiRes.Add(imageId, (Image)m_manager.GetObject(imageName+g_HighResFilenameAppend+g_largeIconFilenameAppend));
                m_largeImageCacheLowRes.Add(imageId, (Image)m_manager.GetObject(imageName+g_LowResFilenameAppend+g_largeIconFilenameAppend)); 
			}
		}

		#endregion

        #region static methods (singleton access)

		/// <summary>
		/// Get a native image resource from the resource stream.
		/// </summary>
		/// <param name="iconId">The required image.</param>
        /// <param name="lowColorRes">If host maching is low color will get a low image.</param>
		/// <returns>An image</returns>
		static public Image GetSmallImage(IconId iconId, bool lowColorRes) {
            // NONE is never in the caches, so it is answered here before the dictionary lookup.
            if (iconId == IconId.NONE) { return null; }
            if (lowColorRes)
				return instance.m_smallImageCacheLowRes[iconId];
			else
				return instance.m_smallImageCacheHiRes[iconId];
		}

		/// <summary>
		/// Get a native image resource from the resource stream.
		/// </summary>
		/// <param name="iconId">The required image.</param>
        /// <param name="lowColorRes">If host maching is low color will get a low image.</param>
		/// <returns>An image</returns>
		static public Image GetLargeImage(IconId iconId, bool lowColorRes) {
            if (iconId == IconId.NONE) { return null; }
            if (lowColorRes)
                return instance.m_largeImageCacheLowRes[iconId];
            else
                return instance.m_largeImageCacheHiRes[iconId];
		}

        /// <summary>
        /// Get a native Icon resource from the resource stream.
        /// </summary>
        /// <param name="id">The selected image.</param>
        /// <param name="lowColorRes">True or false depending on icon status.</param>
        /// <returns>A icon</returns>
        static public Icon GetLargeIcon(IconId id, bool lowColorRes)
        {
            // GetIcon reads only the id that matches its large flag. The SERVER argument in the
            // unused slot has no effect.
            return GetIcon(true, id, IconId.SERVER, lowColorRes); 
        }

        /// <summary>
        /// Get a native Icon resource from the resource stream.
        /// </summary>
        /// <param name="id">The selected image.</param>
        /// <param name="lowColorRes">True or false depending on icon status.</param>
        /// <returns>A icon</returns>
        static public Icon GetSmallIcon(IconId id, bool lowColorRes)
        {
            return GetIcon(false, IconId.SERVER, id, lowColorRes); 
        }

        /// <summary>
        /// Get a native Icon resource from the resource stream.
        /// </summary>
        /// <param name="large">Bool true or false for large icon.</param>
        /// <param name="idl">The selected LARGE image.</param>
        /// <param name="ids">The selected SMALL image.</param>
        /// <param name="lowColorRes">True or false depending on image status.</param>
        /// <returns>A icon</returns>
        static private Icon GetIcon(bool large, IconId idl, IconId ids, bool lowColorRes)
        {
            // Hashtable returns null for a missing key, so the first request for each id and
            // variant falls through to building the icon.
            Icon icon = null;
            
            if (large)
            {
                if (lowColorRes)
                    icon = instance.m_largeIconsLowRes[idl] as Icon;
                else
                    icon = instance.m_largeIconsHash[idl] as Icon;
            }
            else
            {
                if (lowColorRes)
                    icon = instance.m_smallIconsLowRes[ids] as Icon;
                else
                    icon = instance.m_smallIconsHash[ids] as Icon;
            }
            
            // Only a successful conversion is cached. Null images, non-Bitmap images and failed
            // conversions are retried on every call.
            if (icon == null)
            {
                Bitmap img = null;
                
                if (large)
                {
                    // "as Bitmap" gives null for any Image that is not a Bitmap, which leaves the
                    // result null.
                    img = GetLargeImage(idl, lowColorRes) as Bitmap;
                }
                else
                {
                    img = GetSmallImage(ids, lowColorRes) as Bitmap;
                }
                
                if (img != null)
                {
                    try
                    {
                        icon = Icon.FromHandle(img.GetHicon());
                        if (large)
                        {
                            if (lowColorRes)
                                instance.m_largeIconsLowRes[idl] = icon;
                            else
                                instance.m_largeIconsHash[idl] = icon;
                        }
                        else
                        {
                            if (lowColorRes)
                                instance.m_smallIconsLowRes[ids] = icon;
                            else
                                instance.m_smallIconsHash[ids] = icon;
                        }
                    }
                    catch
                    {
                        icon = null;
                    }
                }
            }
           
            return icon;
        }

		#endregion


		/// <summary>
		/// Built by the static initializer, so the constructor runs once on first use of the type.
		/// A failure there surfaces as TypeInitializationException on every later static call.
		/// </summary>
		static DWIconLibrary instance = new DWIconLibrary();
	}
}
