/*
 * Checks that an application published through the farm's COM library shows up in the console's
 * discovered tree. Applications finds the farm node as the one with a child scoped to a server
 * folder, takes its child scoped to an application folder, and returns that folder's child names;
 * it is re-evaluated on every poll. The fixture is created inside the test rather than shared, so
 * the farm starts with no applications and the console belongs to the test's thread.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Types;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>The console's tree following the changes of the farm that discovery finds on this machine.</summary>
    public class FarmTreeTests
    {
        private static string[] Applications(DiscoveredFarm discovered)
        {
            // The farm node is looked for two levels below the tree's root, and Single requires
            // exactly one match.
            ViewTreeNode farm = discovered.Console.Snapin.Framework.DiscoveredViewTree.Children.Cast<ViewTreeNode>().SelectMany(p => p.Children.Cast<ViewTreeNode>())
                .Single(n => n.Children.Cast<ViewTreeNode>().Any(c => c.ScopeCmos != null && c.ScopeCmos.OfType<Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo>().Any()));
            ViewTreeNode apps = farm.Children.Cast<ViewTreeNode>().Single(c => c.ScopeCmos != null && c.ScopeCmos.OfType<Obrotro.CMI.PSE.Cmo.AppFolder.AppFolderCmo>().Any());
            return apps.Children.Cast<ViewTreeNode>().Select(n => n.LocalisedName).ToArray();
        }

        [Fact]
        public void AnApplicationPublishedInTheFarm_ReachesTheOpenedApplicationsFolderOfTheTree()
        {
            // Made on the test's thread, the console's user interface thread, to which the farm's events hand the change.
            using (DiscoveredFarm discovered = new DiscoveredFarm())
            {
                Assert.NotNull(discovered.Farm);
                Assert.Empty(Applications(discovered));
                bool treeChanged = false;
                // The handler is attached before publishing so that the event raised by the change
                // is caught.
                discovered.Console.Snapin.TreeChanged += delegate { treeChanged = true; };

                MetaFrameCOM.IMetaFrameApplication6 app = (MetaFrameCOM.IMetaFrameApplication6)new MetaFrameCOM.MetaFrameFarmClass().AddAppEx(MetaFrameCOM.MetaFrameObjectType.MFOT_WINDOWSAPP, null);
                app.AppName = "Tree editor";
                app.SaveData2();
                // Up to 100 rounds of pumping messages and sleeping 100 ms, about ten seconds, for
                // the change to arrive on this thread.
                for (int i = 0; i < 100 && !Applications(discovered).Contains("Tree editor"); i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }

                Assert.Contains("Tree editor", Applications(discovered));
                Assert.True(treeChanged);
            }
        }
    }
}
