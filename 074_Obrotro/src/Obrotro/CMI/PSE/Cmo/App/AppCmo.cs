using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.AccessControl;
using System.Text;

using Obrotro.CMI.PSE.Utils.PrefetchCmos;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.Cmo.App.Dialog;
using Obrotro.CMI.PSE.Cmo.AppFolder;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;

using Obrotro.CpsSdk.Common;

using Obrotro.CpsSdk;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.MfcomClient.WrapperTypes;
using Obrotro.MfcomClient;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Core.Interfaces;




namespace Obrotro.CMI.PSE.Cmo.App
{
    public partial class AppCmo : CmoBase, IFolderChild, ICmoInFarm, ICloneable, ICmoClipboardSupporter, ISupportEditionChecks, IValidateServersForApp
    {
        #region Fields

        public const int MaxFriendlyNameLength = 256;
        public const int MaxBrowserNameLength = 38;
        /// <summary>
        /// Description, command line, working directory and client folder all share the
        /// 256-character friendly-name limit.
        /// </summary>
        public const int MaxDescriptionLength = MaxFriendlyNameLength;
        public const int MaxCommandLineLength = MaxFriendlyNameLength;
        public const int MaxWorkingDirLength = MaxFriendlyNameLength;
        public const int MaxClientApplicationFolderLength = MaxFriendlyNameLength;
        /// <summary>
        /// One less than the shared limit: 256 - 1 = 255.
        /// </summary>
        public const int MaxStartMenuFolderLength = MaxFriendlyNameLength - 1;
        public const int MaxJobNameLength = 50;
        public const int MaxPackageLocationLength = 259;
        public const int MaxPackageArgsLength = 259;

        // OPTIMIZATION -- DO NOT CHANGE THE FIELD ORDER BELOW BY ALPHABETICALLY ORDERING THIS - IT WILL CAUSE INITIALIZATION BUGS!!!!
        private AppCmoBaseState m_state;
        private Obrotro.CpsSdk.App m_app;
        private bool _renameRequested = false;

        #endregion Fields

        #region Create methods

        public static AppCmo Create(IFolderCmo parentFolder, Obrotro.CpsSdk.App cpsApp)
        {
            if (parentFolder == null)
                throw new ArgumentNullException("parentFolder");

            if (null == cpsApp)
                throw new ArgumentNullException("cpsApp");

            // Construction has two stages. Initialize sets the UID, the parent folder and the
            // detail columns, so an AppCmo is never returned without it.
            AppCmo app = new AppCmo(parentFolder.Farm, cpsApp);
            app.Initialize(parentFolder);
            return app;
        }

        internal static AppCmo Create(IFolderCmo parentFolder, long uid)
        {
            Obrotro.CpsSdk.App app;
            // The uninitialized UID produces an AppCmo with no CpsApp, which represents an app not
            // yet created in the farm.
            if (uid != FarmCmo.UnitializedUID)
            {
                TypedKey<Obrotro.CpsSdk.App> key = new TypedKey<Obrotro.CpsSdk.App>(uid);
                app = parentFolder.Farm.CpsConnection.GetObject<Obrotro.CpsSdk.App>(key);
                // The app is loaded before the constructor runs, because the constructor copies
                // its Name.
                app.Load();
            }
            else
                app = null;

            AppCmo appCmo = new AppCmo(parentFolder.Farm, app);
            appCmo.Initialize(parentFolder);
            return appCmo;
        }
        #endregion Create methods

        #region Constructors / Initialization

        /// <summary>
        /// The edition cache is cleared whenever app types or server bindings change, because
        /// cached edition checks may depend on both.
        /// </summary>
        private Obrotro.CMI.PSE.Utils.SupportsEditionCache m_editionCache = Obrotro.CMI.PSE.Utils.SupportsEditionCache.CreateInstance();

