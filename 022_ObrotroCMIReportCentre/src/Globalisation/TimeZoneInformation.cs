/*
 * Holds a record laid out like the Win32 TIME_ZONE_INFORMATION structure and converts between UTC
 * and that zone's local time. The record is filled from the machine through
 * GetTimeZoneInformation, from a remote server's WMI class, or one field at a time through the
 * setters. DSTAlgorithm holds each transition as a yearly rule, such as "last Sunday of a month at
 * an hour", and expands it to a concrete date for a given year. GetDSTState uses the two expanded
 * dates to classify a local wall-clock time. GetGMTFromLocalTime then picks the bias for that
 * class, while GetLocalTimeFromGMT hands the whole record to SystemTimeToTzSpecificLocalTime.
 */
using System;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Management;

using System.Security;
using System.Security.Permissions;

namespace Obrotro.CMI.ReportCentre.Globalisation
{
    [ Serializable() ]
    public class TimeZoneInformation
    {
        #region Nested Types

        /// <summary>
        /// Mirrors the native SYSTEMTIME layout, with eight 16-bit fields in this order, for the
        /// conversion call.
        /// </summary>
        [ Serializable() ]
        private struct SystemTime
        {
            public short wYear;
            public short wMonth;
            public short wDayOfWeek;
            public short wDay;
            public short wHour;
            public short wMinute;
            public short wSecond;
            public short wMilliseconds;

            /// <summary>
            /// The cast of DayOfWeek gives 0 for Sunday through 6 for Saturday, which matches the
            /// SYSTEMTIME numbering.
            /// </summary>
            public SystemTime ( DateTime dt )
            {
                wYear = ( short )dt.Year;
                wMonth = ( short )dt.Month;
                wDayOfWeek = ( short )dt.DayOfWeek;
                wDay = ( short )dt.Day;
                wHour = ( short )dt.Hour;
                wMinute = ( short )dt.Minute;
                wSecond = ( short )dt.Second;
                wMilliseconds = ( short )dt.Millisecond;
            }

            /// <summary>
            /// wDayOfWeek is ignored, and the result has an unspecified Kind.
            /// </summary>
            public static implicit operator DateTime ( SystemTime time )
            {
                return new DateTime( time.wYear,
                                     time.wMonth,
                                     time.wDay,
                                     time.wHour,
                                     time.wMinute,
                                     time.wSecond,
                                     time.wMilliseconds,
                                     CultureInfo.InvariantCulture.Calendar );
            }
        }

        /// <summary>
        /// Has the same layout as SYSTEMTIME so it can be embedded in structTimeZoneInformation. In
        /// rule form wYear is 0, wDayOfWeek is the weekday, wDay is the occurrence from 1 to 5 (5
        /// means last) and wHour is the hour. A wMonth of 0 means the zone has no transition.
        /// </summary>
        [ Serializable() ]
        [ StructLayout( LayoutKind.Sequential,
                        CharSet = CharSet.Unicode ) ]
        private struct DSTAlgorithm
        {
            public short wYear;
            public short wMonth;
            public short wDayOfWeek;
            public short wDay;
            public short wHour;
            public short wMinute;
            public short wSecond;
            public short wMilliseconds;

            /// <summary>
            /// Overlays a 64-bit value with four 16-bit slots so ConvertFrom can split it. On a
            /// little-endian machine, word1 holds the lowest-order 16 bits.
            /// </summary>
            [ StructLayout( LayoutKind.Explicit ) ]
            private struct QuadWord
            {
                [ FieldOffset( 0 ) ]
                public ulong value;
                [ FieldOffset( 0 ) ]
                public short word1;
                [ FieldOffset( 2 ) ]
                public short word2;
                [ FieldOffset( 4 ) ]
                public short word3;
                [ FieldOffset( 6 ) ]
                public short word4;
            }

