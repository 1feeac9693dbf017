/*
 * Workflow activity that applies one arithmetic operation to two numeric inputs, plus the
 * validator that checks it at design time. Execute converts Int1 and Int2 to decimals through
 * LocalUtilities and chooses the operation from the Operand field. It then stores the result in
 * Output as a string. Every failure, including the explicit divide-by-zero checks, is rethrown as
 * one exception with a localized message. SimpleMathValidator checks both inputs as decimals when
 * they hold literal values, and it checks the fault handler that StopOnError relies on.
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
    [LocDisplayName("ActivityName_SimpleMath", typeof(SimpleMath))]
    [LocDescription("ActivityDesc_SimpleMath", typeof(SimpleMath))]
    [ActivityValidator(typeof(SimpleMathValidator))]
    [ToolboxBitmap(typeof(SimpleMath), "Resources.000_SimpleMath_h32bit_16.png")]
    [BaseActivityDesigner(AssemblyType = typeof(SimpleMath), ImageResourceName = "Resources.000_SimpleMath_h32bit_32.png")]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityTreePath("ActivityTreePath_WorkflowControl_MathFunctions", typeof(SimpleMath))]
    #endregion
    public class SimpleMath : ActivityBase
    {
        #region Property - Operand

        public static DependencyProperty Int1Property = DependencyProperty.Register("Int1", typeof(object), typeof(SimpleMath));
        /// <summary>
        /// Operand is a plain field, not a dependency property, so it cannot be bound. The
        /// constructor starts it at Add.
        /// </summary>
        private EnumOperand _Operand;

        #region Property Definitions
        /// <summary>
        /// Gives the designer its default by looking up Operand_Add in the EnglishOnly resource
        /// set, so the designer default and the constructor value both name Add.
        /// </summary>
        [LocDefaultValue(typeof(string), "Operand_Add", typeof(SimpleMath), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions.EnglishOnly")]
        [LocCategory("Parameters", typeof(SimpleMath))]
        [LocDisplayName("PropName_Operand", typeof(SimpleMath))]
        [LocDescription("PropDesc_Operand", typeof(SimpleMath))]
        #endregion
        public EnumOperand Operand
        {
            get { return _Operand; }
            set { _Operand = value; }
        }
        #endregion

        #region Property - Int1

        #region Property Definitions
        [LocCategory("Parameters", typeof(SimpleMath))]
        [BindTypes(typeof(decimal), typeof(string), typeof(short), typeof(int), typeof(long), typeof(ushort), typeof(uint), typeof(ulong), typeof(float), typeof(double), typeof(byte), typeof(bool), typeof(sbyte))]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TextEditorOptions(SingleLineMode = true)]
        [LocDisplayName("PropName_Number1", typeof(SimpleMath))]
        [LocDescription("PropDesc_Number1", typeof(SimpleMath))]
        #endregion
        public object Int1
        {
            get { return base.GetValue(SimpleMath.Int1Property); }
            set { base.SetValue(SimpleMath.Int1Property, value); }
        }
        #endregion

        #region Property - Int2
        public static DependencyProperty Int2Property = DependencyProperty.Register("Int2", typeof(object), typeof(SimpleMath));

        #region Property Definitions
        [LocCategory("Parameters", typeof(SimpleMath))]
        [BindTypes(typeof(decimal), typeof(string), typeof(short), typeof(int), typeof(long), typeof(ushort), typeof(uint), typeof(ulong), typeof(float), typeof(double), typeof(byte), typeof(bool), typeof(sbyte))]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TextEditorOptions(SingleLineMode = true)]
        [LocDisplayName("PropName_Number2", typeof(SimpleMath))]
        [LocDescription("PropDesc_Number2", typeof(SimpleMath))]
        #endregion
        public object Int2
        {
            get { return base.GetValue(SimpleMath.Int2Property); }
            set { base.SetValue(SimpleMath.Int2Property, value); }
        }
        #endregion

        #region Property - Output
        public static DependencyProperty OutputProperty = DependencyProperty.Register("Output", typeof(object), typeof(SimpleMath));

        #region Property Definitions
        [Output()]
        [BindTypes(typeof(string), typeof(short), typeof(int), typeof(long), typeof(ushort), typeof(uint), typeof(ulong), typeof(float), typeof(double), typeof(decimal), typeof(byte), typeof(bool), typeof(sbyte))]
        [ReadOnly(true)]
        [LocCategory("Category_ReadOnlyOutput", typeof(SimpleMath))]
        [LocDisplayName("PropName_ResultingValue", typeof(SimpleMath))]
        [LocDescription("PropDesc_ResultingValue", typeof(SimpleMath))]
        #endregion
        public object Output
        {
            get { return base.GetValue(SimpleMath.OutputProperty); }
            set { base.SetValue(SimpleMath.OutputProperty, value); }
        }

        #endregion

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            this.ExpandStringProperties(executionContext.Activity);

            try
            {
                decimal decValue;

                // Both inputs become decimals: "True" maps to 1 and "2.5" stays 2.5. Text that
                // parses as neither throws and lands in the catch below, and a null input fails at
                // ToString inside this try.
                decimal decFloat1 = LocalUtilities.ConvertObjectToDecimal(this.Int1.ToString());
                decimal decFloat2 = LocalUtilities.ConvertObjectToDecimal(this.Int2.ToString());

                // Decimal arithmetic keeps about 28 significant digits, so 7 / 2 gives 3.5 and 0.1
                // + 0.2 gives exactly 0.3. A result beyond the decimal range throws
                // OverflowException, which the catch wraps.
                switch (this.Operand)
                {
                    case EnumOperand.Add:
                        decValue = decFloat1 + decFloat2; 
                        break;

                    case EnumOperand.Subtract:
                        decValue = decFloat1 - decFloat2; 
                        break;

                    case EnumOperand.Multiply:
                        decValue = decFloat1 * decFloat2; 
                        break;

                    case EnumOperand.Divide:
                        // Checked first so that the user sees the localized ERR_DivideByZero text
                        // rather than the runtime's DivideByZeroException message. The catch below
                        // still wraps it.
                        if (decFloat2 == 0) 
                            throw new Exception(Resources.ERR_DivideByZero); 
                        
                        decValue = decFloat1 / decFloat2; 
                        break;

                    case EnumOperand.Modulus:
                        if (decFloat2 == 0)
                            throw new Exception(Resources.ERR_DivideByZero);

                        // Decimal remainder works on fractions and takes the sign of the dividend:
                        // 7.5 % 2 gives 1.5, and -7 % 3 gives -1.
                        decValue = decFloat1 % decFloat2; 
                        break;

                    case EnumOperand.Power:
                        // Goes through double because Math.Pow has no decimal overload, so
                        // precision is that of double: 2 and 10 give 1024. A NaN or infinite
                        // result, such as -8 raised to 0.5, makes the cast to decimal throw
                        // OverflowException, which is wrapped below.
                        decValue = (decimal)Math.Pow((double)Convert.ToDouble(decFloat1), (double)Convert.ToDouble(decFloat2)); 
                        break;

                    // Reached only for an Operand value outside the six cases above, such as an
                    // integer cast to EnumOperand.
                    default:
                        throw new Exception(string.Format(Resources.ERR_UnknownOperand, this.Operand)); 
                }

                // Stored as the decimal's string in the current culture, e.g. "3.5", whatever type
                // Output is bound to.
                this.Output = decValue.ToString();
            }
            catch (Exception svcEx)
            {
                // Builds ERR_SomeError from the caught message and appends the inner exception's
                // full text only when there is one. The rethrown exception does not keep the
                // caught one as its inner exception.
                string sMessage = string.Format(Resources.ERR_SomeError, svcEx.Message.ToString());

                if (svcEx.InnerException != null && svcEx.InnerException.ToString().Length > 0)
                {
                    sMessage += string.Format(Resources.ERR_AdditionalErrorInfo, svcEx.InnerException.ToString());
                }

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
            // simpleMath
            // 
            this.Name = "simpleMath";
        }
        #endregion

        #region Class Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public SimpleMath()
        {
            InitializeComponent();

            // Sets the run-time default, so an activity whose Operand is never assigned adds its
            // inputs.
            this.Operand = EnumOperand.Add;
        }
        #endregion
    }

    public class SimpleMathValidator : ActivityValidator
    {
        #region Custom Validation

        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            SimpleMath myActivity = obj as SimpleMath;
            ValidationErrorCollection errors = new ValidationErrorCollection();

            // Only an activity that already has a parent is checked; otherwise the empty
            // collection is returned.
            if (myActivity != null && myActivity.Parent != null)
            {
                // Required
                if (!LocalUtilities.ValidateObjectBindings(myActivity, SimpleMath.Int1Property, myActivity.Int1, ref errors))
                {
                    // Reached only for a non-empty literal with no binding string. Bound, empty or
                    // binding-string values were already handled by ValidateObjectBindings, which
                    // adds its own errors.
                    LocalUtilities.ValidateStringAsDecimal(myActivity, SimpleMath.Int1Property, myActivity.Int1.ToString(), ref errors);
                }

                // Required
                if (!LocalUtilities.ValidateObjectBindings(myActivity, SimpleMath.Int2Property, myActivity.Int2, ref errors))
                {
                    LocalUtilities.ValidateStringAsDecimal(myActivity, SimpleMath.Int2Property, myActivity.Int2.ToString(), ref errors);
                }

                // Adds an error when StopOnError is false and the activity has no
                // FaultHandlersActivity child with contents.
                LocalUtilities.ValidateStopOnError(myActivity, ref errors);
            }

            return errors;
        }
        #endregion
    }
}
