/*
 * Maps the four CSVEncoding values to localized display names and back, so a property grid can
 * show the enum as text and accept text for it. The constructor reads the four names from
 * resources once per converter instance. ConvertTo and ConvertFrom both compare against those
 * cached strings, so the two directions stay in step as long as the resource strings differ from
 * one another.
 */
namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Workflow.ComponentModel;
    using Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties;

    class CSVEncodingConverter : EnumConverter
    {
        /// <summary>
        /// Localized display names, filled in the constructor; each serves both as the text
        /// ConvertTo returns and as the key ConvertFrom matches against.
        /// </summary>
        private string encodeUnicode;
        private string encodeUTF7;
        private string encodeUTF8;
        private string encodeASCII;
        public CSVEncodingConverter(Type type)
            : base(type)
        {
            this.encodeUnicode = Resources.CSVEncoding_Unicode;
            this.encodeUTF7 = Resources.CSVEncoding_UTF7;
            this.encodeUTF8 = Resources.CSVEncoding_UTF8;
            this.encodeASCII = Resources.CSVEncoding_ASCII;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(CSVEncoding))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }
	
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only a CSVEncoding going to string is handled here; every other pairing of value and
            // destination type falls through to EnumConverter.
            if (destinationType == typeof(string) && value is CSVEncoding)
            {
                CSVEncoding controlType = (CSVEncoding)value;

                switch (controlType)
                {
                    case CSVEncoding.Unicode:
                        return this.encodeUnicode;
                    case CSVEncoding.UTF7:
                        return this.encodeUTF7;
                    case CSVEncoding.UTF8:
                        return this.encodeUTF8;
                    case CSVEncoding.ASCII:
                        return this.encodeASCII;
                    // A CSVEncoding value outside the four named members, such as one cast from an
                    // arbitrary integer, is shown as an empty string.
                    default:
                        return "";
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
                string sValue = (string)value;

                // Matching ignores case under the current culture, so typing the Unicode name in
                // lower case still yields CSVEncoding.Unicode; the first of the four checks that
                // matches wins.
                if (string.Compare(sValue, this.encodeUnicode, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return CSVEncoding.Unicode;
                }

                if (string.Compare(sValue, this.encodeUTF7, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return CSVEncoding.UTF7;
                }

                if (string.Compare(sValue, this.encodeUTF8, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return CSVEncoding.UTF8;
                }

                if (string.Compare(sValue, this.encodeASCII, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return CSVEncoding.ASCII;
                }
            }

            // Strings that match none of the four names, and values that are not strings, are
            // passed to EnumConverter.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
