/*
 * Tests that a discovered server with no edition offers Stop alerts but not Start alerts, using
 * the shared DiscoveredFarm fixture and its north38 server node.
 */
using System.Linq;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.Tasks.Server;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>A server's alert tasks before it has an edition (its farm then has no resource management).</summary>
    public class MonitoringAlertsTests : IClassFixture<DiscoveredFarm>
    {
        private readonly DiscoveredFarm m_discovered;

        public MonitoringAlertsTests(DiscoveredFarm discovered)
        {
            m_discovered = discovered;
        }

        [Fact]
        public void BeforeAnEdition_AServerWithAlertsOnOffersStopAlertsOnly()
        {
            // Single throws unless the farm has exactly one child named Servers and that folder
            // exactly one named north38.
            ViewTreeNode servers = m_discovered.Farm.Children.Cast<ViewTreeNode>().Single(c => c.LocalisedName == "Servers");
            ViewTreeNode server = servers.Children.Cast<ViewTreeNode>().Single(c => c.LocalisedName == "north38");

            // Tasks are read straight from the snap-in for the node, with no discovery run and no
            // edition set.
            ICmiTask[] tasks = m_discovered.Console.Snapin.Tasks(server).Cast<ICmiTask>().ToArray();

            Assert.Contains(StopAlertsTask.Instance, tasks);
            Assert.DoesNotContain(StartAlertsTask.Instance, tasks);
        }
    }
}
