namespace ServerAvailability
{
	/// <summary>
	/// The report's localised strings, as the classes beside the report read them.
	/// </summary>
	internal static class Resources
	{
		public static string GetString(string id)
		{
			return ServerAvailability.Resources.GetString(id);
		}
	}
}
