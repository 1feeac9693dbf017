/*
 * Converts ComputerOSType values to and from fixed English labels for display in a property grid.
 * ConvertTo maps 19 enum members to the label constants declared here, and ConvertFrom maps the
 * same 19 labels back to their members. Unlike the resource-based converters, the labels are
 * compile-time constants, and matching on input is exact and case-sensitive. Values or strings
 * outside these mappings go to EnumConverter.
 */
using System;
using System.ComponentModel; // for EnumConverter
using System.Globalization;
using System.Windows.Forms;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    class ComputerOSTypeConverter : EnumConverter
    {
        /// <summary>
        /// The labels are public constants so other code can compare against the same text. Because
        /// ConvertFrom uses them as switch case labels, the compiler requires those cases to hold
        /// distinct strings, which keeps the reverse mapping unambiguous.
        /// </summary>
        public const string scopeAll = "All Computers";
        public const string scopeXPSP3 = "Windows XP with SP3";
        public const string scopeXPSP2 = "Windows XP with SP2";
        public const string scopeXPSP1 = "Windows XP with SP1";
        public const string scopeXPNoSP = "Windows XP with no SP";
        public const string scopeXPAll = "All Windows XP Computers";
        public const string scopeW2K8 = "All Windows Server 2008 Computers";
        public const string scopeW2K3NoSP = "Windows Server 2003 with no SP";
        public const string scopeW2K3SP1 = "Windows Server 2003 with SP1";
        public const string scopeW2K3SP2 = "Windows Server 2003 with SP2";		
        public const string scopeW2K3All = "All Windows Server 2003 Computers";
        public const string scopeW2KPro = "Windows 2000 Professional";
        public const string scopeW2KServer = "Windows 2000 Server";
        public const string scopeW2KAll = "All Windows 2000 Computers";
        public const string scopeSQLServer = "SQL Servers running Windows Server 2003";
        public const string scopeServers = "All Servers";
        public const string scopeWorkstations = "All Workstations";
        public const string scopeVistaNoSP = "Windows Vista with no SP";
        public const string scopeVistaSP1 = "Windows Vista with SP1";
        public const string scopeVistaAll = "All Windows Vista Computers";




        /// <summary>
        /// The enum type is handed to EnumConverter, which uses it when it parses member names and
        /// when it lists standard values.
        /// </summary>
        public ComputerOSTypeConverter( Type type ) : base(type)
        {
        }
        /// <summary>
        /// Reports true only when the destination is ComputerOSType itself; String and other
        /// destinations are decided by EnumConverter.
        /// </summary>
        public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
        {
            if ( destinationType == typeof( ComputerOSType ) )
            {
                return true;
            }
            return base.CanConvertTo( context, destinationType );
        }
        public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
        {
            // This branch runs only for a String destination with a ComputerOSType value. For
            // example, ComputerOSType.XPSP2 returns "Windows XP with SP2", and
            // ComputerOSType.AllVista returns "All Windows Vista Computers".
            if ( destinationType == typeof( String ) && value is ComputerOSType)
            {
                ComputerOSType val = (ComputerOSType)value;
                switch ( val )
                {
                    case ComputerOSType.All:
                        return scopeAll;
                    case ComputerOSType.AllW2K:
                        return scopeW2KAll;
                    case ComputerOSType.AllW2K3:
                        return scopeW2K3All;
                    case ComputerOSType.AllXP:
                        return scopeXPAll;
                    case ComputerOSType.Servers:
                        return scopeServers;
                    case ComputerOSType.W2K8:
                        return scopeW2K8;
                    case ComputerOSType.W2K3NoSP:
                        return scopeW2K3NoSP;
                    case ComputerOSType.W2K3SP1:
                        return scopeW2K3SP1;
                    case ComputerOSType.W2K3SP2:
                        return scopeW2K3SP2;
                    case ComputerOSType.W2KPro:
                        return scopeW2KPro;
                    case ComputerOSType.W2KServer:
                        return scopeW2KServer;
                    case ComputerOSType.Workstations:
                        return scopeWorkstations;
                    case ComputerOSType.XPNoSP:
                        return scopeXPNoSP;
                    case ComputerOSType.XPSP1:
                        return scopeXPSP1;
                    case ComputerOSType.XPSP2:
                        return scopeXPSP2;
                    case ComputerOSType.XPSP3:
                        return scopeXPSP3;
                    case ComputerOSType.VistaNoSP:
                        return scopeVistaNoSP;
                    case ComputerOSType.VistaSP1:
                        return scopeVistaSP1;
                    case ComputerOSType.AllVista:
                        return scopeVistaAll;
                    // A numeric value that is not one of the listed members returns an empty
                    // string and never reaches the base converter.
                    default:
                        return "";
                }
            }
            return base.ConvertTo( context, culture, value, destinationType );
        }
        /// <summary>
        /// Any string source is accepted; ConvertFrom then decides whether the text is one of the
        /// labels or is passed to the base parser.
        /// </summary>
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
                // A switch on a string compares ordinally and is case-sensitive. "Windows XP with
                // SP2" returns XPSP2, but "windows xp with sp2" matches no case and falls through
                // to the base call below.
                switch ( val )
                {
                    case scopeAll:
                        return ComputerOSType.All;
                    case scopeW2KAll:
                        return ComputerOSType.AllW2K;
                    case scopeW2K3All:
                        return ComputerOSType.AllW2K3;
                    case scopeXPAll:
                        return ComputerOSType.AllXP;
                    case scopeServers:
                        return ComputerOSType.Servers;
                    case scopeW2K8:
                        return ComputerOSType.W2K8;
                    case scopeW2K3NoSP:
                        return ComputerOSType.W2K3NoSP;
                    case scopeW2K3SP1:
                        return ComputerOSType.W2K3SP1;
                    case scopeW2K3SP2:
                        return ComputerOSType.W2K3SP2;
                    case scopeW2KPro:
                        return ComputerOSType.W2KPro;
                    case scopeW2KServer:
                        return ComputerOSType.W2KServer;
                    case scopeWorkstations:
                        return ComputerOSType.Workstations;
                    case scopeXPNoSP:
                        return ComputerOSType.XPNoSP;
                    case scopeXPSP1:
                        return ComputerOSType.XPSP1;
                    case scopeXPSP2:
                        return ComputerOSType.XPSP2;
                    case scopeXPSP3:
                        return ComputerOSType.XPSP3;
                    case scopeVistaNoSP:
                        return ComputerOSType.VistaNoSP;
                    case scopeVistaSP1:
                        return ComputerOSType.VistaSP1;
                    case scopeVistaAll:
                        return ComputerOSType.AllVista;
                }
            }
            // Strings that match no label, and any non-string value, go to EnumConverter, which
            // parses enum member names, so a name such as "XPSP2" still converts.
            return base.ConvertFrom( context, culture, value );
        }
    }
}
