/*
 * Decides whether servers pasted or dropped onto a published application may host it, and
 * publishes the application on them once the paste completes. Before reading the application's
 * state, most public members call FillOutMFComData and then hand `m_state` to the static checks in
 * the nested ServerValidator. Those checks match the protocol types and features used in the state
 * against what the farm's product types license on each server. They also apply version limits
 * and, for publishing, folder and server permissions. The AppCmoBaseState part copies state
 * objects and resets their dirty flags by walking fields through reflection.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using StringCollection = System.Collections.Specialized.StringCollection;
using System.Xml.Serialization;
using System.ComponentModel;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Common;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Cmo.AppFolder;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.CommonUI.Dialogs;
using Obrotro.CMI.PSE.BaseClasses;
using NetRadePkg;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Utils;
using SimpleUser = Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker.SimpleUser;

namespace Obrotro.CMI.PSE.Cmo.App
{
    public partial class AppCmo : CmoBase, IFolderChild, ICmoInFarm, IBackgroundLoader, IRefreshable, ICmoClipboardSupporter, ISupportEditionChecks, IValidateServersForApp
    {
        /// <summary>
        /// Verbatim string, so the doubled quote stands for a single double-quote character in the
        /// set.
        /// </summary>
        private static string badAppNameChars = @"\/;:#.*?=<>|[]()""'";
        /// <summary>
        /// Unlike the set above, this one has no '#', double quote or single quote.
        /// </summary>
        private static string badBrowserNameChars = @"\/;:.*?=<>|[]()";

        /// <summary>
        /// The static methods hold all the logic, while an instance only binds one state so that it
        /// can be handed out as an IValidateServersForApp.
        /// </summary>
        internal class ServerValidator : IValidateServersForApp
        {
            private AppCmoBaseState m_state;

            /// <summary>
            /// A server passes only if the app uses at least one of the four accepted protocol
            /// types and every feature the state turns on is licensed on that server for the farm's
            /// product types. MinimumSupportedEditions is always checked last. For example, an
            /// isolated app with file type entries needs both ApplicationIsolation and
            /// FileTypeAssociation.
            /// </summary>
            internal static bool CanAcceptPaste(Obrotro.CpsSdk.Server server, AppCmoBaseState state)
            {
                List<AppProtocolTypes> types = state.AppTypes;

                Flags<ProductTypes> farmProductTypes = state.ParentFolder.Farm.FarmType;

                // This gate comes before any license lookup, so an app with none of these types is
                // rejected without touching the server.
                if (!types.Contains(AppProtocolTypes.Content) &&
                    !types.Contains(AppProtocolTypes.Streamed) &&
                    !types.Contains(AppProtocolTypes.ContentProhibited) &&
                    !types.Contains(AppProtocolTypes.HostedApp))
                {
                    return false;
                }

                if (state.IsIsolated)
                {
                    if (!LicensableFeature.ApplicationIsolation.IsSupportedOn(farmProductTypes, server)) return false;
                }

                // An app whose only type is InstreamedApp has already failed the gate above, so
                // this check matters when InstreamedApp comes with one of those four types or when
                // ContentProhibited is present.
                if (types.Contains(AppProtocolTypes.InstreamedApp) || types.Contains(AppProtocolTypes.ContentProhibited))
                {
                    if (!LicensableFeature.ApplicationStreaming.IsSupportedOn(farmProductTypes, server))
                        return false;
                }

                if (types.Contains(AppProtocolTypes.Streamed))
                {
                    if (!LicensableFeature.InstallationManager.IsSupportedOn(farmProductTypes, server)) return false;
                }

                if (state.ConfiguredFTA.Count > 0)
                {
                    if (!LicensableFeature.FileTypeAssociation.IsSupportedOn(farmProductTypes, server)) return false;
                }

                // Connection access control is needed once either kind of connection is disallowed
                // or filtering of MSAM connections is on.
                if (!state.AllowMSAMConnections || !state.AllowNonMSAMConnections || state.FilterMSAMConnections)
                {
                    if (!LicensableFeature.ConnectionAccessControl.IsSupportedOn(farmProductTypes, server)) return false;
                }

                // Any instance limit, the one-per-user limit or any CPU priority other than Normal
                // counts as a resource limit.
                if (state.LimitMaxInstances || state.OneInstancePerUser || state.CpuPriorityVal != CustomTypes.CpuPriority.Normal)
                {
                    if (!LicensableFeature.ResourceLimits.IsSupportedOn(farmProductTypes, server)) return false;
                }

                if (!LicensableFeature.MinimumSupportedEditions.IsSupportedOn(farmProductTypes, server)) return false;

                return true;
            }

            /// <summary>
            /// Isolation is checked first, so an app that is both isolated and ADF is judged only
            /// by the 5.0 rule. An isolated app compares the parsed server version string, for
            /// example "5.0.1" ≥ 5.0 means too new. An ADF app compares the OS major and minor
            /// version, for example 5.2 &lt; 6.0 means not too new. Any other app is never too new.
            /// </summary>
            internal static bool ServerIsTooNew(Obrotro.CpsSdk.Server server, AppCmoBaseState state)
            {
                if (state.IsIsolated)
                {
                    Version appServiceMinVersion = new Version(5, 0);
                    // The Version string constructor throws on a string it can't parse.
                    Version serverVersion = new Version(server.ServerInfo.Version);

                    return serverVersion >= appServiceMinVersion;
                }
                else if (state.IsAdf)
                {
                    Version adfMinVersion = new Version(6, 0);
                    Version serverVersion = new Version(server.OperatingSystem.VersionMajor, server.OperatingSystem.VersionMinor);

                    return serverVersion >= adfMinVersion;
                }

                return false;
            }

            /// <summary>
            /// A server must pass the licensing checks and also must not be too new for the app's
            /// isolation or ADF setting.
            /// </summary>
            internal static bool CanAcceptServer(Obrotro.CpsSdk.Server server, AppCmoBaseState state)
            {
                return CanAcceptPaste(server, state) && !ServerIsTooNew(server, state);
            }

            /// <summary>
            /// Checks run in order: server acceptance, then the folder's right to assign servers,
            /// then the server's right to publish. The first one that fails returns false.
            /// </summary>
            internal static bool CanPublishOn(ServerCmo server, AppCmoBaseState state)
            {
                if (!CanAcceptServer(server.CpsServer, state))
                    return false;

                // With no parent folder the folder permission check is skipped rather than failed.
                if (state.ParentFolder != null)
                {
                    if (!state.ParentFolder.HasPermission(AdminTask.AppPermission__AssignApplicationToServers))
                        return false;
                }

                if (server == null || !server.HasPermission(AdminTask.ServerPermission__PublishApplication))
                    return false;

                return true;
            }
            #region Constructors

            /// <summary>
            /// Keeps a reference to the state, not a copy, so later changes to that state affect
            /// the answers.
            /// </summary>
            public ServerValidator(AppCmoBaseState state)
            {
                m_state = state;
            }

            #endregion

            #region IValidateServersForApp Members

            public bool CanAcceptServer(Obrotro.CpsSdk.Server server)
            {
                return CanAcceptServer(server, m_state);
            }

            public bool CanPublishOn(ServerCmo server)
            {
                return CanPublishOn(server, m_state);
            }

            #endregion
        }

        #region Public Methods and Properties
        /// <summary>
        /// Wraps the single server in a collection and throws away the copy hint, which the
        /// overload below never changes.
        /// </summary>
        public bool CanAcceptPaste(ServerCmo serverCmo)
        {
            bool defaultToCopy = false;
            return CanAcceptPaste(new CollectionOfICmo(new ICmo[] { serverCmo }), ref defaultToCopy);
        }

        /// <summary>
        /// An empty collection returns true. The first server that fails licensing, or the first
        /// other object the unknown-object check rejects, ends the loop with false.
        /// </summary>
        public bool CanAcceptPaste(CollectionOfICmo cmos, ref bool defaultToCopy)
        {
            if (cmos == null)
                throw new ArgumentNullException("cmos");

            // Loads the state that the checks read before any server is examined.
            FillOutMFComData();

            foreach (ICmo cmo in cmos)
            {
                ServerCmo serverCmo = cmo as ServerCmo;
                if (serverCmo != null)
                {
                    if (!ServerValidator.CanAcceptPaste(serverCmo.CpsServer, m_state))
                        return false;
                }
                else if (!CanAcceptPasteUnknownObject(cmo, cmos))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Cutting is allowed exactly when the move task would be offered.
        /// </summary>
        public bool CanBeCut
        {
            get { return IncludeMoveAppTask(); }
        }

        /// <summary>
        /// Clears both discover flags, because publishing here takes the place of any path
        /// rediscovery. Failures are caught and shown in an error dialog named after the first
        /// remaining object, so they are not passed to the caller.
        /// </summary>
        public void OnPasteComplete(StringCollection sourcePath, StringCollection targetPath, ref bool discoverSourcePath, ref bool discoverTargetPath, CollectionOfICmo cmos, bool isCut)
        {
            if (cmos == null)
                throw new ArgumentNullException("cmos");

            // Unknown objects are dropped first, so publishing only sees the objects this code
            // deals with.
            cmos = StripUnknownCmos(cmos);
            discoverSourcePath = false;
            discoverTargetPath = false;

            try
            {
                PublishOnServer(cmos);
            }
            catch (System.Exception ex)
            {
                Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DisplayExceptionError(
                    Extension,
                    ex,
                    ResString.Get(PSESubsystem.Applications, "$FailedPublishText", cmos[0].Name),
                    ResString.Get(PSESubsystem.Applications, "$FailedPublishTitle"));
            }
        }

        /// <summary>
        /// Always allows the paste, since the real work is done in OnPasteComplete.
        /// </summary>
        public bool OnPaste(StringCollection sourcePath, StringCollection targetPath, CollectionOfICmo cmos, bool isCut)
        {
            return true;
        }

        /// <summary>
        /// Nothing is done before OnPasteComplete, so there is nothing to undo.
        /// </summary>
        public void OnPasteRollback(StringCollection sourcePath, StringCollection targetPath, CollectionOfICmo cmos, bool isCut)
        {
        }

        /// <summary>
        /// Handlers attach to whichever collection `m_state.ServerBindings` holds at the time of
        /// subscription. If that field is later given a new collection, the handlers stay on the
        /// old one.
        /// </summary>
        public event CollectionChangeEventHandler ServersChanged
        {
            add { m_state.ServerBindings.CollectionChanged += value; }
            remove { m_state.ServerBindings.CollectionChanged -= value; }
        }

        /// <summary>
        /// With bindings, the edition counts as supported if any bound server supports it. The
        /// answer is cached per edition, so for two bindings where only the second qualifies, true
        /// is cached after the second. The cache is consulted only when bindings exist, and an app
        /// with no bindings takes the farm's answer.
        /// </summary>
        public bool SupportsEdition(EditionVersion edition)
        {
            ReadOnlyCollection<AppServerBinding> serverBindings = ServerBindings;
            if (serverBindings.Count > 0)
            {
                bool supported;
                if (m_editionCache.TryGetCachedSupportsEdition(edition, out supported))
                    return supported;

                foreach (AppServerBinding binding in serverBindings)
                {
                    if (LicensableFeature.ServerSupports(Farm.FarmType, binding.CpsServer, edition))
                    {
                        m_editionCache.CacheSupportsEditionResult(edition, true);
                        return true;
                    }
                }

                m_editionCache.CacheSupportsEditionResult(edition, false);
                return false;
            }

            return Farm.SupportsEdition(edition);
        }

        /// <summary>
        /// Loads the state first and then applies both the licensing check and the too-new check.
        /// </summary>
        public bool CanAcceptServer(Obrotro.CpsSdk.Server server)
        {
            FillOutMFComData();
            return ServerValidator.CanAcceptServer(server, m_state);
        }

        /// <summary>
        /// Loads the state first and then adds the permission checks on top of the server
        /// acceptance check.
        /// </summary>
        public bool CanPublishOn(ServerCmo server)
        {
            FillOutMFComData();
            return ServerValidator.CanPublishOn(server, m_state);
        }

        /// <summary>
        /// Rejects null here, because the static check reads the server and its version info
        /// without any null test.
        /// </summary>
        public bool ServerIsTooNew(ServerCmo serverCmo)
        {
            if (serverCmo == null)
                throw new ArgumentNullException("serverCmo");

            FillOutMFComData();
            return ServerValidator.ServerIsTooNew(serverCmo.CpsServer, m_state);
        }
        #endregion

        #region AppCmoBaseState
        /// <summary>
        /// The state object belonging to the AppCmo
        /// </summary>
        public partial class AppCmoBaseState
        {
            #region AppCmoBaseState Variables

            /// <summary>
            /// Serialized, and the only field here that CreateInstance(src) clones on its own.
            /// </summary>
            public PackagedApp StreamedPackageApplication;

            public CtxIcon CtxIcon;

            /// <summary>
            /// XmlSerializer skips every field marked XmlIgnore, so these live only while the
            /// program runs.
            /// </summary>
            [XmlIgnore]
            public AppFolderCmo ParentFolder;

            [XmlIgnore]
            public Image LargeIconImage;
            [XmlIgnore]
            public long IMPackageId;
            [XmlIgnore]
            public bool IMDelayRebootUntilEnd;
            [XmlIgnore]
            public bool IMForceRebootAtEnd;
            [XmlIgnore]
            public Image SmallIconImage;

            [XmlIgnore]
            public bool HasMFComData;

            [XmlIgnore]
            public int UsersCount;

            [XmlIgnore]
            public int ServerCount;

            [XmlIgnore]
            public bool HasLoadEvaluatorData;

            [XmlIgnore]
            public bool IsAdf;

            [XmlIgnore]
            public DirtyableState StreamedPackageApplicationDirtyState;

            [XmlIgnore]
            public string PreviousName;

            [XmlIgnore]
            public string PreviousBrowserName;
            #endregion

            #region Public Methods

            /// <summary>
            /// Returns a state in its default field values.
            /// </summary>
            internal static AppCmoBaseState CreateInstance()
            {
                AppCmoBaseState appState = new AppCmoBaseState();

                return appState;
            }

            /// <summary>
            /// MemberwiseClone copies only references, so the package, the AppTypes list and the
            /// five change-tracking collections are replaced with their own copies. Other reference
            /// fields such as ParentFolder, the icon images and CtxIcon stay shared with src.
            /// </summary>
            internal static AppCmoBaseState CreateInstance(AppCmoBaseState src)
            {
                AppCmoBaseState appState = (AppCmoBaseState)src.MemberwiseClone();

                if (src.StreamedPackageApplication != null)
                {
                    appState.StreamedPackageApplication = (PackagedApp)src.StreamedPackageApplication.Clone();
                }

                appState.AppTypes = new List<AppProtocolTypes>(src.AppTypes);
                appState.MSAMFilters = (ChangeTrackingCollection<string>)src.MSAMFilters.Clone();
                appState.ConfiguredFTA = (ChangeTrackingCollection<FtaData>)src.ConfiguredFTA.Clone();
                appState.AlternatePackages = (ChangeTrackingCollection<AlternatePackage>)src.AlternatePackages.Clone();
                appState.ServerBindings = (ChangeTrackingCollection<AppServerBinding>)src.ServerBindings.Clone();
                appState.Users = (ChangeTrackingCollection<SimpleUser>)src.Users.Clone();

                return appState;
            }

            /// <summary>
            /// Treats DirtyableState.Dirty as the default state, and marks all fields either Dirty or CleanButBehindServer.
            /// This method is meant to be called immediately following the constructor. Calling it in other situations
            /// is a waste of CPU.
            /// </summary>
            internal void MarkNonDefaultDirty()
            {
                // A state with default field values serves as the baseline for what counts as
                // unchanged.
                AppCmoBaseState emptyAppState = new AppCmoBaseState();

                // Takes every instance field of AppCmoBaseState, public or not, across all parts
                // of this partial class, but not its properties.
                System.Reflection.FieldInfo[] fieldInfoArray = typeof(AppCmoBaseState).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.SetField | System.Reflection.BindingFlags.GetField);
                foreach (System.Reflection.FieldInfo fieldInfo in fieldInfoArray)
                {
                    object value = fieldInfo.GetValue(this);

                    // Handle IDirtyables.
                    IDirtyable dirtyObj = value as IDirtyable;
                    // Only fields holding an IDirtyable are handled. A field holding a struct
                    // arrives boxed, which is why the changed box is written back to the field
                    // after its flag is set.
                    if (dirtyObj != null)
                    {
                        IDirtyable dirtyDefaultObj = (IDirtyable)fieldInfo.GetValue(emptyAppState);

                        // A value equal to the default takes the default's own dirty flag, and any
                        // other value is forced dirty.
                        if (value.Equals(dirtyDefaultObj))
                        {
                            // Mark the object as clean of it's default value.
                            dirtyObj.IsDirty = dirtyDefaultObj.IsDirty;
                        }
                        else
                        {
                            // Mark the object as dirty since it's not the same as the default value.
                            dirtyObj.IsDirty = true;
                        }
                        // Replace the value in the field.
                        fieldInfo.SetValue(this, dirtyObj);

                        continue;
                    }
                }

                // Icons are special.
                LargeIconDirtyState = DirtyableState.Dirty;
                // Both icon states are set to Dirty whatever their values are.
                CtxIconDirtyState = DirtyableState.Dirty;

                // Package details dialog box is special as well
                if (StreamedPackageApplication != emptyAppState.StreamedPackageApplication)
                {
                    // The package is marked Dirty only when the loaded value differs, by !=, from
                    // the default instance's value.
                    StreamedPackageApplicationDirtyState = DirtyableState.Dirty;
                }

                // These guys are special, they have special dirty checking methods
                ChangeTrackingCollection<SimpleUser> users = new ChangeTrackingCollection<SimpleUser>();
                // Each of the five collections is rebuilt by making a new collection match the
                // loaded items. The field ends up pointing at the new instance, so earlier
                // references to the old collection, such as ServersChanged handlers, are not
                // carried over.
                users.MakeEquivalent(Users);
                Users = users;

                ChangeTrackingCollection<AppServerBinding> serverBindings = new ChangeTrackingCollection<AppServerBinding>();
                serverBindings.MakeEquivalent(ServerBindings);
                ServerBindings = serverBindings;

                ChangeTrackingCollection<string> msamFilters = new ChangeTrackingCollection<string>();
                msamFilters.MakeEquivalent(MSAMFilters);
                MSAMFilters = msamFilters;

                ChangeTrackingCollection<FtaData> configuredFta = new ChangeTrackingCollection<FtaData>();
                configuredFta.MakeEquivalent(ConfiguredFTA);
                ConfiguredFTA = configuredFta;

                ChangeTrackingCollection<AlternatePackage> alternatePackages = new ChangeTrackingCollection<AlternatePackage>();
                alternatePackages.MakeEquivalent(AlternatePackages);
                AlternatePackages = alternatePackages;
            }

            /// <summary>
            /// Marks all fields IsDirty=false.
            /// </summary>
            internal void MarkEverythingClean()
            {
                // Every IDirtyable field is set to CleanAndSynctoServer, whatever state it was in
                // before.
                System.Reflection.FieldInfo[] fieldInfoArray = typeof(AppCmoBaseState).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.SetField | System.Reflection.BindingFlags.GetField);
                foreach (System.Reflection.FieldInfo fieldInfo in fieldInfoArray)
                {
                    IDirtyable dirtyObj = fieldInfo.GetValue(this) as IDirtyable;
                    if (dirtyObj != null)
                    {
                        dirtyObj.DirtyState = DirtyableState.CleanAndSynctoServer;
                    }
                }

                // These separate state fields are outside the reflection loop, so they are set
                // directly, as in MarkNonDefaultDirty.
                LargeIconDirtyState = DirtyableState.CleanAndSynctoServer;

                CtxIconDirtyState = DirtyableState.CleanAndSynctoServer;

                StreamedPackageApplicationDirtyState = DirtyableState.CleanAndSynctoServer;
            }
            #endregion
        }
        #endregion
    }
}
