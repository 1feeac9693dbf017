using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.CmiExplorer;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>The extensions' view tasks, the views their tasks hand on, and a list entry's tasks, as the console runs them.</summary>
    public class ConsoleTaskRunTests : IClassFixture<DiscoveredFarm>
    {
        private readonly StartedConsole m_console;
        private readonly ViewTreeNode m_farm;

        public ConsoleTaskRunTests(DiscoveredFarm discovered)
        {
            m_console = discovered.Console;
            m_farm = discovered.Farm;
        }

        private static ViewTreeNode Child(ViewTreeNode node, string name)
        {
            return node.Children.Cast<ViewTreeNode>().Single(c => c.LocalisedName == name);
        }

        /// <summary>Runs the task on the node as its task pane does, and gives the node's result control then.</summary>
        private Control Run(ViewTreeNode node, ICmiTask task)
        {
            m_console.Snapin.CreateResultControl(node);
            m_console.Snapin.RunTask(node, task);
            return m_console.Snapin.CreateResultControl(node);
        }

        [Fact]
        public void ViewTasks_ServerLogAndLightBoard_AndTheFarmsReadOnlyProperties_ShowTheirViews()
        {
            ViewTreeNode server = Child(Child(m_farm, "Servers"), "north38");
            Assert.IsType<Obrotro.CMI.DWExtension.Controls.ServerLogControl>(Run(server, Obrotro.CMI.DWExtension.Tasks.Server.RMServerLog.Instance));
            Assert.IsType<Obrotro.CMI.DWExtension.Controls.LightBoardControl>(Run(server, Obrotro.CMI.DWExtension.Tasks.Server.LightBoard.Instance));
            Assert.IsType<Obrotro.CMI.PSE.Cmo.App.UserControls.ReadOnlyPropertyGrid>(Run(m_farm, Obrotro.CMI.PSE.Cmo.Farm.Task.Properties.ReadOnlyPropertiesTask.Instance));
        }

        [Fact]
        public void WebInterface_TheSecureAccessViewThatItsLauncherHandsOn_IsShownNotRunAgain()
        {
            ViewTreeNode appAccess = m_console.Snapin.Framework.DiscoveredViewTree.Children.Cast<ViewTreeNode>()
                .SelectMany(p => p.Children.Cast<ViewTreeNode>()).Single(n => n.ScopeCmos != null && n.ScopeCmos.OfType<Obrotro.CMI.WIExt.Cmo.AppAccess.AppAccessCmo>().Any());
            Assert.IsType<Obrotro.CMI.WIExt.WIForms.SecureAccess.View.SecureAccessPane>(Run(appAccess, Obrotro.CMI.WIExt.Cmo.GeneralTasks.SecureAccessViewLauncher.Instance));
        }

        [Fact]
        public void ZoneServersList_AnEntrysMenuOffersItsTasksOnce_AndAPropertyTaskOpensItsDialog()
        {
            ViewTreeNode zone = Child(Child(m_farm, "Zones"), "North");
            CmoExplorer servers = (CmoExplorer)Run(zone, Obrotro.CMI.PSE.Cmo.Zone.ZoneServersViewTask.Instance);
            ListView list = servers.Controls.OfType<ListView>().Single();
            list.Items.Cast<ListViewItem>().Single(i => i.Text == "north38").Selected = true;
            ContextMenuStrip menu = list.ContextMenuStrip;
            menu.Show(list, new Point(5, 5));
            string[] offered = menu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
            menu.Close();
            // The server's read-only Properties is a view of its node; the list offers the tasks that run on it.
            Assert.Contains("All properties", offered);
            Assert.DoesNotContain("Properties", offered);

            string opened = null;
            Timer answer = new Timer();
            answer.Interval = 300;
            answer.Tick += delegate
            {
                PropertyDialog dialog = Application.OpenForms.OfType<PropertyDialog>().FirstOrDefault(f => f.Visible);
                if (dialog != null)
                {
                    answer.Dispose();
                    opened = dialog.Title;
                    dialog.Close();
                }
            };
            answer.Start();
            menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "All properties").PerformClick();
            Assert.Equal("All properties", opened);
        }
    }
}
