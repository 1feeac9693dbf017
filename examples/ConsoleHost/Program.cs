// Does MMC's part for the console, as MMC (a Windows host program that does not run here) would: it creates the
// console's stand-alone snap-in with the state saved last time, shows its scope tree, the selected node's result
// control and its tasks, opens the property dialog for a property task, and saves the state on exit. MMC's
// registration names the farm extension's assembly "PSE"; it is built as Obrotro.CMI.PSE, so that name is resolved here.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("ConsoleFramework.Tests")]

namespace ConsoleHost
{
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			AppDomain.CurrentDomain.AssemblyResolve += ResolveRegisteredAssembly;
			Application.ThreadException += delegate(object sender, System.Threading.ThreadExceptionEventArgs e) { ShowError(e.Exception); };
			string stateFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ConsoleHost.state");
			CmiSnapin snapin;
			using (Stream saved = File.Exists(stateFile) ? File.OpenRead(stateFile) : null)
			{
				snapin = new CmiSnapin(saved);
			}
			using (snapin)
			{
				Application.Run(new ConsoleWindow(snapin));
				Directory.CreateDirectory(Path.GetDirectoryName(stateFile));
				using (Stream state = File.Create(stateFile))
				{
					snapin.Save(state);
				}
			}
			// MMC ends its process with the console, and with it the threads the extensions started.
			Environment.Exit(0);
		}

		private static Assembly ResolveRegisteredAssembly(object sender, ResolveEventArgs args)
		{
			if (new AssemblyName(args.Name).Name != "PSE")
			{
				return null;
			}
			foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (loaded.GetName().Name == "Obrotro.CMI.PSE")
				{
					return loaded;
				}
			}
			return Assembly.Load("Obrotro.CMI.PSE");
		}

		internal static void ShowError(Exception e)
		{
			Console.Error.WriteLine(e);
			MessageBox.Show(e.ToString(), "Console", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	/// <summary>MMC's window: the scope tree, the result pane and the task pane, and a menu with the snap-in's discovery.</summary>
	internal class ConsoleWindow : Form
	{
		private readonly CmiSnapin m_snapin;
		private readonly TreeView u_scope = new TreeView();
		private readonly Panel u_result = new Panel();
		private readonly FlowLayoutPanel u_tasks = new FlowLayoutPanel();
		private ViewTreeNode m_node;
		private bool m_reloading;

		internal ConsoleWindow(CmiSnapin snapin)
		{
			m_snapin = snapin;
			Text = "Console";
			Size = new Size(1200, 800);
			u_scope.Dock = DockStyle.Left;
			u_scope.Width = 280;
			u_scope.HideSelection = false;
			u_scope.BeforeExpand += delegate(object sender, TreeViewCancelEventArgs e) { AddChildren(e.Node); };
			u_scope.AfterSelect += delegate(object sender, TreeViewEventArgs e) { if (!m_reloading) Show((ViewTreeNode)e.Node.Tag); };
			u_tasks.Dock = DockStyle.Right;
			u_tasks.Width = 240;
			u_tasks.FlowDirection = FlowDirection.TopDown;
			u_tasks.WrapContents = false;
			u_tasks.AutoScroll = true;
			u_result.Dock = DockStyle.Fill;
			Controls.Add(u_result);
			Controls.Add(u_tasks);
			Controls.Add(u_scope);
			MenuStrip menu = new MenuStrip();
			ToolStripMenuItem action = new ToolStripMenuItem("Action");
			action.DropDownItems.Add("Discovery...", null, delegate { Run(delegate { m_snapin.Discover(); LoadTree(); }); });
			menu.Items.Add(action);
			Controls.Add(menu);
			MainMenuStrip = menu;
			m_snapin.ViewChanged += delegate { Relabel(u_scope.Nodes); Select(m_snapin.Framework.CurrentNode ?? m_node); };
			m_snapin.TreeChanged += delegate { ReloadTree(); };
			LoadTree();
		}

		/// <summary>
		/// Reads the scope tree again, as MMC does when the snap-in changed it: the nodes that were open are opened again,
		/// and the node that was selected (or the nearest of its parents still there) is selected and shown, nothing
		/// shown in between (the snap-in keeps a task's view on the node read again).
		/// </summary>
		private void ReloadTree()
		{
			List<string> open = new List<string>();
			Opened(u_scope.Nodes, open);
			string[] selected = u_scope.SelectedNode == null ? new string[0] : u_scope.SelectedNode.FullPath.Split(new[] { u_scope.PathSeparator }, StringSplitOptions.None);
			m_reloading = true;
			TreeNode select;
			try
			{
				LoadTree();
				Reopen(u_scope.Nodes, open);
				select = u_scope.Nodes[0];
				for (int i = 1; i < selected.Length; i++)
				{
					TreeNode child = select.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == selected[i]);
					if (child == null)
					{
						break;
					}
					select = child;
				}
			}
			finally
			{
				m_reloading = false;
			}
			if (u_scope.SelectedNode == select)
			{
				Show((ViewTreeNode)select.Tag);
				return;
			}
			u_scope.SelectedNode = select;
		}

		/// <summary>Gives each node of the tree its node's name as it is now (e.g. after a view's Properties renamed it).</summary>
		private static void Relabel(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				ViewTreeNode viewNode = node.Tag as ViewTreeNode;
				if (viewNode != null && node.Text != viewNode.LocalisedName)
				{
					node.Text = viewNode.LocalisedName;
				}
				Relabel(node.Nodes);
			}
		}

		private static void Opened(TreeNodeCollection nodes, List<string> open)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.IsExpanded)
				{
					open.Add(node.FullPath);
					Opened(node.Nodes, open);
				}
			}
		}

		private static void Reopen(TreeNodeCollection nodes, List<string> open)
		{
			foreach (TreeNode node in nodes)
			{
				if (open.Contains(node.FullPath))
				{
					node.Expand();
					Reopen(node.Nodes, open);
				}
			}
		}

		private void LoadTree()
		{
			u_scope.Nodes.Clear();
			TreeNode root = NewTreeNode(m_snapin.RootNode);
			u_scope.Nodes.Add(root);
			root.Expand();
			u_scope.SelectedNode = root;
		}

		private static TreeNode NewTreeNode(ViewTreeNode node)
		{
			TreeNode treeNode = new TreeNode(node.LocalisedName);
			treeNode.Tag = node;
			treeNode.Nodes.Add("");
			return treeNode;
		}

		private void AddChildren(TreeNode treeNode)
		{
			treeNode.Nodes.Clear();
			foreach (ViewTreeNode child in ((ViewTreeNode)treeNode.Tag).Children)
			{
				treeNode.Nodes.Add(NewTreeNode(child));
			}
		}

		/// <summary>
		/// Makes the node that a task shows the tree's selection (its parent's children read again when it is
		/// new), which shows it; a node that is not in the tree, or is selected already, is shown as it is.
		/// </summary>
		private void Select(ViewTreeNode node)
		{
			TreeNode treeNode = TreeNodeOf(node);
			if (treeNode == null || treeNode == u_scope.SelectedNode)
			{
				Show(node);
				return;
			}
			u_scope.SelectedNode = treeNode;
		}

		private TreeNode TreeNodeOf(ViewTreeNode node)
		{
			if (node.Parent == null)
			{
				return u_scope.Nodes.Count > 0 && u_scope.Nodes[0].Tag == node ? u_scope.Nodes[0] : null;
			}
			TreeNode parent = TreeNodeOf(node.Parent);
			if (parent == null)
			{
				return null;
			}
			parent.Expand();
			TreeNode child = ChildOf(parent, node);
			if (child == null)
			{
				AddChildren(parent);
				child = ChildOf(parent, node);
			}
			return child;
		}

		private static TreeNode ChildOf(TreeNode parent, ViewTreeNode node)
		{
			foreach (TreeNode child in parent.Nodes)
			{
				if (child.Tag == node)
				{
					return child;
				}
			}
			return null;
		}

		/// <summary>Shows the node's result control and its tasks.</summary>
		private void Show(ViewTreeNode node)
		{
			m_node = node;
			Run(delegate
			{
				while (u_result.Controls.Count > 0)
				{
					u_result.Controls[0].Dispose();
				}
				Control view = m_snapin.CreateResultControl(node);
				if (view != null)
				{
					view.Dock = DockStyle.Fill;
					u_result.Controls.Add(view);
					WidenColumns(view);
				}
				u_tasks.Controls.Clear();
				u_tasks.Controls.Add(new Label { Text = node.LocalisedName, Font = new Font(Font, FontStyle.Bold), AutoSize = true });
				// Tasks with a menu location (e.g. Properties, or submenus joined by "|") are listed under its name, as MMC's submenus.
				foreach (IGrouping<string, ICmiTask> location in m_snapin.Tasks(node).Cast<ICmiTask>().GroupBy(t => (t.MenuLocationLocalisedName ?? "").Replace("|", " > ")))
				{
					if (location.Key.Length > 0)
					{
						u_tasks.Controls.Add(new Label { Text = location.Key, AutoSize = true, Margin = new Padding(3, 6, 3, 0) });
					}
					foreach (ICmiTask task in location)
					{
						LinkLabel link = new LinkLabel { Text = task.LocalisedName, AutoSize = true, Tag = task, Margin = new Padding(location.Key.Length > 0 ? 15 : 3, 0, 3, 0) };
						link.LinkClicked += delegate(object sender, LinkLabelLinkClickedEventArgs e) { RunTask((ICmiTask)((Control)sender).Tag); };
						u_tasks.Controls.Add(link);
					}
				}
			});
		}

		/// <summary>
		/// Widens each list column that is narrower than its entries or its header, so that no name is cut; a list that
		/// draws its entries again with new columns at their first widths (e.g. a server's Processes after End process)
		/// is widened again once it has drawn them.
		/// </summary>
		private static void WidenColumns(Control control)
		{
			ListView list = control as ListView;
			if (list != null && list.View == View.Details)
			{
				ColumnHeader widened = list.Columns.Count > 0 ? list.Columns[0] : null;
				list.Invalidated += delegate
				{
					if (list.Columns.Count > 0 && list.Columns[0] != widened)
					{
						widened = list.Columns[0];
						list.BeginInvoke(new MethodInvoker(delegate { WidenColumnsOf(list); }));
					}
				};
				WidenColumnsOf(list);
			}
			foreach (Control child in control.Controls)
			{
				WidenColumns(child);
			}
		}

		private static void WidenColumnsOf(ListView list)
		{
			foreach (ColumnHeader column in list.Columns)
			{
				int width = column.Width;
				column.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
				if (column.Width < width)
				{
					column.Width = width;
				}
			}
		}

		private void RunTask(ICmiTask task)
		{
			ViewTreeNode node = m_node;
			Run(delegate
			{
				IPropertyEditTask properties = task as IPropertyEditTask;
				if (properties == null)
				{
					m_snapin.RunTask(node, task);
					return;
				}
				PropertyDialog.Edit(properties, m_snapin.CmosOfTask(node, task), m_snapin.ExtensionOfTask(node, task), m_snapin.Framework, this);
			});
		}

		private static void Run(MethodInvoker action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Program.ShowError(e);
			}
		}
	}
}
