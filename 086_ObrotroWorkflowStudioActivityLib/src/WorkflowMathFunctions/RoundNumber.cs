/*
 * A workflow activity that rounds one number to a chosen number of decimal places and publishes
 * the result as text. It has two bindable inputs, InputNumber and NumberofDecimalPlaces, each
 * stored as an untyped object in a registered DependencyProperty. RoundingMode sets how midpoint
 * values are treated. At run time Execute first expands string properties, then converts both
 * inputs through LocalUtilities and rounds with Math.Round. The result goes into the read-only
 * Output property. Design-time checking of the same inputs is done by RoundNumberValidator, wired
 * in through the ActivityValidator attribute.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Xml.Serialization;

using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions.Properties;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.CustomActivities.Editors;

namespace Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions
{
    [Designer(typeof(BaseActivityDesigner))]
    [LocDescriptionAttribute("ActivityDesc_RoundNumber", typeof(RoundNumber))]
    [ActivityTreePathAttribute("ActivityTreePath_WorkflowControl_MathFunctions", typeof(RoundNumber))]
    [LocDisplayNameAttribute("ActivityName_RoundNumber", typeof(RoundNumber))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_RoundNumber_h32bit_32.png", AssemblyType = typeof(RoundNumber))]
    [ActivityValidator(typeof(RoundNumberValidator))]
    [ToolboxBitmap(typeof(RoundNumber), "Resources.000_RoundNumber_h32bit_16.png")]
    public class RoundNumber : ActivityBase
    {
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            base.Name = "roundNumber";
        }

        /// <summary>
        /// The default of "0" set here matches the LocDefaultValue on NumberofDecimalPlaces, so a
        /// new activity rounds to a whole number.
        /// </summary>
        public RoundNumber()
        {
            InitializeComponent();
            // Assigned through the property setter, so it lands in NumberofDecimalPlacesProperty
            // and not in a field.
            NumberofDecimalPlaces = "0";
        }

        //===================================================================
        // Input properties Definition
        //===================================================================
        #region "Input Properties"

        [BindTypes(new Type[] { typeof(Decimal), typeof(String), typeof(Int16), typeof(Int32), typeof(Int64),
                         typeof(UInt16), typeof(UInt32), typeof(UInt64), typeof(float), typeof(double),
                         typeof(byte), typeof(bool), typeof(sbyte) })]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDescriptionAttribute("PropDesc_InputNumber", typeof(RoundNumber))]
        [TextEditorOptions(SingleLineMode = true)]
        [LocCategoryAttribute("Parameters", typeof(RoundNumber))]
        [LocDisplayNameAttribute("PropName_InputNumber", typeof(RoundNumber))]
        public Object InputNumber
        {
            // The value may be any of the BindTypes listed above; Execute reads it only through
            // ToString.
            get
            {
                return base.GetValue(InputNumberProperty);
            }
            set
            {
                base.SetValue(InputNumberProperty, value);
            }
        }

        [BindTypes(new Type[] { typeof(Int32), typeof(String), typeof(Int16), typeof(Int64),
                         typeof(UInt16), typeof(UInt32), typeof(UInt64), typeof(float), typeof(double), typeof(Decimal),
                         typeof(byte), typeof(bool),typeof(sbyte) })]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDescriptionAttribute("PropDesc_NumberofDecimalPlaces", typeof(RoundNumber))]
        [TextEditorOptions(SingleLineMode = true)]
        [LocDefaultValue(typeof(String), "0", typeof(RoundNumber), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions.EnglishOnly")]
        [LocCategoryAttribute("Parameters", typeof(RoundNumber))]
        [LocDisplayNameAttribute("PropName_NumberofDecimalPlaces", typeof(RoundNumber))]
        public Object NumberofDecimalPlaces
        {
            get
            {
                return base.GetValue(NumberofDecimalPlacesProperty);
            }
            set
            {
                // A null assignment is stored as "0", which keeps the later
                // NumberofDecimalPlaces.ToString() call from meeting a null.
                base.SetValue(NumberofDecimalPlacesProperty, value == null ? "0" : value);
            }
        }

        /// <summary>
        /// Unlike the inputs, this is held in an ordinary field and not registered as a
        /// DependencyProperty. Its default of AwayFromZero differs from the ToEven that Math.Round
        /// uses when no mode is given.
        /// </summary>
        private MidpointRounding _RoundingMode = MidpointRounding.AwayFromZero;
        [LocCategoryAttribute("Parameters", typeof(RoundNumber))]
        [LocDescriptionAttribute("PropDesc_RoundingMode", typeof(RoundNumber))]
        [LocDisplayNameAttribute("PropName_RoundingMode", typeof(RoundNumber))]
        public MidpointRounding RoundingMode
        {
            // For 2.345 rounded to 2 places, AwayFromZero gives 2.35 while ToEven gives 2.34.
            get { return _RoundingMode; }
            set { _RoundingMode = value; }
        }
        #endregion

        //===================================================================
        // Output properties Definition
        //===================================================================
        #region "Output Properties"

        [BindTypes(new Type[] { typeof(String), typeof(Int16), typeof(Int32), typeof(Int64),
                         typeof(UInt16), typeof(UInt32), typeof(UInt64), typeof(float), typeof(double), typeof(Decimal),
                         typeof(byte), typeof(bool),typeof(sbyte) })]
        [OutputAttribute]
        [LocDescriptionAttribute("PropDesc_RoundedNumber", typeof(RoundNumber))]
        [LocCategoryAttribute("Category_ReadOnlyOutput", typeof(RoundNumber))]
        [LocDisplayNameAttribute("PropName_RoundedNumber", typeof(RoundNumber))]
        [ReadOnly(true)]
        public object Output
        {
            get
            {
                // Holds the string written by Execute, not a decimal, even though the property
                // type is object.
                return base.GetValue(OutputProperty);
            }
            set
            {
                base.SetValue(OutputProperty, value);
            }
        }

        #endregion

        //=========================================================================
        // Property definitions for inputs and outputs
        //  simply use the name Property to append to the input or output property name
        //=========================================================================
        #region "Dependency Properties"

        public static DependencyProperty InputNumberProperty = DependencyProperty.Register("InputNumber", typeof(Object), typeof(RoundNumber));

        /// <summary>
        /// The registered names must match the CLR property names above, because the getters and
        /// setters read and write through these fields.
        /// </summary>
        public static DependencyProperty NumberofDecimalPlacesProperty = DependencyProperty.Register("NumberofDecimalPlaces", typeof(Object), typeof(RoundNumber));

        public static DependencyProperty OutputProperty = DependencyProperty.Register("Output", typeof(Object), typeof(RoundNumber));

        #endregion

        //=========================================================================
        // Activity Execution starts here
        //=========================================================================
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Expand String type properties, allows use of WF Properties inside textbox
            ExpandStringProperties(executionContext.Activity);

            // Do my thing
            try
            {
                // The input is turned into text first and then parsed. A null InputNumber throws
                // here and is reported through the catch block below.
                decimal dInputNumber = LocalUtilities.ConvertObjectToDecimal(InputNumber.ToString());

                // Math.Round on decimal accepts only 0 to 28 places; a negative or larger count
                // throws ArgumentOutOfRangeException, which is also caught below.
                int iDecimalPlaces = LocalUtilities.ConvertObjectToInt32(NumberofDecimalPlaces.ToString());

                // Example: input 12.5, 0 places, AwayFromZero gives 13, so Output becomes "13".
                decimal dTempResult = Math.Round(dInputNumber, iDecimalPlaces, RoundingMode);

                // ToString uses the current culture, so the decimal separator in Output follows
                // the thread's culture settings.
                Output = dTempResult.ToString();
            }
            catch (Exception exc)
            {
                // Any failure in conversion or rounding is rethrown with a formatted message from
                // the resources.
                string sTempMsg = String.Format(Resources.ERR_SomeError, exc.Message.ToString());

                // The inner exception's full text is appended only when one exists and its text is
                // not empty.
                if (exc.InnerException != null && exc.InnerException.ToString().Length > 0)
                    sTempMsg += String.Format(Resources.ERR_AdditionalErrorInfo, exc.InnerException.ToString());

                // The new exception carries only the composed message; the caught exception is not
                // attached as its InnerException.
                throw new Exception(sTempMsg);
            }

            // If we get here we have succeeded, close
            return ActivityExecutionStatus.Closed;
        }
    }
}