            [ DllImport( "kernel32.dll",
                EntryPoint = "FileTimeToSystemTime",
                SetLastError = true ) ]
            private static extern bool FileTimeToSystemTime(
                [ In ] ref ulong fileTime
              , [ MarshalAs( UnmanagedType.Struct ) ] ref DSTAlgorithm sysTime
            );

            /// <summary>
            /// Turns a sample date into a yearly rule. It keeps the month, weekday and hour, zeroes
            /// wYear to mark the rule as relative, and drops minutes, seconds and milliseconds. For
            /// example, a sample at 01:30 gives wHour 1.
            /// </summary>
            public DSTAlgorithm ( DateTime dt )
            {
                wYear = 0;
                wMonth = ( short )dt.Month;
                wDayOfWeek = ( short )dt.DayOfWeek;
                wHour = ( short )dt.Hour;
                wMinute = 0;
                wSecond = 0;
                wMilliseconds = 0;

                Calendar calendar = CultureInfo.InvariantCulture.Calendar;
                int daysInMonth = calendar.GetDaysInMonth( dt.Year, dt.Month );
                // A day in the last seven days of the month is always the last of its weekday, so
                // it becomes 5. Otherwise day 10 gives (10 - 1) / 7 + 1 = 2, the second occurrence.
                if ( dt.Day > daysInMonth - 7 ) wDay = 5;
                else wDay = ( short )( ( dt.Day - 1 ) / 7 + 1 );
            }

            /// <summary>
            /// wMonth 0 means the zone has no transition, and a nonzero wYear means an absolute
            /// date rather than a rule. Both are rejected before any date is built.
            /// </summary>
            public DateTime ToDateTime( int year )
            {
                if ( wMonth == 0 )
                    throw new ArgumentException( "DST not employed.",
                                                 "time" );
                if ( wYear != 0 )
                    throw new ArgumentException( "Absolute " +
                                                 "time supplied.",
                                                 "time" );

                Calendar calendar = CultureInfo.InvariantCulture.Calendar;
                // For "last", the search starts at the month's final day and steps back to the
                // weekday. In a 30-day month whose last day is a Friday, a Sunday rule steps back
                // two days to day 28.
                if ( wDay == 5 )
                {
                    int daysInMonth = calendar.GetDaysInMonth( year, wMonth );
                    DateTime dtWork = new DateTime( year,
                                                    wMonth,
                                                    daysInMonth,
                                                    wHour,
                                                    0,
                                                    0 );
                    while ( (int)calendar.GetDayOfWeek( dtWork ) != wDayOfWeek )
                        dtWork = calendar.AddDays( dtWork, -1 );
                    return dtWork;
                }
                
                // Otherwise the search finds the first matching weekday from day 1, then adds
                // whole weeks. If day 1 is a Wednesday, the second Sunday is day 5 plus 7, which
                // is day 12. The result carries only wHour, with minutes always zero.
                DateTime dtStandard = new DateTime( year, wMonth, 1, wHour, 0, 0 );
                while ( (int)calendar.GetDayOfWeek( dtStandard ) != wDayOfWeek )
                    dtStandard = calendar.AddDays( dtStandard, 1 );
                dtStandard = calendar.AddDays( dtStandard, ( wDay - 1 ) * 7 );
                return dtStandard;
            }

            /// <summary>
            /// Rebuilds a rule from two 64-bit WMI values. highValue carries year, month, weekday
            /// and day, and lowValue carries hour, minute, second and milliseconds, each in a
            /// 16-bit slot from the lowest order upward.
            /// </summary>
            public static DSTAlgorithm ConvertFrom ( ulong highValue,
                                                     ulong lowValue )
            {
                DSTAlgorithm value = new DSTAlgorithm();
                QuadWord qw = new QuadWord();

                qw.value = highValue;
                value.wYear = qw.word1;
                value.wMonth = qw.word2;
                value.wDayOfWeek = qw.word3;
                value.wDay = qw.word4;

                qw.value = lowValue;
                value.wHour = qw.word1;
                value.wMinute = qw.word2;
                value.wSecond = qw.word3;
                value.wMilliseconds = qw.word4;

                return value;
            }
        }

