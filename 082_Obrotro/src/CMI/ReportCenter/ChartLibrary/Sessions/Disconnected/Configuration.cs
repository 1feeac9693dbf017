/*
 * Passes the base session Configuration the names DisconnectedSessionsChartConfig.xml and
 * DisconnectedSessionsChartConfig for the disconnected sessions chart.
 */
namespace Obrotro.CMI.ReportCenter.ChartLibrary.Sessions.Disconnected
{
    internal class Configuration : Obrotro.CMI.ReportCenter.ChartLibrary.Sessions.Configuration
    {
        public Configuration() : base("DisconnectedSessionsChartConfig.xml", "DisconnectedSessionsChartConfig")
        {
        }
    }
}