        /// <summary>
        /// Constructor sets up a new AppCmo with the information passed in .. but this is only the first
        /// stage of construction, Initialize should be called to finish the job, and the result of it is then
        /// possibly sent to the FarmController
        /// </summary>
        /// <param name="farmCmo"></param>
        /// <param name="cpsApp"></param>
        private AppCmo(FarmCmo farmCmo, Obrotro.CpsSdk.App cpsApp)
            : base(farmCmo, AppCmoType.Instance)
        {
            CpsApp = cpsApp;
            // m_state has to exist before the AppName assignment below, because the AppName setter
            // writes into m_state; moving this line after it would fail on a null state.
            m_state = AppCmoBaseState.CreateInstance();
            
            // Only update the name with the cps app object name if we aren't creating an object
            if (null != cpsApp)
            {
                AppName = cpsApp.Name;
                // A name copied from the farm is not a rename, so the flag starts false.
                _renameRequested = false;
            }

            // Set up the name of the farm
            m_state.FarmName = this.Farm.Name;

        }

        protected virtual void Initialize(IFolderCmo parentFolder)
        {
            // Fill in the UID from the cps App if there is one - otherwise fill with a default
            if (null != CpsApp)
                UID = CpsApp.Uid;
            else
                UID = FarmCmo.UnitializedUID;

            // Set the parent
            m_state.ParentFolder = (AppFolderCmo)parentFolder;

            // Update the detail columns
            UpdateDetailsColumns();
        }

        /// <summary>
        /// Default constructor for de-serialization
        /// </summary>
        private AppCmo()
            : base()
        {

        }
        #endregion Constructors / Initialization

        #region Run Time Methods

        /// <summary>
        /// Fill out all the MFCom, Server, IconData fields - this is used for PublishApp
        /// </summary>
        public void FillOutAllData()
        {
            // The order matters: FillOutLoadEvaluators returns early while ServerBindings is
            // empty, so FillOutServers must come before it.
            FillOutMFComData();
            FillOutServers();
            FillOutLoadEvaluators();
            FillOutUsers();
            FillOutIcon();
            FillOutCpsSdkData();
        }

        /// <summary>
        /// Fill out the IMA data - this is used everywhere as it is the backing store
        /// </summary>
        public void FillOutMFComData()
        {
            lock (this)
            {
                if (HasMFComData == true)
                    return;

                using (Obrotro.MfcomClient.ComMgr fm = new Obrotro.MfcomClient.ComMgr())
                {
                    try
                    {
                        // The flag is set before the farm read, so a failed read still counts as
                        // loaded: the error is shown once and later calls return without retrying.
                        HasMFComData = true;

                        MetaFrameCOM.IMetaFrameApplication6 application = Farm.ComFactory.GetAppComByUid(fm, this.UID);
                        ComConverter converter = ComConverter.CreateInstance(this, application, fm);
                        converter.CopyFromCom();
                    }
                    catch (System.Exception exception)
                    {
                        Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DisplayExceptionError(this.Extension, exception,
                            ResString.Get(PSESubsystem.APPS, "$FailedReadAppPropertiesText", Name),
                            ResString.Get(PSESubsystem.APPS, "$FailedReadAppPropertiesTitle"));
                    }
                }
            }
        }

        /// <summary>
        /// Fill out the Server data - this is used everywhere as it is the backing store
        /// </summary>
        public void FillOutServers()
        {
            lock (this)
            {
                // The farm is read only while the collection is in the Clean state and empty (a
                // read leaves it Clean too). Any other state skips the read and keeps what is
                // already in m_state.
                if (m_state.ServerBindings.DirtyState == DirtyableState.Clean && m_state.ServerBindings.Count == 0)
                {
                    // UID 0 and the uninitialized UID both mean there is no app in the farm to
                    // ask. Types without servers or bindings also skip the query.
                    if (UID != 0 && UID != FarmCmo.UnitializedUID && AppTypeSupportsServersOrBindings == true)
                    {
                        try
                        {
                            ImaComAppServerBindingCollection servers = Farm.ComFactory.GetServersForApp(this.UID);
                            foreach (ImaAppServerBinding appServerBinding in servers)
                            {
                                AppServerBinding serverBinding = new AppServerBinding(Farm, appServerBinding, true);
                                m_state.ServerBindings.Add(serverBinding);
                            }
                        }
                        catch (System.Exception exception)
                        {
                            Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DisplayExceptionError(this.Extension, exception,
                                ResString.Get(PSESubsystem.APPS, "$FailedReadAppPropertiesText", Name),
                                ResString.Get(PSESubsystem.APPS, "$FailedReadAppPropertiesTitle"));
                        }
                    }

                    // Note: No matter what type of app this is, still mark this as not dirty, so we won't go
                    // back to IMA again
                    m_state.ServerBindings.IsDirty = false;
                }
            }
        }

       
        /// <summary>
        /// Fill out the User data - this is used everywhere as it is the backing store
        /// </summary>
        public void FillOutUsers()
        {
            lock (this)
            {
                if (m_state.Users.DirtyState == DirtyableState.Clean && m_state.Users.Count == 0)
                {
                    // Anonymous apps skip the account lookup, and the list is still marked as read
                    // below.
                    if (UID != 0 && UID != FarmCmo.UnitializedUID && this.Anonymous == false)
                    {
                        try
                        {
                            ImaComAccountCollection accounts = Farm.ComFactory.GetAppAccounts(this.UID);
                            foreach (Account appAccount in accounts)
                                m_state.Users.Add(new SimpleUser(appAccount));
                        }
                        catch (System.Exception exception)
                        {
                            Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DisplayExceptionError(this.Extension, exception,
                                ResString.Get(PSESubsystem.APPS, "$FailedReadAppPropertiesText", Name),
                                ResString.Get(PSESubsystem.APPS, "$FailedReadAppPropertiesTitle"));
                        }
                    }

                    // Note: No matter what type of app this is, still mark this as not dirty, so we won't go
                    // back to IMA again
                    m_state.Users.IsDirty = false;
                }
            }
        }

