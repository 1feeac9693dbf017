/*
 * Outcome codes for a task, starting with success at zero.
 */
namespace Obrotro.PasswordManager.Admin.ADTool.Enumerations
{
	public enum TaskStatus
	{
		SUCCEEDED = 0,
		ERROR,
		FAILED_ISSUES,
		FAILED,
		FAILED_REFRESH,
		NOT_IMPLEMENTED,
	}

}
