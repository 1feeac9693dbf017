/*
 * Holds one workflow tracking event for display and converts it to a DataRow through
 * IDataConverter. WorkflowEventText maps the event to a localized resource string, and Date is
 * read back in local time. GetData copies these values into a new single-row table with fixed
 * column names.
 */
using System;
using System.Workflow.Runtime.Tracking;
using System.Data;
using System.Globalization;
using DAL;
using Obrotro.WorkflowStudio.Helpers;

namespace UIHelper
{
    public class EventItem : IDataConverter
    {
        /// <summary>
        /// Kept as assigned; the conversion to local time happens only when Date is read.
        /// </summary>
        private DateTime date;
        
        public string WorkflowEventText
        {
            get
            {
                // A value outside the listed cases leaves this empty string.
                string text = "";

                switch (WorkflowEvent)
                {
                    case TrackingWorkflowEvent.Aborted:
                        text = Properties.Resources.Aborted;
                        break;
                    case TrackingWorkflowEvent.Changed:
                        text = Properties.Resources.Changed;
                        break;
                    case TrackingWorkflowEvent.Completed:
                        text = Properties.Resources.Completed;
                        break;
                    case TrackingWorkflowEvent.Created:
                        text = Properties.Resources.Created;
                        break;
                    case TrackingWorkflowEvent.Exception:
                        text = Properties.Resources.Exception;
                        break;
                    case TrackingWorkflowEvent.Idle:
                        text = Properties.Resources.Idle;
                        break;
                    case TrackingWorkflowEvent.Loaded:
                        text = Properties.Resources.Loaded;
                        break;
                    case TrackingWorkflowEvent.Persisted:
                        text = Properties.Resources.Persisted;
                        break;
                    case TrackingWorkflowEvent.Resumed:
                        text = Properties.Resources.Resumed;
                        break;
                    case TrackingWorkflowEvent.Started:
                        text = Properties.Resources.Started;
                        break;
                    case TrackingWorkflowEvent.Suspended:
                        text = Properties.Resources.Suspended;
                        break;
                    case TrackingWorkflowEvent.Terminated:
                        text = Properties.Resources.Terminated;
                        break;
                    case TrackingWorkflowEvent.Unloaded:
                        text = Properties.Resources.Unloaded;
                        break;
                }

                return text;
            }
        }
        public TrackingWorkflowEvent WorkflowEvent { get; set; }
        public string WorkflowName { get; set; }
        /// <summary>
        /// ToLocalTime depends on the stored Kind: a Utc value is shifted, a Local value is
        /// unchanged and an Unspecified value is treated as UTC. Example: 12:00 Utc in a UTC+2 zone
        /// reads back as 14:00.
        /// </summary>
        public DateTime Date { get { return date.ToLocalTime(); } set { date = value; } }
        public string ErrorMessage { get; set; }
        public string Exception { get; set; }


        /// <summary>
        /// Builds a new table on every call, so each row has its own schema. The row comes from
        /// NewRow and is not added to dt.Rows. Event holds the localized text rather than the enum
        /// value.
        /// </summary>
        public DataRow GetData()
        {
            DataTable dt = new DataTable();
            // Makes comparisons and formatting inside the table follow the current UI culture.
            dt.Locale = CultureInfo.CurrentUICulture;

            dt.Columns.Add("Event", System.Type.GetType("System.String"));
            dt.Columns.Add("Date", System.Type.GetType("System.DateTime"));
            dt.Columns.Add("Error", System.Type.GetType("System.String"));
            dt.Columns.Add("Exception", System.Type.GetType("System.String"));
            dt.Columns.Add("WorkflowName", System.Type.GetType("System.String"));
            DataRow dr = dt.NewRow();

            dr["Event"] = WorkflowEventText;
            dr["Date"] = Date;
            dr["Error"] = ErrorMessage;
            dr["Exception"] = Exception;
            dr["WorkflowName"] = WorkflowName;

            return dr;
        }
    }
}