        /// <summary>
        /// Fill out the Icon data - this is used everywhere as it is the backing store
        /// </summary>
        public void FillOutIcon()
        {
            if (m_state.CtxIcon != null)
                return;

            try
            {
                // The icon is read from the farm only when the farm's COM server build supports
                // 32-bit icon colour depth. Otherwise the default icon below is used.
                if (UID != FarmCmo.UnitializedUID && this.Farm.ComServerBuildSupports32BitIconColorDepth == true)
                {
                    byte[] data = null;
                    using (Obrotro.MfcomClient.ComMgr fm = new Obrotro.MfcomClient.ComMgr())
                    {
                        MetaFrameCOM.IMetaFrameApplication6 application = Farm.ComFactory.GetAppComByUid(fm, this.UID);
                        application.LoadData(1);
                        data = application.IcoFileData;
                    }
                    // Null or empty icon data falls through to the default icon instead of
                    // returning.
                    if (data != null && 0 < data.Length)
                    {
                        CtxIcon icon = new CtxIcon(data);
                        m_state.CtxIcon = icon;
                        m_state.CtxIconDirtyState = DirtyableState.Loaded;
                        return;
                    }
                }
            }
            catch (System.Exception exception)
            {
                // Errors are only dumped, never shown, and execution continues to the default
                // icon.
                Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(exception);
            }

            // The CtxIcon is built while the Icon is still in scope, before the using block
            // disposes it.
            using (System.Drawing.Icon defaultIcon = ResIcon.GetCachedIcon(IconID))
            {
                CtxIcon icon = new CtxIcon(defaultIcon);
                m_state.CtxIcon = icon;
                // Dirty rather than Loaded marks this as a generated default, as opposed to an
                // icon read from the farm.
                m_state.CtxIconDirtyState = DirtyableState.Dirty;
            }
        }

        /// <summary>
        /// Fill out the Load Evaluator data - this is used everywhere as it is the backing store
        /// </summary>
        public void FillOutLoadEvaluators()
        {
            lock (this)
            {
                // Only do this if load evaluator assignments may be managed
                if (this.Farm.HasPermission(AdminTask.ManageLoadEvaluatorAssignments) == false)
                    return;

                // This depends on FillOutServers having run first, because rows are matched
                // against the cached bindings. With no bindings it returns without setting
                // HasLoadEvaluatorData, so a later call tries again.
                if (HasLoadEvaluatorData || m_state.ServerBindings.Count <= 0)
                    return;

                try
                {
                    // If there's load evaluator data, we'll fill that out on this model
                    AppLoadEvaluatorModel model = new AppLoadEvaluatorModel(this);

                    // Copy any LE info from IMA into each server bindings LE info structure cached on the model
                    foreach (AppLoadEvaluatorModel.ServerTableRow serverTableRow in model.Load())
                    {
                        // The first binding with the same server UID takes the row's load
                        // evaluator. Rows for different servers update different bindings.
                        AppServerBinding serverBinding = null;
                        foreach (AppServerBinding theServerBinding in m_state.ServerBindings)
                        {
                            if (theServerBinding.ServerUid == serverTableRow.ServerUID)
                            {
                                serverBinding = theServerBinding;
                                break;
                            }
                        }

                        serverBinding.LoadEvaluatorUid = serverTableRow.LEUID;
                        serverBinding.LoadEvaluatorName = serverTableRow.LEName;
                        serverBinding.LoadEvaluatorDirty = false;
                    }

                    HasLoadEvaluatorData = true;
                }
                catch (System.Exception exception)
                {
                    Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DisplayExceptionError(this.Extension, exception,
                        ResString.Get(PSESubsystem.APPS, "$FailedReadAppPropertiesText", Name),
                        ResString.Get(PSESubsystem.APPS, "$FailedReadAppPropertiesTitle"));
                }
            }
        }

