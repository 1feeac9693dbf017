using System;
using Obrotro.CpsSdk.Connections;
using Obrotro.CpsSdk.Base;

// com direct implementation
using SMACOMPIA;

using System.Collections.ObjectModel;
using Obrotro.CpsSdk.Localisation;
using System.Runtime.InteropServices;

namespace Obrotro.CpsSdk.Monitoring
{
    /// <summary>
	/// Collection class for ScheduleDay
	/// </summary>
    [Serializable]
    [ComVisible( false )]
    public class ScheduleDayCollection : PropertyObjectCollection<ScheduleDay>
    {
        /// <summary>
        /// Default Ctor.
        /// </summary>
        protected ScheduleDayCollection()
        {
        }

        /// <summary>
        /// Seven days at indices 0 to 6, matching DayOfWeek values with Sunday at 0.
        /// </summary>
        internal static ScheduleDayCollection Create() {
            ScheduleDayCollection col = new ScheduleDayCollection();

            //this loop guarantees that the order in which we
            //set the entries doesn't really matter -it means Friday
            //will always be foo[5]
            for( int i = 0; i < 7; i++ ) {
                col.Add( new ScheduleDay() );
            }

            col.SetFixedSize( true );

            return col;
        }

        /// <summary>
        /// days must have at least seven entries, or the loop throws IndexOutOfRangeException.
        /// Entries past index 6 are ignored.
        /// </summary>
        public static ScheduleDayCollection Create( ScheduleDay[] days ) {
            ScheduleDayCollection col = new ScheduleDayCollection();

            //this loop guarantees that the order in which we
            //set the entries doesn't really matter -it means Friday
            //will always be foo[5]
            for( int i = 0; i < 7; i++ ) {
                col.Add( days[i] );
            }

            col.SetFixedSize( true );

            return col;
        }
        
        /// <summary>
        /// Get a ScheduleDay by name.
        /// </summary>
        /// <param name="day">The name of the day for which to retrieve a schedule.</param>
        /// <returns>the corresponding ScheduleDay</returns>
        [ComVisible(false)]
        public ScheduleDay this[string day] {
            // The name match ignores case. A name that is not a day makes Enum.Parse throw
            // ArgumentException.
            get {
                //kind of ugly, but it works
                return this[(int)Enum.Parse(typeof(DayOfWeek),day,true)];
            }
        }

        [ComVisible(false)]
        public ScheduleDay this[DayOfWeek dayOfWeek] {
            get {
                return this[(int)dayOfWeek];
            }
        }
    }
}
