/*
 * Localizer turns a key prefix and an id into a localized string through LocalisedString, and
 * IconLibrary turns an ImageID into a bitmap from the assembly's resources; Constants holds a few
 * summary-page keys. Localizer registers the executing assembly once, from its static constructor,
 * before any lookup. A lookup converts literal "\n" escapes to real newlines and then fills format
 * placeholders when arguments are given. Message-box helpers append "_Message" or "_Details" to
 * the id, and LocalSiteManager errors are mapped to localized text line by line. IconLibrary
 * builds a resource name from the id, the enabled state, the resolution and the size, and caches
 * one shared ImageList whose image order must match its ImageIndex fields.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Properties;
using Obrotro.WinFormsControls;
using Ironring.Management.MMC.Localisation;

namespace Obrotro.CMI.WIExt.Resources
{
	/// <summary>
	/// Localizer class contains methods for accessing localized strings from a given assembly.
	/// </summary>
	public sealed class Localizer
	{
		/// <summary>
		/// Acess key for Help about node.
		/// </summary>
		public const string ABOUT = "About_";
		/// <summary>
		/// Each prefix is combined with an id by LocalisedString.Load, so a string is found only
		/// when both the prefix and the id match its resource key.
		/// </summary>
		public const string ALERT = "Alert_";
		public const string DISCOVERY = "Discovery_";
		public const string DISCOVERY_ERROR = "DiscoveryError_";
		public const string SNAPIN_GLOBAL = "SnapinGlobal_";
		public const string EXT_GLOBAL = "ExtGlobal_";
		public const string WIFORMS = "WIForms_";
		public const string TASK = "Task_";
		public const string TASK_SUB_MENU = "TaskSubMenu_";
		public const string VIEW = "View_";
		public const string CMO = "CMO_";
		public const string PROPS = "Props_";
		public const string CLIENTCONNECT = "ClientConnect_";
		public const string CLIENTDEPLOY = "ClientDeploy_";
		public const string CLIENTACCESSROUTE = "ClientAccessRoute_";
		public const string CLIENTPROXY = "ClientProxy_";
		public const string CUSTOMISEAPPEARANCE = "CustomiseAppearance_";
		public const string MANAGEAUTH = "ManageAuth_";
		public const string MESSAGEBOX = "MessageBox_";
		public const string DURATIONPICKER = "DurationPicker_";
		public const string CATEGORYPAGE = "WIEXT:FORMS.CATEGORYPAGES_";
		/// <summary>
		/// MESSAGE and DETAILS are suffixes, not prefixes: LoadMessageBoxMessage and
		/// LoadMessageBoxDetails append them to the id, so one id names a pair of strings.
		/// </summary>
		public const string MESSAGE = "_Message";
		public const string DETAILS = "_Details";

		/// <summary>
		/// Indicates if the snapin's assemblies have been registered 
		/// </summary>
		private static bool c_Registered;

		/// <summary>
		/// The runtime runs this before the first access to any static member, so callers can use
		/// Load without calling Register themselves.
		/// </summary>
		static Localizer()
		{
			Register();
		}

		/// <summary>
		/// Registers the WI extension so that it can load resources from Localisation strings
		/// </summary>
		public static void Register()
		{
			// The flag makes repeated calls harmless, whether they come from the static
			// constructor or from outside code, so the assembly is registered only once per
			// process.
			if (!c_Registered)
			{
				string assembly;

				// The assembly is registered under this type's full name,
				// "Obrotro.CMI.WIExt.Resources.Localizer".
				assembly = typeof (Localizer).FullName;
				LocalisedString.RegisterAssembly(Assembly.GetExecutingAssembly(), assembly);
				c_Registered = true;
			}
		}

		/// <summary>
		/// Load() to load and localize Strings
		/// </summary>
		/// <param name="prefix">key prefix</param>
		/// <param name="id">unique string Identifier</param>
		/// <returns>Localized string</returns>
		public static string Load(string prefix, string id)
        {
  			// Passing a bare null as the params argument makes args itself null, so the
  			// three-argument overload skips String.Format and any braces in the text stay literal.
  			return Load(prefix, id, null);
        }

        /// <summary>
        /// Load() to load and localize Strings
        /// </summary>
        /// <param name="prefix">key prefix</param>
        /// <param name="id">unique string Identifier</param>
        /// <param name="args">Objects to be replaced in the output string</param>
        /// <returns>Localized string</returns>
        public static string Load(string prefix, string id, params object[] args)
        {
            string loadedString = LocalisedString.Load(prefix, id);
            if (loadedString != null)
            {
                // Stored strings hold newlines as the two characters backslash and n; for example
                // "First\\nSecond" becomes "First", a line break, then "Second".
                loadedString = loadedString.Replace("\\n", "\n");
            }
            // Formatting runs after the newline conversion. With args { 5 }, the text "Found {0}
            // sites" becomes "Found 5 sites"; with null args the text is returned unchanged.
            if (args != null)
            {
                loadedString = String.Format(loadedString, args);
            }
            return loadedString;
        }

   		/// <summary>
		/// Load() to load and localize MessageBox main text Strings
		/// </summary>
		/// <param name="prefix">prefix for the string MESSAGEBOX preferred</param>
		/// <param name="id">unique string Id (the string "_Message" will be appended to id automatically)</param>
		/// <returns>Localized string</returns>
		public static string LoadMessageBoxMessage(string prefix, string id)
		{
  			return LoadMessageBoxMessage(prefix, id, null);
		}

        /// <summary>
        /// Load() to load and localize MessageBox main text Strings
        /// </summary>
		/// <param name="prefix">prefix for the string MESSAGEBOX preferred</param>
        /// <param name="id">unique string Id  (the string "_Message" will be appended to id automatically)</param>
        /// <param name="args">Objects to be replaced in the output string</param>
        /// <returns>Localized string</returns>
        public static string LoadMessageBoxMessage(string prefix, string id, params object[] args)
        {
			// For example, id "$ExportFile" becomes "$ExportFile_Message", which is then looked up
			// under the given prefix.
			id = id + MESSAGE;
  			return Load(prefix, id, args);
        }

		/// <summary>
		/// Load() to load and localize MessageBox details Strings
		/// </summary>
		/// <param name="prefix">prefix for the string MESSAGEBOX preferred</param>
		/// <param name="id">unique string Id  (the string "_Details" will be appended to id automatically)</param>
		/// <param name="args">Objects to be replaced in the output string</param>
		/// <returns>Localized string</returns>
		public static string LoadMessageBoxDetails(string prefix, string id, params object[] args)
		{
			// This pairs with LoadMessageBoxMessage: the same id gives "$ExportFile_Details" here,
			// and the same args fill both texts.
			id = id + DETAILS;
  			return Load(prefix, id, args);
		}

		/// <summary>
		/// Returned errors carry raw warning text that is translated line by line; every other
		/// category is localized only from its Key under the WIFORMS prefix, and ErrorString is
		/// discarded.
		/// </summary>
		public static string Localize(Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager.LocalSiteManagerError error)
		{
			string output = error.ErrorString;
			if (error.ErrorCategory == Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager.LocalSiteManagerError.Category.RETURNED_ERROR)
			{
				output = LocalizeLocalSiteMgrWarnings(error.ErrorString);
			}
			else
			{
				// The first assignment of output is always replaced by one of the two branches, so
				// ErrorString is kept only through the returned-error branch.
				output = Localizer.Load(WIFORMS, error.ErrorCategory.Key);
			}
			return output;
		}

		/// <summary>
		/// Each line of the input becomes one output line, and every output line ends in '\n',
		/// including the last. Empty input gives a single "\n", because Split returns one empty
		/// element, which falls through to the last branch.
		/// </summary>
		internal static string LocalizeLocalSiteMgrWarnings(string warnings)
		{
			string output = "";
			foreach (string warning in warnings.Split('\n'))
			{
				// Matching uses StartsWith, so text after a known warning name is ignored, except
				// for SiteWithinSiteError, where it is kept as the argument.
				if (warning.StartsWith("AutoRegistrationFailedWarning"))
				{
					output += Localizer.Load(WIFORMS, "$LSM_SiteMgr_AutoRegistrationFailedWarning") + '\n';
				}
				else if (warning.StartsWith("SiteAlreadyExists"))
				{
					output += Localizer.Load(MESSAGEBOX, "$LocalSiteAlreadyExists_Message") + '\n';
				}
				else if (warning.StartsWith("SiteWithinSiteError:"))
				{
					// The colon found first is the one that ends the prefix, so a later colon
					// stays in the value; "SiteWithinSiteError:a:b" yields "a:b" as the {0}
					// argument.
					string url = warning.Substring((warning.IndexOf(':') + 1));
					output += Localizer.Load(MESSAGEBOX, "$LocalSiteWithinSiteError_Message", url) + '\n';
				}
				else
				{
					// Unrecognised warnings are passed through unlocalized, so new warning kinds
					// still reach the user.
					output += warning + '\n';
				}
			}
			return output;
		}
	}

	/// <summary>
	/// These keys are looked up under the WIFORMS prefix; UIStringsHelper.ToLocalizedOnOffString
	/// picks SummaryOn or SummaryOff.
	/// </summary>
	public class Constants
	{
		public const string SummaryOn = "$SummaryPage_On";
		public const string SummaryOff = "$SummaryPage_Off";
		public const string SummaryNoneDefined = "$SummaryPage_NoneDefined";

		private Constants() {}
	}

	public static class IconLibrary
	{
		/// <summary>
		/// Size_NA adds no size suffix to the resource name, while each other value adds "_16",
		/// "_24" or "_32".
		/// </summary>
		public enum IconSize { Size_16 = 0, Size_24 = 1, Size_32 = 2, Size_NA = 3 };

		/// <summary>
		/// Built on the first call to GetStandardImageList and shared afterwards by every caller.
		/// </summary>
		private static ImageList imageList = null;
	
		public enum ImageID { Extension, WISite, PNASite, MCMSite, WIGroup, PNAGroup, MCMGroup, PNAClientConfig, 
			                  DefaultCheckmark, Transparent, Direct, Alternate, Translated, SGDirect, SGAlternate, 
							  SGTranslated, ClientDeployRight, ClientDeployLeft, CPSFarm, RadeFarm,
							  RadeClient, RdpClient, IcaClient, JicaClient, EmbedClient, Users,
							  FullPreLogin, FullAdvancedLogin, FullSimpleLogin, FullApp, FullMessages,
							  LowPreLogin, LowLogin, LowApp, LowMessages, WebServer, AuthAGServer,
							  AuthServer, AuthPoint, Server, ArrowEast, ArrowSouthWest, FullLayout, 
							  MinimalLayout, Error, Warning, Information, LogoBlackDots}
							  
		/// <summary>
		/// These indices must match the order in which GetStandardImageList adds images: WISite 0
		/// through MCMGroup 5, then Transparent 6. Reordering either side shows the wrong icons.
		/// </summary>
		private static readonly int ImageIndexWISite = 0;
		private static readonly int ImageIndexPNASite = 1;
		private static readonly int ImageIndexMCMSite = 2;
		private static readonly int ImageIndexWIGroup = 3;
		private static readonly int ImageIndexPNAGroup = 4;
		private static readonly int ImageIndexMCMGroup = 5;
		private static readonly int ImageIndexTransparent = 6;

		internal static bool suppressDebug = false;
		/// <summary>
		/// Every resource name starts with this underscore, ahead of the name from ImageIDToString.
		/// </summary>
		private static string ResourcePrefix = "_";

		public static Image GetImage(ImageID id)
		{
            // These overloads use no size suffix and take the resolution from the global
            // low-resolution color mode.
            return GetImageInternal( id, IconSize.Size_NA, true );
		}

		public static Image GetImage(ImageID id, bool enabled)
		{
            return GetImageInternal( id, IconSize.Size_NA, enabled );
		}

        public static Image GetImage(ImageID id, bool enabled, IconSize size)
        {
            return GetImageInternal(id, size, enabled);
        }

		public static Image GetSmallImage(ImageID id)
		{
            return GetImageInternal( id, IconSize.Size_16, true );
		}

        public static Image GetSmallImage(ImageID id, bool lowres)
        {
            // The lowres argument replaces the global color mode, so callers can force either
            // resolution.
            return GetImageInternal(id, IconSize.Size_16, true, lowres);
        }

        public static Image GetSmallImage(ImageID id, bool lowres, bool enabled)
        {
            return GetImageInternal(id, IconSize.Size_16, enabled, lowres);
        }

		public static Image GetMediumImage(ImageID id)
		{
            return GetImageInternal( id, IconSize.Size_24, true );
		}
        public static Image GetMediumImage(ImageID id, bool enabled)
        {
            return GetImageInternal(id, IconSize.Size_24, enabled);
        }
        public static Image GetLargeImage(ImageID id)
        {
            return GetImageInternal(id, IconSize.Size_32, true);
        }

        public static Image GetLargeImage(ImageID id, bool lowres)
        {
            return GetImageInternal(id, IconSize.Size_32, true, lowres);
        }

        public static Image GetLargeImage(ImageID id, bool lowres, bool enabled)
        {
            return GetImageInternal(id, IconSize.Size_32, enabled, lowres);
        }

		/// <summary>
		/// Resolution follows the global low-resolution color mode of ObrotroColors.
		/// </summary>
		private static Image GetImageInternal(ImageID id, IconSize size, bool enabled)
		{
            return GetImageInternal(id, size, enabled, ObrotroColors.LowResColorMode);
		}

        private static Image GetImageInternal(ImageID id, IconSize size, bool enabled, bool lowres)
        {
            string ImageGetNameString = ImageIDToString(id);
            string sEnabled = "";
            if (!enabled)
            {
                sEnabled = "Dis";
            }
            // High resolution is the default; only the lowres flag switches to "_l16".
            string szResolution = "_h256"; // default high res
            if (lowres)
            {
                szResolution = "_l16";
            }
  			string szSizeString = "";
            switch (size)
            {
                case IconSize.Size_16:
                    szSizeString = "_16";
                    break;
                case IconSize.Size_24:
                    szSizeString = "_24";
                    break;
                case IconSize.Size_32:
                    szSizeString = "_32";
                    break;
                case IconSize.Size_NA:
                    szSizeString = "";
                    break;
            }

            string szImageName;
            object image;
            // For example, a disabled, low-resolution, 16-pixel WISite gives "_" + "000_CPSsite" +
            // "Dis" + "_l16" + "_16" = "_000_CPSsiteDis_l16_16". An enabled, high-resolution,
            // Size_NA image gives "_000_CPSsite_h256".
            szImageName = ResourcePrefix + ImageGetNameString + sEnabled + szResolution + szSizeString;
            image = Properties.Resources.ResourceManager.GetObject(szImageName);
            // A name with no resource gives null, and the cast passes null through; an object that
            // is not a Bitmap makes the cast throw InvalidCastException.
            return (Bitmap)image;
        }

		private static string ImageIDToString(ImageID id)
		{
			// Stays null only for a value outside the declared ImageID members; string
			// concatenation then treats it as empty, and the lookup uses only the prefix and
			// suffixes.
			string enumString = null; 
			switch(id)
			{
			case ImageID.Extension:
				enumString = "000_wi";
				break;
			case ImageID.WISite:
				enumString = "000_CPSsite";
				break;
			case ImageID.PNASite:
				enumString = "000_PNAsite";
				break;
			case ImageID.MCMSite:
				enumString = "000_MCMsite";
				break;
			case ImageID.WIGroup:
				enumString = "000_CPSgroup";
				break;
			case ImageID.PNAGroup:
				enumString = "000_PNAgroup";
				break;
			case ImageID.MCMGroup:
				enumString = "000_MCMgroup";
				break;
            case ImageID.PNAClientConfig:
                enumString = "000_PNAclientConfig";
                break;
            case ImageID.DefaultCheckmark:
				enumString = "000_DefaultCheckmark";
				break;
			case ImageID.Transparent:
				enumString = "000_Transparent";
				break;
			case ImageID.Direct:
				enumString = "000_Direct";
				break;
			case ImageID.Alternate:
				enumString = "000_Alternate";
				break;
			case ImageID.Translated:
				enumString = "000_Translated";
				break;
			case ImageID.SGDirect:
				enumString = "000_SGDirect";
				break;
			case ImageID.SGAlternate:
				enumString = "000_SGAlternate";
				break;
			case ImageID.SGTranslated:
				enumString = "000_SGTranslated";
				break;
			case ImageID.CPSFarm:
				enumString = "000_CPSServerFarm";
				break;
			case ImageID.ClientDeployLeft:
				enumString = "000_ClientDeployArrowLeft";
				break;
			case ImageID.ClientDeployRight:
				enumString = "000_ClientDeployArrowRight";
				break;
			case ImageID.EmbedClient:
				enumString = "000_Embedded";
				break;
			case ImageID.JicaClient:
				enumString = "000_Jica";
				break;
			case ImageID.IcaClient:
				enumString = "000_Local";
				break;
			case ImageID.RadeClient:
				enumString = "000_Rade";
				break;
			case ImageID.RdpClient:
				enumString = "000_RDP";
				break;
			case ImageID.RadeFarm:
				enumString = "005_Rade_ServerFarm";
				break;
			case ImageID.Users:
				enumString = "015_UsersAndGroups";
				break;
			case ImageID.FullPreLogin:
				enumString = "000_FullPreLogin";
				break;
			case ImageID.FullAdvancedLogin:
				enumString = "000_FullLogin";
				break;
			case ImageID.FullSimpleLogin:
				enumString = "000_FullSimpleLogin";
				break;
			case ImageID.FullApp:
				enumString = "000_FullApp";
				break;
			case ImageID.FullMessages:
				enumString = "000_FullMessages";
				break;
			case ImageID.LowPreLogin:
				enumString = "000_LowPreLogin";
				break;
			case ImageID.LowLogin:
				enumString = "000_LowLogin";
				break;
			case ImageID.LowApp:
				enumString = "000_LowApp";
				break;
			case ImageID.LowMessages:
				enumString = "000_LowMessages";
				break;
			case ImageID.WebServer:
				enumString = "000_Web_Server";
				break;
			case ImageID.AuthAGServer:
				enumString = "000_Auth_AG_Server";
				break;
			case ImageID.AuthServer:
				enumString = "000_Auth_Server";
				break;
			case ImageID.AuthPoint:
				enumString = "000_PointAuth_small";
				break;
			case ImageID.Server:
				enumString = "000_Server";
				break;
			case ImageID.ArrowEast:
				enumString = "000_ArrowEast";
				break;
			case ImageID.ArrowSouthWest:
				enumString = "000_ArrowSouthWest";
				break;
			case ImageID.FullLayout:
				enumString = "000_FullAdvancedLoginSmall";
				break;
			case ImageID.MinimalLayout:
				enumString = "000_FullSimpleLoginSmall";
				break;
			case ImageID.Error:
				enumString = "000_Error";
				break;
			case ImageID.Warning:
				enumString = "000_WarningAlert";
				break;
			case ImageID.Information:
				enumString = "000_Info";
				break;
			case ImageID.LogoBlackDots:
				enumString = "000_LogoBlackDots";
				break;
			}

			return enumString;
		}

		public static Icon GetSmallIcon(ImageID id, bool lowres)
		{
			Image image = GetSmallImage(id, lowres);
			return GetIcon(image);
		}

		public static Icon GetLargeIcon(ImageID id, bool lowres)
		{
			Image image = GetLargeImage(id, lowres);
			return GetIcon(image);
		}

		private static Icon GetIcon(Image image)
		{
			// The image is copied into a new Bitmap so GetHicon can be called on it; the icon is
			// built from the resulting handle.
			Bitmap bitmap = new Bitmap(image);
			return Icon.FromHandle(bitmap.GetHicon());
		}

        internal static ImageList GetStandardImageList()
        {
            // Lazy initialisation: later calls return the same list even if the global resolution
            // mode has changed since.
            if (imageList == null)
            {
                imageList = new ImageList();
                imageList.Images.Add(GetSmallImage( ImageID.WISite));
                imageList.Images.Add(GetSmallImage( ImageID.PNASite));
                imageList.Images.Add(GetSmallImage( ImageID.MCMSite));
                imageList.Images.Add(GetSmallImage( ImageID.WIGroup));
                imageList.Images.Add(GetSmallImage( ImageID.PNAGroup));
                imageList.Images.Add(GetSmallImage( ImageID.MCMGroup));
                // Transparent is added at index 6 through GetImage, so it has no size suffix,
                // unlike the six 16-pixel images before it.
                imageList.Images.Add(GetImage( ImageID.Transparent));		
            }
            return imageList;
        }

		internal static int ImageListIndex(Obrotro.WI.Management.IConfigurable configurable)
		{
			// An unmatched SiteType falls back to index 0, the WISite image.
			int iconIndex = 0; // Zero if SiteType is unknown
			switch (configurable.Type)
			{
				case Obrotro.WI.Configuration.SiteType.WIAccess:
					// The same SiteType maps to a site icon when the object implements
					// IConfigurableSite, and to a group icon otherwise.
					iconIndex = ((configurable is Obrotro.WI.Management.IConfigurableSite) ? ImageIndexWISite : ImageIndexWIGroup);
					break;
				case Obrotro.WI.Configuration.SiteType.PNAgentAccess:
					iconIndex = ((configurable is Obrotro.WI.Management.IConfigurableSite) ? ImageIndexPNASite : ImageIndexPNAGroup);
					break;					
				case Obrotro.WI.Configuration.SiteType.MyObrotroAccess:
					iconIndex = ((configurable is Obrotro.WI.Management.IConfigurableSite) ? ImageIndexMCMSite : ImageIndexMCMGroup);
					break;
			}
			return iconIndex;
		}

		internal static int TransparentImageListIndex()
		{
			// Index 6 in the shared list, matching the Transparent image added last by
			// GetStandardImageList.
			return ImageIndexTransparent;
		}
    }
}
