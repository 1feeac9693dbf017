using System;
using System.ComponentModel; // for EnumConverter
using System.Globalization;
using System.Windows.Forms;

using Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    /// <summary>
    /// Shows GroupScopeType values as localized resource text and parses that text back.
    /// </summary>
    class GroupScopeConverter : EnumConverter
    {
        /// <summary>
        /// These are read once per converter instance. Parsing compares against the resource text
        /// of the current culture, so text saved under a different culture will not match here.
        /// </summary>
        private string DomainLocal = 
            Resources.GroupScope_DomainLocal;
        private string Global =
            Resources.GroupScope_Global;
        private string Universal = 
            Resources.GroupScope_Universal;

        public GroupScopeConverter( Type type ) : base( type )
        {
        }
        public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
        {
            if ( destinationType == typeof( GroupScopeType ) )
            {
                return true;
            }
            return base.CanConvertTo( context, destinationType );
        }
        public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
        {
            if ( destinationType == typeof( String ) && value is GroupScopeType )
            {
                GroupScopeType val = (GroupScopeType)value;
                switch ( val )
                {
                    case GroupScopeType.DomainLocal:
                        return DomainLocal;
                    case GroupScopeType.Global:
                        return Global;
                    case GroupScopeType.Universal:
                        return Universal;
                    default:
                        // A value with no case above is shown as an empty string.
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
                // The comparison ignores case, using current-culture rules, so input that differs
                // from the resource text only in case still matches.
                if ( String.Compare( val, DomainLocal, StringComparison.CurrentCultureIgnoreCase ) == 0 )
                {
                    return GroupScopeType.DomainLocal;
                }
                else if ( String.Compare( val, Global, StringComparison.CurrentCultureIgnoreCase ) == 0 )
                {
                    return GroupScopeType.Global;
                }
                else if ( String.Compare( val, Universal, StringComparison.CurrentCultureIgnoreCase ) == 0 )
                {
                    return GroupScopeType.Universal;
                }
            }
            // Text that matches none of the three, and values that are not strings, go to
            // EnumConverter, which parses member names.
            return base.ConvertFrom( context, culture, value );
        }
    }
}
