using System;
using System.Globalization;

namespace Obrotro.ObtaNo.Web.ReportingServices {
    /// <summary>
    /// A base implementation of <see cref="IReportingProvider"/>
    /// </summary>
    internal abstract class ReportingProviderBase : IReportingProvider {

        #region Private Fields

        /// <summary>
        /// Both fields stay null until Initialize runs; FullWebServiceUrl and ServiceInfo depend on
        /// them.
        /// </summary>
        protected RSServiceInfo _serviceInfo;
        protected string _webServiceFile;
        /// <summary>
        /// Joins the service URL and the web service file with one slash. "srv/ReportServer" and
        /// "svc.asmx" give "srv/ReportServer/svc.asmx". A trailing slash on the URL is not
        /// stripped, so it would produce a double slash.
        /// </summary>
        protected static readonly string ServiceUrlFormat = "{0}/{1}";

        #endregion

        #region IReportingProvider Members

        /// <summary>
        /// The connection string for the report data source.
        /// </summary>
        public abstract string DataSourceConnectString {
            get;
        }

        /// <summary>
        /// The username for the report data source.
        /// </summary>
        public abstract string DataSourceUserName {
            get;
        }

        /// <summary>
        /// The full URL of the reporting service
        /// </summary>
        public virtual string FullWebServiceUrl {
            // Built on each read with the invariant culture. Reading this before Initialize
            // dereferences a null _serviceInfo and throws NullReferenceException.
            get { return string.Format(CultureInfo.InvariantCulture, ServiceUrlFormat, _serviceInfo.Url, _webServiceFile); }
        }

        /// <summary>
        /// Indicates whether the version of the Reporting Services URL specified points to a supported version.
        /// </summary>
        public virtual bool IsSupportedVersion {
            // The base reports every version as supported; an override is needed for a provider to
            // reject one.
            get { return true; }
        }

        /// <summary>
        /// The folder containing report definition.
        /// </summary>
        public abstract string ReportDefinitionFolder {
            get;
        }

        /// <summary>
        /// Returns the reporting service information being used
        /// </summary>
        public RSServiceInfo ServiceInfo {
            get { return _serviceInfo; }
        }

        /// <summary>
        /// The version of the Reporting Services implementation.
        /// </summary>
        public abstract Version Version {
            get;
        }

        /// <summary>
        /// Creates a folder.
        /// </summary>
        /// <param name="folderName">Folder name.</param>
        /// <param name="parentPath">Parent folder path.</param>
        public abstract void CreateFolder(string folderName, string parentPath);

        /// <summary>
        /// Creates a new schedule.
        /// </summary>
        /// <param name="definition">Schedule to create.</param>
        public abstract string CreateSchedule(RPScheduleDefinition definition);

        /// <summary>
        /// Creates a new subscription.
        /// </summary>
        /// <param name="reportPath"></param>
        /// <param name="settings">Subscription definition to create; also used to retrieve destination settings.</param>
        /// <param name="scheduleID">Schedule associated with subscription.</param>
        /// <param name="parameters">Report parameter values.</param>
        public abstract string CreateSubscription(string reportPath, DeliverySettingsBase settings, string scheduleID, RPParameterValue[] parameters);

        /// <summary>
        /// Delete the items included in the specified folder.
        /// </summary>
        /// <param name="path">Folder path.</param>
        /// <param name="recursive">Recursive.</param>
        public abstract void DeleteFolderContents(string path, bool recursive);

        /// <summary>
        /// Delete the items included in the specified folder.
        /// </summary>
        /// <param name="path">Folder path.</param>
        /// <param name="recursive">Recursive.</param>
        /// <param name="callback">Callback object invoked before each item delete.</param>
        public abstract void DeleteFolderContents(string path, bool recursive, OnDeletingReportingItem callback);

        /// <summary>
        /// Delete an item.
        /// </summary>
        /// <param name="path">Item path.</param>
        public abstract void DeleteItem(string path);

        /// <summary>
        /// Deletes a schedule.
        /// </summary>
        /// <param name="scheduleID">Schedule ID.</param>
        public abstract void DeleteSchedule(string scheduleID);

        /// <summary>
        /// Deletes a subscription.
        /// </summary>
        /// <param name="subscriptionID">Subscription ID.</param>
        public abstract void DeleteSubscription(string subscriptionID);

        /// <summary>
        /// Gets property values for an item.
        /// </summary>
        /// <param name="path">Item path.</param>
        public abstract RPProperty[] GetItemProperties(string path);

        /// <summary>
        /// Gets an RDL definition of  a report.
        /// </summary>
        /// <param name="reportPath">Report path.</param>
        public abstract byte[] GetReportDefinition(string reportPath);

        /// <summary>
        /// Gets report guid.
        /// </summary>
        /// <param name="reportPath">Report path.</param>
        public abstract string GetReportGuid(string reportPath);

        /// <summary>
        /// Gets a list of report parameters of a report.
        /// </summary>
        /// <param name="reportPath">Report path.</param>
        public abstract RPReportParameter[] GetReportParameters(string reportPath);

