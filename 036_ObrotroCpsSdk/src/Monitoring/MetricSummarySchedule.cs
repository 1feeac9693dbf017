/*
 * Holds a weekly collection schedule as seven days of 24 hourly flags and converts it to and from
 * the COM CollectionSchedule structure and a wrapper type. Each day travels as a 24-bit mask with
 * one bit per hour, built by ScheduleDay.ToInt and read by ScheduleDay.FromInt. Days sit in a
 * fixed-size collection indexed by DayOfWeek, so index 0 is Sunday and index 6 is Saturday.
 * FromScheduleInfo and Load both build a whole new day collection rather than editing existing
 * days, and install it through the Days setter so the change is reported.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Xml.Schema;
using System.Security.Permissions;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.ComInterop;

// com direct implementation
using SMACOMPIA;

using Obrotro.CpsSdk.Localisation;

namespace Obrotro.CpsSdk.Monitoring
{
	#region Class : MetricSummarySchedule


    /// <summary>
    /// Class to represent the schedule for summary data.
    ///</summary>
    [Serializable]
	public class MetricSummarySchedule : PropertyObject, ISerializable
	{
        /// <summary>
        /// Seven ScheduleDay entries when built by the default constructor, FromScheduleInfo or
        /// Load; replaced as a whole through the internal Days setter.
        /// </summary>
        private ScheduleDayCollection scheduleDays;

        # region Ctors

        /// <summary> 
		/// Default Ctor.
		/// </summary>
		internal MetricSummarySchedule()
		{
            // Starts with seven fresh days, each with all 24 hours inactive.
            scheduleDays = ScheduleDayCollection.Create();
		}
        #endregion

		/// <summary>
		/// Serialization constructor; state is restored by the base class, and GetObjectData below
		/// adds nothing of this class's own.
		/// </summary>
		protected MetricSummarySchedule( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}

        #region SMACOMPIA.CollectionSchedule extensions 

        /// <summary>
        /// Tagged with property group 32, the same group as ScheduleHour.Active.
        /// </summary>
        [PropertyGroup( 32 )]
        public ScheduleDayCollection Days
        {
            // COM callers receive the collection through WrapperMarshaler instead of the managed
            // type.
            [return: MarshalAs( UnmanagedType.CustomMarshaler, MarshalType = "Obrotro.CpsSdk.ComInterop.WrapperMarshaler" )]
            get
            {
                OnPropertyAccessed( "Days" );
                return scheduleDays;
            }
            // Internal, so only this assembly swaps the whole collection; outside callers edit
            // individual days instead.
            internal set
            {
                OnPropertyAccessed( "Days" );
                scheduleDays = value;
                OnPropertyModified( "Days" );
            }
        }

        /// <summary>
        /// Helper method to enable the entire week.
        /// </summary>
        public void ScheduleEntireWeek()
        {
            // Marks every hour of all seven days active; reading Days reports one access before
            // the loop starts.
            foreach( ScheduleDay scheduleDay in Days )
            {
                scheduleDay.ScheduleEntireDay();
            }
        }

        /// <summary>
        /// Helper method to disable the entire week.
        /// </summary>
        public void UnscheduleEntireWeek()
        {
            foreach( ScheduleDay scheduleDay in Days )
            {
                scheduleDay.UnscheduleEntireDay();
            }
        }

        /// <summary>
        /// Packs each day into a 24-bit hour mask; for example a Monday with hours 9 to 16 active
        /// becomes bits 9 through 16, 0x1FE00 or 130560. Lookup is by DayOfWeek, so each field gets
        /// the right day whatever the collection order.
        /// </summary>
        internal static SMACOMPIA.CollectionSchedule ToScheduleInfo( MetricSummarySchedule schedule )
        {
            return new SMACOMPIA.CollectionSchedule()
            {
                mon = (uint)ScheduleDay.ToInt( schedule.Days[DayOfWeek.Monday] ),
                tue = (uint)ScheduleDay.ToInt( schedule.Days[DayOfWeek.Tuesday] ),
                wed = (uint)ScheduleDay.ToInt( schedule.Days[DayOfWeek.Wednesday] ),
                thu = (uint)ScheduleDay.ToInt( schedule.Days[DayOfWeek.Thursday] ),
                fri = (uint)ScheduleDay.ToInt( schedule.Days[DayOfWeek.Friday] ),
                sat = (uint)ScheduleDay.ToInt( schedule.Days[DayOfWeek.Saturday] ),
                sun = (uint)ScheduleDay.ToInt( schedule.Days[DayOfWeek.Sunday] ),
            };
        }

        /// <summary>
        /// Inverse of ToScheduleInfo: the array is filled by DayOfWeek value, so slot 0 holds
        /// Sunday, and each uint mask is cast to int, which leaves bits 0 to 23 unchanged for
        /// FromInt.
        /// </summary>
        internal static MetricSummarySchedule FromScheduleInfo( SMACOMPIA.CollectionSchedule scheduleInfo )
        {
            ScheduleDay[] days = new ScheduleDay[7];

            days[(int)DayOfWeek.Monday] = ScheduleDay.FromInt( (int)scheduleInfo.mon );
            days[(int)DayOfWeek.Tuesday] = ScheduleDay.FromInt( (int)scheduleInfo.tue );
            days[(int)DayOfWeek.Wednesday] = ScheduleDay.FromInt( (int)scheduleInfo.wed );
            days[(int)DayOfWeek.Thursday] = ScheduleDay.FromInt( (int)scheduleInfo.thu );
            days[(int)DayOfWeek.Friday] = ScheduleDay.FromInt( (int)scheduleInfo.fri );
            days[(int)DayOfWeek.Saturday] = ScheduleDay.FromInt( (int)scheduleInfo.sat );
            days[(int)DayOfWeek.Sunday] = ScheduleDay.FromInt( (int)scheduleInfo.sun );

            // The object initializer runs the internal Days setter, so the new schedule records
            // Days as modified.
            return new MetricSummarySchedule()
            {
                Days = ScheduleDayCollection.Create( days ), 
            };
        }

        #endregion

        /// <summary>
        /// Same per-day unpacking as FromScheduleInfo, but applied to this instance from the
        /// wrapper's integer masks.
        /// </summary>
        internal void Load( MetricSummaryScheduleWrapper wrapper ) {
            ScheduleDay[] days = new ScheduleDay[7];

            days[(int)DayOfWeek.Monday] = ScheduleDay.FromInt( wrapper.Monday );
            days[(int)DayOfWeek.Tuesday] = ScheduleDay.FromInt( wrapper.Tuesday );
            days[(int)DayOfWeek.Wednesday] = ScheduleDay.FromInt( wrapper.Wednesday );
            days[(int)DayOfWeek.Thursday] = ScheduleDay.FromInt( wrapper.Thursday );
            days[(int)DayOfWeek.Friday] = ScheduleDay.FromInt( wrapper.Friday );
            days[(int)DayOfWeek.Saturday] = ScheduleDay.FromInt( wrapper.Saturday );
            days[(int)DayOfWeek.Sunday] = ScheduleDay.FromInt( wrapper.Sunday );

            // Replaces the collection instead of editing it, so ScheduleDay references taken
            // earlier from Days no longer belong to this schedule.
            Days = ScheduleDayCollection.Create( days );
        }

        /// <summary>
        /// Adds no data of its own; callers need SerializationFormatter permission, demanded both
        /// at run time and at link time.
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
