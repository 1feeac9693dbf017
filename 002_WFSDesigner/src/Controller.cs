/*
 * Connects a Model to the MainWindow it builds: the constructor stores the model and creates the
 * window with both the model and this controller, and both stay fixed afterwards. Most public
 * methods hand work straight to the model, and a few also drive the view, such as clearing status
 * before a start or opening an edit tab after loading a project. The AddLogEntry overloads turn
 * ready-made entries, tracking records and compiler results into LogEntry objects. Each appends to
 * model.LogEntries and then scrolls the view's log to its end; all but the user-record overload
 * also write trace messages.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections;
using System.Linq.Expressions;
using System.Collections.Generic;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.Common;
using System.Workflow.Runtime.Hosting;
using System.ServiceModel.Description;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.Services;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime.Tracking;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using WFSDesignerLibrary;

namespace WFSDesigner
{
    public class Controller
    {
        #region Private Variables

        /// <summary>
        /// Shared with the view, which receives the same instance in the constructor; every
        /// delegating method and the log list go through it.
        /// </summary>
        private Model model;

        /// <summary>
        /// Created by the constructor and never replaced, so all view calls target the same window.
        /// </summary>
        private MainWindow view;
        
        #endregion

        public Controller(Model model)
        {

            // Diagnostic only: logs the heap size, forces a collection, then logs again with
            // forceFullCollection true so the second figure is read after collection; the numbers
            // feed nothing else.
            System.Diagnostics.Trace.WriteLine("Memory before GC: " + GC.GetTotalMemory(false));
            GC.Collect();
            System.Diagnostics.Trace.WriteLine("Memory before GC: " + GC.GetTotalMemory(true));


            this.model = model;
            // The model is assigned first because the window is built from this.model; passing
            // this lets the window call back into the controller.
            this.view = new MainWindow(this.model, this);
        }

        #region Public Properties

        public Model Model
        {
            get
            {
                return this.model;
            }
        }
        public MainWindow View
        {
            get
            {
                return this.view;
            }
        }
        #endregion

        #region Public Methods

        public void SubscribeToWorkflowEvents(Guid workflowInstanceId, string serviceName, object serviceImpl, string server, System.Windows.Threading.Dispatcher dispatcher)
        {
            // Pure pass-through; the dispatcher is forwarded unchanged to the model.
            this.model.SubscribeToWorkflowEvents(workflowInstanceId, serviceName, serviceImpl, server, dispatcher);
        }

        /// <summary>
        /// Start the workflow.
        /// </summary>
        public void StartWorkflow(GALRETIAWorkflowRuntime workflowRuntime, WorkflowProject project, string workflowName, Guid desiredInstanceId, Hashtable workflowParameters)
        {
            // Status is cleared before the model starts the workflow, not after, so anything
            // reported during the start stays visible.
            this.view.ClearStatus();
            this.model.StartWorkflow(workflowRuntime, project, workflowName, desiredInstanceId, workflowParameters);
        }

        /// <summary>
        /// Stop the workflow.
        /// </summary>
        public void StopWorkflow(GALRETIAWorkflowInstance workflowInstance, string userMessage)
        {
            this.model.StopWorkflow(workflowInstance, userMessage);
        }

        public void SuspendWorkflow(GALRETIAWorkflowInstance workflowInstance, string userMessage)
        {
            this.model.SuspendWorkflow(workflowInstance, userMessage);
        }

        public void ResumeWorkflow(GALRETIAWorkflowInstance workflowInstance)
        {
            this.model.ResumeWorkflow(workflowInstance);
        }

        public void OpenWorkflowProject(string filePath, IUserInterfaceService userInterfaceService)
        {
            this.model.OpenWorkflowProject(filePath, userInterfaceService);

            // Runs only after the model has loaded the project, because the next lines read
            // Model.Project.
            this.view.ShowWorkflow();
            // Precondition: the loaded project must contain at least one XOML file; the first one
            // returned is the one opened in an edit tab.
            ProjectXomlFile xomlFile = this.Model.Project.GetXomlFiles()[0];
            view.AddXomlFileEditTab(xomlFile, true);
        }

        public void NewWorkflow(string path, string name, WorkflowProject.CodeLanguageEnum codeLanguage, WorkflowProject.CodeTypeEnum codeType,
            WorkflowProject.WorkflowTypeEnum workflowType, System.Configuration.Configuration appConfig)
        {
            this.model.CreateNewWorkflowProject(path, name, codeLanguage, codeType, workflowType, appConfig);
        }

        public void SaveWorkflowProject()
        {
            this.model.SaveWorkflowProject();
        }

        public void CompileWorkflow(WorkflowCompilerParameters compilerParameters, List<string> files)
        {
            this.model.CompileWorkflow(compilerParameters, files);
        }

        public void BuildProject()
        {
            this.model.BuildProject();
        }
        public void Show()
        {
            this.view.Show();
        }
        public void Show(string workflowProjectFile, Window ownerWindow, DesignerViewMode designerViewMode)
        {
            // The owner is set only when one is supplied; a null owner leaves the window's current
            // owner unchanged.
            if (ownerWindow != null)
            {
                this.view.Owner = ownerWindow;
            }
            // ViewMode is set before Show so the window appears in the requested mode, and the
            // project is then opened through the view rather than through OpenWorkflowProject
            // here.
            this.view.ViewMode = designerViewMode;
            this.view.Show();
            this.view.OpenWorkflowProject(workflowProjectFile);
        }

        public void AddLogEntry(LogEntry logEntry)
        {
            // The entry's description is traced before the entry is added and the log scrolled,
            // matching the other overloads.
            TraceHelper.TraceMessage(SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Information, EventID.DebugMessage, logEntry.LogDescription);
            this.model.LogEntries.Add(logEntry);
            this.view.ScrollLogToEnd();
        }

        public void AddLogEntry(ActivityEventNotificationRecord activityRecord)
        {            
            LogEntry logEntry = null;            
            // A Closed record's real outcome is inferred from the activity's earlier records; any
            // other status is logged as it stands.
            if (activityRecord.ExecutionStatus == ActivityExecutionStatus.Closed)
            {
                LogEntry.Status logStatus = LogEntry.Status.ActivityExecutionStatus_Closed;
                //if there was an exception, the ActivityExecutionStatus.Faulting event record
                //will be logged as Closed by WF runtime's SqlTrackingService. the following
                //logic infers the real status and logs it accordingly.            
                Queue<ActivityEventNotificationRecord> records = this.Model.WorkflowCore.ActivityStatus[activityRecord.QualifiedName];
                // Newest first: sorting by EventOrder descending lets the loop walk backwards from
                // the closing event.
                List<ActivityEventNotificationRecord> orderedActivityEventList = records.OrderByDescending(s => s.EventOrder).ToList();
                // Marks whether a Closed record has already been passed; the first one seen is
                // skipped, and a second stops the search.
                bool b = false;
                // Example: orders 1 Executing, 2 Faulting, 3 Closed walk as 3 Closed (skipped),
                // then 2 Faulting, giving Closed_Faulted. With 1 Executing, 2 Closed, 3 Executing,
                // 4 Closed, the walk goes 4 (skipped), 3 (no match), then 2 Closed, which gives
                // plain Closed. If no record matches, the initial plain Closed remains.
                foreach (ActivityEventNotificationRecord r in orderedActivityEventList)
                {
                    if (r.ExecutionStatus == ActivityExecutionStatus.Faulting)
                    {
                        logStatus = LogEntry.Status.ActivityExecutionStatus_Closed_Faulted;
                        break;
                    }
                    else if (r.ExecutionStatus == ActivityExecutionStatus.Compensating)
                    {
                        logStatus = LogEntry.Status.ActivityExecutionStatus_Closed_Compensated;
                        break;
                    }
                    else if (r.ExecutionStatus == ActivityExecutionStatus.Canceling)
                    {
                        logStatus = LogEntry.Status.ActivityExecutionStatus_Closed_Cancelled;
                        break;
                    }
                    else if (r.ExecutionStatus == ActivityExecutionStatus.Closed)
                    {
                        if (!b)
                        {
                            b = true;
                        }
                        else
                        {
                            logStatus = LogEntry.Status.ActivityExecutionStatus_Closed;
                            break;
                        }
                    }
                }

                // The text still reads the raw status, while logStatus carries the inferred
                // outcome.
                string strStatus = activityRecord.ExecutionStatus.ToString();
                logEntry = new LogEntry(logStatus, activityRecord.QualifiedName, strStatus, activityRecord.EventDateTime.ToLocalTime(), activityRecord.EventOrder);
            }
            else
            {
                string strStatus = activityRecord.ExecutionStatus.ToString();
                // For non-Closed records the LogEntry is built directly from the
                // ActivityExecutionStatus value.
                logEntry = new LogEntry(activityRecord.ExecutionStatus, activityRecord.QualifiedName, strStatus, activityRecord.EventDateTime.ToLocalTime(), activityRecord.EventOrder);
            }

            TraceHelper.TraceMessage(SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Information, EventID.DebugMessage, logEntry.LogDescription);
            this.model.LogEntries.Add(logEntry);
            this.view.ScrollLogToEnd();
        }

        public void AddLogEntry(UserEventNotificationRecord userRecord)
        {
            // DataValue is turned into text with ToString, so it must be non-null; the text
            // becomes the entry's status string.
            string recordString = userRecord.DataValue.ToString();
            string strStatus = recordString;
            // Information is the default, so a DataName matching none of the ActivityBase keys
            // below is logged as plain information.
            LogEntry.Status logStatus = LogEntry.Status.Information;

            if (userRecord.DataName == ActivityBase.TrackDataKeyError)
            {
                logStatus = LogEntry.Status.Error;
            }
            else if (userRecord.DataName == ActivityBase.TrackDataKeyInformation)
            {
                logStatus = LogEntry.Status.Information;
            }
            else if (userRecord.DataName == ActivityBase.TrackDataKeyUser)
            {
                logStatus = LogEntry.Status.UserTrackingData;
            }
            else if (userRecord.DataName == ActivityBase.TrackDataKeyUserError)
            {
                logStatus = LogEntry.Status.UserTrackingDataError;
            }
            else if (userRecord.DataName == ActivityBase.TrackDataKeyUserInformation)
            {
                logStatus = LogEntry.Status.UserTrackingDataInformation;
            }            
            else if (userRecord.DataName == ActivityBase.TrackDataKeyUserWarning)
            {
                logStatus = LogEntry.Status.UserTrackingDataWarning;
            }
            else if (userRecord.DataName == ActivityBase.TrackDataKeyWarning)
            {
                logStatus = LogEntry.Status.Warning;
            }            

            // Unlike the other overloads, this one writes no trace message and only adds and
            // scrolls.
            LogEntry logEntry = new LogEntry(logStatus, userRecord.QualifiedName, strStatus, userRecord.EventDateTime.ToLocalTime(), userRecord.EventOrder);
            this.model.LogEntries.Add(logEntry);
            this.view.ScrollLogToEnd();
        }

        public void AddLogEntry(WorkflowEventNotificationRecord workflowRecord)
        {
            LogEntry entry;
            // A message that is only whitespace counts as no error, because of the Trim check.
            if (!String.IsNullOrEmpty(workflowRecord.ErrorMsg) && workflowRecord.ErrorMsg.Trim().Length > 0)
            {
                // The status text joins event and message, so a termination with an error reads as
                // the event name, a dash, then the error text; it is traced at Error level.
                string stat = workflowRecord.WorkflowEvent.ToString() + " - " + workflowRecord.ErrorMsg;
                // Workflow-level entries use the project name as their source, since the record
                // names no activity.
                entry = new LogEntry(workflowRecord.WorkflowEvent, this.Model.Project.Name, stat, workflowRecord.EventDateTime.ToLocalTime(), workflowRecord.EventOrder);
                TraceHelper.TraceMessage(SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Error, EventID.DebugMessage, entry.LogDescription);
                this.model.LogEntries.Add(entry);

            }
            else
            {                
                string stat = workflowRecord.WorkflowEvent.ToString();
                // Only Started and Completed get the local event time appended to their text, such
                // as the event name followed by a dash and the time.
                if (workflowRecord.WorkflowEvent == TrackingWorkflowEvent.Started || workflowRecord.WorkflowEvent == TrackingWorkflowEvent.Completed)
                {
                    stat += " - " + workflowRecord.EventDateTime.ToLocalTime();
                }
                entry = new LogEntry(workflowRecord.WorkflowEvent, this.Model.Project.Name, stat, workflowRecord.EventDateTime.ToLocalTime(), workflowRecord.EventOrder);
                this.model.LogEntries.Add(entry);
                
                TraceHelper.TraceMessage(SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Information, EventID.DebugMessage, entry.LogDescription);
            }
            // The log is scrolled once, whichever branch was taken.
            view.ScrollLogToEnd();
        }

        public void AddLogEntry(WorkflowCompilerResults compilerResults)
        {
            // All warnings are logged before any error, whatever their order in the collection,
            // each group after a header entry.
            if (compilerResults.Errors.HasWarnings)
            {
                string message = WFSDesigner.Properties.Resources.LogWorkflowCompilerWarnings;

                // Header and compiler entries have an empty source and use DateTime.Now, because
                // compiler results carry no event time.
                LogEntry logEntry = new LogEntry(LogEntry.Status.Information, "", message, DateTime.Now);
                this.model.LogEntries.Add(logEntry);
                TraceHelper.TraceMessage(SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Information, EventID.DebugMessage, logEntry.LogDescription);

                // The loop walks the whole collection and keeps only warnings; the error loop
                // below keeps the rest.
                foreach (System.CodeDom.Compiler.CompilerError error in compilerResults.Errors)
                {
                    if (error.IsWarning)
                    {
                        message = error.ToString();
                        logEntry = new LogEntry(LogEntry.Status.Warning, "", message, DateTime.Now);
                        TraceHelper.TraceMessage(SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Warning, EventID.DebugMessage, logEntry.LogDescription);
                        this.model.LogEntries.Add(logEntry);
                    }
                }
            }

            if (compilerResults.Errors.HasErrors)
            {

                string message = WFSDesigner.Properties.Resources.LogWorkflowCompilerErrors;

                LogEntry logEntry = new LogEntry(LogEntry.Status.Information, "", message, DateTime.Now);
                this.model.LogEntries.Add(logEntry);
                // Second pass over the same collection, this time keeping the entries that are not
                // warnings.
                foreach (System.CodeDom.Compiler.CompilerError error in compilerResults.Errors)
                {
                    if (!error.IsWarning)
                    {
                        message = error.ToString();
                        logEntry = new LogEntry(LogEntry.Status.Error, "", message, DateTime.Now);
                        TraceHelper.TraceMessage(SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Warning, EventID.DebugMessage, logEntry.LogDescription);
                        this.model.LogEntries.Add(logEntry);
                    }
                }
            }           
            // Scrolls even when there were neither warnings nor errors and nothing was added.
            view.ScrollLogToEnd();
        }

        public void ClearLogEntries()
        {
            this.model.ClearLogEntries();
        }

        /// <summary>
        /// Returns whatever string the model's SaveProjectAs produces; the two overloads differ
        /// only in whether a name is passed.
        /// </summary>
        public String SaveProjectAs(String name, String path, WorkflowProject workflowProject)
        {
            return this.model.SaveProjectAs(name, path, workflowProject);
        }

        public String SaveProjectAs(String path, WorkflowProject workflowProject)
        {
            return this.model.SaveProjectAs(path, workflowProject);
        }

        #endregion

    }
}
