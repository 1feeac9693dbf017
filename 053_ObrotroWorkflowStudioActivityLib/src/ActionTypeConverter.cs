/*
 * Maps the ActionType enum to localized display strings and back, so a property of that type shows
 * and accepts resource text instead of raw member names. The three display strings are read from
 * the project resources when the converter is built. ConvertTo and ConvertFrom both use these
 * cached strings, and any case they do not handle is passed to the standard EnumConverter
 * behaviour.
 */
using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Globalization;

namespace Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy
{
    class ActionTypeConverter : EnumConverter
    {
        private string Add;
        private string Remove;
        private string RemoveTrustee;

        public ActionTypeConverter(Type type)
            : base(type)
        {
            // The resource strings are copied into fields once here, so an existing converter
            // keeps the text it read when it was built.
            Add = Properties.Resources.Add;
            Remove = Properties.Resources.Remove;
            RemoveTrustee = Properties.Resources.RemoveTrustee;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(ActionType))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                if (value is ActionType)
                {
                    ActionType s = (ActionType)value;

                    switch (s)
                    {
                        case ActionType.Add:
                            return Add;
                        case ActionType.Remove:
                            return Remove;
                        case ActionType.RemoveTrustee:
                            return RemoveTrustee;
                        // An ActionType value other than the three named members, such as an
                        // integer cast to the enum, is shown as an empty string.
                        default:
                            return "";
                    }
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                string s = (string)value;

                // Matching ignores case under the current culture, so "add" matches a resource
                // value of "Add". The strings are tried in the order Add, Remove, RemoveTrustee,
                // and the first match wins.
                if (string.Compare(s, Add, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return ActionType.Add;
                }
                else if (string.Compare(s, Remove, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return ActionType.Remove;
                }
                else if (string.Compare(s, RemoveTrustee, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return ActionType.RemoveTrustee;
                }
            }
            // Non-string values and strings that match no display text go to EnumConverter, which
            // parses them by enum member name.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
