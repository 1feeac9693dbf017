/*
 * Lets a TypeDescriptor-based consumer turn text into an IPRange and back, with the range's
 * ToString as the text form.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Net;

namespace Obrotro.CMI.PSE.Core.Classes
{
    /// <summary>
    /// Converts between an IPRange and its text, "start - end" as IPRange.ToString writes it.
    /// </summary>
    public class IPRangeTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);

            string[] addresses = text.Split(new string[] { " - " }, 2, StringSplitOptions.None);
            if (addresses.Length != 2)
                throw new FormatException("An IP range is written as \"start - end\": " + text);

            // IPAddress.Parse throws a FormatException for any part that is not an address.
            return new IPRange(IPAddress.Parse(addresses[0].Trim()), IPAddress.Parse(addresses[1].Trim()));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
                return (value == null) ? null : value.ToString();

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