        /// <summary>
        /// The field order, the sequential Unicode layout and the fixed 32-character name buffers
        /// must match the native structure, because GetTimeZoneInformation and
        /// SystemTimeToTzSpecificLocalTime read and write it directly.
        /// </summary>
        [ Serializable() ]
        [ StructLayout( LayoutKind.Sequential,
                        CharSet = CharSet.Unicode ) ]
        private struct structTimeZoneInformation
        {
            public int bias;
            [ MarshalAs( UnmanagedType.ByValTStr, SizeConst = 32 ) ]
            public string standardName;
            public DSTAlgorithm standardDate;
            public int standardBias;
            [ MarshalAs( UnmanagedType.ByValTStr, SizeConst = 32 ) ]
            public string daylightName;
            public DSTAlgorithm daylightDate;
            public int daylightBias;
        }

        /// <summary>
        /// As GetDSTState assigns them, Ambiguous is the repeated wall-clock interval just before
        /// standard time resumes, and Invalid is the skipped interval just after daylight time
        /// begins.
        /// </summary>
        public enum DSTState
        {
            NoDST = 0,
            Standard,
            Ambiguous,
            Daylight,
            Invalid
        }

        #endregion

        #region Public Fields and Constants

        /// <summary>
        /// Thrown by GetRemoteTimeZone with a Reason mapped from the WMI status. It carries an
        /// empty message, and the underlying error is kept as the inner exception.
        /// </summary>
        public class NotFoundException : System.ApplicationException
        {
            #region Nested Types

            public enum Reason
            {
                IncompatibleVersion,
                NotInstalled,
                Corrupt,
                AccessFailure
            }
            
            #endregion

            private Reason m_Reason;

            public NotFoundException( Reason reason, Exception e )
                : base ( "", e )
            {
                m_Reason = reason;
            }

            public Reason Cause
            {
                get { return m_Reason; }
            }
        }

        #endregion

        #region Data Members

        /// <summary>
        /// Every property and conversion reads or writes this one structure, and it is passed by
        /// reference to the native conversion call.
        /// </summary>
        private structTimeZoneInformation m_Imp;
        private const int TIME_ZONE_ID_INVALID = -1;
        private const int TIME_ZONE_ID_UNKNOWN = 0;
        private const int TIME_ZONE_ID_STANDARD = 1;
        private const int TIME_ZONE_ID_DAYLIGHT = 2;

        /// <summary>
        /// GetRemoteTimeZone queries this class in this namespace. A server that lacks the
        /// namespace reports InvalidNamespace, which becomes Reason.NotInstalled.
        /// </summary>
        private static string c_WMIClassName = "TimeZoneInformation";
        private static string c_WMINamespace = "ROOT\\Obrotro\\Management";

        #endregion

        #region Local Time Zone Methods

        [ DllImport( "kernel32.dll",
            EntryPoint = "GetTimeZoneInformation",
            CharSet = CharSet.Unicode,
            SetLastError = true ) ]
        private static extern int GetTimeZoneInformation(
            [ MarshalAs ( UnmanagedType.Struct ) ] 
                ref structTimeZoneInformation tzInfo );

        /// <summary>
        /// Converts a UTC SYSTEMTIME into local time using the rules in the supplied structure
        /// rather than the machine's own zone.
        /// </summary>
        [ DllImport( "kernel32.dll",
            EntryPoint = "SystemTimeToTzSpecificLocalTime",
            CharSet = CharSet.Unicode,
            SetLastError = true ) ]
        private static extern bool
            SystemTimeToTzSpecificLocalTime(
                [ MarshalAs( UnmanagedType.Struct ) ]
                ref structTimeZoneInformation tzInfo,
                [ MarshalAs( UnmanagedType.Struct ) ] ref SystemTime gmt,
                [ In ]
                [ Out ]
                [ MarshalAs( UnmanagedType.Struct ) ] ref SystemTime localTime
                );

