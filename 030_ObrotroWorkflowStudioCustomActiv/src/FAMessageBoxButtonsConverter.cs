/*
 * Converts FAMessageBoxButtons values for the property grid. ConvertTo maps YesNo, YesNoCancel and
 * OKCancel to the resource display strings held in the fields, and any other value to an empty
 * string. ConvertFrom compares text against those same strings, ignoring case under the current
 * culture. Unmatched text goes to EnumConverter, so both the display strings and the enum member
 * names parse.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2
{
    /// <summary>
    /// Shows FAMessageBoxButtons values in the property grid by their resource display strings and
    /// parses those strings back, read when the converter is constructed.
    /// </summary>
    internal class FAMessageBoxButtonsConverter : EnumConverter
    {
        /// <summary>
        /// Read once per converter instance, so both directions of the conversion use the same
        /// strings.
        /// </summary>
        string encodeYesNo = Resources.FAMessageBoxButtons_YesNo;
        string encodeYesNoCancel = Resources.FAMessageBoxButtons_YesNoCancel;
        string encodeOKCancel = Resources.FAMessageBoxButtons_OKCancel;
        public FAMessageBoxButtonsConverter(Type type) : base(type) { }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(FAMessageBoxButtons))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is FAMessageBoxButtons)
            {
                switch ((FAMessageBoxButtons)value)
                {
                    case FAMessageBoxButtons.YesNo:
                        return encodeYesNo;
                    case FAMessageBoxButtons.YesNoCancel:
                        return encodeYesNoCancel;
                    case FAMessageBoxButtons.OKCancel:
                        return encodeOKCancel;
                    default:
                        // Values other than the three listed show as an empty string in the grid.
                        return "";
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Any string is accepted here, and ConvertFrom decides whether it parses.
            if (sourceType == typeof(string))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                string mbb = (string)value;
                // The strings are checked in this order, so if two display strings were equal, the
                // earlier value would win. Matching ignores case, so display text typed in any
                // case maps to its value.
                if (String.Compare(mbb, encodeYesNo, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return FAMessageBoxButtons.YesNo;
                if (String.Compare(mbb, encodeYesNoCancel, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return FAMessageBoxButtons.YesNoCancel;
                if (String.Compare(mbb, encodeOKCancel, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return FAMessageBoxButtons.OKCancel;
            }
            // Other text goes to EnumConverter, which parses the member names.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
