using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Obrotro.ObtaNo.Web.ReportingServices;
using Obrotro.ObtaNo.Web.ReportService;


namespace Obrotro.ObtaNo.Web.ReportingServices {
    /// <summary>
    /// The report provider for SQL Server 2005 Reporting Service.
    /// </summary>
    internal class RS2005ReportingProvider : ReportingProviderBase {
        /// <summary>
        /// Both the service proxy and the shared data source definition are created on first use
        /// and then cached for this instance's lifetime.
        /// </summary>
        private DataSourceDefinition _dataSource;
        private ReportingService2005 _reportingService;
        private Version _version;

        #region Protected Properties

        /// <summary>
        /// The data source definition.
        /// </summary>
        protected DataSourceDefinition DataSource {
            get {
                // Fetched once and cached. Later changes on the server, including those made by
                // SetDataSource, are not seen through this property.
                if (_dataSource == null) {
                    _dataSource = ReportingService.GetDataSourceContents(RSUtility.DataSourcePath);
                }
                return _dataSource;
            }
        }

        /// <summary>
        /// Reporting Service 2005 web service.
        /// </summary>
        protected ReportingService2005 ReportingService {
            get {
                // The proxy is built lazily, so Initialize must have run first. URL and
                // credentials are captured only at creation.
                if (_reportingService == null) {
                    _reportingService = new ReportingService2005();
                    _reportingService.Url = FullWebServiceUrl;
                    _reportingService.Credentials = _serviceInfo.Credential;
                }
                return _reportingService;
            }
        }

        #endregion

        #region IReportingProvider Members

        /// <summary>
        /// The connect string of the report data source.
        /// </summary>
        public override string DataSourceConnectString {
            get { return DataSource.ConnectString; }
        }

        /// <summary>
        /// The user name of the report data source.
        /// </summary>
        public override string DataSourceUserName {
            get { return DataSource.UserName; }
        }

        /// <summary>
        /// The folder containing report definition.
        /// </summary>
        public override string ReportDefinitionFolder {
            // A file-system path joined with a backslash, unlike the '/'-separated catalog paths.
            get { return RSUtility.ReportLoadPath + "\\9"; }
        }

        /// <summary>
        /// The version of the Reporting Services implementation.
        /// </summary>
        public override Version Version {
            get {
                // The version is found once, at the cost of one server call, then reused.
                if (null == _version) {
                    InitVersion();
                }
                return _version;
            }
        }

        /// <summary>
        /// Creates a folder.
        /// </summary>
        /// <param name="folderName">Folder name.</param>
        /// <param name="parentPath">Parent folder path.</param>
        public override void CreateFolder(string folderName, string parentPath) {
            string path = RPPath.Combine(parentPath, folderName);
            // Checking first makes an existing folder a no-op instead of a server error. The check
            // and the create are two separate calls.
            if (!ItemExists(path)) {
                ReportingService.CreateFolder(folderName, parentPath, null);
            }
        }

        /// <summary>
        /// Creates a schedule.
        /// </summary>
        /// <param name="definition">Schedule definition.</param>
        /// <returns>The ID of the response schedule.</returns>
        public override string CreateSchedule(RPScheduleDefinition definition) {
            ScheduleDefinition newDefinition = RSReportingProviderConvert.ToScheduleDefintion(definition);
            // The schedule is named from the definition; the returned value is the ID assigned by
            // the server.
            return ReportingService.CreateSchedule(definition.Name, newDefinition);
        }

        /// <summary>
        /// Creates a subscription.
        /// </summary>
        /// <param name="reportPath"></param>
        /// <param name="settings">Subscription definition.</param>
        /// <param name="scheduleID">Matching schedule.</param>
        /// <param name="parameters">Report parameter values.</param>
        /// <returns>The ID of the created subscription.</returns>
        public override string CreateSubscription(string reportPath, DeliverySettingsBase settings, string scheduleID, RPParameterValue[] parameters) {
            ParameterValue[] parameterValues = RSReportingProviderConvert.ToParameterValues(parameters);
            ExtensionSettings extensionSettings = RSReportingProviderConvert.ToExtensionSettings(settings.GetDeliverySettings());

            // A timed subscription fires on the given shared schedule, whose ID is passed as the
            // match data.
            return ReportingService.CreateSubscription(reportPath, extensionSettings, settings.Description, "TimedSubscription", scheduleID, parameterValues);
        }

