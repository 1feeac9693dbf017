/*
 * Runs the main window's commands: start, resume, pause and stop for a workflow run; picking and
 * viewing a certificate; adding assembly references; building the project; and switching view
 * modes. The run commands read the per-instance queue in WorkflowCore.WorkflowStatus and treat the
 * record with the highest EventOrder as the instance's current state. The CanExecute handlers
 * enable or disable commands from that state. Add Reference and Build are enabled only while Stop
 * is disabled. Starting a XomlCode project first runs the Build command, then subscribes to events
 * and starts the workflow on the first listed runtime, with at most three attempts.
 */
namespace WFSDesigner
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Security.Cryptography.X509Certificates;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Input;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.Runtime.Tracking;
    using Obrotro.WorkflowStudio;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.Helpers;
    using Obrotro.WorkflowStudio.Services;
    using Obrotro.WorkflowStudio.Services.WorkflowContracts;
    using DAL;
    using WFDesignerControls;
    using WFSDesigner.Properties;
    using WFSDesignerLibrary;
    using Application = System.Windows.Application;
    using Button = System.Windows.Controls.Button;
    using Cursors = System.Windows.Input.Cursors;
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// MainWindow Class
    /// </summary>
    public partial class MainWindow : Window, IWorkflowEventClientCallback, IUserInterfaceService
    {
        #region Methods

        #region Commands

        /// <summary>
        /// WorkflowStartCommand_Execute
        /// </summary>
        /// <param name="sender">
        /// sender parameter
        /// </param>
        /// <param name="e">
        /// e parameter
        /// </param>
        private void WorkflowStartCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            //Disable Workflow commands
            this.isExecuting = true;
            // Makes WPF query every CanExecute handler again at once, so commands bound to this
            // window see the raised isExecuting flag now and not on the next input event.
            CommandManager.InvalidateRequerySuggested();
            this.Cursor = Cursors.Wait;
            try
            {
                try
                {
                    // Do not start new instance of the workflow if workflow in Suspended state
                    if (this.model != null && this.model.WorkflowInstance != null)
                    {
                        // If the instance has no entry in WorkflowStatus, the indexer throws. If
                        // the queue is empty, First below throws. Both cases go to the catch
                        // further down and are treated as a failed resume.
                        Queue<WorkflowEventNotificationRecord> wfRecords =
                            this.Model.WorkflowCore.WorkflowStatus[
                                this.model.WorkflowInstance.WorkflowInstanceId.ToString()];
                        // The latest record is the one with the largest EventOrder. Max is
                        // computed again inside the predicate for each element. For orders 1, 2
                        // and 5 the record with 5 is picked. If two records share the maximum,
                        // First returns the one earlier in the queue.
                        var WFEvent =
                            wfRecords.Where(s => s.EventOrder == wfRecords.Max(x => x.EventOrder)).First();

                        // A suspended instance is resumed instead of getting a new run. The return
                        // skips the whole start path, but the outer finally still restores the
                        // cursor and clears isExecuting.
                        if (WFEvent.WorkflowEvent == TrackingWorkflowEvent.Suspended)
                        {
                            try
                            {
                                this.WriteStatusMessage(Properties.Resources.ResumingWorkflow);
                                this.controller.ResumeWorkflow(this.model.WorkflowInstance);
                                return;
                            }
                            finally
                            {
                                // Resets the status text whether ResumeWorkflow returned or threw.
                                this.WriteStatusMessage(Properties.Resources.Ready);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // If the resume check or the resume itself fails, the latest record, when the
                    // instance has one, is marked Terminated and pushed through UpdateWorkflowFromEvent
                    // so the window treats the instance as ended. No new run is started.
                    this.controller.AddLogEntry(
                        new LogEntry(LogEntry.Status.Error, string.Empty, Properties.Resources.LogErrorPrefix + ex.Message, DateTime.Now));


                    this.controller.AddLogEntry(
                        new LogEntry(
                            LogEntry.Status.Error, 
                            string.Empty, 
                            Properties.Resources.LogErrorWorkflowCannotResume, 
                            DateTime.Now));

                    // The catch is only reached after the guard above held, so model and
                    // WorkflowInstance are non-null here. The ContainsKey and Count checks cover
                    // the case where the failure was itself a missing or empty queue.
                    string instanceKey = this.model.WorkflowInstance.WorkflowInstanceId.ToString();
                    if (this.Model.WorkflowCore.WorkflowStatus.ContainsKey(instanceKey)
                        && this.Model.WorkflowCore.WorkflowStatus[instanceKey].Count > 0)
                    {
                        Queue<WorkflowEventNotificationRecord> wfRecords =
                            this.Model.WorkflowCore.WorkflowStatus[instanceKey];
                        var WFEvent =
                            wfRecords.Where(s => s.EventOrder == wfRecords.Max(x => x.EventOrder)).First();
                        WFEvent.SourceWFInstanceId.ToString();
                        // Changes the record in place, so it stays in the status queue as
                        // Terminated. The Resume, Pause and Stop CanExecute handlers then see
                        // Terminated as the latest state and report false.
                        WFEvent.WorkflowEvent = TrackingWorkflowEvent.Terminated;
                        this.UpdateWorkflowFromEvent(WFEvent);
                    }

                    return;
                }

                // clear log entries
                this.controller.ClearLogEntries();

                // Stays null unless at least one runtime is listed when the start path below runs.
                GALRETIAWorkflowRuntime selectedWFRuntime = null;
                try
                {
                    this.WriteStatusMessage(Properties.Resources.GettingWorkflowRuntimeInformation);

                    // A failed refresh is only logged. The start continues with whatever list the
                    // model already holds.
                    this.model.RefreshWorkflowRuntimes();
                }
                catch (Exception ex)
                {
                    this.controller.AddLogEntry(
                        new LogEntry(LogEntry.Status.Error, string.Empty, Properties.Resources.LogErrorPrefix + ex.Message, DateTime.Now));
                }
                finally
                {
                    this.WriteStatusMessage(Properties.Resources.Ready);
                }

                try
                {
                    this.WriteStatusMessage(Properties.Resources.StartingWorkflow);

                    if (Globals.ExpressRuntime == null)
                    {
                        // No express runtime exists in this process yet, so one is started. The
                        // list is then refreshed again, with the true argument, before it is read.
                        Globals.StartExpressRuntime();
                        this.model.RefreshWorkflowRuntimes(true);
                    }

                    // Get workflow to be start
                    if (this.model.WorkflowRuntimes.Count > 0)
                    {
                        // The first runtime in the list is always the one used. The order of
                        // WorkflowRuntimes therefore decides where the workflow runs.
                        selectedWFRuntime = this.model.WorkflowRuntimes[0];

                        // build the workflow, then run the code

                        if (this.Model.Project.CodeType == WorkflowProject.CodeTypeEnum.XomlCode)
                        {
                            // Building goes through the Build command so the same save, clean and
                            // compile steps run. The CompilerResults checked next are the ones
                            // that command left on the model.
                            BuildBuildProjectCommand.Execute(null, this);
                            if (!this.model.CompilerResults.Errors.HasErrors)
                            {
                                // read the contents of the assembly
                                BinaryReader br =
                                    new BinaryReader(File.Open(this.model.CompilerResults.PathToAssembly, FileMode.Open, FileAccess.Read));
                                br.BaseStream.Position = 0;
                                br.ReadBytes(Convert.ToInt32(br.BaseStream.Length));
                                br.Close();
                                // This one Guid goes both to SubscribeToWorkflowEvents and to
                                // StartWorkflow. It is kept unchanged across every retry of the
                                // loop below.
                                var resetEvent = Guid.NewGuid();

                                // The loop runs at most three times and stops once an attempt
                                // completes without throwing. For example, if attempts 0 and 1
                                // throw and attempt 2 succeeds, there are three passes. If all
                                // three throw, workflowRestarts reaches 3 and the loop exits.
                                int workflowRestartAttempts = 3;
                                int workflowRestarts = 0;
                                bool retry = true;

                                while (workflowRestarts < workflowRestartAttempts && retry != false)
                                {
                                    try
                                    {
                                        // Starts as true, so a project with no workflow parameters
                                        // skips the wizard and starts directly, with parameters
                                        // left null.
                                        bool? dialogResult = true;
                                        Hashtable parameters = null;

                                        if (this.Model.Project.WorkflowParameters.Count > 0)
                                        {
                                            RunWizard runWizard = new RunWizard(this, this.Model.Project);
                                            dialogResult = runWizard.ShowDialog();
                                            // Only an explicit true from the wizard takes its
                                            // hashtable. False or null leaves parameters null, and
                                            // the start below is skipped.
                                            if (dialogResult.GetValueOrDefault() && dialogResult.HasValue)
                                            {
                                                parameters = runWizard.ParametersHashtable;
                                            }
                                        }

                                        if (dialogResult.GetValueOrDefault() && dialogResult.HasValue)
                                        {
                                            // Subscribes before StartWorkflow, passing this window
                                            // as the callback together with its Dispatcher. The
                                            // window is therefore registered before the new
                                            // instance is started.
                                            this.controller.SubscribeToWorkflowEvents(
                                                resetEvent, selectedWFRuntime.ServiceName, this, selectedWFRuntime.ServerName, this.Dispatcher);

                                            // everything is now in order so start the workflow
                                            this.controller.StartWorkflow(selectedWFRuntime, this.model.Project, this.Model.WorkflowCore.FullName, resetEvent, parameters);
                                        }
                                        // Also reached when the wizard is cancelled, so a cancel
                                        // ends the loop without a start and without a retry.
                                        retry = false;
                                    }
                                    catch (Exception ex)
                                    {
                                        this.controller.AddLogEntry(
                                            new LogEntry(LogEntry.Status.Error, string.Empty, Properties.Resources.LogErrorPrefix + ex.Message, DateTime.Now));
                                        // On the last allowed attempt (workflowRestarts 2 of 3),
                                        // the maximum-restarts error is logged. Earlier failures
                                        // log a restart notice instead, since another attempt
                                        // follows.
                                        if (workflowRestarts == workflowRestartAttempts - 1)
                                        {
                                            // we failed to restart the workflow after 3 attempts
                                            this.controller.AddLogEntry(
                                                new LogEntry(LogEntry.Status.Error, string.Empty, Properties.Resources.MaximumRuntimeRestartsError, DateTime.Now));
                                        }
                                        else
                                        {
                                            this.controller.AddLogEntry(
                                                new LogEntry(LogEntry.Status.Information, string.Empty, Properties.Resources.RestartWorkflowMessage, DateTime.Now));
                                        }

                                        // Before the next attempt, the express runtime is checked.
                                        // It is started if it was never created, and
                                        // selectedWFRuntime is re-read from the refreshed list.
                                        if (Globals.ExpressRuntime == null)
                                        {
                                            Globals.StartExpressRuntime();
                                            this.model.RefreshWorkflowRuntimes(true);
                                            selectedWFRuntime = this.model.WorkflowRuntimes[0];
                                        }
                                        else
                                        {
                                            bool bProcessNotFound = false;
                                            Process expressRuntimeProcess = null;
                                            try
                                            {
                                                // ServiceUsername of the express runtime is parsed
                                                // as a process id. A parse failure, or no process
                                                // with that id, lands in the catch and counts as
                                                // "not found".
                                                expressRuntimeProcess = Process.GetProcessById(
                                                    Int32.Parse(Globals.ExpressRuntime.ServiceUsername));
                                            }
                                            catch
                                            {
                                                bProcessNotFound = true;
                                            }

                                            // the express runtime process is gone, start it again
                                            if (bProcessNotFound || expressRuntimeProcess == null || expressRuntimeProcess.HasExited)
                                            {
                                                // Restarts only when the process is missing or has
                                                // exited. A live runtime is kept, so the next
                                                // attempt runs against the same runtime.
                                                Globals.StartExpressRuntime();
                                                this.model.RefreshWorkflowRuntimes(true);
                                                selectedWFRuntime = this.model.WorkflowRuntimes[0];
                                            }
                                        }
                                        // Counted only on failure. A successful attempt leaves the
                                        // loop through retry instead.
                                        workflowRestarts++;
                                    }
                                }
                            }
                        }
                        else if (this.Model.Project.CodeType == WorkflowProject.CodeTypeEnum.Xoml)
                        {
                            // Xoml-only projects are refused with a message. Any other code type
                            // falls through without starting anything.
                            System.Windows.MessageBox.Show(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.XomlOnlyWorkflowsNotSupportedMessage);
                        }

                    }
                }
                catch (Exception ex)
                {
                    // These errors go straight into Model.LogEntries instead of through
                    // controller.AddLogEntry. When no runtime is listed, the message is prefixed
                    // with the "express runtime not started" text.
                    if (this.Model.WorkflowRuntimes.Count > 0)
                    {
                        var logEntry = new LogEntry(LogEntry.Status.Error, string.Empty, ex.Message, DateTime.Now);
                        this.Model.LogEntries.Add(logEntry);
                    }
                    else
                    {
                        var logEntry = new LogEntry(LogEntry.Status.Error, string.Empty,
                            Obrotro.WorkflowStudio.WFSResources.Properties.Resources.ExpressRuntimeNotStarted + ex.Message, DateTime.Now);
                        this.Model.LogEntries.Add(logEntry);                   
                    }
                }
                finally
                {
                    // Resets the status text after the start path, whether it ended normally,
                    // returned nothing or threw.
                    this.WriteStatusMessage(Properties.Resources.Ready);
                }
            }
            finally
            {
                //Enable Workflow commands
                this.Cursor = null;
                // This outer finally runs on every exit, including the early returns from the
                // resume branches. The flag is cleared before the requery, so commands come back
                // in the correct state.
                this.isExecuting = false;
                CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// Enabled only when a project is loaded and the instance's latest status record is
        /// Suspended. This matches the only case in which the Start handler resumes instead of
        /// starting.
        /// </summary>
        private void WorkflowResumeCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            if (this.model != null && this.model.Project != null)
            {
                if (this.model != null && this.model.WorkflowCore != null && this.model.WorkflowInstance != null)
                {
                    // An instance with no status queue yet is treated as not resumable. This check
                    // also guards the indexer below, which would throw for a missing key.
                    if (!this.Model.WorkflowCore.WorkflowStatus.ContainsKey(
                                this.model.WorkflowInstance.WorkflowInstanceId.ToString()))
                    {
                        e.CanExecute = false;
                        return;
                    }

                    Queue<WorkflowEventNotificationRecord> wfRecords = this.Model.WorkflowCore.WorkflowStatus[
                                    this.model.WorkflowInstance.WorkflowInstanceId.ToString()];
                    // Same latest-record rule as the Start handler: the highest EventOrder wins,
                    // and an empty queue makes First throw.
                    var WFEvent = wfRecords.Where(s => s.EventOrder == wfRecords.Max(x => x.EventOrder)).First();
                    if (WFEvent.WorkflowEvent == TrackingWorkflowEvent.Suspended)
                    {
                        e.CanExecute = true;
                    }
                }

            }
        }

        private void WorkflowResumeCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Resume has no logic of its own. It runs the Start command, whose first branch
            // resumes a suspended instance and returns.
            WorkflowStartCommand.Execute(e.Parameter, this);
        }

        /// <summary>
        /// WorkflowPauseCommand_CanExecute
        /// </summary>
        /// <param name="sender">
        /// sender parameter
        /// </param>
        /// <param name="e">
        /// e parameter
        /// </param>
        private void WorkflowPauseCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Disabled by default, so a missing model, core, instance or status queue leaves Pause
            // unavailable.
            e.CanExecute = false;

            if (this.model != null && this.model != null && this.model.WorkflowCore != null
                && this.model.WorkflowInstance != null)
            {
                if (!this.Model.WorkflowCore.WorkflowStatus.ContainsKey(
                            this.model.WorkflowInstance.WorkflowInstanceId.ToString()))
                {
                    e.CanExecute = false;
                    return;
                }

                Queue<WorkflowEventNotificationRecord> wfRecords = this.Model.WorkflowCore.WorkflowStatus[
                                    this.model.WorkflowInstance.WorkflowInstanceId.ToString()];
                var WFEvent = wfRecords.Where(s => s.EventOrder == wfRecords.Max(x => x.EventOrder)).First();
                // Pausing is allowed only while the instance is still live and not already
                // suspended. Aborted, Completed, Exception, Terminated and Suspended all disable
                // it.
                if ((WFEvent.WorkflowEvent != TrackingWorkflowEvent.Aborted) &&
                    (WFEvent.WorkflowEvent != TrackingWorkflowEvent.Completed) &&
                    (WFEvent.WorkflowEvent != TrackingWorkflowEvent.Exception) &&
                    (WFEvent.WorkflowEvent != TrackingWorkflowEvent.Terminated) &&
                    (WFEvent.WorkflowEvent != TrackingWorkflowEvent.Suspended))
                {
                    e.CanExecute = true;
                }
            }

        }

        /// <summary>
        /// WorkflowPauseCommand_Execute
        /// </summary>
        /// <param name="sender">
        /// sender parameter
        /// </param>
        /// <param name="e">
        /// e parameter
        /// </param>
        private void WorkflowPauseCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // The reason passed with the suspend request is a single space. Failures are
                // logged, not shown in a dialog.
                this.Controller.SuspendWorkflow(this.model.WorkflowInstance, " ");
            }
            catch (Exception ex)
            {
                this.controller.AddLogEntry(
                    new LogEntry(LogEntry.Status.Error, string.Empty, Properties.Resources.LogErrorPrefix + ex.Message, DateTime.Now));
            }
        }

        /// <summary>
        /// WorkflowStopCommand_CanExecute
        /// </summary>
        /// <param name="sender">
        /// sender parameter
        /// </param>
        /// <param name="e">
        /// e parameter
        /// </param>
        private void WorkflowStopCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Same default-off rule as Pause. A missing queue disables Stop, which in turn enables
            // Build and Add Reference.
            e.CanExecute = false;

            if (this.model != null && this.model != null && this.model.WorkflowCore != null
                && this.model.WorkflowInstance != null)
            {
                if (!this.Model.WorkflowCore.WorkflowStatus.ContainsKey(
                            this.model.WorkflowInstance.WorkflowInstanceId.ToString()))
                {
                    e.CanExecute = false;
                    return;
                }

                Queue<WorkflowEventNotificationRecord> wfRecords = this.Model.WorkflowCore.WorkflowStatus[
                                    this.model.WorkflowInstance.WorkflowInstanceId.ToString()];
                var WFEvent = wfRecords.Where(s => s.EventOrder == wfRecords.Max(x => x.EventOrder)).First();

                // Unlike Pause, Suspended is not excluded here, so a suspended instance can still
                // be stopped. Only the four ended states disable Stop.
                if ((WFEvent.WorkflowEvent != TrackingWorkflowEvent.Aborted) &&
                    (WFEvent.WorkflowEvent != TrackingWorkflowEvent.Completed) &&
                    (WFEvent.WorkflowEvent != TrackingWorkflowEvent.Exception) &&
                    (WFEvent.WorkflowEvent != TrackingWorkflowEvent.Terminated))
                {
                    e.CanExecute = true;
                }
                // Traces the latest event each time WPF queries this handler, which happens on
                // every requery.
                Trace.TraceInformation(WFEvent.WorkflowEvent.ToString());
            }
        }

        /// <summary>
        /// WorkflowStopCommand_Execute
        /// </summary>
        /// <param name="sender">
        /// sender parameter
        /// </param>
        /// <param name="e">
        /// e parameter
        /// </param>
        private void WorkflowStopCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Sends the stop request with a single-space reason. An exception is only logged,
                // so the instance's state changes only through later status events.
                this.Controller.StopWorkflow(this.model.WorkflowInstance, " ");
            }
            catch (Exception ex)
            {
                this.controller.AddLogEntry(
                    new LogEntry(LogEntry.Status.Error, string.Empty, Properties.Resources.LogErrorPrefix + ex.Message, DateTime.Now));
            }
        }

        /// <summary>
        /// WorkflowSelectCertificateCommand CanExecute
        /// </summary>
        /// <param name="sender">
        /// sender parameter
        /// </param>
        /// <param name="e">
        /// e parameter
        /// </param>
        private void WorkflowSelectCertificateCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only needs a loaded project. A certificate can be chosen even when no workflow is
            // running.
            if (this.model != null && this.model.Project != null)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// WorkflowSelectCertificateCommand_Execute 
        /// </summary>
        /// <param name="sender">
        /// sender parameter
        /// </param>
        /// <param name="e">
        /// e parameter
        /// </param>
        private void WorkflowSelectCertificateCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The window's native handle is passed to the helpers as the owner for their
            // certificate dialogs.
            System.Windows.Interop.WindowInteropHelper hwndHelper = new System.Windows.Interop.WindowInteropHelper(this);
            X509Certificate2 selectedCertificate = CertificateHelper.SelectCertificate(hwndHelper.Handle);
            if (selectedCertificate != null)
            {
                // The thumbprint is stored on the project before passwords are processed. It stays
                // set even if the processing below fails.
                this.Model.Project.CertificateThumbprint = selectedCertificate.Thumbprint;

                try
                {
                    bool processed = false;

                    Activity rootActivity = null;
                    IDesignerHost designerHost =
                            this.Model.WorkflowCore.GetService(typeof(IDesignerHost)) as IDesignerHost;
                    if (designerHost != null)
                    {
                        rootActivity = designerHost.RootComponent as Activity;
                        if (rootActivity != null)
                        {
                            // Works on the designer's root activity. processed stays false if the
                            // designer host or root activity is missing, or if the helper reports
                            // failure.
                            processed = PasswordHelper.ProcessPasswordsInActivity(rootActivity, selectedCertificate);
                        }
                    }

                    if (!processed)
                    {
                        string errorMessage = "";
                        // The error text names the first step that failed: no designer host, then
                        // no root activity, then the password processing itself.
                        if (designerHost == null)
                            errorMessage = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.IDesignerHostNotFoundMsg;
                        else if (rootActivity == null)
                            errorMessage = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.RootActivityNotFoundMsg;
                        else
                            errorMessage = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.PasswordProcessingFailedMsg;
                        throw new Exception(errorMessage);
                    }
                }
                catch (Exception exception)
                {
                    // The exception is traced with an event id and then shown to the user. Nothing
                    // is rethrown, and the thumbprint change is kept.
                    TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, exception, 8307);                                       
                    System.Windows.MessageBox.Show(
                            exception.Message, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowStudio, 
                            MessageBoxButton.OK,
                            MessageBoxImage.Error);
                }
            }
        }

        ///<summary>
        /// WorkflowViewCertificateCommand CanExecute
        ///</summary>
        ///<param name="sender">
        /// sender parameter
        ///</param>
        ///<param name="e">
        ///e parameter
        /// </param>
        private void WorkflowViewCertificateCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // View is enabled only when the project has a non-empty stored thumbprint, which the
            // select command sets.
            if (this.model != null && this.model.Project != null && !string.IsNullOrEmpty(this.model.Project.CertificateThumbprint))
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        ///<summary>
        /// WorkflowViewCertificateCommand_Execute
        ///</summary>
        ///<param name="sender">
        ///sender parameter
        ///</param>
        ///<param name="e">
        ///e parameter
        ///</param>
        private void WorkflowViewCertificateCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            System.Windows.Interop.WindowInteropHelper hwndHelper = new System.Windows.Interop.WindowInteropHelper(this);
            // Looked up by thumbprint in the CurrentUser store. If no certificate matches, nothing
            // is displayed and no message appears.
            X509Certificate2 cert = CertificateHelper.GetCertificate(this.Model.Project.CertificateThumbprint, StoreLocation.CurrentUser);
            if (cert != null)
            {
                CertificateHelper.DisplayCertificate(cert, hwndHelper.Handle);
            }
        }

        /// <summary>
        /// ProjectAddReferenceCommand_CanExecute
        /// </summary>
        /// <param name="sender">
        /// sender parameter
        /// </param>
        /// <param name="e">
        /// e parameter
        /// </param>
        private void ProjectAddReferenceCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Requires a workflow core and a disabled Stop command. References cannot be added
            // while an instance is in a stoppable state.
            if (this.model != null && this.model.WorkflowCore != null
                && !WorkflowStopCommand.CanExecute(null, this))
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        ///// <summary>
        ///// ProjectAddReferenceCommand_Execute
        ///// </summary>
        ///// <param name="sender">
        ///// sender parameter
        ///// </param>
        ///// <param name="e">
        ///// e parameter
        ///// </param>
        private void ProjectAddReferenceCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The dialog starts in the project directory and is shown modally, centred on this
            // window.
            AddReferenceWindow addReferenceWindow = new AddReferenceWindow(this.Model.Project.ProjectDirectory, false);
            addReferenceWindow.Owner = this;
            addReferenceWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var dialogResult = addReferenceWindow.ShowDialog();
            // Only an explicit true result adds references. A cancelled or closed dialog changes
            // nothing.
            if (dialogResult.GetValueOrDefault() && dialogResult.HasValue)
            {

                try
                {
                    // The Browse tab yields file paths. The other tab yields list items, whose
                    // FullName is added with the second argument set to true instead of false.
                    if (addReferenceWindow.BrowseTab.IsSelected)
                    {
                        // Loop through multiple selections
                        foreach (string path in addReferenceWindow.SelectedPaths)
                        {
                            if (!string.IsNullOrEmpty(path))
                            {
                                ProjectAssemblyReference reference =
                                    this.Model.Project.AddAssemblyReference(path, false, Globals.LocalConfiguration);
                                if (reference != null)
                                {
                                    // The assembly is loaded by its full name and registered with
                                    // the project resolver. The type provider, further down, is
                                    // given the reference's file path instead.
                                    Assembly tmpAssembly = Assembly.Load(reference.AssemblyFullName);
                                    if (tmpAssembly != null)
                                    {
                                        this.Model.WorkflowCore.ProjectResolver.AddExternalReference(tmpAssembly);
                                    }
                                }

                                ITypeProvider tp =
                                    this.Model.WorkflowCore.GetService(typeof(ITypeProvider)) as ITypeProvider;
                                // The cast assumes the designer's ITypeProvider is a
                                // CustomTypeProvider. It runs only when a provider exists and the
                                // reference was created.
                                if (tp != null && reference != null)
                                {
                                    ((CustomTypeProvider)tp).AddAssemblyReference(reference.Path);
                                }

                                // The project is marked dirty for every non-empty path, even when
                                // AddAssemblyReference returned null.
                                this.Model.SetProjectDirtyFlag(true);

                            }
                        }
                    }
                    else
                    {
                        // Loop through multiple selections
                        foreach (AddReferenceWindow.ReferenceInfo reference in addReferenceWindow.AssemblyListView.SelectedItems)
                        {
                            ProjectAssemblyReference projectReference =
                                this.Model.Project.AddAssemblyReference(reference.FullName, true, Globals.LocalConfiguration);
                            if (projectReference != null)
                            {
                                // For list items, the resolver is given the assembly's full name
                                // instead of a loaded Assembly instance.
                                this.Model.WorkflowCore.ProjectResolver.AddExternalReference(projectReference.AssemblyFullName);
                            }

                            ITypeProvider tp = this.Model.WorkflowCore.GetService(typeof(ITypeProvider)) as ITypeProvider;
                            if (tp != null && projectReference != null)
                            {
                                ((CustomTypeProvider)tp).AddAssemblyReference(projectReference.Path);
                            }

                            this.Model.SetProjectDirtyFlag(true);

                        }
                    }

                }
                catch (Exception ex)
                {
                    // An exception stops the loop at the failing reference. References added
                    // before it stay in the project, and the error is shown in a dialog.
                    string errorMessage = string.Format(
                            Obrotro.WorkflowStudio.Helpers.Properties.Resources.EVENTID_8308, ex.Message);
                    System.Windows.MessageBox.Show(
                        errorMessage,
                        Properties.Resources.AssemblyReferenceError,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error);
                }
            }
        }

        ///// <summary>
        ///// BuildBuildProjectCommand_CanExecute
        ///// </summary>
        ///// <param name="sender">
        ///// sender parameter
        ///// </param>
        ///// <param name="e">
        ///// e parameter
        ///// </param>
        private void BuildBuildProjectCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Same rule as Add Reference: building is allowed only when Stop is disabled for the
            // current instance.
            if (this.model != null && this.model.WorkflowCore != null && !WorkflowStopCommand.CanExecute(null, this))
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        ///// <summary>
        ///// BuildBuildProjectCommand_Execute
        ///// </summary>
        ///// <param name="sender">
        ///// sender parameter
        ///// </param>
        ///// <param name="e">
        ///// e parameter
        ///// </param>
        private void BuildBuildProjectCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The cursor is restored in the finally block even when saving or building throws.
            this.Cursor = Cursors.Wait;

            try
            {
                this.WriteStatusMessage(Properties.Resources.BuildingWorkflow);

                // clear log entries
                this.controller.ClearLogEntries();

                // When the Start command invoked this build, isExecuting is true. It is lowered
                // around the save and restored in finally, so the start in progress keeps the flag
                // afterwards.
                if (this.isExecuting)
                {
                    this.isExecuting = false;
                    try
                    {
                        FileSaveCommand.Execute(null, this);
                    }
                    finally
                    {
                        this.isExecuting = true;
                    }
                }
                else
                {
                    FileSaveCommand.Execute(null, this);
                }

                // delete previous compiled project
                string theDirPath = Path.Combine(this.Model.Project.ProjectDirectory, this.Model.Project.OutputFilePath);
                // The output folder is deleted recursively before compiling, so files from an
                // earlier build do not remain.
                if (Directory.Exists(theDirPath))
                {
                    Directory.Delete(theDirPath, true);
                }

                this.controller.BuildProject();

                // The result is read from model.CompilerResults after BuildProject. On errors, the
                // compiler results are logged instead of the success message.
                if (this.model.CompilerResults.Errors.HasErrors)
                {
                    this.controller.AddLogEntry(this.model.CompilerResults);
                    // Adds an extra warning when the application has no windows, or when its first
                    // window is not a MainWindow.
                    if (Application.Current.Windows.Count <= 0 || !(Application.Current.Windows[0] is MainWindow))
                    {
                        var logEntry = new LogEntry(LogEntry.Status.Warning, string.Empty, Obrotro.WorkflowStudio.Helpers.Properties.Resources.EVENTID_8802, DateTime.Now);
                        this.controller.AddLogEntry(logEntry);
                    }
                }
                else
                {
                    // Warnings alone still count as success. They are logged first, followed by
                    // the success entry.
                    if (this.model.CompilerResults.Errors.HasWarnings)
                    {
                        this.controller.AddLogEntry(this.model.CompilerResults);
                    }

                    this.controller.AddLogEntry(
                        new LogEntry(LogEntry.Status.Information, string.Empty, Properties.Resources.BuildSuccessfull, DateTime.Now, -100));
                }
            }
            finally
            {
                // Shows "build complete" even when the build failed or threw, because it sits in
                // finally.
                this.WriteStatusMessage(Properties.Resources.BuildComplete);
                this.Cursor = null;
            }
        }

        /// <summary>
        /// ToggleViewModeCommand_CanExecute
        /// </summary>
        /// <param name="sender">
        /// sender parameter
        /// </param>
        /// <param name="e">
        /// e parameter
        /// </param>
        private void ToggleViewModeCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled, whether or not a project is loaded.
            e.CanExecute = true;
        }

        /// <summary>
        /// ToggleViewModeCommand_Execute
        /// </summary>
        /// <param name="sender">
        /// sender parameter
        /// </param>
        /// <param name="e">
        /// e parameter
        /// </param>
        private void ToggleViewModeCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Any mode other than View switches to View. Only View switches to Edit.
            if (this.ViewMode == DesignerViewMode.View)
            {
                this.ViewMode = DesignerViewMode.Edit;
            }
            else
            {
                this.ViewMode = DesignerViewMode.View;
            }
        }

        /// <summary>
        /// ToggleShowDataBindingConnectorsCommand_CanExecute
        /// </summary>
        /// <param name="sender">sender parameter</param>
        /// <param name="e">e parameter</param>
        private void ToggleShowDataBindingConnectorsCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only when a workflow core with a design surface exists.
            if (this.Model != null && this.Model.WorkflowCore != null && this.Model.WorkflowCore.DesignSurface != null)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Executes ToggleShowDataBindingConnectorsCommand
        /// </summary>
        /// <param name="sender">sender parameter</param>
        /// <param name="e">e parameter</param>
        private void ToggleShowDataBindingConnectorsCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void ToggleHighlightSelectedInputDataBindingConnectorsCommandCanExecute(
            object sender, CanExecuteRoutedEventArgs e)
        {
            // Uses the same condition as the data-binding connectors toggle: a workflow core with
            // a design surface.
            if (this.Model != null && this.Model.WorkflowCore != null && this.Model.WorkflowCore.DesignSurface != null)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void ToggleHighlightSelectedInputDataBindingConnectorsCommandExecute(
            object sender, ExecutedRoutedEventArgs e)
        {
        }

        #endregion

        #endregion
    }
}
