namespace Obrotro.ObtaNo.Web.Properties {
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Web_UI_WebControls {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Web_UI_WebControls() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Obrotro.ObtaNo.Web.Properties.Web_UI_WebControls", typeof(Web_UI_WebControls).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AspWizard_NavApply {
            get {
                return ResourceManager.GetString("AspWizard_NavApply", resourceCulture);
            }
        }
        
        internal static string AspWizard_NavCancel {
            get {
                return ResourceManager.GetString("AspWizard_NavCancel", resourceCulture);
            }
        }
        
        internal static string AspWizard_NavNext {
            get {
                return ResourceManager.GetString("AspWizard_NavNext", resourceCulture);
            }
        }
        
        internal static string AspWizard_NavPrevious {
            get {
                return ResourceManager.GetString("AspWizard_NavPrevious", resourceCulture);
            }
        }
        
        internal static string DataFilterControl_Filter {
            get {
                return ResourceManager.GetString("DataFilterControl_Filter", resourceCulture);
            }
        }
        
        internal static string DataGrid_CheckAll {
            get {
                return ResourceManager.GetString("DataGrid_CheckAll", resourceCulture);
            }
        }
        
        internal static string DataGrid_EmailTo {
            get {
                return ResourceManager.GetString("DataGrid_EmailTo", resourceCulture);
            }
        }
        
        internal static string DataGrid_Loading {
            get {
                return ResourceManager.GetString("DataGrid_Loading", resourceCulture);
            }
        }
        
        internal static string DataGrid_NoData {
            get {
                return ResourceManager.GetString("DataGrid_NoData", resourceCulture);
            }
        }
        
        internal static string DataGridControls_AlertsPrefixAdv {
            get {
                return ResourceManager.GetString("DataGridControls_AlertsPrefixAdv", resourceCulture);
            }
        }
        
        internal static string DataGridControls_AlertsPrefixSup {
            get {
                return ResourceManager.GetString("DataGridControls_AlertsPrefixSup", resourceCulture);
            }
        }
        
        internal static string DataGridNavBar_First {
            get {
                return ResourceManager.GetString("DataGridNavBar_First", resourceCulture);
            }
        }
        
        internal static string DataGridNavBar_Items {
            get {
                return ResourceManager.GetString("DataGridNavBar_Items", resourceCulture);
            }
        }
        
        internal static string DataGridNavBar_Last {
            get {
                return ResourceManager.GetString("DataGridNavBar_Last", resourceCulture);
            }
        }
        
        internal static string DataGridNavBar_Next {
            get {
                return ResourceManager.GetString("DataGridNavBar_Next", resourceCulture);
            }
        }
        
        internal static string DataGridNavBar_Previous {
            get {
                return ResourceManager.GetString("DataGridNavBar_Previous", resourceCulture);
            }
        }
        
        internal static string DataGridNavBar_Show {
            get {
                return ResourceManager.GetString("DataGridNavBar_Show", resourceCulture);
            }
        }
        
