using System;

namespace Obrotro.PasswordManager.Admin.Utilities
{
	/// <summary>
	/// The program's log: every entry goes to each adapter given to Initialize. An adapter that
	/// fails to write does not stop the others.
	/// </summary>
	public static class Log
	{
		private static EnhancedLogAdapterCollection adapters = new EnhancedLogAdapterCollection();

		public static void Initialize(EnhancedLogAdapterCollection logAdapters)
		{
			adapters = logAdapters ?? new EnhancedLogAdapterCollection();
		}

		public static void Warning(string message)
		{
			Write(SeverityFilter.Warning, message);
		}

		public static void Warning(Exception exception)
		{
			Write(SeverityFilter.Warning, exception.ToString());
		}

		public static void Error(Exception exception)
		{
			Write(SeverityFilter.Error, exception.ToString());
		}

		private static void Write(SeverityFilter severity, string message)
		{
			foreach (IEnhancedLogAdapter adapter in adapters.ToArray())
			{
				try
				{
					adapter.Write(severity, message);
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
