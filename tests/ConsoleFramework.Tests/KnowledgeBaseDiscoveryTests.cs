using System.Linq;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.CmiExplorer;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes;
using Obrotro.CMI.KnowledgeBaseExtension.Tasks.AlertPrototype;
using Obrotro.CMI.KnowledgeBaseExtension.Tasks.DatabaseConfiguration;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>The knowledge base's tasks on the monitoring extension's nodes of a farm with Platinum servers, after discovery.</summary>
    public class KnowledgeBaseDiscoveryTests : IClassFixture<MonitoredServers>
    {
        private readonly MonitoredServers m_servers;

        public KnowledgeBaseDiscoveryTests(MonitoredServers servers)
        {
            m_servers = servers;
        }

        private static ViewTreeNode[] Below(ViewTreeNode node)
        {
            return node.Children.Cast<ViewTreeNode>().SelectMany(c => new[] { c }.Concat(Below(c))).ToArray();
        }

        [Fact]
        public void MonitoringConfigurationOffersTheCompanyDatabase_AndFarmWideMonitoringListsTheAvailableAlerts()
        {
            ViewTreeNode configuration = Below(m_servers.Console.Snapin.Framework.DiscoveredViewTree).Single(n => n.LocalisedName == "Monitoring configuration");
            Assert.Contains(CreateTask.Instance, m_servers.Console.Snapin.Tasks(configuration).Cast<ICmiTask>());

            ViewTreeNode farmWide = configuration.Children.Cast<ViewTreeNode>().Single(n => n.LocalisedName == "Farm-wide monitoring");
            m_servers.Console.Snapin.RunTask(farmWide, m_servers.Console.Snapin.Tasks(farmWide).Cast<ICmiTask>().OfType<AvailableAlertsTask>().Single());
            CmoExplorer alerts = (CmoExplorer)m_servers.Console.Snapin.CreateResultControl(farmWide);
            Assert.NotEmpty(alerts.Items.Cast<CmoExplorerItem>().Select(i => i.Cmo).OfType<PrototypeWrapperCmo>());
        }
    }
}