        internal static string DataGridNavBar_toXofY {
            get {
                return ResourceManager.GetString("DataGridNavBar_toXofY", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_Advanced {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_Advanced", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_AdvancedOptions {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_AdvancedOptions", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_AppSummary {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_AppSummary", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_AppSummaryDescription {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_AppSummaryDescription", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_Copy {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_Copy", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_CopyEntriesForCategory {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_CopyEntriesForCategory", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_CopySettingsConfiguration {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_CopySettingsConfiguration", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_CrashCab {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_CrashCab", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_CrashCabDownload {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_CrashCabDownload", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_CrashDetailReport {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_CrashDetailReport", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_CrashDetails {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_CrashDetails", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_Delete {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_Delete", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_DeleteConfiguration {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_DeleteConfiguration", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_DeleteThisCategory {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_DeleteThisCategory", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_DeleteThisVendor {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_DeleteThisVendor", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_Detail {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_Detail", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_Edit {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_Edit", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_EditEntriesForCategory {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_EditEntriesForCategory", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_EditSettingsConfiguration {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_EditSettingsConfiguration", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_EditVendorAlias {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_EditVendorAlias", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_MiniDump {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_MiniDump", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_MiniDumpDownload {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_MiniDumpDownload", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_ModuleSummary {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_ModuleSummary", resourceCulture);
            }
        }

        internal static string DataGridPopupMenu_ModuleSummaryDescription {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_ModuleSummaryDescription", resourceCulture);
            }
        }

        internal static string DataGridPopupMenu_Remote {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_Remote", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_RemoteSummary {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_RemoteSummary", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_RemoteViewData {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_RemoteViewData", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_Reset {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_Reset", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_ResetSysDefault {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_ResetSysDefault", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_SearchGoogle {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_SearchGoogle", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_SearchGoogleDescription {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_SearchGoogleDescription", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_SearchGoogleGroups {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_SearchGoogleGroups", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_SearchGoogleGroupsDescription {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_SearchGoogleGroupsDescription", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_SuppressAlert {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_SuppressAlert", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_SuppressAlertDevice {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_SuppressAlertDevice", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_SuppressAlertSource {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_SuppressAlertSource", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_SuppressAlertThisDevice {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_SuppressAlertThisDevice", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_SuppressAlertThisSource {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_SuppressAlertThisSource", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_SuppressAlertThisType {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_SuppressAlertThisType", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_SuppressAlertThisUser {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_SuppressAlertThisUser", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_SuppressAlertType {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_SuppressAlertType", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_SuppressAlertUser {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_SuppressAlertUser", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_View {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_View", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_ViewAppsForCategory {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_ViewAppsForCategory", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_ViewRemoteData {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_ViewRemoteData", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_ViewSettingsConfiguration {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_ViewSettingsConfiguration", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_ViewVendorAlias {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_ViewVendorAlias", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_XMLReport {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_XMLReport", resourceCulture);
            }
        }
        
        internal static string DataGridPopupMenu_XMLReportDownload {
            get {
                return ResourceManager.GetString("DataGridPopupMenu_XMLReportDownload", resourceCulture);
            }
        }
        
        internal static string DataGridTemplates_ErrSelectFileNames {
            get {
                return ResourceManager.GetString("DataGridTemplates_ErrSelectFileNames", resourceCulture);
            }
        }
        
        internal static string FilterBar_AddPageFavorites {
            get {
                return ResourceManager.GetString("FilterBar_AddPageFavorites", resourceCulture);
            }
        }
        
        internal static string FilterBar_AddReportMyReports {
            get {
                return ResourceManager.GetString("FilterBar_AddReportMyReports", resourceCulture);
            }
        }
        
        internal static string FilterBar_AddToFavorites {
            get {
                return ResourceManager.GetString("FilterBar_AddToFavorites", resourceCulture);
            }
        }
        
        internal static string FilterBar_AddToMyReports {
            get {
                return ResourceManager.GetString("FilterBar_AddToMyReports", resourceCulture);
            }
        }
        
        internal static string FilterBar_DisplayPropertiesReport {
            get {
                return ResourceManager.GetString("FilterBar_DisplayPropertiesReport", resourceCulture);
            }
        }
        
        internal static string FilterBar_GoButton {
            get {
                return ResourceManager.GetString("FilterBar_GoButton", resourceCulture);
            }
        }
        
        internal static string FilterBar_GoButtonAccessKey {
            get {
                return ResourceManager.GetString("FilterBar_GoButtonAccessKey", resourceCulture);
            }
        }
        
        internal static string FilterBar_Print {
            get {
                return ResourceManager.GetString("FilterBar_Print", resourceCulture);
            }
        }
        
        internal static string FilterBar_PrintPage {
            get {
                return ResourceManager.GetString("FilterBar_PrintPage", resourceCulture);
            }
        }
        
        internal static string FilterBar_Properties {
            get {
                return ResourceManager.GetString("FilterBar_Properties", resourceCulture);
            }
        }
        
        internal static string FilterBar_Refresh {
            get {
                return ResourceManager.GetString("FilterBar_Refresh", resourceCulture);
            }
        }
        
        internal static string FilterBar_RefreshAccessKey {
            get {
                return ResourceManager.GetString("FilterBar_RefreshAccessKey", resourceCulture);
            }
        }
        
        internal static string FilterBar_RefreshPage {
            get {
                return ResourceManager.GetString("FilterBar_RefreshPage", resourceCulture);
            }
        }
        
        internal static string FilterBar_Subscribe {
            get {
                return ResourceManager.GetString("FilterBar_Subscribe", resourceCulture);
            }
        }
        
        internal static string FilterBar_SubscribeReport {
            get {
                return ResourceManager.GetString("FilterBar_SubscribeReport", resourceCulture);
            }
        }
        
        internal static string refbutton_Copy_Tooltip {
            get {
                return ResourceManager.GetString("refbutton_Copy_Tooltip", resourceCulture);
            }
        }
        
        internal static string refbutton_Delete_Tooltip {
            get {
                return ResourceManager.GetString("refbutton_Delete_Tooltip", resourceCulture);
            }
        }
        
        internal static string refbutton_Edit_Tooltip {
            get {
                return ResourceManager.GetString("refbutton_Edit_Tooltip", resourceCulture);
            }
        }
        
        internal static string refbutton_Info_Tooltip {
            get {
                return ResourceManager.GetString("refbutton_Info_Tooltip", resourceCulture);
            }
        }
    }
}
