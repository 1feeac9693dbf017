using System;
using System.Data.SqlTypes;

namespace Obrotro.CMI.ReportCenter.ChartLibrary.Availability.Server
{
	public class GraphData : GraphBaseData
	{
		private RowData.EventType m_previousEventType;

		public GraphData(string name, double slaPercentage, DateTime reportStartTime,
			DateTime reportEndTime) : 
            base(name, slaPercentage, reportStartTime, reportEndTime)
		{
		}


		/// <summary>
		/// Add a row to the array.
		/// </summary>
		/// <param name="eventType">Event type</param>
		/// <param name="eventStartTime">Timestamp of the event</param>
		public void AddServerRow(RowData.EventType eventType, SqlDateTime eventStartTime,
			SqlDateTime eventEndTime)
		{
			// Make sure a start point is added
			if (eventStartTime.IsNull || eventStartTime.Value < m_ReportStartTime)
			{
				eventStartTime = m_ReportStartTime;
			}
			// Remove any unnecessary data
			if (eventEndTime.IsNull || eventEndTime.Value > m_ReportEndTime)
			{
				eventEndTime = m_ReportEndTime;
			}

			// Only the first drawn event can set m_DataStart, the offset in ticks from the report
			// start to that event.
			if (m_DataPoints.Count == 0 && eventStartTime.Value > m_ReportStartTime)
			{
				m_DataStart = eventStartTime.Value.Ticks - m_ReportStartTime.Ticks;
			}

			AddSerisePadding(eventType);
			m_DataPoints.Add(eventEndTime.Value.Ticks - eventStartTime.Value.Ticks);
		}


		public void CompleteServer()
		{
		}


		/// <summary>
		/// Uses the same slot scheme as the application chart, with a cycle of ServerUp,
		/// ScheduledDown, UnscheduledDown. Resetting to UnscheduledDown places the first event at
		/// the index of its own type. EndOfDataTimeStamp (3) is filtered out before this point and
		/// does not fit the cycle of three.
		/// </summary>
		private void AddSerisePadding(RowData.EventType nextEventType)
		{
			// a new area is being added so the previous event type needs to be reset
			if (m_DataPoints.Count == 0)
			{
				m_previousEventType = RowData.EventType.UnscheduledDown;
			}

			int i;
			if (m_previousEventType == nextEventType)
			{
				i = 2;
			}
			else if (m_previousEventType < nextEventType)
			{
				i = (short)nextEventType - (short)m_previousEventType - 1;				
			}
			else
			{
				i = (short)nextEventType + (2 - (short)m_previousEventType);
			}

			while (i-- > 0)
			{
				m_DataPoints.Add(0L);
			}

			m_previousEventType = nextEventType;
		}
	}
}
