/*
 * Represents one record in a workflow run log: a status, an activity name, a description, a
 * timestamp and an optional event order. All of these are fixed at construction and exposed
 * through get-only properties. Callers can pass a LogEntry.Status directly, or a Workflow
 * Foundation ActivityExecutionStatus or TrackingWorkflowEvent. The matching constructor translates
 * those into the flat Status enum and falls back to Information for any value it has no case for.
 * Status is also the input type of LogEntryStatusToImageSourceConverter. GetData satisfies
 * IDataConverter by returning the entry as one row of string columns.
 */
using System;
using System.Workflow.ComponentModel;
using DAL;
using System.Workflow.Runtime.Tracking;
using System.Data;

namespace WFSDesignerLibrary
{
        public class LogEntry : IDataConverter
        {
            #region Public enum 
            /// <summary>
            /// Flat list covering general log levels, user tracking data, workflow-level tracking
            /// events and activity execution states. The three Closed_ variants can only come from
            /// the constructors that take a Status, because the ActivityExecutionStatus constructor
            /// maps Closed to plain ActivityExecutionStatus_Closed.
            /// </summary>
            public enum Status
            {
                Information,
                Warning,
                Error,
                UserTrackingData,
                UserTrackingDataInformation,
                UserTrackingDataWarning,
                UserTrackingDataError,
                TrackingWorkflowEvent_Created,
                TrackingWorkflowEvent_Completed,
                TrackingWorkflowEvent_Idle,
                TrackingWorkflowEvent_Suspended,
                TrackingWorkflowEvent_Resumed,
                TrackingWorkflowEvent_Persisted,
                TrackingWorkflowEvent_Unloaded,
                TrackingWorkflowEvent_Loaded,
                TrackingWorkflowEvent_Exception,
                TrackingWorkflowEvent_Terminated,
                TrackingWorkflowEvent_Aborted,
                TrackingWorkflowEvent_Changed,
                TrackingWorkflowEvent_Started,
                ActivityExecutionStatus_Initialized,
                ActivityExecutionStatus_Executing,
                ActivityExecutionStatus_Canceling,
                ActivityExecutionStatus_Closed,
                ActivityExecutionStatus_Compensating,
                ActivityExecutionStatus_Faulting,
                ActivityExecutionStatus_Closed_Cancelled,
                ActivityExecutionStatus_Closed_Compensated,
                ActivityExecutionStatus_Closed_Faulted
            }
            #endregion

            #region private variables
                private DateTime logDateTime;
                private string logDescription;
                private LogEntry.Status entryStatus;
                private string activityName;
                /// <summary>
                /// Stays 0 unless a constructor that takes an eventOrder argument sets it.
                /// </summary>
                private int eventOrder;
            #endregion

            #region Constructors
                
                /// <summary>
                /// Leaves eventOrder at its default of 0.
                /// </summary>
                public LogEntry(LogEntry.Status status,string activityName, string logDescription, DateTime logDateTime)
                {
                    this.logDateTime = logDateTime;
                    this.logDescription = logDescription;
                    this.entryStatus = status;
                    this.activityName = activityName;
                }

                public LogEntry(LogEntry.Status status, string activityName, string logDescription, DateTime logDateTime, int eventOrder)
                {
                    this.logDateTime = logDateTime;
                    this.logDescription = logDescription;
                    this.entryStatus = status;
                    this.activityName = activityName;
                    this.eventOrder = eventOrder;
                }


                /// <summary>
                /// Maps the six ActivityExecutionStatus members that have cases onto their
                /// ActivityExecutionStatus_ counterparts; any other value becomes Information.
                /// </summary>
                public LogEntry(ActivityExecutionStatus status, string activityName, string logDescription, DateTime logDateTime,int eventOrder)
                {
                    switch (status)
                    {
                        case ActivityExecutionStatus.Faulting:
                            this.entryStatus = LogEntry.Status.ActivityExecutionStatus_Faulting;
                            break;
                        case ActivityExecutionStatus.Canceling:
                            this.entryStatus = LogEntry.Status.ActivityExecutionStatus_Canceling;
                            break;
                        case ActivityExecutionStatus.Closed:
                            this.entryStatus = LogEntry.Status.ActivityExecutionStatus_Closed;
                            break;
                        case ActivityExecutionStatus.Compensating:
                            this.entryStatus = LogEntry.Status.ActivityExecutionStatus_Compensating;
                            break;
                        case ActivityExecutionStatus.Executing:
                            this.entryStatus = LogEntry.Status.ActivityExecutionStatus_Executing;
                            break;
                        case ActivityExecutionStatus.Initialized:
                            this.entryStatus = LogEntry.Status.ActivityExecutionStatus_Initialized;
                            break;
                        default:
                            this.entryStatus = LogEntry.Status.Information;
                            break;
                    }

                    this.logDateTime = logDateTime;
                    this.logDescription = logDescription;
                    this.activityName = activityName;
                    this.eventOrder = eventOrder;
                }

