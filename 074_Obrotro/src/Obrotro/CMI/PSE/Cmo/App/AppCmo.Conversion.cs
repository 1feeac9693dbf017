/*
 * Moves an application's settings between the owning AppCmo's state object and its MFCOM
 * application object, in both directions. CreateInstance builds one ComConverter and gives it one
 * ComTypeConverter per entry in AppTypes. Each type converter handles the COM interface and fields
 * for its own protocol. CopyToCom first readies every type converter's COM objects, then queues
 * the changed (dirty) common and per-type writes on a WaitableThreadPool, saves the COM object,
 * and finally lets each type converter associate. CopyFromCom reads the COM values back into fresh
 * Dirtyable fields, and PublishNew creates a new COM application and then runs CopyToCom. AppData
 * and the COM object are shared by every converter and every queued work item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Interfaces;
using CpsSdk = Obrotro.CpsSdk;
using MfCom = MetaFrameCOM;
using Obrotro.CpsSdk.Common;
using Obrotro.MfcomClient;
using System.Collections;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.Cmo.Server;

namespace Obrotro.CMI.PSE.Cmo.App
{
    public partial class AppCmo : CmoBase, IFolderChild, ICmoInFarm, ICmo, ICbo, IHasFarm,
        IBackgroundLoader, IRefreshable, ICloneable, ICmoClipboardSupporter, ISupportEditionChecks, IValidateServersForApp
    {
        #region Overrides of the above functions with logic specific to Apps

        private partial class ComConverter : IDisposable
        {
            #region Static Factory Method

            /// <summary>
            /// The ComConverter is built before the loop and each type converter receives it, so
            /// all of them reach the same AppCmo, COM object and ComMgr. Converter order follows
            /// AppTypes; for example, [Installed, Server] yields InstalledICAComConverter then
            /// StreamToServerICAComConverter. PublishNew relies on this order because it reads the
            /// first entry. With an empty AppTypes no type converter is added.
            /// </summary>
            public static ComConverter CreateInstance(AppCmo appCmo, MfCom.IMetaFrameApplication6 appCom, ComMgr comMgr)
            {
                List<ComTypeConverter> converterList = new List<ComTypeConverter>();
                ComConverter converter = new ComConverter(appCmo, appCom, converterList, comMgr);

                for (int i = 0; i < appCmo.AppTypes.Count; i++)
                {
                    switch (appCmo.AppTypes[i])
                    {
                        case AppProtocolTypes.Content:
                            converterList.Add(new ContentComConverter(converter));
                            break;

                        case AppProtocolTypes.Desktop:
                            converterList.Add(new DesktopICAComConverter(converter));
                            break;

                        case AppProtocolTypes.Installed:
                            converterList.Add(new InstalledICAComConverter(converter));
                            break;

                        case AppProtocolTypes.PresentationServer:
                            converterList.Add(new StreamToDesktopComConverter(converter));
                            break;

                        case AppProtocolTypes.Server:
                            converterList.Add(new StreamToServerICAComConverter(converter));
                            break;

                        // Any AppTypes value outside the five handled cases aborts creation with
                        // an ArgumentException.
                        default:
                            throw new ArgumentException("Invalid cmo");
                    }
                }

                return converter;
            }
            #endregion

            #region CopyToCom Functions

            /// <summary>
            /// Thread-pool callback. The state argument is the ComTypeConverter itself, and passing
            /// false lets it keep COM objects it already holds.
            /// </summary>
            private static void PerformNonConcurrentOperation(object state)
            {
                ComTypeConverter converter = (ComTypeConverter)state;
                converter.InitializeComObjects(false);
            }

            /// <summary>
            /// Runs in three phases, each ending in wtp.Wait(). First, every type converter's COM
            /// objects are readied in parallel. Second, the writes for changed values are queued,
            /// including those of each type converter. Third, account objects built by workers are
            /// added. SaveData2 follows, and AssociateToCom runs after the save. A queued write
            /// only sees values captured when it runs, so the pool must finish before the save.
            /// </summary>
            public virtual void CopyToCom()
            {
                WaitableThreadPool wtp;

                using (IDisposable m_sect = Profiler.Section("Set properties"))
                {
                    // The COM object comes from the constructor or from PublishNew; without it
                    // nothing can be written.
                    if (null == m_appCom)
                    {
                        throw new InvalidOperationException("No App COM object");
                    }

                    // Set a flag such that PublishProperties can be called again
                    AppData.HasMFComData = true;

                    wtp = new WaitableThreadPool();

                    foreach (ComTypeConverter converter in m_comTypeConverters)
                    {
                        wtp.QueueUserWorkItem(PerformNonConcurrentOperation, converter);
                    }

                    // This wait makes sure every type converter has its COM objects before any
                    // queued write below can use them.
                    wtp.Wait();

                    // On farm builds that support 32-bit icons, the icon goes onto the application
                    // object itself. A dirty icon sends the current stream, and otherwise null is
                    // written. On older builds ContentComConverter.CopyToCom writes the icon
                    // instead.
                    if (this.AppCmo.Farm.ComServerBuildSupports32BitIconColorDepth)
                    {
                        if (AppData.LargeIconDirtyState == DirtyableState.Dirty)
                        {
                            wtp.QueueUserWorkItem(delegate(object a)
                            {
                                m_appCom.IcoFileData = this.AppCmo.CtxIcon.IconStream;
                            });
                        }
                        else
                        {
                            wtp.QueueUserWorkItem(delegate(object a)
                            {
                                m_appCom.IcoFileData = null;
                            });
                        }
                    }

                    // An offline app cannot stay anonymous here, so the connection is switched to
                    // explicit before any connection or account write below reads it.
                    if (AppData.AppConnectionVal == AppConnection.Anonymous && AppCmo.IsOffline)
                    {
                        AppData.AppConnectionVal = AppConnection.Explicit;
                    }

                    // Filled concurrently by the work items queued in the user loop, hence the
                    // lock when adding. It is drained only after the second Wait.
                    List<MfCom.IMetaFrameMyAccount2> acctObjs = new List<MfCom.IMetaFrameMyAccount2>();

                    // For explicit access with changed users, users that carry a UserId are sent
                    // as a plain id array. Every other user gets an account object built on a
                    // worker from its AA type/name and account type/name.
                    if (AppData.AppConnectionVal.Value == AppConnection.Explicit && AppData.Users.IsDirty)
                    {
                        //for explicit users, add my accts
                        List<string> l = new List<string>();

                        foreach (SimpleUser u in AppData.Users)
                        {
                            if (u.UserId != null)
                            {
                                l.Add(u.UserId);
                            }
                            else
                            {
                                // The user is passed as the work-item state rather than captured,
                                // so each item gets its own user regardless of how the loop
                                // variable is captured.
                                wtp.QueueUserWorkItem(
                                    delegate(object state)
                                    {
                                        SimpleUser user = (SimpleUser)state;
                                        MfCom.IMetaFrameMyAccount2 acctObj = AppCmo.Farm.ComFactory.CreateMyAccount(ComMgr);
                                        acctObj.AAType = user.MfAAType;
                                        acctObj.AAName = user.AAName;
                                        acctObj.AccountType = user.MfAccountType;
                                        acctObj.AccountName = user.AccountName;
                                        // List<T> is not safe for concurrent Add, and several of
                                        // these items may run at once.
                                        lock(acctObjs)
                                        {
                                            acctObjs.Add(acctObj);
                                        }
                                    }, u
                                );
                            }
                        }

                        // The id array is fixed here, on the calling thread, before the work item
                        // that uses it is queued.
                        object accts = l.ToArray();
                        wtp.QueueUserWorkItem(delegate(object a)
                        {
                            // The application's accounts become exactly the given ones.
                            AppCom.RemoveAccounts(AppCom.get_Accounts(null));
                            AppCom.AddAccounts(accts);
                        }
                        );
                    }
                    else if (AppData.AppConnectionVal.IsDirty)
                    {
                        // CMI only supports 'explicit' or 'anonymous', use explicit
                        wtp.QueueUserWorkItem(delegate(object a)
                        {
                            AppCom.ConnectionType = MfCom.MFAccountConnectionType.MFACCOUNT_TYPE_EXPLICIT;
                        }
                        );
                    }

                    // The anonymous flag carries the selected connection, whichever branch above ran.
                    if (AppData.AppConnectionVal.IsDirty)
                    {
                        // Computed on the calling thread and captured, so Anonymous gives 1 and
                        // Explicit gives 0.
                        int anonymous = AppData.AppConnectionVal.Value == AppConnection.Anonymous ? 1 : 0;
                        wtp.QueueUserWorkItem(delegate(object a)
                        {
                            AppCom.AllowAnonymousConnections = anonymous;
                        }
                        );
                    }

                    // Each type converter queues its own server bindings on the same pool.
                    foreach (ComTypeConverter converter in m_comTypeConverters)
                    {
                        converter.CopyServersToCom(wtp);
                    }

                    if (AppData.AppName.IsDirty)
                    {
                        wtp.QueueUserWorkItem(delegate(object a)
                        {
                             AppCom.AppName = AppData.AppName;
                        }
                        );
                    }

                    // An empty browser name is never sent, even when it changed.
                    if (AppData.BrowserName.IsDirty && !String.IsNullOrEmpty(AppData.BrowserName))
                    {
                        wtp.QueueUserWorkItem(delegate(object a)
                        {
                            AppCom.BrowserName2 = AppData.BrowserName;
                        }
                        );
                    }

                    // This item is always queued and checks dirtiness inside. HideDisabledApp is
                    // only written when the app is Disabled and the hide flag changed, so an
                    // enabled app leaves it untouched.
                    wtp.QueueUserWorkItem(delegate(object a)
                    {
                        if (AppData.Status.IsDirty)
                            AppCom.EnableApp = (int)(AppData.Status == AppStatus.Enabled ?
                                MfCom.MFBoolValueType.MFBOOLV_TRUE : MfCom.MFBoolValueType.MFBOOLV_FALSE);
                        if (AppData.Status == AppStatus.Disabled &&
                            AppData.HideWhenDisabled.IsDirty)
                            AppCom.HideDisabledApp = AppData.HideWhenDisabled ?
                                MfCom.MFBoolValueType.MFBOOLV_TRUE : MfCom.MFBoolValueType.MFBOOLV_FALSE;
                    }
                    );

                    if (AppData.Description.IsDirty)
                    {
                        wtp.QueueUserWorkItem(delegate(object a)
                        {
                            AppCom.Description = AppData.Description;
                        }
                        );
                    }

                    if (AppData.PnFolder.IsDirty)
                    {
                        wtp.QueueUserWorkItem(delegate(object a)
                        {
                            AppCom.PNFolder = AppData.PnFolder;
                        }
                        );
                    }

                    // The Programs-folder and start-menu-folder settings are written only while
                    // AddToStartMenu is true. When it is off they stay as they were on the COM
                    // object.
                    wtp.QueueUserWorkItem(delegate(object a)
                    {
                        if (AppData.AddToStartMenu.IsDirty)
                            AppCom.AddToClientStartMenu = AppData.AddToStartMenu ?
                                MfCom.MFBoolValueType.MFBOOLV_TRUE : MfCom.MFBoolValueType.MFBOOLV_FALSE;
                        if (AppData.AddToStartMenu)
                        {
                            if (AppData.PlaceUnderProgramsFolder.IsDirty)
                                AppCom.PlaceUnderProgramsFolder = AppData.PlaceUnderProgramsFolder ?
                                    MfCom.MFBoolValueType.MFBOOLV_TRUE : MfCom.MFBoolValueType.MFBOOLV_FALSE;
                            if (AppData.StartMenuFolder.IsDirty)
                                AppCom.StartMenuFolder = AppData.StartMenuFolder;
                        }
                    }
                    );

                    if (AppData.AddToClientDesktop.IsDirty)
                    {
                        wtp.QueueUserWorkItem(delegate(object a)
                        {
                            AppCom.AddShortcutToClientDesktop = AppData.AddToClientDesktop ?
                                MfCom.MFBoolValueType.MFBOOLV_TRUE : MfCom.MFBoolValueType.MFBOOLV_FALSE;
                        }
                        );
                    }

                    // The flag is rebuilt from all three settings whenever any one of them
                    // changed. For example, non-MSAM on, MSAM on and filter off gives
                    // AFCF_ALWAYS|AFCF_ICASESSION. Non-MSAM off, MSAM on and filter on gives
                    // AFCF_NOT_ICASESSION|AFCF_MATCH_SESSION. CopyFromCom decodes it back the same
                    // way.
                    if (AppData.AllowNonMSAMConnections.IsDirty || AppData.AllowMSAMConnections.IsDirty ||
                        AppData.FilterMSAMConnections.IsDirty)
                    {
                        MfCom.MFAccessControlFlag access;
                        if (AppData.AllowNonMSAMConnections)
                            access = MfCom.MFAccessControlFlag.AFCF_ALWAYS;
                        else
                            access = MfCom.MFAccessControlFlag.AFCF_NOT_ICASESSION;

                        if (AppData.AllowMSAMConnections)
                        {
                            if (AppData.FilterMSAMConnections)
                                access |= MfCom.MFAccessControlFlag.AFCF_MATCH_SESSION;
                            else
                                access |= MfCom.MFAccessControlFlag.AFCF_ICASESSION;
                        }

                        wtp.QueueUserWorkItem(delegate(object a)
                        {
                            AppCom.AccessConditionFlag = access;
                        }
                        );
                    }

                    // Filters are sent only when filtering is actually in effect, that is, with
                    // MSAM allowed and filtering on.
                    if (AppData.MSAMFilters.IsDirty && AppData.AllowMSAMConnections && AppData.FilterMSAMConnections)
                    {
                        wtp.QueueUserWorkItem(delegate(object a)
                        {
                            AppCom.AccessSessionConditions = ConvertToObjectArray(AppData.MSAMFilters);
                        }
                        );
                    }

                    // Type-specific writes are queued last and run alongside the common writes
                    // above.
                    foreach (ComTypeConverter converter in this.m_comTypeConverters)
                    {
                        converter.CopyToCom(wtp);
                    }

                    // After this wait every queued write has run, including the
                    // RemoveAccounts/AddAccounts item. The collected account objects below are
                    // therefore added after the old accounts were removed.
                    wtp.Wait();

                    // Account objects are gathered into one MyAccounts collection on the pool, and
                    // once the pool is done that collection is added in a single call.
                    if (acctObjs.Count > 0)
                    {
                        MfCom.IMetaFrameMyAccounts accounts = AppCmo.Farm.ComFactory.CreateMyAccounts(ComMgr);

                        foreach (MfCom.IMetaFrameMyAccount2 myAcct in acctObjs)
                        {
                            wtp.QueueUserWorkItem(delegate(object state)
                            {
                                accounts.Add((MfCom.IMetaFrameMyAccount2)state);
                            }, myAcct);
                        }

                        wtp.Wait();

                        AppCom.AddAccounts(accounts);
                    }
                }

                // The save runs after every queued write has finished, and outside the "Set
                // properties" profiler section.
                using (Profiler.Section("SaveData"))
                {
                    m_appCom.SaveData2(0);
                }

                // Association happens only after SaveData2 and reuses the same pool, which was
                // assigned inside the section above. The final Wait keeps CopyToCom from returning
                // before every association has run.
                foreach (ComTypeConverter converter in m_comTypeConverters)
                {
                    converter.AssociateToCom(wtp);
                }

                wtp.Wait();
            }
            #endregion

            #region CopyFromCom Functions

            /// <summary>
            /// Readies each type converter's COM objects, replaces the common AppData fields with
            /// new Dirtyable values read from COM, and then lets each type converter read its own
            /// fields.
            /// </summary>
            public virtual void CopyFromCom() 
            {
                foreach (ComTypeConverter converter in m_comTypeConverters)
                {
                    converter.InitializeComObjects(false);
                }

                // Any COM value other than MFBOOLV_FALSE is taken as true, here and in the reads
                // that follow.
                AppData.HideWhenDisabled = new Dirtyable<bool>(m_appCom.HideDisabledApp != MfCom.MFBoolValueType.MFBOOLV_FALSE);
                AppData.PnFolder = new Dirtyable<string>(m_appCom.PNFolder);
                AppData.AddToStartMenu = new Dirtyable<bool>(m_appCom.AddToClientStartMenu != MfCom.MFBoolValueType.MFBOOLV_FALSE);
                AppData.PlaceUnderProgramsFolder = new Dirtyable<bool>(m_appCom.PlaceUnderProgramsFolder != MfCom.MFBoolValueType.MFBOOLV_FALSE);
                AppData.StartMenuFolder = new Dirtyable<string>(m_appCom.StartMenuFolder);
                AppData.AddToClientDesktop = new Dirtyable<bool>(m_appCom.AddShortcutToClientDesktop != MfCom.MFBoolValueType.MFBOOLV_FALSE);

                // Inverse of the encoding in CopyToCom. For example, a flag containing AFCF_ALWAYS
                // and AFCF_MATCH_SESSION reads back with non-MSAM, MSAM and filtering all true,
                // because MATCH_SESSION alone also counts as MSAM allowed.
                MfCom.MFAccessControlFlag flag = m_appCom.AccessConditionFlag;
                AppData.AllowNonMSAMConnections = new Dirtyable<bool>(((int)flag & (int)MfCom.MFAccessControlFlag.AFCF_ALWAYS) != 0);
                AppData.AllowMSAMConnections = new Dirtyable<bool>(((int)flag & (int)MfCom.MFAccessControlFlag.AFCF_ICASESSION) != 0 ||
                    ((int)flag & (int)MfCom.MFAccessControlFlag.AFCF_MATCH_SESSION) != 0);
                bool filter = (((int)flag & (int)MfCom.MFAccessControlFlag.AFCF_MATCH_SESSION) != 0);
                AppData.FilterMSAMConnections = new Dirtyable<bool>(filter);

                // Filters are reloaded only when filtering is on; otherwise MSAMFilters keeps its
                // current entries.
                if (filter)
                {
                    // Each returned entry is stored through ToString, in the order COM returns
                    // them.
                    object[] filters = m_appCom.AccessSessionConditions;
                    AppData.MSAMFilters.Clear();

                    foreach (object o in filters)
                    {
                        AppData.MSAMFilters.Add(o.ToString());
                    }

                    // Not sure why this is necessary, but the above set operation dirties the state.
                    AppData.MSAMFilters.IsDirty = false;
                }

                foreach (ComTypeConverter converter in m_comTypeConverters)
                {
                    converter.CopyFromCom();
                }
            }
            #endregion

            #region Publishing Functions            

            /// <summary>
            /// Builds a new COM application of the first type converter's object type in the app's
            /// parent folder, stores it as the current COM object, and writes all settings through
            /// CopyToCom. The new COM object is returned.
            /// </summary>
            public virtual MfCom.IMetaFrameApplication6 PublishNew()
            {
                using (Profiler.Section("publish"))
                {
                    ReadOnlyCollection<MfCom.MetaFrameAppProtocol> allAppProtocols = null;

                    // For a resource object every type converter contributes its protocol. Content
                    // and Desktop converters throw from MFAppProtocol, so they cannot take part in
                    // this path. For any other object type the protocol list stays null.
                    if (m_comTypeConverters[0].MFObjectType == MfCom.MetaFrameObjectType.MFOT_RESOURCE)
                    {
                        List<MfCom.MetaFrameAppProtocol> protocols = new List<MfCom.MetaFrameAppProtocol>();
                        foreach (ComTypeConverter converter in m_comTypeConverters)
                        {
                            protocols.Add(converter.MFAppProtocol);
                        }
                        allAppProtocols = new ReadOnlyCollection<MfCom.MetaFrameAppProtocol>(protocols);
                    }

                    m_appCom = AppCmo.Farm.ComFactory.CreateNewAppCom(m_comTypeConverters[0].MFObjectType, allAppProtocols, AppData.ParentFolder.FolderDN, ComMgr);

                    CopyToCom();
                }
                return m_appCom;
            }
            #endregion

            #region Internal FTA Objects

            public Obrotro.MfcomClient.ComMgr ComMgr
            {
                get { return m_comMgr; }
            }
            /// <summary>
            /// Reads the owner's state on every access, so converters and work items always act on
            /// the AppCmo's current state object.
            /// </summary>
            private AppCmoBaseState AppData
            {
                get { return this.AppCmo.m_state; }
            }

            public AppCmo AppCmo
            {
                get { return m_appCmo; }
            }

            public MetaFrameCOM.IMetaFrameApplication6 AppCom
            {
                get { return m_appCom; }
            }
            #endregion

            #region Public Utility Functions

            //
            // This can be removed when we drop .Net 1.1 support
            //
            public static object[] ConvertToObjectArray(IList<string> collection)
            {
                // Copies the strings in order into a new array of the same length; an empty list
                // gives an empty array.
                object[] result = new object[collection.Count];

                for (int i = 0; i < collection.Count; i++)
                    result[i] = collection[i];

                return result;
            }
            #endregion

            #region FTA lock and dispose functionality

            public Collection<string> CommonOpsPerformed
            {
                get { return m_commonOpsPerformed; }
            }

            /// <summary>
            /// Blocks until the lock is free. Each call must be paired with ReleaseFTALock, and
            /// neither may be used after Dispose has cleared the lock field.
            /// </summary>
            public void AcquireFTALock()
            {
                m_ftaLock.WaitOne();
            }

            public void ReleaseFTALock()
            {
                m_ftaLock.Release();
            }

            /// <summary>
            /// Clearing the field after disposing makes a second Dispose call a no-op.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (null != m_ftaLock)
                    {
                        m_ftaLock.Dispose();
                        m_ftaLock = null;
                    }
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            #endregion
        }

        /// <summary>
        /// Handles the content address and, on farm builds without 32-bit icon support, the content
        /// icon. Its object type is MFOT_CONTENT.
        /// </summary>
        private class ContentComConverter : ComTypeConverter
        {
            public ContentComConverter(ComConverter converter)
                : base(converter) { }
            private MetaFrameCOM.IMetaFrameContent4 contentCom;

            /// <summary>
            /// The content interface is fetched once and kept; passing true fetches it again.
            /// </summary>
            public override void InitializeComObjects(bool refresh)
            {
                if (refresh || null == contentCom)
                {
                    contentCom = this.AppCmo.Farm.ComFactory.GetContentCom(this.ComMgr, this.AppCom);
                }
            }

            public override void CopyToCom(WaitableThreadPool wtp)
            {
                if (AppData.ContentLocation.IsDirty)
                {
                    wtp.QueueUserWorkItem(delegate(object a)
                    {
                        this.ContentCom.ContentAddress = AppData.ContentLocation;
                    });
                }

                // Complements the icon branch in ComConverter.CopyToCom. Only on builds without
                // 32-bit support is a dirty large icon converted through the resource icon service
                // and set on the content object.
                if (!this.AppCmo.Farm.ComServerBuildSupports32BitIconColorDepth && AppData.LargeIconDirtyState == DirtyableState.Dirty)
                {
                    wtp.QueueUserWorkItem(
                        delegate(object a)
                        {
                            MfCom.IMetaFrameIcon icon = AppCmo.Farm.ComFactory.CreateIcon(ComMgr);
                            icon.IconStream = Obrotro.CMI.PSE.Core.ServiceManager.Services.ResIcon.GetIconData(this.AppCmo.LargeIcon);

                            this.ContentCom.IconObject = (MfCom.MetaFrameIcon)icon;
                        }
                    );
                }
            }

            /// <summary>
            /// Content takes server bindings as an application does, so they are written as the
            /// ICA part writes them.
            /// </summary>
            public override void CopyServersToCom(WaitableThreadPool wtp)
            {
                // A fresh ICA common converter is made for each call so content server bindings go
                // through the same code as the ICA types.
                new ICACommonComConverter(ComConverter, false).CopyServersToCom(wtp);
            }

            public override void CopyFromCom()
            {
                AppData.ContentLocation = new Dirtyable<string>(this.ContentCom.ContentAddress);
            }

            #region protected properties

            public override MfCom.MetaFrameObjectType MFObjectType
            {
                get { return MfCom.MetaFrameObjectType.MFOT_CONTENT; }
            }

            public override MfCom.MetaFrameAppProtocol MFAppProtocol
            {
                // Throwing here keeps content out of the resource-publish path in PublishNew.
                get { throw new InvalidOperationException("We currently don't support Content as a protocol type"); }
            }

            protected MfCom.IMetaFrameContent4 ContentCom
            {
                // Every access makes sure the content interface exists first.
                get { InitializeComObjects(false); return contentCom; }
            }
            #endregion
        }

        private class DesktopICAComConverter : ICACommonComConverter
        {
            /// <summary>
            /// Desktop apps reuse the ICA common handling, with false passed to the base.
            /// </summary>
            public DesktopICAComConverter(ComConverter converter) : base(converter, false) { }

            public override void CopyToCom(WaitableThreadPool wtp)
            {
                wtp.QueueUserWorkItem(
                    delegate(object a)
                    {
                        // OR-ing adds the pseudo-desktop attribute while keeping any PN attributes
                        // already set.
                        WinAppCom.PNAttributes |= MfCom.MFWinAppPNAttribute.PNFLAG_PSEUDODESKTOP;
                    }
                    );

                base.CopyToCom(wtp);
            }

            public override MfCom.MetaFrameAppProtocol MFAppProtocol
            {
                get { throw new NotImplementedException("MFAppProtocol not supported for Desktop apps."); }
            }
        }

        private class InstalledICAComConverter : ICACommonComConverter
        {
            /// <summary>
            /// Installed apps reuse the ICA common handling, with true passed to the base, and add
            /// the command line and working directory.
            /// </summary>
            public InstalledICAComConverter(ComConverter converter) : base(converter, true) { }

            public override void CopyToCom(WaitableThreadPool wtp)
            {
                // The common ICA writes are queued before the two installed-app fields.
                base.CopyToCom(wtp);

                if (AppData.CommandLine.IsDirty)
                {
                    wtp.QueueUserWorkItem(
                        delegate(object a)
                        {
                            WinAppCom.DefaultInitProg = AppData.CommandLine;
                        }
                        );
                }

                if (AppData.WorkingDirectory.IsDirty)
                {
                    wtp.QueueUserWorkItem(
                        delegate(object a)
                        {
                            WinAppCom.DefaultWorkDir = AppData.WorkingDirectory;
                        }
                        );
                }
            }

            public override void CopyFromCom()
            {
                base.CopyFromCom();

                AppData.CommandLine = new Dirtyable<string>(WinAppCom.DefaultInitProg);
                // A command line longer than 246 characters is cut to its first 246; for example,
                // a 300-character line keeps characters 0 to 245.
                if (AppData.CommandLine.Value.Length > 246)
                {
                    AppData.CommandLine = AppData.CommandLine.Value.Substring(0, 246);
                }

                AppData.WorkingDirectory = new Dirtyable<string>(WinAppCom.DefaultWorkDir);

                // The isolation flag is read from COM only when the feature is supported for this
                // app; otherwise it is forced to false.
                if (Obrotro.CMI.PSE.Utils.LicensableFeature.ApplicationIsolation.IsSupportedOn(this.AppCmo))
                {
                    AppData.IsIsolated = new Dirtyable<bool>(AppCom.AIEIsolated != MfCom.MFBoolValueType.MFBOOLV_FALSE);
                }
                else
                {
                    //The application isolation checkbox was showing up after executing "Publish" on a non-supported type - we should never show it 
                    //if it's not a feature that we supprt.
                    AppData.IsIsolated = new Dirtyable<bool>(false);
                }
            }

            public override MfCom.MetaFrameObjectType MFObjectType
            {
                get { return MfCom.MetaFrameObjectType.MFOT_WINDOWSAPP; }
            }

            public override MfCom.MetaFrameAppProtocol MFAppProtocol
            {
                get { return MfCom.MetaFrameAppProtocol.MFSAP_WINDOWSAPP; }
            }
        }

        /// <summary>
        /// Adds the offline, caching and privilege-downgrade settings of a streamed-to-desktop app
        /// on top of the common streamed handling.
        /// </summary>
        private class StreamToDesktopComConverter : StreamedCommonComConverter
        {
            public StreamToDesktopComConverter(ComConverter converter) : base(converter) { }

            public override void CopyToCom(WaitableThreadPool wtp)
            {
                base.CopyToCom(wtp);

                wtp.QueueUserWorkItem(
                    delegate(object a)
                    {
                        if (AppData.IsOffline.IsDirty)
                        {
                            StreamedAppCom.IsOffline = AppData.IsOffline ? MfCom.MFBoolValueType.MFBOOLV_TRUE : MfCom.MFBoolValueType.MFBOOLV_FALSE;
                        }

                        // The caching option only matters for offline apps, so it is written only
                        // while IsOffline is true.
                        if (AppData.IsOffline && AppData.PreCacheStreamedApp.IsDirty)
                        {
                            StreamedAppCom.CachingOption = AppData.PreCacheStreamedApp ?
                                MfCom.MFStreamedAppCachingOption.MFSAP_CACHEALL : MfCom.MFStreamedAppCachingOption.MFSAP_NONE;
                        }
                    }
                );

                if (AppData.LUA.IsDirty)
                {
                    wtp.QueueUserWorkItem(
                        delegate(object a)
                        {
                            StreamedAppCom.DowngradeUserPrivileges = AppData.LUA ?
                                MfCom.MFBoolValueType.MFBOOLV_TRUE : MfCom.MFBoolValueType.MFBOOLV_FALSE;
                        }
                );
                }
            }

            public override void CopyFromCom()
            {
                base.CopyFromCom();

                AppData.IsOffline = new Dirtyable<bool>(StreamedAppCom.IsOffline != MfCom.MFBoolValueType.MFBOOLV_FALSE);

                // Caching is read only for offline apps; otherwise PreCacheStreamedApp keeps its
                // current value.
                if (AppData.IsOffline)
                {
                    AppData.PreCacheStreamedApp = new Dirtyable<bool>(StreamedAppCom.CachingOption == MfCom.MFStreamedAppCachingOption.MFSAP_CACHEALL);
                }

                AppData.LUA = new Dirtyable<bool>(StreamedAppCom.DowngradeUserPrivileges != MfCom.MFBoolValueType.MFBOOLV_FALSE);
            }

            public override MfCom.MetaFrameAppProtocol MFAppProtocol
            {
                get { return MfCom.MetaFrameAppProtocol.MFSAP_STREAMEDAPP; }
            }
        }

        /// <summary>
        /// Combines an ICA part and a streamed part, forwarding each operation to both. The
        /// protocol is MFSAP_STREAMTOSERVER, the object type comes from the streamed part, and
        /// server bindings come from the ICA part alone.
        /// </summary>
        private class StreamToServerICAComConverter : ComTypeConverter
        {
            public StreamToServerICAComConverter(ComConverter converter) : base(converter)
            {
                this.icaComConverter = new ICACommonComConverter(converter, false);
                this.streamedCommonComConverter = new StreamedCommonComConverter(converter);
            }

            public override void InitializeComObjects(bool refresh)
            {
                this.icaComConverter.InitializeComObjects(refresh);
                this.streamedCommonComConverter.InitializeComObjects(refresh);
            }

            public override MfCom.MetaFrameAppProtocol MFAppProtocol
            {
                get
                {
                    return MfCom.MetaFrameAppProtocol.MFSAP_STREAMTOSERVER;
                }
            }

            public override MfCom.MetaFrameObjectType MFObjectType
            {
                get
                {
                    return this.streamedCommonComConverter.MFObjectType;
                }
            }

            public override void CopyServersToCom(WaitableThreadPool wtp)
            {
                this.icaComConverter.CopyServersToCom(wtp);
            }

            public override void CopyToCom(WaitableThreadPool wtp)
            {
                // The ICA writes are queued before the streamed ones, and both go onto the
                // caller's pool.
                this.icaComConverter.CopyToCom(wtp);
                this.streamedCommonComConverter.CopyToCom(wtp);
            }

            public override void CopyFromCom()
            {
                this.icaComConverter.CopyFromCom();
                this.streamedCommonComConverter.CopyFromCom();
            }

            #region ICACommonComConverter
            /// <summary>
            /// Built in the constructor with false passed, and used for initialization, servers,
            /// writes and reads.
            /// </summary>
            private ICACommonComConverter icaComConverter;
            #endregion

            #region StreamedCommonComConverter
            /// <summary>
            /// Built in the constructor, and supplies the object type as well as the streamed reads
            /// and writes.
            /// </summary>
            private StreamedCommonComConverter streamedCommonComConverter;
            #endregion
        }
        #endregion
    }
}
