using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Interfaces;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>The farm's folders and published applications on the farm that discovery finds on this machine.</summary>
    public class FarmPublishingTests : IClassFixture<DiscoveredFarm>
    {
        private readonly StartedConsole m_console;
        private readonly ViewTreeNode m_farm;

        public FarmPublishingTests(DiscoveredFarm discovered)
        {
            m_console = discovered.Console;
            m_farm = discovered.Farm;
        }

        private static ViewTreeNode Child<T>(ViewTreeNode node)
        {
            return node.Children.Cast<ViewTreeNode>().Single(c => c.ScopeCmos != null && c.ScopeCmos.OfType<T>().Any());
        }

        /// <summary>Runs the snap-in's task of that name on the node; the dialog it opens, by its name, is filled and confirmed.</summary>
        private void RunTask(ViewTreeNode node, string task, string dialog, Action<Form> fill)
        {
            Timer answer = new Timer();
            answer.Interval = 100;
            answer.Tick += delegate
            {
                Form shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == dialog && f.Visible);
                if (shown != null)
                {
                    answer.Dispose();
                    fill(shown);
                }
            };
            answer.Start();
            m_console.Snapin.CreateResultControl(node);
            m_console.Snapin.RunTask(node, m_console.Snapin.Tasks(node).Cast<ICmiTask>().Single(t => t.LocalisedName == task));
        }

        /// <summary>Waits for the farm's event to reach the console's model, as the console's window does between tasks.</summary>
        private static void Settle(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
        }

        private static string[] SubFolderNames(ViewTreeNode node)
        {
            return ((IFolderCmo)node.ScopeCmos[0]).SubFolders.Cast<IFolderCmo>().Select(f => f.FolderName).ToArray();
        }

        [Fact]
        public void CreateFolder_UnderServersAndApplications_TheNewFoldersAreTheirSubfolders()
        {
            ViewTreeNode servers = Child<Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo>(m_farm);
            ViewTreeNode apps = Child<Obrotro.CMI.PSE.Cmo.AppFolder.AppFolderCmo>(m_farm);
            Action<Form> name = delegate(Form dialog)
            {
                Assert.Equal("Folder name:", dialog.Controls.Find("label1", true)[0].Text);
                dialog.Controls.Find("folderBox", true)[0].Text = "North";
                ((Button)dialog.Controls.Find("okButton", true)[0]).PerformClick();
            };

            RunTask(servers, "Create folder", "CreateFolderDialog", name);
            RunTask(apps, "Create folder", "CreateFolderDialog", name);
            Settle(() => SubFolderNames(servers).Contains("North") && SubFolderNames(apps).Contains("North"));

            Assert.Contains("North", SubFolderNames(servers));
            Assert.Contains("North", SubFolderNames(apps));
        }
    
        /// <summary>The farm's server folder of that name, once its event has reached the model.</summary>
        private Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo NewServerFolder(ViewTreeNode servers, string name)
        {
            RunTask(servers, "Create folder", "CreateFolderDialog", delegate(Form dialog)
            {
                dialog.Controls.Find("folderBox", true)[0].Text = name;
                ((Button)dialog.Controls.Find("okButton", true)[0]).PerformClick();
            });
            Settle(() => SubFolderNames(servers).Contains(name));
            return ((IFolderCmo)servers.ScopeCmos[0]).SubFolders.OfType<Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo>().Single(f => f.FolderName == name);
        }

        private Obrotro.CMI.PSE.Cmo.Server.ServerCmo PlatinumServer()
        {
            Obrotro.CMI.PSE.Cmo.Farm.FarmCmo farm = m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>().Farms.Cast<Obrotro.CMI.PSE.Cmo.Farm.FarmCmo>().Single();
            Obrotro.CMI.PSE.Cmo.Server.ServerCmo server = farm.RootServerFolder.Servers.Cast<Obrotro.CMI.PSE.Cmo.Server.ServerCmo>()
                .First(s => string.Equals(s.Name, SystemInformation.ComputerName, StringComparison.OrdinalIgnoreCase));
            server.Edition = "PLT";
            server.CpsServer.ServerInfo.Version = "4.5";
            server.UpdateTasks();
            return server;
        }

        /// <summary>The node of the server folder of that name in the console's discovered tree, as the framework last built it.</summary>
        private ViewTreeNode ServerFolderNode(string name)
        {
            ViewTreeNode farm = m_console.Snapin.Framework.DiscoveredViewTree.Children.Cast<ViewTreeNode>().SelectMany(p => p.Children.Cast<ViewTreeNode>())
                .Single(n => n.Children.Cast<ViewTreeNode>().Any(c => c.ScopeCmos != null && c.ScopeCmos.OfType<Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo>().Any()));
            Func<ViewTreeNode, ViewTreeNode> find = null;
            find = node => node.Children.Cast<ViewTreeNode>().Select(c => c.LocalisedName == name ? c : find(c)).FirstOrDefault(c => c != null);
            return find(Child<Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo>(farm));
        }

        /// <summary>The names the tree shows in the server folder of that name.</summary>
        private string[] ShownInServerFolder(string name)
        {
            ViewTreeNode folder = ServerFolderNode(name);
            return folder == null ? new string[0] : folder.Children.Cast<ViewTreeNode>().Select(n => n.LocalisedName).ToArray();
        }

        /// <summary>The paths of the folders the destination dialog of Move folder offers, e.g. "Farm/Servers".</summary>
        private static List<string> Destinations(Form dialog)
        {
            List<string> shown = new List<string>();
            Action<TreeNodeCollection, string> list = null;
            list = delegate(TreeNodeCollection items, string path)
            {
                foreach (TreeNode item in items)
                {
                    shown.Add(path + item.Text);
                    list(item.Nodes, path + item.Text + "/");
                }
            };
            list(DestinationTree(dialog).Nodes, "");
            return shown;
        }

        private static TreeView DestinationTree(Form dialog)
        {
            return dialog.Controls.Find("cmoSingleSelectControl", true)[0].Controls.OfType<TreeView>().Single();
        }

        /// <summary>
        /// Servers > Move to folder on a new folder: the server chosen is moved into it (the folder's model moves what the dialog hands
        /// it), and the console's tree shows it there at once.
        /// </summary>
        [Fact]
        public void MoveToFolder_TheServerChosen_IsInTheFolderAndItsNodeInTheTree()
        {
            Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo west = NewServerFolder(Child<Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo>(m_farm), "West");
            Obrotro.CMI.PSE.Cmo.Server.ServerCmo server = west.Farm.RootServerFolder.Servers.Cast<Obrotro.CMI.PSE.Cmo.Server.ServerCmo>().First(s => s != PlatinumServer());

            west.MoveCmosWorker(new[] { server });
            Settle(() => west.Servers.Cast<ICmo>().Contains(server) && ShownInServerFolder("West").Contains(server.Name));

            Assert.Contains(server, west.Servers.Cast<ICmo>());
            Assert.Contains(server.Name, ShownInServerFolder("West"));
        }

        /// <summary>A server's Move folder offers the farm's server folders to move it to, and none of its other folders.</summary>
        [Fact]
        public void MoveFolder_TheDestinationTree_ListsTheServerFolders()
        {
            PlatinumServer();
            ViewTreeNode server = Child<Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo>(m_farm).Children.Cast<ViewTreeNode>()
                .Single(c => string.Equals(c.LocalisedName, SystemInformation.ComputerName, StringComparison.OrdinalIgnoreCase));
            List<string> shown = null;

            RunTask(server, "Move folder", "SingleSelectBrowser", delegate(Form dialog)
            {
                shown = Destinations(dialog);
                ((Button)dialog.Controls.Find("cancelButton", true)[0]).PerformClick();
            });

            Assert.Equal("Farm", shown.First());
            Assert.Contains("Farm/Servers", shown);
            Assert.All(shown, p => Assert.True(p == "Farm" || p.StartsWith("Farm/Servers", StringComparison.Ordinal), p));
        }

        /// <summary>
        /// A folder's Move folder (offered on an empty folder) does not offer the folder itself; the folder moved into the one
        /// chosen shows there in the console's tree at once.
        /// </summary>
        [Fact]
        public void MoveFolder_AFolder_IsNotOfferedItselfAndShowsInTheFolderChosen()
        {
            PlatinumServer();
            ViewTreeNode servers = Child<Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo>(m_farm);
            NewServerFolder(servers, "Harbour");
            NewServerFolder(servers, "East");
            List<string> shown = null;

            RunTask(ServerFolderNode("East"), "Move folder", "SingleSelectBrowser", delegate(Form dialog)
            {
                shown = Destinations(dialog);
                TreeView tree = DestinationTree(dialog);
                tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(f => f.Nodes.Cast<TreeNode>()).SelectMany(f => f.Nodes.Cast<TreeNode>()).Single(f => f.Text == "Harbour");
                ((Button)dialog.Controls.Find("okButton", true)[0]).PerformClick();
            });
            Settle(() => ShownInServerFolder("Harbour").Contains("East"));

            Assert.Contains("Farm/Servers/Harbour", shown);
            Assert.DoesNotContain(shown, p => p.Contains("East"));
            Assert.Contains("East", ShownInServerFolder("Harbour"));
        }

        /// <summary>
        /// Object permissions on the Servers folder of a Platinum farm (its resource manager's tasks shown too): a task chosen for a
        /// custom administrator is saved with OK and checked again when the dialog is reopened.
        /// </summary>
        [Fact]
        public void ObjectPermissions_ATaskChosenForAnAdministrator_IsKept()
        {
            PlatinumServer();
            ViewTreeNode servers = Child<Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo>(m_farm);
            // A custom administrator who may view the folder's servers, as the farm holds one.
            MetaFrameCOM.MetaFrameAdministratorClass admin = new MetaFrameCOM.MetaFrameAdministratorClass
                { AAName = SystemInformation.ComputerName, AccountName = "games", AdminType = MetaFrameCOM.MetaFrameAdminPermissionType.Custom, Enable = 1 };
            MetaFrameCOM.MetaFramePrivilegesClass privileges = new MetaFrameCOM.MetaFramePrivilegesClass();
            privileges.Add(MetaFrameCOM.MetaFrameAdminPrivilege.AllowViewServerConfig);
            using (Obrotro.MfcomClient.ComMgr mgr = new Obrotro.MfcomClient.ComMgr())
                admin.set_PrivsByObject(((IFolderCmo)servers.ScopeCmos[0]).Farm.ComFactory.GetFolderCom(mgr, "Servers", MetaFrameCOM.MetaFrameObjectType.FolderServer), privileges);
            admin.SaveData();
            bool kept = false;
            Func<Form, Obrotro.CMI.PSE.Cmo.Admin.PermissionNode> endProcesses = delegate(Form dialog)
            {
                ((ListView)dialog.Controls.Find("u_admins", true)[0]).Items.Cast<ListViewItem>().Single(i => i.Tag is Obrotro.CMI.PSE.Cmo.Admin.AdminCmo).Selected = true;
                return ((TreeView)dialog.Controls.Find("u_tasksTree", true)[0]).Nodes.Cast<TreeNode>().SelectMany(t => t.Nodes.Cast<TreeNode>())
                    .OfType<Obrotro.CMI.PSE.Cmo.Admin.PermissionNode>().Single(n => n.Priv == Obrotro.CpsSdk.Common.AdminTask.TerminateProcess);
            };

            RunTask(servers, "Object permissions", "ObjectPermissionsDialog", delegate(Form dialog)
            {
                endProcesses(dialog).Checked = true;
                ((Button)dialog.Controls.Find("u_okButton", true)[0]).PerformClick();
            });
            RunTask(servers, "Object permissions", "ObjectPermissionsDialog", delegate(Form dialog)
            {
                kept = endProcesses(dialog).Checked;
                ((Button)dialog.Controls.Find("u_cancelButton", true)[0]).PerformClick();
            });

            Assert.True(kept);
        }

        /// <summary>An installed application, and one streamed to a server, published in the farm are listed under Applications.</summary>
        [Theory]
        [InlineData(MetaFrameCOM.MetaFrameObjectType.MFOT_WINDOWSAPP, null)]
        [InlineData(MetaFrameCOM.MetaFrameObjectType.MFOT_RESOURCE, new[] { MetaFrameCOM.MetaFrameAppProtocol.MFSAP_STREAMTOSERVER })]
        public void AnApplicationPublishedInTheFarm_IsListedUnderApplications(MetaFrameCOM.MetaFrameObjectType type, MetaFrameCOM.MetaFrameAppProtocol[] protocols)
        {
            Obrotro.CMI.PSE.Cmo.Farm.FarmCmo farm = m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>().Farms.Cast<Obrotro.CMI.PSE.Cmo.Farm.FarmCmo>().Single();
            MetaFrameCOM.IMetaFrameApplication6 app = (MetaFrameCOM.IMetaFrameApplication6)new MetaFrameCOM.MetaFrameFarmClass().AddAppEx(type, protocols);
            app.AppName = "Listed editor " + type;
            app.SaveData2();
            Settle(() => farm.Apps.Contains(app.AppID.ID64));

            Assert.True(farm.Apps.Contains(app.AppID.ID64));
            Assert.Contains("Listed editor " + type, farm.RootAppFolder.Children.Cast<ICmo>().Select(c => c.Name));
        }

        /// <summary>
        /// The servers the publishing wizard offers: an installed application (or a server desktop) of the Applications folder can be
        /// published on a server of the farm once Set edition gives it one, as a full administrator may assign the folder's applications to servers.
        /// </summary>
        [Theory]
        [InlineData(default(MetaFrameCOM.MFWinAppPNAttribute))]
        [InlineData(MetaFrameCOM.MFWinAppPNAttribute.PNFLAG_PSEUDODESKTOP)]
        public void AnInstalledApplication_CanBePublishedOnAServerWithAnEdition(MetaFrameCOM.MFWinAppPNAttribute desktop)
        {
            Obrotro.CMI.PSE.Cmo.Farm.FarmCmo farm = m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>().Farms.Cast<Obrotro.CMI.PSE.Cmo.Farm.FarmCmo>().Single();
            Obrotro.CMI.PSE.Cmo.Server.ServerCmo server = farm.RootServerFolder.Servers.Cast<Obrotro.CMI.PSE.Cmo.Server.ServerCmo>().First();
            server.Edition = "PLT";
            server.CpsServer.ServerInfo.Version = "4.5";
            MetaFrameCOM.IMetaFrameApplication6 app = (MetaFrameCOM.IMetaFrameApplication6)new MetaFrameCOM.MetaFrameFarmClass().AddAppEx(MetaFrameCOM.MetaFrameObjectType.MFOT_WINDOWSAPP, null);
            app.AppName = "Served editor " + desktop;
            app.WinAppObject6.PNAttributes |= desktop;
            app.SaveData2();
            Settle(() => farm.Apps.Contains(app.AppID.ID64));

            Assert.True(farm.Apps[app.AppID.ID64].CanPublishOn(server));
        }
    }
}
