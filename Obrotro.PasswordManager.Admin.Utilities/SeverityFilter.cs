using System;

namespace Obrotro.PasswordManager.Admin.Utilities
{
	/// <summary>
	/// Severities a log adapter lets through; combine them with |.
	/// </summary>
	[Flags]
	public enum SeverityFilter
	{
		None = 0,
		Information = 1,
		Warning = 2,
		Error = 4,
		All = Information | Warning | Error
	}
}
