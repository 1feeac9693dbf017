using System;

using Obrotro.ObtaNo.Data;

namespace Obrotro.ObtaNo.Web
{
	public class OpAlertActiveMonitoring
	{
		public static int? Record(int alertId, object[] parameters)
		{
			//If it's an AGENT_TURNED_OFF alert, it's something the user's turned off, so log it as an Admin alert 
			if (alertId == (int)MessageTextStrings.AGENT_TURNED_OFF) { alertId = (int)MessageTextStrings.ADMIN_GENERAL; }
			DBUtility dbu = new DBUtility();
			// Recorded as TYPE_ALERT with company 0 and an empty Guid, so the alert is tied to no
			// customer or agent.
			int? reportId = dbu.DBAddMessageLocale(0, new Guid(), "TYPE_ALERT", "Active Monitoring", alertId, parameters);
			return reportId;
		}
	}
}
