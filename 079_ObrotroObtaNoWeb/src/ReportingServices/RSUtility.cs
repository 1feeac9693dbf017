using System;
using System.Net;
using System.Web;
using System.Web.Configuration;
using Obrotro.ObtaNo.Configuration;
using Obrotro.ObtaNo.Web.Security;
using props = Obrotro.ObtaNo.Web.Properties;

namespace Obrotro.ObtaNo.Web.ReportingServices
{
	/// <summary>
	/// The report server settings of the site and the provider that reaches the server. The web
	/// service URL, account, folder alias, server guid and flags are configuration values, read
	/// from the application variables that hold the database configuration.
	/// </summary>
	public static class RSUtility
	{
		private const string ReportQueryKey = "report";

		/// <summary>
		/// The product folder under /Obrotro on the report server.
		/// </summary>
		public static string ProductName
		{
			get { return "ObtaNo"; }
		}

		/// <summary>
		/// The name of the shared data source the reports use.
		/// </summary>
		public static string DataSourceName
		{
			get { return ProductName; }
		}

		/// <summary>
		/// The catalog path of the shared data source, in the report folder.
		/// </summary>
		public static string DataSourcePath
		{
			get { return RPPath.Combine(ReportFolder, DataSourceName); }
		}

		/// <summary>
		/// The folder the reports are published in: the configured alias, else /Obrotro/product/guid.
		/// </summary>
		public static string ReportFolder
		{
			get
			{
				string alias = AppUtility.GetApplicationString(RSConstants.FolderAlias_ConfigKey);
				return string.IsNullOrEmpty(alias) ? string.Format("/Obrotro/{0}/{1}", ProductName, ReportServerGuid) : alias;
			}
		}

		/// <summary>
		/// The guid that tells this site's reports apart on a shared report server; made and
		/// stored on first use.
		/// </summary>
		public static string ReportServerGuid
		{
			get
			{
				string guid = AppUtility.GetApplicationString(RSConstants.Guid_ConfigKey);
				if (string.IsNullOrEmpty(guid))
				{
					guid = Guid.NewGuid().ToString();
					new DBConfig().SetValue(RSConstants.DatabaseConfigCategory, RSConstants.Guid_ConfigKey, guid);
					AppUtility.SetApplicationVar(RSConstants.Guid_ConfigKey, guid);
				}
				return guid;
			}
		}

		/// <summary>
		/// The local folder the report definitions are loaded from (the loadPath of the reporting section).
		/// </summary>
		public static string ReportLoadPath
		{
			get { return HttpContext.Current.Server.MapPath(Configuration.LoadPath); }
		}

		/// <summary>
		/// The catalog path of the report the request names.
		/// </summary>
		public static string CurrentReportPath
		{
			get { return RPPath.Resolve(HttpContext.Current.Request.QueryString[ReportQueryKey]); }
		}

		public static string WebServiceUrl
		{
			get { return AppUtility.GetApplicationString(RSConstants.WebServiceUrl_ConfigKey); }
		}

		/// <summary>
		/// The web service account as domain\user, or the user alone without a domain.
		/// </summary>
		public static string WebServiceFullUserName
		{
			get
			{
				NetworkCredential credential = ServiceInfo.Credential;
				return string.IsNullOrEmpty(credential.Domain) ? credential.UserName : credential.Domain + "\\" + credential.UserName;
			}
		}

		/// <summary>
		/// The configured web service URL, account and provider.
		/// </summary>
		public static RSServiceInfo ServiceInfo
		{
			get
			{
				string password = AppUtility.GetApplicationString(RSConstants.WebServicePassword_ConfigKey);
				NetworkCredential credential = new NetworkCredential(
					AppUtility.GetApplicationString(RSConstants.WebServiceUser_ConfigKey),
					string.IsNullOrEmpty(password) ? password : AuthManager.DecryptPassword(password),
					AppUtility.GetApplicationString(RSConstants.WebServiceDomain_ConfigKey));
				return new RSServiceInfo(WebServiceUrl, credential, AppUtility.GetApplicationString(RSConstants.Provider_ConfigKey));
			}
		}

