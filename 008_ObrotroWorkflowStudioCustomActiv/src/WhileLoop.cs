namespace Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2
{
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2.Properties;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.User;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.Runtime;
    using System.Workflow.Activities;
    using System.Workflow.Activities.Rules;

    #region Class WhileLoop

    /// <summary>
    /// This is a while loop Activity that executes its childern while a given input condition holds true
    /// </summary>
    [LocDisplayName("ActivityName_WhileLoop", typeof(WhileLoop))]
    [LocDescription("ActivityDesc_WhileLoop", typeof(WhileLoop))]
    [ActivityTreePath("ActivityTreePath_WorkflowControl", typeof(WhileLoop))]
    [Designer(typeof(ForEachActivityDesigner))]
    [ActivityValidator(typeof(WhileLoopValidator))]
    [ToolboxItem(typeof(ForEachActivityToolboxItem))]
    [ActivityReferenceAssemblies(new string[] { "Common, Version=1.0.0.0, Culture=neutral, PublicKeyToken=78e03b5295a4e20d" })]
    [ToolboxBitmap(typeof(WhileLoop), "Resources.While16.png")]
    [BaseActivityDesigner(ImageResourceName = "Resources.While32.png", AssemblyType = typeof(WhileLoop))]
    public class WhileLoop : ActivityBase
    {
        #region member variables

        // dependency properties
        public static DependencyProperty ConditionProperty = DependencyProperty.Register("Condition", typeof(string), typeof(WhileLoop));
        // Typed as object so it can hold one of the numeric types listed on the property, or a
        // string that is either digits or a binding.
        public static DependencyProperty MaxExecuteCountProperty = DependencyProperty.Register("MaxExecuteCount", typeof(object), typeof(WhileLoop));

        //properties
        decimal iterationCount = 0;
        // Null means no iteration limit. It is only set in Execute, from MaxExecuteCount.
        decimal? maxIteration = null;

        #endregion member variables

        public WhileLoop()
        {
            InitializeComponent();
            // A null or empty condition is skipped in ExecuteAgain, so MaxExecuteCount is then the
            // only way the loop ends by itself.
            Condition = null;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "whileLoop";
        }

        #region Properties

        /// <summary>
        /// This is the current iteration ID. This read-only property provides the current index 
        /// to any activity within a WhileLoop activity, incrementing every time the execution starts the next iteration.
        /// </summary>
        [ReadOnly(true)]
        [Browsable(true)]
        [LocDescription("PropDesc_CurrentCounter", typeof(WhileLoop))]
        [ShowInWFSEditors]
        [LocCategory("Category_ReadOnlyOutput", typeof(WhileLoop))]
        [LocDisplayName("PropName_CurrentCounter", typeof(WhileLoop))]
        public decimal CurrentCounter
        {
            get
            {
                return iterationCount;
            }
            set
            {
                iterationCount = value;
            }
        }

        /// <summary>
        /// This is an expression that controls when the While loop exits. Valid statements for this property include: 
        /// "true", "(true AND false) OR (true)", "(VerifyStatus() != "Pass") AND (VerifyCounter() != "10")", etc.
        /// </summary>
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescription("PropDesc_LoopActivityCondition", typeof(WhileLoop))]
        [LocDisplayName("PropName_Condition", typeof(WhileLoop))]
        [LocCategory("Category_ParametersOptional", typeof(WhileLoop))]
        public String Condition
        {
            get
            {
                return (System.String)GetValue(ConditionProperty);
            }
            set
            {
                SetValue(ConditionProperty, value);
            }
        }

        /// <summary>
        /// This can be used to limit the number of times the execution cycles through this activity. Valid values include any positive integers and blank.
        /// </summary>
        [TextEditorOptions(SingleLineMode = true)]
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescription("PropDesc_MaximumExecutionCount", typeof(WhileLoop))]
        [LocDisplayName("PropName_MaximumExecutionCount", typeof(WhileLoop))]
        [LocDefaultValue(typeof(String), null, typeof(WhileLoop), ResourceSet = "Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2.EnglishOnly")]
        [BindTypes(new Type[]{typeof(Int32), typeof(UInt32),
                                   typeof(Int32), typeof(Int16), typeof(Int64),
                                   typeof(UInt16), typeof(UInt64), typeof(Int64),
                                   typeof(Decimal), typeof(Int16),
                                   typeof(String)}), LocCategory("Category_ParametersOptional", typeof(WhileLoop))]
        public Object MaxExecuteCount
        {
            get
            {
                return GetValue(MaxExecuteCountProperty);
            }
            set
            {
                SetValue(MaxExecuteCountProperty, value);
            }
        }

        #endregion properties

        #region Execute
        // Reports Executing so the activity stays open until ExecuteAgain or OnChildDone closes
        // it. With no enabled children it closes at once, without evaluating the condition or
        // reading MaxExecuteCount.
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            if (executionContext == null)
            {
                throw new ArgumentNullException(Resources.ERR_ExecutionContext_Null);
            }
            // execute children if any
            if (EnabledActivities.Count > 0)
            {
                if (MaxExecuteCount != null)
                {
                    // A string is expanded, so a binding string gives its bound value, and parsed as
                    // an int. A non-numeric or out-of-range result throws FormatException or
                    // OverflowException here, not the conversion error below.
                    if (MaxExecuteCount is String)
                        maxIteration = int.Parse(ExpandString(MaxExecuteCount.ToString(), executionContext.Activity));
                    else
                        try
                        {
                            // Any other value goes through Convert.ToDecimal. A failure is
                            // rethrown as one generic exception carrying the resource message, and
                            // the original exception is not kept.
                            maxIteration = Convert.ToDecimal(MaxExecuteCount);
                        }
                        catch
                        {
                            throw new Exception(Resources.ERR_MaximumExecutionCount_Convert);
                        }
                }
                ExecuteAgain(executionContext);
                return ActivityExecutionStatus.Executing;
            }
            // no children, so we're done!
            return ActivityExecutionStatus.Closed;
        }

        // Runs one pass: it counts the pass, checks the exit rules, then schedules the first
        // enabled child. CurrentCounter is raised before the checks, so it is 1 on the first pass
        // and ends one above the number of completed passes.
        private void ExecuteAgain(ActivityExecutionContext executionContext)
        {
            CurrentCounter++;
            string conditionValue = null;
            if (Condition != null && Condition.Length > 0)
            {
                // The condition text is expanded again on every pass, so bindings and method
                // references inside it see values changed by the previous pass.
                conditionValue = ExpandString(Condition, executionContext.Activity);
            }
            // Either rule ends the loop, and the condition is checked first. Example for the
            // limit: with MaxExecuteCount 3, the fourth call raises the counter to 4. Then 4 - 1
            // equals 3, so the loop closes after three passes. With 0 it closes before any child
            // runs.
            if (Condition != null && Condition.Length > 0 && !GlobalUtilities.GetBooleanValue(conditionValue)
                || maxIteration != null && maxIteration == (CurrentCounter - 1))
            {
                executionContext.CloseActivity();
                return;
            }
            // Only the first enabled child is scheduled. Each pass gets a new execution context,
            // so the child runs as a fresh instance and does not reuse the closed one.
            ActivityExecutionContext exeChildContext = executionContext.ExecutionContextManager.CreateExecutionContext(this.EnabledActivities[0]);
            Activity exeChild = exeChildContext.Activity;
            // register for the child completion event
            exeChild.Closed += this.OnChildDone;
            exeChildContext.ExecuteActivity(exeChild);
        }

        // Handles the Closed event of the child instance. The sender is the loop's own execution
        // context, which is checked below.
        private void OnChildDone(Object contextObj, ActivityExecutionStatusChangedEventArgs aescEventArg)
        {
            if (aescEventArg == null)
            {
                throw new ArgumentNullException(Resources.ERR_OnChildDone_Null);
            }
            if (contextObj == null || contextObj is ActivityExecutionContext == false)
            {
                throw new ArgumentNullException(Resources.ERR_Context_Parameter_for_OnChildDone);
            }
            ActivityExecutionContext context = contextObj as System.Workflow.ComponentModel.ActivityExecutionContext;

            //callback must have been called by the ST-AR we scheduled
            // validate the assumptions
            if (context.Activity as WhileLoop == null)
            {
                throw new ArgumentException(Resources.ERR_OnChildDone_Not_Called);
            }

            // unregister and complete the execution context
            aescEventArg.Activity.Closed -= this.OnChildDone;
            // A parent cannot close while a child context it created is still open. Each pass's
            // context is therefore completed here, before the next pass or the close.
            context.ExecutionContextManager.CompleteExecutionContext(context.ExecutionContextManager.GetExecutionContext(aescEventArg.Activity));

            //Continue execution if the activity has not been cancelled
            if (this.ExecutionStatus == ActivityExecutionStatus.Executing)
            {
                // Only a loop that is still Executing starts another pass. When it is cancelling
                // or faulting, the children are not run again and the activity closes.
                ExecuteAgain(context);
            }
            else
            {
                context.CloseActivity();
            }
        }

        #endregion Execute
    }

    #endregion

    #region Class WhileLoopValidator

    /// <summary>
    /// User defined Validator class for WhileLoop.
    /// </summary>
    public class WhileLoopValidator : ActivityValidator
    {
        /// <summary>
        /// This method is used for validating WhileLoop.
        /// </summary>
        /// <param name="manager">ValidationManager Instance</param>
        /// <param name="obj">Instance of Object</param>
        /// <returns>Validation Error collection.</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, Object obj)
        {
            WhileLoop loop = obj as WhileLoop;
            ValidationErrorCollection errors = new ValidationErrorCollection();
            // NOTE: Validate method is the WorkflowStudio way of getting the activity before it's added to designer.
            // thus, activity.Parent is null which is what indicates the activity is not added to the designer
            if (loop == null || loop.Parent == null)
                return errors;

            // loop termination condition is required to be set if max execute count is not set
            if (!GlobalUtilities.StringValidates(loop, loop.Condition, WhileLoop.ConditionProperty) &&
                (!GlobalUtilities.BindingValidates(loop, WhileLoop.MaxExecuteCountProperty) && 
                    loop.MaxExecuteCount == null))
            {
                // The third argument true marks this as a warning. A loop with neither a condition
                // nor a maximum count still passes validation.
                errors.Add(new ValidationError(Resources.VALERR_LoopActivityCondition, 101, true, EnglishOnly.Activity_Prop_Condition));
            }

            // if max execute count is set, then it needs to be valid as well
            if (loop.MaxExecuteCount != null)
            {
                // either a valid int or a binding
                string maxExecuteCount = loop.MaxExecuteCount.ToString();
                // The value is checked through its string form. A bound value is accepted here as
                // it stands; only a literal must pass the Int32 check.
                if (!GlobalUtilities.StringContainsBindingString(maxExecuteCount) && 
                    !GlobalUtilities.Int32Validates(maxExecuteCount))
                {
                    // Unlike the condition warning, this is an error (isWarning is false).
                    errors.Add(new ValidationError(Resources.VALERR_MaxExecuteCount, 101, false, EnglishOnly.Activity_Prop_MaxExecuteCount));
                }
            }

            // With StopOnError off, a FaultHandlersActivity child holding at least one handler is
            // required. A missing one and an empty one give the same error.
            if (!loop.StopOnError)
            {
                bool found = false;
                //check for Fault handling Xaml
                if (loop.Activities != null)
                {
                    // The search stops at the first FaultHandlersActivity. The exact type is
                    // compared, so a subclass does not count.
                    for (int i = 0; (i < loop.Activities.Count) && !found; i++)
                    {
                        if (loop.Activities[i].GetType() == typeof(FaultHandlersActivity))
                        {
                            found = true;
                            CompositeActivity ca = (CompositeActivity)loop.Activities[i];
                            if (ca.Activities == null || ca.Activities.Count == 0)
                            {
                                errors.Add(new ValidationError(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError, GlobalUtilities.GetPropertyDisplayName(loop, EnglishOnly.ActivityProp_StopOnError)), 101, false, EnglishOnly.ActivityProp_StopOnError));
                            }
                        }
                    }
                    // When Activities is null, neither check runs and no StopOnError error is
                    // added.
                    if (!found)
                    {
                        errors.Add(new ValidationError(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError, GlobalUtilities.GetPropertyDisplayName(loop, EnglishOnly.ActivityProp_StopOnError)), 101, false, EnglishOnly.ActivityProp_StopOnError));
                    }
                }
            }
            return errors;
        }
    }

    #endregion
}
