/*
 * Adds a server task that opens a plain ICA desktop session to the selected server. The task
 * object is a lazily created singleton. Its constructor registers the task's resource keys and
 * menu placement and asks for execution on the UI thread. ExecuteTask then shows an options dialog
 * and, only on OK, passes the chosen size, colour depths and encryption level to
 * IcaClientLauncher.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.CommonUI.Dialogs;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.Server.Dialog;


namespace Obrotro.CMI.PSE.Cmo.Server.Task
{
    public class LaunchIcaDesktopTask : BasicTaskBase
    {
        /// <summary>
        /// Holds the single instance, which is created on the first read of Instance and reused
        /// afterwards.
        /// </summary>
        static private LaunchIcaDesktopTask s_instance;

        #region Constructors

        private LaunchIcaDesktopTask()
            : base(
                IsMultiSelectable.No,
                IsACommonTask.No,
                PSESubsystem.CMI_PSE_SERVER,
                "$LaunchIcaDesktopTaskName",
                "$LaunchIcaDesktopTaskDesc",
                string.Empty)
        {
            MenuLocationLocalisedName = ResString.Get(PSESubsystem.CMI_PSE_SERVER, "$ConnectToServerMenu");
            InvokeOnUIThread = true;
        }

        #endregion Constructors

        #region Properties

        static public LaunchIcaDesktopTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new LaunchIcaDesktopTask();
                }
                return s_instance;
            }
        }

        #endregion Properties

        #region ExecuteTask
        /// <summary>
        /// Only ServerException is caught, logged and reported as server unavailable; any other
        /// exception leaves this method. Cancelling the dialog does nothing. Only context.Cmos[0]
        /// is used because the task is registered as not multi-selectable. The published-desktop
        /// task passes an InitialProgram string as the third launcher argument, while this one
        /// passes null.
        /// </summary>
        protected override void ExecuteTask(ActivateContext context)
        {
            try
            {
                LaunchIcaDesktopDialog dialog = new LaunchIcaDesktopDialog();

                // Show dialog and prompt for additional ica options
                if (DialogResult.OK == dialog.ShowDialog(context.CMIExtension.MainWindow))
                {
                    ServerCmo thisServer = (ServerCmo)context.Cmos[0];
                    // Launch ICA client with given options
                    IcaClientLauncher.LaunchIcaClient(thisServer.CpsServer, false, null,
                    dialog.UserWidth, dialog.UserHeight, dialog.ColorDepths, dialog.EncryptionLevel);
                }
            }
            catch (Obrotro.CpsSdk.Exceptions.ServerException ex)
            {
                Core.ServiceManager.Services.Exception.DumpException(ex);
                Core.ServiceManager.Services.Message.ShowError(context.CMIExtension, PSESubsystem.CMI_PSE_SERVER, "$ErrorServerNotAvailable");
            }
        }
        #endregion ExecuteTask
    }
}
