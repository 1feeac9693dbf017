/*
 * Holds user-interface settings in a small class chain. UIConfiguration has the layout and error
 * callback values. WIUIConfiguration adds application column settings, and WIUIConfiguration50
 * adds view styles, tabs, hints, search and branding choices, while MCMUIConfiguration adds no
 * members. WorkspaceControlConfiguration stands apart and holds logoff and reconnect options.
 * Starting values come from field initializers and constructor assignments; fields that neither
 * one sets start at their language defaults. Setters store values without range or consistency
 * checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Obrotro.WI.Configuration.UI;
namespace Obrotro.WI.ConfigLibraryImpl.UI
{
    public class UIConfiguration : IUIConfiguration
    {
        internal const LayoutType defaultSiteLayout = LayoutType.ExpandableLayout;
        internal const bool defaultAllowCustomizeLayout = false;

        private string errorCallbackURL;
        private LayoutType siteLayout;
        private bool allowCustomizeLayout;

        /// <summary>
        /// Assigns nothing, so siteLayout starts at the LayoutType value zero, allowCustomizeLayout
        /// at false and errorCallbackURL at null.
        /// </summary>
        public UIConfiguration()
        {
        }

        public virtual bool AllowCustomizeLayout
        {
            get
            {
                return this.allowCustomizeLayout;
            }
            set
            {
                this.allowCustomizeLayout = value;
            }
        }

        public virtual String ErrorCallbackURL
        {
            get
            {
                return errorCallbackURL;
            }
            set
            {
                errorCallbackURL = value;
            }
        }

        public virtual LayoutType SiteLayout
        {
            get
            {
                return siteLayout;
            }
            set
            {
                siteLayout = value;
            }
        }
    }

    /// <summary>
    /// Adds only the IMCMUIConfiguration interface; all its state and behaviour come from
    /// UIConfiguration.
    /// </summary>
    public class MCMUIConfiguration : UIConfiguration, IMCMUIConfiguration
    {
        public MCMUIConfiguration()
            : base() { }
    }

    public class WIUIConfiguration : UIConfiguration, IWIUIConfiguration
    {
        internal const int defaultNumAppColumns = 3;
        internal const bool defaultAllowCustomizeAppColumns = true;
        
        /// <summary>
        /// Field initializers run before the base constructor, so three columns and column
        /// customisation are in place from construction.
        /// </summary>
        private int numAppColumns = defaultNumAppColumns;
        private bool allowCustomizeAppColumns = defaultAllowCustomizeAppColumns;

        public WIUIConfiguration() : base(){}

        public bool AllowCustomizeAppColumns
        {
            get
            {
                return this.allowCustomizeAppColumns;
            }
            set
            {
                this.allowCustomizeAppColumns = value;
            }
        }

        /// <summary>
        /// No range check: zero or a negative count is stored as given.
        /// </summary>
        public int NumAppColumns
        {
            get
            {
                return this.numAppColumns;
            }
            set
            {
                this.numAppColumns = value;
            }
        }
    }

    /// <summary>
    /// Adds view styles, hint, search and refresh toggles, folder persistence, tab layout and
    /// order, layout mode and branding type to the column settings.
    /// </summary>
    public class WIUIConfiguration50 : WIUIConfiguration, IWIUIConfiguration50
    {
        internal const ViewStyleType defaultViewStyle = ViewStyleType.Icons;
        internal const ViewStyleType defaultCompactViewStyle = ViewStyleType.List;
        internal const bool defaultAllowCustomizeShowHints = true;
        internal const bool defaultAllowCustomizeShowSearch = false;
        internal const bool defaultShowHints = true;
        internal const bool defaultShowSearch = true;
        internal const bool defaultPersistFolderLocation = false;
        internal const bool defaultAllowCustomizePersistFolderLocation = false;
        internal const bool defaultShowRefresh = false;
        internal const TabLayout defaultTabLayout = TabLayout.UserThemeLayout;
        internal const BrandingType defaultBrandingType = BrandingType.UserThemeColors;
        /// <summary>
        /// static readonly fixes only the reference. The List itself can still be changed, and such
        /// a change would be seen by every reader of defaultTabOrder. Its order is Favorites,
        /// Desktops, Applications.
        /// </summary>
        internal static readonly IList<StandardTab> defaultTabOrder =
            new List<StandardTab>(new StandardTab[] {StandardTab.Favorites, StandardTab.Desktops, StandardTab.Applications});

        private Boolean allowCustomizeShowHints, allowCustomizeShowSearch;
        private Boolean showHints, showSearch, showRefresh;

        private ViewStyleType viewStyle, compactViewStyle;
        private ArrayList selectedViewStyles, selectedCompactViewStyles;

        /* Persist Folder Location */
        private Boolean persistFolderLocation;
        private Boolean allowCustomizePersistFolderLocation;

        private TabLayout tabLayout; // User Theme or Custom
        /// <summary>
        /// Starts as a new empty list for each instance, not a copy of defaultTabOrder. tabLayout
        /// and layoutMode have no assignment either, so they start at their enums' zero values.
        /// </summary>
        private IList<StandardTab> tabOrder = new List<StandardTab>();

        private LayoutMode layoutMode;
        private BrandingType brandingType;  // User Theme or Custom

        /// <summary>
        /// Sets the toggles and view styles from the constants. The two view style lists hold style
        /// names as strings: four for the full view and two for the compact view. DefaultViewStyle
        /// and DefaultCompactViewStyle hold ViewStyleType values instead.
        /// </summary>
        public WIUIConfiguration50() : base()
        {
            allowCustomizeShowHints = defaultAllowCustomizeShowHints;
            allowCustomizeShowSearch = defaultAllowCustomizeShowSearch;
            allowCustomizePersistFolderLocation = defaultAllowCustomizePersistFolderLocation;
            showHints = defaultShowHints;
            showSearch = defaultShowSearch;
            persistFolderLocation = defaultPersistFolderLocation;
            showRefresh = defaultShowRefresh;           
            viewStyle = defaultViewStyle;
            compactViewStyle = defaultCompactViewStyle;
            selectedViewStyles = new ArrayList(new String[] { "Icons", "Details", "List", "Tree" });
            selectedCompactViewStyles = new ArrayList(new String[] { "Icons", "List" });
            // Holds the same value as defaultBrandingType, but written directly, so changing that
            // constant does not change this starting value.
            brandingType = BrandingType.UserThemeColors;
        }

        public Boolean ShowSearch
        {
            get { return showSearch; }
            set { showSearch = value; }
        }

        public Boolean AllowCustomizeShowSearch
        {
            get { return allowCustomizeShowSearch; }
            set { allowCustomizeShowSearch = value; }
        }

        public Boolean ShowHints
        {
            get { return showHints; }
            set { showHints = value; }
        }

        public Boolean AllowCustomizeShowHints
        {
            get { return allowCustomizeShowHints; }
            set { allowCustomizeShowHints = value; }
        }

        public Boolean PersistFolderLocation
        {
            get { return persistFolderLocation; }
            set { persistFolderLocation = value; }
        }

        public Boolean AllowCustomizePersistFolderLocation
        {
            get { return allowCustomizePersistFolderLocation; }
            set { allowCustomizePersistFolderLocation = value; }
        }

        public Boolean ShowRefresh
        {
            get { return showRefresh; }
            set { showRefresh = value; }
        }

        public ViewStyleType DefaultViewStyle
        {
            get { return viewStyle; }
            set { viewStyle = value; }
        }

        /// <summary>
        /// The getter returns the live ArrayList. The setter casts to ArrayList, so another IList
        /// type such as a List&lt;string&gt; throws InvalidCastException, while null is accepted
        /// and stored.
        /// </summary>
        public IList ViewStyles
        {
            get { return selectedViewStyles; }
            set { selectedViewStyles = (ArrayList)value; }
        }

        public ViewStyleType DefaultCompactViewStyle
        {
            get { return compactViewStyle; }
            set { compactViewStyle = value; }
        }

        /// <summary>
        /// Follows the same cast rule as ViewStyles: only an ArrayList or null is accepted.
        /// </summary>
        public IList CompactViewStyles
        {
            get { return selectedCompactViewStyles; }
            set { selectedCompactViewStyles = (ArrayList)value; }
        }

        public TabLayout TabLayout
        {
            get { return tabLayout; }
            set { tabLayout = value; }
        }

        /// <summary>
        /// Stores and returns the caller's list reference, so later changes to that list change
        /// this configuration.
        /// </summary>
        public IList<StandardTab> TabOrder
        {
            get { return tabOrder; }
            set { tabOrder = value; }
        }

        public LayoutMode SiteLayoutMode
        {
            get { return layoutMode; }
            set { layoutMode = value; }
        }

        public BrandingType SiteBrandingType
        {
            get { return brandingType; }
            set { brandingType = value; }
        }
    }

    /// <summary>
    /// Holds workspace control options: an enabled flag, application logoff, three customisation
    /// permissions and two reconnect choices.
    /// </summary>
    public class WorkspaceControlConfiguration : IWorkspaceControlConfiguration
    {
        internal const Boolean defaultEnabled = true;
        internal const Boolean defaultLogOffAppsEnabled = true;
        internal const bool defaultAllowCustomizeLogOff = true;
        internal const bool defaultAllowCustomizeReconnectAtLogin = true;
        internal const bool defaultAllowCustomizeReconnectButton = true;
        internal const ReconnectOption defaultReconnectAtLogin = ReconnectOption.AllResources;
        internal const ReconnectOption defaultReconnectButton = ReconnectOption.AllResources;

        private Boolean enabled = defaultEnabled;
        private Boolean logOffAppsEnabled = defaultLogOffAppsEnabled;
        private Boolean allowCustomizeLogOff = defaultAllowCustomizeLogOff;
        private Boolean allowCustomizeReconnectAtLogin = defaultAllowCustomizeReconnectAtLogin;
        private Boolean allowCustomizeReconnectButton = defaultAllowCustomizeReconnectButton;
        /// <summary>
        /// These two fields have no initializer and the empty constructor sets nothing, so both
        /// start at ReconnectOption's zero value. The boolean fields above, by contrast, take their
        /// constants.
        /// </summary>
        private ReconnectOption reconnectAtLogin;
        private ReconnectOption reconnectButton;

        public WorkspaceControlConfiguration() { }

        public virtual bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public virtual bool LogOffAppsEnabled
        {
            get { return logOffAppsEnabled; }
            set { logOffAppsEnabled = value; }
        }

        public virtual bool AllowCustomizeLogOff
        {
            get { return allowCustomizeLogOff; }
            set { allowCustomizeLogOff = value; }
        }

        public virtual bool AllowCustomizeReconnectAtLogin
        {
            get { return allowCustomizeReconnectAtLogin; }
            set { allowCustomizeReconnectAtLogin = value; }
        }

        public virtual bool AllowCustomizeReconnectButton
        {
            get { return allowCustomizeReconnectButton; }
            set { allowCustomizeReconnectButton = value; }
        }

        public virtual ReconnectOption ReconnectAtLogin
        {
            get { return reconnectAtLogin; }
            set { reconnectAtLogin = value; }
        }

        public virtual ReconnectOption ReconnectButton
        {
            get { return reconnectButton; }
            set { reconnectButton = value; }
        }
    }
}
