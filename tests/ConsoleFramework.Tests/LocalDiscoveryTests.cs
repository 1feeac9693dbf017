/*
 * Runs a local discovery of a farm's Servers folder through the framework and checks that only
 * that folder changes. The framework shows a discovery progress dialog that starts its work when
 * the dialog is activated. A timer therefore finds that dialog and activates it by reflection.
 * Afterwards, the farm must keep the same folders, and its Servers folder must list this computer.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework;
using Obrotro.CMI.CmiFramework.Discovery;
using Obrotro.CMI.CmiFramework.Types;
using Xunit;

namespace ConsoleFramework.Tests
{
    public class LocalDiscoveryTests : IClassFixture<DiscoveredFarm>
    {
        private readonly DiscoveredFarm m_discovered;

        public LocalDiscoveryTests(DiscoveredFarm discovered)
        {
            m_discovered = discovered;
        }

        /// <summary>
        /// Returns the children's names in tree order, so folders can be compared before and after
        /// discovery.
        /// </summary>
        private static string[] Names(ViewTreeNode node)
        {
            return node.Children.Cast<ViewTreeNode>().Select(n => n.LocalisedName).ToArray();
        }

        /// <summary>
        /// Fails unless the farm has exactly one child named "Servers".
        /// </summary>
        private static ViewTreeNode Servers(ViewTreeNode farm)
        {
            return farm.Children.Cast<ViewTreeNode>().Single(c => c.LocalisedName == "Servers");
        }

        [Fact]
        public void FarmExtension_LocalDiscoveryOfAFarmFolder_KeepsTheFarmsOtherFolders()
        {
            ViewTreeNode farm = m_discovered.Farm;
            CmiFramework framework = m_discovered.Console.Snapin.Framework;
            // Captured before discovery, so the order and names can be checked afterwards.
            string[] folders = Names(farm);
            // Xvfb has no window manager to activate the discovery dialog, which is when it starts discovering.
            Timer activate = new Timer { Interval = 50 };
            // Runs on the UI thread while the dialog is modal. Each tick looks for the progress
            // dialog.
            activate.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is DiscoveryProgress2);
                // Tag marks a dialog already activated, so each dialog is activated only once.
                if (dialog != null && dialog.Tag == null)
                {
                    dialog.Tag = dialog;
                    // OnActivated is protected on Form, so it is called through reflection with
                    // empty event arguments.
                    typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { EventArgs.Empty });
                }
            };
            activate.Start();
            try
            {
                // The farm extension has a folder discovered again when its farm adds to it: the farm keeps its other folders.
                framework.DiscoverCmoTree(CmiFramework.PathOf(Servers(farm)));
            }
            finally
            {
                // Disposed even if discovery throws, so the timer does not keep firing into later
                // tests.
                activate.Dispose();
            }
            Assert.Equal(folders, Names(farm));
            // The computer name is matched without regard to case.
            Assert.Contains(SystemInformation.ComputerName, Names(Servers(farm)), StringComparer.OrdinalIgnoreCase);
        }
    }
}
