namespace WFSManagementUI.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0" +
        ".0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<Settings>\r\n  <Category Name=\"General\" />\r\n  " +
            "<Category Name=\"Library\">\r\n    <MonitoredFolders />\r\n  </Category>\r\n  <Category Name" +
            "=\"Servers\">\r\n    <Servers />\r\n  </Category>\r\n</Settings>")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Xml.XmlDocument UserSettingsTemplate {
            get {
                return ((global::System.Xml.XmlDocument)(this["UserSettingsTemplate"]));
            }
            set {
                this["UserSettingsTemplate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Xml.XmlDocument UserSettings {
            get {
                return ((global::System.Xml.XmlDocument)(this["UserSettings"]));
            }
            set {
                this["UserSettings"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<LibraryWorkflowCategories>\r\n  <Category Nam" +
            "e=\"All Workflows\" Id=\"{C56E34FB-B591-4f4a-B370-B33052521790}\" />\r\n</LibraryWorkflowCat" +
            "egories>")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Xml.XmlDocument LibraryWorkflowCategoriesTemplate {
            get {
                return ((global::System.Xml.XmlDocument)(this["LibraryWorkflowCategoriesTemplate"]));
            }
            set {
                this["LibraryWorkflowCategoriesTemplate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Xml.XmlDocument LibraryWorkflowCategories {
            get {
                return ((global::System.Xml.XmlDocument)(this["LibraryWorkflowCategories"]));
            }
            set {
                this["LibraryWorkflowCategories"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<UserWorkflowInfo />")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Xml.XmlDocument UserWorkflowProjectInfoTemplate {
            get {
                return ((global::System.Xml.XmlDocument)(this["UserWorkflowProjectInfoTemplate"]));
            }
            set {
                this["UserWorkflowProjectInfoTemplate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Xml.XmlDocument UserWorkflowProjectInfo {
            get {
                return ((global::System.Xml.XmlDocument)(this["UserWorkflowProjectInfo"]));
            }
            set {
                this["UserWorkflowProjectInfo"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<LibraryWorkflows />")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Xml.XmlDocument LibraryWorkflowsTemplate {
            get {
                return ((global::System.Xml.XmlDocument)(this["LibraryWorkflowsTemplate"]));
            }
            set {
                this["LibraryWorkflowsTemplate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Xml.XmlDocument LibraryWorkflows {
            get {
                return ((global::System.Xml.XmlDocument)(this["LibraryWorkflows"]));
            }
            set {
                this["LibraryWorkflows"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<MonitoringCategories>\r\n  <Category Nam" +
            "e=\"All\" Id=\"{61A8AF75-B8A8-4515-9686-1EAE4796A5B1}\" />\r\n</MonitoringCategories>")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Xml.XmlDocument MonitoringCategoriesTemplate {
            get {
                return ((global::System.Xml.XmlDocument)(this["MonitoringCategoriesTemplate"]));
            }
            set {
                this["MonitoringCategoriesTemplate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Xml.XmlDocument MonitoringCategories {
            get {
                return ((global::System.Xml.XmlDocument)(this["MonitoringCategories"]));
            }
            set {
                this["MonitoringCategories"] = value;
            }
        }
    }
}
