/*
 * Maps each EnumOperand value to a display string and back, so that property grids and designers
 * show and accept text instead of raw enum names. The six strings are read from Resources once, in
 * the converter's constructor, and are then shared by both directions of conversion. ConvertTo
 * turns an EnumOperand into its stored string. ConvertFrom matches incoming text against the same
 * strings, ignoring case under the current culture. Anything neither method recognises is passed
 * to the base EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;
using System.Workflow.Runtime.Tracking;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Design;

using Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions
{
    [Serializable]
    [TypeConverter(typeof(OperandConverter))]
    public enum EnumOperand
    {
        Add, Subtract, Multiply, Divide, Modulus, Power
    }
    
    /// <summary>
    /// Linked to EnumOperand through the TypeConverter attribute above, so the component model uses
    /// it wherever that enum is shown or edited.
    /// </summary>
    class OperandConverter : EnumConverter
    {
        /// <summary>
        /// Display text for each operand, filled in the constructor; the forward and reverse
        /// conversions depend on these fields staying identical.
        /// </summary>
        private string Add;
        private string Subtract;
        private string Multiply;
        private string Divide;
        private string Modulus;
        private string Power;

        /// <summary>
        /// The resources are read here, so their values are fixed for the life of this converter
        /// instance.
        /// </summary>
        public OperandConverter(Type type) : base(type)
        {
            Add = Resources.Operand_Add;
            Subtract = Resources.Operand_Subtract;
            Multiply = Resources.Operand_Multiply;
            Divide = Resources.Operand_Divide;
            Modulus = Resources.Operand_Modulus;
            Power = Resources.Operand_Power;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(EnumOperand))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only an EnumOperand going to string is translated here; every other pairing is
            // handled by EnumConverter.
            if ((destinationType == typeof(string)) && (value is EnumOperand))
            {
                // For example, EnumOperand.Divide returns whatever Resources.Operand_Divide held
                // when the converter was built.
                switch ((value as EnumOperand?).Value)
                {
                    case EnumOperand.Add:
                        return Add;
                    case EnumOperand.Subtract:
                        return Subtract;
                    case EnumOperand.Multiply:
                        return Multiply;
                    case EnumOperand.Divide:
                        return Divide;
                    case EnumOperand.Modulus:
                        return Modulus;
                    case EnumOperand.Power:
                        return Power;

                    // Only reached for a numeric value outside the six declared members.
                    default:
                        return "";
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Non-string input skips the matching entirely and goes straight to the base
            // converter.
            if (value is string)
            {
                string str = (string)value;
                // The checks run in enum order, so if two resource strings compared equal the
                // earlier operand would win.
                if (string.Compare(str, Add, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return EnumOperand.Add;
                if (string.Compare(str, Subtract, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return EnumOperand.Subtract;
                if (string.Compare(str, Multiply, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return EnumOperand.Multiply;
                if (string.Compare(str, Divide, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return EnumOperand.Divide;
                if (string.Compare(str, Modulus, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return EnumOperand.Modulus;
                if (string.Compare(str, Power, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return EnumOperand.Power;
            }
            // Text matching none of the resource strings falls through to EnumConverter's own
            // conversion.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
