/*
 * Shows, on a property page of the app editor, how far the installation jobs tied to an app have
 * got on each server the app is assigned to. RefreshStatus runs UpdateIMStatusWorker on a
 * BackgroundWorker behind a progress dialog. The worker seeds serverCmoStatus with one Unknown
 * entry per server binding, loads every job for the app, joins their names into jobName, and has
 * GetServerStatusesForJob replace each server's entry with a status mapped by
 * JobStatusToCmoStatus. Back on the UI thread, RefreshStatus reads the result code, sorts the
 * servers into Pending, Failed, Completed and Unknown groups, fills the tree and then clears
 * serverCmoStatus. The first activation of the page runs this query, and the refresh button
 * repeats it.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using MetaFrameCOM;

using Obrotro.CMI.CmiInterface;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Common;
using Obrotro.CMI.PSE;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Core;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
using Obrotro.MfcomClient;
using Obrotro.MfcomClient.WrapperTypes;
using Obrotro.WinFormsControls.Forms;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    public class IMICAInstallationStatusPage : Obrotro.CMI.PSE.BaseClasses.ValidatingPageBase
    {
        /// <summary>
        /// Page identifier passed to the base constructor; other pages can refer to this page
        /// through it.
        /// </summary>
        public static string Id { get { return "IMICAInstallationStatus"; } }
        #region Class Data Members
        /// <summary>
        /// Names of all jobs found for the app, joined with ";" by the worker, or null when no job
        /// was found; RefreshStatus copies it into the read-only text box.
        /// </summary>
        private string jobName;
        /// <summary>
        /// Worker to get the IM job status of the app on the server in a background thread
        /// </summary>
        private BackgroundWorker worker;
        
        #endregion

        /// <summary>
        /// Key == server Uid, value = ServerCmoStatus
        /// </summary>
        private Dictionary<long, ServerCmoStatus> serverCmoStatus = new Dictionary<long, ServerCmoStatus>();

        #region Constructor
        /// <summary>
        /// InitializeComponent must run first, because it creates jobNameTB before its MaxLength is
        /// set from the app's limit for job names.
        /// </summary>
        public IMICAInstallationStatusPage() : base(Id)
        {
            InitializeComponent();
            jobNameTB.MaxLength = AppCmo.MaxJobNameLength;
        }
        #endregion

        #region ValidatingPageBase Methods

        /// <summary>
        /// The page is included only when the installation feature is licensed for the data model
        /// and the app's types contain the web-install client type. The cast assumes the editor
        /// always passes an AppDataModel; any other model would throw here.
        /// </summary>
        public override bool CanIncludePage(IDataModel dataModel)
        {
            AppDataModel appDataModel = (AppDataModel)dataModel;
            return LicensableFeature.InstallationManager.IsSupportedOn(dataModel) && appDataModel.AppTypes.Contains(AppProtocolTypes.WEBINSTALL_CLIENT);
        }

        public override string DynamicParentId
        {
            get
            {
                // a. if fewer than 2 types are assigned to the app.
                // -- Category page
                // b. otherwise.
                // -- Server Access category (HDX Web) page.
                if (AppDataModel.AppTypes.Count < 2)
                {
                    return BasicCategoryPage.Id;
                }
                else
                {
                    return BasicServerAccessCategoryPage.Id;
                }
            }
        }

        /// <summary>
        /// The status is queried only on the first activation, so moving between pages does not
        /// start a new COM query each time; later updates come only from the refresh button.
        /// </summary>
        public override void PageActivate(EditorNavigation navigation)
        {
            if(firstTime)
            {
                RefreshStatus();
                firstTime = false;
            }
            base.PageActivate (navigation);
        }
        bool firstTime = true;
        #endregion

        #region Event Handlers
        /// <summary>
        /// Setting the selected image to the node's own image keeps its icon unchanged when it is
        /// selected, instead of showing the tree's default selected image.
        /// </summary>
        private void progressTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (progressTreeView != null && progressTreeView.SelectedNode != null)
            {
                progressTreeView.SelectedNode.SelectedImageIndex = progressTreeView.SelectedNode.ImageIndex;
            }
        }

        private void refreshButton_Click (object sender, System.EventArgs e)
		{
			RefreshStatus ();
		}

        #endregion

        #region Private methods

		/// <summary>
		/// Clears the tree, then runs the worker under a progress dialog and waits for its result.
		/// The field worker is disposed when the using block ends, so it is valid only during this
		/// call. An exception while launching is reported to the user and ends the refresh, leaving
		/// the tree empty. A cancelled run also returns and leaves the tree empty.
		/// </summary>
		private void RefreshStatus()
		{
            Cursor.Current = Cursors.WaitCursor;
            progressTreeView.Nodes.Clear();
            LaunchProgressResult progressResult;
            // Use a background thread to query the job status, thus won't block the UI.
            using (worker = new BackgroundWorker())
            {
                try
                {
                    worker.DoWork += new DoWorkEventHandler(UpdateIMStatusWorker);
                    worker.WorkerSupportsCancellation = true;

                    // Launch the progress worker and show a progress dialog.
                    progressResult = ProgressWorkerLauncher.LaunchProgressWorker(worker, 
                        null,
                        ServiceManager.Services.ResString.Get(PSESubsystem.AppStr, "$GettingIMStatusText"),
                        ServiceManager.Services.ResString.Get(PSESubsystem.AppStr, "$GettingIMStatusTitle"),
                        PopupHandlerFactory.CreateInstance(this));
                }
                catch (System.Exception ex)
                {
                    ServiceManager.Services.Exception.DisplayExceptionError(this, ex, ServiceManager.Services.ResString.Get(PSESubsystem.AppStr, "$ErrorReadingIMStatusText"), ServiceManager.Services.ResString.Get(PSESubsystem.AppStr, "$ErrorReadingIMStatusTitle"));
                    return;
                }
            }

            // See if the background thread is canceled for some reasons.
            if (progressResult.Status == LaunchCompletionStatus.Canceled)
            {
                return;
            }

            // At this point, the worker has completed successfully, get the Im job and status.
            GetJobStatusResult result = (GetJobStatusResult)progressResult.Result;
            // 0: Success, 1: Failed, 2: Job not found.
            switch(result)
            {
                case GetJobStatusResult.JobNotFound:
                    ServiceManager.Services.Message.ShowError (this, PSESubsystem.AppStr, "$IMJobNotFound", "$ErrorReadingIMStatusTitle");
                    break;

                case GetJobStatusResult.Fail:
                    ServiceManager.Services.Message.ShowError (this, PSESubsystem.AppStr, "$ErrorReadingIMStatusText", "$ErrorReadingIMStatusTitle");
                    break;

                default:
                    // Only a Success result reaches this branch, so jobName holds at least one
                    // name here; the null check still guards against an empty text box value.
                    jobNameTB.Text = jobName == null ? "" : jobName;

                    // The total count is taken before the dictionary is cleared below, and each
                    // group's header shows its size out of this total, e.g. 2 pending out of 5
                    // servers.
                    int serverNumber = serverCmoStatus.Count;
                    if (serverNumber != 0)
                    {
                        // pending
                        List<string> stateIMJobInProgress = new List<string>();

                        // failed
                        List<string> stateIMJobFailed = new List<string>();

                        // succeeded
                        List<string> stateIMJobSuccess = new List<string>();

                        // unknown
                        List<string> stateIMJobUnknown = new List<string>();

                        // dummy image, just for load all the 4 group of images and give it an index.
                        int imageIndex = 0;
                        foreach (ServerCmoStatus status in serverCmoStatus.Values)
                        {
                            // Only the first server's icon is fetched. imageIndex then points at
                            // the last image in statusIconList, and every server child node in all
                            // four groups uses that image.
                            if (imageIndex == 0)
                            {
                                statusIconList.Images.Add(GetIconForServer(status.Server));
                                imageIndex = statusIconList.Images.Count - 1;
                            }
                            switch (status.Status)
                            {
                                case JobServerStatus.Fail:
                                    stateIMJobFailed.Add(status.ServerName);
                                    break;
                                case JobServerStatus.Pending:
                                    stateIMJobInProgress.Add(status.ServerName);
                                    break;
                                case JobServerStatus.Success:
                                    stateIMJobSuccess.Add(status.ServerName);
                                    break;
                                default:
                                    stateIMJobUnknown.Add(status.ServerName);
                                    break;
                            }
                        }

                        // The dictionary has been fully copied into the four name lists, so it is
                        // emptied here; the next worker run seeds it again from the server
                        // bindings.
                        serverCmoStatus.Clear();

                        // Coming message strings <X> out of <Y Y Y Y>

                        TreeNode pendingNode = progressTreeView.Nodes.Add("Pending", ServiceManager.Services.ResString.Get(PSESubsystem.AppStr, "$IMInstallPending", new object[] { stateIMJobInProgress.Count, serverNumber }), 0);
                        // Pending, Failed and Completed headers are added even when their count is
                        // zero. Each group's names are sorted so servers appear in alphabetical
                        // order.
                        if (stateIMJobInProgress.Count > 0)
                        {
                            stateIMJobInProgress.Sort();
                            foreach (string serverName in stateIMJobInProgress)
                            {
                                pendingNode.Nodes.Add(new TreeNode(serverName, imageIndex, imageIndex));
                            }
                        }
                        TreeNode failedNode = progressTreeView.Nodes.Add("Failed", ServiceManager.Services.ResString.Get(PSESubsystem.AppStr, "$IMInstallFailed", new object[] { stateIMJobFailed.Count, serverNumber }), 1);
                        if (stateIMJobFailed.Count > 0)
                        {
                            // These server names are failed to be applied, the failure can be due to:
                            // 1. when creating a new app, some servers were assigned but IM job not applied;
                            // 2. add some new servers to an existing app, the servers can not get the IM job
                            // because the job expired (done on some other servers to remove/add the app).

                            stateIMJobFailed.Sort();
                            foreach (string serverName in stateIMJobFailed)
                            {
                                failedNode.Nodes.Add(new TreeNode(serverName, imageIndex, imageIndex));
                            }
                        }
                        TreeNode successNode = progressTreeView.Nodes.Add("Completed", ServiceManager.Services.ResString.Get(PSESubsystem.AppStr, "$IMInstallCompleted", new object[] { stateIMJobSuccess.Count, serverNumber }), 2);
                        if (stateIMJobSuccess.Count > 0)
                        {
                            stateIMJobSuccess.Sort();
                            foreach (string serverName in stateIMJobSuccess)
                            {
                                successNode.Nodes.Add(new TreeNode(serverName, imageIndex, imageIndex));
                            }
                        }
                        // The Unknown group appears only when at least one assigned server had no
                        // binding in any job. In that case an extra error message is shown after
                        // the tree has been filled.
                        if (stateIMJobUnknown.Count > 0)
                        {
                            TreeNode unknownNode = progressTreeView.Nodes.Add("Unknown", ServiceManager.Services.ResString.Get(PSESubsystem.AppStr, "$IMInstallUnknown", new object[] { stateIMJobUnknown.Count, serverNumber }), 3);
                            stateIMJobUnknown.Sort();
                            foreach (string serverName in stateIMJobUnknown)
                            {
                                unknownNode.Nodes.Add(new TreeNode(serverName, imageIndex, imageIndex));
                            }
                            // Tell the user that we can not find some status for some servers.
                            ServiceManager.Services.Message.ShowError(this, PSESubsystem.AppStr, "$IMJobServerStatusNotFound", "$ErrorReadingIMStatusTitle");
                        }
                        // The wait cursor is reset only in this branch, when at least one server
                        // was found.
                        Cursor.Current = Cursors.Default;
                    }
                    break;
            }
        }
        /// <summary>
        /// Wraps the server in a transient server object so the framework can supply its small and
        /// large icons. The small icon is added to statusIconList here and also returned to the
        /// caller.
        /// </summary>
        private System.Drawing.Image GetIconForServer(Obrotro.CpsSdk.Server server)
        {
            Image iconSmall;
            Image iconLarge;
            CollectionOfICmo server_cmos = new CollectionOfICmo();
            server_cmos.Add(TransientServerCmo.Create(AppDataModel.Farm, server));
            AppDataModel.Farm.Extension.Framework.GetCmoIcons(server_cmos, out iconSmall, out iconLarge);
            statusIconList.Images.Add(iconSmall);
            return iconSmall;
        }

        /// <summary>
        /// Obtain the status of the IM job
        /// </summary>
        private void UpdateIMStatusWorker(object sender, DoWorkEventArgs e)
        {
            // Fail is the default result, so any early return on cancellation leaves Fail as the
            // outcome unless a later step overwrites it.
            e.Result = GetJobStatusResult.Fail;
            // The dictionary is rebuilt from the app's current server bindings, keyed by server
            // Uid. A server that no job binds to keeps Unknown. Duplicate Uids in the bindings
            // would make Add throw.
            serverCmoStatus.Clear();
            foreach (AppServerBinding serverBinding in AppDataModel.ServerBindings)
            {
                serverCmoStatus.Add(serverBinding.CpsServer.Uid, new ServerCmoStatus(serverBinding.CpsServer, JobServerStatus.Unknown));
            }
            if (e.Cancel)
            {
                return;
            }
            // The ComMgr owns the COM objects used for this query and is disposed when the using
            // block ends, so the job collection and bindings are used only inside it.
            using (ComMgr comMgr = new ComMgr())
            {
                ComIMJobCollection comIMJobCollection = AppDataModel.Farm.ComFactory.GetIMJobsForApp(comMgr, AppDataModel.AppUid);
                if (e.Cancel)
                {
                    return;
                }
                // Reset before the loop, so names left from a previous refresh are not carried
                // into this one.
                jobName = null;
                foreach (IMetaFrameIMJob imJob in comIMJobCollection)
                {
                    // LoadData is called before the name and bindings of the job are read.
                    imJob.LoadData();
                    if (e.Cancel)
                    {
                        return;
                    }
                    // Accumulate the job name;
                    if (jobName == null)
                    {
                        // Names are joined in enumeration order: two jobs named A and B give
                        // "A;B".
                        jobName = imJob.name;
                    }
                    else
                    {
                        jobName = jobName + ";" + imJob.name;
                    }
                    
                    // Get the status for the job on each server.
                    GetServerStatusesForJob(comMgr, AppDataModel.Farm, imJob);
                }
                // A null name here means the collection was empty, which is reported as
                // JobNotFound rather than Fail.
                if (jobName == null)
                {
                    // none job find binging to the current app.
                    e.Result = GetJobStatusResult.JobNotFound;
                    return;
                }
                e.Result = GetJobStatusResult.Success;
            }
        
        }

        /// <summary>
        /// Looks up each server binding of the job and updates the matching entry in
        /// serverCmoStatus. Bindings for servers not assigned to the app have no entry and are
        /// skipped.
        /// </summary>
        private void GetServerStatusesForJob(ComMgr comMgr, FarmCmo farm, MetaFrameCOM.IMetaFrameIMJob job)
        {
            ComIMPkgSrvBindingCollection serverPackageBindings = farm.ComFactory.GetIMPkgSrvBindings(comMgr, job);

            foreach (MetaFrameCOM.IMetaFramePkgSrvBinding binding in serverPackageBindings)
            {
                // The binding's server value is unboxed as ulong and then converted to long to
                // match the Uid key type. In an unchecked context, values above long.MaxValue
                // become negative, and they still match only if CpsServer.Uid was converted the
                // same way.
                long serverUid = (long)(ulong)binding.Server;
                ServerCmoStatus status;
                if (serverCmoStatus.TryGetValue(serverUid, out status))
                {
                    status.Status = JobStatusToCmoStatus(binding.JobStatus);
                }
            }
        }

        /// <summary>
        /// Maps a server job status to one of three groups: install complete or client-reported
        /// complete counts as success, and the identified, installing and reboot stages count as
        /// pending. Every other value, including ones not listed here, counts as a failure, so this
        /// method never returns Unknown.
        /// </summary>
        private static JobServerStatus JobStatusToCmoStatus(MetaFrameCOM.MetaFrameIMServerJobStatus status)
        {
            switch (status)
            {
                case MetaFrameIMServerJobStatus.MF_IM_INSTALL_COMPLETE:
                case MetaFrameIMServerJobStatus.MF_IM_CLIENT_REPORTED_COMPLETE:
                    return JobServerStatus.Success;

                case MetaFrameIMServerJobStatus.MF_IM_IDENTIFIED:
                case MetaFrameIMServerJobStatus.MF_IM_INSTALLING:
                case MetaFrameIMServerJobStatus.MF_IM_PENDING_REBOOT:
                case MetaFrameIMServerJobStatus.MF_IM_REBOOTING:
                case MetaFrameIMServerJobStatus.MF_IM_REBOOT_COMPLETE:
                    return JobServerStatus.Pending;

                default:
                    return JobServerStatus.Fail;
            }
        }

        /// <summary>
        /// Outcome of the worker, read back by RefreshStatus to pick which message or tree to show.
        /// </summary>
        private enum GetJobStatusResult
        {
            Success,
            Fail,

            JobNotFound
        }

        /// <summary>
        /// Per-server state shown in the tree; Unknown is set only when the dictionary is seeded
        /// and is never returned by JobStatusToCmoStatus.
        /// </summary>
        private enum JobServerStatus
        {
            Success,
            Fail,
            Pending,
            Unknown,
        }

        #endregion

        #region Properties
        /// <summary>
        /// Holds one server and its job status. Status is mutable so the worker can update an entry
        /// in place after the lookup by Uid.
        /// </summary>
        private class ServerCmoStatus
        {
            Obrotro.CpsSdk.Server server;
            JobServerStatus jobServerStatus;

            public ServerCmoStatus(Obrotro.CpsSdk.Server cpsServer, JobServerStatus status)
            {
                this.server = cpsServer;
                this.jobServerStatus = status;
            }

            public string ServerName { get { return server.Name; } }
            public Obrotro.CpsSdk.Server Server { get {return server;} }
            public JobServerStatus Status 
            { 
                get { return jobServerStatus;}
                set {jobServerStatus = value;}
            }
        }        
        /// <summary>
        /// Casts the base page's data model on each access; the page assumes it is always an
        /// AppDataModel.
        /// </summary>
        private AppDataModel AppDataModel { get { return (AppDataModel)DataModel; } }
        #endregion

        #region Designer code
        /// <summary>
        /// Disposes the designer's component container, which owns statusIconList, before the base
        /// class disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the page's controls from resources. statusIconList is loaded from a resource
        /// image stream holding the four group icons at indexes 0 to 3, which RefreshStatus relies
        /// on for the group headers. The job name box is read-only because the page only shows
        /// status.
        /// </summary>
        private void InitializeComponent ()
		{
			this.components = new System.ComponentModel.Container ();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (IMICAInstallationStatusPage));
			this.jobNameLbl = new System.Windows.Forms.Label ();
			this.jobNameTB = new System.Windows.Forms.TextBox ();
			this.progressLbl = new System.Windows.Forms.Label ();
			this.progressTreeView = new System.Windows.Forms.TreeView ();
			this.statusIconList = new System.Windows.Forms.ImageList (this.components);
			this.infoLbl = new Obrotro.WinFormsControls.Forms.TLabel ();
			this.refreshButton = new System.Windows.Forms.Button ();
			this.u_icon = new System.Windows.Forms.PictureBox ();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit ();
			((System.ComponentModel.ISupportInitialize)(this.u_icon)).BeginInit ();
			this.SuspendLayout ();
			resources.ApplyResources (this.jobNameLbl, "jobNameLbl");
			this.jobNameLbl.Name = "jobNameLbl";
			resources.ApplyResources (this.jobNameTB, "jobNameTB");
			this.jobNameTB.Name = "jobNameTB";
			this.jobNameTB.ReadOnly = true;
			resources.ApplyResources (this.progressLbl, "progressLbl");
			this.progressLbl.Name = "progressLbl";
			resources.ApplyResources (this.progressTreeView, "progressTreeView");
			this.progressTreeView.ImageList = this.statusIconList;
			this.progressTreeView.Name = "progressTreeView";
			this.progressTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler (this.progressTreeView_AfterSelect);
			this.statusIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject ("statusIconList.ImageStream")));
			this.statusIconList.TransparentColor = System.Drawing.Color.Transparent;
			this.statusIconList.Images.SetKeyName (0, "005_JobWaiting_h256_16.ico");
			this.statusIconList.Images.SetKeyName (1, "005_JobFailed_h256_16.ico");
			this.statusIconList.Images.SetKeyName (2, "005_JobCompleted_h256_16.ico");
			this.statusIconList.Images.SetKeyName (3, "005_JobsNeedsAttention_h256_16.ico");
			this.infoLbl.AccessibleName = null;
			resources.ApplyResources (this.infoLbl, "infoLbl");
			this.infoLbl.BackColor = System.Drawing.SystemColors.Control;
			// A link area of length zero means none of the label's text acts as a link.
			this.infoLbl.LinkArea = new System.Windows.Forms.LinkArea (0, 0);
			this.infoLbl.MultiLine = true;
			this.infoLbl.Name = "infoLbl";
			this.infoLbl.TruncatedToolTipText = null;
			this.infoLbl.UnTruncatedToolTipText = null;
			this.infoLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			resources.ApplyResources (this.refreshButton, "refreshButton");
			this.refreshButton.Name = "refreshButton";
			this.refreshButton.UseVisualStyleBackColor = true;
			this.refreshButton.Click += new System.EventHandler (this.refreshButton_Click);
			resources.ApplyResources (this.u_icon, "u_icon");
			this.u_icon.Name = "u_icon";
			this.u_icon.TabStop = false;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add (this.u_icon);
			this.Controls.Add (this.refreshButton);
			this.Controls.Add (this.infoLbl);
			this.Controls.Add (this.progressTreeView);
			this.Controls.Add (this.progressLbl);
			this.Controls.Add (this.jobNameTB);
			this.Controls.Add (this.jobNameLbl);
			this.Name = "IMICAInstallationStatusPage";
			resources.ApplyResources (this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit ();
			((System.ComponentModel.ISupportInitialize)(this.u_icon)).EndInit ();
			this.ResumeLayout (false);
			this.PerformLayout ();
		}

        /// <summary>
        /// Container for components that need disposal, such as statusIconList; Dispose releases
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion
        private Label jobNameLbl;
        private TextBox jobNameTB;
        private Label progressLbl;
        private TreeView progressTreeView;
        private Obrotro.WinFormsControls.Forms.TLabel infoLbl;
        private ImageList statusIconList;
		private System.Windows.Forms.Button refreshButton;
		private System.Windows.Forms.PictureBox u_icon;
    }
}