		/// <summary>
		/// The report server state, found once and kept until <see cref="ClearReportServerState"/>.
		/// </summary>
		public static RSServerState ReportServerState
		{
			get
			{
				object state = AppUtility.GetApplicationVar(RSConstants.State_ConfigKey);
				if (state == null)
				{
					RSServerState found = ValidateServiceInfo(ServiceInfo);
					if (found == RSServerState.Ready && Convert.ToBoolean(AppUtility.GetApplicationVar(RSConstants.NeedsReload_ConfigKey, false)))
					{
						found = RSServerState.NeedsReload;
					}
					AppUtility.SetApplicationVar(RSConstants.State_ConfigKey, found);
					state = found;
				}
				return (RSServerState)state;
			}
		}

		public static void ClearReportServerState()
		{
			AppUtility.ClearApplicationVar(RSConstants.State_ConfigKey);
		}

		/// <summary>
		/// Marks the reports as uploaded: the needs-reload flag is cleared in the database and the application.
		/// </summary>
		public static void ClearNeedsUpload()
		{
			new DBConfig().SetValue(RSConstants.DatabaseConfigCategory, RSConstants.NeedsReload_ConfigKey, false.ToString());
			AppUtility.ClearApplicationVar(RSConstants.NeedsReload_ConfigKey);
		}

		/// <summary>
		/// Creates the configured provider for the configured service.
		/// </summary>
		public static IReportingProvider CreateReportingProvider()
		{
			return CreateReportingProvider(ServiceInfo);
		}

		/// <summary>
		/// Connects to the service with the given settings and reports the state found.
		/// </summary>
		public static RSServerState ValidateServiceInfo(RSServiceInfo serviceInfo)
		{
			if (serviceInfo == null || string.IsNullOrEmpty(serviceInfo.Url))
			{
				return RSServerState.NotInitialized;
			}
			if (!Uri.IsWellFormedUriString(serviceInfo.Url, UriKind.Absolute))
			{
				return RSServerState.InvalidUrl;
			}

			try
			{
				IReportingProvider provider = CreateReportingProvider(serviceInfo);
				provider.TestConnection();
				return provider.IsSupportedVersion ? RSServerState.Ready : RSServerState.IncompatibleVersion;
			}
			catch (WebException ex)
			{
				HttpWebResponse response = ex.Response as HttpWebResponse;
				if (response != null && (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden))
				{
					return RSServerState.BadCredentials;
				}
				return RSServerState.InvalidUrl;
			}
			catch (Exception)
			{
				return RSServerState.Unknown;
			}
		}

		public static string GetReportServerStateText(RSServerState state)
		{
			switch (state)
			{
				case RSServerState.Ready: return props.Web_ReportingServices.RsServerState_Ready;
				case RSServerState.NotInitialized: return props.Web_ReportingServices.RsServerState_NotInitialized;
				case RSServerState.InvalidUrl: return props.Web_ReportingServices.RsServerState_InvalidUrl;
				case RSServerState.BadCredentials: return props.Web_ReportingServices.RsServerState_BadCredentials;
				case RSServerState.IncompatibleVersion: return props.Web_ReportingServices.RsServerState_IncompatibleVersion;
				case RSServerState.NeedsReload: return props.Web_ReportingServices.RsServerState_NeedsReload;
				case RSServerState.Spooling: return props.Web_ReportingServices.RsServerState_Spooling;
				case RSServerState.SpoolingTimeOut: return props.Web_ReportingServices.RsServerState_SpoolingTimeOut;
				default: return props.Web_ReportingServices.RsServerState_Unknown;
			}
		}

		private static ReportingConfiguration Configuration
		{
			get { return (ReportingConfiguration)WebConfigurationManager.GetSection(RSConstants.WebConfigSection); }
		}

		private static IReportingProvider CreateReportingProvider(RSServiceInfo serviceInfo)
		{
			ReportingProviderConfigurationEntry entry = (ReportingProviderConfigurationEntry)Configuration.Providers[serviceInfo.ProviderName];
			if (entry == null)
			{
				throw new InvalidOperationException(string.Format("No reporting provider named '{0}' is configured.", serviceInfo.ProviderName));
			}
			ReportingProviderBase provider = (ReportingProviderBase)Activator.CreateInstance(entry.Type, true);
			provider.Initialize(serviceInfo, entry);
			return provider;
		}
	}
}