        private void FillOutCpsSdkData()
        {
            lock (this)
            {
                // Skipped for apps not yet created in the farm, which have no CpsApp, and once the
                // encryption level is changed (Dirty), so that the change is kept until it is saved.
                // A level never read (Default) or saved (Clean) is read from the farm.
                if (null == CpsApp || DirtyableState.Dirty == m_state.EncryptionLevelVal.DirtyState)
                    return;

                // had to check in the fill-out code to make sure we don't try to read the data
                // when the sdk doesn't support it.
                try
                {
                    CpsApp.LoadPropertyGroups(4);
                    m_state.EncryptionLevelVal = new Dirtyable<Obrotro.CMI.PSE.Cmo.App.CustomTypes.EncryptionLevel>(AppCmo.EnumMapping.EncryptionLevelMap.From(CpsApp.EncryptionLevel));
                }
                catch (System.Exception exception)
                {
                    // A failure is only dumped, not shown to the user, and the encryption level
                    // keeps its previous value.
                    Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(exception);
                }
            }
        }

        #endregion Run Time Methods

        #region Properties

        [Obrotro.CMI.PSE.Utils.PrefetchCmos.DelegatingProperty(typeof(Obrotro.CpsSdk.App), "Name")]
        [CmiDetailColumn(0, 120, "$AppName")]
        public override string Name
        {
            get { return (string)m_state.AppName; }
        }

        [CmiDetailColumn(1, 90, "$AppType")]
        [Obrotro.CMI.PSE.Utils.PrefetchCmos.DelegatingProperty(typeof(Obrotro.CpsSdk.App), "ProtocolTypes")]
        public string TypeName
        {
            get
            {
                // The separator is added before every type except the first. For example, types
                // Application and Content give the localized "$Type_Application" text, then ", ",
                // then the localized "$Type_Content" text.
                bool fFirst = true;
                StringBuilder builder = new StringBuilder();
                foreach (AppProtocolTypes appType in InternalAppTypes)
                {
                    if (false == fFirst)
                        builder.Append(", ");   // do not localize

                    fFirst = false;

                    builder.Append(ResString.Get(PSESubsystem.APPS, ("$Type_" + appType.ToString())));
                }

                return builder.ToString();
            }
        }

        [CmiDetailColumn(2, 90, "$AppStatus")]
        [Obrotro.CMI.PSE.Utils.PrefetchCmos.DelegatingProperty(typeof(Obrotro.CpsSdk.App), "Enabled")]
        public string AppStatusName
        {
            get
            {
                // The resource key is built from the enum name; for example, status Disabled looks
                // up "$Status_Disabled".
                return ResString.Get(PSESubsystem.APPS, ("$Status_" + m_state.Status.Value.ToString()));
            }
        }

        [Obrotro.CMI.PSE.Utils.PrefetchCmos.DelegatingProperty(typeof(Obrotro.CpsSdk.App), "AllowAnonymousConnections")]
        [CmiDetailColumn(3, 120, "$AppConnection")]
        public string ConnectionType
        {
            get
            {
                // The key is built the same way from the connection enum name, for example
                // "$Connection_Anonymous".
                return ResString.Get(PSESubsystem.APPS, ("$Connection_" + m_state.AppConnectionVal.Value.ToString()));
            }
        }

