/*
 * Holds one server event: the server name, the event start time, the SLA percentage and an
 * EventType mapped from a numeric code. The constructor rejects bad names, negative percentages
 * and unknown codes. EventEndTime is the only writable value; ParseRecordSetDataToGraphData fills
 * it from the following row or the report end.
 */
using System;
using System.Data.SqlTypes;

namespace Obrotro.CMI.ReportCenter.ChartLibrary.Availability.Server
{
	public class RowData
	{
		/// <summary>
		/// The first three values set the slot order that the server graph colours.
		/// EndOfDataTimeStamp only marks where the previous event stops.
		/// </summary>
		public enum EventType : short
		{
			ServerUp = 0,
			ScheduledDown,
			UnscheduledDown,
			EndOfDataTimeStamp
		};

		private string m_ServerName;
		private DateTime m_EventStartTime;
		/// <summary>
		/// Holds DateTime's default value until the end time is assigned from outside.
		/// </summary>
		private DateTime m_EventEndTime;
		private EventType m_Event;
		private double m_SlaPercentage;

		/// <summary>
		/// Each exception thrown here is caught by the server ParseXml, which then rejects the
		/// whole report.
		/// </summary>
		public RowData(string serverName, DateTime eventTime, short eventData, double slaPercentage)
		{
			if (serverName == null || serverName.Length == 0)
			{
				throw new ArgumentException();
			}

			if (slaPercentage < 0.0)
			{
				throw new ArgumentException();
			}

			m_ServerName = serverName;
			m_EventStartTime = eventTime;
			m_SlaPercentage = slaPercentage;

			// Codes 0 to 3 map one to one; any other code throws ArgumentException.
			switch (eventData)
			{
				case 0:
					m_Event = EventType.ServerUp;
					break;

				case 1:
					m_Event = EventType.ScheduledDown;
					break;

				case 2:
					m_Event = EventType.UnscheduledDown;
					break;

				case 3:
					m_Event = EventType.EndOfDataTimeStamp;
					break;

				default:
					throw new ArgumentException();
			}
		}


		public string ServerName
		{
			get
			{
				return m_ServerName;
			}
		}


		public DateTime EventStartTime
		{
			get
			{
				return m_EventStartTime;
			}
		}


		/// <summary>
		/// The setter exists for the end-time pass in the server Graph.
		/// </summary>
		public DateTime EventEndTime
		{
			get
			{
				return m_EventEndTime;
			}
			set
			{
				m_EventEndTime = value;
			}
		}


		public EventType Event
		{
			get
			{
				return m_Event;
			}
		}


		public double SlaPercentage
		{
			get
			{
				return m_SlaPercentage;
			}
		}
	}
}
