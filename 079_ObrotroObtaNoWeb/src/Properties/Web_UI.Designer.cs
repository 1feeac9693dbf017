namespace Obrotro.ObtaNo.Web.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Web_UI
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Web_UI()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Obrotro.ObtaNo.Web.Properties.Web_UI", typeof(Web_UI).Assembly);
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

        internal static string AlertTypePicker_AlertName
        {
            get { return ResourceManager.GetString("AlertTypePicker_AlertName", resourceCulture); }
        }

        internal static string AlertTypePicker_AlertNameAccessKey
        {
            get { return ResourceManager.GetString("AlertTypePicker_AlertNameAccessKey", resourceCulture); }
        }

        internal static string AlertTypePicker_AlertType
        {
            get { return ResourceManager.GetString("AlertTypePicker_AlertType", resourceCulture); }
        }

        internal static string AlertTypePicker_AlertTypeAccessKey
        {
            get { return ResourceManager.GetString("AlertTypePicker_AlertTypeAccessKey", resourceCulture); }
        }

        internal static string AlertTypePicker_NoAlertNames
        {
            get { return ResourceManager.GetString("AlertTypePicker_NoAlertNames", resourceCulture); }
        }

        internal static string AlertTypePicker_NoAlertTypes
        {
            get { return ResourceManager.GetString("AlertTypePicker_NoAlertTypes", resourceCulture); }
        }

        internal static string AlertTypePicker_Or
        {
            get { return ResourceManager.GetString("AlertTypePicker_Or", resourceCulture); }
        }

        internal static string AppPicker_Browse
        {
            get { return ResourceManager.GetString("AppPicker_Browse", resourceCulture); }
        }

        internal static string CategoryLister_NoCategories
        {
            get { return ResourceManager.GetString("CategoryLister_NoCategories", resourceCulture); }
        }

        internal static string DashboardConfigPicker_EditConfig
        {
            get { return ResourceManager.GetString("DashboardConfigPicker_EditConfig", resourceCulture); }
        }

        internal static string DashboardConfigPicker_NoRealtimeAvailable
        {
            get { return ResourceManager.GetString("DashboardConfigPicker_NoRealtimeAvailable", resourceCulture); }
        }

        internal static string DashboardConfigPicker_SelectConfig
        {
            get { return ResourceManager.GetString("DashboardConfigPicker_SelectConfig", resourceCulture); }
        }

        internal static string DashboardConfigPicker_SelectConfigAccessKey
        {
            get { return ResourceManager.GetString("DashboardConfigPicker_SelectConfigAccessKey", resourceCulture); }
        }

        internal static string DatePicker_DefaultSelect
        {
            get { return ResourceManager.GetString("DatePicker_DefaultSelect", resourceCulture); }
        }

        internal static string DeptGroupPicker_Department
        {
            get { return ResourceManager.GetString("DeptGroupPicker_Department", resourceCulture); }
        }

        internal static string DeptGroupPicker_DepartmentAccessKey
        {
            get { return ResourceManager.GetString("DeptGroupPicker_DepartmentAccessKey", resourceCulture); }
        }

        internal static string DeptGroupPicker_EditGroups
        {
            get { return ResourceManager.GetString("DeptGroupPicker_EditGroups", resourceCulture); }
        }

        internal static string DeptGroupPicker_Group
        {
            get { return ResourceManager.GetString("DeptGroupPicker_Group", resourceCulture); }
        }

        internal static string DeptGroupPicker_GroupAccessKey
        {
            get { return ResourceManager.GetString("DeptGroupPicker_GroupAccessKey", resourceCulture); }
        }

        internal static string DeptGroupPicker_NoDeptAvailable
        {
            get { return ResourceManager.GetString("DeptGroupPicker_NoDeptAvailable", resourceCulture); }
        }

        internal static string DeptGroupPicker_NoGroupsAvailable
        {
            get { return ResourceManager.GetString("DeptGroupPicker_NoGroupsAvailable", resourceCulture); }
        }

        internal static string DeptGroupPicker_Or
        {
            get { return ResourceManager.GetString("DeptGroupPicker_Or", resourceCulture); }
        }

        internal static string DeptGroupPicker_QuickPicker
        {
            get { return ResourceManager.GetString("DeptGroupPicker_QuickPicker", resourceCulture); }
        }

        internal static string DeptGroupPicker_RootOnly
        {
            get { return ResourceManager.GetString("DeptGroupPicker_RootOnly", resourceCulture); }
        }

        internal static string DeptGroupPicker_SelectDepartment
        {
            get { return ResourceManager.GetString("DeptGroupPicker_SelectDepartment", resourceCulture); }
        }

        internal static string DevicePicker_DefaultText
        {
            get { return ResourceManager.GetString("DevicePicker_DefaultText", resourceCulture); }
        }

        internal static string FileMonitor_SystemErrorCode
        {
            get { return ResourceManager.GetString("FileMonitor_SystemErrorCode", resourceCulture); }
        }

        internal static string HostPicker_DefaultText
        {
            get { return ResourceManager.GetString("HostPicker_DefaultText", resourceCulture); }
        }

        internal static string MfcomSessionLookup_FarmError
        {
            get { return ResourceManager.GetString("MfcomSessionLookup_FarmError", resourceCulture); }
        }

        internal static string MfcomSessionLookup_InvalidCred
        {
            get { return ResourceManager.GetString("MfcomSessionLookup_InvalidCred", resourceCulture); }
        }

        internal static string MfcomSessionLookup_ServerError
        {
            get { return ResourceManager.GetString("MfcomSessionLookup_ServerError", resourceCulture); }
        }

        internal static string NetTypeLister_AllSites
        {
            get { return ResourceManager.GetString("NetTypeLister_AllSites", resourceCulture); }
        }

        internal static string NetTypeLister_PrivateSites
        {
            get { return ResourceManager.GetString("NetTypeLister_PrivateSites", resourceCulture); }
        }

        internal static string NetTypeLister_PublicSites
        {
            get { return ResourceManager.GetString("NetTypeLister_PublicSites", resourceCulture); }
        }

        internal static string OpAlert_AgentError
        {
            get { return ResourceManager.GetString("OpAlert_AgentError", resourceCulture); }
        }

        internal static string OpAlert_Error
        {
            get { return ResourceManager.GetString("OpAlert_Error", resourceCulture); }
        }

        internal static string OpAlert_InvalidOpAlertID
        {
            get { return ResourceManager.GetString("OpAlert_InvalidOpAlertID", resourceCulture); }
        }

        internal static string OpAlert_Machine
        {
            get { return ResourceManager.GetString("OpAlert_Machine", resourceCulture); }
        }

        internal static string OpAlert_MoreDetail
        {
            get { return ResourceManager.GetString("OpAlert_MoreDetail", resourceCulture); }
        }

        internal static string OpAlert_Subject
        {
            get { return ResourceManager.GetString("OpAlert_Subject", resourceCulture); }
        }

        internal static string OpAlert_Unknown
        {
            get { return ResourceManager.GetString("OpAlert_Unknown", resourceCulture); }
        }

        internal static string PortPicker_DefaultText
        {
            get { return ResourceManager.GetString("PortPicker_DefaultText", resourceCulture); }
        }

        internal static string PowershellNotInstalled_Error
        {
            get { return ResourceManager.GetString("PowershellNotInstalled_Error", resourceCulture); }
        }

        internal static string PowershellSessionLookup_ServerError
        {
            get { return ResourceManager.GetString("PowershellSessionLookup_ServerError", resourceCulture); }
        }

        internal static string RemoteUserLocator_DefaultDevices
        {
            get { return ResourceManager.GetString("RemoteUserLocator_DefaultDevices", resourceCulture); }
        }

        internal static string RemoteUserLocator_DefaultText
        {
            get { return ResourceManager.GetString("RemoteUserLocator_DefaultText", resourceCulture); }
        }

        internal static string RemoteUserLocator_DefaultUser
        {
            get { return ResourceManager.GetString("RemoteUserLocator_DefaultUser", resourceCulture); }
        }

        internal static string UserGroup_Edit
        {
            get { return ResourceManager.GetString("UserGroup_Edit", resourceCulture); }
        }

        internal static string UserGroup_NoUserGroups
        {
            get { return ResourceManager.GetString("UserGroup_NoUserGroups", resourceCulture); }
        }

        internal static string UserPicker_DefaultText
        {
            get { return ResourceManager.GetString("UserPicker_DefaultText", resourceCulture); }
        }
    }
}
