using System;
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
    
        [Fact]
        public void AnApplicationPublishedInTheFarm_IsListedUnderApplications()
        {
            Obrotro.CMI.PSE.Cmo.Farm.FarmCmo farm = m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>().Farms.Cast<Obrotro.CMI.PSE.Cmo.Farm.FarmCmo>().Single();
            MetaFrameCOM.IMetaFrameApplication6 app = (MetaFrameCOM.IMetaFrameApplication6)new MetaFrameCOM.MetaFrameFarmClass().AddAppEx(MetaFrameCOM.MetaFrameObjectType.MFOT_WINDOWSAPP, null);
            app.AppName = "Listed editor";
            app.SaveData2();
            Settle(() => farm.Apps.Contains(app.AppID.ID64));

            Assert.True(farm.Apps.Contains(app.AppID.ID64));
            Assert.Contains("Listed editor", farm.RootAppFolder.Children.Cast<ICmo>().Select(c => c.Name));
        }

        /// <summary>
        /// The servers the publishing wizard offers: an installed application of the Applications folder can be published on a
        /// server of the farm once Set edition gives it one, as a full administrator may assign the folder's applications to servers.
        /// </summary>
        [Fact]
        public void AnInstalledApplication_CanBePublishedOnAServerWithAnEdition()
        {
            Obrotro.CMI.PSE.Cmo.Farm.FarmCmo farm = m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>().Farms.Cast<Obrotro.CMI.PSE.Cmo.Farm.FarmCmo>().Single();
            Obrotro.CMI.PSE.Cmo.Server.ServerCmo server = farm.RootServerFolder.Servers.Cast<Obrotro.CMI.PSE.Cmo.Server.ServerCmo>().First();
            server.Edition = "PLT";
            server.CpsServer.ServerInfo.Version = "4.5";
            MetaFrameCOM.IMetaFrameApplication6 app = (MetaFrameCOM.IMetaFrameApplication6)new MetaFrameCOM.MetaFrameFarmClass().AddAppEx(MetaFrameCOM.MetaFrameObjectType.MFOT_WINDOWSAPP, null);
            app.AppName = "Served editor";
            app.SaveData2();
            Settle(() => farm.Apps.Contains(app.AppID.ID64));

            Assert.True(farm.Apps[app.AppID.ID64].CanPublishOn(server));
        }
    }
}
