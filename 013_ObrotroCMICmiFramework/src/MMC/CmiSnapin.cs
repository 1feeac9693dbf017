using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Ironring.Management.MMC;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiFramework.Controls.MFAccessSuite;
using Obrotro.CMI.CmiFramework.Controls.MyViewsProperties;
using Obrotro.CMI.CmiFramework.Controls.SaveAsMyView;
using Obrotro.CMI.CmiFramework.Controls.Search;
using Obrotro.CMI.CmiFramework.Tasks;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiLib.CustomControls.CmiExplorer;

namespace Obrotro.CMI.CmiFramework
{
	/// <summary>
	/// The console's stand-alone snap-in, the class MMC creates: it creates the framework, hands it to the
	/// extension snap-ins registered for its node type and starts their extensions with their saved state,
	/// then gives MMC its scope nodes and, for a node, its result control, tasks and the objects they act on.
	/// </summary>
	[Guid("0D7C3B8A-5E21-4C6B-9E2A-6F3B1C4D8E90")]
	[ComVisible(true)]
	[ProgId("Obrotro.CMI.CmiFramework.CmiSnapin")]
	[SnapinIn("Access Suite Console", "Obrotro Systems, Inc.", true, "4.0", "CmiResource.dll", 1000)]
	public class CmiSnapin : IFrame, IDisposable
	{
		/// <summary>The node type that the extension snap-ins import.</summary>
		public const string NodeType = "{4F5F7E64-778B-4a73-8805-4C52B7801BC7}";

		private readonly CmiFramework m_framework = new CmiFramework();
		private readonly ArrayList m_snapins = new ArrayList();
		private readonly ViewTreeFolderNode m_root;
		private ViewTreeNode m_node;
		private string m_place;
		private ICmiTask m_viewTask;
		private ICmiExtension m_viewExtension;
		private CollectionOfICmo m_viewCmos;
		private Control m_view;

		/// <summary>Raised when a task asks for its view to be shown, discovery changed the tree, or the shown node's objects changed.</summary>
		public event EventHandler ViewChanged;

		/// <summary>Raised when an extension added, removed, moved or renamed a discovered node: MMC reads the scope tree again.</summary>
		public event EventHandler TreeChanged;

		/// <summary>Loads the snap-in; savedState is what <see cref="Save"/> wrote last time, or null.</summary>
		public CmiSnapin(Stream savedState)
		{
			m_framework.TaskRequested += delegate(ICmiTask task) { RunTask(m_node ?? m_root, task); };
			m_framework.ViewRequested += delegate(ViewTreeNode node, ICmiTask task) { ShowTaskView(node, task, ExtensionOfTask(node, task), CmosOfTask(node, task)); };
			m_framework.DiscoveredTreeChanged += delegate { if (TreeChanged != null) TreeChanged(this, EventArgs.Empty); };
			m_framework.CmosChanged += OnCmosChanged;
			foreach (Type type in RegisteredExtensionSnapins())
			{
				ExtensionBase snapin = (ExtensionBase)Activator.CreateInstance(type);
				snapin.Initialise(m_framework);
				m_snapins.Add(snapin);
			}
			m_framework.InitialiseExtensions(savedState == null ? null : (IDictionary)new BinaryFormatter().Deserialize(savedState));

			m_root = new ViewTreeFolderNode(((SnapinInAttribute)Attribute.GetCustomAttribute(GetType(), typeof(SnapinInAttribute))).Name);
			m_root.Framework = m_framework;
			m_root.AddChild(m_framework.CustomViewTree);
			m_root.AddChild(m_framework.DiscoveredViewTree);
			foreach (ICmiExtension extension in m_framework.RegisteredExtensions)
			{
				if (extension.CeoCollection != null)
				{
					foreach (ICeo ceo in extension.CeoCollection)
					{
						m_root.AddChild(new CeoNode(ceo, extension));
					}
				}
			}
		}

