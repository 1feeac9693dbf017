using System;
using System.Collections;
using System.Drawing;

namespace Obrotro.CMI.CmiFramework
{
	/// <summary>
	/// A task of the console's own user interface (not an extension's), as its task panes list it.
	/// </summary>
	public interface IUITask
	{
		string LocalisedName { get; }
		string LocalisedDescription { get; }
		Image SmallIcon { get; }

		/// <summary>Runs the task; with prompt, it may first ask the user.</summary>
		void Activate(bool prompt);
	}

	/// <summary>
	/// A typed collection of console tasks.
	/// </summary>
	[Serializable]
	public class CollectionOfIUITask : CollectionBase
	{
		public IUITask this[int index]
		{
			get { return (IUITask)List[index]; }
			set { List[index] = value; }
		}

		public int Add(IUITask item) { return List.Add(item); }
	}
}
