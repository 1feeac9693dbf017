using System;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiFramework.Types
{
	/// <summary>
	/// A window of the console: the framework it shows, the node it shows now and its view.
	/// </summary>
	public interface IFrame
	{
		CmiFramework Framework { get; }

		/// <summary>The node the window shows now.</summary>
		ExplorerNode ConsoleVTN { get; }

		/// <summary>The control the window hosts its views in.</summary>
		IFrameControl IFrameControl { get; }

		/// <summary>How the window's explorer view shows its objects.</summary>
		ExplorerView ExplorerViewType { get; }

		/// <summary>The view shown now.</summary>
		Control GetDisplayedView();

		/// <summary>The columns the window shows for the node's view; null when it has none of its own.</summary>
		IColumnConfig GetColumnConfigForView(ExplorerNode node);

		/// <summary>Shows the node, with the task's view when a task is given.</summary>
		void LoadView(ViewTreeNode node, IUITask task, bool addToHistory);
	}

	/// <summary>
	/// The control that hosts a console window's views.
	/// </summary>
	public interface IFrameControl
	{
		ToolTip ToolTip { get; }
	}
}
