/*
 * Defines a workflow activity that, when run, passes a name and a value to TrackData and then
 * finishes through the base class's Execute. ExpandStringProperties runs on the executing activity
 * before the tracking call, so TrackData receives DataName and Value after any expansion. Both
 * inputs are held as dependency properties registered on this class, which the designer attributes
 * expose for editing and serialization. Design-time checks are delegated to
 * WriteUserTrackingDataValidator.
 */
namespace Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2
{
    using Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2.Properties;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.User;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.Runtime;
	using System.Workflow.Activities;
    using System.Workflow.Activities.Rules;
	using Obrotro.WorkflowStudio.CustomActivities.Editors;
    
	#region Class WriteMessage

	/// <summary>
	/// DataName is a string in the optional parameters category, while Value is an object in the
	/// main Parameters category. Both are edited with the multi-line TextEditor, except that
	/// DataName is limited to single-line mode.
	/// </summary>
	[LocDisplayName("ActivityName_WriteOutputMessage", typeof(WriteMessage))]
    [LocDescription("ActivityDesc_WriteOutputMessage", typeof(WriteMessage))]
    [ActivityTreePath("ActivityTreePath_WorkflowControl_Debugging", typeof(WriteMessage))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityValidator(typeof(WriteUserTrackingDataValidator))]
    [ToolboxBitmap(typeof(WriteMessage), "Resources.000_WriteOutputMessage_h32bit_16.png")]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_WriteOutputMessage_h32bit_32.png", AssemblyType = typeof(WriteMessage))]
    public class WriteMessage : ActivityBase
    {
		#region member variables

        // dependency properties
        public static DependencyProperty DataNameProperty = DependencyProperty.Register("DataName", typeof(string), typeof(WriteMessage));
        /// <summary>
        /// Registered as object rather than string, so Value can hold non-text data as well as
        /// message text.
        /// </summary>
        public static DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(WriteMessage));

		#endregion member variables
		
        #region Constructor
        public WriteMessage()
        {
            InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "writeMessage";
        }

        #endregion Constructor

        #region Execute Method

        /// <summary>
        /// The order of steps matters here. Expansion must come before TrackData, so that any
        /// change it makes to DataName or Value is reflected in what gets tracked.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            //expand all string properties
            ExpandStringProperties(executionContext.Activity);

            TrackData(DataName, Value);

            // The completion status is left entirely to the base class's Execute.
            return base.Execute(executionContext);
        }

        #endregion

		#region Properties
        /// <summary>
        /// This is optional. It is the name used to refer to a value.
        /// </summary>
        [Browsable(true)]
        [LocCategory("Category_ParametersOptional", typeof(WriteMessage))]
        [LocDisplayName("PropName_WriteUserTrackingDataName", typeof(WriteMessage))]
        [LocDescription("PropDesc_WriteUserTrackingDataName", typeof(WriteMessage))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [TextEditorOptions(SingleLineMode = true), Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public String DataName
        {
            get
            {
                // Returns null when the property is unset. A non-string stored value would make
                // this cast throw InvalidCastException.
                return (System.String)GetValue(DataNameProperty);
            }
            set
            {
                SetValue(DataNameProperty, value);
            }
        }

        /// <summary>
        /// This is the message that you would like shown in the activity output. Press SHIFT+ENTER to add a new line.
        /// </summary>
        [Browsable(true)]
        [LocCategory("Parameters", typeof(WriteMessage))]
        [LocDisplayName("PropName_OutputMessage", typeof(WriteMessage))]
        [LocDescription("PropDesc_OutputMessage", typeof(WriteMessage))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Object Value
        {
            get
            {
                // Returns the stored object as-is, with no cast, so any type passes through to
                // TrackData.
                return GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        #endregion
    }

    #endregion
}