		/// <summary>The extension snap-ins beside this assembly that import the node type (MMC's registration).</summary>
		private static ArrayList RegisteredExtensionSnapins()
		{
			ArrayList snapins = new ArrayList();
			foreach (string file in Directory.GetFiles(Path.GetDirectoryName(typeof(CmiSnapin).Assembly.Location), "*.dll"))
			{
				Type[] types;
				try
				{
					types = Assembly.LoadFrom(file).GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				catch (BadImageFormatException)
				{
					continue;
				}
				foreach (Type type in types)
				{
					if (type != null && !type.IsAbstract && typeof(ExtensionBase).IsAssignableFrom(type))
					{
						foreach (SnapinImportAttribute import in type.GetCustomAttributes(typeof(SnapinImportAttribute), false))
						{
							if (string.Equals(import.NodeType, NodeType, StringComparison.OrdinalIgnoreCase))
							{
								snapins.Add(type);
							}
						}
					}
				}
			}
			return snapins;
		}

		public CmiFramework Framework
		{
			get { return m_framework; }
		}

		/// <summary>The snap-in's root scope node: My Views, the discovered objects, then the extensions' entry points.</summary>
		public ViewTreeNode RootNode
		{
			get { return m_root; }
		}

		/// <summary>Writes every extension's state, keyed by its Guid, for the next start.</summary>
		public void Save(Stream stream)
		{
			Hashtable states = new Hashtable();
			foreach (ICmiExtension extension in m_framework.RegisteredExtensions)
			{
				MemoryStream state = new MemoryStream();
				if (extension.SavePersistentState(state))
				{
					states[extension.Guid] = state.ToArray();
				}
			}
			new BinaryFormatter().Serialize(stream, states);
		}

		/// <summary>Runs the discovery wizard and its discovery; the discovered tree is then shown again.</summary>
		public void Discover()
		{
			m_framework.RunDiscovery();
			OnViewChanged();
		}

		/// <summary>
		/// The node's result control: the view a task asked for, the root's product page, an entry point's
		/// main task view, an object's default view, or else the objects below the node. The view a task asked
		/// for stays when the node is the shown one read again (the tree built again: a new node in its place).
		/// </summary>
		public Control CreateResultControl(ViewTreeNode node)
		{
			if (node != m_node)
			{
				if (PlaceOf(node) != m_place)
				{
					m_viewTask = null;
				}
				m_node = node;
				m_place = PlaceOf(node);
				node.SelectNode();
			}
			if (m_viewTask != null)
			{
				m_view = m_viewTask.CreateViewControl(m_viewExtension, m_viewCmos);
				if (m_view == null && m_viewTask.SearchQuery != null)
				{
					// A view that is a search lists what its search finds from the task's objects.
					ViewTreeSearchNode results = new ViewTreeSearchNode(m_framework, m_viewTask.LocalisedName);
					results.StartNewSearch(m_viewCmos, m_viewTask.SearchQuery, m_viewExtension, Convert.ToString(m_viewTask.SearchOperand));
					m_view = Explorer(results.ContentCmos);
				}
			}
			else if (node == m_root)
			{
				m_view = new MFAccessSuiteResultPane(this);
			}
			else if (node is CeoNode)
			{
				m_view = ((CeoNode)node).Ceo.MainTask.CreateViewControl(((CeoNode)node).Extension, new CollectionOfICmo());
			}
			else
			{
				m_view = null;
				foreach (ICmiTask task in Tasks(node))
				{
					if (task is IDefaultView)
					{
						m_view = task.CreateViewControl(ExtensionOfTask(node, task), CmosOfTask(node, task));
						break;
					}
				}
				if (m_view == null)
				{
					CollectionOfICmo cmos = new CollectionOfICmo();
					foreach (ViewTreeNode child in node.Children)
					{
						if (child.ScopeCmos != null && child.ScopeCmos.Count > 0)
						{
							cmos.Add(child.ScopeCmos[0]);
						}
					}
					// A saved view and the search results hold their objects, not child nodes.
					m_view = Explorer(node.Children.Count == 0 && node is ExplorerNode ? ((ExplorerNode)node).ContentCmos : cmos);
				}
			}
			return m_view;
		}

		/// <summary>Where the node stands: each node's global object identifier (or name, where it has none) from the root.</summary>
		private static string PlaceOf(ViewTreeNode node)
		{
			string place = "";
			for (; node != null; node = node.Parent)
			{
				CollectionOfIGlobalObject objects = node.GlobalObjectsForNode;
				place = (objects.Count > 0 ? objects[0].GlobalObjectIdentifier : node.LocalisedName) + "\n" + place;
			}
			return place;
		}

		private CmoExplorer Explorer(CollectionOfICmo cmos)
		{
			CmoExplorer explorer = new CmoExplorer();
			explorer.CmiFramework = m_framework;
			explorer.ShowTaskView = delegate(ICmiTask task, ICmiExtension extension, CollectionOfICmo shown) { ShowTaskView(m_node ?? m_root, task, extension, shown); };
			ArrayList items = new ArrayList();
			foreach (ICmo cmo in cmos)
			{
				items.Add(new CmoExplorerItem(cmo, m_framework));
			}
			explorer.LoadViewWithCmoExplorerItems(items);
			return explorer;
		}

		/// <summary>
		/// The tasks of the node: an entry point's, or those of its objects (their types' where they offer none), and the legacy tools;
		/// then the console's own tasks on the node (see <see cref="AddConsoleTasks"/>).
		/// </summary>
		public CollectionOfICmiTask Tasks(ViewTreeNode node)
		{
			CollectionOfICmiTask tasks = new CollectionOfICmiTask();
			if (node is CeoNode)
			{
				AddTasks(tasks, ((CeoNode)node).Ceo.Tasks);
			}
			else if (node.ScopeCmos != null && node.ScopeCmos.Count > 0)
			{
				foreach (ICmo cmo in node.ScopeCmos)
				{
					AddTasks(tasks, CmoExplorer.OfferedTasks(cmo));
				}
				foreach (ILegacyTool tool in m_framework.LegacyTools)
				{
					tasks.Add(tool);
				}
			}
			AddConsoleTasks(tasks, node);
			return tasks;
		}

		/// <summary>
		/// The framework's own dialogs, each named by its title, where they act: New Folder on My Views and its
		/// folders, Properties on what My Views holds, Duplicate View on a saved view, Save As My View on any other
		/// view shown, and Search on the discovered objects and below.
		/// </summary>
		private void AddConsoleTasks(CollectionOfICmiTask tasks, ViewTreeNode node)
		{
			ViewTreeNode top = node;
			while (top.Parent != null && top.Parent != m_root)
			{
				top = top.Parent;
			}
			if (top == m_framework.CustomViewTree)
			{
				if (node is ViewTreeFolderNode)
				{
					CreateMyViewFolderTask newFolder = new CreateMyViewFolderTask(node);
					tasks.Add(new ConsoleTask(newFolder.LocalisedName, delegate { newFolder.Activate(true); }));
				}
				if (node is MyViewExplorerNode)
				{
					tasks.Add(new ConsoleTask(DialogTitle(typeof(DuplicateMyView)), delegate { ShowDialog(new DuplicateMyView(this, (MyViewExplorerNode)node)); }));
				}
				if (node != top)
				{
					tasks.Add(new ConsoleTask(DialogTitle(typeof(MyViewsProperties)), delegate { ShowDialog(new MyViewsProperties((CmoTypes.MyViewsObject.Cmo)node.ScopeCmos[0])); }));
				}
				return;
			}
			if (node is ExplorerNode)
			{
				tasks.Add(new ConsoleTask(DialogTitle(typeof(SaveAsMyView)), delegate { ShowDialog(new SaveAsMyView(this)); }));
			}
			if (top == m_framework.DiscoveredViewTree)
			{
				tasks.Add(new ConsoleTask(DialogTitle(typeof(SearchDialog)), delegate { ShowDialog(new SearchDialog(m_framework, this, node)); }));
			}
		}

		private static string DialogTitle(Type dialog)
		{
			return new ComponentResourceManager(dialog).GetString("$this.Text");
		}

		private static void ShowDialog(Form dialog)
		{
			using (dialog)
			{
				dialog.ShowDialog();
			}
		}

		private static void AddTasks(CollectionOfICmiTask tasks, CollectionOfICmiTask added)
		{
			if (added != null)
			{
				foreach (ICmiTask task in added)
				{
					if (!tasks.Contains(task))
					{
						tasks.Add(task);
					}
				}
			}
		}

		/// <summary>The node's object that offers the task (its first object for the legacy tools).</summary>
		public CollectionOfICmo CmosOfTask(ViewTreeNode node, ICmiTask task)
		{
			CollectionOfICmo cmos = new CollectionOfICmo();
			if (node.ScopeCmos != null)
			{
				foreach (ICmo cmo in node.ScopeCmos)
				{
					if ((cmo.Tasks != null && cmo.Tasks.Contains(task)) || (cmo.CboType != null && cmo.CboType.Tasks != null && cmo.CboType.Tasks.Contains(task)))
					{
						cmos.Add(cmo);
						return cmos;
					}
				}
				if (node.ScopeCmos.Count > 0)
				{
					cmos.Add(node.ScopeCmos[0]);
				}
			}
			return cmos;
		}

		/// <summary>The extension whose entry point or object offers the task.</summary>
		public ICmiExtension ExtensionOfTask(ViewTreeNode node, ICmiTask task)
		{
			if (node is CeoNode)
			{
				return ((CeoNode)node).Extension;
			}
			if (task is ILegacyTool)
			{
				foreach (ICmiExtension extension in m_framework.RegisteredExtensions)
				{
					if (extension.LegacyTools != null && extension.LegacyTools.Contains((ILegacyTool)task))
					{
						return extension;
					}
				}
			}
			CollectionOfICmo cmos = CmosOfTask(node, task);
			return cmos.Count == 0 ? null : m_framework.GetExtensionInfoForCmo(cmos[0]);
		}

		/// <summary>
		/// Runs the task on the node's objects; a view task (see <see cref="CmoExplorer.IsViewTask"/>: a search too) or a
		/// task that hands itself back is a view, which is shown on the node; a view task handed on is drilled into.
		/// </summary>
		public void RunTask(ViewTreeNode node, ICmiTask task)
		{
			ICmiExtension extension = ExtensionOfTask(node, task);
			CollectionOfICmo cmos = CmosOfTask(node, task);
			if (CmoExplorer.IsViewTask(task))
			{
				ShowTaskView(node, task, extension, cmos);
				return;
			}
			if (task is ConsoleTask)
			{
				task.Activate(m_framework, extension, cmos);
				OnViewChanged();
				return;
			}
			ICmiTask2 task2 = task as ICmiTask2;
			ICmiTask next = task2 != null
				? task2.Activate(m_framework, extension, cmos, CmiFramework.PathOf(node), m_framework)
				: task.Activate(m_framework, extension, cmos);
			if (next != null)
			{
				ShowTaskView(node, next, extension, cmos);
			}
		}

		private void ShowTaskView(ViewTreeNode node, ICmiTask task, ICmiExtension extension, CollectionOfICmo cmos)
		{
			if (node != m_node)
			{
				m_node = node;
				node.SelectNode();
			}
			m_place = PlaceOf(node);
			m_viewTask = task;
			m_viewExtension = extension;
			m_viewCmos = cmos;
			OnViewChanged();
		}

		/// <summary>
		/// The shown list draws its changed entries again; the shown node's view and tasks are read again when its objects
		/// changed (e.g. Disable makes an application offer Enable).
		/// </summary>
		private void OnCmosChanged(CollectionOfICmo cmos, NotificationFlags flags)
		{
			if (m_view is CmoExplorer && !m_view.IsDisposed)
			{
				((CmoExplorer)m_view).OnCmosChanged(cmos, flags);
			}
			foreach (ICmo cmo in cmos)
			{
				if (m_node != null && m_node.ScopeCmos != null && m_node.ScopeCmos.Contains(cmo))
				{
					OnViewChanged();
					return;
				}
			}
		}

		private void OnViewChanged()
		{
			if (ViewChanged != null)
			{
				ViewChanged(this, EventArgs.Empty);
			}
		}

		public void Dispose()
		{
			foreach (object snapin in m_snapins)
			{
				if (snapin is IDisposable)
				{
					((IDisposable)snapin).Dispose();
				}
			}
		}

		#region IFrame

		public ExplorerNode ConsoleVTN
		{
			get { return m_node as ExplorerNode; }
		}

		public IFrameControl IFrameControl
		{
			get { return null; }
		}

		public ExplorerView ExplorerViewType
		{
			get { return ExplorerView.Detail; }
		}

		public Control GetDisplayedView()
		{
			return m_view;
		}

		public IColumnConfig GetColumnConfigForView(ExplorerNode node)
		{
			return null;
		}

		public void LoadView(ViewTreeNode node, IUITask task, bool addToHistory)
		{
			m_node = node;
			m_place = PlaceOf(node);
			m_viewTask = null;
			node.SelectNode();
			OnViewChanged();
		}

		#endregion

		/// <summary>A task of the console itself, which opens one of the framework's dialogs.</summary>
		private sealed class ConsoleTask : ICmiTask
		{
			private readonly string m_name;
			private readonly MethodInvoker m_run;

			internal ConsoleTask(string name, MethodInvoker run)
			{
				m_name = name;
				m_run = run;
			}

			public string LocalisedName { get { return m_name; } }
			public string LocalisedDescription { get { return m_name; } }
			public string MenuLocationLocalisedName { get { return null; } }
			public string MMCNewMenuName { get { return null; } }
			public Image SmallIcon { get { return null; } }
			public Image LargeIcon { get { return null; } }
			public bool MultiSelectAllowed { get { return false; } }
			public bool CommonTask { get { return true; } }
			public int TaskPriority { get { return 0; } }
			public TaskType TaskType { get { return TaskType.Action; } }
			public bool OpensInNewWindows { get { return true; } }
			public ICannedSearch SearchQuery { get { return null; } }
			public object SearchOperand { get { return null; } }

			public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo cmos)
			{
				m_run();
				return null;
			}

			public UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo cmos)
			{
				return null;
			}
		}

		/// <summary>A scope node of an extension's entry point (its console extension object).</summary>
		private sealed class CeoNode : ViewTreeNode
		{
			internal readonly ICeo Ceo;
			internal readonly ICmiExtension Extension;

			internal CeoNode(ICeo ceo, ICmiExtension extension) : base(ceo.Name)
			{
				Ceo = ceo;
				Extension = extension;
			}
		}
	}
}
