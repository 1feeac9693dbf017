using System;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>The example host's window (MMC's part) over the snap-in, after a discovery: what its tree and result pane show.</summary>
    public class ConsoleWindowTests : IClassFixture<DiscoveredFarm>
    {
        private static ConsoleHost.ConsoleWindow s_window;
        private readonly StartedConsole m_console;
        private readonly ViewTreeNode m_farm;

        public ConsoleWindowTests(DiscoveredFarm discovered)
        {
            m_console = discovered.Console;
            m_farm = discovered.Farm;
            if (s_window == null)
            {
                // One window for the snap-in, as MMC has: it follows the snap-in's events for the life of the process.
                s_window = new ConsoleHost.ConsoleWindow(m_console.Snapin);
                s_window.Show();
                Application.DoEvents();
            }
        }

        private static TreeView Scope
        {
            get { return s_window.Controls.OfType<TreeView>().Single(); }
        }

        private static Control Shown
        {
            get { return s_window.Controls.OfType<Panel>().Single(p => p.GetType() == typeof(Panel)).Controls.Cast<Control>().SingleOrDefault(); }
        }

        private static ViewTreeNode Child(ViewTreeNode node, string name)
        {
            return node.Children.Cast<ViewTreeNode>().Single(c => string.Equals(c.LocalisedName, name, StringComparison.OrdinalIgnoreCase));
        }

        private static ViewTreeNode Child<T>(ViewTreeNode node)
        {
            return node.Children.Cast<ViewTreeNode>().Single(c => c.ScopeCmos != null && c.ScopeCmos.OfType<T>().Any());
        }

        /// <summary>The farm's Servers node as the framework last built the tree.</summary>
        private ViewTreeNode Servers()
        {
            return Child<Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo>(m_console.Snapin.Framework.DiscoveredViewTree.Children.Cast<ViewTreeNode>()
                .SelectMany(p => p.Children.Cast<ViewTreeNode>()).Single(n => n.Children.Cast<ViewTreeNode>().Any(c => c.ScopeCmos != null && c.ScopeCmos.OfType<Obrotro.CMI.PSE.Cmo.ServerFolder.ServerFolderCmo>().Any())));
        }

        /// <summary>Runs the task of that name on the node as the task pane does; the dialog it opens, by its name, is filled.</summary>
        private void RunTask(ViewTreeNode node, string task, string dialog, Action<Form> fill)
        {
            if (dialog != null)
            {
                Timer answer = new Timer();
                answer.Interval = 100;
                answer.Tick += delegate
                {
                    Form open = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == dialog && f.Visible);
                    if (open != null)
                    {
                        answer.Dispose();
                        fill(open);
                    }
                };
                answer.Start();
            }
            m_console.Snapin.RunTask(node, m_console.Snapin.Tasks(node).Cast<ICmiTask>().Single(t => t.LocalisedName == task));
            Application.DoEvents();
        }

        /// <summary>
        /// A server's view task (Comparison result) stays shown when an extension's change has the tree read again (a new node
        /// for the same server); another node then selected shows its own view.
        /// </summary>
        [Fact]
        public void ATasksView_StaysShownWhenTheTreeIsReadAgainForTheSameNode()
        {
            ViewTreeNode server = Child(Servers(), SystemInformation.ComputerName);
            RunTask(server, "Comparison result", null, null);
            Assert.IsType<Obrotro.CMI.HotfixExtension.Views.Results>(Shown);

            m_console.Snapin.Framework.NoteCmoChanged(Servers().ScopeCmos[0], NotificationFlags.ChildrenChanged);
            for (int i = 0; i < 50 && Child(Servers(), server.LocalisedName) == server; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
            Application.DoEvents();

            ViewTreeNode again = Child(Servers(), server.LocalisedName);
            Assert.NotSame(server, again);
            Assert.Same(again, Scope.SelectedNode.Tag);
            Assert.IsType<Obrotro.CMI.HotfixExtension.Views.Results>(Shown);

            Scope.SelectedNode = Scope.SelectedNode.Parent;
            Assert.IsNotType<Obrotro.CMI.HotfixExtension.Views.Results>(Shown);
        }

        /// <summary>My Views: Properties on a folder renames it, and the tree shows the new name at once.</summary>
        [Fact]
        public void MyViews_PropertiesRenamesAFolder_AndTheTreeShowsTheNewNameAtOnce()
        {
            ViewTreeNode myViews = m_console.Snapin.Framework.CustomViewTree;
            RunTask(myViews, "New folder", null, null);
            ViewTreeNode folder = Child(myViews, "New Folder");
            Assert.Equal("New Folder", Scope.SelectedNode.Text);

            RunTask(folder, "Properties", "MyViewsProperties", delegate(Form dialog)
            {
                dialog.Controls.Find("u_viewName", true)[0].Text = "Kept views";
                ((Button)dialog.Controls.Find("u_OK", true)[0]).PerformClick();
            });

            TreeNode shown = Scope.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Tag == myViews).Nodes.Cast<TreeNode>().Single(n => n.Tag == folder);
            Assert.Equal("Kept views", shown.Text);
        }
    }
}
