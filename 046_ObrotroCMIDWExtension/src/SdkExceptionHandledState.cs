/*
 * Names which kind of SDK failure was handled, or that no known kind applies.
 */
namespace Obrotro.CMI.DWExtension
{
	public enum SdkExceptionHandledState
	{
		ConnectionExceptionHandled,
		ImaExceptionHandled,
		ServerExceptionHandled,
		AuditLogFailureHandled,
		ObdaFailureHandled,
		UnkownException,
		None
	};
}
