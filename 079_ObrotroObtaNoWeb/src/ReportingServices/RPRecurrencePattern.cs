namespace Obrotro.ObtaNo.Web.ReportingServices {
    /// <summary>
    /// Represents a schedule pattern.
    /// </summary>
    public class RPRecurrencePattern {
    }

    /// <summary>
    /// Provides properties that define a daily schedule recurrence.
    /// </summary>
    public class RPDailyRecurrence : RPRecurrencePattern {
        /// <summary>
        /// No range check: zero or negative intervals are stored as given.
        /// </summary>
        private int _daysInterval;

        /// <summary>
        /// The number of days between execution of a report.
        /// </summary>
        public int DaysInterval {
            get {
                return _daysInterval;
            }
            set {
                _daysInterval = value;
            }
        }
    }
}
