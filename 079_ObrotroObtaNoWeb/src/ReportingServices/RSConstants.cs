namespace Obrotro.ObtaNo.Web.ReportingServices
{
	/// <summary>
	///  <see cref="RSConstants"/> defines names used within the reporting service code
	/// </summary>
	public sealed class RSConstants
	{
		/// <summary>
		///  Initializes an instance of <see cref="RSConstants"/>.
		/// </summary>
		public RSConstants() {}

		/// <summary>
		///  The web.config section that the reporting services settings live in.
		/// </summary>
		public static readonly string WebConfigSection = "edgeSettings/reporting"; 
		
		/// <summary>
		///  The config category for reporting services that is used to get values from the DB
		/// </summary>
		public static readonly string DatabaseConfigCategory = "Spectacle Configuration";
		
		/// <summary>
		///  The config key name for the URL of the report server web service.
		/// </summary>
		public static readonly string WebServiceUrl_ConfigKey = "RS_URL";

		/// <summary>
		///  The config key name for the user name for the report server web service.
		/// </summary>
		public static readonly string WebServiceUser_ConfigKey = "RS_USER";

		/// <summary>
		///  The config key name for the password for the report server web service.
		/// </summary>
		public static readonly string WebServicePassword_ConfigKey = "RS_PWORD";

		/// <summary>
		///  The config key name for the domain for the report server web service.
		/// </summary>
		public static readonly string WebServiceDomain_ConfigKey = "RS_DOMAIN";

		/// <summary>
		///  The config key name for the folder alias stored on the report server.
		/// </summary>
		public static readonly string FolderAlias_ConfigKey = "RS_FOLDER_ALIAS";
		
		/// <summary>
		///  The config key name for the unique identifier of all reports that ObtaNo created
		/// on the report server (and all similarly named reports).
		/// </summary>
		public static readonly string Guid_ConfigKey = "RS_GUID";

		/// <summary>
		///  The config key name for the flag that indicates if subscriptions that are not
		/// associated with ObtaNo reports will be deleted.
		/// </summary>
		public static readonly string DeleteSubscriptions_ConfigKey = "RS_SUBSCRIPTION_DELETION"; 
		
		/// <summary>
		///  The config key name for the flag that indicates whether users are able to edit and 
		/// create new reports on the report server.
		/// </summary>
		public static readonly string EditingAllowed_ConfigKey = "RS_EDITING_ALLOWED";
		
		/// <summary>
		///  The config key name for the flag that indicates whether to force reloading of metadata.
		/// </summary>
		public static readonly string NeedsReload_ConfigKey = "RS_NEEDS_RELOAD";
		
		/// <summary>
		///  The config key name for the name of the <see cref="IReportingProvider"/> to use.
		/// </summary>
		public static readonly string Provider_ConfigKey = "RS_PROVIDER";
		
		/// <summary>
		///  The config key name for report server state.
		/// </summary>
		public static readonly string State_ConfigKey = "RS_STATE";

		/// <summary>
		///  The name of the cache schedule.
		/// </summary>
		public static readonly string ScheduleMap_CacheKey = "RSScheduleDict";
	}
}
