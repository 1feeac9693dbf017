using System;

namespace Obrotro.CMI.ReportCentre.Interface.CommonTypes
{
  /// <summary>
  /// The interval that the interval panels edit: absolute start and end times, the last
  /// Count time units before the reference time, or all dates up to the reference time.
  /// </summary>
  [Serializable]
  internal class IntervalImp : Interval
  {
    private IntervalMode m_Mode;
    private DateTime m_StartTime;
    private DateTime m_EndTime;
    private int m_Count = 1;
    private TimeUnit m_TimeUnit = TimeUnit.Day;

    /// <summary>
    /// A new interval is the last day; its absolute times run from yesterday's hour to this hour.
    /// </summary>
    public IntervalImp () : this (IntervalMode.Relative)
    {
    }

    public IntervalImp (IntervalMode mode)
    {
      m_Mode = mode;
      DateTime now = DateTime.Now;
      m_EndTime = new DateTime (now.Year, now.Month, now.Day, now.Hour, 0, 0);
      m_StartTime = m_EndTime.AddDays (-1);
    }

    public IntervalImp (IntervalImp other)
    {
      m_Mode = other.m_Mode;
      m_StartTime = other.m_StartTime;
      m_EndTime = other.m_EndTime;
      m_Count = other.m_Count;
      m_TimeUnit = other.m_TimeUnit;
    }

    public IntervalMode Mode
    {
      get { return m_Mode; }
      set { m_Mode = value; }
    }

    public DateTime StartTime
    {
      get { return m_StartTime; }
      set { m_StartTime = value; }
    }

    public DateTime EndTime
    {
      get { return m_EndTime; }
      set { m_EndTime = value; }
    }

    public int Count
    {
      get { return m_Count; }
      set { m_Count = value; }
    }

    public TimeUnit TimeUnit
    {
      get { return m_TimeUnit; }
      set { m_TimeUnit = value; }
    }

    public override DateTime GetStart (DateTime relative)
    {
      switch (m_Mode)
      {
        case IntervalMode.Absolute:
          return m_StartTime;
        case IntervalMode.AllDates:
          return DateTime.MinValue;
        default:
          switch (m_TimeUnit)
          {
            case TimeUnit.Week:    return relative.AddDays (-7 * m_Count);
            case TimeUnit.Month:   return relative.AddMonths (-m_Count);
            case TimeUnit.Quarter: return relative.AddMonths (-3 * m_Count);
            case TimeUnit.Year:    return relative.AddYears (-m_Count);
            default:               return relative.AddDays (-m_Count);
          }
      }
    }

    public override DateTime GetEnd (DateTime relative)
    {
      return (m_Mode == IntervalMode.Absolute) ? m_EndTime : relative;
    }

    public override TimeSpan GetDuration (DateTime relative)
    {
      return GetEnd (relative) - GetStart (relative);
    }
  }
}
