using System;
using System.Drawing;
using Obrotro.CMI.CmiFramework.Localisation;
using Obrotro.CMI.CmiFramework.Types;

namespace Obrotro.CMI.CmiFramework.Tasks
{
	/// <summary>
	/// Makes a new folder under a My Views node, named "New Folder" or, when a sibling has that name,
	/// "New Folder (2)" and so on; when asked to prompt, the console then shows the folder.
	/// </summary>
	public class CreateMyViewFolderTask : IUITask
	{
		private readonly ViewTreeNode m_parent;
		private ViewTreeNode m_created;

		public CreateMyViewFolderTask(ViewTreeNode parent)
		{
			m_parent = parent;
		}

		/// <summary>The folder the last run made.</summary>
		public ViewTreeNode CreatedViewTreeNode
		{
			get { return m_created; }
		}

		public string LocalisedName
		{
			get { return LocalisedString.Load("MyViews_", "$NewFolder_Task"); }
		}

		public string LocalisedDescription
		{
			get { return LocalisedString.Load("MyViews_", "$NewFolder_Description"); }
		}

		public Image SmallIcon
		{
			get { return m_parent.SmallIcon; }
		}

		public void Activate(bool prompt)
		{
			string baseName = LocalisedString.Load("MyViews_", "$NewFolder_Name");
			string name = baseName;
			for (int n = 2; m_parent.NameExists(m_parent, null, name); n++)
			{
				name = baseName + " (" + n + ")";
			}
			ViewTreeFolderNode folder = new ViewTreeFolderNode(name);
			folder.ScopeCmo = new CmoTypes.MyViewsObject.Cmo(folder);
			m_parent.AddChild(folder);
			m_created = folder;
			if (prompt)
			{
				m_parent.Expand();
				folder.SelectNode();
			}
		}
	}
}
