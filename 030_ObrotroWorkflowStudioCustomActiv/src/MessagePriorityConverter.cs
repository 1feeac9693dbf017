/*
 * Converts MessagePriority values to and from the localized display texts kept in the resources.
 * ConvertTo returns the cached text for High, Normal or Low, and an empty string for any other
 * value. ConvertFrom compares incoming text with the same three texts, ignoring case under the
 * current culture. When nothing matches, it falls back to EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2
{
    internal class MessagePriorityConverter : EnumConverter
    {
        /// <summary>
        /// These texts are read once, when the instance is created. Both ConvertTo and ConvertFrom
        /// use them, so they decide what the property grid shows and what it accepts back.
        /// </summary>
        string encodeHigh = Resources.MessagePriority_High;
        string encodeNormal = Resources.MessagePriority_Normal;
        string encodeLow = Resources.MessagePriority_Low;
        public MessagePriorityConverter(Type type)
            : base(type)
        {

        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Returns true for the enum type itself. String and every other destination type are
            // left to EnumConverter.
            if (destinationType == typeof (MessagePriority))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
                                         Type destinationType)
        {
            // Only an enum value going to string uses the resource texts. Everything else is
            // handled by the base converter.
            if (destinationType == typeof (string) && value is MessagePriority)
            {
                MessagePriority tempMessagePriority = (MessagePriority) value;
                switch (tempMessagePriority)
                {
                    case MessagePriority.High:
                        return encodeHigh;
                    case MessagePriority.Normal:
                        return encodeNormal;
                    case MessagePriority.Low:
                        return encodeLow;
                    default:
                        // An undefined numeric priority is shown as an empty string.
                        return "";
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Any string is reported as convertible. ConvertFrom decides whether it actually
            // parses.
            if (sourceType == typeof (string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                string mbi = (string) value;

                // The checks run in the order High, Normal, Low, and the first match wins. If two
                // resource texts were equal, the later member could never be chosen from text.
                if (String.Compare(mbi, encodeHigh, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return MessagePriority.High;
                if (String.Compare(mbi, encodeNormal, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return MessagePriority.Normal;
                if (String.Compare(mbi, encodeLow, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return MessagePriority.Low;
            }
            // A string that matches none of the texts, or any other value, goes to EnumConverter,
            // which can parse member names.
            return base.ConvertFrom(context, culture, value);
        }
    }
 }