        [CmiDetailColumn(4, 120, "$AppEncryption", false, true)]
        [Obrotro.CMI.PSE.Utils.PrefetchCmos.DelegatingProperty(typeof(Obrotro.CpsSdk.App), "EncryptionLevel")]
        public string AppEncryptionLocalized
        {
            get
            {
                // && binds tighter than ||, so the last test is "exactly one type and it is
                // AppNoCache". An app with AppNoCache plus another type still shows an encryption
                // value, and so does an app whose first type is not Content even if it contains
                // Content later.
                if (InternalAppTypes.Count == 0 || InternalAppTypes[0] == AppProtocolTypes.Content || InternalAppTypes.Count == 1 && InternalAppTypes[0] == AppProtocolTypes.AppNoCache)
                    return string.Empty;

                // Encryption levels not listed below keep the Basic text.
                string key = "$Encryption_Basic";
                // This reads the level from CpsApp directly, not from m_state.EncryptionLevelVal,
                // so unsaved edits to the level do not show in this column.
                switch (CpsApp.EncryptionLevel)
                {
                    case Obrotro.CpsSdk.Common.EncryptionLevel.Logon:
                        key = "$Encryption_Logon";
                        break;

                    case Obrotro.CpsSdk.Common.EncryptionLevel.Bit40:
                        key = "$Encryption_40Bit";
                        break;

                    case Obrotro.CpsSdk.Common.EncryptionLevel.Bit56:
                        key = "$Encryption_56Bit";
                        break;

                    case Obrotro.CpsSdk.Common.EncryptionLevel.Bit128:
                        key = "$Encryption_128Bit";
                        break;
                }

                return ResString.Get(PSESubsystem.APPS, key);
            }
        }

        [Obrotro.CMI.PSE.Utils.PrefetchCmos.DelegatingProperty(typeof(Obrotro.CpsSdk.App), "BrowserName")]
        [CmiDetailColumn(5, 120, "$AppBrowserName", false)]
        public string BrowserName
        {
            get { return (string)m_state.BrowserName; }

            // Null is stored as an empty string here and in the other string setters, so getters
            // never return null.
            set { m_state.BrowserName = value ?? string.Empty; }
        }

        public Obrotro.CpsSdk.App CpsApp
        {
            get { return m_app; }
            private set { m_app = value; }
        }
        #endregion Properties

        #region ICMO Implementation
        public override CmoIdentifier CmoIdentifier
        {
            // A new identifier object is created on every call.
            get { return new AppCmoIdentifier(this); }
        }

        /// <summary>
        /// Each CmoBase instance has small and large icons, backed by the following two variables.  It is
        /// these icons that are returned by the CmoBase.SmallIcon and CmoBase.LargeIcon properties, which
        /// in the case of AppCmoBase are overridden by this class.  The main reason these wrapper property
        /// methods are in place to override the base unexpected behavior in the base class is for icon
        /// lazy-loading .. we don't load it until it is needed by the UI layer, so we don't have to wait
        /// for the loading when we are just drag and dropping things on the server, which is a big win.
        /// </summary>
        public override Image SmallIcon
        {
            get
            {
                // All three small-icon depths share one SmallIconImage, so a set image overrides
                // every depth. Only when none is set does each getter return its own cached
                // default.
                if (this.m_state.SmallIconImage != null)
                    return m_state.SmallIconImage;

                return ResIcon.GetCachedImage(IconID, IconType.Small, IconColorDepth.High);
            }
            protected set
            {
                m_state.SmallIconImage = value;
            }
        }


        public override Image LargeIcon
        {
            get
            {
                // The large-icon getters share LargeIconImage in the same way. Their setters also
                // mark the large icon dirty.
                if (m_state.LargeIconImage != null)
                    return m_state.LargeIconImage;

                return ResIcon.GetCachedImage(IconID, IconType.Large, IconColorDepth.High);
            }
            protected set
            {
                m_state.LargeIconImage = value;
                m_state.LargeIconDirtyState = DirtyableState.Dirty;
            }
        }

        public override Image SmallIcon16Colors
        {
            get
            {
                if (this.m_state.SmallIconImage != null)
                    return m_state.SmallIconImage;

                return ResIcon.GetCachedImage(IconID, IconType.Small, IconColorDepth.Low);
            }
            protected set
            {
                m_state.SmallIconImage = value;
            }
        }


