/*
 * Defines the actions offered on session objects. Disconnect, logoff and reset hand the selection
 * to SessionCollectionTask with their operation type, while send-message and shadow open forms and
 * act on each session themselves. Four view tasks either fill a result view with modules or
 * processes or build client-cache and information panels. Each class keeps a private static
 * dictionary, so Instance returns one shared task per CmoTypeBase key and creates it on first
 * request. Shadowing runs in Activate, which either reuses an open RDP shadow form, launches
 * cshadow.exe locally, or connects to the session's server over RDP or through IcaClientLauncher.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using MetaFrameCOM;

using Obrotro.CMI.CmiInterface;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Sessions;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.MfcomClient;
using Obrotro.MfcomClient.WrapperTypes;
using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.CommonUI.Dialogs;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using EncryptionLevel = Obrotro.CMI.PSE.Cmo.App.CustomTypes.EncryptionLevel;
using Obrotro.CMI.PSE.Cmo.Module;
using Obrotro.CMI.PSE.Cmo.Process;
using Obrotro.CMI.PSE.Cmo.Session.Task;
using Obrotro.CMI.PSE.Cmo.Session.View;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Cmo.Session.Dialogs;

namespace Obrotro.CMI.PSE.Cmo.Session
{
    //
    // Session CMO Tasks
    //

    // disconnect tasks
    public class DisconnectTask : BasicTaskBase
    {
        private DisconnectTask()
            : base(IsMultiSelectable.Yes, IsACommonTask.Yes,
                   "$SessionDisconnectTaskName", "$SessionDisconnectTaskDesc", "$ConfirmDisconnectSession")
        {
            PauseEventQueue = false;
        }

        protected override void ExecuteTask(ActivateContext context)
        {
            // The whole selection, plus the inherited failure text and title, goes to
            // SessionCollectionTask, and SessionTaskType.Disconnect selects the operation.
            SessionCollectionTask.Execute(context, SessionTaskType.Disconnect, FailureErrorText, FailureErrorTitle);
        }

        private static Dictionary<CmoTypeBase, DisconnectTask> s_instances =
            new Dictionary<CmoTypeBase, DisconnectTask>();
        /// <summary>
        /// Returns the task cached for this key and creates it only on first use. Later calls with
        /// the same key get the same object, so settings made in the constructor, such as
        /// PauseEventQueue, are shared by every caller of that key.
        /// </summary>
        public static DisconnectTask Instance(CmoTypeBase cmo)
        {
            // Check for an existing instance
            if (!s_instances.ContainsKey(cmo))
                s_instances[cmo] = new DisconnectTask();
            return s_instances[cmo];
        }

    } // DisconnectTask

    // logoff tasks
    public class LogoffTask : BasicTaskBase
    {
        private LogoffTask()
            : base(IsMultiSelectable.Yes, IsACommonTask.Yes,
                   "$SessionLogoffTaskName", "$SessionLogoffTaskDesc", "$ConfirmLogoffSession")
        {
            PauseEventQueue = false;
        }

        protected override void ExecuteTask(ActivateContext context)
        {
            // Same flow as DisconnectTask; only SessionTaskType.Logoff differs.
            SessionCollectionTask.Execute(context, SessionTaskType.Logoff, FailureErrorText, FailureErrorTitle);
        }

        private static Dictionary<CmoTypeBase, LogoffTask> s_instances =
            new Dictionary<CmoTypeBase, LogoffTask>();
        public static LogoffTask Instance(CmoTypeBase cmo)
        {
            // Check for an existing instance
            if (!s_instances.ContainsKey(cmo))
                s_instances[cmo] = new LogoffTask();
            return s_instances[cmo];
        }
    } // LogoffTask

    // reset tasks
    public class ResetTask : BasicTaskBase
    {
        private ResetTask()
            : base(IsMultiSelectable.Yes, IsACommonTask.Yes,
                   "$SessionResetTaskName", "$SessionResetTaskDesc", "$ConfirmResetSession")
        {
            PauseEventQueue = false;
        }

        protected override void ExecuteTask(ActivateContext context)
        {
            // Same flow again, with SessionTaskType.Reset selecting the operation.
            SessionCollectionTask.Execute(context, SessionTaskType.Reset, FailureErrorText, FailureErrorTitle);
        }

        private static Dictionary<CmoTypeBase, ResetTask> s_instances =
            new Dictionary<CmoTypeBase, ResetTask>();
        public static ResetTask Instance(CmoTypeBase cmo)
        {
            // Check for an existing instance
            if (!s_instances.ContainsKey(cmo))
                s_instances[cmo] = new ResetTask();
            return s_instances[cmo];
        }

    } // ResetTask

    public class SendMessageTask : BasicTaskBase
    {
        /// <summary>
        /// String.Empty stands where the other session tasks pass a confirmation key; here the user
        /// commits by pressing OK on SendMessageForm instead.
        /// </summary>
        private SendMessageTask()
            : base(IsMultiSelectable.Yes, IsACommonTask.Yes,
                   "$SessionSendMessageTaskName", "$SessionSendMessageTaskDesc", String.Empty)
        {
            InvokeOnUIThread = true;
        }

        override public bool OpensInNewWindows
        {
            get { return true; }
        }

        protected override void ExecuteTask(ActivateContext context)
        {
            Extension ext = context.CMIExtension as Extension;
            SendMessageForm msgControl = new SendMessageForm(ext);

            // Nothing is flagged or sent unless the dialog returns OK.
            if (msgControl.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The selected objects are flagged as updated before any message goes out, so they
                // stay flagged even if every send fails.
                ext.NoteCmosChanged(context.Cmos, NotificationFlags.Updated | NotificationFlags.PropertiesChanged);

                // Each session is sent to separately. A failing send is logged and counted so that
                // the remaining sessions still get the message, and one error box follows the loop
                // when the count is above zero. An empty selection sends nothing and shows no
                // error.
                uint nFailCount = 0;
                foreach (SessionCmo sessionCmo in context.Cmos)
                {
                    try
                    {
                        Obrotro.CpsSdk.Session session = sessionCmo.CpsSession;
                        // The same title and text go to every selected session with an information
                        // icon.
                        session.Cps.SendMessage(msgControl.Title, msgControl.Message, MsgBoxIconTypes.IconInformation, 0);
                    }
                    catch (Exception eEx)
                    {
                        Services.Exception.DumpException(eEx);
                        nFailCount++;
                    }
                } // foreach

                if (nFailCount > 0)
                {
                    Services.Message.ShowError(context.CMIExtension, "$TaskErrorMessage");
                }
            } // if
        }

        private static Dictionary<CmoTypeBase, SendMessageTask> s_instances =
            new Dictionary<CmoTypeBase, SendMessageTask>();
        public static SendMessageTask Instance(CmoTypeBase cmo)
        {
            // Check for an existing instance
            if (!s_instances.ContainsKey(cmo))
                s_instances[cmo] = new SendMessageTask();
            return s_instances[cmo];
        }
    } // SendMessageTask

    // shadow tasks
    public class ShadowTask : BasicTaskBase
    {
        /// <summary>
        /// Not multi-selectable, which is why Activate reads only Cmos[0].
        /// </summary>
        private ShadowTask()
            : base(IsMultiSelectable.No, IsACommonTask.Yes,
                   "$SessionShadowTaskName", "$SessionShadowTaskDesc", "")
        {
        }

        override public bool OpensInNewWindows
        {
            get { return true; }
        }

        protected override void ExecuteTask(ActivateContext context)
        {
            // Shadowing is performed by Activate.
        }

        /// <summary>
        /// Overridden so the shadow runs here in place of ExecuteTask, and every path returns null.
        /// The steps run in this order: permission check, reuse of an open RDP shadow, hotkey
        /// dialog, then a choice between a local cshadow.exe launch and a remote RDP or
        /// IcaClientLauncher connection.
        /// </summary>
        protected override ICmiTask Activate(ActivateContext context)
        {
            SessionCmo sessionCmo = (SessionCmo)context.Cmos[0];
            Core.Extension.CMIExtension CMIExtension = context.CMIExtension;

            // Check if this is an allowed state to execute a shadow command
            try
            {
                // A false result shows an error and stops the task. If the check itself throws,
                // the exception is only logged and shadowing continues as if it were allowed.
                if (!sessionCmo.CanExecuteShadowTask())
                {
                    Services.Message.ShowError(context.CMIExtension, "$SessionShadowNotAllowed");

                    return null;
                } // if can execute shadow task
            }
            catch (Exception eEx)
            {
                Services.Exception.DumpException(eEx);
            }

            try
            {
                Obrotro.CpsSdk.Session session = sessionCmo.CpsSession;
                
                // Check if we can reuse an existing shadow window
                bool bShadowReused = AttemptExistingShadowReuse(session);
                // A reused RDP window ends the task here, so the hotkey dialog is not shown a
                // second time.
                if (bShadowReused == true) return null;
                
                // Create remote control dialog
                string strCShadowArgs = BuildCShadowArguments(CMIExtension, session);
                if (strCShadowArgs == null)
                {
                    // User cancelled remote control dialog
                    return null;
                }

                // Determine protocol type
                SessionProtocolType protocol =
                    (session.Product == ProductTypes.Css) ? SessionProtocolType.SessionProtocolCsg : session.Cps.ClientInfo.Protocol;

                // If the local server is the same protocol and not on the console, perform the shadow locally by
                // launching CShadow.
                if (!IsConsole() && LocalServerInfo.Instance.ProtocolType == protocol)
                {
                    // Local launch: cshadow.exe runs on this machine, so the target server must be
                    // named, e.g. "7 /hotkeyvk:106 /hotkeymodifiers:2 /MB /SERVER:SRV1". The
                    // remote paths below leave it out because they run cshadow.exe on the
                    // session's own server.
                    strCShadowArgs = strCShadowArgs + " /SERVER:" + sessionCmo.Server;
                    LaunchCShadow(strCShadowArgs);
                }
                else
                {

                    // Determine target protocol, and launch the appropriate shadow component
                    switch (protocol)
                    {
                        case SessionProtocolType.SessionProtocolRdp:
                            ShadowRdp(sessionCmo, strCShadowArgs, session);
                            break;
                        case SessionProtocolType.SessionProtocolIca:
                            ShadowIca(sessionCmo, strCShadowArgs, session);
                            break;
                        // Protocols other than RDP and ICA launch nothing, so a Css session is
                        // shadowed only when the local branch above applied.
                        default:
                            break;
                    } // switch

                } 
            } 
            catch (Exception eEx)
            {
                // Any failure after the permission check is logged and reported with the generic
                // task error, and the task still returns null.
                Services.Exception.DumpException(eEx);
                Services.Message.ShowError(context.CMIExtension, "$TaskErrorMessage");
            }
            
            return null;
        } // Activate

        /// <summary>
        /// Only RDP shadows are looked up for reuse, keyed by server name and session id. For every
        /// other protocol this returns false.
        /// </summary>
        private static bool AttemptExistingShadowReuse(Obrotro.CpsSdk.Session session)
        {
            bool bShadowReused = false;

            SessionProtocolType protocol =
                (session.Product == ProductTypes.Css) ? SessionProtocolType.SessionProtocolCsg : session.Cps.ClientInfo.Protocol;
            if (SessionProtocolType.SessionProtocolRdp == protocol)
            {
                RDPShadowForm rdpShadow =
                    RDPShadowForm.GetShadowInProgress(session.ServerName, session.SessionId);
                if (rdpShadow != null)
                {
                    // Instead of allowing multiple shadow sessions to the same session,
                    // let's just bring the existing one to the foreground.
                    rdpShadow.BringBackIntoView();
                    bShadowReused = true;
                } // if
            } // if

            return bShadowReused;
        }

        /// <summary>
        /// Returns null when the dialog is cancelled, which Activate treats as a user cancel. On OK
        /// the string starts with the session id, formatted with the current culture; e.g. session
        /// 7 with hot key 106 and modifiers 2 gives "7 /hotkeyvk:106 /hotkeymodifiers:2 /MB".
        /// </summary>
        private static string BuildCShadowArguments(Core.Extension.CMIExtension extension, Obrotro.CpsSdk.Session session)
        {
            string strCShadowCmdLineArgs = null;

            ShadowForm controlInput = new ShadowForm((Extension)extension);
            if (controlInput.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                strCShadowCmdLineArgs = session.SessionId.ToString(CultureInfo.CurrentCulture) +
                    " /hotkeyvk:" + controlInput.HotKeyVK + " /hotkeymodifiers:" + controlInput.HotKeyModifiers + " /MB";
            } // if

            return strCShadowCmdLineArgs;
        }

        /// <summary>
        /// Maps the client's encryption text to a level by substring, checking "40", then "56",
        /// then "128", and the first hit wins. For example, "128-bit" matches only "128" and gives
        /// Encryption_128Bit, while null or unmatched text stays Encryption_Unknown.
        /// </summary>
        private static void ShadowIca(SessionCmo sessionCmo, string shadowCmdLineArgs, Obrotro.CpsSdk.Session session)
        {
            string icaEncryption = session.Cps.ClientInfo.Encryption;
            EncryptionLevel icaEncLevel = EncryptionLevel.Encryption_Unknown;
            if (icaEncryption != null)
            {
                if (icaEncryption.IndexOf("40") != -1)
                {
                    icaEncLevel = EncryptionLevel.Encryption_40Bit;
                }
                else if (icaEncryption.IndexOf("56") != -1)
                {
                    icaEncLevel = EncryptionLevel.Encryption_56Bit;
                }
                else if (icaEncryption.IndexOf("128") != -1)
                {
                    icaEncLevel = EncryptionLevel.Encryption_128Bit;
                }
            }

            Obrotro.CpsSdk.Server server = sessionCmo.CpsServer;
            // No client is launched when the session's server object is null. Otherwise
            // IcaClientLauncher targets that server with cshadow.exe and the prepared arguments as
            // the initial program.
            if (server != null)
            {
                IcaClientLauncher.LaunchIcaClient(server, true, "InitialProgram=cshadow.exe " +
                    shadowCmdLineArgs, 0, 0, ColorDepths.NotSet, icaEncLevel);
            }
        }

        /// <summary>
        /// Connects to the session's server on its configured RDP port, runs cshadow.exe there with
        /// the arguments, and sizes the form to the client's horizontal and vertical resolution.
        /// </summary>
        private static void ShadowRdp(SessionCmo sessionCmo, string shadowCmdLineArgs, Obrotro.CpsSdk.Session session)
        {
            RDPShadowForm shadowForm = new RDPShadowForm();
            shadowForm.Shadow(session.ServerName, GetRdpPort(sessionCmo.Farm.ComFactory, session.ServerName), session.SessionId,
                "cshadow.exe " + shadowCmdLineArgs, session.Cps.ClientInfo.ResHorizontal, session.Cps.ClientInfo.ResVertical);
        }

        /// <summary>
        /// Reads the port from the server's COM object. The using block disposes the ComMgr on both
        /// the normal return and the fallback return.
        /// </summary>
        private static int GetRdpPort(IComFactory comFactory, string server)
        {
            using (ComMgr comMgr = new ComMgr())
            {
                try
                {
                    IMetaFrameWinServer6 comServer = comFactory.GetWinServerCom(comMgr, server);
                    return comServer.RdpPortNumber;
                }
                catch (Exception eEx)
                {
                    Services.Exception.DumpException(eEx);

                    return 3389; // This is the default Terminal Server RDP port.
                }
            }
        } // GetRdpPort

        private static bool IsConsole()
        {
            return (LocalServerInfo.Instance.IsConsoleSession);
        } // IsConsole
        
        private static bool LaunchCShadow(string cmdLineArgs)
        {
            string cshadowPath = GetCShadowExePath();
            return IcaClientLauncher.LaunchExternalProcess(cshadowPath, cmdLineArgs, null);
        } // LaunchCShadow

        /// <summary>
        /// The directory is joined with a leading backslash, so it is expected without a trailing
        /// one.
        /// </summary>
        private static string GetCShadowExePath()
        {
            return LocalServerInfo.Instance.InstallSystemDirectory + "\\cshadow.exe";
        }

        private static Dictionary<CmoTypeBase, ShadowTask> s_instances =
            new Dictionary<CmoTypeBase, ShadowTask>();
        public static ShadowTask Instance(CmoTypeBase cmo)
        {
            // Check for an existing instance
            if (!s_instances.ContainsKey(cmo))
                s_instances[cmo] = new ShadowTask();
            return s_instances[cmo];
        }

    } // ShadowTask

    //
    // Session Custom View Tasks
    //

    // client cache view tasks
    public class ClientCacheViewTask : CustomViewTaskBase
    {
        /// <summary>
        /// Single selection; CreateCustomControl reads only Cmos[0].
        /// </summary>
        private ClientCacheViewTask()
            : base(IsMultiSelectable.No, IsACommonTask.No, "$ClientCacheTaskName", "$ClientCacheTaskDesc")
        {
        }

        protected override CustomViewBase CreateCustomControl(CustomControlContext context)
        {
            SessionCmo resultScopeSelectedItemTag = (SessionCmo)context.Cmos[0];

            try
            {
                
                // Property group 16 is loaded before the view is built. A ServerException is
                // logged and the view is still created, while any other exception propagates to
                // the caller.
                resultScopeSelectedItemTag.CpsSession.LoadPropertyGroups(16);
            }
            catch (ServerException cops)
            {
                Services.Exception.DumpException(cops);
            }

            return new ClientCacheView(resultScopeSelectedItemTag);
        }

        private static Dictionary<CmoTypeBase, ClientCacheViewTask> s_instances =
            new Dictionary<CmoTypeBase, ClientCacheViewTask>();
        public static ClientCacheViewTask Instance(CmoTypeBase cmo)
        {
            // Check for an existing instance
            if (!s_instances.ContainsKey(cmo))
                s_instances[cmo] = new ClientCacheViewTask();

            return s_instances[cmo];
        }

    } // ClientCacheViewTask

    // information view tasks
    public class InfoViewTask : CustomViewTaskBase
    {
        private InfoViewTask()
            : base(IsMultiSelectable.No, IsACommonTask.No, "$InfoTaskName", "$InfoTaskDesc")
        {
        }

        protected override CustomViewBase CreateCustomControl(CustomControlContext context)
        {
            SessionCmo resultScopeSelectedItemTag = (SessionCmo)context.Cmos[0];

            try
            {
                // Same load as the client cache view, but here a ServerException is dropped
                // without logging before InfoView is built.
                resultScopeSelectedItemTag.CpsSession.LoadPropertyGroups(16);
            }
            catch (ServerException)
            {
            }

            return new InfoView(resultScopeSelectedItemTag);
        }

        private static Dictionary<CmoTypeBase, InfoViewTask> s_instances =
            new Dictionary<CmoTypeBase, InfoViewTask>();
        public static InfoViewTask Instance(CmoTypeBase cmo)
        {
            if (!s_instances.ContainsKey(cmo))
            // Check for an existing instance
                s_instances[cmo] = new InfoViewTask();

            return s_instances[cmo];
        }
    } // InfoViewTask

    // module view tasks
    public class ModuleViewTask : ViewTaskBase
    {
        /// <summary>
        /// Multi-selectable, so CreateView gathers the modules of every queried session into one
        /// result list.
        /// </summary>
        private ModuleViewTask()
            : base(IsMultiSelectable.Yes, IsACommonTask.No, "$ModuleTaskName", "$ModuleTaskDesc")
        {
        }

        protected override SearchStatus CreateView(CreateViewContext context)
        {
            bool bFailedToGetInstalledModules = false;

            // One ComMgr is shared by all sessions and is disposed when the loop ends or when an
            // abort returns early.
            using (ComMgr comMgr = new ComMgr())
            {
                foreach (SessionCmo sessionCmo in context.QueryCmos)
                {
                    // A failure anywhere for one session is logged and flagged, and the loop moves
                    // on to the next session. Modules already added from that session stay in the
                    // view.
                    try
                    {
                        IMetaFrameSession6 session =
                            sessionCmo.Farm.ComFactory.GetSession(comMgr, sessionCmo.Server, sessionCmo.Name, sessionCmo.SessionId);

                        ComClientModuleCollection moduleCollection =
                            sessionCmo.Farm.ComFactory.GetClientModulesForSession(comMgr, session);

                        foreach (IMetaFrameClientModule2 module in moduleCollection)
                        {
                            ModuleCmo moduleCmo =
                                new ModuleCmo(sessionCmo.Farm, module);

                            // A user abort returns at once and skips the error message, even if
                            // earlier sessions failed.
                            if (context.AddMatchingCmo(moduleCmo) == SearchStatus.UserAbort)
                            return SearchStatus.UserAbort;
                        }
                    }
                    catch (Exception eEx)
                    {
                        Services.Exception.DumpException(eEx);
                        bFailedToGetInstalledModules = true;
                    }
                }
            }

            if (bFailedToGetInstalledModules == true)
                Services.Message.ShowError(context.Extension, "$TaskErrorMessage");

            // Success is returned even after failures; the user learns of them only through the
            // single error shown above.
            return SearchStatus.Success;
        }

        private static Dictionary<CmoTypeBase, ModuleViewTask> s_instances =
            new Dictionary<CmoTypeBase, ModuleViewTask>();
        public static ModuleViewTask Instance(CmoTypeBase cmo)
        {
            // Check for an existing instance
            if (!s_instances.ContainsKey(cmo))
                s_instances[cmo] = new ModuleViewTask();
            return s_instances[cmo];
        }
    } // ModuleViewTask

    // process view tasks
    public class ProcessViewTask : ViewTaskBase
    {
        private ProcessViewTask()
            : base(IsMultiSelectable.No, IsACommonTask.No, "$ProcessTaskName", "$ProcessTaskDesc")
        {
        }

        /// <summary>
        /// For each session, sums the CPU time of every process on its server, then lists the
        /// session's processes with each one's share of that total as a percentage.
        /// </summary>
        protected override SearchStatus CreateView(CreateViewContext context)
        {
            using (ComMgr comMgr = new ComMgr())
            {
                foreach (ICmo cmo in context.QueryCmos)
                {
                    // Reset for each session, because sessions in the selection can sit on
                    // different servers.
                    double fTotalCPUCyclesForServer = 0;

                    SessionCmo sessionCmo = cmo as SessionCmo;
                    IComFactory cf = sessionCmo.Farm.ComFactory;

                    // Server CPU usage
                    // Only do the system level query if the server exists in the farm still
                    if (sessionCmo.Farm.Servers[sessionCmo.Server] != null)
                    {
                        // The server-wide query runs only while the farm still lists the server.
                        // Otherwise the total stays 0 and every CPU column for that session is
                        // empty.
                        ComProcessCollection serverProcessCollection = cf.GetServerProcesses(comMgr, sessionCmo.Server);
                        foreach (IMetaFrameProcess3 process in serverProcessCollection)
                        {
                            // Abort is checked for each server process because this loop adds
                            // nothing to the view, so AddMatchingCmo cannot report a cancel here.
                            if (context.UserAborted == SearchStatus.UserAbort)
                            {
                                return SearchStatus.UserAbort;
                            }

                            fTotalCPUCyclesForServer += ProcessCmo.GetCpuTime(process, cf);
                        }
                    }

                    // Session CPU usage
                    ComProcessCollection metaframeProcessCollection = sessionCmo.Farm.ComFactory.GetSessionProcesses(comMgr, sessionCmo.Server, sessionCmo.Name, sessionCmo.SessionId);
                    foreach (IMetaFrameProcess3 process in metaframeProcessCollection)
                    {
                        // The share is rounded to two places; e.g. 50 for the process against a
                        // server total of 400 gives 5000 / 400 = 12.5. A zero total yields an
                        // empty string instead of a division.
                        double tmp = ProcessCmo.GetCpuTime(process, cf) * 100;
                        string strCPUUsage = (fTotalCPUCyclesForServer == 0) ? (string.Empty) : Math.Round((tmp / fTotalCPUCyclesForServer), 2).ToString(CultureInfo.CurrentCulture);
                        // The session's permissions are passed on to each process object built
                        // from it.
                        ProcessCmo processCmo = ProcessCmo.CreateInstance(sessionCmo.Farm, process, strCPUUsage, sessionCmo.Permissions);

                        if (context.AddMatchingCmo(processCmo) == SearchStatus.UserAbort)
                        {
                            return SearchStatus.UserAbort;
                        }
                    } // foreach
                } // foreach
            } // using comMgr

            return SearchStatus.Success;
        }

        private static Dictionary<CmoTypeBase, ProcessViewTask> s_instances =
            new Dictionary<CmoTypeBase, ProcessViewTask>();
        public static ProcessViewTask Instance(CmoTypeBase cmo)
        {
            // Check for an existing instance
            if (!s_instances.ContainsKey(cmo))
                s_instances[cmo] = new ProcessViewTask();
            return s_instances[cmo];
        }
    } // ProcessViewTask
} // Obrotro.CMI.PSE.Cmo.Session
