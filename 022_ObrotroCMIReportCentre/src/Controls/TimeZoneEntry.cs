/*
 * Pairs a time zone description with a display label. Both are set once by the constructor and
 * exposed read-only.
 */
using System;
using Obrotro.CMI.ReportCentre.Globalisation;

namespace Obrotro.CMI.ReportCentre.Controls{
	public class TimeZoneEntry {
		private TimeZoneInformation m_TZInfo;
		private string m_Name;

		public TimeZoneEntry (TimeZoneInformation tzInfo, string label)
		{
			m_TZInfo = tzInfo;
			m_Name = label;
		}

		public TimeZoneInformation TimeZone {
			get {
				return m_TZInfo;
			}
		}

		public string Label {
			get {
				return m_Name;
			}
		}
	}
}
