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

        /// <summary>
        /// The farm's Properties after its configuration logging was set to a SQL Server database from elsewhere, before that change's
        /// event has reached the console: the database's settings are read with the farm's and shown.
        /// </summary>
        [Fact]
        public void FarmProperties_AfterLoggingWasSetElsewhere_ShowTheDatabaseSettings()
        {
            Obrotro.CMI.PSE.Cmo.Farm.FarmCmo farm = m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>().Farms.Cast<Obrotro.CMI.PSE.Cmo.Farm.FarmCmo>().Single();
            Assert.Equal(Obrotro.CMI.PSE.Core.Interfaces.DatabaseType.None, farm.ConfigurationLoggingInfo.DatabaseType);
            // The farm's stored settings, as another console's change leaves them.
            System.Xml.XmlElement stored = ((System.Xml.XmlDocument)typeof(ObrotroCPSCOM.CCPSFarmClass)
                .GetField("s_farm", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).DocumentElement;
            stored["ConfigLoggingDatabaseType"].InnerText = ((int)Obrotro.CMI.PSE.Core.Interfaces.DatabaseType.Sql).ToString();
            stored["ConfigLoggingConnectionString"].InnerText = "Server=db01;Database=Logs";
            try
            {
                Shown(m_farm, Obrotro.CMI.PSE.Cmo.Farm.Task.Properties.ReadOnlyPropertiesTask.Instance);
                PropertyGrid grid = (PropertyGrid)m_console.Snapin.CreateResultControl(m_farm).Controls.Find("ctxPropertyGrid", true)[0];

                Assert.Equal("db01", ((Obrotro.CMI.PSE.Cmo.Farm.FarmPropertyReadOnlyModel)grid.SelectedObject).SQLServerProperties.DatabaseServer);
            }
            finally
            {
                stored["ConfigLoggingDatabaseType"].InnerText = "0";
                stored["ConfigLoggingConnectionString"].InnerText = "";
                farm.CpsFarm.Load(true);
            }
        }
    }
}
