/*
 * Checks the knowledge base's tasks on the monitoring nodes of a discovered farm. The test finds
 * "Monitoring configuration" anywhere in the discovered view tree using Below, a flattening helper
 * that the wizard tests also use. It confirms that the Create database task is offered there. It
 * then runs the Available alerts task on "Farm-wide monitoring" and reads the result control's
 * list view, checking that wrapped alert prototypes are present and that each named alert shows
 * its severity in words.
 */
using System.Linq;
using System.Windows.Forms;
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

        /// <summary>
        /// Flattens the tree depth-first in pre-order. Each child comes before its own descendants,
        /// and the starting node itself is left out. For example, A with children B(C) and D gives
        /// B, C, D.
        /// </summary>
        internal static ViewTreeNode[] Below(ViewTreeNode node)
        {
            return node.Children.Cast<ViewTreeNode>().SelectMany(c => new[] { c }.Concat(Below(c))).ToArray();
        }

        [Fact]
        public void MonitoringConfigurationOffersTheCompanyDatabase_AndFarmWideMonitoringListsTheAvailableAlertsWithTheirSeverity()
        {
            // Single fails unless exactly one node anywhere in the tree has this name.
            ViewTreeNode configuration = Below(m_servers.Console.Snapin.Framework.DiscoveredViewTree).Single(n => n.LocalisedName == "Monitoring configuration");
            Assert.Contains(CreateTask.Instance, m_servers.Console.Snapin.Tasks(configuration).Cast<ICmiTask>());

            ViewTreeNode farmWide = configuration.Children.Cast<ViewTreeNode>().Single(n => n.LocalisedName == "Farm-wide monitoring");
            m_servers.Console.Snapin.RunTask(farmWide, m_servers.Console.Snapin.Tasks(farmWide).Cast<ICmiTask>().OfType<AvailableAlertsTask>().Single());
            // The result control must be built after the task has run on the node.
            CmoExplorer alerts = (CmoExplorer)m_servers.Console.Snapin.CreateResultControl(farmWide);
            Assert.NotEmpty(alerts.Items.Cast<CmoExplorerItem>().Select(i => i.Cmo).OfType<PrototypeWrapperCmo>());

            // Severity in words, whichever spelling of a warning the alert's extension gives it.
            ListView list = alerts.Controls.OfType<ListView>().Single();
            // The column is found by its header, so the check does not depend on column order.
            int severity = list.Columns.Cast<ColumnHeader>().Single(c => c.Text == "Severity").Index;
            // Each alert name must match exactly one row. Its cell in the severity column is read.
            string[] alertsSeverities = new[] { "Server alert", "SMS alert failure (analog)", "Application without users", "Data collector down" }
                .Select(name => list.Items.Cast<ListViewItem>().Single(r => r.Text == name).SubItems[severity].Text).ToArray();
            // All three warnings must read "Warning", whatever spelling of a warning their
            // extensions use.
            Assert.Equal(new[] { "Warning", "Warning", "Warning", "Critical" }, alertsSeverities);
        }
    }
}
