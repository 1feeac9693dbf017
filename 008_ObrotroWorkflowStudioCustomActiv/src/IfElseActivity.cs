/*
 * Runs one of two SequenceActivity children based on the string Condition. Execute first expands
 * string properties and evaluates Condition with GlobalUtilities.IsConditionTrue. It then picks
 * the first sequence child for true or the second for false, and subscribes OnChildDone to that
 * child's Closed event before scheduling it. Execute returns Executing, so the activity stays open
 * until OnChildDone unsubscribes and closes it. If fewer than two sequence children exist, Execute
 * throws and no branch runs.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Drawing.Drawing2D;
using System.Workflow.Activities;

using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2.Properties;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2
{
	#region BEGIN IfElseActivity DEFINITION
    [Obrotro.WorkflowStudio.Common.LocDisplayNameAttribute("ActivityName_IfElse", typeof(IfElseActivity))]
    [Obrotro.WorkflowStudio.Common.LocDescription("ActivityDesc_IfElse", typeof(IfElseActivity))]
    [ActivityTreePath("ActivityTreePath_WorkflowControl", typeof(IfElseActivity))]
    [System.Drawing.ToolboxBitmap(typeof(IfElseActivity), "Resources.IfElse16.png")]
    [BaseActivityDesigner(ImageResourceName = "Resources.IfElse32.png", AssemblyType = typeof(IfElseActivity))]
    [ActivityValidator(typeof(IfElseActivityValidator))]
    [Designer(typeof(System.Workflow.ComponentModel.Design.ParallelActivityDesigner))]
    [ToolboxItem(typeof(Obrotro.WorkflowStudio.Common.IfElseActivityToolboxItem))]
	public class IfElseActivity : ActivityBase
	{
		#region DEFINE PUBLIC PROPERTIES

        #region DEFINE Condition PROPERTY
        /// <summary>
        /// Registered as Object, while the Condition wrapper reads it with a string cast and writes
        /// it as a string.
        /// </summary>
        public static DependencyProperty ConditionProperty
        	= DependencyProperty.Register("Condition", typeof(Object), typeof(IfElseActivity));
        [Obrotro.WorkflowStudio.Common.LocDisplayNameAttribute("PropName_Condition", typeof(IfElseActivity))]
        [Obrotro.WorkflowStudio.Common.LocDescription("PropDesc_Condition", typeof(IfElseActivity))]
        [Obrotro.WorkflowStudio.Common.LocCategory("Parameters", typeof(IfElseActivity))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [ShowInWFSEditors]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string Condition
        {
            get
            {
                return ((string)(base.GetValue(IfElseActivity.ConditionProperty)));
            }
            set
            {
                base.SetValue(IfElseActivity.ConditionProperty, value);
            }
        }
        #endregion DEFINE Condition PROPERTY

		#endregion DEFINE PUBLIC PROPERTIES
		
        #region DEFINE CONSTRUCTORS

        /// <summary>
        /// InitializeComponent gives each new instance the default name "ifElse".
        /// </summary>
        public IfElseActivity()
        {
            this.InitializeComponent();
        } // public IfElseActivity()

        #endregion DEFINE CONSTRUCTORS

        #region DEFINE PUBLIC METHODS

        /// <summary>
        /// The context parameter is checked first because every later step schedules work through
        /// it.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Check executionContext param
        	if (executionContext == null)
        		throw new ArgumentNullException(Resources.ERR_ExecutionContext_Null);

            // This runs before Condition is read below, so any expansion it applies is in effect
            // when the condition is evaluated.
            base.ExpandStringProperties(executionContext.Activity);

            bool isTrue = GlobalUtilities.IsConditionTrue(Condition);

            // there should be exactly 2 children, which should both be sequence activities
            int ifBranch = -1;
            int elseBranch = -1;
            // Only SequenceActivity children count, in collection order, and the loop stops at the
            // second one. For example, children sequence, other, sequence, sequence give ifBranch
            // 0 and elseBranch 2, and the last sequence is never run.
            for (int i = 0; i < this.Activities.Count; i++)
            {
                if (this.Activities[i] is SequenceActivity)
                {
                    if (ifBranch == -1)
                    {
                        ifBranch = i;
                    }
                    else if (elseBranch == -1)
                    {
                        elseBranch = i;
                        break;
                    }
                }
            }

            // Both indexes must be found. With zero or one sequence child, control falls to the
            // throw and nothing is scheduled.
            if (ifBranch != -1 && elseBranch != -1)
            {
                if (isTrue)
                {
                    Activity childToExecute = this.Activities[ifBranch];
                    // The handler is attached before ExecuteActivity so the child's closing is
                    // observed by OnChildDone.
                    childToExecute.Closed += new EventHandler<ActivityExecutionStatusChangedEventArgs>(OnChildDone);
                    executionContext.ExecuteActivity(childToExecute);
                }
                else
                {
                    Activity childToExecute = this.Activities[elseBranch];
                    childToExecute.Closed += new EventHandler<ActivityExecutionStatusChangedEventArgs>(OnChildDone);
                    executionContext.ExecuteActivity(childToExecute);
                }

                // Returning Executing leaves this activity open; it closes only when OnChildDone
                // calls CloseActivity after the chosen branch finishes.
                return ActivityExecutionStatus.Executing;
            }
            else
            {
                throw new Exception(Resources.ERR_Invalid_Activity_Configuration);
            }
        }
        #endregion DEFINE PUBLIC METHODS

        #region DEFINE PRIVATE METHODS

        /// <summary>
        /// Called with the execution context as sender when the scheduled branch closes. It rejects
        /// null arguments and contexts that do not belong to an IfElseActivity.
        /// </summary>
        private void OnChildDone(object contextObj, ActivityExecutionStatusChangedEventArgs aescEventArg)
        {
            //Check eventArg param
            if (aescEventArg == null)
            {
                throw new ArgumentNullException(Resources.ERR_OnChildDone_Null);
            }

            //Check contextObj param
            if (contextObj == null || contextObj is ActivityExecutionContext == false)
            {
                throw new ArgumentNullException(Resources.ERR_Context_Parameter_for_OnChildDone);
            }

            ActivityExecutionContext context = contextObj as ActivityExecutionContext;
            IfElseActivity parent = context.Activity as IfElseActivity;

            //Check parent start condition
            if (parent == null)
            {
                throw new ArgumentException(Resources.ERR_OnChildDone_Not_Called);
            }

            // Removing the handler means a later close of the same child will not call this method
            // again.
            aescEventArg.Activity.Closed -= OnChildDone;

            // Closing here completes the Executing status that Execute returned. The branch that
            // was not chosen is never scheduled.
            context.CloseActivity();

        } // private void OnChildDone()
        #endregion DEFINE PRIVATE METHODS

        #region Designer generated code

        /// <summary>
        /// Supplies the default name used by the constructor.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "ifElse";
        }
        #endregion Designer generated code

    } // public class IfElseActivity : ActivityBase
    #endregion END MODEL DEFINITION
} // namespace Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2
