/*
 * Runs a BackgroundWorker while pumping the calling thread's messages, and shows a modal progress
 * form only if the work is still running after two seconds. StartProgress arms a one-shot timer
 * and calls StartNoProgress, which starts the worker and loops on Sleep and DoEvents until IsBusy
 * turns false. It then returns the status and result, or rethrows a worker error wrapped in
 * TargetInvocationException. Cancel, completion and the form's Shown and FormClosing handlers
 * share the HasCanceled and HasFinished flags under lock(this), so the form is not opened after
 * the work ends or is cancelled, and it closes once the work ends. Worker must be set before
 * starting or cancelling.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Utils;
using Obrotro.WinFormsControls.Forms;
using System.Threading;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs
{
    [SuppressUTOnClassAttribute(UTTypes.GUI, "")]
    public class ProgressDialog : Form
    {
        /// <summary>
        /// eb backs the Canceled event and ec backs Finished.
        /// </summary>
        private event EventHandler eb;
        private event EventHandler ec;
        private IWin32Window m_parent;
        private ISynchronizeInvoke m_invoke;
        private string m_cancelStr = Services.ResString.GetGlobal("$Cancelling");
        private bool m_hasCanceled;
        private bool m_hasFinished;
        private LaunchCompletionStatus m_status;
        private object m_result;
        private System.Timers.Timer m_timer;
        private BackgroundWorker m_worker;
        private object m_args;
        /// <summary>
        /// Set only when ShowModal actually opens the form; CancelUI and CloseProgress act only
        /// when it is true.
        /// </summary>
        private bool m_opened;
        private System.ComponentModel.IContainer components;
        private ActivityBar activityBar;
        private TLabel descLbl;
        private System.Windows.Forms.Button cancelButton;

        public ProgressDialog()
        {
            InitializeComponent();
        }

        public bool HasCanceled
        {
            get
            {
                return m_hasCanceled;
            }

            // One-way flag: false to true is allowed, and setting true again is harmless, but true
            // to false throws.
            private set
            {
                if (m_hasCanceled && !value)
                {
                    throw new InvalidOperationException("Cannot 'un-cancel' once cancelled");
                }

                m_hasCanceled = value;
            }
        }

        public bool HasFinished
        {
            get
            {
                return m_hasFinished;
            }

            // Once finished, later true assignments return early. So when CloseProgress sets
            // HasFinished again, no second close is posted.
            set
            {
                if (m_hasFinished && !value)
                {
                    throw new InvalidOperationException("Cannot 'un-finish' once finished");
                }

                if (m_hasFinished) { return; }

                lock (this)
                {
                    m_hasFinished = value;

                    // The first true value posts CloseProgress to the form's thread when a handle
                    // exists. Without a handle, the Shown handler closes the form instead.
                    if (value && IsHandleCreated)
                    {
                        BeginInvoke(new MethodInvoker(CloseProgress));
                    }
                }
            }
        }

        public string Title
        {
            get
            {
                return Text;
            }

            set
            {
                Text = value;
            }
        }

        public string Description
        {
            get
            {
                return descLbl.UText;
            }

            set
            {
                descLbl.UText = value;
            }
        }

        public string CancelString
        {
            get
            {
                return m_cancelStr;
            }

            set
            {
                m_cancelStr = value;
            }
        }

        public BackgroundWorker Worker
        {
            get
            {
                return m_worker;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // A worker without cancellation support hides the cancel button, unbinds Esc and
                // removes the control box, leaving the user no way to cancel.
                m_worker = value;

                if (!m_worker.WorkerSupportsCancellation)
                {
                    this.cancelButton.Visible = false;
                    this.CancelButton = null;
                    this.ControlBox = false;
                }
            }
        }

        public object Args
        {
            get
            {
                return m_args;
            }

            set
            {
                m_args = value;
            }
        }

        public event EventHandler Canceled
        {
            // Synchronized on an instance accessor locks on this, the same lock the lock(this)
            // blocks use.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                eb += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                eb -= value;
            }
        }

        public event EventHandler Finished
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                ec += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                ec -= value;
            }
        }

        protected virtual void OnCanceled(EventArgs args)
        {
            if (eb != null)
            {
                eb(this, args);
            }
        }

        protected virtual void OnFinished(EventArgs args)
        {
            if (ec != null)
            {
                ec(this, args);
            }
        }

        public LaunchProgressResult StartProgress(Control parent)
        {
            // The control serves both as the dialog owner and as the invoker used to reach its
            // thread.
            return StartProgress(parent, parent);
        }

        public LaunchProgressResult StartProgress(IWin32Window parent, ISynchronizeInvoke invoke)
        {
            if (Worker == null)
            {
                throw new InvalidOperationException("Cannot start without a background worker");
            }

            m_parent = parent;
            m_invoke = invoke;

            // A one-shot 2000 ms timer. Elapsed fires on a thread-pool thread, which is why
            // TimeToShow marshals through m_invoke.
            m_timer = new System.Timers.Timer(2000.0);
            m_timer.AutoReset = false;
            m_timer.Elapsed += new System.Timers.ElapsedEventHandler(this.TimeToShow);
            m_timer.Start();

            return StartNoProgress();
        }

        public LaunchProgressResult StartNoProgress()
        {
            if (Worker == null)
            {
                throw new InvalidOperationException("Cannot start without a background worker");
            }

            // Subscribed on every start and removed again in RunWorkerCompleted.
            Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted);

            Worker.RunWorkerAsync(m_args);

            // Polls every 100 ms. DoEvents lets the UI thread run the marshalled ShowModal, whose
            // ShowDialog blocks inside that call until the form closes; the loop then continues.
            do
            {
                Thread.Sleep(100);
                Application.DoEvents();
            }
            while (Worker.IsBusy);

            // Errors are rethrown wrapped. A canceled run returns a null result.
            Exception ex = m_result as Exception;
            if (ex != null)
            {
                throw new TargetInvocationException(ex.Message, ex);
            }

            return new LaunchProgressResult(m_status, m_result);
        }

        public void Cancel()
        {
            if (Worker == null)
            {
                throw new InvalidOperationException("Worker not set");
            }

            // Without cancellation support, the only effect is stopping the timer, so the form is
            // not opened later.
            if (!Worker.WorkerSupportsCancellation)
            {
                if (m_timer != null)
                {
                    m_timer.Stop();
                }
                return;
            }

            lock (this)
            {
                // Repeated calls, such as from both the button and FormClosing, return here after
                // the first.
                if (HasCanceled)
                {
                    return;
                }

                HasCanceled = true;
            }

            if (m_timer != null)
            {
                m_timer.Stop();
            }

            // Stops the timer before it can open the form, updates the UI if a handle exists, then
            // requests cancellation and raises Canceled on the calling thread.
            if (this.IsHandleCreated)
            {
                this.BeginInvoke(new MethodInvoker(CancelUI));
            }

            Worker.CancelAsync();
            OnCanceled(EventArgs.Empty);
        }

        private void ShowModal()
        {
            lock (this)
            {
                // Checked under the lock so that a run that already finished or was cancelled
                // never opens the form; m_opened is set before ShowDialog blocks.
                if (HasFinished || HasCanceled) { return; }

                m_opened = true;
            }

            ShowDialog(m_parent);
        }

        private void CancelUI()
        {
            if (!m_opened) { return; }

            descLbl.UText = CancelString;
            cancelButton.Enabled = false;
        }

        private void CloseProgress()
        {
            // By the time this runs, HasFinished is already true, so FormClosing lets the close
            // through.
            if (m_opened)
            {
                this.Close();
            }
            
            HasFinished = true;
        }

        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (m_timer != null)
            {
                m_timer.Stop();
            }

            // HasFinished is set and Finished is raised before m_status and m_result are assigned.
            // An error takes priority over cancellation.
            Worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(RunWorkerCompleted);

            HasFinished = true;
            OnFinished(EventArgs.Empty);

            if (e.Error != null)
            {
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

        private void TimeToShow(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Called from the timer's pool thread, so it hops to the invoker's thread when
            // required.
            if (m_invoke.InvokeRequired)
            {
                m_invoke.BeginInvoke(new MethodInvoker(this.ShowModal), new object[0]);
                return;
            }

            ShowModal();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        private void ProgressDialog_Shown(object sender, EventArgs e)
        {
            // Covers work that finished between ShowModal and the form appearing.
            if (HasFinished)
            {
                CloseProgress();
            }
        }

        private void ProgressDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close by the user before the work ends becomes a cancel request, and the form
            // stays open until completion closes it.
            if (!HasFinished)
            {
                Cancel();
                e.Cancel = true;
            }
        }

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

        /// <summary>
        /// cancelButton's DialogResult makes a click try to close the form as well; FormClosing
        /// blocks that while the work is unfinished, and the second Cancel call returns early.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressDialog));
            this.activityBar = new ActivityBar();
            this.descLbl = new TLabel();
            this.cancelButton = new System.Windows.Forms.Button();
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
            this.descLbl.BackColor = System.Drawing.SystemColors.Control;
            this.descLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.descLbl.Name = "descLbl";
            this.descLbl.TruncatedToolTipText = null;
            this.descLbl.UnTruncatedToolTipText = null;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // ProgressDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.descLbl);
            this.Controls.Add(this.activityBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.ProgressDialog_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressDialog_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