        public override Image LargeIcon16Colors
        {
            get
            {
                if (m_state.LargeIconImage != null)
                    return m_state.LargeIconImage;

                return ResIcon.GetCachedImage(IconID, IconType.Large, IconColorDepth.Low);
            }
            protected set
            {
                m_state.LargeIconImage = value;
                m_state.LargeIconDirtyState = DirtyableState.Dirty;
            }
        }

        public override Image SmallIconTrueColors
        {
            get
            {
                if (this.m_state.SmallIconImage != null)
                    return m_state.SmallIconImage;

                return ResIcon.GetCachedImage(IconID, IconType.Small, IconColorDepth.High32Bit);
            }
            protected set
            {
                m_state.SmallIconImage = value;
            }
        }


        public override Image LargeIcon32Colors
        {
            get
            {
                if (m_state.LargeIconImage != null)
                    return m_state.LargeIconImage;

                return ResIcon.GetCachedImage(IconID, IconType.Large, IconColorDepth.High32Bit);
            }
            protected set
            {
                m_state.LargeIconImage = value;
                m_state.LargeIconDirtyState = DirtyableState.Dirty;
            }
        }

        private IconId IconID
        {
            get
            {
                // An app with no types gets the generic published-application icon.
                if (InternalAppTypes.Count < 1)
                    return IconId.PubApp;

                // Only the first type picks the icon, so the order of the type list matters.
                switch (InternalAppTypes[0])
                {
                    case AppProtocolTypes.Content:
                        return IconId.PubContent;

                    case AppProtocolTypes.Hosted:
                        return IconId.PubDesktop;

                    case AppProtocolTypes.Plugin:
                        return IconId.PubIMApp;

                    case AppProtocolTypes.Application:
                    default:
                        return IconId.PubApp;     // default fall through
                }
            }
        }
        #endregion ICMO Implementation

        #region IFolderChild

        /// <summary>
        /// ParentFolderType method supplied for IFolderChild
        /// </summary>
        public CmoTypeBase ParentFolderType
        {
            get
            {
                return AppFolderCmoType.Instance;
            }
        }

        /// <summary>
        ///ParentFolder property supplied for IFolderChild
        /// </summary>
        public IFolderCmo ParentFolder
        {
            get
            {
                return m_state.ParentFolder;
            }
            set
            {
                // With "as", a parent that is not an AppFolderCmo becomes null, so the app is
                // removed from its current folder and added to none.
                AppFolderCmo newFolderCmo = value as AppFolderCmo;
                // This runs before the field is replaced, so UpdateParent still receives the old
                // folder to remove from.
                UpdateParent(m_state.ParentFolder, newFolderCmo);
                m_state.ParentFolder = newFolderCmo;
            }
        }

        private void UpdateParent(AppFolderCmo curFolderCmo, AppFolderCmo newFolderCmo)
        {
            // Remove app from the current folder
            if (curFolderCmo != null)
            {
                curFolderCmo.Apps.Remove(this);
                curFolderCmo.UpdateTasks();
            }

            // Add app to its new folder
            if (newFolderCmo != null && !newFolderCmo.Apps.Contains(UID))
            {
                newFolderCmo.Apps.Add(this);
                newFolderCmo.UpdateTasks();
            }
        }

        private AppFolderCmo AppParentFolder
        {
            get
            {
                return (AppFolderCmo)ParentFolder;
            }
        }

        #endregion IFolderChild

        #region Specific Properties

        public System.Collections.ObjectModel.ReadOnlyCollection<AppProtocolTypes> AppTypes
        {
            get
            {
                // ReadOnlyCollection wraps the live list rather than a copy. A view taken earlier
                // sees a null SetAppTypes, which clears the list in place, but it keeps the old
                // types after a non-null SetAppTypes, which replaces the list.
                return new System.Collections.ObjectModel.ReadOnlyCollection<AppProtocolTypes>(m_state.AppTypes);
            }
        }

        /// <summary>
        /// Internal private accessor to obtain app type information without a con from
        /// the CPS Sdk for Content objects.  This is part of the lazy load to improve
        /// build time performance when building the xml model of the farm.
        /// </summary>
        private List<AppProtocolTypes> InternalAppTypes
        {
            get
            {
                return m_state.AppTypes;
            }
        }

