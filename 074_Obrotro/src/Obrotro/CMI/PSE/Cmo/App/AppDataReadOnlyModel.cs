/*
 * Presents an AppCmo's settings as read-only display values for a property grid. The constructor
 * looks up the localized yes and no strings once, and Initialize calls the base initializer and
 * then asks the AppCmo to fill out its data, logging any exception instead of passing it on. Each
 * public getter reads through TheApp every time it is called. It turns boolean flags into the
 * cached yes or no text, and enum values into resource keys built from the enum member name. The
 * protected boolean properties near the end carry the same names as the conditions in the
 * DependsOn attributes, so renaming one means updating every attribute string that names it.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using EncryptionLevel = Obrotro.CMI.PSE.Cmo.App.CustomTypes.EncryptionLevel;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CpsSdk.Common;
using Obrotro.WinFormsControls.PropertyGrid;
using NetRadePkg;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Cmo.App
{
    /// <summary>
    /// The ReadOnly attribute from System.ComponentModel marks the whole model as read-only for
    /// property-grid consumers, and every public property here has only a getter.
    /// </summary>
    [ReadOnly(true)]
    public class AppDataReadOnlyModel : ReadOnlyPropertyModel
    {
        /// <summary>
        /// Holds the localized yes text, resolved once in the constructor, which every
        /// boolean-backed property returns through Yes.
        /// </summary>
        private readonly string m_yes;
        private readonly string m_no;

        /// <summary>
        /// Looks up both strings once, so the many yes/no getters do no resource lookup on each
        /// read; the text stays fixed for the life of this instance.
        /// </summary>
        public AppDataReadOnlyModel()
        {
            m_yes = ServiceManager.Services.ResString.GetGlobal("$Yes");
            m_no = ServiceManager.Services.ResString.GetGlobal("$No");
        }

        /// <summary>
        /// Runs the base initialization before FillOutMFComData because TheApp reads the Cmo
        /// property. A failure in the fill step is dumped through the exception service and
        /// swallowed, so Initialize still returns normally and the getters then report whatever
        /// state the AppCmo holds.
        /// </summary>
        public override void Initialize(ICmo cmo)
        {
            base.Initialize(cmo);

            try
            {
                TheApp.FillOutMFComData();
            }
            catch (Exception eX)
            {
                ServiceManager.Services.Exception.DumpException(eX);
            }
        }

        /// <summary>
        /// Casts Cmo on every access, so a Cmo that is not an AppCmo throws InvalidCastException
        /// from any getter; nothing is cached, and each read reflects the AppCmo's current values.
        /// </summary>
        protected AppCmo TheApp
        {
            get { return (AppCmo) Cmo; }
        }

        [AppDisplayableProperty("$Prop_Category_Name", "$Prop_Category_Name", "$Prop_Category_Name", IsExpandable.No, IsDynamicProperty.No)]
        public string AppName
        {
            get { return TheApp.AppName; }
        }

        [AppDisplayableProperty("$Prop_Name_AppName", "$Prop_Desc_AppName", "$Prop_Category_Name", IsExpandable.No, IsDynamicProperty.No)]
        public string BrowserName
        {
            get { return TheApp.BrowserName; }
        }

        [AppDisplayableProperty("$Prop_Name_Enabled", "$Prop_Desc_Enabled", "$Prop_Category_Enabled", IsExpandable.No, IsDynamicProperty.No)]
        public string Enabled
        {
            // A true flag gives the cached yes text and false gives the no text; the boolean
            // properties below all follow this pattern.
            get { return TheApp.Enabled ? Yes : No; }
        }

        /// <summary>
        /// Names IsEnabled with a false argument, while most properties name their conditions
        /// without one; the same false form pairs GridNoMsamFilters with GridMsamFilters and
        /// LocalizedRelativeWindowSize with AbsoluteWindowSize on the same condition.
        /// </summary>
        [AppDisplayableProperty("$Prop_Name_HideWhenDisabled", "$Prop_Desc_HideWhenDisabled", "$Prop_Category_Enabled", IsExpandable.No, IsDynamicProperty.Yes)]
        [DependsOn("IsEnabled", false)]
        public string HideWhenDisabled
        {
            get { return TheApp.HideWhenDisabled ? Yes : No; }
        }

        [AppDisplayableProperty("$Prop_Name_Description", "$Prop_Desc_Description", "$Prop_Category_Name", IsExpandable.No, IsDynamicProperty.No)]
        public string Description
        {
            get { return TheApp.Description; }
        }

        [AppDisplayableProperty("$Prop_Name_Anonymous", "$Prop_Desc_Anonymous", "$Prop_Category_Users", IsExpandable.No, IsDynamicProperty.No)]
        public string Anonymous
        {
            get { return TheApp.Anonymous ? Yes : No; }
        }

        /// <summary>
        /// IsInstalledIca checks only for ICA25_OE among the app types, not for the other ICA
        /// protocol values that IsIca accepts.
        /// </summary>
        [DependsOn("IsInstalledIca")]
        [AppDisplayableProperty("$Prop_Name_CommandLine", "$Prop_Desc_CommandLine", "$Prop_Category_ServerAccessLocation", IsExpandable.No, IsDynamicProperty.Yes)]
        public string CommandLine
        {
            get { return TheApp.CommandLine; }
        }

        [DependsOn("IsInstalledIca")]
        [AppDisplayableProperty("$Prop_Name_WorkingDirectory", "$Prop_Desc_WorkingDirectory",
                                "$Prop_Category_ServerAccessLocation", IsExpandable.No, IsDynamicProperty.Yes)]
        public string WorkingDirectory
        {
            get { return TheApp.WorkingDirectory; }
        }

        /// <summary>
        /// Carries two DependsOn conditions, a licensable feature string and IsStreamed, which
        /// reads the AppCmo's own IsStreamed flag rather than the app type list.
        /// </summary>
        [AppDisplayableProperty("$Prop_Name_StreamedPackageAddress", "$Prop_Desc_StreamedPackageAddress",
                                "$Prop_Category_StreamedLocation", IsExpandable.No, IsDynamicProperty.Yes)]
        [DependsOn("LicensableFeature:ApplicationStreaming")]
        [DependsOn("IsStreamed")]
        public string StreamedPackageAddress
        {
            get { return TheApp.StreamedPackageAddress; }
        }

        [DependsOn("LicensableFeature:ApplicationStreaming")]
        [DependsOn("IsStreamed")]
        [AppDisplayableProperty("$Prop_Name_StreamedPackageApplication", "$Prop_Desc_StreamedPackageApplication",
                                "$Prop_Category_StreamedLocation", IsExpandable.No, IsDynamicProperty.Yes)]
        public string StreamedPackageApplicationStr
        {
            get
            {
                var pack = TheApp.StreamedPackageApplication;
                // A missing streamed package gives an empty string rather than a null reference,
                // so the grid always gets text.
                return (pack != null) ? pack.Name : String.Empty;
            }
        }

        [DependsOn("LicensableFeature:ApplicationStreaming")]
        [AppDisplayableProperty("$Prop_Name_StreamedPackageArguments", "$Prop_Desc_StreamedPackageArguments", "$Prop_Category_StreamedLocation", IsExpandable.No, IsDynamicProperty.Yes)]
        [DependsOn("IsStreamed")]
        public string StreamedPackageArguments
        {
            get { return TheApp.StreamedPackageArguments; }
        }


        /// <summary>
        /// Depends on IsStreamedToDesktop, which tests for StreamedToClient in the app types,
        /// rather than on IsStreamed as the package properties above do.
        /// </summary>
        [AppDisplayableProperty("$Prop_Name_StreamedIsOffline", "$Prop_Desc_StreamedIsOffline", "$Prop_Category_StreamedLocation", IsExpandable.No, IsDynamicProperty.Yes)]
        [DependsOn("IsStreamedToDesktop")]
        [DependsOn("LicensableFeature:ApplicationStreaming")]
        public string StreamedIsOffline
        {
            get { return TheApp.IsOffline ? Yes : No; }
        }

        [AppDisplayableProperty("$Prop_Name_PreCacheStreamed", "$Prop_Desc_PreCacheStreamed", "$Prop_Category_StreamedLocation", IsExpandable.No, IsDynamicProperty.Yes)]
        [DependsOn("IsStreamedToDesktop")]
        [DependsOn("IsOffline")]
        [DependsOn("LicensableFeature:ApplicationStreaming")]
        public string PreCacheStreamed
        {
            get
            {
                // Returns one of two PSE resource strings instead of yes/no, so the grid shows
                // which caching choice is set.
                return TheApp.PreCacheStreamedApp
                    ? ServiceManager.Services.ResString.Get(PSESubsystem.PSE, "$PreCacheStreamedApp")
                    : ServiceManager.Services.ResString.Get(PSESubsystem.PSE, "$CacheAtLaunch");
            }
        }

        [DependsOn("LicensableFeature:ApplicationStreaming")]
        [AppDisplayableProperty("$Prop_Name_StreamedLUA", "$Prop_Desc_StreamedLUA", "$Prop_Category_StreamedUserPrivilege", IsExpandable.No, IsDynamicProperty.Yes)]
        [DependsOn("IsStreamedToDesktop")]
        public string LUA
        {
            get
            {
                // Like PreCacheStreamed, the LUA flag selects between two PSE resource strings
                // rather than the cached yes/no text.
                return TheApp.LUA
                           ? ServiceManager.Services.ResString.Get(PSESubsystem.PSE, "$LeastPrivileges")
                           : ServiceManager.Services.ResString.Get(PSESubsystem.PSE, "$NormalPrivileges");
            }
        }


        [AppDisplayableProperty("$Prop_Name_PNFolder", "$Prop_Desc_PNFolder", "$Prop_Category_ShortcutPresentation", IsExpandable.No, IsDynamicProperty.No)]
        public string PNFolder
        {
            get { return TheApp.PNFolder; }
        }

        [AppDisplayableProperty("$Prop_Name_AddToStartMenu", "$Prop_Desc_AddToStartMenu", "$Prop_Category_ShortcutPresentation", IsExpandable.No, IsDynamicProperty.No)]
        public string AddToStartMenu
        {
            get { return TheApp.AddToStartMenu ? Yes : No; }
        }

        [DependsOn("IsAddToStartMenu")]
        [AppDisplayableProperty("$Prop_Name_PlaceUnderProgramsFolder", "$Prop_Desc_PlaceUnderProgramsFolder", "$Prop_Category_ShortcutPresentation", IsExpandable.No, IsDynamicProperty.Yes)]
        public string PlaceUnderProgramsFolder
        {
            get { return TheApp.PlaceUnderProgramsFolder ? Yes : No; }
        }

        [AppDisplayableProperty("$Prop_Name_StartMenuFolder", "$Prop_Desc_StartMenuFolder", "$Prop_Category_ShortcutPresentation", IsExpandable.No, IsDynamicProperty.Yes)]
        [DependsOn("IsAddToStartMenu")]
        public string StartMenuFolder
        {
            get { return TheApp.StartMenuFolder; }
        }

        [AppDisplayableProperty("$Prop_Name_AddToClientDesktop", "$Prop_Desc_AddToClientDesktop", "$Prop_Category_ShortcutPresentation", IsExpandable.No, IsDynamicProperty.No)]
        public string AddToClientDesktop
        {
            get { return TheApp.AddToClientDesktop ? Yes : No; }
        }

        [AppDisplayableProperty("$Prop_Name_AppType", "$Prop_Desc_AppType", "$Prop_Category_AppType", IsExpandable.No, IsDynamicProperty.No)]
        public string LocalizedAppTypes
        {
            get
            {
                // Joins the localized name of each app type with a comma and a space; the first
                // flag keeps the separator off the front. For AppTypes holding ICA30 then Content,
                // the keys "$Type_ICA30" and "$Type_Content" are looked up and joined in that
                // order, and an empty list gives an empty string.
                var result = new StringBuilder();
                var first = true;

                foreach (AppProtocolTypes app in TheApp.AppTypes)
                {
                    if (!first) result.Append(", ");
                    first = false;
                    // The key comes from the enum member name through ToString, so renaming an
                    // AppProtocolTypes member changes the resource key that must exist.
                    result.Append(ServiceManager.Services.ResString.Get(PSESubsystem.PSE, "$Type_" + app.ToString()));
                }
                return result.ToString();
            }
        }

        [AppDisplayableProperty("$Prop_Name_AllowMsamConnections", "$Prop_Desc_AllowMsamConnections", "$Prop_Category_AccessControl", IsExpandable.No, IsDynamicProperty.Yes)]
        [DependsOn("LicensableFeature:ConnectionAccessControl")]
        public string AllowMsamConnections
        {
            get { return TheApp.AllowMsamConnections ? Yes : No; }
        }

        [DependsOn("LicensableFeature:ConnectionAccessControl")]
        [AppDisplayableProperty("$Prop_Name_AllowNonMsamConnections", "$Prop_Desc_AllowNonMsamConnections", "$Prop_Category_AccessControl", IsExpandable.No, IsDynamicProperty.Yes)]
        public string AllowNonMsamConnections
        {
            get { return TheApp.AllowNonMsamConnections ? Yes : No; }
        }

        /// <summary>
        /// Gets the grid representation of the MSAM filters.
        /// </summary>
        /// <value>The MsamFilters.</value>
        [DependsOn("IsAllowMsamConnections")]
        [AppDisplayableProperty("$Prop_Name_MsamFilters", "$Prop_Desc_MsamFilters", "$Prop_Category_AccessControl", IsExpandable.Yes, IsDynamicProperty.Yes)]
        [DependsOn("AreMsamConnectionsFiltered")]
        [DependsOn("LicensableFeature:ConnectionAccessControl")]
        public MsamFilterGridCollection GridMsamFilters
        {
            // Builds a new wrapper around the AppCmo's filter collection on every read. This
            // property and GridNoMsamFilters name AreMsamConnectionsFiltered in opposite forms, so
            // their conditions never agree on the same state.
            get { return new MsamFilterGridCollection(TheApp.MsamFilters); }
        }

        [DependsOn("LicensableFeature:ConnectionAccessControl")]
        [DependsOn("IsAllowMsamConnections")]
        [DependsOn("AreMsamConnectionsFiltered", false)]
        [AppDisplayableProperty("$Prop_Name_MsamFilters_None", "$Prop_Desc_MsamFilters_None", "$Prop_Category_AccessControl", IsExpandable.No, IsDynamicProperty.Yes)]
        public string GridNoMsamFilters
        {
            // Returns fixed resource text, with nothing read from the AppCmo, shown where the
            // filter grid's condition is not met.
            get { return ServiceManager.Services.ResString.Get(PSESubsystem.PSE, "$AllMsamConnections"); }
        }

        [DependsOn("LicensableFeature:ApplicationStreaming")]
        [DependsOn("IsStreamed")]
        [AppDisplayableProperty("$Prop_Name_AlternatePackages", "$Prop_Desc_AlternatePackages", "$Prop_Category_StreamedLocation", IsExpandable.Yes, IsDynamicProperty.Yes)]
        public AlternatePackageGridCollection GridAlternatePackages
        {
            // A new grid collection is built on each read from the AppCmo's current alternate
            // packages.
            get { return new AlternatePackageGridCollection(TheApp.AlternatePackages); }
        }

        [DependsOn("LicensableFeature:FileTypeAssociation")]
        [AppDisplayableProperty("$Prop_Name_ConfiguredFtas", "$Prop_Desc_ConfiguredFtas", "$Prop_Category_Ftas", IsExpandable.Yes, IsDynamicProperty.Yes)]
        [DependsOn("CanHaveFta")]
        public FtaGridCollection GridFtas
        {
            // Wraps the AppCmo's configured file type associations on each read; CanHaveFta
            // decides which app types this applies to.
            get { return new FtaGridCollection(TheApp.ConfiguredFtas); }
        }

        [AppDisplayableProperty("$Prop_Name_EnableLegacyAudio", "$Prop_Desc_EnableLegacyAudio", "$Prop_Category_ClientOptions", IsExpandable.No, IsDynamicProperty.Yes)]
        [DependsOn("IsIca")]
        public string EnableLegacyAudio
        {
            get { return TheApp.EnableLegacyAudio ? Yes : No; }
        }

        [AppDisplayableProperty("$Prop_Name_LegacyAudioMinimumRequirement", "$Prop_Desc_LegacyAudioMinimumRequirement", "$Prop_Category_ClientOptions", IsExpandable.No, IsDynamicProperty.Yes)]
        [DependsOn("IsEnableLegacyAudio")]
        [DependsOn("IsIca")]
        public string LegacyAudioMinimumRequirement
        {
            get { return TheApp.LegacyAudioMinimumRequirement ? Yes : No; }
        }

        [AppDisplayableProperty("$Prop_Name_EnableSslAndTls", "$Prop_Desc_EnableSslAndTls", "$Prop_Category_ClientOptions", IsExpandable.No, IsDynamicProperty.Yes)]
        [DependsOn("IsIca")]
        public string EnableSslAndTls
        {
            get { return TheApp.EnableSslAndTls ? Yes : No; }
        }

        [DependsOn("IsIca")]
        [AppDisplayableProperty("$Prop_Name_EncryptionLevel", "$Prop_Desc_EncryptionLevel", "$Prop_Category_ClientOptions", IsExpandable.No, IsDynamicProperty.Yes)]
        public string LocalizedEncryptionLevel
        {
            // The key is "$" followed by the enum member name, so Encryption_Basic looks up
            // "$Encryption_Basic".
            get { return ServiceManager.Services.ResString.Get(PSESubsystem.PSE, "$" + TheApp.EncryptionLevel.ToString()); }
        }

        /// <summary>
        /// IsEncryptionEnabled is true for every encryption level except Encryption_Basic, so this
        /// row goes with any level above basic.
        /// </summary>
        [DependsOn("IsEncryptionEnabled")]
        [AppDisplayableProperty("$Prop_Name_EncryptionMinimumRequirement", "$Prop_Desc_EncryptionMinimumRequirement", "$Prop_Category_ClientOptions", IsExpandable.No, IsDynamicProperty.Yes)]
        [DependsOn("IsIca")]
        public string EncryptionMinimumRequirement
        {
            get { return TheApp.EncryptionMinimumRequirement ? Yes : No; }
        }

        [DependsOn("IsIca")]
        [AppDisplayableProperty("$Prop_Name_StartWithoutPrinters", "$Prop_Desc_StartWithoutPrinters", "$Prop_Category_ClientOptions", IsExpandable.No, IsDynamicProperty.Yes)]
        public string StartWithoutPrinters
        {
            get { return TheApp.StartWithoutPrinters ? Yes : No; }
        }

        [AppDisplayableProperty("$Prop_Name_MaxInstances", "$Prop_Desc_MaxInstances", "$Prop_Category_Limits", IsExpandable.No, IsDynamicProperty.Yes)]
        [DependsOn("IsIca")]
        [DependsOn("LicensableFeature:ResourceLimits")]
        public string LocalizedMaxInstances
        {
            get
            {
                // The count is formatted with the current culture only when LimitMaxInstances is
                // set; otherwise the "$Unlimited" text is shown and MaxInstances is not read.
                return TheApp.LimitMaxInstances
                           ? TheApp.MaxInstances.ToString(CultureInfo.CurrentCulture)
                           : ServiceManager.Services.ResString.Get(PSESubsystem.PSE, "$Unlimited");
            }
        }

        [AppDisplayableProperty("$Prop_Name_OneInstancePerUser", "$Prop_Desc_OneInstancePerUser", "$Prop_Category_Limits", IsExpandable.No, IsDynamicProperty.Yes)]
        [DependsOn("LicensableFeature:ResourceLimits")]
        [DependsOn("IsIca")]
        public string OneInstancePerUser
        {
            get { return TheApp.OneInstancePerUser ? Yes : No; }
        }

        [AppDisplayableProperty("$Prop_Name_CpuPriority", "$Prop_Desc_CpuPriority", "$Prop_Category_Limits", IsExpandable.No, IsDynamicProperty.Yes)]
        [DependsOn("IsIca")]
        [DependsOn("LicensableFeature:ResourceLimits")]
        public string LocalizedCpuPriority
        {
            // Builds the key from "$CpuPriority_" plus the enum member name, so each CpuPriority
            // member needs a matching resource entry.
            get { return ServiceManager.Services.ResString.Get(PSESubsystem.PSE, "$CpuPriority_" + TheApp.CpuPriority.ToString()); }
        }

        [DependsOn("IsWindowSizeAbsolute")]
        [AppDisplayableProperty("$Prop_Name_WindowSize", "$Prop_Desc_WindowSize", "$Prop_Category_Appearance", IsExpandable.Yes, IsDynamicProperty.Yes)]
        [DependsOn("IsIca")]
        public ReadOnlyModelSize AbsoluteWindowSize
        {
            get
            {
                // Maps each standard size to its pixel dimensions, for example Std1024x768 to 1024
                // by 768, and Custom to the AppCmo's custom width and height. Any other value
                // throws. The DependsOn on IsWindowSizeAbsolute matches this, because that check
                // reports false for Percent and FullScreen, which reach the default branch.
                switch(TheApp.WindowSize)
                {
                    case WindowSize.Std640x480:
                        return new ReadOnlyModelSize(640, 480);

                    case WindowSize.Std800x600:
                        return new ReadOnlyModelSize(800, 600);

                    case WindowSize.Std1024x768:
                        return new ReadOnlyModelSize(1024, 768);

                    case WindowSize.Std1280x1024:
                        return new ReadOnlyModelSize(1280, 1024);

                    case WindowSize.Std1600x1200:
                        return new ReadOnlyModelSize(1600, 1200);

                    case WindowSize.Custom:
                        return new ReadOnlyModelSize(TheApp.CustomWindowWidth, TheApp.CustomWindowHeight);

                    default:
                        throw new InvalidOperationException("Window size is relative");
                }
            }
        }

        [DependsOn("IsIca")]
        [AppDisplayableProperty("$Prop_Name_RelativeWindowSize", "$Prop_Desc_RelativeWindowSize", "$Prop_Category_Appearance", IsExpandable.No, IsDynamicProperty.Yes)]
        [DependsOn("IsWindowSizeAbsolute", false)]
        public string LocalizedRelativeWindowSize
        {
            get
            {
                // Reads WindowSize once into a local for the switch, so the value cannot change
                // between the test and the branch taken.
                var size = TheApp.WindowSize;
                switch(size)
                {
                    case WindowSize.FullScreen:
                        return ServiceManager.Services.ResString.Get(PSESubsystem.PSE, "$FullScreen");

                    case WindowSize.Percent:
                        // Passes PercentWindowSize as an extra argument to the resource lookup
                        // alongside the "$Percent" key.
                        return ServiceManager.Services.ResString.Get(PSESubsystem.PSE, "$Percent", TheApp.PercentWindowSize);

                    default:
                        // Only FullScreen and Percent are handled here; every other size throws,
                        // the reverse of the cases in AbsoluteWindowSize.
                        throw new InvalidOperationException("Window size is absolute");
                }
            }
        }

        [DependsOn("IsIca")]
        [AppDisplayableProperty("$Prop_Name_ColorDepth", "$Prop_Desc_ColorDepth", "$Prop_Category_Appearance", IsExpandable.No, IsDynamicProperty.Yes)]
        public string LocalizedColorDepth
        {
            // Uses the global resource lookup, unlike the PSE-subsystem lookups above, with "$"
            // plus the ColorDepths member name as the key.
            get { return ServiceManager.Services.ResString.GetGlobal("$" + TheApp.ColorDepths.ToString()); }
        }

        [DependsOn("IsIca")]
        [AppDisplayableProperty("$Prop_Name_HideTitleBar", "$Prop_Desc_HideTitleBar", "$Prop_Category_Appearance", IsExpandable.No, IsDynamicProperty.Yes)]
        public string HideTitleBar
        {
            get { return TheApp.HideTitleBar ? Yes : No; }
        }

        [DependsOn("IsIca")]
        [AppDisplayableProperty("$Prop_Name_MaximizeAtStartup", "$Prop_Desc_MaximizeAtStartup", "$Prop_Category_Appearance", IsExpandable.No, IsDynamicProperty.Yes)]
        public string MaximizeAtStartup
        {
            get { return TheApp.MaximizeAtStartup ? Yes : No; }
        }

        [AppDisplayableProperty("$Prop_Name_ContentLocation", "$Prop_Desc_ContentLocation", "$Prop_Category_Location", IsExpandable.No, IsDynamicProperty.Yes)]
        [DependsOn("IsContent")]
        public string ContentLocation
        {
            get { return TheApp.ContentLocation; }
        }

        /// <summary>
        /// Hands the edition check to the AppCmo, so this model supports exactly the editions the
        /// application object reports.
        /// </summary>
        public override bool SupportsEdition(EditionVersion edition)
        {
            return TheApp.SupportsEdition(edition);
        }

        protected bool IsEnabled
        {
            get { return TheApp.Enabled; }
        }

        protected bool IsInstalledIca
        {
            get { return TheApp.AppTypes.Contains(AppProtocolTypes.ICA25_OE); }
        }

        protected bool IsStreamed
        {
            get { return TheApp.IsStreamed; }
        }

        /// <summary>
        /// Tests the app type list for StreamedToClient, while IsStreamed just below reads a
        /// separate flag on the AppCmo; the two can differ.
        /// </summary>
        protected bool IsStreamedToDesktop
        {
            get { return TheApp.AppTypes.Contains(AppProtocolTypes.StreamedToClient); }
        }

        protected bool IsOffline
        {
            get { return TheApp.IsOffline; }
        }

        protected bool IsAddToStartMenu
        {
            get { return TheApp.AddToStartMenu; }
        }

        protected bool IsAllowMsamConnections
        {
            get { return TheApp.AllowMsamConnections; }
        }

        /// <summary>
        /// True when any of the five listed ICA protocol types is present; the client option, limit
        /// and appearance rows name this condition.
        /// </summary>
        protected bool IsIca
        {
            get
            {
                return TheApp.AppTypes.Contains(AppProtocolTypes.ICA25) || TheApp.AppTypes.Contains(AppProtocolTypes.ICA30) ||
                    TheApp.AppTypes.Contains(AppProtocolTypes.ICA25_OE) || TheApp.AppTypes.Contains(AppProtocolTypes.ICA25_Zero) ||
                    TheApp.AppTypes.Contains(AppProtocolTypes.ICA40);
            }
        }

        protected bool IsEncryptionEnabled
        {
            // Only Encryption_Basic counts as no encryption; every other level makes this true.
            get { return TheApp.EncryptionLevel != EncryptionLevel.Encryption_Basic; }
        }

        /// <summary>
        /// Returns false only for Percent and FullScreen and true for every other value, so Custom
        /// and all the standard sizes count as absolute.
        /// </summary>
        protected bool IsWindowSizeAbsolute
        {
            get
            {
                switch (TheApp.WindowSize)
                {
                    case WindowSize.Percent:
                    case WindowSize.FullScreen:
                        return false;
                }
                return true;
            }
        }

        protected bool IsContent
        {
            get { return TheApp.AppTypes.Contains(AppProtocolTypes.Content); }
        }

        /// <summary>
        /// False when the types include Content or ICA25, or when ICA30 is the only type. For
        /// example, {ICA30} gives false, {ICA30, StreamedToClient} gives true, and an empty list
        /// gives true because its count is not 1. Because of short-circuiting, AppTypes[0] is read
        /// only when the count is exactly 1.
        /// </summary>
        protected bool CanHaveFta
        {
            get
            {
                return !TheApp.AppTypes.Contains(AppProtocolTypes.Content) &&
                       !TheApp.AppTypes.Contains(AppProtocolTypes.ICA25) &&
                       (TheApp.AppTypes.Count != 1 || TheApp.AppTypes[0] != AppProtocolTypes.ICA30);
            }
        }

        /// <summary>
        /// Exposes the AppCmo's FilterMsamConnections flag as the AreMsamConnectionsFiltered
        /// condition that picks between the two filter rows.
        /// </summary>
        protected bool AreMsamConnectionsFiltered
        {
            get { return TheApp.FilterMsamConnections; }
        }

        /// <summary>
        /// Reads the AppCmo's EnableLegacyAudio flag directly, for the condition named by
        /// LegacyAudioMinimumRequirement.
        /// </summary>
        protected bool IsEnableLegacyAudio
        {
            get { return TheApp.EnableLegacyAudio; }
        }

        protected bool IsIMIca
        {
            get { return TheApp.AppTypes.Contains(AppProtocolTypes.ICA30); }
        }

        /// <summary>
        /// Returns the text cached by the constructor, not a new lookup.
        /// </summary>
        protected string Yes
        {
            get { return m_yes; }
        }

        protected string No
        {
            get { return m_no; }
        }
    }
}
