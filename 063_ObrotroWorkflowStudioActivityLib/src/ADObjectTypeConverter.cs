/*
 * Converts ADObjectType values to and from display strings read from the assembly's resources, so
 * a property grid shows and accepts the resource text instead of the enum member name. ConvertTo
 * maps each of the three members to its resource string, and ConvertFrom matches an entered string
 * against the same three strings, ignoring case. Anything these overrides do not handle is passed
 * on to EnumConverter, which works with the enum member names.
 */
using System;
using System.ComponentModel; // for EnumConverter
using System.Globalization;
using System.Windows.Forms;

using Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    class ADObjectTypeConverter : EnumConverter
    {
        /// <summary>
        /// The three display strings are read once, when the converter is constructed, and both
        /// directions use them; if two resource texts were equal, ConvertFrom would return the
        /// first match in the order Computer, Group, User.
        /// </summary>
        private string Computer = 
            Resources.ADObjectType_Computer;
        private string Group =
            Resources.ADObjectType_Group;
        private string User =
            Resources.ADObjectType_User;

        public ADObjectTypeConverter( Type type ) : base( type )
        {
        }
        /// <summary>
        /// Reports true when the destination is ADObjectType itself; every other destination,
        /// including String, is left to EnumConverter.
        /// </summary>
        public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
        {
            if ( destinationType == typeof( ADObjectType ) )
            {
                return true;
            }
            return base.CanConvertTo( context, destinationType );
        }
        public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
        {
            if ( destinationType == typeof( String ) && value is ADObjectType )
            {
                ADObjectType val = (ADObjectType)value;
                switch ( val )
                {
                    case ADObjectType.Computer:
                        return Computer;
                    case ADObjectType.Group:
                        return Group;
                    case ADObjectType.User:
                        return this.User;
                    // A value that is none of the three named members, such as an integer cast to
                    // ADObjectType, becomes an empty string and is not passed to the base
                    // converter.
                    default:
                        return "";
                }
            }
            return base.ConvertTo( context, culture, value, destinationType );
        }
        public override bool CanConvertFrom( ITypeDescriptorContext context, Type sourceType )
        {
            if ( sourceType == typeof( String ) )
            {
                return true;
            }
            return base.CanConvertFrom( context, sourceType );
        }
        public override object ConvertFrom( ITypeDescriptorContext context, CultureInfo culture, object value )
        {
            if ( value is String )
            {
                string val = (string)value;
                // The comparison uses the current culture and ignores case, so input that differs
                // from a resource text only in letter case still maps to that member.
                if ( String.Compare( val, Computer, StringComparison.CurrentCultureIgnoreCase ) == 0 )
                {
                    return ADObjectType.Computer;
                }
                else if ( String.Compare( val, Group, StringComparison.CurrentCultureIgnoreCase ) == 0 )
                {
                    return ADObjectType.Group;
                }
                else if ( String.Compare( val, this.User, StringComparison.CurrentCultureIgnoreCase ) == 0 )
                {
                    return ADObjectType.User;
                }
            }
            // Non-string input and strings that match none of the three texts are passed to
            // EnumConverter, which parses enum member names.
            return base.ConvertFrom( context, culture, value );
        }
    }
}
