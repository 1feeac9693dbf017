/*
 * Type converter that lets a PswdMustStartType enum property show and accept readable labels.
 * ConvertTo maps each named enum value to one of the five label constants, and ConvertFrom maps
 * those exact labels back. Anything outside those pairs falls to the EnumConverter base class, so
 * ConvertTo's label output round-trips through ConvertFrom.
 */
using System;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    internal class PswdMustStartTypeConverter : System.ComponentModel.EnumConverter
    {
        /// <summary>
        /// These labels are both the displayed text and the switch keys in ConvertFrom, so input
        /// must match them exactly, case included. Editing a label changes which strings are
        /// accepted.
        /// </summary>
        public const string startAnything = "Anything";
        public const string startCapital = "Capital Letter";
        public const string startLower = "Lower Case Letter";
        public const string startNumber = "Number";
        public const string startSpecial = "Special Character";


        /// <summary>
        /// type is the enum type handed to EnumConverter, whose base methods handle every case this
        /// class does not.
        /// </summary>
        public PswdMustStartTypeConverter(Type type)
            : base(type) { }


        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
        {
            // Reports true when the destination is the enum type itself, in addition to whatever
            // the base allows.
            if (destinationType == typeof(PswdMustStartType))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }


        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is PswdMustStartType)
            {
                PswdMustStartType ptype = (PswdMustStartType)value;

                switch (ptype)
                {
                    case PswdMustStartType.Anything:
                        return startAnything;

                    case PswdMustStartType.CAPITAL_LETTER:
                        return startCapital;

                    case PswdMustStartType.lower_case_letter:
                        return startLower;

                    case PswdMustStartType.Number:
                        return startNumber;

                    case PswdMustStartType.Special_Character:
                        return startSpecial;

                    // An enum value outside the five named ones becomes an empty string, not its
                    // name or number.
                    default:
                        return "";
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }


        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }


        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                string strval = (string)value;

                // Exact, case-sensitive match on the labels: "Number" maps to Number, but "number"
                // or "CAPITAL_LETTER" falls through to the base converter.
                switch (strval)
                {
                    case startAnything:
                        return PswdMustStartType.Anything;

                    case startCapital:
                        return PswdMustStartType.CAPITAL_LETTER;

                    case startLower:
                        return PswdMustStartType.lower_case_letter;

                    case startNumber:
                        return PswdMustStartType.Number;

                    case startSpecial:
                        return PswdMustStartType.Special_Character;

                }
            }

            // Reached for non-string input and for strings that match no label.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