        /// <summary>
        /// Filled on the first read of LocalTimeZone and kept afterwards, so later changes to the
        /// machine's zone are not picked up.
        /// </summary>
        private static TimeZoneInformation c_LocalTimeZone = null;

        /// <summary>
        /// Every caller receives the same object, so a setter called on it changes the zone for all
        /// holders.
        /// </summary>
        public static TimeZoneInformation LocalTimeZone
        {
            get
            {
                if ( c_LocalTimeZone == null )
                {
                    structTimeZoneInformation tzInfo
                        = new structTimeZoneInformation();
                    GetTimeZoneInformation( ref tzInfo );
                    c_LocalTimeZone = 
                        new TimeZoneInformation( tzInfo );
                }
                return c_LocalTimeZone;
            }
        }

        #endregion

        /// <summary>
        /// Starts fully zeroed: bias 0, null names and a daylight month of 0, so UsesDST is false
        /// until DaylightDate is set.
        /// </summary>
        public TimeZoneInformation()
        {
            m_Imp = new structTimeZoneInformation();
        }

        private TimeZoneInformation( structTimeZoneInformation tzInfo )
        {
            m_Imp = tzInfo;
        }
        
        #region Properties

        /// <summary>
        /// Minutes in the sense used by GetGMTFromLocalTime, where UTC equals local time plus the
        /// bias. The setter rejects only spans of one full day or more, because the int cast
        /// truncates TotalDays. Negative spans pass, and seconds are dropped: a TimeSpan of -5
        /// hours stores -300.
        /// </summary>
        public TimeSpan Bias
        {
            get {
                return new TimeSpan( 0, m_Imp.bias, 0 );
            }
            set
            {
                if ( ( int )value.TotalDays > 0 )
                    throw new ArgumentException();
                m_Imp.bias = ( int )value.TotalMinutes;
            }
        }

        /// <summary>
        /// Only the daylight rule's month is checked; the standard rule is not consulted.
        /// </summary>
        public bool UsesDST
        {
            get
            {
                return m_Imp.daylightDate.wMonth != 0;
            }
        }

        public string StandardName
        {
            get { return m_Imp.standardName; }
            set
            {
                m_Imp.standardName = value;
            }
        }

        /// <summary>
        /// Write-only. The date is stored as a yearly rule, and reading it back needs a year
        /// through GetStandardDate.
        /// </summary>
        public DateTime StandardDate
        {
            set
            {
                m_Imp.standardDate = new DSTAlgorithm( value );
            }
        }

        /// <summary>
        /// Throws ArgumentException when the zone has no rule or holds an absolute date.
        /// </summary>
        public DateTime GetStandardDate( int year )
        {
            return m_Imp.standardDate.ToDateTime( year );
        }

        /// <summary>
        /// Extra minutes added to Bias while standard time applies. The validation and truncation
        /// are the same as for Bias.
        /// </summary>
        public TimeSpan StandardBias
        {
            get
            {
                return new TimeSpan( 0, m_Imp.standardBias, 0 );
            }
            set
            {
                if ( ( int )value.TotalDays > 0 )
                    throw new ArgumentException();
                m_Imp.standardBias = ( int )value.TotalMinutes;
            }
        }

        public string DaylightName
        {
            get { return m_Imp.daylightName; }
            set
            {
                m_Imp.daylightName = value;
            }
        }

        /// <summary>
        /// Setting a daylight date is what makes UsesDST true, since that property tests only this
        /// rule's month.
        /// </summary>
        public DateTime DaylightDate
        {
            set
            {
                m_Imp.daylightDate = new DSTAlgorithm( value );
            }
        }

        public DateTime GetDaylightDate( int year )
        {
            return m_Imp.daylightDate.ToDateTime( year );
        }