        /// <summary>
        /// Gets a schedule.
        /// </summary>
        /// <param name="scheduleID">Schedule ID.</param>
        public abstract RPSchedule GetSchedule(string scheduleID);

        /// <summary>
        /// Gets a subscription.
        /// </summary>
        /// <param name="subscriptionID">Subscription ID.</param>
        public abstract RPSubscription GetSubscription(string subscriptionID);

        /// <summary>
        /// Gets subscription properteis.
        /// </summary>
        /// <param name="subscriptionID">Subscription ID.</param>
        /// <param name="matchData">Matching data.</param>
        /// <param name="parameters">Returned report parameter values.</param>
        public abstract void GetSubscriptionProperties(string subscriptionID, out string matchData, out RPParameterValue[] parameters);

        /// <summary>
        /// Returns a value that indicates whether an item exists.
        /// </summary>
        /// <param name="path">Item path.</param>
        public abstract bool ItemExists(string itemPath);

        /// <summary>
        /// Lists all reports in a folder.
        /// </summary>
        /// <param name="folderName">Location of parent folder.</param>
        /// <param name="recursive">True to include reports in all child folders.</param>
        /// <returns>Returns an array of <see cref="RPCatalogItem"/>.</returns>
        public abstract RPCatalogItem[] ListReports(string folderName, bool recursive);

        /// <summary>
        /// Lists all schedules.
        /// </summary>
        public abstract RPSchedule[] ListSchedules();

        /// <summary>
        /// Lists all subscriptions.
        /// </summary>
        public abstract RPSubscription[] ListSubscriptions();

        /// <summary>
        /// Load default schedules from file.
        /// </summary>
        /// <param name="overwrite">Whether to overwrite existing schedules.</param>
        public abstract void LoadDefaultSchedules(bool overwrite);

        /// <summary>
        /// Move an item from one location to another location.
        /// </summary>
        /// <param name="sourcePath">Original item path.</param>
        /// <param name="targetPath">Target item path.</param>
        public abstract void MoveItem(string sourcePath, string targetPath);

        /// <summary>
        /// Pauses a schedule.
        /// </summary>
        /// <param name="scheduleID">Schedule ID.</param>
        public abstract void PauseSchedule(string scheduleID);

        /// <summary>
        /// Resumes a schedule.
        /// </summary>
        /// <param name="scheduleID">Schedule ID.</param>
        public abstract void ResumeSchedule(string scheduleID);

        /// <summary>
        /// Sets data source of a report using specified parameters.
        /// </summary>
        /// <param name="reportPath">Report path.</param>
        /// <param name="connectString">Data source connect string.</param>
        /// <param name="userName">Data source user name.</param>
        /// <param name="password">Data source password.</param>
        public abstract void SetDataSource(string dataSourceName, string parentPath, string connectString, string userName, string password);

        /// <summary>
        /// Sets data source of a report to use system shared data source.
        /// </summary>
        /// <param name="reportPath">Report path.</param>
        public abstract void SetReportDataSource(string reportPath);

        /// <summary>
        /// Sets report definition to rdl located in report definition folder.
        /// </summary>
        /// <param name="reportPath">Report path.</param>
        public abstract void SetReportDefinition(string reportPath);

        /// <summary>
        /// Sets report definition to specified rdl.
        /// </summary>
        /// <param name="reportPath">Report path.</param>
        /// <param name="overwrite">Whether to overwrite the existing report.</param>
        /// <param name="definition">Rdl definition bytes.</param>
        public abstract void SetReportDefinition(string reportPath, bool overwrite, byte[] definition);

        /// <summary>
        /// Tests if the connection to the reporting service can be established using specified url.
        /// </summary>
        /// <param name="url">Url to test.</param>
        public abstract void TestConnection();

        /// <summary>
        /// Update a schedule.
        /// </summary>
        /// <param name="scheduleID">Schedule ID.</param>
        /// <param name="definition">Schedule to update.</param>
        public abstract void UpdateSchedule(string scheduleID, RPScheduleDefinition definition);

        /// <summary>
        /// Update a subscription.
        /// </summary>
        /// <param name="subscriptionID">Subscription ID.</param>
        /// <param name="settings">Subscription definition to update; also used to retrieve destination settings.</param>
        /// <param name="scheduleID">Schedule associated with this subscription.</param>
        /// <param name="parameters">Report parameter values.</param>
        public abstract void UpdateSubscription(string subscriptionID, DeliverySettingsBase settings, string scheduleID, RPParameterValue[] parameters);

        #endregion

        #region Public Functions

        /// <summary>
        /// Initialize the reporting provider that is backed by a specific reporting service implementation.
        /// </summary>
        /// <param name="serviceInfo">Reporting service information.</param>
        /// <param name="configuration">Configuration object of this provider.</param>
        public virtual void Initialize(RSServiceInfo serviceInfo, ReportingProviderConfigurationEntry configuration) {
            // Must run before any member that reaches the service. Only WebServiceFile is kept
            // from the configuration entry. Overrides should call this base so both fields are
            // set.
            _serviceInfo = serviceInfo;
            _webServiceFile = configuration.WebServiceFile;
        }

        #endregion
    }
}
