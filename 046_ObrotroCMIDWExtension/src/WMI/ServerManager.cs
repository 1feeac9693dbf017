/*
 * Holds one WMI class object per server and invokes its GetMetricValue method asynchronously.
 * Results go to the caller's observer.
 */
using System.Management;

namespace Obrotro.CMI.DWExtension.WMI
{
	internal class ServerManager : WMIBase
	{
		private const string c_MetricValueFunction  = "GetMetricValue";
		private ManagementClass m_MetricClass = null;

		public ServerManager(string serverName) : base(serverName)
		{
			m_MetricClass = new ManagementClass(m_WmiScope, m_Path, null);
		}

		public void GetMetricValue(ManagementOperationObserver observer, object[] parameters)
		{
			// Connects the scope first if it is not connected yet, before the invoke.
			if (!m_WmiScope.IsConnected)
				m_WmiScope.Connect();

			m_MetricClass.InvokeMethod(observer, c_MetricValueFunction, parameters);
		}
	}
}
