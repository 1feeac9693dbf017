namespace Obrotro.ObtaNo.Web.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Web_ReportingServices
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Web_ReportingServices()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Obrotro.ObtaNo.Web.Properties.Web_ReportingServices", typeof(Web_ReportingServices).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string configHandler_AlertRSVersion
        {
            get { return ResourceManager.GetString("configHandler_AlertRSVersion", resourceCulture); }
        }

        internal static string configHandler_CheckingOrphaned
        {
            get { return ResourceManager.GetString("configHandler_CheckingOrphaned", resourceCulture); }
        }

        internal static string configHandler_CleaningStandardReports
        {
            get { return ResourceManager.GetString("configHandler_CleaningStandardReports", resourceCulture); }
        }

        internal static string configHandler_CreateNewDataSource
        {
            get { return ResourceManager.GetString("configHandler_CreateNewDataSource", resourceCulture); }
        }

        internal static string configHandler_CreateUpdateReport
        {
            get { return ResourceManager.GetString("configHandler_CreateUpdateReport", resourceCulture); }
        }

        internal static string configHandler_CreatingSchedule
        {
            get { return ResourceManager.GetString("configHandler_CreatingSchedule", resourceCulture); }
        }

        internal static string configHandler_DeleteCustomReportMappings
        {
            get { return ResourceManager.GetString("configHandler_DeleteCustomReportMappings", resourceCulture); }
        }

        internal static string configHandler_DeleteFolder
        {
            get { return ResourceManager.GetString("configHandler_DeleteFolder", resourceCulture); }
        }

        internal static string configHandler_DeletingReport
        {
            get { return ResourceManager.GetString("configHandler_DeletingReport", resourceCulture); }
        }

        internal static string configHandler_ErrorAccessingReportServer
        {
            get { return ResourceManager.GetString("configHandler_ErrorAccessingReportServer", resourceCulture); }
        }

        internal static string configHandler_ErrorCleaningStandardReports
        {
            get { return ResourceManager.GetString("configHandler_ErrorCleaningStandardReports", resourceCulture); }
        }

        internal static string configHandler_ErrorConnectionString
        {
            get { return ResourceManager.GetString("configHandler_ErrorConnectionString", resourceCulture); }
        }

        internal static string configHandler_ErrorDataSource
        {
            get { return ResourceManager.GetString("configHandler_ErrorDataSource", resourceCulture); }
        }

        internal static string configHandler_ErrorDeletingReport
        {
            get { return ResourceManager.GetString("configHandler_ErrorDeletingReport", resourceCulture); }
        }

        internal static string configHandler_ErrorDeletingReports
        {
            get { return ResourceManager.GetString("configHandler_ErrorDeletingReports", resourceCulture); }
        }

        internal static string configHandler_ErrorPublishing
        {
            get { return ResourceManager.GetString("configHandler_ErrorPublishing", resourceCulture); }
        }

        internal static string configHandler_ErrorPublishingSchedules
        {
            get { return ResourceManager.GetString("configHandler_ErrorPublishingSchedules", resourceCulture); }
        }

        internal static string configHandler_ErrorRelocating
        {
            get { return ResourceManager.GetString("configHandler_ErrorRelocating", resourceCulture); }
        }

        internal static string configHandler_ErrorRemovingSubscription
        {
            get { return ResourceManager.GetString("configHandler_ErrorRemovingSubscription", resourceCulture); }
        }

        internal static string configHandler_ErrorRenaming
        {
            get { return ResourceManager.GetString("configHandler_ErrorRenaming", resourceCulture); }
        }

        internal static string configHandler_ErrorResettingRSData
        {
            get { return ResourceManager.GetString("configHandler_ErrorResettingRSData", resourceCulture); }
        }

        internal static string configHandler_ErrorUpdatingConfigTable
        {
            get { return ResourceManager.GetString("configHandler_ErrorUpdatingConfigTable", resourceCulture); }
        }

        internal static string configHandler_ErrorVerifyingFolder
        {
            get { return ResourceManager.GetString("configHandler_ErrorVerifyingFolder", resourceCulture); }
        }

        internal static string configHandler_LoadingDefaultSchedules
        {
            get { return ResourceManager.GetString("configHandler_LoadingDefaultSchedules", resourceCulture); }
        }

        internal static string configHandler_Mapping
        {
            get { return ResourceManager.GetString("configHandler_Mapping", resourceCulture); }
        }

        internal static string configHandler_MissingRequiredParams
        {
            get { return ResourceManager.GetString("configHandler_MissingRequiredParams", resourceCulture); }
        }

        internal static string configHandler_ReloadConfigApp
        {
            get { return ResourceManager.GetString("configHandler_ReloadConfigApp", resourceCulture); }
        }

        internal static string configHandler_RelocatingReports
        {
            get { return ResourceManager.GetString("configHandler_RelocatingReports", resourceCulture); }
        }

        internal static string configHandler_RemovingSettings
        {
            get { return ResourceManager.GetString("configHandler_RemovingSettings", resourceCulture); }
        }

        internal static string configHandler_RemovingSubscription
        {
            get { return ResourceManager.GetString("configHandler_RemovingSubscription", resourceCulture); }
        }

        internal static string configHandler_RenameCPS
        {
            get { return ResourceManager.GetString("configHandler_RenameCPS", resourceCulture); }
        }

        internal static string configHandler_RenameAlrara
        {
            get { return ResourceManager.GetString("configHandler_RenameAlrara", resourceCulture); }
        }

        internal static string configHandler_RenamingMapping
        {
            get { return ResourceManager.GetString("configHandler_RenamingMapping", resourceCulture); }
        }

        internal static string configHandler_RenamingReport
        {
            get { return ResourceManager.GetString("configHandler_RenamingReport", resourceCulture); }
        }

        internal static string configHandler_ResettingRSData
        {
            get { return ResourceManager.GetString("configHandler_ResettingRSData", resourceCulture); }
        }

        internal static string configHandler_RestoringPreviousSettings
        {
            get { return ResourceManager.GetString("configHandler_RestoringPreviousSettings", resourceCulture); }
        }

        internal static string configHandler_UpdatingConfigValue
        {
            get { return ResourceManager.GetString("configHandler_UpdatingConfigValue", resourceCulture); }
        }

        internal static string configHandler_UpdatingSchedule
        {
            get { return ResourceManager.GetString("configHandler_UpdatingSchedule", resourceCulture); }
        }

        internal static string configHandler_VerifyingFolder
        {
            get { return ResourceManager.GetString("configHandler_VerifyingFolder", resourceCulture); }
        }

        internal static string params_AlertName
        {
            get { return ResourceManager.GetString("params_AlertName", resourceCulture); }
        }

        internal static string params_AlertType
        {
            get { return ResourceManager.GetString("params_AlertType", resourceCulture); }
        }

        internal static string params_AtmLauncher
        {
            get { return ResourceManager.GetString("params_AtmLauncher", resourceCulture); }
        }

        internal static string params_AtmMonitoringPoint
        {
            get { return ResourceManager.GetString("params_AtmMonitoringPoint", resourceCulture); }
        }

        internal static string params_AtmStartTime
        {
            get { return ResourceManager.GetString("params_AtmStartTime", resourceCulture); }
        }

        internal static string params_AtmTest
        {
            get { return ResourceManager.GetString("params_AtmTest", resourceCulture); }
        }

        internal static string params_Category
        {
            get { return ResourceManager.GetString("params_Category", resourceCulture); }
        }

        internal static string params_Date
        {
            get { return ResourceManager.GetString("params_Date", resourceCulture); }
        }

        internal static string params_Device
        {
            get { return ResourceManager.GetString("params_Device", resourceCulture); }
        }

        internal static string params_DisplayOptionalParameters
        {
            get { return ResourceManager.GetString("params_DisplayOptionalParameters", resourceCulture); }
        }

        internal static string params_End
        {
            get { return ResourceManager.GetString("params_End", resourceCulture); }
        }

        internal static string params_FileName
        {
            get { return ResourceManager.GetString("params_FileName", resourceCulture); }
        }

        internal static string params_GroupBy1
        {
            get { return ResourceManager.GetString("params_GroupBy1", resourceCulture); }
        }

        internal static string params_GroupBy2
        {
            get { return ResourceManager.GetString("params_GroupBy2", resourceCulture); }
        }

        internal static string params_GroupBy3
        {
            get { return ResourceManager.GetString("params_GroupBy3", resourceCulture); }
        }

        internal static string params_HideOptionalParameters
        {
            get { return ResourceManager.GetString("params_HideOptionalParameters", resourceCulture); }
        }

        internal static string params_Host
        {
            get { return ResourceManager.GetString("params_Host", resourceCulture); }
        }

        internal static string params_Hour
        {
            get { return ResourceManager.GetString("params_Hour", resourceCulture); }
        }

        internal static string params_Month
        {
            get { return ResourceManager.GetString("params_Month", resourceCulture); }
        }

        internal static string params_OptionalParameters
        {
            get { return ResourceManager.GetString("params_OptionalParameters", resourceCulture); }
        }

        internal static string params_Port
        {
            get { return ResourceManager.GetString("params_Port", resourceCulture); }
        }

        internal static string params_PortName
        {
            get { return ResourceManager.GetString("params_PortName", resourceCulture); }
        }

        internal static string params_Process
        {
            get { return ResourceManager.GetString("params_Process", resourceCulture); }
        }

        internal static string params_ProcessType
        {
            get { return ResourceManager.GetString("params_ProcessType", resourceCulture); }
        }

        internal static string params_PubApp
        {
            get { return ResourceManager.GetString("params_PubApp", resourceCulture); }
        }

        internal static string params_RenderTopNPickerAll
        {
            get { return ResourceManager.GetString("params_RenderTopNPickerAll", resourceCulture); }
        }

        internal static string params_RequiredParameters
        {
            get { return ResourceManager.GetString("params_RequiredParameters", resourceCulture); }
        }

        internal static string params_SiteType
        {
            get { return ResourceManager.GetString("params_SiteType", resourceCulture); }
        }

        internal static string params_Start
        {
            get { return ResourceManager.GetString("params_Start", resourceCulture); }
        }

        internal static string params_Top
        {
            get { return ResourceManager.GetString("params_Top", resourceCulture); }
        }

        internal static string params_Transaction
        {
            get { return ResourceManager.GetString("params_Transaction", resourceCulture); }
        }

        internal static string params_User
        {
            get { return ResourceManager.GetString("params_User", resourceCulture); }
        }

        internal static string params_UserGroup
        {
            get { return ResourceManager.GetString("params_UserGroup", resourceCulture); }
        }

        internal static string params_Version
        {
            get { return ResourceManager.GetString("params_Version", resourceCulture); }
        }

        internal static string RsServerState_BadCredentials
        {
            get { return ResourceManager.GetString("RsServerState_BadCredentials", resourceCulture); }
        }

        internal static string RsServerState_IncompatibleVersion
        {
            get { return ResourceManager.GetString("RsServerState_IncompatibleVersion", resourceCulture); }
        }

        internal static string RsServerState_InvalidUrl
        {
            get { return ResourceManager.GetString("RsServerState_InvalidUrl", resourceCulture); }
        }

        internal static string RsServerState_NeedsReload
        {
            get { return ResourceManager.GetString("RsServerState_NeedsReload", resourceCulture); }
        }

        internal static string RsServerState_NotInitialized
        {
            get { return ResourceManager.GetString("RsServerState_NotInitialized", resourceCulture); }
        }

        internal static string RsServerState_Ready
        {
            get { return ResourceManager.GetString("RsServerState_Ready", resourceCulture); }
        }

        internal static string RsServerState_Spooling
        {
            get { return ResourceManager.GetString("RsServerState_Spooling", resourceCulture); }
        }

        internal static string RsServerState_SpoolingTimeOut
        {
            get { return ResourceManager.GetString("RsServerState_SpoolingTimeOut", resourceCulture); }
        }

        internal static string RsServerState_Unknown
        {
            get { return ResourceManager.GetString("RsServerState_Unknown", resourceCulture); }
        }

        internal static string schedulesNoSchedulesAvail
        {
            get { return ResourceManager.GetString("schedulesNoSchedulesAvail", resourceCulture); }
        }

        internal static string schedulesNoSharedSchedule
        {
            get { return ResourceManager.GetString("schedulesNoSharedSchedule", resourceCulture); }
        }

        internal static string subscriptionsAs
        {
            get { return ResourceManager.GetString("subscriptionsAs", resourceCulture); }
        }

        internal static string subscriptionsExecAt
        {
            get { return ResourceManager.GetString("subscriptionsExecAt", resourceCulture); }
        }

        internal static string subscriptionsSaveIn
        {
            get { return ResourceManager.GetString("subscriptionsSaveIn", resourceCulture); }
        }

        internal static string subscriptionsSendEmailTo
        {
            get { return ResourceManager.GetString("subscriptionsSendEmailTo", resourceCulture); }
        }

        internal static string subscriptionsUnkDelType
        {
            get { return ResourceManager.GetString("subscriptionsUnkDelType", resourceCulture); }
        }
    }
}
