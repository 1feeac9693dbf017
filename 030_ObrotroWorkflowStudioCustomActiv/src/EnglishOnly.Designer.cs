namespace Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2 {
    /// <summary>
    ///   Strings that are never translated: property names for validation errors and the product
    ///   name. Its resource set also holds the LocDefaultValue keys that the activities name.
    /// </summary>
    internal class EnglishOnly {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2.EnglishOnly", typeof(EnglishOnly).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string ActivityProp_BCC { get { return ResourceManager.GetString("ActivityProp_BCC", resourceCulture); } }
        internal static string ActivityProp_Body { get { return ResourceManager.GetString("ActivityProp_Body", resourceCulture); } }
        internal static string ActivityProp_CC { get { return ResourceManager.GetString("ActivityProp_CC", resourceCulture); } }
        internal static string ActivityProp_Host { get { return ResourceManager.GetString("ActivityProp_Host", resourceCulture); } }
        internal static string ActivityProp_Port { get { return ResourceManager.GetString("ActivityProp_Port", resourceCulture); } }
        internal static string ActivityProp_Recipients { get { return ResourceManager.GetString("ActivityProp_Recipients", resourceCulture); } }
        internal static string ActivityProp_StopOnError { get { return ResourceManager.GetString("ActivityProp_StopOnError", resourceCulture); } }
        internal static string ActivityProp_Subject { get { return ResourceManager.GetString("ActivityProp_Subject", resourceCulture); } }
        internal static string Activity_Prop_AllowDuplicates { get { return ResourceManager.GetString("Activity_Prop_AllowDuplicates", resourceCulture); } }
        internal static string Activity_Prop_InputRequired { get { return ResourceManager.GetString("Activity_Prop_InputRequired", resourceCulture); } }
        internal static string Activity_Prop_List { get { return ResourceManager.GetString("Activity_Prop_List", resourceCulture); } }
        internal static string Activity_Prop_ListPropertyName { get { return ResourceManager.GetString("Activity_Prop_ListPropertyName", resourceCulture); } }
        internal static string Activity_Prop_Message { get { return ResourceManager.GetString("Activity_Prop_Message", resourceCulture); } }
        internal static string Activity_Prop_MessageBoxCaption { get { return ResourceManager.GetString("Activity_Prop_MessageBoxCaption", resourceCulture); } }
        internal static string Activity_Prop_MessageBoxText { get { return ResourceManager.GetString("Activity_Prop_MessageBoxText", resourceCulture); } }
        internal static string Activity_Prop_PasswordChar { get { return ResourceManager.GetString("Activity_Prop_PasswordChar", resourceCulture); } }
        internal static string Activity_Prop_RequireSelection { get { return ResourceManager.GetString("Activity_Prop_RequireSelection", resourceCulture); } }
        internal static string Activity_Prop_WindowTitle { get { return ResourceManager.GetString("Activity_Prop_WindowTitle", resourceCulture); } }
        internal static string Product_Name { get { return ResourceManager.GetString("Product_Name", resourceCulture); } }
    }
}
