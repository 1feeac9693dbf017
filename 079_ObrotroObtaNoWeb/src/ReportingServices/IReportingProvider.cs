/*
 * Declares the site's contract with a report server, plus the two delegates it uses and a holder
 * for connection details. The interface groups catalog operations on folders, report definitions,
 * data sources, schedules and subscriptions. Schedules and subscriptions are created through the
 * interface and afterwards addressed by the string IDs those calls return. RSServiceInfo carries
 * the URL, credential and provider name, and is exposed through ServiceInfo.
 */
using System;

namespace Obrotro.ObtaNo.Web.ReportingServices
{
    /// <summary>
    /// Called before each item of a folder is deleted; returning false keeps the item.
    /// </summary>
    public delegate bool OnDeletingReportingItem(string itemPath, RPItemType itemType);

    /// <summary>
    /// Receives the progress messages of a report server configuration.
    /// </summary>
    public delegate void StatusUpdatedEventHandler(object sender, RSConfigurationStatusUpdatedEventArgs e);

    /// <summary>
    /// The operations of the site on a report server: folders, report definitions, data sources,
    /// schedules and subscriptions.
    /// </summary>
    public interface IReportingProvider
    {
        string DataSourceConnectString { get; }
        string DataSourceUserName { get; }
        string FullWebServiceUrl { get; }
        bool IsSupportedVersion { get; }
        string ReportDefinitionFolder { get; }
        RSServiceInfo ServiceInfo { get; }
        Version Version { get; }

        void CreateFolder(string folderName, string parentPath);
        /// <summary>
        /// Returns the ID of the new schedule; GetSchedule, UpdateSchedule, PauseSchedule,
        /// ResumeSchedule, DeleteSchedule and CreateSubscription's scheduleID take this value.
        /// </summary>
        string CreateSchedule(RPScheduleDefinition definition);
        /// <summary>
        /// Returns the ID that GetSubscription, GetSubscriptionProperties, UpdateSubscription and
        /// DeleteSubscription take.
        /// </summary>
        string CreateSubscription(string reportPath, DeliverySettingsBase settings, string scheduleID, RPParameterValue[] parameters);
        void DeleteFolderContents(string path, bool recursive);
        /// <summary>
        /// Same as the two-argument overload, but the callback is asked once per item and can keep
        /// it by returning false.
        /// </summary>
        void DeleteFolderContents(string path, bool recursive, OnDeletingReportingItem callback);
        void DeleteItem(string path);
        void DeleteSchedule(string scheduleID);
        void DeleteSubscription(string subscriptionID);
        RPProperty[] GetItemProperties(string path);
        byte[] GetReportDefinition(string reportPath);
        string GetReportGuid(string reportPath);
        RPReportParameter[] GetReportParameters(string reportPath);
        RPSchedule GetSchedule(string scheduleID);
        RPSubscription GetSubscription(string subscriptionID);
        /// <summary>
        /// Both results come back through out parameters rather than a return value.
        /// </summary>
        void GetSubscriptionProperties(string subscriptionID, out string matchData, out RPParameterValue[] parameters);
        bool ItemExists(string itemPath);
        RPCatalogItem[] ListReports(string folderName, bool recursive);
        RPSchedule[] ListSchedules();
        RPSubscription[] ListSubscriptions();
        void LoadDefaultSchedules(bool overwrite);
        void MoveItem(string sourcePath, string targetPath);
        void PauseSchedule(string scheduleID);
        void ResumeSchedule(string scheduleID);
        void SetDataSource(string dataSourceName, string parentPath, string connectString, string userName, string password);
        void SetReportDataSource(string reportPath);
        void SetReportDefinition(string reportPath);
        /// <summary>
        /// Takes the definition as raw bytes; overwrite decides whether an existing report at
        /// reportPath may be replaced.
        /// </summary>
        void SetReportDefinition(string reportPath, bool overwrite, byte[] definition);
        void TestConnection();
        void UpdateSchedule(string scheduleID, RPScheduleDefinition definition);
        void UpdateSubscription(string subscriptionID, DeliverySettingsBase settings, string scheduleID, RPParameterValue[] parameters);
    }

    /// <summary>
    /// Where the report server's web service is and whom to call it as.
    /// </summary>
    public class RSServiceInfo
    {
        /// <summary>
        /// Assigned only in the constructor and exposed through getter-only properties, so an
        /// instance keeps the values it was built with.
        /// </summary>
        private string _url;
        private System.Net.NetworkCredential _credential;
        private string _providerName;

        /// <summary>
        /// Stores the arguments as given, with no checks; null values are kept and returned by the
        /// properties.
        /// </summary>
        public RSServiceInfo(string url, System.Net.NetworkCredential credential, string providerName)
        {
            _url = url;
            _credential = credential;
            _providerName = providerName;
        }

        public string Url { get { return _url; } }
        public System.Net.NetworkCredential Credential { get { return _credential; } }
        public string ProviderName { get { return _providerName; } }
    }
}
