/*
 * Runs extension tasks on a discovered farm the way the console's task pane and list menus do, and
 * checks the result controls they leave. Run creates the node's result control, runs the task,
 * then creates the control again, so each assertion sees what the node shows afterwards. MenuOf
 * selects a list entry and opens and closes its context menu so its items can be inspected. The
 * administrator test clicks Properties, which blocks in a modal window, so a timer answers the
 * dialog or records an error box from inside that loop.
 */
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
        /// <summary>
        /// Taken from the shared discovered-farm fixture, so every test works on the same console
        /// and farm node.
        /// </summary>
        private readonly StartedConsole m_console;
        private readonly ViewTreeNode m_farm;

        public ConsoleTaskRunTests(DiscoveredFarm discovered)
        {
            m_console = discovered.Console;
            m_farm = discovered.Farm;
        }

        /// <summary>
        /// Single throws when no child, or more than one, has that localised name.
        /// </summary>
        private static ViewTreeNode Child(ViewTreeNode node, string name)
        {
            return node.Children.Cast<ViewTreeNode>().Single(c => c.LocalisedName == name);
        }

        /// <summary>Runs the task on the node as its task pane does, and gives the node's result control then.</summary>
        private Control Run(ViewTreeNode node, ICmiTask task)
        {
            // The control is created both before and after the task; the second call returns what
            // the node shows once the task has run.
            m_console.Snapin.CreateResultControl(node);
            m_console.Snapin.RunTask(node, task);
            return m_console.Snapin.CreateResultControl(node);
        }

        [Fact]
        public void ViewTasks_ServerLogAndLightBoard_AndTheFarmsReadOnlyProperties_ShowTheirViews()
        {
            // The server's node under the farm's Servers folder.
            ViewTreeNode server = Child(Child(m_farm, "Servers"), "north38");
            Assert.IsType<Obrotro.CMI.DWExtension.Controls.ServerLogControl>(Run(server, Obrotro.CMI.DWExtension.Tasks.Server.RMServerLog.Instance));
            Assert.IsType<Obrotro.CMI.DWExtension.Controls.LightBoardControl>(Run(server, Obrotro.CMI.DWExtension.Tasks.Server.LightBoard.Instance));
            // The farm's read-only properties task must leave a read-only property grid as the
            // farm node's view.
            Assert.IsType<Obrotro.CMI.PSE.Cmo.App.UserControls.ReadOnlyPropertyGrid>(Run(m_farm, Obrotro.CMI.PSE.Cmo.Farm.Task.Properties.ReadOnlyPropertiesTask.Instance));
        }

        [Fact]
        public void WebInterface_TheSecureAccessViewThatItsLauncherHandsOn_IsShownNotRunAgain()
        {
            ViewTreeNode appAccess = m_console.Snapin.Framework.DiscoveredViewTree.Children.Cast<ViewTreeNode>()
                .SelectMany(p => p.Children.Cast<ViewTreeNode>()).Single(n => n.ScopeCmos != null && n.ScopeCmos.OfType<Obrotro.CMI.WIExt.Cmo.AppAccess.AppAccessCmo>().Any());
            // The result must be the secure access pane that the launcher hands on.
            Assert.IsType<Obrotro.CMI.WIExt.WIForms.SecureAccess.View.SecureAccessPane>(Run(appAccess, Obrotro.CMI.WIExt.Cmo.GeneralTasks.SecureAccessViewLauncher.Instance));
        }

        /// <summary>The menu that a right-click on the list's entry opens.</summary>
        private static ContextMenuStrip MenuOf(CmoExplorer explorer, string entry)
        {
            // Single: the explorer must hold exactly one list view.
            ListView list = explorer.Controls.OfType<ListView>().Single();
            // Matches by text alone; Single throws if the entry is missing or appears twice.
            list.Items.Cast<ListViewItem>().Single(i => i.Text == entry).Selected = true;
            // Opening and then closing the menu leaves its items in place for inspection, without
            // a menu staying on screen.
            list.ContextMenuStrip.Show(list, new Point(5, 5));
            list.ContextMenuStrip.Close();
            return list.ContextMenuStrip;
        }

        [Fact]
        public void ZoneServersList_AServersMenuOffersItsTasks_AndItsViewIsShownOnItsNode()
        {
            ViewTreeNode zone = Child(Child(m_farm, "Zones"), "North");
            // Gives the server an edition, which this test needs before the server's tasks are
            // offered.
            DiscoveredFarm.WithEdition(Child(Child(m_farm, "Servers"), "north38"));
            ContextMenuStrip menu = MenuOf((CmoExplorer)Run(zone, Obrotro.CMI.PSE.Cmo.Zone.ZoneServersViewTask.Instance), "north38");
            // The server with an edition offers its tasks, its property tasks in the Properties submenu beside the read-only Properties.
            Assert.Contains("All properties", menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Properties" && i.Tag == null).DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));

            // The Properties item with a Tag is the one clicked here, as opposed to the submenu
            // without a Tag checked above.
            menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Properties" && i.Tag != null).PerformClick();
            ViewTreeNode server = Child(Child(m_farm, "Servers"), "north38");
            // The click moves the console's current node to the server's node in the Servers
            // folder.
            Assert.Same(server, m_console.Snapin.Framework.CurrentNode);
            Assert.IsType<Obrotro.CMI.PSE.Cmo.App.UserControls.ReadOnlyPropertyGrid>(m_console.Snapin.CreateResultControl(server));
        }

        private static System.Collections.Generic.IEnumerable<string> Texts(Control control)
        {
            // Depth first: the control's own text, then each child's texts recursively, with null
            // and empty ones dropped.
            return new[] { control.Text }.Concat(control.Controls.Cast<Control>().SelectMany(Texts)).Where(t => !string.IsNullOrEmpty(t));
        }

        [Fact]
        public void ListAdmins_AnAdministratorsProperties_AreOfferedOnce_AndAPrivilegeChangedThereIsKept()
        {
            Obrotro.CMI.PSE.Cmo.Farm.FarmCmo farm = m_console.Extension<Obrotro.CMI.PSE.Assembly.Extension>().Farms.Cast<Obrotro.CMI.PSE.Cmo.Farm.FarmCmo>().Single();
            // Adds an administrator through the wizard model and commits it, so that the admins
            // list shows the account.
            Obrotro.CMI.PSE.Cmo.Admin.Model.AdminWizardModel added = new Obrotro.CMI.PSE.Cmo.Admin.Model.AdminWizardModel(farm);
            added.SelectedUsers = new CollectionOfIIdentity { new FarmAdminTests.Account("ops") };
            added.Commit();
            ViewTreeNode admins = Child(m_farm, "List admins");
            // Entries are named computer name in upper case, a backslash, then the account; on a
            // machine named host1 the entry is HOST1\ops.
            string entry = SystemInformation.ComputerName.ToUpperInvariant() + "\\ops";
            ContextMenuStrip menu = MenuOf((CmoExplorer)Run(admins, Obrotro.CMI.PSE.Cmo.Farm.View.AdminsViewTask.Instance), entry);
            // The read-only Properties is a view of the administrator; the list offers the Properties that edit it.
            Assert.Single(menu.Items.Cast<ToolStripItem>(), i => i.Text == "Properties");

            // The Properties click blocks in a modal window, so this timer ticks every 300 ms
            // inside it to answer the dialog or record an error box.
            Timer answer = new Timer();
            answer.Interval = 300;
            Exception failed = null;
            answer.Tick += delegate
            {
                Form box = Application.OpenForms.OfType<Obrotro.WinFormsControls.Forms.CtxMessageBox>().FirstOrDefault(f => f.Visible);
                if (box != null)
                {
                    // An error box instead of the pages: its words are the failure.
                    answer.Dispose();
                    // The texts of the box and all its controls, joined by " | ", become the
                    // failure message.
                    failed = new Exception(string.Join(" | ", Texts(box)));
                    box.Close();
                    return;
                }
                PropertyDialog dialog = Application.OpenForms.OfType<PropertyDialog>().FirstOrDefault(f => f.Visible);
                if (dialog != null)
                {
                    // Disposed first, so a later tick cannot act on the same dialog a second time.
                    answer.Dispose();
                    try
                    {
                        TreeView pages = (TreeView)dialog.Controls.Find("u_treeView", true).Single();
                        // Picks the page-tree node whose tag's type name is PrivTypePage, then
                        // full privilege is chosen and OK clicked.
                        pages.SelectedNode = pages.Nodes.Cast<TreeNode>().Single(n => n.Tag != null && n.Tag.GetType().Name == "PrivTypePage");
                        ((RadioButton)dialog.Controls.Find("u_fullButton", true).Single()).Checked = true;
                        ((Button)dialog.Controls.Find("u_okButton", true).Single()).PerformClick();
                    }
                    catch (Exception e)
                    {
                        // The dialog is closed so that the failure is reported, not waited on.
                        failed = e;
                        dialog.Close();
                    }
                }
            };
            answer.Start();
            menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Properties").PerformClick();
            // Null means that no error box appeared and no step in the dialog threw.
            Assert.Null(failed);

            // Running the view again lists the administrators afresh, and the added one must now
            // carry full privilege.
            CmoExplorer listed = (CmoExplorer)Run(admins, Obrotro.CMI.PSE.Cmo.Farm.View.AdminsViewTask.Instance);
            Obrotro.CMI.PSE.Cmo.Admin.AdminCmo ops = listed.Items.Cast<CmoExplorerItem>().Select(i => i.Cmo).OfType<Obrotro.CMI.PSE.Cmo.Admin.AdminCmo>().Single(a => a.Name == entry);
            Assert.Equal(Obrotro.CpsSdk.Common.PrivilegeType.Full, ops.PermissionType);
        }
    }
}
