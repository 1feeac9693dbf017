/*
 * Type converters that let a property grid show two enums by localized resource names and read
 * those names back. The abstract base keeps two parallel arrays, one of enum values and one of
 * display names matched by index. Both directions search these arrays and hand anything unmatched
 * to EnumConverter. The two subclasses only supply the arrays for their enum.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy
{
    /// <summary>
    /// Shows an enum's values by their resource display names and parses those names back,
    /// ignoring case, as ActionTypeConverter does for ActionType. Other text falls through to
    /// EnumConverter, which parses member names.
    /// </summary>
    abstract class ResourceNameEnumConverter : EnumConverter
    {
        /// <summary>
        /// values[i] is shown as names[i]. The arrays must be the same length and in matching
        /// order, or ConvertTo can index past the end of names.
        /// </summary>
        private readonly object[] values;
        private readonly string[] names;

        protected ResourceNameEnumConverter(Type type, object[] values, string[] names)
            : base(type)
        {
            this.values = values;
            this.names = names;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value.GetType() == EnumType)
            {
                // Array.IndexOf compares with Equals, so a boxed enum value finds its entry. A
                // value of the enum type that is not listed, such as an undeclared number,
                // displays as an empty string.
                int index = Array.IndexOf(values, value);
                return index < 0 ? "" : names[index];
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A value that is not a string skips the loop. The first matching name wins, so if two
            // resource names are equal ignoring case, the later value can never be chosen.
            for (int index = 0; value is string && index < names.Length; index++)
            {
                if (string.Compare((string)value, names[index], StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return values[index];
                }
            }
            // Text that matches no display name goes to EnumConverter, which parses member names,
            // so "XML" for ReportTypeEnum still converts even if the resource text differs.
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>DelegationActionType by the names PerformSelectedAction and NoChange.</summary>
    class DelegationActionTypeConverter : ResourceNameEnumConverter
    {
        public DelegationActionTypeConverter(Type type)
            : base(type, new object[] { DelegationActionType.PerfAction, DelegationActionType.NoChange },
                   new string[] { Properties.Resources.PerformSelectedAction, Properties.Resources.NoChange })
        {
        }
    }

    /// <summary>ReportTypeEnum by the names ReportTypeEnum_XML and ReportTypeEnum_HTML.</summary>
    class ReportTypeConverter : ResourceNameEnumConverter
    {
        public ReportTypeConverter(Type type)
            : base(type, new object[] { ReportTypeEnum.XML, ReportTypeEnum.HTML },
                   new string[] { Properties.Resources.ReportTypeEnum_XML, Properties.Resources.ReportTypeEnum_HTML })
        {
        }
    }
}
