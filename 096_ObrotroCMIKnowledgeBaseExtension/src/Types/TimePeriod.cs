using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

namespace Obrotro.CMI.KnowledgeBaseExtension.Types
{
     /// <summary>
    /// Time period structure used in SMA monitoring thresholds.
    /// </summary>
    public struct TimePeriod
    {
        /// <summary>
        /// default(TimePeriod) is 0 seconds, because Second is enum value 0.
        /// </summary>
        TimePeriod.TimeUnit m_unit;
        int m_value;

        /// <summary>
        /// Time periods are constructed by the specification of a value and unit pair.
        /// </summary>
        public TimePeriod(int value, TimePeriod.TimeUnit unit)
        {
            m_value = value;
            m_unit = unit;
        }

        /// <summary>
        /// The numerical value of the TimePeriod.
        /// </summary>
        public int Value
        {
            get
            {
                return m_value;
            }
        }

        /// <summary>
        /// The unit of the TimePeriod.
        /// </summary>
        public TimePeriod.TimeUnit Unit
        {
            get
            {
                return m_unit;
            }
        }

        /// <summary>
        /// Create a TimePeriod from the given number of seconds.
        /// </summary>
        public static TimePeriod FromSeconds(int seconds)
        {
            // Each factory folds the value into the largest unit that divides it exactly. For
            // example, 7200 seconds becomes 120 minutes and then 2 Hour; 90 seconds stays 90
            // Second; 604800 seconds becomes 1 Week. Zero and negative values stay in the unit
            // given.
            if (seconds < 60 || seconds % 60 != 0)
            {
                return new TimePeriod(seconds, TimePeriod.TimeUnit.Second);
            }
            else
            {
                return FromMinutes(seconds / 60);
            }
        }

        /// <summary>
        /// Create a TimePeriod from the given number of minutes.
        /// </summary>
        public static TimePeriod FromMinutes(int minutes)
        {
            // For example, 90 minutes stays 90 Minute, while 1440 minutes becomes 24 hours and
            // then 1 Day.
            if (minutes < 60 || minutes % 60 != 0)
            {
                return new TimePeriod(minutes, TimePeriod.TimeUnit.Minute);
            }
            else
            {
                return FromHours(minutes / 60);
            }
        }

        /// <summary>
        /// Create a TimePeriod from the given number of hours.
        /// </summary>
        public static TimePeriod FromHours(int hours)
        {
            if (hours < 24 || hours % 24 != 0)
            {
                return new TimePeriod(hours, TimePeriod.TimeUnit.Hour);
            }
            else
            {
                return FromDays(hours / 24);
            }
        }

        /// <summary>
        /// Create a TimePeriod from the given number of days.
        /// </summary>
        public static TimePeriod FromDays(int days)
        {
            if (days < 7 || days % 7 != 0)
            {
                return new TimePeriod(days, TimePeriod.TimeUnit.Day);
            }
            else
            {
                return FromWeeks(days / 7);
            }
        }

        /// <summary>
        /// Create a TimePeriod from the given number of weeks.
        /// </summary>
        public static TimePeriod FromWeeks(int weeks)
        {
            // Week is the largest unit, so 52 weeks stays 52 Week.
            return new TimePeriod(weeks, TimePeriod.TimeUnit.Week);
        }

        /// <summary>
        /// Returns the number of seconds this time period denotes.
        /// </summary>
        public int ToSeconds()
        {
            // Steps down one unit per pass until seconds are reached, working on a copy. For
            // example, 2 Hour becomes 120 Minute and then 7200. The arithmetic is int, so anything
            // above about 3550 weeks exceeds the int range.
            TimePeriod td = this;

            while (td.Unit != TimePeriod.TimeUnit.Second)
            {
                // convert the time period to a smaller unit time period in each iteration
                switch (td.Unit)
                {
                    case TimePeriod.TimeUnit.Week:
                        td = new TimePeriod(td.Value * 7, TimePeriod.TimeUnit.Day);
                        break;
                    case TimePeriod.TimeUnit.Day:
                        td = new TimePeriod(td.Value * 24, TimePeriod.TimeUnit.Hour);
                        break;
                    case TimePeriod.TimeUnit.Hour:
                        td = new TimePeriod(td.Value * 60, TimePeriod.TimeUnit.Minute);
                        break;
                    case TimePeriod.TimeUnit.Minute:
                        td = new TimePeriod(td.Value * 60, TimePeriod.TimeUnit.Second);
                        break;
                }
            }
            return td.Value;
        }

        /// <summary>
        /// Returns a pretty, string output of the format value, then units.
        /// e.g. 15 Minutes, 1 Hour, etc.
        /// </summary>
        public override string ToString()
        {
            // Only a value of exactly 1 takes the singular, so 0 and -1 use the plural name.
            string seconds = Value.ToString() + " " + getUnitName(Unit, (Value == 1 ? false : true));
            return seconds;
        }

        /// <summary>
        /// Returns a localised name for a given TimePeriod.TimeUnit.
        /// </summary>
        /// <param name="unit">The TimeUnit whose name you need</param>
        /// <param name="plural">Set to false if it's 1, true otherwise</param>
        public static string getUnitName(TimePeriod.TimeUnit unit, bool plural)
        {
            switch (unit)
            {
                case TimePeriod.TimeUnit.Week:
                    if (plural == false)
                        return getLocalisedUnit("WEEK");
                    else
                        return getLocalisedUnit("WEEKS");
                case TimePeriod.TimeUnit.Day:
                    if (plural == false)
                        return getLocalisedUnit("DAY");
                    else
                        return getLocalisedUnit("DAYS");
                case TimePeriod.TimeUnit.Hour:
                    if (plural == false)
                        return getLocalisedUnit("HOUR");
                    else
                        return getLocalisedUnit("HOURS");
                case TimePeriod.TimeUnit.Minute:
                    if (plural == false)
                        return getLocalisedUnit("MINUTE");
                    else
                        return getLocalisedUnit("MINUTES");
                case TimePeriod.TimeUnit.Second:
                    if (plural == false)
                        return getLocalisedUnit("SECOND");
                    else
                        return getLocalisedUnit("SECONDS");
                default:
                    // With an empty unit name, ToString yields the value followed by a trailing
                    // space.
                    return "";
            }
        }

        private static string getLocalisedUnit(string id)
        {
            // For example, "HOURS" loads "$TimeUnit_HOURS" from the
            // "KnowledgeCenterExtension_Config_" strings.
            return LocalisedString.Load("KnowledgeCenterExtension_Config_", "$TimeUnit_" + id);
        }

        /// <summary>
        /// Provides the units of time available for TimePeriods.
        /// </summary>
        public enum TimeUnit
        {
            /// <summary>
            /// Denotes seconds
            /// </summary>
            Second = 0,
            /// <summary>
			/// Denotes minutes
			/// </summary>
			Minute = 1,
            /// <summary>
			/// Denotes hours
			/// </summary>
			Hour = 2,
            /// <summary>
			/// Denotes days
			/// </summary>
			Day = 3,
            /// <summary>
			/// Denotes weeks
			/// </summary>
			Week = 4
        };
    }

}
