/*
 * Lets the user choose one load evaluator and attach it to every selected server, provided all of
 * them belong to the same farm. ExecuteTask rejects a mixed-farm selection and opens a selector
 * dialog for that farm. When exactly one server is selected, the dialog preselects the evaluator
 * already attached to it. If the user confirms a nonzero choice, the selection and evaluator ID
 * are packed into AttachLEArgs and handed with a BackgroundWorker to the progress launcher.
 * SetServerLoadEvaluator then runs as DoWork and attaches the evaluator to all servers in one COM
 * call.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.MfcomClient;
using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.Cmo.Server.Dialog;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using System.Collections.Generic;

namespace Obrotro.CMI.PSE.Cmo.Server.Task
{
    /// <summary>
    /// Task that attaches a load evaluator to the selected servers.
    /// </summary>
    public class SelectLoadEvaluatorTask : BasicTaskBase
    {
        /// <summary>
        /// Created eagerly when the type initializes; the constructor is private, so this is the
        /// only instance.
        /// </summary>
        private static SelectLoadEvaluatorTask s_instance = new SelectLoadEvaluatorTask();

        private SelectLoadEvaluatorTask()
            : base(IsMultiSelectable.Yes, IsACommonTask.No, "$LoadEvaluator", "$LoadEvaluatorDesc", string.Empty)
        {
            InvokeOnUIThread = true;
            LocalizerSubsystem = PSESubsystem.User;

            // These failure keys are set once here, but ExecuteTask replaces FailureErrorText at
            // the start of every run.
            FailureErrorText = "$FailedApplyLoadEvalText";
            FailureErrorTitle = "$FailedApplyLoadEvalTitle";
        }

        #region Singleton Instance Property

        public static SelectLoadEvaluatorTask Instance
        {
            get { return s_instance; }
        }

        #endregion // Singleton Instance Property

        #region CmiInterface Overrides
        protected override void ExecuteTask(ActivateContext context)
        {
            // Resolves the global error text on each execution, overriding the key assigned in the
            // constructor.
            FailureErrorText = ResString.GetGlobal("$TaskErrorMessage");
            // The first selected server is the reference farm, so the selection must hold at least
            // one item and every item must be a ServerCmo.
            ServerCmo targetServer = (ServerCmo)context.Cmos[0];
            foreach (ServerCmo cmo in context.Cmos)
            {
                // Compares the Farm objects themselves; one server from another farm aborts the
                // task before any dialog is shown.
                if (cmo.Farm != targetServer.Farm)
                {
                    throw new TaskFailureException(PSESubsystem.Servers, "$ErrorMoveFailedMultiFarm", cmo);
                }
            }

            using (LoadEvaluatorSelectorDialog dialog = new LoadEvaluatorSelectorDialog(((ServerCmo)context.Cmos[0]).Farm, false))
            {
                /// If only one server is selected, see if this server has a 
                /// LE associated with it and select this LE in the dialog.
                if (context.Cmos.Count == 1)
                {
                    ServerCmo server = (ServerCmo)context.Cmos[0];
                    using (ComMgr comManager = new ComMgr())
                    {
                        MetaFrameCOM.IMetaFrameLoadEvaluator leAttachedToServer;
                        // The attached evaluator is looked up by server name; null means none is
                        // attached, and the dialog keeps its own default.
                        leAttachedToServer = server.Farm.ComFactory.GetAttachedLoadEvaluator(comManager, server.Name);
                        if (leAttachedToServer != null)
                        {
                            dialog.SelectedEvaluator = leAttachedToServer.ID64;
                        }
                    }
                }
                DialogResult result = dialog.ShowDialog(context.CMIExtension.MainWindow);
                // Cancel, or OK with no evaluator chosen (ID 0), ends the task without starting
                // any work.
                if (result == DialogResult.OK && dialog.SelectedEvaluator != 0)
                {
                    using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                    {
                        // Hookup the DoWork event for the background worker.
                        backgroundWorker.DoWork += new DoWorkEventHandler(this.SetServerLoadEvaluator);

                        // This will prevent the window from being destroyed for no apparent reason.
                        backgroundWorker.WorkerSupportsCancellation = false;
                        // The worker receives the whole selection collection and only the chosen
                        // evaluator's 64-bit ID, not the dialog.
                        AttachLEArgs workerArgs = new AttachLEArgs(context.Cmos, dialog.SelectedEvaluator);
                        ProgressWorkerLauncher.LaunchProgressWorker(
                                                backgroundWorker,
                                                workerArgs,
                                                ResString.Get(PSESubsystem.User, "$UpdatingServerLEsText"),
                                                ResString.Get(PSESubsystem.User, "$UpdatingServerLEsTitle"),
                                                PopupHandlerFactory.CreateInstance((Assembly.Extension)context.CMIExtension));
                    }
                }
            }//__using
        }

        /// <summary>
        /// DoWork handler run by the BackgroundWorker; any exception it throws is reported through
        /// the worker's completion rather than on the UI thread.
        /// </summary>
        private void SetServerLoadEvaluator(object sender, DoWorkEventArgs e)
        {
            AttachLEArgs workerArgs = (AttachLEArgs)e.Argument;
            
            // Get the servers IDs to send to CPS.
            List<object> serverUIDs = new List<object>();
            FarmCmo farm = null;
            // All servers share one farm, as ExecuteTask checked, so the farm is taken from the
            // first server; the COM factory comes from it.
            foreach (ICmo cmo in workerArgs.Servers)
            {
                ServerCmo server = (ServerCmo)cmo;
                if (farm == null)
                    farm = server.Farm;

                serverUIDs.Add(server.UID);
            }

            // The UIDs are boxed into an object array held in an object variable so that it can be
            // passed by ref to the variant-based COM method.
            object servers = serverUIDs.ToArray();
            using (ComMgr comManager = new ComMgr())
            {
                MetaFrameCOM.IMetaFrameLoadEvaluator leToAttach = farm.ComFactory.GetLoadEvaluator(comManager, workerArgs.LEUid);
                // A single call attaches the evaluator to every collected server UID at once.
                leToAttach.AttachToServerByVariant(0, ref servers);
            }
            e.Result = LaunchCompletionStatus.Complete;
        }
        #endregion CmiInterface Overrides

        #region Worker Arguments

        /// <summary>
        /// Immutable carrier that passes the selected servers and the evaluator ID from ExecuteTask
        /// to the worker thread.
        /// </summary>
        private class AttachLEArgs
        {
            private CollectionOfICmo m_servers;
            private long m_leUid;

            public AttachLEArgs(CollectionOfICmo servers, long leUid)
            {
                m_servers = servers;
                m_leUid = leUid;
            }

            public CollectionOfICmo Servers
            {
                get { return m_servers; }
            }

            public long LEUid
            {
                get { return m_leUid; }
            }
        }

        #endregion // Worker Arguments
    }
}
