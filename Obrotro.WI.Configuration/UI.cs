/*
 * Declares the contract for web site look and behavior: branding, custom text, layout and
 * workspace control settings, along with the enums they use. Branding, custom text and the UI
 * configuration each grow through versioned subinterfaces. Each numbered interface extends the one
 * before and only adds members, so an object typed at the newest level can be used wherever an
 * older one is expected. Custom text is stored as sorted string-to-string lists. Several enums
 * have both mixed-case and upper-case members; some of these are aliases with equal values, and
 * others are separate values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Net;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.AccountSelfService;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration.Logging;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Obrotro.WI.Configuration.PNAClient.Session;
using Obrotro.WI.Configuration.PNAClient.UI;
using Obrotro.WI.Configuration.Routing.Client;
using Obrotro.WI.Configuration.Routing.Server;

namespace Obrotro.WI.Configuration.UI
{
    public interface IBrandingConfiguration
    {
        bool DisplayBoxTitleBarBgImg { get; set; }
        string BoxTitleBarBgImgURL { get; set; }
        string BoxTitleBarBgColor { get; set; }
        /// <summary>
        /// Each Default* property is get-only and paired with a settable color of the same stem, so
        /// a caller can restore a color by assigning its default back to it.
        /// </summary>
        string DefaultBoxTitleBarBgColor { get; }
        string BoxTitleBarTextColor { get; set; }
        string DefaultBoxTitleBarTextColor { get; }
        string HeadingImageURL { get; set; }
        string MsgHeadingColor { get; set; }
        string DefaultMsgHeadingColor { get; }
        string MsgHeadingTextColor { get; set; }
        string DefaultMsgHeadingTextColor { get; }
        bool DisplayHeader { get; set; }
        bool DisplayFooter { get; set; }
        string BrandingColor { get; set; }
        string DefaultBrandingColor { get; }
        string CorpHomePageURL { get; set; }
        string CorpLogoURL { get; set; }
        /// <summary>
        /// Typed as the base ICustomText even on the newer branding interfaces. Reaching
        /// ICustomText45 or ICustomText50 members therefore needs a cast, which fails if the object
        /// is only the base type.
        /// </summary>
        ICustomText CustomisedText { get; set; }
    }

    public interface IBrandingConfiguration45 : IBrandingConfiguration
    {
        bool DisplaySiteLogo { get; set; }
    }

    public interface IBrandingConfiguration50 : IBrandingConfiguration45
    {
        string CompactHeaderImageURL { get; set; }
        string HeadingHomePageURL { get; set; }
        bool DisplayBrandingImage { get; set; }
        string BrandingImageURL { get; set; }
        bool DisplayContentBgImage { get; set; }
        string ContentBgImage { get; set; }
        string ContentBgColor { get; set; }
        string ContentFontColor { get; set; }
        string NavCurrentLinkFontColor { get; set; }
        string NavCurrentLinkBgColor { get; set; }
        bool DisplayNavCurrentLinkBgImage { get; set; }
        string NavCurrentLinkBgImageURL { get; set; }
        string NavLinkFontColor { get; set; }
        string NavLinkBgColor { get; set; }
        bool DisplayNavLinkBgImage { get; set; }
        string NavLinkBgImageURL { get; set; }
    }

    public interface ICustomText
    {
        string WelcomeMsgDefaultLocale { get; set; }
        string FooterTextDefaultLocale { get; set; }
        /// <summary>
        /// SortedList keeps entries ordered by key and throws on a null key or on adding a key
        /// already present, so one list cannot hold two entries for the same key.
        /// </summary>
        SortedList<string, string> WelcomeMsgList { get; set; }
        SortedList<string, string> FooterTextList { get; set; }
    }

    public interface ICustomText45 : ICustomText
    {
        string CustomTextDefaultLocale { get; set; }
    }

    public interface ICustomText50 : ICustomText45
    {
        SortedList<string, string> PreLoginTitleList { get; set; }
        SortedList<string, string> PreLoginMessageList { get; set; }
        SortedList<string, string> PreLoginButtonList { get; set; }
        SortedList<string, string> LoginTitleList { get; set; }
        SortedList<string, string> LoginSysMsgList { get; set; }
        SortedList<string, string> AccessPointTitleList { get; set; }
        SortedList<string, string> AccessPointSysMsgList { get; set; }
        SortedList<string, string> AccessPointWelcomeMsgList { get; set; }
        SortedList<string, string> MessagesTitleList { get; set; }
        SortedList<string, string> MessagesWelcomeMsgList { get; set; }
    }

    public interface IInstallCaption
    {
        String Caption { get; }
        String Link { get; }
    }

    /// <summary>
    /// Adds nothing to IUIConfiguration; it only gives that contract a separate type.
    /// </summary>
    public interface IMCMUIConfiguration : IUIConfiguration
    {
    }

    public interface IUIConfiguration
    {
        bool AllowCustomizeLayout { get; set; }
        String ErrorCallbackURL { get; set; }
        LayoutType SiteLayout { get; set; }
    }

    public interface IWIUIConfiguration : IUIConfiguration
    {
        bool AllowCustomizeAppColumns { get; set; }
        int NumAppColumns { get; set; }
    }

    /// <summary>
    /// Every Show or Persist option except ShowRefresh has its own AllowCustomize flag.
    /// </summary>
    public interface IWIUIConfiguration50 : IWIUIConfiguration
    {
        Boolean ShowSearch { get; set; }
        Boolean AllowCustomizeShowSearch { get; set; }
        Boolean ShowHints { get; set; }
        Boolean AllowCustomizeShowHints { get; set; }
        Boolean PersistFolderLocation { get; set; }
        Boolean AllowCustomizePersistFolderLocation { get; set; }
        Boolean ShowRefresh { get; set; }
        ViewStyleType DefaultViewStyle { get; set; }
        /// <summary>
        /// ViewStyles and CompactViewStyles are untyped IList, unlike the typed TabOrder, so the
        /// compiler does not check their items as ViewStyleType.
        /// </summary>
        IList ViewStyles { get; set; }
        ViewStyleType DefaultCompactViewStyle { get; set; }
        IList CompactViewStyles { get; set; }
        TabLayout TabLayout { get; set; }
        IList<StandardTab> TabOrder { get; set; }
        LayoutMode SiteLayoutMode { get; set; }
        BrandingType SiteBrandingType { get; set; }
    }

    /// <summary>
    /// The log-off setting and both reconnect settings each have a matching AllowCustomize flag.
    /// </summary>
    public interface IWorkspaceControlConfiguration
    {
        bool Enabled { get; set; }
        bool LogOffAppsEnabled { get; set; }
        bool AllowCustomizeLogOff { get; set; }
        bool AllowCustomizeReconnectAtLogin { get; set; }
        bool AllowCustomizeReconnectButton { get; set; }
        ReconnectOption ReconnectAtLogin { get; set; }
        ReconnectOption ReconnectButton { get; set; }
    }

    public enum BrandingType
    {
        UserThemeColors,
        Applications,
        Desktops
    }

    /// <summary>
    /// Every member is a distinct value, including pairs that differ only in case: FULL is 5 and
    /// Full is 7, MINIMAL is 6 and Minimal is 8. A case-sensitive parse of one spelling therefore
    /// never yields the other.
    /// </summary>
    public enum LayoutMode
    {
        Normal,
        Advanced,
        FullSimple,
        FullAdvanced,
        Simple,
        FULL,
        MINIMAL,
        Full,
        Minimal
    }

    public enum LayoutType
    {
        ExpandableLayout,
        Auto,
        Normal,
        Compact,
        Low,
        /// <summary>
        /// compact (5) is a separate value from Compact (3), not an alias.
        /// </summary>
        compact,
        normalGraphics,
        lowGraphics,
        // The site layout pages call the normal (full graphics) layout Full.
        Full = Normal
    }

    public enum ReconnectOption
    {
        DisconnectedAndActive,
        DisconnectedOnly,
        None,
        Active,
        /// <summary>
        /// Every alias maps to one of the four base values: DisconnectedAndActive (0),
        /// DisconnectedOnly (1), None (2) or Active (3). For example, parsing NeverReconnect gives
        /// None (2).
        /// </summary>
        SameUser = DisconnectedAndActive,
        AllResources = DisconnectedAndActive,
        All = DisconnectedAndActive,
        Auto = DisconnectedAndActive,
        ReconnectAllSessions = DisconnectedAndActive,
        Disconnected = DisconnectedOnly,
        ReconnectDisconnectedOnly = DisconnectedOnly,
        Neither = None,
        NeverReconnect = None,
        DoNotReconnect = None
    }

    public enum StandardTab
    {
        Favorites,
        Desktops,
        Applications,
        Bookmarks,
        Messages,
        AllResources,
        Content,
        Custom,
        /// <summary>
        /// The upper-case names are new values, not aliases: ALL is 8 while AllResources is 5, and
        /// APPLICATIONS is 9 while Applications is 2.
        /// </summary>
        ALL,
        APPLICATIONS,
        DESKTOPS,
        CONTENT
    }

    public enum TabLayout
    {
        UserThemeLayout,
        AllResources,
        Unified,
        Multi,
        /// <summary>
        /// SINGLE (4) and MULTI (5) are values of their own, so MULTI does not equal Multi (3).
        /// </summary>
        SINGLE,
        MULTI
    }

    public enum ViewStyleType
    {
        Icons,
        List,
        Details,
        Tree,
        Groups
    }
}
