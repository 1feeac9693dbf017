/*
 * Converts GALRETIAMessageBoxIcon values to and from the localized display texts kept in the
 * resources. ConvertTo returns the cached text for each of the five known members, and returns an
 * empty string for any other value. ConvertFrom compares incoming text with the same five cached
 * texts, ignoring case under the current culture. When no text matches, it falls back to the
 * ordinary EnumConverter parsing. Both directions read the same fields, so a value converted to
 * text and back gives the same member only while the five resource texts differ from one another.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2
{
    /// <summary>
    /// Shows GALRETIAMessageBoxIcon values in the property grid by their resource display strings
    /// and parses those strings back. The strings are read when each converter instance is
    /// constructed, so they follow the resource culture at that moment.
    /// </summary>
    internal class GALRETIAMessageBoxIconConverter:EnumConverter
    {
        /// <summary>
        /// ConvertTo returns these five fields and ConvertFrom matches against them, so a new enum
        /// member needs a field, a ConvertTo case and a ConvertFrom check.
        /// </summary>
        string encodeNone = Resources.GALRETIAMessageBoxIcon_None;
        string encodeError = Resources.GALRETIAMessageBoxIcon_Error;
        string encodeQuestion = Resources.GALRETIAMessageBoxIcon_Question;
        string encodeInformation = Resources.GALRETIAMessageBoxIcon_Information;
        string encodeWarning = Resources.GALRETIAMessageBoxIcon_Warning;
        public GALRETIAMessageBoxIconConverter(Type type) : base(type) { }
        
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Returns true for the enum type itself. EnumConverter decides every other destination
            // type, including string.
            if (destinationType == typeof(GALRETIAMessageBoxIcon))
                return true;
            
            return base.CanConvertTo(context, destinationType);
        }
                              
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only an enum value going to string uses the resource texts. Every other combination
            // goes to EnumConverter below.
            if (destinationType == typeof(string) && value is GALRETIAMessageBoxIcon)
            {
                GALRETIAMessageBoxIcon tempGALRETIAMessageBoxIcon = (GALRETIAMessageBoxIcon)value;
                switch (tempGALRETIAMessageBoxIcon)
                {
                    case GALRETIAMessageBoxIcon.None:
                        return encodeNone;
                    case GALRETIAMessageBoxIcon.Error:
                        return encodeError;
                    case GALRETIAMessageBoxIcon.Question:
                        return encodeQuestion;
                    case GALRETIAMessageBoxIcon.Information:
                        return encodeInformation;
                    case GALRETIAMessageBoxIcon.Warning:
                        return encodeWarning;
                    default:
                        // An undefined numeric value, such as a cast of 99, is shown as an empty
                        // string and not as a number.
                        return "";
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Any string is reported as convertible. Whether a particular string parses is decided
            // in ConvertFrom.
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if( value is string )
            {
                string mbi = (string)value;

                // The checks run in the order None, Error, Question, Information, Warning, and the
                // first match wins. Text that differs from a resource text only in letter case
                // still matches.
                if (String.Compare(mbi, encodeNone, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return GALRETIAMessageBoxIcon.None;
                if (String.Compare(mbi, encodeError, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return GALRETIAMessageBoxIcon.Error;
                if (String.Compare(mbi, encodeQuestion, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return GALRETIAMessageBoxIcon.Question;
                if (String.Compare(mbi, encodeInformation, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return GALRETIAMessageBoxIcon.Information;
                if (String.Compare(mbi, encodeWarning, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return GALRETIAMessageBoxIcon.Warning;
            }
            // A string that matches none of the display texts, or a value that is not a string,
            // goes to EnumConverter, which can parse enum member names.
            return base.ConvertFrom(context, culture, value);
        }

    }
  }
