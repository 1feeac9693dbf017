/*
 * Sets a version value on every selected server in one task run. After SetVersionDialog returns
 * OK, each selected server whose current version differs from the chosen one gets the new value
 * and joins a ServerCollection. That collection is saved in a single call, followed by a reboot
 * warning. The task is registered as multi-selectable and, like the other server tasks, is a
 * lazily created singleton.
 */
using System;
using System.Windows.Forms;


using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Exceptions;

using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.CommonUI.Dialogs;
using Obrotro.CMI.PSE.Cmo.Server.Dialog;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.Classes;

namespace Obrotro.CMI.PSE.Cmo.Server.Task
{
    public class SetVersionTask : BasicTaskBase
    {
        static private SetVersionTask s_instance;

        #region Constructors

        private SetVersionTask()
            : base
            (
                IsMultiSelectable.Yes,
                IsACommonTask.No,
                PSESubsystem.CMI_PSE_SERVER,
                "$SetVersionTaskName",
                "$SetVersionTaskDesc",
                string.Empty
            )
        {
        }

        #endregion Constructors

        #region Properties

        static public SetVersionTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new SetVersionTask();
                }
                return s_instance;
            }
        }

        #endregion Properties

        #region ExecuteTask

        /// <summary>
        /// Every exception, not just server errors, is logged and turned into the generic task
        /// error message. Cancelling the dialog changes nothing.
        /// </summary>
        protected override void ExecuteTask(ActivateContext context)
        {
            try
            {
                SetVersionDialog dialog = new SetVersionDialog();
                if (DialogResult.OK == dialog.ShowDialog(context.CMIExtension.MainWindow))
                {
                    ServerCollection serversToUpdate = new ServerCollection();

                    foreach (ICmo item in context.Cmos)
                    {
                        // A selected item that is not a ServerCmo throws InvalidCastException
                        // here, and the catch below reports it.
                        ServerCmo server = (ServerCmo)item;
                        // The new version is assigned on the in-memory server object; nothing is
                        // persisted until Save below. For example, with three servers of which two
                        // already have the chosen version, only one is changed and saved.
                        if (server.CpsServer.ServerInfo.Version != dialog.SelectedVersion)
                        {
                            // Only set servers needing an update
                            server.CpsServer.ServerInfo.Version = dialog.SelectedVersion;
                            serversToUpdate.Add(server.CpsServer);
                        }
                    }
                    
                    // Is there any server that actually needs an update?
                    if (serversToUpdate.Count > 0)
                    {
                        // One Save call writes all changed servers. The warning appears only if at
                        // least one server changed, so choosing the version every server already
                        // has shows nothing.
                        serversToUpdate.Save();
                        Core.ServiceManager.Services.Message.ShowWarning(context.CMIExtension, PSESubsystem.CMI_PSE_SERVER, "$ServersMustBeRebootedText", "$ServersMustBeRebootedTitle");
                    }
                }
            }
            catch (System.Exception e)
            {
                Core.ServiceManager.Services.Exception.DumpException(e);
                Core.ServiceManager.Services.Message.ShowError(context.CMIExtension, "$TaskErrorMessage");
            }

        }
        #endregion ExecuteTask
    }
}
