/*
 * Holds one application uptime interval read from the report. It converts the numeric up code into
 * AppState and exposes its values read-only. Each row also carries the application's up and
 * unknown percentages, which Graph takes from the first row of each group.
 */
using System;

namespace Obrotro.CMI.ReportCenter.ChartLibrary.Availability.Application
{
	public class RowData
	{
		/// <summary>
		/// The numeric values set the slot order that GraphData pads into and that SetSeriesColors
		/// colours.
		/// </summary>
		public enum AppState : short
		{
			DOWN = 0,
			UP = 1,
			UNKNOWN = 2
		};

		private string m_ApplicationName;
		private DateTime m_StartTime, m_EndTime;
		private AppState m_AppState;
		private double m_UpPercentage, m_UnknownPercentage;


		public RowData(string applicationName, DateTime startTime, DateTime endTime,
			int upCode, double upPercentage, double unknownPercentage)
		{
			m_ApplicationName = applicationName;
			m_StartTime = startTime;
			m_EndTime = endTime;
			m_UpPercentage = upPercentage;
			m_UnknownPercentage = unknownPercentage;

			// Only codes 0, 1 and 2 are accepted. Any other code throws ArgumentException, which
			// makes ParseXml reject the whole report.
			switch (upCode)
			{
				case 0:
					m_AppState = AppState.DOWN;
					break;

				case 1:
					m_AppState = AppState.UP;
					break;

				case 2:
					m_AppState = AppState.UNKNOWN;
					break;

				default:
					throw new ArgumentException();
			}
		}


		public string ApplicationName
		{
			get
			{
				return m_ApplicationName;
			}
		}


		public DateTime StartTime
		{
			get
			{
				return m_StartTime;
			}
		}


		public DateTime EndTime
		{
			get
			{
				return m_EndTime;
			}
		}


		public AppState State
		{
			get
			{
				return m_AppState;
			}
		}


		public double UpPercentage
		{
			get
			{
				return m_UpPercentage;
			}
		}

		public double UnknownPercentage
		{
			get
			{
				return m_UnknownPercentage;
			}
		}


		/// <summary>
		/// Returns the application name alone, with no times or state.
		/// </summary>
		public override string ToString()
		{
			return ApplicationName;
		}
	}
}
