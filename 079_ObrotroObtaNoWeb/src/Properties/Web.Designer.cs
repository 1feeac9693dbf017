namespace Obrotro.ObtaNo.Web.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Web
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Web()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Obrotro.ObtaNo.Web.Properties.Web", typeof(Web).Assembly);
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

        internal static string AlertActionList_New
        {
            get { return ResourceManager.GetString("AlertActionList_New", resourceCulture); }
        }

        internal static string AlertActionUtility_LongConfig_Error
        {
            get { return ResourceManager.GetString("AlertActionUtility_LongConfig_Error", resourceCulture); }
        }

        internal static string AlertActionUtility_NoComma_Error
        {
            get { return ResourceManager.GetString("AlertActionUtility_NoComma_Error", resourceCulture); }
        }

        internal static string AlertActionUtility_NoCompanySpecified_Error
        {
            get { return ResourceManager.GetString("AlertActionUtility_NoCompanySpecified_Error", resourceCulture); }
        }

        internal static string AlertActionUtility_NoPIDSpecified_Error
        {
            get { return ResourceManager.GetString("AlertActionUtility_NoPIDSpecified_Error", resourceCulture); }
        }

        internal static string AlertActionUtility_RequiredAction_Error
        {
            get { return ResourceManager.GetString("AlertActionUtility_RequiredAction_Error", resourceCulture); }
        }

        internal static string DbUtility_ExceedMaxMessageParams
        {
            get { return ResourceManager.GetString("DbUtility_ExceedMaxMessageParams", resourceCulture); }
        }

        internal static string MailUtility_Agent
        {
            get { return ResourceManager.GetString("MailUtility_Agent", resourceCulture); }
        }

        internal static string MailUtility_CannotGeneralizeLanguageNoDash
        {
            get { return ResourceManager.GetString("MailUtility_CannotGeneralizeLanguageNoDash", resourceCulture); }
        }

        internal static string MailUtility_Host
        {
            get { return ResourceManager.GetString("MailUtility_Host", resourceCulture); }
        }

        internal static string MailUtility_IPAddress
        {
            get { return ResourceManager.GetString("MailUtility_IPAddress", resourceCulture); }
        }

        internal static string MailUtility_LanguageIdentifierCannotBeNullOrEmpty
        {
            get { return ResourceManager.GetString("MailUtility_LanguageIdentifierCannotBeNullOrEmpty", resourceCulture); }
        }

        internal static string MailUtility_MailMessageTextHasOnlyOneLine
        {
            get { return ResourceManager.GetString("MailUtility_MailMessageTextHasOnlyOneLine", resourceCulture); }
        }

        internal static string MailUtility_Referrer
        {
            get { return ResourceManager.GetString("MailUtility_Referrer", resourceCulture); }
        }

        internal static string MailUtility_SendErrorMailHeader
        {
            get { return ResourceManager.GetString("MailUtility_SendErrorMailHeader", resourceCulture); }
        }

        internal static string MailUtility_SendMailLogTo
        {
            get { return ResourceManager.GetString("MailUtility_SendMailLogTo", resourceCulture); }
        }

        internal static string MailUtility_UnableToGetHostName
        {
            get { return ResourceManager.GetString("MailUtility_UnableToGetHostName", resourceCulture); }
        }

        internal static string PayloadUtility_CrashReportDoesntHaveFile
        {
            get { return ResourceManager.GetString("PayloadUtility_CrashReportDoesntHaveFile", resourceCulture); }
        }

        internal static string PayloadUtility_CrashReportDoesntHaveFileType
        {
            get { return ResourceManager.GetString("PayloadUtility_CrashReportDoesntHaveFileType", resourceCulture); }
        }

        internal static string PayloadUtility_CrashReportNotOnServer
        {
            get { return ResourceManager.GetString("PayloadUtility_CrashReportNotOnServer", resourceCulture); }
        }

        internal static string PayloadUtility_EmptyPayload
        {
            get { return ResourceManager.GetString("PayloadUtility_EmptyPayload", resourceCulture); }
        }

        internal static string PayloadUtility_ErrorRetrievingCrashReport
        {
            get { return ResourceManager.GetString("PayloadUtility_ErrorRetrievingCrashReport", resourceCulture); }
        }

        internal static string PayloadUtility_InvalidCompanyId
        {
            get { return ResourceManager.GetString("PayloadUtility_InvalidCompanyId", resourceCulture); }
        }

        internal static string PayloadUtility_NoValidCrashReportFound
        {
            get { return ResourceManager.GetString("PayloadUtility_NoValidCrashReportFound", resourceCulture); }
        }

        internal static string RouteAlertUtility_Context
        {
            get { return ResourceManager.GetString("RouteAlertUtility_Context", resourceCulture); }
        }

        internal static string RouteAlertUtility_Date
        {
            get { return ResourceManager.GetString("RouteAlertUtility_Date", resourceCulture); }
        }

        internal static string RouteAlertUtility_DateDeviceUser
        {
            get { return ResourceManager.GetString("RouteAlertUtility_DateDeviceUser", resourceCulture); }
        }

        internal static string RouteAlertUtility_Description
        {
            get { return ResourceManager.GetString("RouteAlertUtility_Description", resourceCulture); }
        }

        internal static string RouteAlertUtility_Device
        {
            get { return ResourceManager.GetString("RouteAlertUtility_Device", resourceCulture); }
        }

        internal static string RouteAlertUtility_Source
        {
            get { return ResourceManager.GetString("RouteAlertUtility_Source", resourceCulture); }
        }

        internal static string RouteAlertUtility_Type
        {
            get { return ResourceManager.GetString("RouteAlertUtility_Type", resourceCulture); }
        }

        internal static string RouteAlertUtility_User
        {
            get { return ResourceManager.GetString("RouteAlertUtility_User", resourceCulture); }
        }
    }
}
