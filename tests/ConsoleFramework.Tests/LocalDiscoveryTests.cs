using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework;
using Obrotro.CMI.CmiFramework.Discovery;
using Obrotro.CMI.CmiFramework.Types;
using Xunit;

namespace ConsoleFramework.Tests
{
    public class LocalDiscoveryTests : IClassFixture<StartedConsole>
    {
        private readonly StartedConsole m_console;

        public LocalDiscoveryTests(StartedConsole console)
        {
            m_console = console;
        }

        private static string[] Names(ViewTreeNode node)
        {
            return node.Children.Cast<ViewTreeNode>().Select(n => n.LocalisedName).ToArray();
        }

        private ViewTreeNode FarmNode()
        {
            return m_console.Snapin.Framework.DiscoveredViewTree.Children.Cast<ViewTreeNode>().SelectMany(p => p.Children.Cast<ViewTreeNode>())
                .Single(n => Names(n).Contains("Root servers folder"));
        }

        [Fact]
        public void FarmExtension_LocalDiscoveryOfAFarmFolder_KeepsTheFarmsOtherFolders()
        {
            Obrotro.CMI.PSE.Assembly.Extension farms = m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>();
            farms.ConfigurationPages.OfType<Obrotro.CMI.PSE.Utils.Discovery.DiscoveryPage>().Single().ServerNames = new ArrayList { SystemInformation.ComputerName };
            CmiFramework framework = m_console.Snapin.Framework;
            // Xvfb has no window manager to activate the discovery dialogs, which is when they start discovering.
            Timer activate = new Timer { Interval = 50 };
            activate.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is DiscoveryProgress || f is DiscoveryProgress2);
                if (dialog != null && dialog.Tag == null)
                {
                    dialog.Tag = dialog;
                    typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { EventArgs.Empty });
                }
            };
            activate.Start();
            try
            {
                using (DiscoveryProgress dialog = new DiscoveryProgress(framework, DiscoveryRequest.CreateGlobalDiscoveryRequest(framework), true))
                {
                    dialog.ShowDialog();
                }
                string[] folders = Names(FarmNode());
                ViewTreeNode servers = FarmNode().Children.Cast<ViewTreeNode>().Single(c => c.LocalisedName == "Root servers folder");

                // The farm extension has a folder discovered again when its farm adds to it: the farm keeps its other folders.
                framework.DiscoverCmoTree(CmiFramework.PathOf(servers));
                Assert.Equal(folders, Names(FarmNode()));
                Assert.Contains(SystemInformation.ComputerName, Names(FarmNode().Children.Cast<ViewTreeNode>().Single(c => c.LocalisedName == "Root servers folder")), StringComparer.OrdinalIgnoreCase);
            }
            finally
            {
                activate.Dispose();
                foreach (Obrotro.CMI.PSE.Cmo.Farm.FarmCmo farm in farms.Farms)
                {
                    farm.CpsConnection.Close();
                }
                object monitored = typeof(Obrotro.CMI.DWExtension.DWCmiExtension).GetField("m_activeDiscoveryState", BindingFlags.NonPublic | BindingFlags.Instance)
                    .GetValue(m_console.Extension<Obrotro.CMI.DWExtension.DWCmiExtension>());
                ((IDisposable)monitored).Dispose();
            }
        }
    }
}
