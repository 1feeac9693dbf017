using Obrotro.PasswordManager.Admin.Entities;
using Obrotro.PasswordManager.Admin.Entities.Exceptions;
using Obrotro.PasswordManager.Admin.Utilities.Exceptions;
using Obrotro.PasswordManager.Admin.CommonUI.Data;
using Obrotro.PasswordManager.Admin.CommonUI.Helpers;

namespace Obrotro.PasswordManager.Admin.ADTool.Helpers
{
	/// <summary>
	/// Registry key and value names used by the tool.
	/// </summary>
	public class ADToolRegistry
	{
		/// <summary>
		/// Subkey path for the tool's settings; the hive it sits under is chosen by the caller.
		/// </summary>
		public const string Key = @"Software\Obrotro\ADTool";
		public const string DataReferenceName = "DataReference";
		public ADToolRegistry()
		{
		}
	}
}
