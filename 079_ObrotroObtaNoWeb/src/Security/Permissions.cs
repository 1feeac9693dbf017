namespace Obrotro.ObtaNo.Web.Security
{
	/// <summary>
	/// Role privileges named in permission expressions.
	/// </summary>
	public static class RolePermissions
	{
		public const string ManagePublicDeviceGroups = "ManagePublicDeviceGroups";
		public const string ManagePublicSubscriptions = "ManagePublicSubscriptions";
		public const string ManagePublicUserGroups = "ManagePublicUserGroups";
		public const string ManageRealTimeDashboard = "ManageRealTimeDashboard";
		public const string ViewExternalSites = "ViewExternalSites";
		public const string ViewRealTimeReports = "ViewRealTimeReports";
	}

	/// <summary>
	/// Person privileges named in permission expressions.
	/// </summary>
	public static class PersonPermissions
	{
		public const string ManageServerSettings = "ManageServerSettings";
	}
}
