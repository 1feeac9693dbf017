/*
 * Converts between XMLEncoding enum values and display names taken from localized resources, so a
 * property grid can show and accept translated encoding names. The constructor reads the eight
 * names once into fields; ConvertTo maps each enum member to its name, and ConvertFrom compares
 * text against each name, ignoring case under the current culture. A target, source or value that
 * is not handled here is passed to EnumConverter.
 */
using System;
using System.ComponentModel;
using Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2;
using V2PSProps = Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties;
using System.Globalization;

namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    /// <summary>
    /// Built on EnumConverter, so behavior not overridden here, such as listing the standard
    /// values, comes from the base class.
    /// </summary>
    internal class XMLEncodingConverter : EnumConverter
    {
        /// <summary>
        /// These fields hold one resource string for each XMLEncoding member; ConvertTo and
        /// ConvertFrom both use them, so each name maps both ways within this instance.
        /// </summary>
        private string xmlEncodeUnicode;
        private string xmlEncodeUTF7;
        private string xmlEncodeUTF8;
        private string xmlEncodeASCII;
        private string xmlEncodeUTF32;
        private string xmlEncodeBigEndianUnicode;
        private string xmlEncodeDefault;
        private string xmlEncodeOEM;

        /// <summary>
        /// Loads the names when the converter is created; a converter keeps the strings it read
        /// then.
        /// </summary>
        public XMLEncodingConverter(Type type)
            : base(type)
        {
            xmlEncodeUnicode = V2PSProps.Resources.XMLEncoding_Unicode;
            xmlEncodeUTF7 = V2PSProps.Resources.XMLEncoding_UTF7;
            xmlEncodeUTF8 = V2PSProps.Resources.XMLEncoding_UTF8;
            xmlEncodeASCII = V2PSProps.Resources.XMLEncoding_ASCII;
            xmlEncodeUTF32 = V2PSProps.Resources.XMLEncoding_UTF32;
            xmlEncodeBigEndianUnicode = V2PSProps.Resources.XMLEncoding_BEUnicode;
            xmlEncodeDefault = V2PSProps.Resources.XMLEncoding_Default;
            xmlEncodeOEM = V2PSProps.Resources.XMLEncoding_OEM;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Reports XMLEncoding as a supported target; any other target type is decided by
            // EnumConverter.
            if (destinationType == (typeof(XMLEncoding)))
            {
                return true;
            }
            // Always call the base to see if it can perform the conversion.
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context,
            CultureInfo culture, object value, Type destinationType)
        {
            // Only an XMLEncoding value converted to a string is handled here; everything else
            // goes to EnumConverter.
            if ((destinationType == typeof(string)) && (value is XMLEncoding))
            {
                XMLEncoding xmlEncoding = (XMLEncoding)value;
                switch (xmlEncoding)
                {
                    case XMLEncoding.Unicode:
                        return xmlEncodeUnicode;
                    case XMLEncoding.UTF7:
                        return xmlEncodeUTF7;
                    case XMLEncoding.UTF8:
                        return xmlEncodeUTF8;
                    case XMLEncoding.ASCII:
                        return xmlEncodeASCII;
                    case XMLEncoding.UTF32:
                        return xmlEncodeUTF32;
                    case XMLEncoding.BigEndianUnicode:
                        return xmlEncodeBigEndianUnicode;
                    case XMLEncoding.Default:
                        return xmlEncodeDefault;
                    case XMLEncoding.OEM:
                        return xmlEncodeOEM;
                    default:
                        // A value outside the eight named members, such as an integer cast to
                        // XMLEncoding, becomes an empty string rather than reaching the base
                        // converter.
                        return ("");
                }
            }
            // Always call the base to see if it can perform the conversion.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Accepts any string as a source, including text that matches none of the resource
            // names; such text falls through to EnumConverter.ConvertFrom.
            if (sourceType == typeof(string))
            {
                return true;
            }
            // Always call the base to see if it can perform the conversion.
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                string str = (string)value;
                // The names are tried in a fixed order and the first match wins, so if two
                // resources compared equal, the earlier member would be returned.
                if (String.Compare(str, xmlEncodeUnicode, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return XMLEncoding.Unicode;
                }
                else if (String.Compare(str, xmlEncodeUTF7, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return XMLEncoding.UTF7;
                }
                else if (String.Compare(str, xmlEncodeUTF8, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return XMLEncoding.UTF8;
                }
                else if (String.Compare(str, xmlEncodeASCII, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return XMLEncoding.ASCII;
                }
                else if (String.Compare(str, xmlEncodeUTF32, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return XMLEncoding.UTF32;
                }
                else if (String.Compare(str, xmlEncodeBigEndianUnicode, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return XMLEncoding.BigEndianUnicode;
                }
                else if (String.Compare(str, xmlEncodeDefault, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return XMLEncoding.Default;
                }
                else if (String.Compare(str, xmlEncodeOEM, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return XMLEncoding.OEM;
                }
            }
            // Always call the base to see if it can perform the conversion.
            return base.ConvertFrom(context, culture, value);
        }

    }

}
