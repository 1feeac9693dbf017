/*
 * Chooses between automatic priority assignment and no option when a task is added.
 */
namespace Obrotro.CMI.DWExtension.BaseTypes
{
	public enum AddTaskOptions
	{
		AutoAssignPriority,
		None
	}
}
