/*
 * Models one day as 24 hourly on/off flags and converts it to and from an integer mask in which
 * bit i stands for hour i. Ranges are half-open: start is included and end is not, and
 * ValidateHourEntries rejects a start outside 0 to 23, an end outside 1 to 24 or an empty range
 * before any hour changes. FromInt and ToInt are the conversions MetricSummarySchedule uses for
 * the COM schedule structure.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.ComInterop;

// com direct implementation
using SMACOMPIA;

using Obrotro.CpsSdk.Localisation;

namespace Obrotro.CpsSdk.Monitoring
{
	#region Class : ScheduleDay

    /// <summary>
    /// Class to represent a single day's schedule.
    ///</summary>
    [Serializable]
	public class ScheduleDay : PropertyObject, ISerializable
	{
        /// <summary>
        /// Twenty-four entries, index equal to hour of day, fixed in size once the constructor
        /// finishes.
        /// </summary>
        private PropertyObjectCollection<ScheduleHour> hours;

        #region Ctors

        /// <summary>
		/// Default Ctor.
		/// </summary>
		internal ScheduleDay()
		{
            hours = new PropertyObjectCollection<ScheduleHour>();

            // All 24 hours are added before the size is fixed, since SetFixedSize(true) follows
            // the adds.
            for( int x = 0; x < 24; x++ )
            {
                hours.Add( new ScheduleHour() );
            }

            // Callers can change each hour's Active flag but cannot add or remove hours.
            hours.SetFixedSize( true );
        }

        #endregion

        protected ScheduleDay( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}

        #region SMACOMPIA.CollectionSchedule extensions

        public PropertyObjectCollection<ScheduleHour> Hours
        {
            [return: MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler" )]
            get { return hours; }
        }

        #endregion

        /// <summary>
        /// Schedule a range of hours.
        /// </summary>
        /// <param name="startHour">Start.</param>
        /// <param name="endHour">Hour End.</param>
        public void AddRange( int startHour, int endHour )
        {
            // For example AddRange(9, 17) activates hours 9 through 16; an invalid range throws
            // ArgumentException and leaves the day unchanged.
            SetRange( startHour, endHour, true );
        }

        /// <summary>
        /// Unschedule a range of hours.
        /// </summary>
        /// <param name="startHour">Start.</param>
        /// <param name="endHour">Hour End.</param>
        public void RemoveRange( int startHour, int endHour )
        {
            SetRange( startHour, endHour, false );
        }

        /// <summary>
        /// Schedule the entire day.
        /// </summary>
        public void ScheduleEntireDay()
        {
            // An end of 24 passes validation and covers hour 23, so all 24 flags are set.
            SetRange( 0, 24, true );
        }

        /// <summary>
        /// Unschedule the entire day.
        /// </summary>
        public void UnscheduleEntireDay()
        {
            SetRange( 0, 24, false );
        }

        /// <summary>
        /// Only bits 0 to 23 are read and higher bits are ignored; for example rawData 0x0F
        /// activates hours 0 to 3 and leaves the rest inactive.
        /// </summary>
        public static ScheduleDay FromInt( int rawData )
        {
            ScheduleDay day = new ScheduleDay();

            for( int i = 0; i < 24; i++ )
            {
                // A nonzero masked value converts to true, zero to false.
                day.hours[i].Active = Convert.ToBoolean( rawData & ( 1 << i ) );
            }

            return day;
        }

        /// <summary>
        /// Inverse of FromInt: hours 0 and 23 active give 1 | (1 &lt;&lt; 23) = 8388609, and bits
        /// above 23 stay zero.
        /// </summary>
        public static int ToInt( ScheduleDay day )
        {
            int val = 0;

            for( int i = 0; i < 24; i++ )
            {
                val |= ( Convert.ToInt32( day.hours[i].Active ) << i );
            }

            return val;
        }

        private void SetRange( int startHour, int endHour, bool state )
        {
            ValidateHourEntries( startHour, endHour );
            
            // Runs up to endHour - 1, matching the half-open range that validation allows.
            for( int i = startHour; i < endHour; i++ )
            {
                hours[i].Active = state;
            }
        }

        private static void ValidateHourEntries( int startHour, int endHour )
        {
            // A start of 24 is rejected because no hour could follow it.
            if( startHour < 0 || startHour > 23 ) {
                throw new ArgumentException( LocalisedStrings.GetString( "ERROR_SCHEDULEDAY_START_RANGE" ) );
            }

            if( endHour < 1 || endHour > 24 ) {
                throw new ArgumentException( LocalisedStrings.GetString( "ERROR_SCHEDULEDAY_END_RANGE" ) );
            }

            // Equal start and end are rejected too, so each accepted range covers at least one
            // hour.
            if( endHour <= startHour ) {
                throw new ArgumentException( LocalisedStrings.GetString( "ERROR_SCHEDULEDAY_START_END" ) );
            }
        }

        /// <summary>
        /// Writes only base class data; the hours get no entries here.
        /// </summary>
        [ComVisible( false )]
        [SecurityPermission( SecurityAction.Demand, SerializationFormatter = true )]
        [SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
        public override void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            base.GetObjectData( info, context );
        }
	}

	#endregion
}