        /// <summary>
        /// Delete the items included in the specified folder.
        /// </summary>
        /// <param name="path">Folder path.</param>
        /// <param name="recursive">Recursive.</param>
        public override void DeleteFolderContents(string path, bool recursive) {
            DeleteFolderContents(path, recursive, null);
        }

        /// <summary>
        /// Delete the items included in the specified folder.
        /// </summary>
        /// <param name="path">Folder path.</param>
        /// <param name="recursive">Recursive.</param>
        /// <param name="callback">Callback object invoked before each item delete.</param>
        public override void DeleteFolderContents(string path, bool recursive, OnDeletingReportingItem callback) {
            // A missing folder is a silent no-op.
            if (ItemExists(path)) {
                CatalogItem[] catalogItems = ReportingService.ListChildren(path, recursive);
                if (catalogItems != null) {
                    foreach (CatalogItem item in catalogItems) {
                        // With no callback every child is deleted; a callback returning false
                        // keeps that item.
                        if (callback == null || callback.Invoke(item.Path, RSReportingProviderConvert.ToRPItemType(item.Type))) {
                            ReportingService.DeleteItem(item.Path);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delete an item.
        /// </summary>
        /// <param name="path">Item path.</param>
        public override void DeleteItem(string path) {
            ReportingService.DeleteItem(path);
        }

        /// <summary>
        /// Deletes a schedule.
        /// </summary>
        /// <param name="scheduleID">Schedule ID.</param>
        public override void DeleteSchedule(string scheduleID) {
            ReportingService.DeleteSchedule(scheduleID);
        }

        /// <summary>
        /// Deletes a subscription.
        /// </summary>
        /// <param name="subscriptionID">Subscription ID.</param>
        public override void DeleteSubscription(string subscriptionID) {
            ReportingService.DeleteSubscription(subscriptionID);
        }

        /// <summary>
        /// Gets property values for an item.
        /// </summary>
        /// <param name="path">Item path.</param>
        public override RPProperty[] GetItemProperties(string path) {
            // A null property list asks the server for all properties of the item.
            Property[] properties = ReportingService.GetProperties(path, null);
            RPProperty[] results = new RPProperty[properties.Length];
            for (int i = 0; i < properties.Length; i++) {
                RPProperty property = new RPProperty();
                property.Name = properties[i].Name;
                property.Value = properties[i].Value;
                results[i] = property;
            }
            return results;
        }

        /// <summary>
        /// Gets rdl file bytes of the specified report.
        /// </summary>
        /// <param name="reportPath">Report path.</param>
        /// <returns></returns>
        public override byte[] GetReportDefinition(string reportPath) {
            return ReportingService.GetReportDefinition(reportPath);
        }

        /// <summary>
        /// Gets report guid.
        /// </summary>
        /// <param name="reportPath">Report path.</param>
        public override string GetReportGuid(string reportPath) {
            Property[] properties = ReportingService.GetProperties(reportPath, null);
            foreach (Property property in properties) {
                // The property name is matched without regard to case. An empty string, not null,
                // means no ID property was returned.
                if (string.Compare(property.Name, "ID", true) == 0) {
                    return property.Value;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets a list of report parameters of a report.
        /// </summary>
        /// <param name="reportPath">Report path.</param>
        public override RPReportParameter[] GetReportParameters(string reportPath) {
            // No history snapshot, not for rendering, no values or credentials: this returns the
            // parameters as stored on the report.
            ReportParameter[] parameters = ReportingService.GetReportParameters(reportPath, null, false, null, null);
            RPReportParameter[] results = new RPReportParameter[parameters.Length];
            for (int i = 0; i < parameters.Length; i++) {
                results[i] = RSReportingProviderConvert.ToRPReportParameter(parameters[i]);
            }
            return results;
        }

        /// <summary>
        /// Gets schedule object.
        /// </summary>
        /// <param name="scheduleID">Schedule ID.</param>
        public override RPSchedule GetSchedule(string scheduleID) {
            Schedule schedule = ReportingService.GetScheduleProperties(scheduleID);
            return RSReportingProviderConvert.ToRPSchedule(schedule);
        }

        /// <summary>
        /// Gets subscription object.
        /// </summary>
        /// <param name="subscriptionID">Subscription ID.</param>
        public override RPSubscription GetSubscription(string subscriptionID) {
            // Scans only the subscriptions listed for the web service user, using a case-sensitive
            // comparison. Null means no match among those.
            RPSubscription[] subscriptions = ListSubscriptions();
            foreach (RPSubscription item in subscriptions) {
                if (string.Compare(item.SubscriptionID, subscriptionID) == 0) {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets subscription properteis.
        /// </summary>
        /// <param name="subscriptionID">Subscription ID.</param>
        /// <param name="matchData">Matching data.</param>
        /// <param name="parameters">Report parameter values.</param>
        public override void GetSubscriptionProperties(string subscriptionID, out string matchData, out RPParameterValue[] parameters) {
            ExtensionSettings extensionSettings;
            ParameterValue[] parameterValues;

            // These outputs are required by the service call but not returned to the caller.
            string d1, d2, d3;
            ActiveState state;
            ReportingService.GetSubscriptionProperties(subscriptionID, out extensionSettings, out d1, out state, out d2, out d3, out matchData, out parameterValues);
            parameters = RSReportingProviderConvert.ToRPParameterValueArray(parameterValues);
        }

        /// <summary>
        /// Returns a value that indicates whether an item exists.
        /// </summary>
        /// <param name="path">Item path.</param>
        public override bool ItemExists(string itemPath) {
            // The server answers Unknown for a path that does not exist, so a missing item does
            // not raise an exception here.
            ItemTypeEnum type = ReportingService.GetItemType(itemPath);
            return ItemTypeEnum.Unknown != type;
        }

        /// <summary>
        /// Lists all rports in a folder.
        /// </summary>
        /// <param name="folderName">Location of parent folder.</param>
        /// <param name="recursive">True to include reports in all child folders.</param>
        /// <returns>Returns an array of <see cref="RPCatalogItem"/>.</returns>
        public override RPCatalogItem[] ListReports(string folderName, bool recursive) {
            CatalogItem[] items = ReportingService.ListChildren(folderName, recursive);
            List<RPCatalogItem> results = new List<RPCatalogItem>();

            foreach (CatalogItem item in items) {
                // Only reports are kept; folders, data sources and other item types are dropped.
                if (item.Type == ItemTypeEnum.Report) {
                    results.Add(RSReportingProviderConvert.ToRPCatalogItem(item));
                }
            }
            return results.ToArray();
        }

        /// <summary>
        /// Lists all schedules.
        /// </summary>
        public override RPSchedule[] ListSchedules() {
            Schedule[] schedules = ReportingService.ListSchedules();
            RPSchedule[] results = new RPSchedule[schedules.Length];
            for (int i = 0; i < schedules.Length; i++) {
                results[i] = RSReportingProviderConvert.ToRPSchedule(schedules[i]);
            }
            return results;
        }

        /// <summary>
        /// Lists all subscriptions.
        /// </summary>
        public override RPSubscription[] ListSubscriptions() {
            // A null path lists subscriptions across the whole catalog, limited to this owner.
            Subscription[] subscriptions = ReportingService.ListSubscriptions(null, RSUtility.WebServiceFullUserName);
            RPSubscription[] results = new RPSubscription[subscriptions.Length];
            for (int i = 0; i < subscriptions.Length; i++) {
                results[i] = RSReportingProviderConvert.ToRPSubscription(subscriptions[i]);
            }
            return results;
        }

        /// <summary>
        /// Load default schedules from file.
        /// </summary>
        public override void LoadDefaultSchedules(bool overwrite) {
            // Existing schedules are read once, before the loop. A default is matched to the first
            // existing schedule with the exact same name and updates it only when overwrite is set;
            // an unmatched default is created.
            // Schedules absent from the defaults are left untouched.
            Schedule[] exitingSchedules = ReportingService.ListSchedules();
            RPScheduleDefinition[] loadingSchedules = ScheduleParser.GetDefaultSchedules();
            foreach (RPScheduleDefinition item in loadingSchedules) {
                string id = null;
                foreach (Schedule schedule in exitingSchedules) {
                    if (string.Compare(schedule.Name, item.Name) == 0) {
                        id = schedule.ScheduleID;
                        break;
                    }
                }
                if (string.IsNullOrEmpty(id)) {
                    CreateSchedule(item);
                } else if (overwrite) {
                    UpdateSchedule(id, item);
                }
            }
        }

        /// <summary>
        /// Move an item from one location to another location.
        /// </summary>
        /// <param name="sourcePath">Original item path.</param>
        /// <param name="targetPath">Target item path.</param>
        public override void MoveItem(string sourcePath, string targetPath) {
            ReportingService.MoveItem(sourcePath, targetPath);
        }

        /// <summary>
        /// Pauses a schedule.
        /// </summary>
        /// <param name="scheduleID">Schedule ID.</param>
        public override void PauseSchedule(string scheduleID) {
            ReportingService.PauseSchedule(scheduleID);
        }

        /// <summary>
        /// Resumes a schedule.
        /// </summary>
        /// <param name="scheduleID">Schedule ID.</param>
        public override void ResumeSchedule(string scheduleID) {
            ReportingService.ResumeSchedule(scheduleID);
        }

        /// <summary>
        /// Sets data source of a report using specified parameters.
        /// </summary>
        /// <param name="dataSourceName">Data source name.</param>
        /// <param name="parentPath">Report path.</param>
        /// <param name="connectString">Data source connect string.</param>
        /// <param name="userName">Data source user name.</param>
        /// <param name="password">Data source password.</param>
        public override void SetDataSource(string dataSourceName, string parentPath, string connectString, string userName, string password) {
            DataSourceDefinition definition = new DataSourceDefinition();
            // Credentials are stored on the server, and WindowsCredentials marks the user name as
            // a Windows account.
            definition.CredentialRetrieval = CredentialRetrievalEnum.Store;
            definition.ConnectString = connectString;
            definition.Enabled = true;
            // Each *Specified flag must be true, or the serializer omits the paired value from the
            // request.
            definition.EnabledSpecified = true;
            // "SQL" selects the SQL Server data extension.
            definition.Extension = "SQL";
            definition.ImpersonateUser = false;
            definition.ImpersonateUserSpecified = true;
            definition.UserName = userName;
            definition.Password = password;
            definition.Prompt = null;
            definition.WindowsCredentials = true;

            string path = RPPath.Combine(parentPath, dataSourceName);
            // An existing data source is updated in place, so reports that reference it stay bound
            // to it; otherwise it is created.
            if (ItemExists(path)) {
                ReportingService.SetDataSourceContents(path, definition);
            } else {
                ReportingService.CreateDataSource(dataSourceName, parentPath, true, definition, null);
            }
        }

        /// <summary>
        /// Sets report data source to the system shared data source.
        /// </summary>
        /// <param name="reportPath">Report path.</param>
        public override void SetReportDataSource(string reportPath) {
            DataSourceReference sharedReference = new DataSourceReference();
            // Points the report at the shared data source by catalog path. Name selects which data
            // source of the report is replaced.
            sharedReference.Reference = RSUtility.DataSourcePath;

            DataSource[] newDataSources = new DataSource[1];
            DataSource newDataSource = new DataSource();
            newDataSource.Item = sharedReference;
            newDataSource.Name = RSUtility.DataSourceName;
            newDataSources[0] = newDataSource;

            ReportingService.SetItemDataSources(reportPath, newDataSources);
        }

        /// <summary>
        /// Sets report definition to rdl in the report definition folder.
        /// </summary>
        /// <param name="reportPath">Report path.</param>
        public override void SetReportDefinition(string reportPath) {
            byte[] definition = null;
            string reportName = RPPath.GetItemName(reportPath);
            // The file name comes from the last path segment: "/Reports/Sales" reads "Sales.rdl"
            // from the definition folder.
            string rdlFile = string.Format("{0}\\{1}.rdl", ReportDefinitionFolder, reportName);
            using (FileStream fileStream = File.OpenRead(rdlFile)) {
                definition = new byte[fileStream.Length];
                fileStream.Read(definition, 0, (int)fileStream.Length);
                fileStream.Close();
            }

            // Uploads from disk always overwrite the existing report.
            SetReportDefinition(reportPath, true, definition);
        }

        /// <summary>
        /// Sets report definition to specified rdl.
        /// </summary>
        /// <param name="reportPath">Report path.</param>
        /// <param name="overwrite">Whether to overwrite the existing report.</param>
        /// <param name="definition">Rdl definition bytes.</param>
        public override void SetReportDefinition(string reportPath, bool overwrite, byte[] definition) {
            Property[] properties = new Property[1];
            properties[0] = new Property();
            // ReportTimeout is in seconds, so 10800 allows three hours per execution.
            properties[0].Name = "ReportTimeout";
            properties[0].Value = "10800";

            string reportName = RPPath.GetItemName(reportPath);
            string folderPath = RPPath.GetFolderName(reportPath);
            ReportingService.CreateReport(reportName, folderPath, overwrite, definition, properties);
            // The report is rebound to the shared data source after every upload.
            SetReportDataSource(reportPath);
        }

        /// <summary>
        /// Tests if the connection to the reporting service can be established using specified url.
        /// </summary>
        /// <param name="url">Url to test.</param>
        public override void TestConnection() {
            // Connecting is tested by probing the version. Any failure throws from the service
            // call, and success refreshes the cached version.
            InitVersion();
        }

        /// <summary>
        /// Update a schedule.
        /// </summary>
        /// <param name="scheduleID">Schedule ID.</param>
        /// <param name="definition">Schedule to update.</param>
        public override void UpdateSchedule(string scheduleID, RPScheduleDefinition definition) {
            ScheduleDefinition newDefinition = RSReportingProviderConvert.ToScheduleDefintion(definition);
            // The schedule is also renamed to the definition's name.
            ReportingService.SetScheduleProperties(definition.Name, scheduleID, newDefinition);
        }

        /// <summary>
        /// Update a subscription.
        /// </summary>
        /// <param name="subscriptionID">Subscription ID.</param>
        /// <param name="settings">Subscription definition to update.</param>
        /// <param name="scheduleID">Schedule associated with this subscription.</param>
        /// <param name="parameters">Report parameter values.</param>
        public override void UpdateSubscription(string subscriptionID, DeliverySettingsBase settings, string scheduleID, RPParameterValue[] parameters) {
            ParameterValue[] parameterValues = RSReportingProviderConvert.ToParameterValues(parameters);
            ExtensionSettings extensionSettings = RSReportingProviderConvert.ToExtensionSettings(settings.GetDeliverySettings());
            ReportingService.SetSubscriptionProperties(subscriptionID, extensionSettings, settings.Description, "TimedSubscription", scheduleID, parameterValues);
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Initializes the Version property.
        /// </summary>
        protected void InitVersion() {
            // the header is set before calling the method
            //
            ReportingService.ServerInfoHeaderValue = new ServerInfoHeader();

            // make a fake call to the Reporting Service to get the server version
            //
            ReportingService.ListChildren("/", false);

            Regex re = new Regex(@"\d{1,5}(\.\d{1,5}){0,3}");
            Match match = re.Match(ReportingService.ServerInfoHeaderValue.ReportServerVersionNumber);
            _version = new Version(match.Value);
        }

        #endregion
    }
}
