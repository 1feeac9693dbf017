/*
 * Lets an administrator connect to a selected session. The task prompts for credentials, then
 * passes the server uid, the local and target session ids, the user name, the client name and the
 * password to the farm's COM factory. The prompt repeats only when that call fails with the
 * bad-password code. Task objects are cached one per CMO type in a static dictionary, and the task
 * runs on the UI thread.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.CommonUI.Dialogs.CredUI;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Interfaces;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CpsSdk;
using Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Cmo.Session.Task
{
    /// <summary>
    /// Admin connect to session task
    /// </summary>
    public class ConnectTask : BasicTaskBase
    {
        /// <summary>
        /// The hex value has its high bit set, so unchecked is needed to store it as a negative int
        /// that compares directly with COMException.ErrorCode.
        /// </summary>
        private const int ErrorBadPassword = unchecked((int) 0x80080002);

        /// <summary>
        /// Keyed by CMO type object; entries are added on first request and never removed.
        /// </summary>
        private static Dictionary<CmoTypeBase, ConnectTask> s_instances = new Dictionary<CmoTypeBase, ConnectTask>();

        private ConnectTask()
            : base(
                IsMultiSelectable.No,
                IsACommonTask.Yes,
                "$SessionConnectTaskName",
                "$SessionConnectTaskDesc",
                string.Empty)
        {
            PauseEventQueue = false;
            // ExecuteTask shows modal dialogs owned by the main window.
            InvokeOnUIThread = true;
        }

        /// <summary>
        /// Overridden to do the connection
        /// </summary>
        protected override void ExecuteTask(ActivateContext context)
        {
            // The task is not multi-selectable, so only the first selected CMO is used.
            SessionCmo cmo = (SessionCmo) context.Cmos[0];
            Obrotro.CpsSdk.Server cpsServer = cmo.CpsServer;
            // When the session has no CpsServer, the value 0 is passed as the server uid.
            long serverUid = cpsServer == null ? 0 : cpsServer.Uid;

            using (ICredentialDialog credDialog = CredentialDialogFactory.CreateInstance(cmo.Server))
            {
                credDialog.UserName = cmo.User;
                credDialog.EnablePersistableCredential = false;
                // The dialog is shown on every connect and the credentials are not persisted, so
                // the password is asked for each time.
                credDialog.AlwaysShow = true;

                bool showDialog = true;
                while (showDialog)
                {
                    // Cleared at the start of each pass; only the bad-password branch sets it
                    // again, so Cancel, success or any other error ends the loop.
                    showDialog = false;

                    if (credDialog.ShowDialog(context.CMIExtension.MainWindow) == DialogResult.OK)
                    {
                        try
                        {
                            cmo.Farm.ComFactory.ConnectToSession(
                                serverUid,
                                LocalServerInfo.Instance.SessionId,
                                cmo.SessionId,
                                credDialog.UserName,
                                cmo.ClientName,
                                credDialog.Password);
                            credDialog.ConfirmCredential(true);
                        }
                        catch (COMException exc)
                        {
                            // password wrong, prompt again
                            if (exc.ErrorCode == ErrorBadPassword)
                            {
                                Services.Message.ShowError(context.CMIExtension,
                                                  "$Bad_Password",
                                                  "$Bad_Password");
                                showDialog = true;
                                // The credentials are marked as rejected before the loop shows the
                                // dialog again.
                                credDialog.ConfirmCredential(false);
                            }
                            else
                            {
                                // Any other COM error propagates to the caller with its original
                                // stack trace.
                                throw;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Provides access to a single instance per CMO type (i.e. task implementations are not cached per CMO instance).
        /// </summary>
        /// <param name="cmo">The CMO type for which to obtain a task instance.</param>
        /// <returns>Returns a task instance for the given CMO type.</returns>
        public static ConnectTask Instance(CmoTypeBase cmo)
        {
            // The first call for a type creates the task; later calls return that same object.
            if (!s_instances.ContainsKey(cmo))
            {
                s_instances[cmo] = new ConnectTask();
            }

            return s_instances[cmo];
        }
    }
}
