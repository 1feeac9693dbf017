/*
 * Workflow activity that picks a random whole number between two inputs, plus the validator that
 * checks it at design time. Execute expands string properties, converts MinNumber and MaxNumber to
 * integers through LocalUtilities, and draws from one Random instance shared by every
 * RandomNumber. It then writes the result to Output as a string. RandomNumberValidator type-checks
 * the two inputs only when they hold literal values rather than bindings, and it also checks the
 * fault handler that StopOnError relies on.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions
{
    using System;
    using System.CodeDom;
    using System.ComponentModel;
    using System.Drawing;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;

    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions.Properties;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.User;

    #region Designer Attributes
    [LocDisplayName("ActivityName_RandomNumber", typeof(RandomNumber))]
    [LocDescription("ActivityDesc_RandomNumber", typeof(RandomNumber))]
    [ActivityValidator(typeof(RandomNumberValidator))]
    [ToolboxBitmap(typeof(RandomNumber), "Resources.000_GetRandomNumber_h32bit_16.png")]
    [BaseActivityDesigner(AssemblyType = typeof(RandomNumber), ImageResourceName = "Resources.000_GetRandomNumber_h32bit_32.png")]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityTreePath("ActivityTreePath_WorkflowControl_MathFunctions", typeof(RandomNumber))]
    #endregion
    public class RandomNumber : ActivityBase
    {
        #region Property Definitions
        /// <summary>
        /// Registered as object so that the property can hold either text typed in the editor or a
        /// binding to any listed BindTypes. It becomes a number only in Execute.
        /// </summary>
        public static DependencyProperty MinNumberProperty = DependencyProperty.Register("MinNumber", typeof(object), typeof(RandomNumber));
        [TextEditorOptions(SingleLineMode = true)]
        [BindTypes(typeof(int), typeof(string), typeof(short), typeof(long), typeof(ushort), typeof(uint), typeof(ulong), typeof(float), typeof(double), typeof(decimal), typeof(byte), typeof(bool), typeof(sbyte))]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocCategory("Parameters", typeof(RandomNumber))]
        [LocDisplayName("PropName_MinimumNumber", typeof(RandomNumber))]
        [LocDescription("PropDesc_MinimumNumber", typeof(RandomNumber))]
        #endregion
        public object MinNumber
        {
            get { return base.GetValue(RandomNumber.MinNumberProperty); }
            set { base.SetValue(RandomNumber.MinNumberProperty, value); }
        }

        #region Property Definitions
        public static DependencyProperty MaxNumberProperty = DependencyProperty.Register("MaxNumber", typeof(object), typeof(RandomNumber));
        [TextEditorOptions(SingleLineMode = true)]
        [BindTypes(typeof(int), typeof(string), typeof(short), typeof(long), typeof(ushort), typeof(uint), typeof(ulong), typeof(float), typeof(double), typeof(decimal), typeof(byte), typeof(bool), typeof(sbyte))]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocCategory("Parameters", typeof(RandomNumber))]
        [LocDisplayName("PropName_MaximumNumber", typeof(RandomNumber))]
        [LocDescription("PropDesc_MaximumNumber", typeof(RandomNumber))]
        #endregion
        public object MaxNumber
        {
            get { return base.GetValue(RandomNumber.MaxNumberProperty); }
            set { base.SetValue(RandomNumber.MaxNumberProperty, value); }
        }

        #region Property Definitions
        /// <summary>
        /// Numeric bind types are allowed, but Execute stores a string here, e.g. "4".
        /// </summary>
        public static DependencyProperty OutputProperty = DependencyProperty.Register("Output", typeof(object), typeof(RandomNumber));
        [Output()]
        [BindTypes(typeof(int), typeof(string), typeof(short), typeof(long), typeof(ushort), typeof(uint), typeof(ulong), typeof(float), typeof(double), typeof(decimal), typeof(byte), typeof(bool), typeof(sbyte))]
        [ReadOnly(true)]
        [LocCategory("Category_ReadOnlyOutput")]
        [LocDisplayName("PropName_RandomValue", typeof(RandomNumber))]
        [LocDescription("PropDesc_RandomValue", typeof(RandomNumber))]
        #endregion
        public object Output
        {
            get { return base.GetValue(RandomNumber.OutputProperty); }
            set { base.SetValue(RandomNumber.OutputProperty, value); }
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Runs before MinNumber and MaxNumber are read, so the conversions below see the
            // values it leaves.
            this.ExpandStringProperties(executionContext.Activity);
            try
            {
                // ConvertObjectToInt32 tries bool, then decimal, then Convert.ToInt32. "True"
                // gives 1 and "3.7" is truncated to 3. A null property fails at ToString inside
                // this try and is reported through the catch.
                int iMinNumber = LocalUtilities.ConvertObjectToInt32(MinNumber.ToString());
                int iMaxNumber = LocalUtilities.ConvertObjectToInt32(MaxNumber.ToString());

                int iNextNumber;
                // _rngNumber is static and shared by all instances, and Random is not built for
                // concurrent calls, so each draw is serialized on it.
                lock (_rngNumber)
                {
                    // Random.Next excludes its upper bound, so one is added to make MaxNumber
                    // reachable. For example, min 1 and max 6 call Next(1, 7) and yield 1 to 6,
                    // and min 3 with max 3 always yields 3.
                    iNextNumber = _rngNumber.Next(iMinNumber, iMaxNumber + 1);
                }

                Output = iNextNumber.ToString();
            }
            catch (Exception ex)
            {
                // The original message goes into ERR_SomeError, and the inner exception's full
                // text is appended only when one exists.
                string sMessage = string.Format(Resources.ERR_SomeError, ex.Message.ToString());

                if (ex.InnerException != null && ex.InnerException.ToString().Length > 0)
                {
                    sMessage += string.Format(Resources.ERR_AdditionalErrorInfo, ex.InnerException.ToString());
                }

                // The new exception carries only the composed message, not the caught exception.
                throw new Exception(sMessage);
            }

            return ActivityExecutionStatus.Closed;
        }

        #region Component Designer generated code

        /// <summary>
        /// This method is required for correct serialization.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            // 
            // randomNumber
            // 
            this.Name = "randomNumber";
        }
        #endregion

        #region Class Constructor

        /// <summary>
        /// Created once for the type and seeded from Environment.TickCount, so all RandomNumber
        /// activities in the process draw from one sequence.
        /// </summary>
        private static Random _rngNumber = new Random(Environment.TickCount);

        public RandomNumber() 
        {
            InitializeComponent();
        }
        #endregion
    }

    public class RandomNumberValidator : ActivityValidator
    {
        #region Custom Validation

        /// <summary>
        /// Returns a new collection, which stays empty unless obj is a RandomNumber that already
        /// has a parent.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            RandomNumber myActivity = obj as RandomNumber;
            ValidationErrorCollection errors = new ValidationErrorCollection();

            if (myActivity != null && myActivity.Parent != null)
            {
                // Required
                if (!LocalUtilities.ValidateObjectBindings(myActivity, RandomNumber.MinNumberProperty, myActivity.MinNumber, ref errors))
                {
                    // Reached only when the property is unbound, non-empty and contains no binding
                    // string, so only literal values are checked as integers. The non-empty check
                    // in ValidateObjectBindings keeps this ToString off a null value.
                    LocalUtilities.ValidateStringAsInt32(myActivity, RandomNumber.MinNumberProperty, myActivity.MinNumber.ToString(), ref errors);
                }

                if (!LocalUtilities.ValidateObjectBindings(myActivity, RandomNumber.MaxNumberProperty, myActivity.MaxNumber, ref errors))
                {
                    LocalUtilities.ValidateStringAsInt32(myActivity, RandomNumber.MaxNumberProperty, myActivity.MaxNumber.ToString(), ref errors);
                }

                // Adds an error when StopOnError is false but no FaultHandlersActivity child with
                // contents is found.
                LocalUtilities.ValidateStopOnError(myActivity, ref errors);
            }

            return errors;
        }
        #endregion
    }
}
