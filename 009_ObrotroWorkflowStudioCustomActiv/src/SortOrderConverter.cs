/*
 * Converts between SortOrder values and localized display strings from the project resources,
 * layered over EnumConverter's name-based handling. Ascending and Descending map to and from the
 * resource texts. Any other value or text falls through to the base converter, except that
 * ConvertTo turns other SortOrder values into an empty string.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    class SortOrderConverter : EnumConverter
    {
        /// <summary>
        /// Display texts are read once in the constructor and used for both directions of
        /// conversion.
        /// </summary>
        private string orderAscending;
        private string orderDescending;

        public SortOrderConverter(Type type) : base(type)
        {
            orderAscending = Resources.SortOrder_Ascending;
            orderDescending = Resources.SortOder_Descending;
        }

        /// <summary>
        /// Reports true when the destination is SortOrder itself; all other destination types are
        /// decided by the base converter.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(SortOrder))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only a SortOrder going to a string is handled here; every other pair goes to the
            // base converter.
            if (destinationType == typeof(string) && value is SortOrder)
            {
                SortOrder order = (SortOrder)value;
                switch (order)
                {
                    case SortOrder.Ascending:
                        return orderAscending;
                    case SortOrder.Descending:
                        return orderDescending;
                    // A SortOrder value that is neither Ascending nor Descending becomes an empty
                    // string.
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
            // Text is matched against the stored display strings using current-culture comparison
            // that ignores case, so the same text in any letter case maps back to its enum value.
            if (value is string)
            {
                string str = (string)value;
                if (string.Compare(str, orderAscending, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return SortOrder.Ascending;
                else if (string.Compare(str, orderDescending, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return SortOrder.Descending;
            }
            // Text matching neither display string, and any value that is not a string, is passed
            // to EnumConverter, which parses enum member names.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
