/*
 * Builds a folder tree of a farm's servers from each server's parent folder path, then sorts the
 * server names into included and excluded lists according to folder and server name filters. The
 * constructor fills the tree once from the farm, and SetFilters must run before IncludedServers or
 * ExcludedServers return anything but empty strings. Each SetFilters call resets every node to
 * included, applies the rules from the top of the tree down, collects server names, and caches
 * them as sorted, comma-separated text.
 */
using System;
using System.Collections;
using System.Text;
using MetaFrameCOM;

namespace PolicyReport
{
	internal class ServerList
	{
		#region Data

		FarmNode m_Farm;
		private char[] c_FolderDelimiter = { '/' };

		private ArrayList m_FilterIncludedFolders;
		private ArrayList m_FilterIncludedServers;
		private ArrayList m_FilterExcludeFolders;
		private ArrayList m_FilterExcludedServers;

		ArrayList m_IncludedServers = new ArrayList();
		ArrayList m_ExcludedServers = new ArrayList();
		string m_IncludedServersStr = "";
		string m_ExcludedServersStr = "";

		#endregion Data

		#region Ctors

		public ServerList(IMetaFrameFarm3 mfFarm, ComMgr comMgr)
		{
			m_Farm = new FarmNode();

			IMetaFrameServers servers = mfFarm.Servers;

			FolderNode currentFolder = null;
			// The servers collection is turned into an object array through ComUtil, using the
			// given ComMgr, before it is iterated.
			object[] serversAsObjectArray = ComUtil.SetSecurityForList(servers, typeof(IMetaFrameServers), typeof(IMetaFrameServer), comMgr);
			foreach (IMetaFrameServer server in serversAsObjectArray)
			{
				// Find parent folder.
				string parentfolderDN = server.ParentFolderDN;
				// The last folder used is cached, so consecutive servers in the same folder skip
				// the tree walk.
				if (currentFolder == null || !currentFolder.Path.Equals(parentfolderDN))
				{
					if (currentFolder != null)
					{
						// A path under the cached folder is made relative: with cached "A/B" and
						// parent "A/B/C", only "C" remains and the walk starts at A/B.
						if (parentfolderDN.StartsWith(currentFolder.Path + "/"))
						{
							parentfolderDN = parentfolderDN.Remove(0, currentFolder.Path.Length+1);
						}
						else
						{
							// Any other path is walked again from the farm root, where existing
							// folders are found by name and reused.
							currentFolder = null;
						}
					}
					string[] folders = parentfolderDN.Split(c_FolderDelimiter);
					for (int i=0; i < folders.Length; i++)
					{
						// Each segment either finds an existing child folder or creates it, so the
						// tree is built without duplicate folders.
						currentFolder = AddServerFolder(currentFolder, folders[i]);
					}
				}
					
				// Add server into this folder.
				currentFolder.Add(new ServerNode(server.ServerName, currentFolder));
			}
		}

		#endregion Ctors

		#region Methods

		public void SetFilters(ArrayList filterIncludedFolders, ArrayList filterIncludedServers, ArrayList filterExcludeFolders, ArrayList filterExcludedServers)
		{
			m_FilterIncludedFolders = filterIncludedFolders;
			m_FilterIncludedServers = filterIncludedServers;
			m_FilterExcludeFolders = filterExcludeFolders;
			m_FilterExcludedServers = filterExcludedServers;

			// Clearing first makes repeated calls replace the results instead of adding to them.
			m_IncludedServers.Clear();
			m_ExcludedServers.Clear();

			// set all to included
			ResetIncludedState(m_Farm);

			// Needs all four filter lists to be non-null, because ProcessObject calls Contains on
			// them.
			ProcessRules(m_Farm);

			UnwindTree(m_Farm);

			m_IncludedServers.Sort();
			m_ExcludedServers.Sort();

			m_ExcludedServersStr = ConvertToString(m_ExcludedServers);
			m_IncludedServersStr = ConvertToString(m_IncludedServers);
		}
		#endregion Methods

		#region Private Methods

		/// <summary>
		/// Sets every node, including the farm root, back to included, so earlier filter results do
		/// not carry over.
		/// </summary>
		private void ResetIncludedState(Node node)
		{
			node.Included = true;
			foreach (Node child in node.Children)
			{
				ResetIncludedState(child);
			}
		}

		/// <summary>
		/// Searches only the direct children of the given folder, or of the farm when it is null,
		/// for a folder with a matching name, and creates and attaches one if none exists.
		/// </summary>
		private FolderNode AddServerFolder(FolderNode currentFolder, string folderName)
		{
			IEnumerator e;
			if (currentFolder == null)
			{
				e = m_Farm.Children.GetEnumerator();
			}
			else
			{
				e = currentFolder.Children.GetEnumerator();
			}
			while (e.MoveNext())
			{
				FolderNode folder = e.Current as FolderNode;
				if (folder != null && folder.Name.Equals(folderName))
				{
					return folder;
				}
			}
			FolderNode newFolder;
			if (currentFolder == null)
			{
				newFolder = new FolderNode(folderName, m_Farm);
				m_Farm.Add(newFolder);
			}
			else
			{
				newFolder = new FolderNode(folderName, currentFolder);
				currentFolder.Add(newFolder);
			}
			return newFolder;
		}

