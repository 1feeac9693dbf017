using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Threading;
using System.Windows.Threading;
using System.Globalization;
using UIHelper.Properties;

namespace UIHelper
{
    /// <summary>
    /// Represents a dialog that shows a progress bar.
    /// </summary>
    public partial class ProgressDialog
    {
        #region Fields
        #region Private
        /// <summary>
        /// stores the asynchronous operation.
        /// </summary>
        private readonly BackgroundWorker worker;

        /// <summary>
        /// stores the timer used to increment the progress bar when an auto-increment interval is set.
        /// </summary>
		readonly DispatcherTimer progressTimer;

        /// <summary>
        /// stores the culture info of the UI thread. Used to propagate UI culture to worker thread.
        /// </summary>
        private CultureInfo uiCulture;

        /// <summary>
        /// indicates whether the operation has been cancelled.
        /// </summary>
        private bool cancelled;

        /// <summary>
        /// stores the asynchronous operation's error or null.
        /// </summary>
        private Exception error;

        /// <summary>
        /// stores the result of the asynchronous operation.
        /// </summary>
        /// <remarks>
        /// It is an object because the BackgroundWorker's RunWorkerCompleted event args 
        /// provide result that way.
        /// </remarks>
        private object result;
        
        /// <summary>
        /// stores user's background work.
        /// </summary>
        private DoWorkEventHandler workerCallback;


        #endregion
        #endregion

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Set culture.
                System.Threading.Thread.CurrentThread.CurrentUICulture = uiCulture;

