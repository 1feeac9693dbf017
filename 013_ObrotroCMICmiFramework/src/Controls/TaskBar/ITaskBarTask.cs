namespace Obrotro.CMI.CmiFramework.Controls.TaskBar
{
	/// <summary>
	/// A console task shown on the task bar.
	/// </summary>
	public interface ITaskBarTask : IUITask
	{
	}
}