		private void ProcessRules(Node node)
		{
			foreach (Node child in node.Children)
			{
				ServerNode server = child as ServerNode;
				if (server != null)
				{
					ProcessServer(server);
				}
				else
				{
					FolderNode folder = child as FolderNode;
					if (folder != null)
					{
						// A folder is settled before its children are visited, so children that
						// match no rule inherit its updated state.
						ProcessFolder(folder);
						ProcessRules(folder);
					}
				}
			}
		}

		private void ProcessServer(ServerNode server)
		{
			ProcessObject(server, m_FilterIncludedServers, m_FilterExcludedServers);
		}

		private void ProcessFolder(FolderNode folder)
		{
			ProcessObject(folder, m_FilterIncludedFolders, m_FilterExcludeFolders);
		}

		/// <summary>
		/// An allowed name wins over a disallowed one; a node matching neither copies its parent's
		/// state. Names are compared alone, not full paths, so same-named folders in different
		/// places share a rule.
		/// </summary>
		private void ProcessObject(Node node, ArrayList allowed, ArrayList disallowed)
		{
			if (allowed.Contains(node.Name))
			{
				node.Included = true;
				return;
			}
			
			if (disallowed.Contains(node.Name))
			{
				node.Included = false;
				return;
			}
			
			// Top-level folders inherit from the farm node, which is never processed and so stays
			// included after the reset.
			if (node.Parent != null)
			{
				node.Included = node.Parent.Included;
			}
		}

		/// <summary>
		/// Walks the whole tree and records each server name once, in the included or the excluded
		/// list depending on its final state.
		/// </summary>
		private void UnwindTree(Node node)
		{
			foreach (Node child in node.Children)
			{
				ServerNode server = child as ServerNode;
				if (server != null)
				{
					if (server.Included)
					{
						m_IncludedServers.Add(server.Name);
					}
					else
					{
						m_ExcludedServers.Add(server.Name);
					}
				}
				else
				{
					UnwindTree(child);
				}
			}
		}

		private string ConvertToString(ArrayList servers)
		{
			if (servers.Count > 0)
			{
				StringBuilder str = new StringBuilder();
				foreach (string name in servers)
				{
					str.AppendFormat("{0}, ", name);
				}
				// Drops the trailing ", ": for ["a","b"] the builder holds "a, b, " and "a, b" is
				// returned.
				return str.ToString(0, str.Length - 2);
			}
			// An empty list yields an empty string.
			return "";
		}
		#endregion Private Methods

		#region Properties

		public string IncludedServers
		{
			get { return m_IncludedServersStr; }
		}

		public string ExcludedServers
		{
			get { return m_ExcludedServersStr; }
		}

		#endregion Properties

		#region Nested classes

		/// <summary>
		/// Base of the tree: each node keeps its name, parent, ordered children and an Included
		/// flag that starts as true.
		/// </summary>
		abstract class Node
		{
			#region Data
			string m_Name;
			Node m_Parent;
			ArrayList m_Children;
			bool m_Included = true;

			#endregion Data

			#region Ctors
			public Node(string name, Node parent)
			{
				m_Name = name;
				m_Parent = parent;
				m_Children = new ArrayList();
			}
			#endregion Ctors

			#region Properties
			public string Name { get { return m_Name; } }
			public Node Parent { get { return m_Parent; } }
			public void Add(Node node)
			{
				m_Children.Add(node);
			}
			public ArrayList Children { get { return m_Children; } }

			public bool Included { get { return m_Included; } set { m_Included = value; } }
			#endregion Properties
		}

		class ServerNode: Node
		{
			public ServerNode(string name, FolderNode parent): base(name, parent)
			{
			}
		}

		class FolderNode: Node
		{
			public FolderNode(string name, FolderNode parent)
				: base(name, parent)
			{
			}

			public FolderNode(string name, FarmNode parent)
				: base(name, parent)
			{
			}

			/// <summary>
			/// Builds the slash-separated path from the top-level folder down, for example "A/B"
			/// for folder B inside top-level A.
			/// </summary>
			public string Path { 
				get 
				{ 
					if (Parent is FarmNode)
						return this.Name;
					else
						return ((FolderNode)Parent).Path + "/" + this.Name;
				}
			}
		}

		class FarmNode: FolderNode
		{
			/// <summary>
			/// The farm root has no name and no parent; the cast picks the FarmNode constructor
			/// overload.
			/// </summary>
			public FarmNode() : base(null, (FarmNode)null)
			{
			}
		}
		#endregion Nested classes
	}
}