                // Call the user's delegate
                if (this.workerCallback != null)
                {
                    // The same DoWorkEventArgs is passed through, so the user's code sets e.Result
                    // and e.Cancel for RunWorkerCompleted to read.
                    this.workerCallback(sender, e);
                }
            }
            catch (Exception)
            {
                // Disable cancelling.                   
                this.Dispatcher.BeginInvoke(
                    DispatcherPriority.Normal, new SendOrPostCallback(
                    (o) =>
                    {
                        // The button is disabled through the dispatcher because this catch block
                        // runs on the worker thread.
                        btnCancel.SetValue(IsEnabledProperty, false);
                    }), null);
                // Rethrow the error.
                throw;
            }
        }
        #region Events

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            btnCancel.IsEnabled = false;
            // CancelAsync only sets CancellationPending. The user's work must poll it, so the
            // worker may keep running after the window closes.
            this.worker.CancelAsync();
            cancelled = true;
            // Closing without setting DialogResult makes ShowDialog return false, so
            // RunWorkerThread reports failure on cancel.
            this.Close();
        }

        /// <summary>
        /// Handles the ProgressChangedEvent event of the background task object.     
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.ProgressChangedEventArgs"/> instance containing the event data.</param>
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // May be executed from a background thread.
            if (!this.Dispatcher.CheckAccess())
            {
                ProgressChangedEventHandler method = this.worker_ProgressChanged;
                // Invoke blocks the calling thread until the UI thread has handled the update, so
                // updates are applied in order.
                this.Dispatcher.Invoke(DispatcherPriority.SystemIdle, method, new object[] { sender, e }, null);
                return;
            }

            // int.MinValue is treated as "no value" and leaves the bar unchanged.
            if (e.ProgressPercentage != int.MinValue)
            {
                progressBar.Value = e.ProgressPercentage;
            }
        }
				
        /// <summary>
        /// Handles the RunWorkerCompleted event of the background task object.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // May be executed from a background thread.
            if (!this.Dispatcher.CheckAccess())
            {
                RunWorkerCompletedEventHandler method = this.worker_RunWorkerCompleted;
                this.Dispatcher.Invoke(DispatcherPriority.SystemIdle, method, new object[] { sender, e }, null);
                return;
            }

            // An error takes precedence. Result is only read when there was no error and no
            // cancel, because e.Result throws in those cases.
            if (e.Error != null)
            {
                error = e.Error;
            }
            else if (!e.Cancelled)
            {
                result = e.Result;
            }

            progressTimer.Stop();
            // The bar is filled to Maximum whether the work succeeded, failed or was cancelled.
            progressBar.Value = progressBar.Maximum;
            btnCancel.IsEnabled = false;
            // Setting DialogResult closes the modal window and ends the ShowDialog call in
            // RunWorkerThread.
            if (!cancelled) DialogResult = error == null && !e.Cancelled;
        }
        
        /// <summary>
        /// Handles the OnProgressTimer_Tick event of the progressTimer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnProgressTimer_Tick(object sender, EventArgs e)
        {
            int increasedProgress = 100 + progressBarIncrement;
            // The value wraps back to 0 after passing Maximum. With an increment of 5 the modulus
            // is 105, so the sequence 0, 5, ... 100 is followed by (100 + 5) % 105 = 0.
            progressBar.Value = (progressBar.Value + progressBarIncrement) % increasedProgress;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Runs the specified background work and shows the dialog until the work completes.
        /// </summary>
        /// <param name="workHandler">The background work.</param>
        /// <returns><c>true</c> if the work completed without error and was not cancelled; otherwise, <c>false</c>.</returns>
        public bool RunWorkerThread(DoWorkEventHandler workHandler)
        {
            return this.RunWorkerThread(null, workHandler);
        }

        /// <summary>
        /// Runs the background worker without user work and shows the dialog until it completes.
        /// </summary>
        /// <returns><c>true</c> if the work completed without error and was not cancelled; otherwise, <c>false</c>.</returns>
        public bool RunWorkerThread()
        {
            return this.RunWorkerThread(null, null);
        }

        /// <summary>
        /// Runs the specified background work with an argument and shows the dialog until the work completes.
        /// </summary>
        /// <param name="argument">The argument passed to the background work.</param>
        /// <param name="workHandler">The background work.</param>
        /// <returns><c>true</c> if the work completed without error and was not cancelled; otherwise, <c>false</c>.</returns>
        public bool RunWorkerThread(object argument, DoWorkEventHandler workHandler)
        {
            // The timer is started before ShowDialog because ShowDialog blocks until the work
            // completes.
            if (this.autoIncrementInterval.HasValue)
            {
                this.progressTimer.Interval = TimeSpan.FromMilliseconds(this.autoIncrementInterval.Value);
                this.progressTimer.Start();
            }

            // The culture is captured here, on the calling thread, before the worker starts,
            // because DoWork reads it on the worker thread.
            this.uiCulture = CultureInfo.CurrentUICulture;
            this.workerCallback = workHandler;
            this.worker.RunWorkerAsync(argument);
            // ShowDialog blocks while the worker runs. A null DialogResult is reported as false.
            return this.ShowDialog() ?? false;
        }

        /// <summary>
        /// Updates the progress bar's progress.
        /// </summary>
        /// <param name="progress">The new progress value.</param>
        public void UpdateProgress(int progress)
        {
            // May be executed from a background thread.
            if (!this.Dispatcher.CheckAccess())
            {
                // BeginInvoke does not wait, so a background caller never sees the range exception
                // thrown below; it surfaces on the UI thread instead.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback((e) => UpdateProgress(progress)), null);
                return;
            }

            // The bounds come from the bar itself, 0 to 100 in the XAML, so a percentage outside
            // them throws instead of being clamped.
            if (progress < progressBar.Minimum || progress > progressBar.Maximum)
            {
                string message = string.Format(CultureInfo.InvariantCulture,
                 Properties.Resources.ProgressBarRangeMessage, progressBar.Minimum, progressBar.Maximum);
                throw new ArgumentOutOfRangeException("progress", progress, message);
            }

            progressBar.SetValue(System.Windows.Controls.Primitives.RangeBase.ValueProperty, (double)progress);
        }

        /// <summary>
        /// Invokes the specified <see cref="T:System.Delegate"></see> asynchronously with the specified arguments. 
        /// </summary>
        /// <param name="method">A delegate to a method that takes arguments, which are pushed onto the evaluation stack.</param>
        /// <param name="priority">The order in the event queue in which the specified method is invoked.</param>
        /// <returns>
        /// An <see cref="T:System.Object"></see> that can be passed to the <paramref name="DispatcherOperation"></paramref> method or null if
        /// <paramref name="method"></paramref> is not a delegate type recognized by the 
        /// <see cref="M:System.Windows.Threading.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority,System.Delegate)"></see> method.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException">The <paramref name="method"></paramref> parameter is null.</exception>
        /// <exception cref="T:System.ArgumentException">The <paramref name="method"></paramref> parameter is not recognized as a delegate type that
        /// <see cref="M:System.Windows.Threading.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority,System.Delegate)"></see> recognizes.</exception>
        public DispatcherOperation BeginInvoke(Delegate method, DispatcherPriority priority)
        {
            return this.Dispatcher.BeginInvoke(priority, method);
        }

        /// <summary>
        /// Executes the specified <see cref="T:System.Delegate"></see> synchronously with the specified arguments on the thread the
        /// <see cref="T:System.Windows.Threading.Dispatcher"></see> was created on.
        /// </summary>
        /// <param name="method">A delegate to a method that takes arguments, which are pushed onto the evaluation stack.</param>
        /// <param name="priority">The order in the event queue in which the specified method is invoked.</param>
        /// <returns>
        /// The return value from the delegate or null if the delegate has no return value.
        /// </returns>
        /// <exception cref="T:System.ArgumentException">The method is not the correct type.</exception>
        /// <exception cref="T:System.ArgumentNullException">The method is null.</exception>
        /// <remarks>
        /// This version of Invoke will return after the target delegate has completed execution.
        /// </remarks>
        public object Invoke(Delegate method, DispatcherPriority priority)
        {
            return this.Dispatcher.Invoke(priority, method);
        }
        #endregion
    }
}