                /// <summary>
                /// Maps thirteen tracking workflow events one-to-one onto TrackingWorkflowEvent_
                /// statuses, with Information for any other value.
                /// </summary>
                public LogEntry(TrackingWorkflowEvent status, string activityName, string logDescription, DateTime logDateTime,int eventOrder)
                {
                    switch (status)
                    {
                        case TrackingWorkflowEvent.Aborted:
                            this.entryStatus = LogEntry.Status.TrackingWorkflowEvent_Aborted;
                            break;
                        case TrackingWorkflowEvent.Changed:
                            this.entryStatus = LogEntry.Status.TrackingWorkflowEvent_Changed;
                            break;
                        case TrackingWorkflowEvent.Completed:
                            this.entryStatus = LogEntry.Status.TrackingWorkflowEvent_Completed;
                            break;
                        case TrackingWorkflowEvent.Created:
                            this.entryStatus = LogEntry.Status.TrackingWorkflowEvent_Created;
                            break;
                        case TrackingWorkflowEvent.Exception:
                            this.entryStatus = LogEntry.Status.TrackingWorkflowEvent_Exception;
                            break;
                        case TrackingWorkflowEvent.Idle:
                            this.entryStatus = LogEntry.Status.TrackingWorkflowEvent_Idle;
                            break;
                        case TrackingWorkflowEvent.Loaded:
                            this.entryStatus = LogEntry.Status.TrackingWorkflowEvent_Loaded;
                            break;
                        case TrackingWorkflowEvent.Persisted:
                            this.entryStatus = LogEntry.Status.TrackingWorkflowEvent_Persisted;
                            break;
                        case TrackingWorkflowEvent.Resumed:
                            this.entryStatus = LogEntry.Status.TrackingWorkflowEvent_Resumed;
                            break;
                        case TrackingWorkflowEvent.Started:
                            this.entryStatus = LogEntry.Status.TrackingWorkflowEvent_Started;
                            break;
                        case TrackingWorkflowEvent.Suspended:
                            this.entryStatus = LogEntry.Status.TrackingWorkflowEvent_Suspended;
                            break;
                        case TrackingWorkflowEvent.Terminated:
                            this.entryStatus = LogEntry.Status.TrackingWorkflowEvent_Terminated;
                            break;
                        case TrackingWorkflowEvent.Unloaded:
                            this.entryStatus = LogEntry.Status.TrackingWorkflowEvent_Unloaded;
                            break;
                        default:
                            this.entryStatus = LogEntry.Status.Information;
                            break;
                    }

                    this.logDateTime = logDateTime;
                    this.logDescription = logDescription;
                    this.activityName = activityName;
                    this.eventOrder = eventOrder;
                }
                #endregion

            #region Public properties

                public DateTime LogDateTime
                {
                    get { return logDateTime; }
                }

                public string LogDescription
                {
                    get { return logDescription; }
                }

                public string ActivityName
                {
                    get { return activityName; }
                }

                public LogEntry.Status EntryStatus
                {
                    get { return entryStatus; }
                }
                public int EventOrder
                {
                    get { return eventOrder; }
                   
                }
                #endregion

            #region IDataConverter Members

                /// <summary>
                /// Builds a fresh DataTable with three string columns on each call and fills one
                /// row with the activity name, the timestamp as text and the description. Status
                /// and event order are not included.
                /// </summary>
                public DataRow GetData()
                {
                    DataTable dataTable = new DataTable();
                    dataTable.Columns.Add("LogActivityName", typeof(string));
                    // Type.GetType("System.String") resolves to the same type as typeof(string),
                    // so all three columns are strings.
                    dataTable.Columns.Add("LogDateTime", Type.GetType("System.String"));
                    dataTable.Columns.Add("LogDescription", Type.GetType("System.String"));
                    // NewRow gives a row with this table's schema but does not add it to
                    // dataTable.Rows. The returned row is therefore detached, and its table is
                    // reachable only through row.Table.
                    DataRow row = dataTable.NewRow();
                    row["LogActivityName"] = this.activityName;
                    // DateTime.ToString() uses the current culture's general format, so the stored
                    // text has no milliseconds and its layout depends on the machine's culture.
                    row["LogDateTime"] = this.LogDateTime.ToString();
                    row["LogDescription"] = this.LogDescription;
                    return row;
                }

                #endregion
            }
}
