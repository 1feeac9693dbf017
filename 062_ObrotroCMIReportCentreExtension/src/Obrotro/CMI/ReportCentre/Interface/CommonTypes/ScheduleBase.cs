using System.Windows.Forms;
using Obrotro.CMI.ReportCentreExtension.CMOTypes.Schedule;

namespace Obrotro.CMI.ReportCentre.Interface.CommonTypes
{
  /// <summary>
  /// Mode for use with the interval and duration
  /// </summary>
  internal enum IntervalMode
  {
    /// <summary>
    /// Values follow declaration order from zero, so inserting a member shifts every later one.
    /// </summary>
    Absolute,
    Relative,
    AllDates
  }

  /// <summary>
  /// Time unit for use with the interval and duration
  /// </summary>
  internal enum TimeUnit
  {
    Day,
    Week,
    Month,
    Quarter,
    Year
  }
}

namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Schedule
{
  /// <summary>
  /// The different possible states for a scheduled job
  /// </summary>
  public enum JobState
  {
    /// <summary>
    /// The same ordering rule applies here.
    /// </summary>
    Running,
    Completed,
    Error
  }
}
