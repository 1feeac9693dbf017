/*
 * Holds the GUID string prefixed to metric node keys in ObjectCheckedTree.
 */
namespace Alerts
{
	using System.Resources;
	public class AlertGUIDConstants
	{
		public AlertGUIDConstants()
		{
		}

		public static string SERVER_METRIC_ALERTS_GUID = "{2C71A9E5-BF13-41C5-A3F7-1D004FC718F6}";
	}
}
