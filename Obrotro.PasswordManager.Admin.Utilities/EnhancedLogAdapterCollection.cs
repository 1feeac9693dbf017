using System.Collections.Generic;

namespace Obrotro.PasswordManager.Admin.Utilities
{
	/// <summary>
	/// The adapters the Log writes to, in the order they were added.
	/// </summary>
	public class EnhancedLogAdapterCollection : List<IEnhancedLogAdapter>
	{
	}
}
