/*
 * Builds one application's timeline as a flat list of tick durations. Each interval is clipped to
 * the report window. Zero-length entries are inserted before each duration so that it falls into
 * the slot for its state in a repeating DOWN, UP, UNKNOWN cycle. m_DataStart records the gap
 * between the report start and the first interval.
 */
using System;

namespace Obrotro.CMI.ReportCenter.ChartLibrary.Availability.Application
{
	public class GraphData : GraphBaseData
	{
		private double m_UnknownPercentage;

		/// <summary>
		/// Starts as UNKNOWN, so the first interval needs no padding when it is DOWN.
		/// </summary>
		private RowData.AppState m_previousAppState =
			RowData.AppState.UNKNOWN;

		public GraphData(string name, double slaPercentage, double unknownPercentage,
			DateTime reportStartTime, DateTime reportEndTime) : 
            base(name, slaPercentage, reportStartTime, reportEndTime)
		{
			m_UnknownPercentage = unknownPercentage;
		}


		public double UnknownPercentage
		{
			get
			{
				return m_UnknownPercentage;
			}
		}


		public void AddApplicationRow(RowData.AppState appState, DateTime startTime,
			DateTime endTime)
		{
			// Clips the interval to the report window; the clipped times are what get measured.
			if (startTime < m_ReportStartTime)
			{
				startTime = m_ReportStartTime;
			}

			if (endTime > m_ReportEndTime)
			{
				endTime = m_ReportEndTime;
			}

			// Only the first interval of a timeline sets the leading gap. An interval starting one
			// hour after the report start stores one hour in ticks.
			if (m_DataPoints.Count == 0 && startTime > m_ReportStartTime)
			{
				m_DataStart = startTime.Ticks - m_ReportStartTime.Ticks;
			}

			AddSerisePadding(appState);
			m_DataPoints.Add(endTime.Ticks - startTime.Ticks);
		}


		public void CompleteApplication()
		{
		}


		/// <summary>
		/// Pads the list to the slot for the next state. With DOWN = 0, UP = 1 and UNKNOWN = 2:
		/// DOWN after the initial UNKNOWN gives 0 + (2 - 2) = 0 zeros, UP after DOWN gives 1 - 0 -
		/// 1 = 0, DOWN after DOWN gives 2, and UP after UNKNOWN gives 1 + 0 = 1.
		/// </summary>
		private void AddSerisePadding(RowData.AppState nextAppState)
		{
			// a new area is being added so the previous state needs to be reset
			if (m_DataPoints.Count == 0)
			{
				m_previousAppState = RowData.AppState.UNKNOWN;
			}

			int i;
			if (m_previousAppState == nextAppState)
			{
				i = 2;
			}
			else if (m_previousAppState < nextAppState)
			{
				i = (short)nextAppState - (short)m_previousAppState - 1;
			}
			else
			{
				i = (short)nextAppState + (2 - (short)m_previousAppState);
			}

			while (i-- > 0)
			{
				m_DataPoints.Add(0L);
			}

			m_previousAppState = nextAppState;
		}
	}
}
