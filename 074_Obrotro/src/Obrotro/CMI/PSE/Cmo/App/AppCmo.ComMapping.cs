/*
 * Holds the editable state of an AppCmo and moves part of it to and from the MetaFrame COM
 * application object. AppCmoBaseState keeps each setting in a Dirtyable or
 * ChangeTrackingCollection, so changes can be tracked. LoadFromCpsSdk fills the basic fields from
 * a CpsSdk application. The EnumMapping singletons pair local enums with their COM and CpsSdk
 * equivalents. The converter classes share one ComConverter, reaching the AppCmo, its state and
 * the COM objects through it. The file-type converter uses keys in the converter's
 * CommonOpsPerformed so that each copy direction runs at most once.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.MfcomClient;
using Obrotro.MfcomClient.WrapperTypes;
using MetaFrameCOM;
using Obrotro.CMI.PSE.Utils;
using AppProtocolTypes = Obrotro.CpsSdk.Common.AppProtocolTypes;
using ColorDepths = Obrotro.CpsSdk.Common.ColorDepths;

namespace Obrotro.CMI.PSE.Cmo.App
{
    /// <summary>
    /// This is a set of tags for the AppCmo class which are placed
    /// in a separate source file to simplify maintenance and enhance readability.
    /// </summary>
    /// 
    public partial class AppCmo
    {
        /// <summary>
        /// This class contains all fields that represent the state of the CMO.
        /// The values of these fields are initialized with some default values.
        /// We use this separate class to keep all fields in one place.
        /// </summary>
        public partial class AppCmoBaseState
        {
            /// <summary>
            /// The constructor is private, so only code inside AppCmoBaseState can create an
            /// instance.
            /// </summary>
            private AppCmoBaseState() { }

            /// <summary>
            /// A set of default (empty) values that all fields receive upon start.
            /// </summary>
            public string FarmName = String.Empty;
            /// <summary>
            /// Each Dirtyable starts from a fixed default value and is given
            /// default(DirtyableState), the zero value of that enum, as its state.
            /// </summary>
            public Dirtyable<string> AppName = new Dirtyable<string>(String.Empty, default(DirtyableState));
            public Dirtyable<string> BrowserName = new Dirtyable<string>(String.Empty, default(DirtyableState));
            /// <summary>
            /// This is a plain List with no change tracking; LoadFromCpsSdk clears it and refills
            /// it from the CpsSdk protocol types.
            /// </summary>
            public List<AppProtocolTypes> AppTypes = new List<AppProtocolTypes>();
            public Dirtyable<AppStatus> Status = new Dirtyable<AppStatus>(AppStatus.Enabled, default(DirtyableState));
            public Dirtyable<AppConnection> AppConnectionVal = new Dirtyable<AppConnection>(AppConnection.Explicit, default(DirtyableState));
            public Dirtyable<string> Description = new Dirtyable<string>(String.Empty, default(DirtyableState));
            public Dirtyable<string> StreamedPackageAddress = new Dirtyable<string>(String.Empty, default(DirtyableState));
            public Dirtyable<string> StreamedPackageArguments = new Dirtyable<string>(String.Empty, default(DirtyableState));
            public Dirtyable<string> CommandLine = new Dirtyable<string>(String.Empty, default(DirtyableState));
            public Dirtyable<string> WorkingDirectory = new Dirtyable<string>(String.Empty, default(DirtyableState));
            /// <summary>
            /// Collection fields use ChangeTrackingCollection so their IsDirty flag can decide
            /// whether a copy to COM is needed, as the file-type converter does with ConfiguredFTA.
            /// </summary>
            public ChangeTrackingCollection<AppServerBinding> ServerBindings = new ChangeTrackingCollection<AppServerBinding>();
            public ChangeTrackingCollection<CommonUI.Dialogs.IMAObjectPicker.SimpleUser> Users = new ChangeTrackingCollection<CommonUI.Dialogs.IMAObjectPicker.SimpleUser>();
            public Dirtyable<string> PnFolder = new Dirtyable<string>(String.Empty, default(DirtyableState));
            public Dirtyable<bool> AddToStartMenu = new Dirtyable<bool>(false, default(DirtyableState));
            public Dirtyable<string> StartMenuFolder = new Dirtyable<string>(String.Empty, default(DirtyableState));
            public Dirtyable<bool> AddToClientDesktop = new Dirtyable<bool>(false, default(DirtyableState));
            public Dirtyable<bool> AllowMSAMConnections = new Dirtyable<bool>(true, default(DirtyableState));
            public Dirtyable<bool> FilterMSAMConnections = new Dirtyable<bool>(false, default(DirtyableState));
            public ChangeTrackingCollection<string> MSAMFilters = new ChangeTrackingCollection<string>();
            public Dirtyable<bool> AllowNonMSAMConnections = new Dirtyable<bool>(true, default(DirtyableState));
            public Dirtyable<bool> IsIsolated = new Dirtyable<bool>(false, default(DirtyableState));
            /// <summary>
            /// List of FTA
            /// </summary>
            public ChangeTrackingCollection<NetRadePkg.FtaData> ConfiguredFTA = new ChangeTrackingCollection<NetRadePkg.FtaData>();

            public ChangeTrackingCollection<AlternatePackage> AlternatePackages = new ChangeTrackingCollection<AlternatePackage>();
            
            public Dirtyable<bool> LegacyAudioMinimumRequirement = new Dirtyable<bool>(false, default(DirtyableState));
            public Dirtyable<bool> EnableSSLandTLS = new Dirtyable<bool>(false, default(DirtyableState));
            public Dirtyable<EncryptionLevel> EncryptionLevelVal = new Dirtyable<EncryptionLevel>(EncryptionLevel.Encryption_Basic, default(DirtyableState));
            public Dirtyable<bool> EncryptionMinimumRequirement = new Dirtyable<bool>(false, default(DirtyableState));
            public Dirtyable<bool> LimitMaxInstances = new Dirtyable<bool>(false, default(DirtyableState));
            /// <summary>
            /// MaxInstances starts at 1 while LimitMaxInstances starts false.
            /// </summary>
            public Dirtyable<int> MaxInstances = new Dirtyable<int>(1, default(DirtyableState));
            public Dirtyable<bool> OneInstancePerUser = new Dirtyable<bool>(false, default(DirtyableState));
            public Dirtyable<CpuPriority> CpuPriorityVal = new Dirtyable<CpuPriority>(CpuPriority.Normal, default(DirtyableState));
            /// <summary>
            /// From here, several fields are assigned a raw value through Dirtyable's implicit
            /// conversion instead of the two-argument constructor used by their neighbours, so
            /// their initial state comes from that conversion.
            /// </summary>
            public Dirtyable<bool> HideWhenDisabled = true;
            public Dirtyable<WindowSize> WindowSizeVal = WindowSize.Std1024x768;
            public Dirtyable<int> CustomWindowWidth = 1024;
            public Dirtyable<int> CustomWindowHeight = 768;
            public Dirtyable<int> PercentWindowSize = 75;
            public Dirtyable<ColorDepths> ColorDepthsVal = ColorDepths.bpp_8bit;
            public Dirtyable<bool> EnableLegacyAudio = true;
            public Dirtyable<bool> StartWithoutPrinters = true;
            public Dirtyable<bool> PlaceUnderProgramsFolder = false;
            public Dirtyable<bool> HideTitleBar = new Dirtyable<bool>(false, default(DirtyableState));
            public Dirtyable<bool> MaximizeAtStartup = new Dirtyable<bool>(false, default(DirtyableState));
            public Dirtyable<string> ContentLocation = new Dirtyable<string>(String.Empty, default(DirtyableState));

            public Dirtyable<bool> IsOffline = new Dirtyable<bool>(false, default(DirtyableState));
            public Dirtyable<bool> PreCacheStreamedApp = new Dirtyable<bool>(false, default(DirtyableState));
            public Dirtyable<bool> LUA = new Dirtyable<bool>(false, default(DirtyableState));


            /// <summary>
            /// XmlIgnore keeps these fields out of XmlSerializer output, so they are not saved or
            /// restored with the rest of the state.
            /// </summary>
            [System.Xml.Serialization.XmlIgnore]
            public Dirtyable<long> IMAppId = new Dirtyable<long>(0, default(DirtyableState));
            [System.Xml.Serialization.XmlIgnore]
            public string IMScheduledJobName = String.Empty;
            [System.Xml.Serialization.XmlIgnore]
            public bool IMScheduleNow = true;
            [System.Xml.Serialization.XmlIgnore]
            public DateTime IMScheduleLaterTime = System.DateTime.MinValue;
            /// <summary>
            /// Both icon states start Dirty. LoadFromCpsSdk sets LargeIconDirtyState to Clean, and
            /// the LargeIconBytes setter sets both back to Dirty.
            /// </summary>
            [System.Xml.Serialization.XmlIgnore]
            public DirtyableState LargeIconDirtyState = DirtyableState.Dirty;
            [System.Xml.Serialization.XmlIgnore]
            public DirtyableState CtxIconDirtyState = DirtyableState.Dirty;

            /// <summary>
            /// Rebuilds name, browser name, status, description and connection type as new
            /// Dirtyable values from the CpsSdk app. It also reloads the protocol list, the account
            /// count and the icon images. Any field it does not touch keeps its current value. For
            /// example, Enabled=false gives AppStatus.Disabled, and AllowAnonymousConnections=true
            /// gives AppConnection.Anonymous.
            /// </summary>
            internal void LoadFromCpsSdk(Obrotro.CpsSdk.App cpsApp)
            {
                AppName = new Dirtyable<string>(cpsApp.Name);
                BrowserName = new Dirtyable<string>(cpsApp.BrowserName);
                Status = new Dirtyable<AppStatus>(cpsApp.Enabled ? AppStatus.Enabled : AppStatus.Disabled);
                Description = new Dirtyable<string>(cpsApp.Description);
                AppConnectionVal = new Dirtyable<AppConnection>(cpsApp.AllowAnonymousConnections ? AppConnection.Anonymous : AppConnection.Explicit);
                // Clearing first means that loading twice replaces the protocol list instead of
                // adding duplicate entries.
                AppTypes.Clear();
                foreach (AppProtocolTypes appType in cpsApp.ProtocolTypes)
                {
                    AppTypes.Add(appType);
                }

                UsersCount = cpsApp.AccountCount;

                // The images are replaced only when there is an icon stream and the icon cache
                // returns images. Otherwise LargeIconImage and SmallIconImage keep their earlier
                // values.
                if (cpsApp.IconStream != null)
                {
                    var cachedCustomImages = Obrotro.CMI.PSE.Core.ServiceManager.Services.ResIcon.GetCachedCustomImages(cpsApp.IconStream);
                    if(cachedCustomImages != null)
                    {
                        LargeIconImage = cachedCustomImages.LargeImage;
                        SmallIconImage = cachedCustomImages.SmallImage;
                    }
                }
                // This runs whether or not an icon was found, so the large icon counts as
                // unchanged after any load.
                LargeIconDirtyState = DirtyableState.Clean;

                
            }

            /// <summary>
            /// The getter returns the raw CtxIcon stream if one exists. Otherwise it asks the icon
            /// service to produce bytes from LargeIconImage, and it returns null when neither is
            /// set.
            /// </summary>
            public byte[] LargeIconBytes
            {
                get
                {
                    if (CtxIcon != null)
                        return CtxIcon.IconStream;
                    if (LargeIconImage != null)
                        return Obrotro.CMI.PSE.Core.ServiceManager.Services.ResIcon.GetIconData(LargeIconImage);
                    else
                        return null;
                }
                set
                {
                    // Any assignment marks the large icon Dirty, even if the bytes are the same as
                    // before.
                    LargeIconDirtyState = DirtyableState.Dirty;

                    // Assigning null clears both the image and the CtxIcon, so the getter then
                    // returns null.
                    if (value == null)
                    {
                        LargeIconImage = null;
                        CtxIcon = null;
                        CtxIconDirtyState = DirtyableState.Dirty;
                    }
                    else
                    {
                        // The bytes are wrapped in a new CtxIcon, and the displayed image is built
                        // from it through the uncached path of the icon service.
                        var icon = new CtxIcon(value);

                        LargeIconImage = Obrotro.CMI.PSE.Core.ServiceManager.Services.ResIcon.GetUncachedImage(icon);
                        // CtxIcon is replaced on every assignment, together with LargeIconImage.
                        CtxIcon = icon;
                        CtxIconDirtyState = DirtyableState.Dirty;
                    }
                }
            }

        }

        #region Enumerations

        /// <summary>
        /// Each nested collection is a singleton built once by its static field initializer. Its
        /// private constructor lists one-to-one pairs between a local enum and an external enum,
        /// and the static property on EnumMapping returns it.
        /// </summary>
        internal static class EnumMapping
        {
            public static EncryptionMapCollection EncryptionMap { get { return EncryptionMapCollection.Instance; } }
            /// <summary>
            /// Pairs the five local encryption levels with the MetaFrame COM encryption levels.
            /// </summary>
            public class EncryptionMapCollection : Utils.EnumMapping<EncryptionLevel, MFWinEncryptionLevel>
            {
                private EncryptionMapCollection()
                {
                    Add(EncryptionLevel.Encryption_Basic, MFWinEncryptionLevel.MFWinEncryptionLevel_Basic);
                    Add(EncryptionLevel.Encryption_Logon, MFWinEncryptionLevel.MFWinEncryptionLevel_Logon);
                    Add(EncryptionLevel.Encryption_40Bit, MFWinEncryptionLevel.MFWinEncryptionLevel_40Bit);
                    Add(EncryptionLevel.Encryption_56Bit, MFWinEncryptionLevel.MFWinEncryptionLevel_56Bit);
                    Add(EncryptionLevel.Encryption_128Bit, MFWinEncryptionLevel.MFWinEncryptionLevel_128Bit);
                }
                public static EncryptionMapCollection Instance { get { return s_instance; } }
                /// <summary>
                /// The static initializer creates the only instance, because the private
                /// constructor blocks any other creation.
                /// </summary>
                private static EncryptionMapCollection s_instance = new EncryptionMapCollection();
            }

            public static EncryptionLevelMapCollection EncryptionLevelMap { get { return EncryptionLevelMapCollection.Instance; } }
            /// <summary>
            /// Pairs the same five local encryption levels with the CpsSdk encryption enum, for
            /// code that works through the SDK rather than COM.
            /// </summary>
            public class EncryptionLevelMapCollection : Utils.EnumMapping<EncryptionLevel, Obrotro.CpsSdk.Common.EncryptionLevel>
            {
                private EncryptionLevelMapCollection()
                {
                    Add(EncryptionLevel.Encryption_Basic, Obrotro.CpsSdk.Common.EncryptionLevel.Basic);
                    Add(EncryptionLevel.Encryption_Logon, Obrotro.CpsSdk.Common.EncryptionLevel.Logon);
                    Add(EncryptionLevel.Encryption_40Bit, Obrotro.CpsSdk.Common.EncryptionLevel.Encryption_40Bit);
                    Add(EncryptionLevel.Encryption_56Bit, Obrotro.CpsSdk.Common.EncryptionLevel.Encryption_56Bit);
                    Add(EncryptionLevel.Encryption_128Bit, Obrotro.CpsSdk.Common.EncryptionLevel.Encryption_128Bit);
                }
                public static EncryptionLevelMapCollection Instance { get { return s_instance; } }
                private static EncryptionLevelMapCollection s_instance = new EncryptionLevelMapCollection();
            }
 
            public static CpuPriorityMapCollection CpuPriorityMap { get { return CpuPriorityMapCollection.Instance; } }
            /// <summary>
            /// Pairs the five local CPU priority levels with the COM priority levels.
            /// </summary>
            public class CpuPriorityMapCollection : Utils.EnumMapping<CpuPriority, MFWinAppCPUPriorityLevel>
            {
                private CpuPriorityMapCollection()
                {
                    Add(CpuPriority.Low, MFWinAppCPUPriorityLevel.MFWinAppCPUPriorityLevel_Low);
                    Add(CpuPriority.BelowNormal, MFWinAppCPUPriorityLevel.MFWinAppCPUPriorityLevel_BelowNormal);
                    Add(CpuPriority.Normal, MFWinAppCPUPriorityLevel.MFWinAppCPUPriorityLevel_Normal);
                    Add(CpuPriority.AboveNormal, MFWinAppCPUPriorityLevel.MFWinAppCPUPriorityLevel_AboveNormal);
                    Add(CpuPriority.High, MFWinAppCPUPriorityLevel.MFWinAppCPUPriorityLevel_High);
                }
                public static CpuPriorityMapCollection Instance { get { return s_instance; } }
                private static CpuPriorityMapCollection s_instance = new CpuPriorityMapCollection();
            }

            public static WindowSizeMapCollection WindowSizeMap { get { return WindowSizeMapCollection.Instance; } }
            /// <summary>
            /// Pairs the eight local window sizes, including Custom, FullScreen and Percent, with
            /// the COM window types.
            /// </summary>
            public class WindowSizeMapCollection : Utils.EnumMapping<WindowSize, MFWinWindowType>
            {
                private WindowSizeMapCollection()
                {
                    Add(WindowSize.Std640x480, MFWinWindowType.MFWinWindowType_Std640x480);
                    Add(WindowSize.Std800x600, MFWinWindowType.MFWinWindowType_Std800x600);
                    Add(WindowSize.Std1024x768, MFWinWindowType.MFWinWindowType_Std1024x768);
                    Add(WindowSize.Std1280x1024, MFWinWindowType.MFWinWindowType_Std1280x1024);
                    Add(WindowSize.Std1600x1200, MFWinWindowType.MFWinWindowType_Std1600x1200);
                    Add(WindowSize.Custom, MFWinWindowType.MFWinWindowType_Custom);
                    Add(WindowSize.FullScreen, MFWinWindowType.MFWinWindowType_FullScreen);
                    Add(WindowSize.Percent, MFWinWindowType.MFWinWindowType_Percent);
                }
                public static WindowSizeMapCollection Instance { get { return s_instance; } }
                private static WindowSizeMapCollection s_instance = new WindowSizeMapCollection();
            }

            public static ColorDepthMapCollection ColorDepthMap { get { return ColorDepthMapCollection.Instance; } }
            /// <summary>
            /// Pairs four local colour depths with the COM window colour values.
            /// </summary>
            public class ColorDepthMapCollection : Utils.EnumMapping<ColorDepths, MFWinWindowColor>
            {
                private ColorDepthMapCollection()
                {
                    Add(ColorDepths.bpp_16colors, MFWinWindowColor.MFWinWindowColor_16Color);
                    Add(ColorDepths.bpp_256colors, MFWinWindowColor.MFWinWindowColor_256Color);
                    Add(ColorDepths.bpp_65KColors, MFWinWindowColor.MFWinWindowColor_65KColor);
                    Add(ColorDepths.bpp_8bit, MFWinWindowColor.MFWinWindowColor_16MColor);
                }
                public static ColorDepthMapCollection Instance { get { return s_instance; } }
                private static ColorDepthMapCollection s_instance = new ColorDepthMapCollection();
            }

            #endregion 
        }

        /// <summary>
        /// All common com operation performed in this class.
        /// </summary>
        private abstract class ComTypeConverter
        {
            /// <summary>
            /// This is the shared ComConverter. Every property below reads through it, so all
            /// converters built on the same ComConverter see the same AppCmo, COM object, manager
            /// and CommonOpsPerformed.
            /// </summary>
            private ComConverter converter;

            protected ComTypeConverter(ComConverter converter)
            {
                this.converter = converter;
            }

            protected ComConverter ComConverter { get { return converter; } }
            /// <summary>
            /// The state is not a copy; AppData returns the m_state field of the AppCmo that the
            /// shared converter points to.
            /// </summary>
            public AppCmoBaseState AppData { get { return AppCmo.m_state; } }
            public AppCmo  AppCmo { get { return converter.AppCmo; } }
            public IMetaFrameApplication6 AppCom { get { return converter.AppCom; } }
            public ComMgr ComMgr { get { return converter.ComMgr; } }
            /// <summary>
            /// initialize all necessary com objects.
            /// </summary>
            public abstract void InitializeComObjects(bool refresh);
            /// <summary>
            /// copy property of app cmo to com
            /// </summary>
            /// <param name="wtp">this class support asynchronous call,use it for performance improvement</param>
            public abstract void CopyToCom(WaitableThreadPool wtp);
            /// <summary>
            /// copy property of com to app cmo
            /// </summary>
            public abstract void CopyFromCom();
            /// <summary>
            /// copy advance server property to com.
            /// </summary>
            /// <param name="wtp"></param>
            public virtual void CopyServersToCom(WaitableThreadPool wtp)
            {

            }

            /// <summary>
            /// associate the com to app cmo
            /// </summary>
            /// <param name="wtp"></param>
            public virtual void AssociateToCom(WaitableThreadPool wtp)
            {
            }

            /// <summary>
            /// Derived converters must supply these. The file-type converter throws
            /// NotSupportedException for both.
            /// </summary>
            public abstract MetaFrameObjectType MFObjectType { get; }
            public abstract MetaFrameAppProtocol MFAppProtocol { get; }
        }

        /// <summary>
        /// copy the file type associations of the app between app cmo and com.
        /// </summary>
        private class FtaCommonComConverter:ComTypeConverter
        {
            /// <summary>
            /// These keys go into the shared CommonOpsPerformed. Once a key is present, later calls
            /// in that direction return at once, even from another converter instance on the same
            /// ComConverter.
            /// </summary>
            private const string copyFromKey = "FTA_COPYFROM";
            private const string copyToKey = "FTA_COPYTO";

            public FtaCommonComConverter(ComConverter converter)
                : base(converter)
            { }

            /// <summary>
            /// Nothing needs setting up, because this converter works only through the AppCom of
            /// the shared converter.
            /// </summary>
            public override void InitializeComObjects(bool refresh)
            {

            }

            /// <summary>
            /// Writes the file-type names to COM on a thread-pool work item, and only when the
            /// feature is supported for this AppCmo and ConfiguredFTA is dirty. The key is recorded
            /// even when nothing is queued, so a later call in the same cycle returns early.
            /// </summary>
            public override void CopyToCom(WaitableThreadPool wtp)
            {
                if (ComConverter.CommonOpsPerformed.Contains(copyToKey))
                    return;

                if (Obrotro.CMI.PSE.Utils.LicensableFeature.FileTypeAssociation.IsSupportedOn(AppCmo) && AppData.ConfiguredFTA.IsDirty)
                {
                    // The names are copied into an object array on the calling thread before the
                    // work item is queued, so the worker never reads the collection. For example,
                    // three configured file types give an array of three names.
                    object[] ftaNames = new object[AppData.ConfiguredFTA.Count];
                    for (int i = 0; i < AppData.ConfiguredFTA.Count; i++)
                    {
                        ftaNames[i] = AppData.ConfiguredFTA[i].Name;
                    }
                    // The FTA lock is taken before queuing and released in the work item's finally
                    // block. It therefore stays held until the COM assignment finishes or throws.
                    ComConverter.AcquireFTALock();
                    wtp.QueueUserWorkItem(delegate(object state)
                    {
                        try
                        {

                            AppCom.FileTypes2 = ftaNames;
                        }
                        finally
                        {
                            ComConverter.ReleaseFTALock();
                        }
                    }
                        );
                }
                ComConverter.CommonOpsPerformed.Add(copyToKey);
            }

            /// <summary>
            /// Reloads ConfiguredFTA from the COM file types when the feature is supported,
            /// wrapping each one in FtaData. It then marks the collection clean and records the
            /// key.
            /// </summary>
            public override void CopyFromCom()
            {
                if (ComConverter.CommonOpsPerformed.Contains(copyFromKey))
                    return;

                if (Obrotro.CMI.PSE.Utils.LicensableFeature.FileTypeAssociation.IsSupportedOn(AppCmo))
                {
                    // Clearing first makes the COM contents replace the list rather than add to
                    // it.
                    AppData.ConfiguredFTA.Clear();

                    ComFileTypeCollection ftaCollection = AppCmo.Farm.ComFactory.GetAppFileTypes(ComMgr, AppCom);
                    foreach (IMetaFrameFileType3 fileType in ftaCollection)
                    {
                        AppData.ConfiguredFTA.Add(new NetRadePkg.FtaData(fileType));
                    }
                }
                // The list is reset to clean even when the feature is unsupported and nothing was
                // loaded. Values read from COM are therefore not treated as changes by CopyToCom.
                AppData.ConfiguredFTA.IsDirty = false;
                ComConverter.CommonOpsPerformed.Add(copyFromKey);

            }

            public override MetaFrameObjectType MFObjectType
            {
                get { throw new NotSupportedException(); }
            }

            public override MetaFrameAppProtocol MFAppProtocol
            {
                get { throw new NotSupportedException(); }
            }
   
        }

        /// <summary>
        /// convert the common property of ICA app to com(copy,from). 
        /// </summary>
        private partial class ICACommonComConverter : ComTypeConverter
        {
            /// <summary>
            /// winAppCom caches the Windows-application view of AppCom. ftaConverter exists only
            /// when the constructor was given hasFta=true, and every use checks it for null.
            /// </summary>
            private IMetaFrameWinApp6 winAppCom;
            private FtaCommonComConverter ftaConverter;

            public ICACommonComConverter(ComConverter converter, bool hasFta): base(converter)
            {
                if (hasFta)
                {
                    this.ftaConverter = new FtaCommonComConverter(converter);
                }
            }

            public override void InitializeComObjects(bool refresh)
            {
                // When refresh is true the COM object is fetched again. Otherwise it is fetched
                // only on first use, while the cached field is still null.
                if (refresh || winAppCom == null)
                {
                    winAppCom = AppCmo.Farm.ComFactory.GetWinAppCom(ComMgr, AppCom);
                }
                // The refresh flag is passed on to the file-type converter when there is one.
                if (this.ftaConverter != null)
                {
                    this.ftaConverter.InitializeComObjects(refresh);
                }
            }

            /// <summary>
            /// Calling InitializeComObjects(false) lets the first read fetch the COM object, and
            /// later reads return the cached one.
            /// </summary>
            public IMetaFrameWinApp6 WinAppCom
            {
                get
                {
                    InitializeComObjects(false);
                    return winAppCom;
                }
            }
        }
    }
}
