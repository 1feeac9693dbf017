using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Threading;
using UIHelper.Properties;

namespace UIHelper
{
    /// <summary>
    /// Represents a dialog that shows a progress bar.
    /// </summary>
    public partial class ProgressDialog : Window, IDisposable
    {
        #region Instance
        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressDialog"/> class.
        /// </summary>
        public ProgressDialog()
        {
            InitializeComponent();
            // SystemIdle priority means ticks only run when the dispatcher has nothing else
            // queued, so auto-increment never delays input or layout.
            this.progressTimer = new DispatcherTimer(DispatcherPriority.SystemIdle, this.Dispatcher);
            this.progressTimer.Tick += new EventHandler(OnProgressTimer_Tick);
            this.worker = new BackgroundWorker();
            this.worker.WorkerReportsProgress = true;
            this.worker.WorkerSupportsCancellation = true;
            this.worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            this.worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressDialog"/> class.
        /// </summary>
        /// <param name="dialogText">The dialog text.</param>
        public ProgressDialog(string dialogText) : this()
        {
            this.DialogText = dialogText;
        }


        private DispatcherTimer autoCloseTimer;
        public void ShowWithTimer(int timeoutInSeconds)
        {
            this.Show();
            autoCloseTimer = new DispatcherTimer();
            // The timer is kept in a field so the tick handler can stop it; otherwise it would
            // keep firing Close on every interval.
            autoCloseTimer.Tick += AutoCloseTimer;
            // The interval is built with TimeSpan.FromSeconds, so the argument is read as
            // seconds when the timer is set up.
            autoCloseTimer.Interval = TimeSpan.FromSeconds(timeoutInSeconds);
            autoCloseTimer.Start();
        }

        private void AutoCloseTimer(object sender, EventArgs e)
        {
            // Stop first so a slow Close cannot let a second tick arrive and close again.
            autoCloseTimer.Stop();
            this.Close();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the text that is shown above the progress bar, i.e. the dialog text.
        /// </summary>
        /// <value></value>
        /// <returns>The dialog text.</returns>
        public string DialogText
        {
            get { return txtDialogMessage.Text; }
            set { txtDialogMessage.Text = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether cancelling the progress is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if cancelling is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsCancellingEnabled
        {
            get { return btnCancel.IsVisible; }
            // Collapsed removes the button from layout, and SizeToContent then shrinks the window.
            // The getter reads IsVisible, which stays false until the window is actually shown,
            // even after this is set to true.
            set { btnCancel.Visibility = value ? Visibility.Visible : System.Windows.Visibility.Collapsed; }
        }

        /// <summary>
        /// Gets a value indicating whether the worker thread was cancelled by user.
        /// </summary>
        /// <value>
        /// <c>true</c> if cancelled; otherwise, <c>false</c>.
        /// </value>
        public bool Cancelled
        {
            get { return cancelled; }
        }

        private int? autoIncrementInterval = null;

        /// <summary>
        /// Gets or sets the progress bar's autoincrementation interval in milliseconds.
        /// </summary>
        /// <value></value>
        /// <exception cref="T:System.ArgumentOutOfRangeException">value is less than 100 ms.</exception>
        public int? AutoIncrementInterval
        {
            get { return autoIncrementInterval; }
            set
            {
                // Null is accepted and turns auto-increment off; any value below 100 ms is
                // rejected.
                if (value.HasValue && value < 100 && value != null)
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                this.autoIncrementInterval = value;
            }
        }

        /// <summary>
        /// Used as the step for the auto-increment timer and as the wrap width in the tick handler.
        /// </summary>
        private int progressBarIncrement = 5;

        /// <summary>
        /// Gets or sets the increment used when updating progress. The default value is 5.
        /// </summary>
        /// <value>The progress bar increment.</value>
        public int ProgressBarIncrement
        {
            get { return progressBarIncrement; }
            set { progressBarIncrement = value; }
        }

        /// <summary>
        /// Gets the error object if the background operation failed.
        /// </summary>
        /// <value>The error.</value>
        public Exception Error
        {
            get { return error; }
        }

        /// <summary>
        /// Gets the result of the asynchronous operation.
        /// </summary>
        /// <value>The result.</value>
        public object Result
        {
            get { return result; }
        }

        /// <summary>
        /// Gets a value indicating whether the progress bar is shown.
        /// </summary>
        /// <value>
        /// <c>true</c> if the progress bar is shown; otherwise, <c>false</c>.
        /// </value>
        public bool ShowProgressBar
        {
            get { return this.progressBar.Visibility == Visibility.Visible; }
            // Hidden, unlike the Collapsed cancel button, keeps the bar's 300x20 space, so the
            // window size stays the same when the bar is hidden.
            set { this.progressBar.Visibility = value ? Visibility.Visible : System.Windows.Visibility.Hidden; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Releases all resources that are used by the current instance of <see cref="ProgressDialog"/>.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Only the disposing path releases the worker; a call with false releases nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.worker.Dispose();
            }
        }
        #endregion
    }
}
