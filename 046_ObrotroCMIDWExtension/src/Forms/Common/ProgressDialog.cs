using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;

using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Forms.Common
{
    /// <summary>
    /// A basic progress control that is closed by the caller
    /// </summary>
    public class ProgressDialog : Form
    {
        #region Members

        private IWin32Window m_parent;
        private ISynchronizeInvoke m_invoke;

        private bool m_hasCanceled;
        private bool m_hasFinished;

        private LaunchCompletionStatus m_status;
        private Object m_result;

        private System.Timers.Timer m_timer;
        private BackgroundWorker m_worker;
        private Object m_args;
        private bool m_opened;

        private IContainer components;
        private Obrotro.WinFormsControls.Forms.ActivityBar activityBar;
        private Obrotro.WinFormsControls.Forms.TLabel descLbl;
        private Button cancelButton;

        private string m_cancelStr = LocalisedString.Load("$CommonProgressDialogCancelling");

        #endregion

        #region Constructor

        public ProgressDialog()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Determines whether the progress dialog has been cancelled
        /// </summary>
        public bool HasCanceled
        {
            get
            {
                return m_hasCanceled;
            }
            private set
            {
                if (m_hasCanceled && !value)
                {
                    throw new InvalidOperationException("Cannot 'un-cancel' once cancelled");
                }

                m_hasCanceled = value;
            }
        }

        /// <summary>
        /// Determines whether the progress dialog's work has finished
        /// </summary>
        public bool HasFinished
        {
            get
            {
                return m_hasFinished;
            }

            set
            {
                // 'un-finish'ing is not allowed
                if (m_hasFinished && !value)
                {
                    throw new InvalidOperationException("Cannot 'un-finish' once finished");
                }

                // ignore request to set finished if we are already finished
                if (m_hasFinished) return;

                // critical section
                lock (this)
                {
                    m_hasFinished = value;
                    // Only a created handle can accept BeginInvoke. Before that, the Shown handler
                    // closes the dialog instead.
                    if (value && this.IsHandleCreated)
                    {
                        BeginInvoke(new MethodInvoker(CloseProgress));
                    }
                }
            }
        }

        /// <summary>
        /// Title of the progress dialog
        /// </summary>
        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// Description of the progress dialog
        /// </summary>
        public string Description
        {
            get { return descLbl.Text; }
            set { descLbl.Text = value; }
        }

        /// <summary>
        /// String to inform user of cancellation
        /// </summary>
        public string CancelString
        {
            get { return m_cancelStr; }
            set { m_cancelStr = value; }
        }

        /// <summary>
        /// A long running process to run
        /// </summary>
        public BackgroundWorker Worker
        {
            get { return m_worker; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                m_worker = value;

                // non-cancellable worker gets displayed without cancel button
                if (!m_worker.WorkerSupportsCancellation)
                {
                    cancelButton.Visible = false;
                    CancelButton = null;
                    ControlBox = false;
                }
            }
        }

        /// <summary>
        /// Arguments to pass to the background worker
        /// </summary>
        public object Args
        {
            get { return m_args; }
            set { m_args = value; }
        }

        #endregion

        #region Events

        public event EventHandler Canceled;
        public event EventHandler Finished;

        protected virtual void OnCanceled(EventArgs args)
        {
            if (Canceled != null)
            {
                Canceled(this, args);
            }
        }

        protected virtual void OnFinished(EventArgs args)
        {
            if (Finished != null)
            {
                Finished(this, args);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Starts the operation; progress is shown after some delay
        /// </summary>
        /// <param name="parent">the parent window, also used to commnicate updates to the dialog</param>
        /// <returns>the result of the operation to the caller</returns>
        public LaunchProgressResult StartProgress(Control parent)
        {
            // The Control serves as both the owner window and the invoker used to marshal updates.
            return StartProgress(parent, parent);
        }

        /// <summary>
        /// Starts the operation; progress is shown after some delay
        /// </summary>
        /// <param name="parent">the parent window</param>
        /// <param name="invoke">an invoker that will be used to commnicate updates to the dialog</param>
        /// <returns>the result of the operation to the caller</returns>
        public LaunchProgressResult StartProgress(IWin32Window parent, ISynchronizeInvoke invoke)
        {
            if (Worker == null)
            {
                throw new InvalidOperationException("Cannot start without a background worker");
            }

            m_parent = parent;
            m_invoke = invoke;

            // launch timer
            m_timer = new System.Timers.Timer(2000);
            // Fires once, 2000 ms after start. If the work finishes or is cancelled first, the
            // timer is stopped, and ShowModal still checks the flags in case Elapsed was already
            // under way.
            m_timer.AutoReset = false;
            m_timer.Elapsed += new System.Timers.ElapsedEventHandler(TimeToShow);
            m_timer.Start();

            return StartNoProgress();
        }

        /// <summary>
        /// Starts the operation that does not show progress
        /// </summary>
        /// <returns>the result of the operation to the caller</returns>
        public LaunchProgressResult StartNoProgress()
        {
            if (Worker == null)
            {
                throw new InvalidOperationException("Cannot start without a background worker");
            }

            Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted);
            Worker.RunWorkerAsync(m_args);

            // The caller's thread stays in this loop until the worker stops, pumping messages so
            // that the timer's ShowModal, the cancel UI update and the worker's completion
            // callback can run on it. Once ShowDialog is entered from within DoEvents, this loop
            // does not resume until the dialog closes.
            do
            {
                // sleep first to give the worker a chance to get going
                Thread.Sleep(100);
                Application.DoEvents();
            }
            while (Worker.IsBusy);

            // rethrow any async exception
            Exception ex = m_result as Exception;
            // Any Exception held in m_result is thrown here, including one that a completed worker
            // returned as its result. The original is kept as the inner exception.
            if (ex != null)
            {
                throw new TargetInvocationException(ex.Message, ex);
            }

            return new LaunchProgressResult(m_status, m_result);
        }

        /// <summary>
        /// Cancels the worker
        /// </summary>
        public void Cancel()
        {
            if (Worker == null)
            {
                throw new InvalidOperationException("Worker not set");
            }

            // if not cancellable, just cleanup
            if (!Worker.WorkerSupportsCancellation)
            {
                if (m_timer != null)
                {
                    m_timer.Stop();
                }
                return;
            }

            // Only the flag is guarded, so the timer stop, the UI change, CancelAsync and the
            // Canceled event happen at most once per dialog.
            lock (this)
            {
                // ignore repeated cancels
                if (HasCanceled) return;
                HasCanceled = true;
            }

            // stop progress timer
            if (m_timer != null)
            {
                m_timer.Stop();
            }

            // mutate the ui to show cancelling
            if (IsHandleCreated)
            {
                // The UI change is posted, so it runs on the dialog's thread whichever thread
                // calls Cancel. Without a handle there is no dialog to update.
                BeginInvoke(new MethodInvoker(CancelUI));
            }

            // cancel asynchronously
            Worker.CancelAsync();
            OnCanceled(new EventArgs());
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Show the modal progress dialog if it has not already been superceded
        /// </summary>
        private void ShowModal()
        {
            // m_opened is set under the same lock that the HasFinished setter takes. A finish that
            // comes before this check skips the dialog, and one that comes after it closes the
            // opened dialog.
            lock (this)
            {
                // Show the dialog if it has not already been superceded 
                // by the job being finished or cancelled.
                if (HasFinished || HasCanceled)
                {
                    return;
                }

                m_opened = true;
            }

            ShowDialog(m_parent);
        }

        /// <summary>
        /// Update the progress UI when cancelled
        /// </summary>
        private void CancelUI()
        {
            // Don't need to explicitly change the UI if the dialog is not opened
            if (!m_opened) return;

            // set description to show cancellation requested
            descLbl.Text = CancelString;
            cancelButton.Enabled = false;
        }

        /// <summary>
        /// Close the progress dialog
        /// </summary>
        private void CloseProgress()
        {
            // closing the dialog ensures that the work is done
            if (m_opened)
            {
                // FormClosing cancels the close unless HasFinished is already true. Both callers
                // reach here only after it has been set.
                Close();
            }

            HasFinished = true;
        }


        #endregion

        #region Event handlers

        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // stop the timer for clean exit
            if (m_timer != null)
            {
                m_timer.Stop();
            }

            // Unsubscribing lets the same worker be started again without this handler running
            // twice. A new delegate for the same method and instance removes the earlier one.
            Worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(RunWorkerCompleted);

            HasFinished = true;
            OnFinished(new EventArgs());

            // cache the status and result
            if (e.Error != null)
            {
                // An error takes precedence over cancellation when deciding the status.
                m_status = LaunchCompletionStatus.Failed;
                m_result = e.Error;
            }
            else if (e.Cancelled)
            {
                m_status = LaunchCompletionStatus.Canceled;
                m_result = null;
            }
            else
            {
                m_status = LaunchCompletionStatus.Complete;
                m_result = e.Result;
            }
        }

        /// <summary>
        /// Elapsed is raised on a thread-pool thread, so showing the dialog is marshalled to the
        /// invoker's thread when it requires it.
        /// </summary>
        private void TimeToShow(object sender, System.Timers.ElapsedEventArgs e)
        {
            // if the timer elapses, the work is not yet done, so show the dialog
            if (m_invoke.InvokeRequired)
            {
                m_invoke.BeginInvoke(new MethodInvoker(ShowModal), new object[0]);
            }
            else
            {
                ShowModal();
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        /// <summary>
        /// Covers work that finished after ShowModal's check but before the handle existed, when
        /// the HasFinished setter could not post CloseProgress.
        /// </summary>
        private void ProgressDialog_Shown(object sender, EventArgs e)
        {
            // this gets called the first time the dialog appears
            // the operation might already be done, set existing status and bomb

            if (HasFinished)
            {
                CloseProgress();
            }
        }

        private void ProgressDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // if the user tries to close the window before the work is done
            // cancel the background worker and suppress closing

            if (!HasFinished)
            {
                Cancel();
                e.Cancel = true;
            }
        }

        #endregion

        #region Cleanup

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (m_timer != null)
                {
                    m_timer.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Designer

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProgressDialog));
            this.activityBar = new Obrotro.WinFormsControls.Forms.ActivityBar();
            this.descLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // activityBar
            // 
            resources.ApplyResources(this.activityBar, "activityBar");
            this.activityBar.Name = "activityBar";
            // 
            // descLbl
            // 
            this.descLbl.AccessibleName = null;
            resources.ApplyResources(this.descLbl, "descLbl");
            this.descLbl.BackColor = SystemColors.Control;
            this.descLbl.LinkArea = new LinkArea(0, 0);
            this.descLbl.Name = "descLbl";
            this.descLbl.TruncatedToolTipText = null;
            this.descLbl.UnTruncatedToolTipText = null;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // ProgressDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.descLbl);
            this.Controls.Add(this.activityBar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new EventHandler(this.ProgressDialog_Shown);
            this.FormClosing += new FormClosingEventHandler(this.ProgressDialog_FormClosing);
            this.ResumeLayout(false);
        }

        #endregion
    }

    /// <summary>
    /// Wraps the answer back from the caller as well as then completion status
    /// </summary>
    public class LaunchProgressResult
    {
        private LaunchCompletionStatus m_status;
        private Object m_result;

        public LaunchProgressResult(LaunchCompletionStatus status, Object result)
        {
            m_status = status;
            m_result = result;
        }

        public LaunchCompletionStatus Status
        {
            get { return m_status; }
        }

        public Object Result
        {
            get { return m_result; }
        }
    }

    /// <summary>
    /// Class to launch a progress worker.
    /// </summary>
    public static class ProgressWorkerLauncher
    {
        /// <summary>
        /// Launch a progress worker.
        /// </summary>
        /// <param name="progressTitle">title of progress worker</param>
        /// <exception cref="System.ComponentModel.Win32Exception"></exception>
        /// <exception cref="System.ObjectDisposedException"></exception>
        /// <exception cref="System.InvalidOperationException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.NotSupportedException"></exception>
        /// <exception cref="System.ArgumentNullException"></exception>
        public static LaunchProgressResult LaunchProgressWorker(BackgroundWorker worker, Object args, string progressText, string progressTitle, IPopupHandler popupHandler)
        {
            if (worker == null)
            {
                throw new ArgumentNullException("worker");
            }

            if (popupHandler == null)
            {
                throw new ArgumentNullException("popupHandler");
            }

            // The dialog is disposed, along with its timer, as soon as the handler returns or
            // throws.
            using (ProgressDialog progress = new ProgressDialog())
            {
                progress.Description = progressText;
                progress.Title = progressTitle;
                progress.Worker = worker;
                progress.Args = args;

                return popupHandler.StartProgress(progress);
            }
        }
    }
}
