using System;
using System.Net;
using System.ComponentModel;
using MetaFrameCOM;
using System.Collections.Generic;
using System.Threading;
using Obrotro.MfcomClient;
using Obrotro.MfcomClient.WrapperTypes;
using Obrotro.CpsSdk.Common;
using Pse = Obrotro.CMI.PSE;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using EncryptionLevel = Obrotro.CMI.PSE.Cmo.App.CustomTypes.EncryptionLevel;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Utils;
using NetRadePkg;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

/*
 * 
 * AppCmo class
 * 
 */
namespace Obrotro.CMI.PSE.Cmo.App
{
    [Serializable]
    public partial class AppCmo : CmoBase, IFolderChild, ICmoInFarm, ICloneable,
        ICmoClipboardSupporter, ISupportEditionChecks, CustomTypes.IValidateServersForApp
    {
        #region ComTypeConverter classes
        /// <summary>
        /// Base class for classes that know how to copy data from/to ConfigObjects and ConfigObject Coms.
        /// </summary>
        private partial class ICACommonComConverter : ComTypeConverter
        {
            #region Methods
            /// <summary>
            /// Copies the server data to com object, using the specified
            /// WaitableThreadPool for synchronization.
            /// </summary>
            /// <param name="wtp">The WaitableThreadPool instance.</param>
            public override void CopyServersToCom(WaitableThreadPool wtp)
            {
                if (AppData.ServerBindings.IsDirty)
                {
                    List<Object> addedServerBindings = new List<Object>();
                    List<Object> removedServerBindings = new List<Object>();
                    List<long> processedServerUids = new List<long>();

                    // Update ServerBindings that change through the new-style
                    // collection-update process.
                    foreach (CollectionChangeEventArgs changedService in AppData.ServerBindings.ChangeLog)
                    {
                        // Every change-log entry is recorded in processedServerUids, whether it is
                        // an add or a remove. The second loop therefore never handles that server
                        // again.
                        CustomTypes.AppServerBinding bindingRaw = (CustomTypes.AppServerBinding)changedService.Element;
                        processedServerUids.Add(bindingRaw.ServerUid);

                        if (changedService.Action == CollectionChangeAction.Add)
                        {
                            // The COM variant is built now on the calling thread. The queued work
                            // item only sends the finished list.
                            addedServerBindings.Add(bindingRaw.ComServerBindingVariant(AppCmo));
                            bindingRaw.IsDirty = true;

                            if (bindingRaw.LoadEvaluatorUid != 0)
                            {
                                // Only bindings with a load evaluator are flagged. AssociateToCom
                                // attaches evaluators only for flagged bindings.
                                bindingRaw.LoadEvaluatorDirty = true;
                            }
                        }
                        else
                        {
                            removedServerBindings.Add(bindingRaw.ServerUid);
                        }
                    }

                    // Now update any ServerBindings that were not part of the new-style
                    // update process.
                    foreach (CustomTypes.AppServerBinding binding in AppData.ServerBindings)
                    {
                        if (binding.IsDirty && !processedServerUids.Contains(binding.ServerUid))
                        {
                            // A dirty binding not in the change log is replaced: it is removed and
                            // re-added with its current settings. A change to the load evaluator
                            // alone still reaches the server this way.
                            removedServerBindings.Add(binding.ServerUid);
                            addedServerBindings.Add(binding.ComServerBindingVariant(AppCmo));

                            if (binding.LoadEvaluatorUid != 0)
                            {
                                binding.LoadEvaluatorDirty = true;
                            }
                        }
                    }

                    // Removals run before additions in this single work item. A server that
                    // appears in both lists therefore ends up bound with its new settings.
                    wtp.QueueUserWorkItem(a =>
                    {
                        if (removedServerBindings.Count > 0)
                        {
                            // remove all servers in one go.
                            object removedServers = removedServerBindings.ToArray();
                            this.AppCom.RemoveServersByVariant(ref removedServers);
                        }

                        if (addedServerBindings.Count > 0)
                        {
                            // Add all changed and new servers in one go.
                            // This fixes the problem where loadevaluators didn't stick around
                            // when the only change made to a server list was load evaluators.
                            object addedServers = addedServerBindings.ToArray();
                            this.AppCom.AddServersByVariant(ref addedServers);
                        }
                    }
                    );
                }
            }
            /// <summary>
            /// Copies to com.
            /// </summary>
            /// <param name="wtp">The WaitableThreadPool instance.</param>
            public override void CopyToCom(WaitableThreadPool wtp)
            {
                if (ftaConverter != null)
                {
                    ftaConverter.CopyToCom(wtp);
                }

                // On farm builds that support 32-bit icon color depth, this converter does not
                // write the icon. Only an explicit change counts; other dirty states are ignored.
                if (!AppCmo.Farm.ComServerBuildSupports32BitIconColorDepth &&
                    AppData.LargeIconDirtyState == DirtyableState.ValueExplicitlyChanged)
                {
                    wtp.QueueUserWorkItem(a =>
                        {
                            IMetaFrameIcon icon = AppCmo.Farm.ComFactory.CreateIcon(ComMgr);
                            icon.IconStream = ServiceManager.Services.ResIcon.GetIconData(AppCmo.LargeIcon);
                            AppCom.IconObject = (MetaFrameCOM.MetaFrameIcon)icon;
                        }
                    );
                }

                wtp.QueueUserWorkItem(a =>
                {
                    if (AppData.EnableLegacyAudio.IsDirty)
                    {
                        WinAppCom.DefaultSoundType =
                            AppData.EnableLegacyAudio
                            ? MFWinSoundType.MFWinSoundType_ClientComp
                            : MFWinSoundType.MFWinSoundType_Disabled;
                    }

                    // The audio minimum requirement is written only while legacy audio is enabled.
                    // While audio is disabled, the existing Audio bit in PNAttributes stays as it
                    // is.
                    if (AppData.EnableLegacyAudio &&
                        AppData.LegacyAudioMinimumRequirement.IsDirty)
                    {
                        if (AppData.LegacyAudioMinimumRequirement)
                        {
                            // Only the Audio flag is set or cleared here; other PNAttributes bits
                            // are kept.
                            WinAppCom.PNAttributes |= MFWinAppPNAttribute.MFWinAppPNAttribute_Audio;
                        }
                        else
                        {
                            WinAppCom.PNAttributes &= ~MFWinAppPNAttribute.MFWinAppPNAttribute_Audio;
                        }
                    }
                }
                );

                if (AppData.EnableSSLandTLS.IsDirty)
                {
                    wtp.QueueUserWorkItem(a =>
                        {
                            WinAppCom.EnableSSLConnections = AppData.EnableSSLandTLS ? (short)1 : (short)0;
                        }
                    );
                }

                wtp.QueueUserWorkItem(a =>
                    {
                        if (AppData.EncryptionLevelVal.IsDirty)
                        {
                            WinAppCom.DefaultEncryption = AppCmo.EnumMapping.EncryptionMap.From((EncryptionLevel)AppData.EncryptionLevelVal);
                        }

                        // note: basic is the default, so unless a stronger level is selected by the user 
                        // the Microsoft server won't know about it to check for it.
                        // Thus, we hide the encryption minimum requirement field in the UI, and never 
                        // set it in the com object unless the user HAS in fact selected a stronger encryption level.
                        if (AppData.EncryptionLevelVal != EncryptionLevel.Encryption_Basic &&
                            AppData.EncryptionLevelVal != EncryptionLevel.Encryption_Unknown &&
                            AppData.EncryptionMinimumRequirement.IsDirty)
                        {
                            if (AppData.EncryptionMinimumRequirement)
                            {
                                WinAppCom.PNAttributes |= MFWinAppPNAttribute.MFWinAppPNAttribute_Encryption;
                            }
                            else
                            {
                                WinAppCom.PNAttributes &= ~MFWinAppPNAttribute.MFWinAppPNAttribute_Encryption;
                            }
                        }
                    }
                );

                if (AppData.StartWithoutPrinters.IsDirty)
                {
                    wtp.QueueUserWorkItem(a =>
                        {
                            // The flag is inverted: starting without printers means not waiting on
                            // printer creation, so true maps to 0.
                            WinAppCom.WaitOnPrinterCreation = AppData.StartWithoutPrinters ? 0 : 1;
                        }
                    );
                }

                // Without the resource-limits license, the instance, per-user and CPU settings are
                // never written. The server keeps its current values.
                if (LicensableFeature.ResourceLimits.IsSupportedOn(this.AppCmo))
                {
                    // Either flag can change the single InstanceLimit value, so a change to either
                    // one rewrites it.
                    if (AppData.LimitMaxInstances.IsDirty || AppData.MaxInstances.IsDirty)
                    {
                        wtp.QueueUserWorkItem(a =>
                        {
                            // A value of -1 means no limit. For example, LimitMaxInstances false
                            // gives -1, and true with MaxInstances 5 gives 5.
                            WinAppCom.InstanceLimit =
                                AppData.LimitMaxInstances.Value ? AppData.MaxInstances.Value : -1;
                        }
                        );
                    }

                    if (AppData.OneInstancePerUser.IsDirty)
                    {
                        // The flag is inverted: one instance per user maps to
                        // AllowMultiInstancePerUser 0.
                        wtp.QueueUserWorkItem(a => WinAppCom.AllowMultiInstancePerUser = AppData.OneInstancePerUser ? 0 : 1
                        );
                    }

                    if (AppData.CpuPriorityVal.IsDirty)
                    {
                        wtp.QueueUserWorkItem(a =>
                            {
                                WinAppCom.CPUPriority = AppCmo.EnumMapping.CpuPriorityMap.From((CpuPriority)AppData.CpuPriorityVal);
                            }
                        );
                    }
                }

                if (AppData.WindowSizeVal.IsDirty)
                {
                    wtp.QueueUserWorkItem(a =>
                        {
                            WinAppCom.DefaultWindowType = AppCmo.EnumMapping.WindowSizeMap.From((WindowSize)AppData.WindowSizeVal);
                        }
                    );
                }

                if (AppData.CustomWindowWidth.IsDirty)
                {
                    wtp.QueueUserWorkItem(a =>
                        {
                            WinAppCom.DefaultWindowWidth = AppData.CustomWindowWidth;
                        }
                    );
                }

                if (AppData.CustomWindowHeight.IsDirty)
                {
                    wtp.QueueUserWorkItem(a =>
                        {
                            WinAppCom.DefaultWindowHeight = AppData.CustomWindowHeight;
                        }
                    );
                }

                if (AppData.PercentWindowSize.IsDirty)
                {
                    wtp.QueueUserWorkItem(a =>
                        {
                            WinAppCom.DefaultWindowScale = AppData.PercentWindowSize;
                        }
                    );
                }

                if (AppData.ColorDepthsVal.IsDirty)
                {
                    wtp.QueueUserWorkItem(a =>
                        {
                            WinAppCom.DefaultWindowColor = AppCmo.EnumMapping.ColorDepthMap.From((ColorDepths)AppData.ColorDepthsVal);
                        }
                    );
                }

                if (AppData.HideTitleBar.IsDirty)
                {
                    // The branch is chosen on the calling thread when the item is queued. The work
                    // item only sets or clears the HideTitleBar bit and keeps the other
                    // MFAttributes bits.
                    if (AppData.HideTitleBar)
                    {
                        wtp.QueueUserWorkItem(a =>
                        WinAppCom.MFAttributes |= MFWinAppMFAttribute.MFWinApp_HideTitleBar
                        );
                    }
                    else
                    {
                        wtp.QueueUserWorkItem(a =>
                        WinAppCom.MFAttributes &= ~MFWinAppMFAttribute.MFWinApp_HideTitleBar
                        );
                    }
                }

                if (AppData.MaximizeAtStartup.IsDirty)
                {
                    if (AppData.MaximizeAtStartup)
                    {
                        wtp.QueueUserWorkItem(a =>
                        WinAppCom.MFAttributes |= MFWinAppMFAttribute.MFWinApp_StartMaximized
                        );
                    }
                    else
                    {
                        wtp.QueueUserWorkItem(a =>
                        WinAppCom.MFAttributes &= ~MFWinAppMFAttribute.MFWinApp_StartMaximized
                        );
                    }
                }
            }

            /// <summary>
            /// Associates the loadevaluators to COM, using the specified WaitableThreadPool for synchronization.
            /// </summary>
            /// <param name="wtp">The WaitableThreadPool.</param>
            public override void AssociateToCom(WaitableThreadPool wtp)
            {
                // This relies on LoadEvaluatorDirty flags set by CopyServersToCom. Flags are not
                // cleared here, so a flagged binding is attached again on every call.
                foreach (CustomTypes.AppServerBinding binding in AppData.ServerBindings)
                {
                    if (binding.LoadEvaluatorDirty)
                    {
                        // Each work item receives its binding through the state argument. It
                        // attaches the evaluator by server name, not by UID.
                        wtp.QueueUserWorkItem(state =>
                        {
                            CustomTypes.AppServerBinding boundServer = (CustomTypes.AppServerBinding)state;

                            // Another way to accomplish this assignment is to get the server item through com and 
                            // assign the LoadEvaluator property.
                            AppCmo.Farm.ComFactory.AttachLoadEvaluator(AppCom, boundServer.ServerName, boundServer.LoadEvaluatorUid);
                        }
                        , binding);
                    }
                }
            }

            /// <summary>
            /// Copies from com.
            /// Called by public CopyFromCom method, which is called by the AppCmo.CopyFromCom method.
            /// </summary>
            public override void CopyFromCom()
            {
                if (ftaConverter != null)
                {
                    ftaConverter.CopyFromCom();
                }

                // Only ClientComp reads as legacy audio enabled; any other sound type reads as
                // disabled.
                AppData.EnableLegacyAudio = (WinAppCom.DefaultSoundType == MFWinSoundType.MFWinSoundType_ClientComp);
                AppData.LegacyAudioMinimumRequirement = (WinAppCom.PNAttributes & MFWinAppPNAttribute.MFWinAppPNAttribute_Audio) != 0;
                AppData.EnableSSLandTLS = (WinAppCom.EnableSSLConnections != 0);
                AppData.EncryptionMinimumRequirement = (WinAppCom.PNAttributes & MFWinAppPNAttribute.MFWinAppPNAttribute_Encryption) != 0;
                // This is the inverse of the write: WaitOnPrinterCreation 0 means start without
                // printers.
                AppData.StartWithoutPrinters = (WinAppCom.WaitOnPrinterCreation == 0);

                if (LicensableFeature.ResourceLimits.IsSupportedOn(this.AppCmo))
                {
                    Int32 instanceLimit = WinAppCom.InstanceLimit;
                    // A negative limit means unlimited. For example, -1 gives LimitMaxInstances
                    // false with MaxInstances shown as 1, and 3 gives true with 3.
                    AppData.LimitMaxInstances = instanceLimit >= 0;
                    AppData.MaxInstances = instanceLimit >= 0 ? instanceLimit : 1;
                    AppData.OneInstancePerUser = WinAppCom.AllowMultiInstancePerUser == 0;
                    AppData.CpuPriorityVal = AppCmo.EnumMapping.CpuPriorityMap.From(WinAppCom.CPUPriority);
                }
                else
                {
                    // Without the resource-limits license, fixed defaults are shown. Here
                    // MaxInstances is 0, not the 1 used for an unlimited licensed app.
                    AppData.LimitMaxInstances = false;
                    AppData.MaxInstances = 0;
                    AppData.OneInstancePerUser = false;
                    AppData.CpuPriorityVal = CpuPriority.Normal;
                }

                AppData.WindowSizeVal = AppCmo.EnumMapping.WindowSizeMap.From(WinAppCom.DefaultWindowType);
                AppData.CustomWindowWidth = WinAppCom.DefaultWindowWidth;
                AppData.CustomWindowHeight = WinAppCom.DefaultWindowHeight;
                AppData.PercentWindowSize = WinAppCom.DefaultWindowScale;
                AppData.ColorDepthsVal = AppCmo.EnumMapping.ColorDepthMap.From(WinAppCom.DefaultWindowColor);

                AppData.HideTitleBar = (WinAppCom.MFAttributes & MFWinAppMFAttribute.MFWinApp_HideTitleBar) != 0;
                AppData.MaximizeAtStartup = (WinAppCom.MFAttributes & MFWinAppMFAttribute.MFWinApp_StartMaximized) != 0;
            }

            /// <summary>
            /// Gets the type of the MF object.
            /// </summary>
            /// <value>The type of the MF object.</value>
            public override MetaFrameObjectType MFObjectType
            {
                get
                {
                    return MetaFrameObjectType.WinApp;
                }
            }

            /// <summary>
            /// Gets the type of the MF com object application protocol.
            /// </summary>
            /// <value>The type of the MF com object application protocol.</value>
            public override MetaFrameAppProtocol MFAppProtocol
            {
                get
                {
                    // This converter has no protocol, so callers must not read MFAppProtocol on
                    // it.
                    throw new NotImplementedException("Override this property, or do not call it.");
                }
            }
            #endregion
        }

        /// <summary>
        /// The WinFrame wrapper for all shared App data.
        /// </summary>
        /// <remarks>
        /// This also used for the streamed Type1 AppCmo, since all of the data 
        /// contained here is also shared between the Type1 and Type2 AppCmo objects.
        /// </remarks>
        private class StreamedCommonComConverter : ComTypeConverter
        {
            #region Fields
            /// <summary>
            /// <see cref="CopyFromCom"/>
            /// </summary>
            private const string copyFromKey = "STREAMED_COPYFROM";

            /// <summary>
            /// <see cref="CopyToCom"/>
            /// </summary>
            private const string copyToKey = "STREAMED_COPYTO";

            /// <summary>
            /// The streamed app COM object.
            /// </summary>
            private IMetaFrameStreamedApp streamedAppCom;

            /// <summary>
            /// FTA converter.
            /// </summary>
            private FtaCommonComConverter ftaConverter;
            #endregion

            #region Constructor
            /// <summary>
            /// Initializes a new instance of the <see cref="StreamedCommonComConverter"/> class.
            /// </summary>
            /// <param name="converter">The converter.</param>
            public StreamedCommonComConverter(ComConverter converter)
                : base(converter)
            {
                ftaConverter = new FtaCommonComConverter(converter);
            }
            #endregion

            #region Methods
            /// <summary>
            /// When implemented in a derived class, actually does initialization operations.
            /// </summary>
            /// <param name="refresh">Whether the CO object is a new instance, or whether it's being queried as an update.</param>
            public override void InitializeComObjects(bool refresh)
            {
                // Passing refresh as true forces the streamed COM object to be fetched again.
                // Otherwise it is fetched once, on first use.
                if (refresh || this.streamedAppCom == null)
                {
                    this.streamedAppCom = AppCmo.Farm.ComFactory.GetStreamedAppCom(ComMgr, AppCom);
                }
                // FTA objects are initialized on every call, and the refresh flag is passed
                // through to them.
                ftaConverter.InitializeComObjects(refresh);
            }

            /// <summary>
            /// Gets the streamed app COM.
            /// </summary>
            /// <value>The streamed app COM.</value>
            protected IMetaFrameStreamedApp StreamedAppCom
            {
                get
                {
                    // Every read through this property makes sure the streamed COM object exists
                    // first.
                    InitializeComObjects(false);
                    return this.streamedAppCom;
                }
            }


            /// <summary>
            /// Copies to com.
            /// Called by public CopyToCom method, which is called by the AppCmo.CopyTo method.
            /// </summary>
            /// <param name="wtp">The WaitableThreadPool instance.</param>
            public override void CopyToCom(WaitableThreadPool wtp)
            {
                // Type1 and Type2 AppCmo converters share this data. The key stored in
                // CommonOpsPerformed makes the shared copy run only once per ComConverter,
                // whichever converter gets here first.
                if (ComConverter.CommonOpsPerformed.Contains(copyToKey))
                {
                    return;
                }

                if (AppData.ConfiguredFTA.IsDirty)
                {
                    // Make sure that only one instance of this is pending in a thread:
                    // Even though this is kept synchronized within an instance, nothing is preventing
                    // two threads, each belonging to a separate instance of the same AppCmo, from trying
                    // to perform this task at the same time.  If that happens, failure would almost
                    // certainly occur.
                    ComConverter.AcquireFTALock();
                    // FTA requires FarmPropertyPage cooperation in order to see it.
                    wtp.QueueUserWorkItem((a) =>
                    {
                        // must use a wait thread pool to avoid possibly overwriting
                        // somehting else after we're done.
                        try
                        {
                            // This uses a separate pool so the Wait below waits only for the
                            // file-type items. Waiting on wtp from inside one of its own work
                            // items would also wait for unrelated work.
                            WaitableThreadPool wait = new WaitableThreadPool();
                            MetaFrameFileTypes fileTypes = AppCmo.Farm.ComFactory.CreateAppFileTypes(ComMgr);
                            foreach (FtaData fta in AppData.ConfiguredFTA)
                            {
                                wait.QueueUserWorkItem((state) =>
                                {
                                    FtaData data = (FtaData)state;
                                    MetaFrameFileType newType = AppCmo.Farm.ComFactory.CreateAppFileType(ComMgr);
                                    newType.Name2 = data.Name;
                                    newType.Description2 = data.Description;
                                    newType.Extensions2 = ComConverter.ConvertToObjectArray(data.Extensions);
                                    newType.MimeTypes2 = ComConverter.ConvertToObjectArray(data.MimeTypes);
                                    newType.Executables2 = ComConverter.ConvertToObjectArray(data.Executables);
                                    fileTypes.Add(newType);
                                }, fta);
                            }
                            IMetaFrameFarm7 farm = AppCmo.Farm.ComFactory.GetFarmCom(ComMgr);
                            // Every queued file type must have been added before the collection is
                            // sent to the farm. Otherwise UpdateFileTypesInfo could store a
                            // partial list.
                            wait.Wait(); // this has to come AFTER adding all file types.
                            farm.UpdateFileTypesInfo(fileTypes);
                        }
                        finally
                        {
                            ComConverter.ReleaseFTALock();
                        }

                        ftaConverter.CopyToCom(wtp);
                    }
                    );
                }

                // Unlike the ICA converter, this writes the icon whenever it was explicitly
                // changed, regardless of the icon color depth the farm build supports.
                if (AppData.LargeIconDirtyState == DirtyableState.ValueExplicitlyChanged)
                {
                    wtp.QueueUserWorkItem(a =>
                        {
                            IMetaFrameIcon icon = AppCmo.Farm.ComFactory.CreateIcon(ComMgr);
                            icon.IconStream = ServiceManager.Services.ResIcon.GetIconData(AppCmo.LargeIcon);
                            AppCom.IconObject = (MetaFrameCOM.MetaFrameIcon)icon;
                        }
                    );
                }

                if (AppData.StreamedPackageAddress.IsDirty)
                {
                    wtp.QueueUserWorkItem(a =>
                        {
                            StreamedAppCom.DefaultPackageLocation = AppData.StreamedPackageAddress;
                        }
                    );
                }

                // Only an explicit change is written. A value loaded from COM is marked
                // SameAsRegistry and is never sent back.
                if (AppData.StreamedPackageApplicationDirtyState == DirtyableState.ValueExplicitlyChanged)
                {
                    wtp.QueueUserWorkItem(a =>
                        {
                            StreamedAppCom.PackageProgramName = AppData.StreamedPackageApplication.Name;
                        }
                    );
                }

                if (AppData.StreamedPackageArguments.IsDirty)
                {
                    wtp.QueueUserWorkItem(a =>
                        {
                            StreamedAppCom.PackageProgramArguments = AppData.StreamedPackageArguments;
                        }
                    );
                }

                if (AppData.AlternatePackages.IsDirty)
                {
                    // An empty list is sent as null, which clears every alternate package on the
                    // server.
                    if (AppData.AlternatePackages.Count == 0)
                    {
                        wtp.QueueUserWorkItem(a =>
                            {
                                // Clear all alternate packages
                                this.streamedAppCom.AlternatePackages = null;
                            }
                        );
                    }
                    else
                    {
                        wtp.QueueUserWorkItem(a =>
                            {
                                WaitableThreadPool wait = new WaitableThreadPool();
                                // A fresh collection replaces the server's alternate packages as a
                                // whole. Packages removed in the UI therefore disappear from the
                                // server.
                                MetaFrameAppPackages comPackages = AppCmo.Farm.ComFactory.CreateAlternatePackages(ComMgr);
                                foreach (CustomTypes.AlternatePackage alternatePackage in AppData.AlternatePackages)
                                {
                                    wait.QueueUserWorkItem((state) =>
                                    {
                                        CustomTypes.AlternatePackage conversionPackage = (CustomTypes.AlternatePackage)state;
                                        IMetaFrameAppPackage newPackage = AppCmo.Farm.ComFactory.CreateAlternatePackage(ComMgr);
                                        // A package that the factory fails to create is skipped,
                                        // and the others are still added.
                                        if (newPackage != null)
                                        {
                                            // IP addresses are passed to COM as strings.
                                            // CopyFromCom parses them back with IPAddress.Parse.
                                            newPackage.StartIP = conversionPackage.IPRange.Start.ToString();
                                            newPackage.EndIP = conversionPackage.IPRange.End.ToString();
                                            newPackage.PackageLocation = conversionPackage.AltPackage;
                                            comPackages.AddAppPackage(newPackage);
                                        }
                                    }
                                        , alternatePackage);
                                }
                                // The collection is assigned only after all queued packages have
                                // been added to it.
                                wait.Wait();
                                this.streamedAppCom.AlternatePackages = comPackages;
                            }
                            );
                    }
                }

                // The key is recorded once the work has been queued, not once it has finished. A
                // later call returns at once even while these items are still pending.
                ComConverter.CommonOpsPerformed.Add(copyToKey);
            }

            /// <summary>
            /// Copies from com.
            /// Called by public CopyFromCom method, which is called by the AppCmo.CopyFromCom method.
            /// </summary>
            public override void CopyFromCom()
            {
                // FTA data is read on every call, before the shared-ops guard. Only the streamed
                // fields below are limited to one read per ComConverter.
                ftaConverter.CopyFromCom();

                // This makes the streamed fields and alternate packages load only once per
                // ComConverter.
                if (ComConverter.CommonOpsPerformed.Contains(copyFromKey))
                {
                    return;
                }

                AppData.StreamedPackageAddress = StreamedAppCom.DefaultPackageLocation;
                AppData.StreamedPackageApplication = new CustomTypes.PackagedApp(AppData.CtxIcon, StreamedAppCom.DefaultPackageLocation, streamedAppCom.PackageProgramName);
                // Marking the package application as SameAsRegistry after loading keeps the
                // CopyToCom check, which needs ValueExplicitlyChanged, from writing the loaded
                // value back.
                AppData.StreamedPackageApplicationDirtyState = DirtyableState.SameAsRegistry;
                AppData.StreamedPackageArguments = StreamedAppCom.PackageProgramArguments;
                // The streamedAppCom field is read directly here. The StreamedAppCom accesses
                // above have already initialized it.
                ComAppPackageCollection comPackages = this.AppCmo.Farm.ComFactory.GetAlternatePackages(ComMgr, this.streamedAppCom);
                // If the farm returns no collection, the existing AlternatePackages are left
                // untouched rather than cleared.
                if (comPackages != null)
                {
                    AppData.AlternatePackages.Clear();
                    foreach (IMetaFrameAppPackage package in comPackages)
                    {
                        try
                        {
                            CustomTypes.AlternatePackage altPackage = new Obrotro.CMI.PSE.Cmo.App.CustomTypes.AlternatePackage(new Pse.Core.Classes.IPRange(IPAddress.Parse(package.StartIP), IPAddress.Parse(package.EndIP)), package.PackageLocation);
                            AppData.AlternatePackages.Add(altPackage);
                        }
                        catch (FormatException ex) // Bad IP format is the only thing we expect to see
                        {
                            // A package whose start or end IP cannot be parsed is logged and
                            // dropped. The remaining packages are still loaded.
                            Services.Exception.DumpException(ex);
                        }
                    }
                    // Clearing the dirty flag after the reload keeps the list just read from the
                    // farm from being written back on the next CopyToCom.
                    AppData.AlternatePackages.IsDirty = false;
                }

                ComConverter.CommonOpsPerformed.Add(copyFromKey);
            }

            /// <summary>
            /// Gets the type of the MF object.
            /// </summary>
            /// <value>The type of the MF object.</value>
            public override MetaFrameObjectType MFObjectType
            {
                get
                {
                    return MetaFrameObjectType.WinStreamedApp;
                }
            }

            /// <summary>
            /// Gets the type of the MF com object application protocol.
            /// </summary>
            /// <value>The type of the MF com object application protocol.</value>
            public override MetaFrameAppProtocol MFAppProtocol
            {
                get
                {
                    throw new NotImplementedException("Override this property, or do not call it.");
                }
            }
            #endregion
        }
        #endregion

        #region Memento class
        /// <summary>
        /// Memento for AppCmo.
        /// </summary>
        private class AppCmoMemento : IMemento
        {
            public AppCmoBaseState State;
            public IMemento BaseMemento;

            public static AppCmoMemento CreateInstance(AppCmoBaseState state, IMemento baseMemento)
            {
                return new AppCmoMemento()
                {
                    State = AppCmoBaseState.CreateInstance(state),
                    BaseMemento = baseMemento
                };
            }

            /// <summary>
            /// The private constructor means instances come only from CreateInstance.
            /// </summary>
            private AppCmoMemento()
            {
            }
        }
        #endregion

        #region ComConverter class
        private partial class ComConverter : IDisposable
        {
            #region Fields
            /// <summary>
            /// List of COM TypeConverters.
            /// </summary>
            private List<ComTypeConverter> m_comTypeConverters;

            /// <summary>
            /// The ComConverter's AppCmo object.
            /// </summary>
            private AppCmo m_appCmo;

            /// <summary>
            /// the COM object that this CmoObject uses.
            /// </summary>
            private IMetaFrameApplication6 m_appCom;

            /// <summary>
            /// The ComMgr instance that handles this object.
            /// This field has no corresponding property, but rather is publicly accessed
            /// using the ComMgr property directly.
            /// </summary>
            private Obrotro.MfcomClient.ComMgr m_comMgr;

            /// <summary>
            /// The common ops performed - used by common converters:
            /// shouldn't add an item to this unless it is exclusively a subset
            /// of the operations performed by the TypeConverters that belong
            /// to this ComConverter as well.
            /// </summary>
            System.Collections.ObjectModel.Collection<string> m_commonOpsPerformed = new System.Collections.ObjectModel.Collection<string>();

            /// <summary>
            /// Lock for the FTA resource.
            /// </summary>
            System.Threading.Semaphore m_ftaLock = new System.Threading.Semaphore(1, 1);
            #endregion

            #region Constructors

            /// <summary>
            /// Private constructor to limit access to instance creation to
            /// within class factory method.
            /// </summary>
            /// <param name="appCmo">The AppCmo instance.</param>
            /// <param name="appCom">The com object.</param>
            /// <param name="comTypeConverters">The com type converters.</param>
            /// <param name="comMgr">The COM mgr.</param>
            private ComConverter(AppCmo appCmo, IMetaFrameApplication6 appCom, List<ComTypeConverter> comTypeConverters,
                Obrotro.MfcomClient.ComMgr comMgr)
            {
                this.m_appCmo = appCmo;
                this.m_appCom = appCom;
                this.m_comTypeConverters = comTypeConverters;
                this.m_comMgr = comMgr;
            }
            #endregion
        }
        #endregion

    }
}
