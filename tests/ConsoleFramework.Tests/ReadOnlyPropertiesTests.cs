using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Types;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>The farm's and a server's Properties, the farm extension's read-only view of their settings.</summary>
    public class ReadOnlyPropertiesTests : IClassFixture<DiscoveredFarm>
    {
        private readonly StartedConsole m_console;
        private readonly ViewTreeNode m_farm;

        public ReadOnlyPropertiesTests(DiscoveredFarm discovered)
        {
            m_console = discovered.Console;
            m_farm = discovered.Farm;
        }

        /// <summary>Shows the task's view on the node as its task pane does, and gives the settings its grid lists.</summary>
        private PropertyDescriptor[] Shown(ViewTreeNode node, Obrotro.CMI.CmiInterface.ICmiTask task)
        {
            m_console.Snapin.CreateResultControl(node);
            m_console.Snapin.RunTask(node, task);
            Control view = m_console.Snapin.CreateResultControl(node);
            PropertyGrid grid = (PropertyGrid)view.Controls.Find("ctxPropertyGrid", true)[0];
            Assert.Equal(DockStyle.Fill, grid.Dock);
            // The grid's entries below its categories, as it lists them.
            GridItem root = grid.SelectedGridItem;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            return root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>()).Select(i => i.PropertyDescriptor).ToArray();
        }

        private static void AssertShown(PropertyDescriptor[] shown, string category, string name, string description)
        {
            PropertyDescriptor setting = shown.Single(p => p.DisplayName == name && p.Category == category);
            Assert.Equal(description, setting.Description);
            Assert.True(setting.IsReadOnly);
        }

        [Fact]
        public void FarmAndServerProperties_ShowEachSettingUnderItsNameAndCategory_WithItsDescription_InAGridFillingTheView()
        {
            PropertyDescriptor[] farm = Shown(m_farm, Obrotro.CMI.PSE.Cmo.Farm.Task.Properties.ReadOnlyPropertiesTask.Instance);
            AssertShown(farm, "ICA display", "Degrade first",
                "What is reduced first when a session's display needs more memory than it may use: color depth or resolution.");
            // A setting that no condition hides is shown too.
            AssertShown(farm, "General", "DNS address resolution",
                "Whether the XML service gives clients the host names of servers rather than their IP addresses.");

            ViewTreeNode server = DiscoveredFarm.WithEdition(m_farm.Children.Cast<ViewTreeNode>().Single(c => c.LocalisedName == "Servers")
                .Children.Cast<ViewTreeNode>().Single(c => c.LocalisedName == "north38"));
            PropertyDescriptor[] settings = Shown(server, Obrotro.CMI.PSE.Cmo.Server.Task.Properties.ReadOnlyPropertiesTask.Instance);
            AssertShown(settings, "Shadow logging", "Log shadowing", "Whether the shadowing of sessions on the server is logged.");
            AssertShown(settings, "XML service", "XML service port", "The port that the server's XML service listens on.");
            AssertShown(settings, "ICA keep-alive", "Use farm settings", "Whether the server takes these settings from the farm.");

            // Every setting has words of its own, none the name of its member or a missing message.
            Assert.Empty(farm.Concat(settings).Where(p => p.DisplayName == p.Name || p.DisplayName.StartsWith("(") || p.Description.StartsWith("(")
                || p.Category.StartsWith("(") || p.Category == "Misc").Select(p => p.Name));
        }
    }
}
