/*
 * Type converter that shows GroupTypeType values as localized display names and parses those names
 * back. The constructor reads the two names from resources once, so they follow the resource
 * culture in effect when the converter is created. Any value or type it does not handle falls
 * through to EnumConverter.
 */
using System;
using System.ComponentModel;
using System.DirectoryServices;
using Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    class GroupTypeConverter : EnumConverter
    {
        private string Security;
        private string Distribution;

        public GroupTypeConverter(Type type)
            : base(type)
        {
            Security = Resources.GroupType_Security;
            Distribution = Resources.GroupType_Distribution;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(GroupTypeType))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Security and Distribution map to their localized names; any other GroupTypeType
            // value gives an empty string instead of the base enum name.
            if (destinationType == typeof(string))
            {
                if (value is GroupTypeType)
                {
                    GroupTypeType theValue = (GroupTypeType)value;

                    switch (theValue)
                    {
                        case GroupTypeType.Security:
                            {
                                return Security;
                            }
                        case GroupTypeType.Distribution:
                            {
                                return Distribution;
                            }
                        default:
                            {
                                return "";
                            }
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

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Matching ignores case under the current culture, so "SECURITY" parses when the
            // resource text is "Security". An unmatched string goes to EnumConverter, which parses
            // enum member names.
            if (value is string)
            {
                string theString = (string)value;

                if (string.Compare(theString, Security, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return GroupTypeType.Security;
                }
                else if (string.Compare(theString, Distribution, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return GroupTypeType.Distribution;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
