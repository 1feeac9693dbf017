using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using Obrotro.WorkflowStudio.ActivityLibrary;
using Obrotro.WorkflowStudio.ActivityLibrary.Windows;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime;

namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
    //This is the activity class which should be extended from ActivityBase, could be ActivityBase or any existing/new activity
    [System.Drawing.ToolboxBitmap(typeof(EventLog), "Resources.EventLog16.png")]
    [BaseActivityDesigner(ImageResourceName = "Resources.EventLog32.png", AssemblyType = typeof(EventLog))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityValidator(typeof(EventLogValidator))]
    [ActivityTreePath("ActivityTreePath_Windows", typeof(EventLog))]
    [LocDescription("ActivityDesc_WriteEventLog", typeof(EventLog))]
    [LocDisplayName("ActivityName_WriteEventLog", typeof(EventLog))]
    public class EventLog : ActivityBase
    {
        #region Class Constructors

        //Class constructor which initails the InitializeComponent and do the other required operations
        public EventLog()
        {
            //Initialize this activity before doing anything
            InitializeComponent();
            // Loading Default EventID into the property grid
            EventID = "1";
        }
        #endregion
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "writeEventLog";
        }
        
        #region Activity Properties

        public static DependencyProperty EventMessageProperty = DependencyProperty.Register("EventMessage", typeof(System.String), typeof(EventLog));
        /// <summary>
        /// The field default matches DefaultValue, so the property grid shows Error as unchanged.
        /// </summary>
        private EventLogEntryType _EventType = EventLogEntryType.Error;
       
        //The property that would be display in the property window
        [LocCategory("Parameters", typeof(EventLog))]
        [LocDisplayName("PropName_EventType", typeof(EventLog))]
        [LocDescription("PropDesc_EventType", typeof(EventLog))]
        [Browsable(true)]
        [DefaultValue(EventLogEntryType.Error)]
        public EventLogEntryType EventType
        {
            get
            {
                return _EventType;
            }
            set
            {
                _EventType = value;
            }
        }

        //Whenever dependency properties is used call the field as 'PropertyNameProperty' and map the dependency property with the normal property and make it share the same value
        public static DependencyProperty EventIDProperty = DependencyProperty.Register("EventID", typeof(System.String), typeof(EventLog));

        /// <summary>
        /// EventID is typed Object so it can be bound to any of the BindTypes listed. It is turned
        /// into an integer only at execution.
        /// </summary>
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocCategory("Parameters", typeof(EventLog))]
        [LocDisplayName("PropName_EventID", typeof(EventLog))]
        [LocDescription("PropDesc_EventID", typeof(EventLog))]
        [LocDefaultValue(typeof(String), "One", typeof(EventLog), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]
        [BindTypes(new Type[] { typeof(int), typeof(String), typeof(Int16), typeof(Int64), typeof(UInt16), typeof(UInt32), typeof(UInt64), typeof(float), typeof(Double), typeof(Decimal), typeof(Byte), typeof(bool), typeof(sbyte) })]
        [Browsable(true)]
        public Object EventID
        {
            get
            {
                return  base.GetValue(EventLog.EventIDProperty);
            }
            set
            {
                // A null assignment is stored as "1", the same value the constructor sets, so the
                // getter never returns null after a set.
                base.SetValue(EventLog.EventIDProperty,  value == null ? "1" : value);
            }
        }

        //The property that would be display in the property window
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [BindTypes(new Type[] { typeof(int), typeof(String), typeof(Double), typeof(Decimal), typeof(Int16), typeof(Int64), typeof(float) })]
        [LocCategory("Parameters", typeof(EventLog))]
        [LocDisplayName("PropName_EventMessage", typeof(EventLog))]
        [LocDescription("PropDesc_EventMessage", typeof(EventLog))]
        [Browsable(true)]
        public string EventMessage
        {
            get
            {
                return ((String)(base.GetValue(EventLog.EventMessageProperty)));
            }
            set
            {
                base.SetValue(EventLog.EventMessageProperty, value);
                
            }
        }
        #endregion
 
        //After activity is place in the workflow, this is the method which will get invoked when that workflow is executed
        //Any processing logic for the activity would go in here
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Expansion runs before EventID and EventMessage are read, so the conversion and the
            // log call see the expanded values.
            base.ExpandStringProperties(executionContext.Activity);
            try
            {
                // Any bound type ends up as an Int32 event ID here. A null EventMessage makes the
                // following Trim throw, which the catch rewraps.
                Int32 _eventID = ActivityUtilities.LocalUtilities.ConvertObjectToInt32(this.EventID);
                //Logs the event to EventLog
                GlobalUtilities.LogEvent(_eventID, EventType, EventMessage.Trim().ToString());
            }
            catch (Exception ex)
            {
                // The original exception type is lost here. Only its message, plus the inner
                // exception text when non-empty, reaches the caller.
                string outMessage = string.Format(Properties.Resources.ERR_SomeError, ex.Message.ToString());
                if (ex.InnerException != null && ex.InnerException.ToString().Length > 0)
                    outMessage = outMessage + string.Format(Properties.Resources.ERR_AdditionalErrorInfo, ex.InnerException.ToString());

                throw new Exception(outMessage);
            }

            return ActivityExecutionStatus.Closed;
        }
    }
}