        public bool IsContent
        {
            get
            {
                return InternalAppTypes.Contains(AppProtocolTypes.Content);
            }
        }

        public bool IsStreamed
        {
            get
            {
                return InternalAppTypes.Contains(AppProtocolTypes.AppNoCache) || InternalAppTypes.Contains(AppProtocolTypes.ServerStreamed);
            }
        }

        public bool HasAccessControl
        {
            get
            {
                return AllowMsamConnections == false || AllowNonMsamConnections == false || FilterMsamConnections == true;
            }
        }

        public bool HasLimits
        {
            get
            {
                return LimitMaxInstances == true || OneInstancePerUser == true || CpuPriority != CpuPriority.Normal;
            }
        }

        public void SetAppTypes(System.Collections.ObjectModel.ReadOnlyCollection<AppProtocolTypes> appTypes)
        {
            // A null argument clears the current list in place instead of replacing it, so
            // existing AppTypes views become empty too.
            if (null == appTypes)
                InternalAppTypes.Clear();
            else
                m_state.AppTypes = new List<AppProtocolTypes>(appTypes);
            m_editionCache.Clear();
        }

        /// <summary>
        /// Returns the connection type assigned to this application
        /// For offline apps, return Explicit
        /// </summary>
        public AppConnection AppConnection
        {
            get
            {
                // Offline apps always report Explicit, whatever connection value is stored.
                if (true == IsOffline)
                    return AppConnection.Explicit;

                return (AppConnection)m_state.AppConnectionVal;
            }
        }
        /// <summary>
        /// Returns true if the app name has been changed successfully via IMAServiceEx.
        /// For new apps, the app name is created with the CPS app object.
        /// For existing apps, this flag will be true if the name has been done the
        /// rename using IMAServiceEx
        /// </summary>
        public bool RenameRequested
        {
            get { return _renameRequested; }
            set { _renameRequested = value; }
        }
        #endregion

        #region Persistable properties

        public string AppName
        {
            get { return (string)m_state.AppName; }
            set { m_state.AppName = value ?? string.Empty; }
        }
        
        public bool Enabled
        {
            // Any status other than Enabled reads as false. Setting false always stores Disabled.
            get { return Status == AppStatus.Enabled; }
            set { Status = value ? AppStatus.Enabled : AppStatus.Disabled; }
        }

        public bool HideWhenDisabled
        {
            get { return (bool)m_state.HideWhenDisabled; }
            set { m_state.HideWhenDisabled = value; }
        }

        public string Description
        {
            get { return (string)m_state.Description; }
            set { m_state.Description = value ?? string.Empty; }
        }

        public bool Anonymous
        {
            get { return m_state.AppConnectionVal == AppConnection.Anonymous; }
            // Setting false stores Explicit, overwriting any other stored connection value.
            set { m_state.AppConnectionVal = value ? AppConnection.Anonymous : AppConnection.Explicit; }
        }

        public string CommandLine
        {
            get
            {
                // The first read of CommandLine or WorkingDirectory triggers the full farm
                // property read, and every later call returns at once.
                FillOutMFComData();
                return (string)m_state.CommandLine;
            }
            set
            {
                m_state.CommandLine = value ?? string.Empty;
            }
        }

        public string WorkingDirectory
        {
            get
            {
                FillOutMFComData();
                return (string)m_state.WorkingDirectory;
            }
            set
            {
                m_state.WorkingDirectory = value ?? string.Empty;
            }
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<AppServerBinding> ServerBindings
        {
            get
            {
                // This returns a snapshot copy, so later changes to the bindings do not appear in
                // collections already returned.
                FillOutServers();
                lock (m_state)
                {
                    return new System.Collections.ObjectModel.ReadOnlyCollection<AppServerBinding>(
                        new List<AppServerBinding>(m_state.ServerBindings));
                }
            }
            set
            {
                lock (m_state)
                    m_state.ServerBindings.MakeEquivalent(value);         //!!!! Make sure that all the other write methods set the dirty state correctly.
                m_editionCache.Clear();
            }
        }

        public DirtyableState ServerBindingsDirtyState
        {
            get { return m_state.ServerBindings.DirtyState; }
        }

        #endregion Persistable properties



    }
}
