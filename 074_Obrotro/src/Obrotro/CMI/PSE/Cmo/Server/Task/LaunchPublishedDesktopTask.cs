/*
 * Launches an ICA session into a published desktop that is bound to the selected server.
 * ExecuteTask first runs GetDesktopApps on a BackgroundWorker behind a ProgressDialog, passing the
 * ActivateContext as the worker argument. The worker returns the matching apps through
 * args.Result, which StartProgress hands back inside a LaunchProgressResult. Only when that result
 * is complete and non-empty does the user pick a desktop and options in
 * LaunchPublishedDesktopDialog; IcaClientLauncher then starts the client with the chosen app as
 * its initial program. Like the other server tasks, the task is a lazily created singleton.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.CommonUI.Dialogs;
using Obrotro.CMI.PSE.Utils;
using System.ComponentModel;
using Obrotro.CMI.PSE.Cmo.Server.Dialog;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.App;

namespace Obrotro.CMI.PSE.Cmo.Server.Task
{
    public class LaunchPublishedDesktopTask : BasicTaskBase
    {
        static private LaunchPublishedDesktopTask s_instance;

        #region Constructors

        private LaunchPublishedDesktopTask()
            : base(
                IsMultiSelectable.No,
                IsACommonTask.No,
                PSESubsystem.CMI_PSE_SERVER,
                "$LaunchPublishedDesktopTaskName",
                "$LaunchPublishedDesktopTaskDesc",
                string.Empty)
        {
            MenuLocationLocalisedName = ResString.Get(PSESubsystem.CMI_PSE_SERVER, "$ConnectToServerMenu");
            InvokeOnUIThread = true;
        }
        #endregion Constructors

        #region Properties
        static public LaunchPublishedDesktopTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new LaunchPublishedDesktopTask();
                }
                return s_instance;
            }
        }
        #endregion Properties

        #region ExecuteTask
        protected override void ExecuteTask(ActivateContext context)
        {
            LaunchProgressResult desktopAppResult;
            
            // The progress dialog is disposed at the end of this block, before any result is
            // inspected or the selection dialog appears.
            using (ProgressDialog progressDlg = new ProgressDialog())
            {
                progressDlg.Description = ResString.Get(PSESubsystem.CMI_PSE_SERVER, "$FindingPublishedDesktopsText");
                progressDlg.Title = ResString.Get(PSESubsystem.CMI_PSE_SERVER, "$FindingPublishedDesktopsTitle");

                BackgroundWorker desktopAppsWorker = new BackgroundWorker();
                // Cancellation is enabled on the worker, and GetDesktopApps polls args.Cancel once
                // per app.
                desktopAppsWorker.WorkerSupportsCancellation = true;
                desktopAppsWorker.DoWork += new DoWorkEventHandler(GetDesktopApps);
                
                progressDlg.Worker = desktopAppsWorker;
                progressDlg.Args = context;
                
                desktopAppResult = progressDlg.StartProgress(context.CMIExtension.MainWindow, context.CMIExtension.UiThreadHelper);
            }

            // A null result, or any status other than Complete, ends the task silently with no
            // message.
            if (desktopAppResult != null && desktopAppResult.Status == LaunchCompletionStatus.Complete)
            {
                ServerCmo thisServer = (ServerCmo)context.Cmos[0];
                CollectionOfICmo appResult;
                appResult = (CollectionOfICmo)desktopAppResult.Result;
                
                // No desktops are available
                if (appResult.Count == 0)
                {
                    Core.ServiceManager.Services.Message.ShowError(context.CMIExtension,PSESubsystem.CMI_PSE_SERVER,
                        "$NoPublishedDesktopsText",
                        "$NoPublishedDesktopsTitle");
                    return;
                }

                // Display application selection dialog
                try
                {
                    LaunchPublishedDesktopDialog dialog = new LaunchPublishedDesktopDialog();
                    dialog.PopulateApps(appResult);

                    if (System.Windows.Forms.DialogResult.OK == dialog.ShowDialog(context.CMIExtension.MainWindow))
                    {
                        // The selected app's BrowserName is appended to "InitialProgram=#"; for
                        // example, BrowserName Desk01 gives InitialProgram=#Desk01.
                        IcaClientLauncher.LaunchIcaClient(thisServer.CpsServer, false, "InitialProgram=#" + dialog.App.BrowserName,
                        dialog.UserWidth, dialog.UserHeight, dialog.ColorDepths, dialog.EncryptionLevel);
                    }
                }
                catch (Obrotro.CpsSdk.Exceptions.ServerException ex)
                {
                    Core.ServiceManager.Services.Exception.DumpException(ex);
                    Core.ServiceManager.Services.Message.ShowError(context.CMIExtension, PSESubsystem.CMI_PSE_SERVER, "$ErrorServerNotAvailable");
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread. It keeps each app of the server's farm whose AppTypes holds
        /// exactly one entry, equal to Desktop, and that has a binding whose ServerUid matches this
        /// server's UID. An app typed {Desktop, another} is skipped, as is a desktop bound only to
        /// other servers.
        /// </summary>
        private void GetDesktopApps(Object sender, DoWorkEventArgs args)
        {
            CollectionOfICmo foundApps = new CollectionOfICmo();
            ActivateContext context = (ActivateContext)args.Argument;
            ServerCmo thisServer = (ServerCmo)context.Cmos[0];

            // Result starts as null, so an early return on cancellation yields null instead of a
            // partial list.
            args.Result = null;

            // Search for Desktop Applications
            foreach (AppCmo app in thisServer.Farm.Apps)
            {
                // The cancel flag is checked once per app, before that app's bindings are scanned.
                if (args.Cancel)
                    return;

                if (app.AppTypes.Count == 1 && app.AppTypes[0] == Obrotro.CpsSdk.Common.AppProtocolTypes.Desktop)
                {
                    // Verify that the app is available on this server
                    foreach (Obrotro.CMI.PSE.Cmo.App.CustomTypes.AppServerBinding binding in app.ServerBindings)
                    {
                        if (binding.ServerUid == thisServer.UID)
                        {
                            foundApps.Add(app);
                            // Stops at the first matching binding, so an app with several bindings
                            // to this server is added only once.
                            break;
                        }
                    }
                }
            }

            args.Result = foundApps;
        }
        #endregion ExecuteTask
    }
}
