/*
 * Converts between strings of the form "start - end (mask)" and VirtualIPRange objects, with a
 * VirtualIPRange passing through unchanged. Text is parsed by a private helper that returns null
 * on any failure. ConvertFrom and IsValid rely on that null. Strings come from the range's
 * ToString, which appends " (mask)" to the base text.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.Classes;
using System.Net;

namespace Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties
{
    /// <summary>
    /// Convert back and forth between a string and a IP range object.
    /// </summary>
    public class VirtualIPRangeTypeConverter: IPRangeTypeConverter
    {
        /// <summary>
        /// Can we convert from the provided type?
        /// </summary>
        public override bool CanConvertFrom (ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof (string))
            {
                return true;
            }

            if (sourceType == typeof (VirtualIPRange))
            {
                return true;
            }

            return base.CanConvertFrom (context, sourceType);
        }

        /// <summary>
        /// We can convert back to a string</summary>
        public override bool CanConvertTo (ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof (string))
            {
                return true;
            }

            if (destinationType == typeof (VirtualIPRange))
            {
                return true;
            }

            return base.CanConvertTo (context, destinationType);
        }

        /// <summary>
        /// Convert this object to a destination type
        /// </summary>
        public override object ConvertTo (ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof (string))
            {
                if (value != null)
                {
                    // Uses VirtualIPRange.ToString, which appends " (" + mask + ")".
                    return value.ToString ();
                }
                else
                {
                    return null;
                }
            }

            if (destinationType == typeof (VirtualIPRange))
            {
                // The same instance is returned, not a clone.
                return value;
            }

            return base.ConvertTo (context, culture, value, destinationType);
        }

        /// <summary>
        /// Convert from one type to another.
        /// </summary>
        public override object ConvertFrom (ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                VirtualIPRange vipRange = convertFrom ((string) value);

                if (vipRange != null)
                {
                    // On a parse failure the string falls through to the base converter below.
                    return vipRange;
                }
            }

            if (value is VirtualIPRange)
            {
                return (VirtualIPRange) value;
            }

            return base.ConvertFrom (context, culture, value);
        }

        /// <summary>
        /// Is the specified item valid?
        /// </summary>
        public override bool IsValid (ITypeDescriptorContext context, object value)
        {
            if (value is string)
            {
                return convertFrom ((string) value) != null;
            }

            if (value is VirtualIPRange)
            {
                return true;
            }

            // Other types are rejected here without asking the base converter.
            return false;
        }

        static private VirtualIPRange convertFrom (string rangeStr)
        {
            try
            {
                // LastIndexOf finds the final parenthesized mask even if earlier text contains
                // parentheses.
                int index1 = rangeStr.LastIndexOf ('(');
                int index2 = rangeStr.LastIndexOf (')');

                if (index1 == -1 || index2 == -1)
                {
                    return null;
                }

                // Dropping index1 - 1 characters removes the space before '('. With '(' at index 0
                // the length is -1 and Substring throws, which the catch turns into null.
                string rangeStr1 = rangeStr.Substring (0, index1 - 1);
                string [] addresses = rangeStr1.Split (new string [] { " - " }, 2, StringSplitOptions.None);
                string subnetMask = rangeStr.Substring (index1 + 1, index2 - index1 - 1);

                return new VirtualIPRange (
                        IPAddress.Parse (addresses [0]),
                        IPAddress.Parse (addresses [1]),
                        IPAddress.Parse (subnetMask)
                    );
            }
            catch (System.Exception e)
            {
                // Every failure, whether from Substring, indexing or IPAddress.Parse, is logged
                // and reported as null rather than thrown.
                PSE.Core.ServiceManager.Services.Exception.DumpException (e);
                return null;
            }
        }
    }
}
