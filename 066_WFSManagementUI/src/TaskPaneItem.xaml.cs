using System.Windows;
using System.Windows.Controls;

namespace WFSManagementUI
{
	/// <summary>
	/// Task pane item.
	/// </summary>
	public partial class TaskPaneItem : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public TaskPaneItem()
		{
			// Builds the control from its XAML, which holds only an empty Grid.
			InitializeComponent();
		}
	}
}
