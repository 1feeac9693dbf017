namespace Obrotro.PasswordManager.Admin.Utilities
{
	/// <summary>
	/// One destination of the Log. An entry is written only when its severity is in SeverityFilter.
	/// </summary>
	public interface IEnhancedLogAdapter
	{
		/// <summary>Locale the adapter's messages are written in.</summary>
		int LCID { get; set; }

		SeverityFilter SeverityFilter { get; set; }

		void Write(SeverityFilter severity, string message);
	}
}