        /// <summary>
        /// Extra minutes added to Bias during daylight time. A value one hour below StandardBias
        /// gives the one-hour gaps used by GetDSTState.
        /// </summary>
        public TimeSpan DaylightBias
        {
            get
            {
                return new TimeSpan( 0, m_Imp.daylightBias, 0 );
            }
            set
            {
                if ( ( int )value.TotalDays > 0 )
                    throw new ArgumentException();
                m_Imp.daylightBias = ( int )value.TotalMinutes;
            }
        }
        
        #endregion

        #region Conversion Methods

        /// <summary>
        /// dt is treated as UTC whatever its Kind. The second argument carries dt as the input, and
        /// the third receives the converted local time, which is returned. The DateTime.Now value
        /// only seeds that output structure.
        /// </summary>
        public DateTime GetLocalTimeFromGMT( DateTime dt )
        {
            SystemTime gmt = new SystemTime( DateTime.Now );
            SystemTime local = new SystemTime( dt );
            SystemTimeToTzSpecificLocalTime( ref m_Imp, ref local, ref gmt );
            return ( DateTime )gmt;
        }

        /// <summary>
        /// Transitions are expanded for dt's own year, and dt is compared as local wall-clock time
        /// against each rule's hour. The branch depends on whether daylight time starts before
        /// standard time within the calendar year.
        /// </summary>
        public DSTState GetDSTState( DateTime dt )
        {
            if ( !UsesDST )
                return DSTState.NoDST;
            
            DateTime daylight = GetDaylightDate( dt.Year );
            DateTime standard = GetStandardDate( dt.Year );
            
            if ( DateTime.Compare( daylight, standard ) < 0 )
            {
                // Northern Hemisphere spring, summer
                    
                if (
                       DateTime.Compare( dt, daylight ) < 0
                    || DateTime.Compare( standard, dt ) <= 0
                   )
                    return DSTState.Standard;
                    
                // Take daylightBias -60 and standardBias 0 with both rules at 02:00. Then 01:30 on
                // the standard-transition day falls at or after 01:00 but before 02:00, so it is
                // Ambiguous.
                if ( DateTime.Compare(
                        standard.AddMinutes( ( double )
                            ( m_Imp.daylightBias - m_Imp.standardBias ) ),
                        dt ) <= 0 )
                    return DSTState.Ambiguous;
                    
                // With the same biases, 02:30 on the daylight-transition day is earlier than
                // 03:00, so it is Invalid because that hour never occurs. These checks assume the
                // earlier Standard test has already passed.
                if ( DateTime.Compare( dt,
                        daylight.AddMinutes( ( double )
                            ( m_Imp.standardBias - m_Imp.daylightBias ) ) ) < 0 )
                    return DSTState.Invalid;
                    
                return DSTState.Daylight;
            }
            
            // Northern Hemisphere autumn, winter
            
            if (
                    DateTime.Compare( dt,
                        standard.AddMinutes( ( double )
                            ( m_Imp.daylightBias - m_Imp.standardBias ) ) ) < 0
                 || DateTime.Compare( daylight.AddMinutes( ( double )
                            ( m_Imp.standardBias - m_Imp.daylightBias ) ),
                        dt ) <= 0
               )
                return DSTState.Daylight;
                
            // When standard time starts first in the year, the test above returns Daylight before
            // standard minus the bias gap or from daylight plus the gap onward. Of what remains,
            // the last hour before standard is Ambiguous, the first hour after daylight is
            // Invalid, and the rest is Standard.
            if ( DateTime.Compare( dt, standard ) < 0 )
                return DSTState.Ambiguous;
                
            if ( DateTime.Compare( daylight, dt ) <= 0 )
                return DSTState.Invalid;
            
            return DSTState.Standard;
        }

