using System;

namespace Obrotro.WinFormsControls.Tasks
{
	/// <summary>Raised when a task link is clicked, by its title or its icon.</summary>
	public delegate void TaskActivatedEventHandler(object sender, EventArgs e);
}
