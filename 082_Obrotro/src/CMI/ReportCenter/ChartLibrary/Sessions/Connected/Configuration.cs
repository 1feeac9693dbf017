/*
 * Passes the base session Configuration the names ConnectionsChartConfig.xml and
 * ConnectionsChartConfig for the connections chart.
 */
namespace Obrotro.CMI.ReportCenter.ChartLibrary.Sessions.Connected
{
    internal class Configuration : Obrotro.CMI.ReportCenter.ChartLibrary.Sessions.Configuration
    {
        public Configuration() : base("ConnectionsChartConfig.xml", "ConnectionsChartConfig")
        {
        }
    }
}