        /// <summary>
        /// UTC is local time plus Bias plus the bias for the state. For example, Bias 300 and
        /// daylightBias -60 turn a Daylight local 12:00 into 16:00. NoDST adds only Bias and keeps
        /// dt's Kind, while the other branches return an unspecified Kind.
        /// </summary>
        public DateTime GetGMTFromLocalTime( DateTime dt )
        {
            DSTState dstState = GetDSTState( dt );
            if ( dstState == DSTState.NoDST )
                //  Not in transition
                return dt.AddMinutes( m_Imp.bias );
            if ( dstState == DSTState.Standard )
                //  Standard time
                return new DateTime( dt.Ticks ).AddMinutes( m_Imp.bias
                                                            + m_Imp.standardBias );
            if ( dstState == DSTState.Daylight )
                //  Daylight savings time
                return new DateTime( dt.Ticks ).AddMinutes( m_Imp.bias
                                                            + m_Imp.daylightBias );
            if ( dstState == DSTState.Ambiguous )
                //  Could be interpreted as either, return standard advertised,
                //  following Microsoft (shudder) docuchmentation
                return new DateTime( dt.Ticks ).AddMinutes( m_Imp.bias
                                                            + m_Imp.standardBias );

            // Only the Invalid state reaches this point.
            throw new ArgumentException
                ( "Time lies within the invalid transition interval." );
        }

        #endregion
        
        /// <summary>
        /// Binds to the single keyed instance of the WMI class on the named server. The object is
        /// fetched when its first property is read inside the try block, which is why the
        /// connection errors are caught there. The casts unbox, so each WMI property must arrive as
        /// exactly int, ulong or string, or an InvalidCastException escapes.
        /// </summary>
        public static TimeZoneInformation GetRemoteTimeZone( string server )
        {
            ManagementObject machine
                = new ManagementObject();
            machine.Path
                = new ManagementPath( "KeyVal=1" );
            machine.Path.Server
                = server;
            machine.Path.NamespacePath
                = c_WMINamespace;
            machine.Path.ClassName
                = c_WMIClassName;
            
            try
            {
                return new TimeZoneInformation( new structTimeZoneInformation()
                    {
                          bias = ( int )machine[ "Bias" ]
                        , daylightBias = ( int )machine[ "DaylightBias" ]
                        , daylightDate = DSTAlgorithm.ConvertFrom(
                              ( ulong )machine[ "DaylightDateHigh" ]
                            , ( ulong )machine[ "DaylightDateLow" ] )
                        , daylightName = ( string )machine[ "DaylightName" ]
                        , standardBias = ( int )machine[ "StandardBias" ]
                        , standardDate = DSTAlgorithm.ConvertFrom(
                              ( ulong )machine[ "StandardDateHigh" ]
                            , ( ulong )machine[ "StandardDateLow" ] )
                        , standardName = ( string )machine[ "StandardName" ] } );
            }
            catch ( /* DCOM error */ System.Runtime.InteropServices.COMException e )
            {
                // An unreachable server is reported as an argument error with no message; every
                // other COM error is rethrown unchanged.
                if ( e.ErrorCode == -2147023174 /* RPC server unavailable */ )
                    throw new ArgumentException();
                throw;
            }
            catch ( ManagementException e )
            {
                // Maps WMI statuses to NotFoundException reasons; any status not listed is
                // rethrown as it was.
                switch ( e.ErrorCode )
                {
                case ManagementStatus.InvalidNamespace:
                    throw new NotFoundException
                        ( NotFoundException.Reason.NotInstalled, e );
                case ManagementStatus.InvalidClass:
                    throw new NotFoundException
                        ( NotFoundException.Reason.IncompatibleVersion, e );
                case ManagementStatus.ProviderLoadFailure:
                    throw new NotFoundException
                        ( NotFoundException.Reason.AccessFailure, e );
                case ManagementStatus.NotFound:
                case ManagementStatus.InvalidObjectPath:
                case ManagementStatus.Failed:
                    throw new NotFoundException
                        ( NotFoundException.Reason.Corrupt, e );
				default:
					throw;
                }
            }
            catch( System.UnauthorizedAccessException e )
            {
                // A refused connection is reported as an access failure, with the original
                // exception kept as the inner exception.
                throw new NotFoundException( NotFoundException.Reason.AccessFailure, e );
            }
        }
    }
}
