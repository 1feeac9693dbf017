using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>The tasks that the object permissions dialogs offer, by the labels that their permission trees show.</summary>
    public class ObjectPermissionsTextsTests : IClassFixture<DiscoveredFarm>
    {
        private readonly StartedConsole m_console;
        private readonly ViewTreeNode m_farm;

        public ObjectPermissionsTextsTests(DiscoveredFarm discovered)
        {
            m_console = discovered.Console;
            m_farm = discovered.Farm;
        }

        /// <summary>The tasks of each folder of the tree and of the folders below it, as the permissions dialogs show them.</summary>
        private static IEnumerable<Obrotro.CMI.PSE.Cmo.Admin.PermissionNode> Tasks(TreeNode folder)
        {
            IEnumerable<Obrotro.CMI.PSE.Cmo.Admin.PermissionNode> groups = folder.Tag as IEnumerable<Obrotro.CMI.PSE.Cmo.Admin.PermissionNode>
                ?? Enumerable.Empty<Obrotro.CMI.PSE.Cmo.Admin.PermissionNode>();
            return groups.Concat(folder.Nodes.Cast<TreeNode>().SelectMany(Tasks));
        }

        /// <summary>
        /// The farm's Set permissions lists the farm's folders (the farm, its administrators, applications, servers, ...) of a
        /// Platinum farm, each with its groups of tasks: every task reads words of its own, none an id without its message,
        /// and no two tasks of a group read alike.
        /// </summary>
        [Fact]
        public void SetPermissions_EveryTaskOfEveryFolder_ShowsWordsOfItsOwn()
        {
            Obrotro.CMI.PSE.Cmo.Server.ServerCmo server = (Obrotro.CMI.PSE.Cmo.Server.ServerCmo)DiscoveredFarm.WithEdition(
                m_farm.Children.Cast<ViewTreeNode>().Single(c => c.LocalisedName == "Servers").Children.Cast<ViewTreeNode>()
                .Single(c => string.Equals(c.LocalisedName, SystemInformation.ComputerName, StringComparison.OrdinalIgnoreCase))).ScopeCmos[0];
            server.CpsServer.ServerInfo.Version = "4.5";
            List<Obrotro.CMI.PSE.Cmo.Admin.PermissionNode> groups = new List<Obrotro.CMI.PSE.Cmo.Admin.PermissionNode>();
            Timer answer = new Timer();
            answer.Interval = 100;
            answer.Tick += delegate
            {
                Form shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "FolderSelectDialog" && f.Visible);
                if (shown != null)
                {
                    answer.Dispose();
                    groups.AddRange(((TreeView)shown.Controls.Find("u_folderTree", true)[0]).Nodes.Cast<TreeNode>().SelectMany(Tasks));
                    ((Button)shown.Controls.Find("u_closeButton", true)[0]).PerformClick();
                }
            };
            answer.Start();
            m_console.Snapin.CreateResultControl(m_farm);
            m_console.Snapin.RunTask(m_farm, m_console.Snapin.Tasks(m_farm).Cast<ICmiTask>().Single(t => t.LocalisedName == "Set permissions"));

            Obrotro.CMI.PSE.Cmo.Admin.PermissionNode[] tasks = groups.SelectMany(g => g.Nodes.Cast<Obrotro.CMI.PSE.Cmo.Admin.PermissionNode>()).ToArray();
            // The farm's, the administrators', the applications', the servers' and the sessions' tasks at least.
            Assert.True(tasks.Select(t => t.Priv).Distinct().Count() > 30, tasks.Length + " tasks");
            Assert.Empty(groups.Concat(tasks).Where(t => t.Text.StartsWith("(") || t.Text.StartsWith("$")).Select(t => t.Text));
            Assert.Empty(groups.Where(g => g.Nodes.Cast<TreeNode>().GroupBy(t => t.Text).Any(same => same.Count() > 1)).Select(g => g.Text));
            Assert.Contains("Send messages to users", tasks.Select(t => t.Text));
        }
    }
}
