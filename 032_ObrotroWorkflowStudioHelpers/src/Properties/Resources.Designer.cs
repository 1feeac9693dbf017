namespace Obrotro.WorkflowStudio.Helpers.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Obrotro.WorkflowStudio.Helpers.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string EVENTID_10000 {
            get {
                return ResourceManager.GetString("EVENTID_10000", resourceCulture);
            }
        }
        
        public static string EVENTID_10300 {
            get {
                return ResourceManager.GetString("EVENTID_10300", resourceCulture);
            }
        }
        
        public static string EVENTID_10301 {
            get {
                return ResourceManager.GetString("EVENTID_10301", resourceCulture);
            }
        }
        
        public static string EVENTID_10302 {
            get {
                return ResourceManager.GetString("EVENTID_10302", resourceCulture);
            }
        }
        
        public static string EVENTID_10303 {
            get {
                return ResourceManager.GetString("EVENTID_10303", resourceCulture);
            }
        }
        
        public static string EVENTID_10800 {
            get {
                return ResourceManager.GetString("EVENTID_10800", resourceCulture);
            }
        }
        
        public static string EVENTID_11000 {
            get {
                return ResourceManager.GetString("EVENTID_11000", resourceCulture);
            }
        }
        
        public static string EVENTID_11001 {
            get {
                return ResourceManager.GetString("EVENTID_11001", resourceCulture);
            }
        }
        
        public static string EVENTID_11002 {
            get {
                return ResourceManager.GetString("EVENTID_11002", resourceCulture);
            }
        }
        
        public static string EVENTID_11003 {
            get {
                return ResourceManager.GetString("EVENTID_11003", resourceCulture);
            }
        }
        
        public static string EVENTID_11004 {
            get {
                return ResourceManager.GetString("EVENTID_11004", resourceCulture);
            }
        }
        
        public static string EVENTID_11005 {
            get {
                return ResourceManager.GetString("EVENTID_11005", resourceCulture);
            }
        }
        
        public static string EVENTID_11006 {
            get {
                return ResourceManager.GetString("EVENTID_11006", resourceCulture);
            }
        }
        
        public static string EVENTID_11007 {
            get {
                return ResourceManager.GetString("EVENTID_11007", resourceCulture);
            }
        }
        
        public static string EVENTID_11008 {
            get {
                return ResourceManager.GetString("EVENTID_11008", resourceCulture);
            }
        }
        
        public static string EVENTID_11009 {
            get {
                return ResourceManager.GetString("EVENTID_11009", resourceCulture);
            }
        }
        
        public static string EVENTID_11010 {
            get {
                return ResourceManager.GetString("EVENTID_11010", resourceCulture);
            }
        }
        
        public static string EVENTID_11011 {
            get {
                return ResourceManager.GetString("EVENTID_11011", resourceCulture);
            }
        }
        
        public static string EVENTID_11012 {
            get {
                return ResourceManager.GetString("EVENTID_11012", resourceCulture);
            }
        }
        
        public static string EVENTID_11013 {
            get {
                return ResourceManager.GetString("EVENTID_11013", resourceCulture);
            }
        }
        
        public static string EVENTID_11014 {
            get {
                return ResourceManager.GetString("EVENTID_11014", resourceCulture);
            }
        }
        
        public static string EVENTID_11015 {
            get {
                return ResourceManager.GetString("EVENTID_11015", resourceCulture);
            }
        }
        
        public static string EVENTID_11016 {
            get {
                return ResourceManager.GetString("EVENTID_11016", resourceCulture);
            }
        }
        
        public static string EVENTID_11017 {
            get {
                return ResourceManager.GetString("EVENTID_11017", resourceCulture);
            }
        }
        
        public static string EVENTID_11500 {
            get {
                return ResourceManager.GetString("EVENTID_11500", resourceCulture);
            }
        }
        
        public static string EVENTID_12000 {
            get {
                return ResourceManager.GetString("EVENTID_12000", resourceCulture);
            }
        }
        
        public static string EVENTID_12300 {
            get {
                return ResourceManager.GetString("EVENTID_12300", resourceCulture);
            }
        }
        
        public static string EVENTID_12301 {
            get {
                return ResourceManager.GetString("EVENTID_12301", resourceCulture);
            }
        }
        
        public static string EVENTID_12302 {
            get {
                return ResourceManager.GetString("EVENTID_12302", resourceCulture);
            }
        }
        
        public static string EVENTID_12303 {
            get {
                return ResourceManager.GetString("EVENTID_12303", resourceCulture);
            }
        }
        
        public static string EVENTID_12304 {
            get {
                return ResourceManager.GetString("EVENTID_12304", resourceCulture);
            }
        }
        
        public static string EVENTID_12305 {
            get {
                return ResourceManager.GetString("EVENTID_12305", resourceCulture);
            }
        }
        
        public static string EVENTID_12306 {
            get {
                return ResourceManager.GetString("EVENTID_12306", resourceCulture);
            }
        }
        
        public static string EVENTID_12307 {
            get {
                return ResourceManager.GetString("EVENTID_12307", resourceCulture);
            }
        }
        
        public static string EVENTID_12308 {
            get {
                return ResourceManager.GetString("EVENTID_12308", resourceCulture);
            }
        }
        
        public static string EVENTID_12309 {
            get {
                return ResourceManager.GetString("EVENTID_12309", resourceCulture);
            }
        }
        
        public static string EVENTID_12310 {
            get {
                return ResourceManager.GetString("EVENTID_12310", resourceCulture);
            }
        }
        
        public static string EVENTID_12311 {
            get {
                return ResourceManager.GetString("EVENTID_12311", resourceCulture);
            }
        }
        
        public static string EVENTID_12312 {
            get {
                return ResourceManager.GetString("EVENTID_12312", resourceCulture);
            }
        }
        
        public static string EVENTID_12313 {
            get {
                return ResourceManager.GetString("EVENTID_12313", resourceCulture);
            }
        }
        
        public static string EVENTID_12314 {
            get {
                return ResourceManager.GetString("EVENTID_12314", resourceCulture);
            }
        }
        
        public static string EVENTID_12315 {
            get {
                return ResourceManager.GetString("EVENTID_12315", resourceCulture);
            }
        }
        
        public static string EVENTID_12316 {
            get {
                return ResourceManager.GetString("EVENTID_12316", resourceCulture);
            }
        }
        
        public static string EVENTID_12317 {
            get {
                return ResourceManager.GetString("EVENTID_12317", resourceCulture);
            }
        }
        
        public static string EVENTID_12318 {
            get {
                return ResourceManager.GetString("EVENTID_12318", resourceCulture);
            }
        }
        
        public static string EVENTID_12319 {
            get {
                return ResourceManager.GetString("EVENTID_12319", resourceCulture);
            }
        }
        
        public static string EVENTID_12320 {
            get {
                return ResourceManager.GetString("EVENTID_12320", resourceCulture);
            }
        }
        
        public static string EVENTID_12321 {
            get {
                return ResourceManager.GetString("EVENTID_12321", resourceCulture);
            }
        }
        
        public static string EVENTID_12800 {
            get {
                return ResourceManager.GetString("EVENTID_12800", resourceCulture);
            }
        }
        
        public static string EVENTID_13000 {
            get {
                return ResourceManager.GetString("EVENTID_13000", resourceCulture);
            }
        }
        
        public static string EVENTID_13001 {
            get {
                return ResourceManager.GetString("EVENTID_13001", resourceCulture);
            }
        }
        
        public static string EVENTID_13002 {
            get {
                return ResourceManager.GetString("EVENTID_13002", resourceCulture);
            }
        }
        
        public static string EVENTID_13003 {
            get {
                return ResourceManager.GetString("EVENTID_13003", resourceCulture);
            }
        }
        
        public static string EVENTID_13004 {
            get {
                return ResourceManager.GetString("EVENTID_13004", resourceCulture);
            }
        }
        
        public static string EVENTID_13005 {
            get {
                return ResourceManager.GetString("EVENTID_13005", resourceCulture);
            }
        }
        
        public static string EVENTID_13006 {
            get {
                return ResourceManager.GetString("EVENTID_13006", resourceCulture);
            }
        }
        
        public static string EVENTID_13007 {
            get {
                return ResourceManager.GetString("EVENTID_13007", resourceCulture);
            }
        }
        
        public static string EVENTID_13008 {
            get {
                return ResourceManager.GetString("EVENTID_13008", resourceCulture);
            }
        }
        
        public static string EVENTID_13009 {
            get {
                return ResourceManager.GetString("EVENTID_13009", resourceCulture);
            }
        }
        
        public static string EVENTID_13010 {
            get {
                return ResourceManager.GetString("EVENTID_13010", resourceCulture);
            }
        }
        
        public static string EVENTID_13011 {
            get {
                return ResourceManager.GetString("EVENTID_13011", resourceCulture);
            }
        }
        
        public static string EVENTID_13012 {
            get {
                return ResourceManager.GetString("EVENTID_13012", resourceCulture);
            }
        }
        
        public static string EVENTID_13013 {
            get {
                return ResourceManager.GetString("EVENTID_13013", resourceCulture);
            }
        }
        
        public static string EVENTID_13014 {
            get {
                return ResourceManager.GetString("EVENTID_13014", resourceCulture);
            }
        }
        
        public static string EVENTID_13015 {
            get {
                return ResourceManager.GetString("EVENTID_13015", resourceCulture);
            }
        }
        
        public static string EVENTID_13016 {
            get {
                return ResourceManager.GetString("EVENTID_13016", resourceCulture);
            }
        }
        
        public static string EVENTID_13017 {
            get {
                return ResourceManager.GetString("EVENTID_13017", resourceCulture);
            }
        }
        
        public static string EVENTID_13018 {
            get {
                return ResourceManager.GetString("EVENTID_13018", resourceCulture);
            }
        }
        
        public static string EVENTID_13019 {
            get {
                return ResourceManager.GetString("EVENTID_13019", resourceCulture);
            }
        }
        
        public static string EVENTID_13020 {
            get {
                return ResourceManager.GetString("EVENTID_13020", resourceCulture);
            }
        }
        
        public static string EVENTID_13021 {
            get {
                return ResourceManager.GetString("EVENTID_13021", resourceCulture);
            }
        }
        
        public static string EVENTID_13022 {
            get {
                return ResourceManager.GetString("EVENTID_13022", resourceCulture);
            }
        }
        
        public static string EVENTID_13023 {
            get {
                return ResourceManager.GetString("EVENTID_13023", resourceCulture);
            }
        }
        
        public static string EVENTID_13024 {
            get {
                return ResourceManager.GetString("EVENTID_13024", resourceCulture);
            }
        }
        
        public static string EVENTID_13025 {
            get {
                return ResourceManager.GetString("EVENTID_13025", resourceCulture);
            }
        }
        
        public static string EVENTID_13026 {
            get {
                return ResourceManager.GetString("EVENTID_13026", resourceCulture);
            }
        }
        
        public static string EVENTID_13027 {
            get {
                return ResourceManager.GetString("EVENTID_13027", resourceCulture);
            }
        }
        
        public static string EVENTID_13028 {
            get {
                return ResourceManager.GetString("EVENTID_13028", resourceCulture);
            }
        }
        
        public static string EVENTID_13029 {
            get {
                return ResourceManager.GetString("EVENTID_13029", resourceCulture);
            }
        }
        
        public static string EVENTID_13030 {
            get {
                return ResourceManager.GetString("EVENTID_13030", resourceCulture);
            }
        }
        
        public static string EVENTID_13031 {
            get {
                return ResourceManager.GetString("EVENTID_13031", resourceCulture);
            }
        }
        
        public static string EVENTID_13032 {
            get {
                return ResourceManager.GetString("EVENTID_13032", resourceCulture);
            }
        }
        
        public static string EVENTID_13033 {
            get {
                return ResourceManager.GetString("EVENTID_13033", resourceCulture);
            }
        }
        
        public static string EVENTID_13034 {
            get {
                return ResourceManager.GetString("EVENTID_13034", resourceCulture);
            }
        }
        
        public static string EVENTID_13035 {
            get {
                return ResourceManager.GetString("EVENTID_13035", resourceCulture);
            }
        }
        
        public static string EVENTID_13036 {
            get {
                return ResourceManager.GetString("EVENTID_13036", resourceCulture);
            }
        }
        
        public static string EVENTID_13037 {
            get {
                return ResourceManager.GetString("EVENTID_13037", resourceCulture);
            }
        }
        
        public static string EVENTID_13038 {
            get {
                return ResourceManager.GetString("EVENTID_13038", resourceCulture);
            }
        }
        
        public static string EVENTID_13039 {
            get {
                return ResourceManager.GetString("EVENTID_13039", resourceCulture);
            }
        }
        
        public static string EVENTID_13040 {
            get {
                return ResourceManager.GetString("EVENTID_13040", resourceCulture);
            }
        }
        
        public static string EVENTID_13041 {
            get {
                return ResourceManager.GetString("EVENTID_13041", resourceCulture);
            }
        }
        
        public static string EVENTID_13042 {
            get {
                return ResourceManager.GetString("EVENTID_13042", resourceCulture);
            }
        }
        
        public static string EVENTID_13043 {
            get {
                return ResourceManager.GetString("EVENTID_13043", resourceCulture);
            }
        }
        
        public static string EVENTID_13044 {
            get {
                return ResourceManager.GetString("EVENTID_13044", resourceCulture);
            }
        }
        
        public static string EVENTID_13045 {
            get {
                return ResourceManager.GetString("EVENTID_13045", resourceCulture);
            }
        }
        
        public static string EVENTID_13046 {
            get {
                return ResourceManager.GetString("EVENTID_13046", resourceCulture);
            }
        }
        
        public static string EVENTID_13047 {
            get {
                return ResourceManager.GetString("EVENTID_13047", resourceCulture);
            }
        }
        
        public static string EVENTID_13048 {
            get {
                return ResourceManager.GetString("EVENTID_13048", resourceCulture);
            }
        }
        
        public static string EVENTID_13049 {
            get {
                return ResourceManager.GetString("EVENTID_13049", resourceCulture);
            }
        }
        
        public static string EVENTID_13050 {
            get {
                return ResourceManager.GetString("EVENTID_13050", resourceCulture);
            }
        }
        
        public static string EVENTID_13051 {
            get {
                return ResourceManager.GetString("EVENTID_13051", resourceCulture);
            }
        }
        
        public static string EVENTID_13052 {
            get {
                return ResourceManager.GetString("EVENTID_13052", resourceCulture);
            }
        }
        
        public static string EVENTID_13053 {
            get {
                return ResourceManager.GetString("EVENTID_13053", resourceCulture);
            }
        }
        
        public static string EVENTID_13054 {
            get {
                return ResourceManager.GetString("EVENTID_13054", resourceCulture);
            }
        }
        
        public static string EVENTID_13055 {
            get {
                return ResourceManager.GetString("EVENTID_13055", resourceCulture);
            }
        }
        
        public static string EVENTID_13056 {
            get {
                return ResourceManager.GetString("EVENTID_13056", resourceCulture);
            }
        }
        
        public static string EVENTID_13057 {
            get {
                return ResourceManager.GetString("EVENTID_13057", resourceCulture);
            }
        }
        
        public static string EVENTID_13058 {
            get {
                return ResourceManager.GetString("EVENTID_13058", resourceCulture);
            }
        }
        
        public static string EVENTID_13059 {
            get {
                return ResourceManager.GetString("EVENTID_13059", resourceCulture);
            }
        }
        
        public static string EVENTID_13060 {
            get {
                return ResourceManager.GetString("EVENTID_13060", resourceCulture);
            }
        }
        
        public static string EVENTID_13061 {
            get {
                return ResourceManager.GetString("EVENTID_13061", resourceCulture);
            }
        }
        
        public static string EVENTID_13062 {
            get {
                return ResourceManager.GetString("EVENTID_13062", resourceCulture);
            }
        }
        
        public static string EVENTID_13063 {
            get {
                return ResourceManager.GetString("EVENTID_13063", resourceCulture);
            }
        }
        
        public static string EVENTID_13064 {
            get {
                return ResourceManager.GetString("EVENTID_13064", resourceCulture);
            }
        }
        
        public static string EVENTID_13065 {
            get {
                return ResourceManager.GetString("EVENTID_13065", resourceCulture);
            }
        }
        
        public static string EVENTID_13066 {
            get {
                return ResourceManager.GetString("EVENTID_13066", resourceCulture);
            }
        }
        
        public static string EVENTID_13067 {
            get {
                return ResourceManager.GetString("EVENTID_13067", resourceCulture);
            }
        }
        
        public static string EVENTID_13068 {
            get {
                return ResourceManager.GetString("EVENTID_13068", resourceCulture);
            }
        }
        
        public static string EVENTID_13069 {
            get {
                return ResourceManager.GetString("EVENTID_13069", resourceCulture);
            }
        }
        
        public static string EVENTID_13070 {
            get {
                return ResourceManager.GetString("EVENTID_13070", resourceCulture);
            }
        }
        
        public static string EVENTID_13071 {
            get {
                return ResourceManager.GetString("EVENTID_13071", resourceCulture);
            }
        }
        
        public static string EVENTID_13072 {
            get {
                return ResourceManager.GetString("EVENTID_13072", resourceCulture);
            }
        }
        
        public static string EVENTID_13073 {
            get {
                return ResourceManager.GetString("EVENTID_13073", resourceCulture);
            }
        }
        
        public static string EVENTID_13074 {
            get {
                return ResourceManager.GetString("EVENTID_13074", resourceCulture);
            }
        }
        
        public static string EVENTID_13075 {
            get {
                return ResourceManager.GetString("EVENTID_13075", resourceCulture);
            }
        }
        
        public static string EVENTID_13076 {
            get {
                return ResourceManager.GetString("EVENTID_13076", resourceCulture);
            }
        }
        
        public static string EVENTID_13077 {
            get {
                return ResourceManager.GetString("EVENTID_13077", resourceCulture);
            }
        }
        
        public static string EVENTID_13078 {
            get {
                return ResourceManager.GetString("EVENTID_13078", resourceCulture);
            }
        }
        
        public static string EVENTID_13079 {
            get {
                return ResourceManager.GetString("EVENTID_13079", resourceCulture);
            }
        }
        
        public static string EVENTID_13500 {
            get {
                return ResourceManager.GetString("EVENTID_13500", resourceCulture);
            }
        }
        
        public static string EVENTID_13501 {
            get {
                return ResourceManager.GetString("EVENTID_13501", resourceCulture);
            }
        }
        
        public static string EVENTID_13502 {
            get {
                return ResourceManager.GetString("EVENTID_13502", resourceCulture);
            }
        }
        
        public static string EVENTID_13503 {
            get {
                return ResourceManager.GetString("EVENTID_13503", resourceCulture);
            }
        }
        
        public static string EVENTID_13504 {
            get {
                return ResourceManager.GetString("EVENTID_13504", resourceCulture);
            }
        }
        
        public static string EVENTID_13505 {
            get {
                return ResourceManager.GetString("EVENTID_13505", resourceCulture);
            }
        }
        
        public static string EVENTID_13506 {
            get {
                return ResourceManager.GetString("EVENTID_13506", resourceCulture);
            }
        }
        
        public static string EVENTID_13507 {
            get {
                return ResourceManager.GetString("EVENTID_13507", resourceCulture);
            }
        }
        
        public static string EVENTID_13508 {
            get {
                return ResourceManager.GetString("EVENTID_13508", resourceCulture);
            }
        }
        
        public static string EVENTID_13509 {
            get {
                return ResourceManager.GetString("EVENTID_13509", resourceCulture);
            }
        }
        
        public static string EVENTID_13510 {
            get {
                return ResourceManager.GetString("EVENTID_13510", resourceCulture);
            }
        }
        
        public static string EVENTID_13511 {
            get {
                return ResourceManager.GetString("EVENTID_13511", resourceCulture);
            }
        }
        
        public static string EVENTID_13512 {
            get {
                return ResourceManager.GetString("EVENTID_13512", resourceCulture);
            }
        }
        
        public static string EVENTID_13513 {
            get {
                return ResourceManager.GetString("EVENTID_13513", resourceCulture);
            }
        }
        
        public static string EVENTID_13514 {
            get {
                return ResourceManager.GetString("EVENTID_13514", resourceCulture);
            }
        }
        
        public static string EVENTID_13515 {
            get {
                return ResourceManager.GetString("EVENTID_13515", resourceCulture);
            }
        }
        
        public static string EVENTID_13516 {
            get {
                return ResourceManager.GetString("EVENTID_13516", resourceCulture);
            }
        }
        
        public static string EVENTID_13517 {
            get {
                return ResourceManager.GetString("EVENTID_13517", resourceCulture);
            }
        }
        
        public static string EVENTID_14000 {
            get {
                return ResourceManager.GetString("EVENTID_14000", resourceCulture);
            }
        }
        
        public static string EVENTID_14001 {
            get {
                return ResourceManager.GetString("EVENTID_14001", resourceCulture);
            }
        }
        
        public static string EVENTID_14002 {
            get {
                return ResourceManager.GetString("EVENTID_14002", resourceCulture);
            }
        }
        
        public static string EVENTID_14003 {
            get {
                return ResourceManager.GetString("EVENTID_14003", resourceCulture);
            }
        }
        
        public static string EVENTID_14004 {
            get {
                return ResourceManager.GetString("EVENTID_14004", resourceCulture);
            }
        }
        
        public static string EVENTID_14005 {
            get {
                return ResourceManager.GetString("EVENTID_14005", resourceCulture);
            }
        }
        
        public static string EVENTID_14006 {
            get {
                return ResourceManager.GetString("EVENTID_14006", resourceCulture);
            }
        }
        
        public static string EVENTID_14007 {
            get {
                return ResourceManager.GetString("EVENTID_14007", resourceCulture);
            }
        }
        
        public static string EVENTID_14008 {
            get {
                return ResourceManager.GetString("EVENTID_14008", resourceCulture);
            }
        }
        
        public static string EVENTID_14009 {
            get {
                return ResourceManager.GetString("EVENTID_14009", resourceCulture);
            }
        }
        
        public static string EVENTID_14010 {
            get {
                return ResourceManager.GetString("EVENTID_14010", resourceCulture);
            }
        }
        
        public static string EVENTID_14011 {
            get {
                return ResourceManager.GetString("EVENTID_14011", resourceCulture);
            }
        }
        
        public static string EVENTID_14012 {
            get {
                return ResourceManager.GetString("EVENTID_14012", resourceCulture);
            }
        }
        
        public static string EVENTID_14013 {
            get {
                return ResourceManager.GetString("EVENTID_14013", resourceCulture);
            }
        }
        
        public static string EVENTID_14014 {
            get {
                return ResourceManager.GetString("EVENTID_14014", resourceCulture);
            }
        }
        
        public static string EVENTID_14200 {
            get {
                return ResourceManager.GetString("EVENTID_14200", resourceCulture);
            }
        }
        
        public static string EVENTID_14201 {
            get {
                return ResourceManager.GetString("EVENTID_14201", resourceCulture);
            }
        }
        
        public static string EVENTID_14202 {
            get {
                return ResourceManager.GetString("EVENTID_14202", resourceCulture);
            }
        }
        
        public static string EVENTID_14203 {
            get {
                return ResourceManager.GetString("EVENTID_14203", resourceCulture);
            }
        }
        
        public static string EVENTID_14204 {
            get {
                return ResourceManager.GetString("EVENTID_14204", resourceCulture);
            }
        }
        
        public static string EVENTID_14205 {
            get {
                return ResourceManager.GetString("EVENTID_14205", resourceCulture);
            }
        }
        
        public static string EVENTID_14206 {
            get {
                return ResourceManager.GetString("EVENTID_14206", resourceCulture);
            }
        }
        
        public static string EVENTID_14400 {
            get {
                return ResourceManager.GetString("EVENTID_14400", resourceCulture);
            }
        }
        
        public static string EVENTID_14401 {
            get {
                return ResourceManager.GetString("EVENTID_14401", resourceCulture);
            }
        }
        
        public static string EVENTID_14402 {
            get {
                return ResourceManager.GetString("EVENTID_14402", resourceCulture);
            }
        }
        
        public static string EVENTID_14600 {
            get {
                return ResourceManager.GetString("EVENTID_14600", resourceCulture);
            }
        }
        
        public static string EVENTID_14601 {
            get {
                return ResourceManager.GetString("EVENTID_14601", resourceCulture);
            }
        }
        
        public static string EVENTID_14602 {
            get {
                return ResourceManager.GetString("EVENTID_14602", resourceCulture);
            }
        }
        
        public static string EVENTID_14603 {
            get {
                return ResourceManager.GetString("EVENTID_14603", resourceCulture);
            }
        }
        
        public static string EVENTID_14604 {
            get {
                return ResourceManager.GetString("EVENTID_14604", resourceCulture);
            }
        }
        
        public static string EVENTID_14605 {
            get {
                return ResourceManager.GetString("EVENTID_14605", resourceCulture);
            }
        }
        
        public static string EVENTID_1500 {
            get {
                return ResourceManager.GetString("EVENTID_1500", resourceCulture);
            }
        }
        
        public static string EVENTID_1501 {
            get {
                return ResourceManager.GetString("EVENTID_1501", resourceCulture);
            }
        }
        
        public static string EVENTID_1502 {
            get {
                return ResourceManager.GetString("EVENTID_1502", resourceCulture);
            }
        }
        
        public static string EVENTID_1503 {
            get {
                return ResourceManager.GetString("EVENTID_1503", resourceCulture);
            }
        }
        
        public static string EVENTID_1504 {
            get {
                return ResourceManager.GetString("EVENTID_1504", resourceCulture);
            }
        }
        
        public static string EVENTID_1505 {
            get {
                return ResourceManager.GetString("EVENTID_1505", resourceCulture);
            }
        }
        
        public static string EVENTID_1506 {
            get {
                return ResourceManager.GetString("EVENTID_1506", resourceCulture);
            }
        }
        
        public static string EVENTID_1507 {
            get {
                return ResourceManager.GetString("EVENTID_1507", resourceCulture);
            }
        }
        
        public static string EVENTID_1508 {
            get {
                return ResourceManager.GetString("EVENTID_1508", resourceCulture);
            }
        }
        
        public static string EVENTID_1509 {
            get {
                return ResourceManager.GetString("EVENTID_1509", resourceCulture);
            }
        }
        
        public static string EVENTID_1510 {
            get {
                return ResourceManager.GetString("EVENTID_1510", resourceCulture);
            }
        }
        
        public static string EVENTID_1511 {
            get {
                return ResourceManager.GetString("EVENTID_1511", resourceCulture);
            }
        }
        
        public static string EVENTID_1512 {
            get {
                return ResourceManager.GetString("EVENTID_1512", resourceCulture);
            }
        }
        
        public static string EVENTID_1513 {
            get {
                return ResourceManager.GetString("EVENTID_1513", resourceCulture);
            }
        }
        
        public static string EVENTID_1514 {
            get {
                return ResourceManager.GetString("EVENTID_1514", resourceCulture);
            }
        }
        
        public static string EVENTID_1515 {
            get {
                return ResourceManager.GetString("EVENTID_1515", resourceCulture);
            }
        }
        
        public static string EVENTID_1516 {
            get {
                return ResourceManager.GetString("EVENTID_1516", resourceCulture);
            }
        }
        
        public static string EVENTID_1517 {
            get {
                return ResourceManager.GetString("EVENTID_1517", resourceCulture);
            }
        }
        
        public static string EVENTID_1518 {
            get {
                return ResourceManager.GetString("EVENTID_1518", resourceCulture);
            }
        }
        
        public static string EVENTID_1519 {
            get {
                return ResourceManager.GetString("EVENTID_1519", resourceCulture);
            }
        }
        
        public static string EVENTID_1520 {
            get {
                return ResourceManager.GetString("EVENTID_1520", resourceCulture);
            }
        }
        
        public static string EVENTID_1521 {
            get {
                return ResourceManager.GetString("EVENTID_1521", resourceCulture);
            }
        }
        
        public static string EVENTID_1522 {
            get {
                return ResourceManager.GetString("EVENTID_1522", resourceCulture);
            }
        }
        
        public static string EVENTID_1523 {
            get {
                return ResourceManager.GetString("EVENTID_1523", resourceCulture);
            }
        }
        
        public static string EVENTID_1524 {
            get {
                return ResourceManager.GetString("EVENTID_1524", resourceCulture);
            }
        }
        
        public static string EVENTID_1525 {
            get {
                return ResourceManager.GetString("EVENTID_1525", resourceCulture);
            }
        }
        
        public static string EVENTID_1526 {
            get {
                return ResourceManager.GetString("EVENTID_1526", resourceCulture);
            }
        }
        
        public static string EVENTID_1527 {
            get {
                return ResourceManager.GetString("EVENTID_1527", resourceCulture);
            }
        }
        
        public static string EVENTID_1528 {
            get {
                return ResourceManager.GetString("EVENTID_1528", resourceCulture);
            }
        }
        
        public static string EVENTID_1529 {
            get {
                return ResourceManager.GetString("EVENTID_1529", resourceCulture);
            }
        }
        
        public static string EVENTID_1530 {
            get {
                return ResourceManager.GetString("EVENTID_1530", resourceCulture);
            }
        }
        
        public static string EVENTID_1531 {
            get {
                return ResourceManager.GetString("EVENTID_1531", resourceCulture);
            }
        }
        
        public static string EVENTID_1532 {
            get {
                return ResourceManager.GetString("EVENTID_1532", resourceCulture);
            }
        }
        
        public static string EVENTID_1533 {
            get {
                return ResourceManager.GetString("EVENTID_1533", resourceCulture);
            }
        }
        
        public static string EVENTID_1534 {
            get {
                return ResourceManager.GetString("EVENTID_1534", resourceCulture);
            }
        }
        
        public static string EVENTID_1535 {
            get {
                return ResourceManager.GetString("EVENTID_1535", resourceCulture);
            }
        }
        
        public static string EVENTID_1536 {
            get {
                return ResourceManager.GetString("EVENTID_1536", resourceCulture);
            }
        }
        
        public static string EVENTID_1537 {
            get {
                return ResourceManager.GetString("EVENTID_1537", resourceCulture);
            }
        }
        
        public static string EVENTID_1538 {
            get {
                return ResourceManager.GetString("EVENTID_1538", resourceCulture);
            }
        }
        
        public static string EVENTID_1539 {
            get {
                return ResourceManager.GetString("EVENTID_1539", resourceCulture);
            }
        }
        
        public static string EVENTID_1540 {
            get {
                return ResourceManager.GetString("EVENTID_1540", resourceCulture);
            }
        }
        
        public static string EVENTID_1541 {
            get {
                return ResourceManager.GetString("EVENTID_1541", resourceCulture);
            }
        }
        
        public static string EVENTID_1542 {
            get {
                return ResourceManager.GetString("EVENTID_1542", resourceCulture);
            }
        }
        
        public static string EVENTID_1543 {
            get {
                return ResourceManager.GetString("EVENTID_1543", resourceCulture);
            }
        }
        
        public static string EVENTID_1544 {
            get {
                return ResourceManager.GetString("EVENTID_1544", resourceCulture);
            }
        }
        
        public static string EVENTID_1545 {
            get {
                return ResourceManager.GetString("EVENTID_1545", resourceCulture);
            }
        }
        
        public static string EVENTID_1546 {
            get {
                return ResourceManager.GetString("EVENTID_1546", resourceCulture);
            }
        }
        
        public static string EVENTID_1547 {
            get {
                return ResourceManager.GetString("EVENTID_1547", resourceCulture);
            }
        }
        
        public static string EVENTID_1548 {
            get {
                return ResourceManager.GetString("EVENTID_1548", resourceCulture);
            }
        }
        
        public static string EVENTID_1549 {
            get {
                return ResourceManager.GetString("EVENTID_1549", resourceCulture);
            }
        }
        
        public static string EVENTID_1550 {
            get {
                return ResourceManager.GetString("EVENTID_1550", resourceCulture);
            }
        }
        
        public static string EVENTID_1551 {
            get {
                return ResourceManager.GetString("EVENTID_1551", resourceCulture);
            }
        }
        
        public static string EVENTID_1552 {
            get {
                return ResourceManager.GetString("EVENTID_1552", resourceCulture);
            }
        }
        
        public static string EVENTID_1553 {
            get {
                return ResourceManager.GetString("EVENTID_1553", resourceCulture);
            }
        }
        
        public static string EVENTID_1554 {
            get {
                return ResourceManager.GetString("EVENTID_1554", resourceCulture);
            }
        }
        
        public static string EVENTID_1555 {
            get {
                return ResourceManager.GetString("EVENTID_1555", resourceCulture);
            }
        }
        
        public static string EVENTID_1556 {
            get {
                return ResourceManager.GetString("EVENTID_1556", resourceCulture);
            }
        }
        
        public static string EVENTID_1557 {
            get {
                return ResourceManager.GetString("EVENTID_1557", resourceCulture);
            }
        }
        
        public static string EVENTID_1558 {
            get {
                return ResourceManager.GetString("EVENTID_1558", resourceCulture);
            }
        }
        
        public static string EVENTID_1559 {
            get {
                return ResourceManager.GetString("EVENTID_1559", resourceCulture);
            }
        }
        
        public static string EVENTID_1560 {
            get {
                return ResourceManager.GetString("EVENTID_1560", resourceCulture);
            }
        }
        
        public static string EVENTID_1561 {
            get {
                return ResourceManager.GetString("EVENTID_1561", resourceCulture);
            }
        }
        
        public static string EVENTID_1562 {
            get {
                return ResourceManager.GetString("EVENTID_1562", resourceCulture);
            }
        }
        
        public static string EVENTID_1563 {
            get {
                return ResourceManager.GetString("EVENTID_1563", resourceCulture);
            }
        }
        
        public static string EVENTID_1564 {
            get {
                return ResourceManager.GetString("EVENTID_1564", resourceCulture);
            }
        }
        
        public static string EVENTID_1565 {
            get {
                return ResourceManager.GetString("EVENTID_1565", resourceCulture);
            }
        }
        
        public static string EVENTID_1566 {
            get {
                return ResourceManager.GetString("EVENTID_1566", resourceCulture);
            }
        }
        
        public static string EVENTID_1567 {
            get {
                return ResourceManager.GetString("EVENTID_1567", resourceCulture);
            }
        }
        
        public static string EVENTID_1568 {
            get {
                return ResourceManager.GetString("EVENTID_1568", resourceCulture);
            }
        }
        
        public static string EVENTID_1569 {
            get {
                return ResourceManager.GetString("EVENTID_1569", resourceCulture);
            }
        }
        
        public static string EVENTID_1570 {
            get {
                return ResourceManager.GetString("EVENTID_1570", resourceCulture);
            }
        }
        
        public static string EVENTID_1571 {
            get {
                return ResourceManager.GetString("EVENTID_1571", resourceCulture);
            }
        }
        
        public static string EVENTID_1572 {
            get {
                return ResourceManager.GetString("EVENTID_1572", resourceCulture);
            }
        }
        
        public static string EVENTID_1573 {
            get {
                return ResourceManager.GetString("EVENTID_1573", resourceCulture);
            }
        }
        
        public static string EVENTID_1574 {
            get {
                return ResourceManager.GetString("EVENTID_1574", resourceCulture);
            }
        }
        
        public static string EVENTID_1575 {
            get {
                return ResourceManager.GetString("EVENTID_1575", resourceCulture);
            }
        }
        
        public static string EVENTID_1576 {
            get {
                return ResourceManager.GetString("EVENTID_1576", resourceCulture);
            }
        }
        
        public static string EVENTID_1577 {
            get {
                return ResourceManager.GetString("EVENTID_1577", resourceCulture);
            }
        }
        
        public static string EVENTID_1578 {
            get {
                return ResourceManager.GetString("EVENTID_1578", resourceCulture);
            }
        }
        
        public static string EVENTID_1579 {
            get {
                return ResourceManager.GetString("EVENTID_1579", resourceCulture);
            }
        }
        
        public static string EVENTID_1580 {
            get {
                return ResourceManager.GetString("EVENTID_1580", resourceCulture);
            }
        }
        
        public static string EVENTID_1581 {
            get {
                return ResourceManager.GetString("EVENTID_1581", resourceCulture);
            }
        }
        
        public static string EVENTID_1582 {
            get {
                return ResourceManager.GetString("EVENTID_1582", resourceCulture);
            }
        }
        
        public static string EVENTID_1583 {
            get {
                return ResourceManager.GetString("EVENTID_1583", resourceCulture);
            }
        }
        
        public static string EVENTID_1584 {
            get {
                return ResourceManager.GetString("EVENTID_1584", resourceCulture);
            }
        }
        
        public static string EVENTID_1585 {
            get {
                return ResourceManager.GetString("EVENTID_1585", resourceCulture);
            }
        }
        
        public static string EVENTID_1586 {
            get {
                return ResourceManager.GetString("EVENTID_1586", resourceCulture);
            }
        }
        
        public static string EVENTID_1587 {
            get {
                return ResourceManager.GetString("EVENTID_1587", resourceCulture);
            }
        }
        
        public static string EVENTID_1588 {
            get {
                return ResourceManager.GetString("EVENTID_1588", resourceCulture);
            }
        }
        
        public static string EVENTID_1589 {
            get {
                return ResourceManager.GetString("EVENTID_1589", resourceCulture);
            }
        }
        
        public static string EVENTID_1590 {
            get {
                return ResourceManager.GetString("EVENTID_1590", resourceCulture);
            }
        }
        
        public static string EVENTID_1591 {
            get {
                return ResourceManager.GetString("EVENTID_1591", resourceCulture);
            }
        }
        
        public static string EVENTID_1592 {
            get {
                return ResourceManager.GetString("EVENTID_1592", resourceCulture);
            }
        }
        
        public static string EVENTID_4000 {
            get {
                return ResourceManager.GetString("EVENTID_4000", resourceCulture);
            }
        }
        
        public static string EVENTID_4001 {
            get {
                return ResourceManager.GetString("EVENTID_4001", resourceCulture);
            }
        }
        
        public static string EVENTID_4300 {
            get {
                return ResourceManager.GetString("EVENTID_4300", resourceCulture);
            }
        }
        
        public static string EVENTID_4301 {
            get {
                return ResourceManager.GetString("EVENTID_4301", resourceCulture);
            }
        }
        
        public static string EVENTID_4302 {
            get {
                return ResourceManager.GetString("EVENTID_4302", resourceCulture);
            }
        }
        
        public static string EVENTID_4303 {
            get {
                return ResourceManager.GetString("EVENTID_4303", resourceCulture);
            }
        }
        
        public static string EVENTID_4304 {
            get {
                return ResourceManager.GetString("EVENTID_4304", resourceCulture);
            }
        }
        
        public static string EVENTID_4305 {
            get {
                return ResourceManager.GetString("EVENTID_4305", resourceCulture);
            }
        }
        
        public static string EVENTID_4306 {
            get {
                return ResourceManager.GetString("EVENTID_4306", resourceCulture);
            }
        }
        
        public static string EVENTID_4307 {
            get {
                return ResourceManager.GetString("EVENTID_4307", resourceCulture);
            }
        }
        
        public static string EVENTID_4308 {
            get {
                return ResourceManager.GetString("EVENTID_4308", resourceCulture);
            }
        }
        
        public static string EVENTID_4309 {
            get {
                return ResourceManager.GetString("EVENTID_4309", resourceCulture);
            }
        }
        
        public static string EVENTID_4310 {
            get {
                return ResourceManager.GetString("EVENTID_4310", resourceCulture);
            }
        }
        
        public static string EVENTID_4311 {
            get {
                return ResourceManager.GetString("EVENTID_4311", resourceCulture);
            }
        }
        
        public static string EVENTID_4312 {
            get {
                return ResourceManager.GetString("EVENTID_4312", resourceCulture);
            }
        }
        
        public static string EVENTID_4313 {
            get {
                return ResourceManager.GetString("EVENTID_4313", resourceCulture);
            }
        }
        
        public static string EVENTID_4314 {
            get {
                return ResourceManager.GetString("EVENTID_4314", resourceCulture);
            }
        }
        
        public static string EVENTID_4315 {
            get {
                return ResourceManager.GetString("EVENTID_4315", resourceCulture);
            }
        }
        
        public static string EVENTID_4316 {
            get {
                return ResourceManager.GetString("EVENTID_4316", resourceCulture);
            }
        }
        
        public static string EVENTID_4317 {
            get {
                return ResourceManager.GetString("EVENTID_4317", resourceCulture);
            }
        }
        
        public static string EVENTID_4318 {
            get {
                return ResourceManager.GetString("EVENTID_4318", resourceCulture);
            }
        }
        
        public static string EVENTID_4319 {
            get {
                return ResourceManager.GetString("EVENTID_4319", resourceCulture);
            }
        }
        
        public static string EVENTID_4320 {
            get {
                return ResourceManager.GetString("EVENTID_4320", resourceCulture);
            }
        }
        
        public static string EVENTID_4322 {
            get {
                return ResourceManager.GetString("EVENTID_4322", resourceCulture);
            }
        }
        
        public static string EVENTID_4323 {
            get {
                return ResourceManager.GetString("EVENTID_4323", resourceCulture);
            }
        }
        
        public static string EVENTID_4324 {
            get {
                return ResourceManager.GetString("EVENTID_4324", resourceCulture);
            }
        }
        
        public static string EVENTID_4325 {
            get {
                return ResourceManager.GetString("EVENTID_4325", resourceCulture);
            }
        }
        
        public static string EVENTID_4326 {
            get {
                return ResourceManager.GetString("EVENTID_4326", resourceCulture);
            }
        }
        
        public static string EVENTID_4327 {
            get {
                return ResourceManager.GetString("EVENTID_4327", resourceCulture);
            }
        }
        
        public static string EVENTID_4328 {
            get {
                return ResourceManager.GetString("EVENTID_4328", resourceCulture);
            }
        }
        
        public static string EVENTID_4329 {
            get {
                return ResourceManager.GetString("EVENTID_4329", resourceCulture);
            }
        }
        
        public static string EVENTID_4330 {
            get {
                return ResourceManager.GetString("EVENTID_4330", resourceCulture);
            }
        }
        
        public static string EVENTID_4331 {
            get {
                return ResourceManager.GetString("EVENTID_4331", resourceCulture);
            }
        }
        
        public static string EVENTID_4332 {
            get {
                return ResourceManager.GetString("EVENTID_4332", resourceCulture);
            }
        }
        
        public static string EVENTID_4333 {
            get {
                return ResourceManager.GetString("EVENTID_4333", resourceCulture);
            }
        }
        
        public static string EVENTID_4334 {
            get {
                return ResourceManager.GetString("EVENTID_4334", resourceCulture);
            }
        }
        
        public static string EVENTID_4335 {
            get {
                return ResourceManager.GetString("EVENTID_4335", resourceCulture);
            }
        }
        
        public static string EVENTID_4336 {
            get {
                return ResourceManager.GetString("EVENTID_4336", resourceCulture);
            }
        }
        
        public static string EVENTID_4337 {
            get {
                return ResourceManager.GetString("EVENTID_4337", resourceCulture);
            }
        }
        
        public static string EVENTID_4800 {
            get {
                return ResourceManager.GetString("EVENTID_4800", resourceCulture);
            }
        }
        
        public static string EVENTID_4801 {
            get {
                return ResourceManager.GetString("EVENTID_4801", resourceCulture);
            }
        }
        
        public static string EVENTID_4802 {
            get {
                return ResourceManager.GetString("EVENTID_4802", resourceCulture);
            }
        }
        
        public static string EVENTID_4803 {
            get {
                return ResourceManager.GetString("EVENTID_4803", resourceCulture);
            }
        }
        
        public static string EVENTID_4804 {
            get {
                return ResourceManager.GetString("EVENTID_4804", resourceCulture);
            }
        }
        
        public static string EVENTID_4805 {
            get {
                return ResourceManager.GetString("EVENTID_4805", resourceCulture);
            }
        }
        
        public static string EVENTID_4806 {
            get {
                return ResourceManager.GetString("EVENTID_4806", resourceCulture);
            }
        }
        
        public static string EVENTID_4807 {
            get {
                return ResourceManager.GetString("EVENTID_4807", resourceCulture);
            }
        }
        
        public static string EVENTID_4808 {
            get {
                return ResourceManager.GetString("EVENTID_4808", resourceCulture);
            }
        }
        
        public static string EVENTID_4809 {
            get {
                return ResourceManager.GetString("EVENTID_4809", resourceCulture);
            }
        }
        
        public static string EVENTID_4810 {
            get {
                return ResourceManager.GetString("EVENTID_4810", resourceCulture);
            }
        }
        
        public static string EVENTID_5000 {
            get {
                return ResourceManager.GetString("EVENTID_5000", resourceCulture);
            }
        }
        
        public static string EVENTID_5001 {
            get {
                return ResourceManager.GetString("EVENTID_5001", resourceCulture);
            }
        }
        
        public static string EVENTID_5002 {
            get {
                return ResourceManager.GetString("EVENTID_5002", resourceCulture);
            }
        }
        
        public static string EVENTID_5003 {
            get {
                return ResourceManager.GetString("EVENTID_5003", resourceCulture);
            }
        }
        
        public static string EVENTID_5004 {
            get {
                return ResourceManager.GetString("EVENTID_5004", resourceCulture);
            }
        }
        
        public static string EVENTID_5005 {
            get {
                return ResourceManager.GetString("EVENTID_5005", resourceCulture);
            }
        }
        
        public static string EVENTID_5006 {
            get {
                return ResourceManager.GetString("EVENTID_5006", resourceCulture);
            }
        }
        
        public static string EVENTID_5007 {
            get {
                return ResourceManager.GetString("EVENTID_5007", resourceCulture);
            }
        }
        
        public static string EVENTID_5008 {
            get {
                return ResourceManager.GetString("EVENTID_5008", resourceCulture);
            }
        }
        
        public static string EVENTID_5009 {
            get {
                return ResourceManager.GetString("EVENTID_5009", resourceCulture);
            }
        }
        
        public static string EVENTID_5010 {
            get {
                return ResourceManager.GetString("EVENTID_5010", resourceCulture);
            }
        }
        
        public static string EVENTID_5011 {
            get {
                return ResourceManager.GetString("EVENTID_5011", resourceCulture);
            }
        }
        
        public static string EVENTID_5012 {
            get {
                return ResourceManager.GetString("EVENTID_5012", resourceCulture);
            }
        }
        
        public static string EVENTID_5013 {
            get {
                return ResourceManager.GetString("EVENTID_5013", resourceCulture);
            }
        }
        
        public static string EVENTID_5014 {
            get {
                return ResourceManager.GetString("EVENTID_5014", resourceCulture);
            }
        }
        
        public static string EVENTID_5015 {
            get {
                return ResourceManager.GetString("EVENTID_5015", resourceCulture);
            }
        }
        
        public static string EVENTID_5016 {
            get {
                return ResourceManager.GetString("EVENTID_5016", resourceCulture);
            }
        }
        
        public static string EVENTID_5017 {
            get {
                return ResourceManager.GetString("EVENTID_5017", resourceCulture);
            }
        }
        
        public static string EVENTID_5018 {
            get {
                return ResourceManager.GetString("EVENTID_5018", resourceCulture);
            }
        }
        
        public static string EVENTID_5019 {
            get {
                return ResourceManager.GetString("EVENTID_5019", resourceCulture);
            }
        }
        
        public static string EVENTID_5020 {
            get {
                return ResourceManager.GetString("EVENTID_5020", resourceCulture);
            }
        }
        
        public static string EVENTID_5021 {
            get {
                return ResourceManager.GetString("EVENTID_5021", resourceCulture);
            }
        }
        
        public static string EVENTID_5022 {
            get {
                return ResourceManager.GetString("EVENTID_5022", resourceCulture);
            }
        }
        
        public static string EVENTID_5023 {
            get {
                return ResourceManager.GetString("EVENTID_5023", resourceCulture);
            }
        }
        
        public static string EVENTID_5024 {
            get {
                return ResourceManager.GetString("EVENTID_5024", resourceCulture);
            }
        }
        
        public static string EVENTID_5025 {
            get {
                return ResourceManager.GetString("EVENTID_5025", resourceCulture);
            }
        }
        
        public static string EVENTID_5026 {
            get {
                return ResourceManager.GetString("EVENTID_5026", resourceCulture);
            }
        }
        
        public static string EVENTID_5027 {
            get {
                return ResourceManager.GetString("EVENTID_5027", resourceCulture);
            }
        }
        
        public static string EVENTID_5028 {
            get {
                return ResourceManager.GetString("EVENTID_5028", resourceCulture);
            }
        }
        
        public static string EVENTID_5029 {
            get {
                return ResourceManager.GetString("EVENTID_5029", resourceCulture);
            }
        }
        
        public static string EVENTID_5030 {
            get {
                return ResourceManager.GetString("EVENTID_5030", resourceCulture);
            }
        }
        
        public static string EVENTID_5031 {
            get {
                return ResourceManager.GetString("EVENTID_5031", resourceCulture);
            }
        }
        
        public static string EVENTID_5032 {
            get {
                return ResourceManager.GetString("EVENTID_5032", resourceCulture);
            }
        }
        
        public static string EVENTID_5033 {
            get {
                return ResourceManager.GetString("EVENTID_5033", resourceCulture);
            }
        }
        
        public static string EVENTID_5034 {
            get {
                return ResourceManager.GetString("EVENTID_5034", resourceCulture);
            }
        }
        
        public static string EVENTID_5035 {
            get {
                return ResourceManager.GetString("EVENTID_5035", resourceCulture);
            }
        }
        
        public static string EVENTID_5036 {
            get {
                return ResourceManager.GetString("EVENTID_5036", resourceCulture);
            }
        }
        
        public static string EVENTID_5037 {
            get {
                return ResourceManager.GetString("EVENTID_5037", resourceCulture);
            }
        }
        
        public static string EVENTID_5038 {
            get {
                return ResourceManager.GetString("EVENTID_5038", resourceCulture);
            }
        }
        
        public static string EVENTID_5039 {
            get {
                return ResourceManager.GetString("EVENTID_5039", resourceCulture);
            }
        }
        
        public static string EVENTID_5040 {
            get {
                return ResourceManager.GetString("EVENTID_5040", resourceCulture);
            }
        }
        
        public static string EVENTID_5041 {
            get {
                return ResourceManager.GetString("EVENTID_5041", resourceCulture);
            }
        }
        
        public static string EVENTID_5042 {
            get {
                return ResourceManager.GetString("EVENTID_5042", resourceCulture);
            }
        }
        
        public static string EVENTID_5043 {
            get {
                return ResourceManager.GetString("EVENTID_5043", resourceCulture);
            }
        }
        
        public static string EVENTID_5044 {
            get {
                return ResourceManager.GetString("EVENTID_5044", resourceCulture);
            }
        }
        
        public static string EVENTID_5045 {
            get {
                return ResourceManager.GetString("EVENTID_5045", resourceCulture);
            }
        }
        
        public static string EVENTID_5046 {
            get {
                return ResourceManager.GetString("EVENTID_5046", resourceCulture);
            }
        }
        
        public static string EVENTID_5047 {
            get {
                return ResourceManager.GetString("EVENTID_5047", resourceCulture);
            }
        }
        
        public static string EVENTID_5048 {
            get {
                return ResourceManager.GetString("EVENTID_5048", resourceCulture);
            }
        }
        
        public static string EVENTID_5049 {
            get {
                return ResourceManager.GetString("EVENTID_5049", resourceCulture);
            }
        }
        
        public static string EVENTID_5050 {
            get {
                return ResourceManager.GetString("EVENTID_5050", resourceCulture);
            }
        }
        
        public static string EVENTID_5051 {
            get {
                return ResourceManager.GetString("EVENTID_5051", resourceCulture);
            }
        }
        
        public static string EVENTID_5052 {
            get {
                return ResourceManager.GetString("EVENTID_5052", resourceCulture);
            }
        }
        
        public static string EVENTID_5053 {
            get {
                return ResourceManager.GetString("EVENTID_5053", resourceCulture);
            }
        }
        
        public static string EVENTID_5054 {
            get {
                return ResourceManager.GetString("EVENTID_5054", resourceCulture);
            }
        }
        
        public static string EVENTID_5055 {
            get {
                return ResourceManager.GetString("EVENTID_5055", resourceCulture);
            }
        }
        
        public static string EVENTID_5056 {
            get {
                return ResourceManager.GetString("EVENTID_5056", resourceCulture);
            }
        }
        
        public static string EVENTID_5057 {
            get {
                return ResourceManager.GetString("EVENTID_5057", resourceCulture);
            }
        }
        
        public static string EVENTID_5058 {
            get {
                return ResourceManager.GetString("EVENTID_5058", resourceCulture);
            }
        }
        
        public static string EVENTID_5059 {
            get {
                return ResourceManager.GetString("EVENTID_5059", resourceCulture);
            }
        }
        
        public static string EVENTID_5060 {
            get {
                return ResourceManager.GetString("EVENTID_5060", resourceCulture);
            }
        }
        
        public static string EVENTID_5061 {
            get {
                return ResourceManager.GetString("EVENTID_5061", resourceCulture);
            }
        }
        
        public static string EVENTID_5062 {
            get {
                return ResourceManager.GetString("EVENTID_5062", resourceCulture);
            }
        }
        
        public static string EVENTID_5063 {
            get {
                return ResourceManager.GetString("EVENTID_5063", resourceCulture);
            }
        }
        
        public static string EVENTID_5064 {
            get {
                return ResourceManager.GetString("EVENTID_5064", resourceCulture);
            }
        }
        
        public static string EVENTID_5065 {
            get {
                return ResourceManager.GetString("EVENTID_5065", resourceCulture);
            }
        }
        
        public static string EVENTID_5066 {
            get {
                return ResourceManager.GetString("EVENTID_5066", resourceCulture);
            }
        }
        
        public static string EVENTID_5067 {
            get {
                return ResourceManager.GetString("EVENTID_5067", resourceCulture);
            }
        }
        
        public static string EVENTID_5068 {
            get {
                return ResourceManager.GetString("EVENTID_5068", resourceCulture);
            }
        }
        
        public static string EVENTID_5069 {
            get {
                return ResourceManager.GetString("EVENTID_5069", resourceCulture);
            }
        }
        
        public static string EVENTID_5070 {
            get {
                return ResourceManager.GetString("EVENTID_5070", resourceCulture);
            }
        }
        
        public static string EVENTID_5071 {
            get {
                return ResourceManager.GetString("EVENTID_5071", resourceCulture);
            }
        }
        
        public static string EVENTID_5072 {
            get {
                return ResourceManager.GetString("EVENTID_5072", resourceCulture);
            }
        }
        
        public static string EVENTID_5073 {
            get {
                return ResourceManager.GetString("EVENTID_5073", resourceCulture);
            }
        }
        
        public static string EVENTID_5074 {
            get {
                return ResourceManager.GetString("EVENTID_5074", resourceCulture);
            }
        }
        
        public static string EVENTID_5075 {
            get {
                return ResourceManager.GetString("EVENTID_5075", resourceCulture);
            }
        }
        
        public static string EVENTID_5076 {
            get {
                return ResourceManager.GetString("EVENTID_5076", resourceCulture);
            }
        }
        
        public static string EVENTID_5077 {
            get {
                return ResourceManager.GetString("EVENTID_5077", resourceCulture);
            }
        }
        
        public static string EVENTID_5078 {
            get {
                return ResourceManager.GetString("EVENTID_5078", resourceCulture);
            }
        }
        
        public static string EVENTID_5079 {
            get {
                return ResourceManager.GetString("EVENTID_5079", resourceCulture);
            }
        }
        
        public static string EVENTID_5080 {
            get {
                return ResourceManager.GetString("EVENTID_5080", resourceCulture);
            }
        }
        
        public static string EVENTID_5081 {
            get {
                return ResourceManager.GetString("EVENTID_5081", resourceCulture);
            }
        }
        
        public static string EVENTID_5082 {
            get {
                return ResourceManager.GetString("EVENTID_5082", resourceCulture);
            }
        }
        
        public static string EVENTID_5083 {
            get {
                return ResourceManager.GetString("EVENTID_5083", resourceCulture);
            }
        }
        
        public static string EVENTID_5084 {
            get {
                return ResourceManager.GetString("EVENTID_5084", resourceCulture);
            }
        }
        
        public static string EVENTID_5085 {
            get {
                return ResourceManager.GetString("EVENTID_5085", resourceCulture);
            }
        }
        
        public static string EVENTID_5086 {
            get {
                return ResourceManager.GetString("EVENTID_5086", resourceCulture);
            }
        }
        
        public static string EVENTID_5087 {
            get {
                return ResourceManager.GetString("EVENTID_5087", resourceCulture);
            }
        }
        
        public static string EVENTID_5088 {
            get {
                return ResourceManager.GetString("EVENTID_5088", resourceCulture);
            }
        }
        
        public static string EVENTID_5089 {
            get {
                return ResourceManager.GetString("EVENTID_5089", resourceCulture);
            }
        }
        
        public static string EVENTID_5090 {
            get {
                return ResourceManager.GetString("EVENTID_5090", resourceCulture);
            }
        }
        
        public static string EVENTID_5091 {
            get {
                return ResourceManager.GetString("EVENTID_5091", resourceCulture);
            }
        }
        
        public static string EVENTID_5092 {
            get {
                return ResourceManager.GetString("EVENTID_5092", resourceCulture);
            }
        }
        
        public static string EVENTID_5093 {
            get {
                return ResourceManager.GetString("EVENTID_5093", resourceCulture);
            }
        }
        
        public static string EVENTID_5094 {
            get {
                return ResourceManager.GetString("EVENTID_5094", resourceCulture);
            }
        }
        
        public static string EVENTID_5095 {
            get {
                return ResourceManager.GetString("EVENTID_5095", resourceCulture);
            }
        }
        
        public static string EVENTID_5096 {
            get {
                return ResourceManager.GetString("EVENTID_5096", resourceCulture);
            }
        }
        
        public static string EVENTID_5097 {
            get {
                return ResourceManager.GetString("EVENTID_5097", resourceCulture);
            }
        }
        
        public static string EVENTID_5098 {
            get {
                return ResourceManager.GetString("EVENTID_5098", resourceCulture);
            }
        }
        
        public static string EVENTID_5099 {
            get {
                return ResourceManager.GetString("EVENTID_5099", resourceCulture);
            }
        }
        
        public static string EVENTID_5100 {
            get {
                return ResourceManager.GetString("EVENTID_5100", resourceCulture);
            }
        }
        
        public static string EVENTID_5101 {
            get {
                return ResourceManager.GetString("EVENTID_5101", resourceCulture);
            }
        }
        
        public static string EVENTID_5102 {
            get {
                return ResourceManager.GetString("EVENTID_5102", resourceCulture);
            }
        }
        
        public static string EVENTID_5103 {
            get {
                return ResourceManager.GetString("EVENTID_5103", resourceCulture);
            }
        }
        
        public static string EVENTID_5104 {
            get {
                return ResourceManager.GetString("EVENTID_5104", resourceCulture);
            }
        }
        
        public static string EVENTID_5105 {
            get {
                return ResourceManager.GetString("EVENTID_5105", resourceCulture);
            }
        }
        
        public static string EVENTID_5106 {
            get {
                return ResourceManager.GetString("EVENTID_5106", resourceCulture);
            }
        }
        
        public static string EVENTID_5107 {
            get {
                return ResourceManager.GetString("EVENTID_5107", resourceCulture);
            }
        }
        
        public static string EVENTID_5500 {
            get {
                return ResourceManager.GetString("EVENTID_5500", resourceCulture);
            }
        }
        
        public static string EVENTID_5501 {
            get {
                return ResourceManager.GetString("EVENTID_5501", resourceCulture);
            }
        }
        
        public static string EVENTID_5502 {
            get {
                return ResourceManager.GetString("EVENTID_5502", resourceCulture);
            }
        }
        
        public static string EVENTID_5503 {
            get {
                return ResourceManager.GetString("EVENTID_5503", resourceCulture);
            }
        }
        
        public static string EVENTID_5504 {
            get {
                return ResourceManager.GetString("EVENTID_5504", resourceCulture);
            }
        }
        
        public static string EVENTID_5505 {
            get {
                return ResourceManager.GetString("EVENTID_5505", resourceCulture);
            }
        }
        
        public static string EVENTID_5506 {
            get {
                return ResourceManager.GetString("EVENTID_5506", resourceCulture);
            }
        }
        
        public static string EVENTID_5507 {
            get {
                return ResourceManager.GetString("EVENTID_5507", resourceCulture);
            }
        }
        
        public static string EVENTID_5508 {
            get {
                return ResourceManager.GetString("EVENTID_5508", resourceCulture);
            }
        }
        
        public static string EVENTID_5509 {
            get {
                return ResourceManager.GetString("EVENTID_5509", resourceCulture);
            }
        }
        
        public static string EVENTID_5510 {
            get {
                return ResourceManager.GetString("EVENTID_5510", resourceCulture);
            }
        }
        
        public static string EVENTID_5511 {
            get {
                return ResourceManager.GetString("EVENTID_5511", resourceCulture);
            }
        }
        
        public static string EVENTID_5512 {
            get {
                return ResourceManager.GetString("EVENTID_5512", resourceCulture);
            }
        }
        
        public static string EVENTID_5513 {
            get {
                return ResourceManager.GetString("EVENTID_5513", resourceCulture);
            }
        }
        
        public static string EVENTID_5514 {
            get {
                return ResourceManager.GetString("EVENTID_5514", resourceCulture);
            }
        }
        
        public static string EVENTID_5515 {
            get {
                return ResourceManager.GetString("EVENTID_5515", resourceCulture);
            }
        }
        
        public static string EVENTID_5516 {
            get {
                return ResourceManager.GetString("EVENTID_5516", resourceCulture);
            }
        }
        
        public static string EVENTID_5517 {
            get {
                return ResourceManager.GetString("EVENTID_5517", resourceCulture);
            }
        }
        
        public static string EVENTID_5518 {
            get {
                return ResourceManager.GetString("EVENTID_5518", resourceCulture);
            }
        }
        
        public static string EVENTID_5519 {
            get {
                return ResourceManager.GetString("EVENTID_5519", resourceCulture);
            }
        }
        
        public static string EVENTID_5520 {
            get {
                return ResourceManager.GetString("EVENTID_5520", resourceCulture);
            }
        }
        
        public static string EVENTID_5521 {
            get {
                return ResourceManager.GetString("EVENTID_5521", resourceCulture);
            }
        }
        
        public static string EVENTID_5522 {
            get {
                return ResourceManager.GetString("EVENTID_5522", resourceCulture);
            }
        }
        
        public static string EVENTID_5523 {
            get {
                return ResourceManager.GetString("EVENTID_5523", resourceCulture);
            }
        }
        
        public static string EVENTID_5524 {
            get {
                return ResourceManager.GetString("EVENTID_5524", resourceCulture);
            }
        }
        
        public static string EVENTID_5525 {
            get {
                return ResourceManager.GetString("EVENTID_5525", resourceCulture);
            }
        }
        
        public static string EVENTID_5526 {
            get {
                return ResourceManager.GetString("EVENTID_5526", resourceCulture);
            }
        }
        
        public static string EVENTID_5527 {
            get {
                return ResourceManager.GetString("EVENTID_5527", resourceCulture);
            }
        }
        
        public static string EVENTID_5528 {
            get {
                return ResourceManager.GetString("EVENTID_5528", resourceCulture);
            }
        }
        
        public static string EVENTID_5529 {
            get {
                return ResourceManager.GetString("EVENTID_5529", resourceCulture);
            }
        }
        
        public static string EVENTID_5530 {
            get {
                return ResourceManager.GetString("EVENTID_5530", resourceCulture);
            }
        }
        
        public static string EVENTID_5531 {
            get {
                return ResourceManager.GetString("EVENTID_5531", resourceCulture);
            }
        }
        
        public static string EVENTID_5532 {
            get {
                return ResourceManager.GetString("EVENTID_5532", resourceCulture);
            }
        }
        
        public static string EVENTID_5533 {
            get {
                return ResourceManager.GetString("EVENTID_5533", resourceCulture);
            }
        }
        
        public static string EVENTID_5534 {
            get {
                return ResourceManager.GetString("EVENTID_5534", resourceCulture);
            }
        }
        
        public static string EVENTID_5536 {
            get {
                return ResourceManager.GetString("EVENTID_5536", resourceCulture);
            }
        }
        
        public static string EVENTID_5537 {
            get {
                return ResourceManager.GetString("EVENTID_5537", resourceCulture);
            }
        }
        
        public static string EVENTID_6000 {
            get {
                return ResourceManager.GetString("EVENTID_6000", resourceCulture);
            }
        }
        
        public static string EVENTID_6300 {
            get {
                return ResourceManager.GetString("EVENTID_6300", resourceCulture);
            }
        }
        
        public static string EVENTID_6301 {
            get {
                return ResourceManager.GetString("EVENTID_6301", resourceCulture);
            }
        }
        
        public static string EVENTID_6302 {
            get {
                return ResourceManager.GetString("EVENTID_6302", resourceCulture);
            }
        }
        
        public static string EVENTID_6303 {
            get {
                return ResourceManager.GetString("EVENTID_6303", resourceCulture);
            }
        }
        
        public static string EVENTID_6304 {
            get {
                return ResourceManager.GetString("EVENTID_6304", resourceCulture);
            }
        }
        
        public static string EVENTID_6305 {
            get {
                return ResourceManager.GetString("EVENTID_6305", resourceCulture);
            }
        }
        
        public static string EVENTID_6800 {
            get {
                return ResourceManager.GetString("EVENTID_6800", resourceCulture);
            }
        }
        
        public static string EVENTID_7000 {
            get {
                return ResourceManager.GetString("EVENTID_7000", resourceCulture);
            }
        }
        
        public static string EVENTID_7500 {
            get {
                return ResourceManager.GetString("EVENTID_7500", resourceCulture);
            }
        }
        
        public static string EVENTID_8000 {
            get {
                return ResourceManager.GetString("EVENTID_8000", resourceCulture);
            }
        }
        
        public static string EVENTID_8300 {
            get {
                return ResourceManager.GetString("EVENTID_8300", resourceCulture);
            }
        }
        
        public static string EVENTID_8301 {
            get {
                return ResourceManager.GetString("EVENTID_8301", resourceCulture);
            }
        }
        
        public static string EVENTID_8302 {
            get {
                return ResourceManager.GetString("EVENTID_8302", resourceCulture);
            }
        }
        
        public static string EVENTID_8303 {
            get {
                return ResourceManager.GetString("EVENTID_8303", resourceCulture);
            }
        }
        
        public static string EVENTID_8304 {
            get {
                return ResourceManager.GetString("EVENTID_8304", resourceCulture);
            }
        }
        
        public static string EVENTID_8305 {
            get {
                return ResourceManager.GetString("EVENTID_8305", resourceCulture);
            }
        }
        
        public static string EVENTID_8306 {
            get {
                return ResourceManager.GetString("EVENTID_8306", resourceCulture);
            }
        }
        
        public static string EVENTID_8307 {
            get {
                return ResourceManager.GetString("EVENTID_8307", resourceCulture);
            }
        }
        
        public static string EVENTID_8308 {
            get {
                return ResourceManager.GetString("EVENTID_8308", resourceCulture);
            }
        }
        
        public static string EVENTID_8309 {
            get {
                return ResourceManager.GetString("EVENTID_8309", resourceCulture);
            }
        }
        
        public static string EVENTID_8310 {
            get {
                return ResourceManager.GetString("EVENTID_8310", resourceCulture);
            }
        }
        
        public static string EVENTID_8311 {
            get {
                return ResourceManager.GetString("EVENTID_8311", resourceCulture);
            }
        }
        
        public static string EVENTID_8312 {
            get {
                return ResourceManager.GetString("EVENTID_8312", resourceCulture);
            }
        }
        
        public static string EVENTID_8313 {
            get {
                return ResourceManager.GetString("EVENTID_8313", resourceCulture);
            }
        }
        
        public static string EVENTID_8314 {
            get {
                return ResourceManager.GetString("EVENTID_8314", resourceCulture);
            }
        }
        
        public static string EVENTID_8315 {
            get {
                return ResourceManager.GetString("EVENTID_8315", resourceCulture);
            }
        }
        
        public static string EVENTID_8316 {
            get {
                return ResourceManager.GetString("EVENTID_8316", resourceCulture);
            }
        }
        
        public static string EVENTID_8800 {
            get {
                return ResourceManager.GetString("EVENTID_8800", resourceCulture);
            }
        }
        
        public static string EVENTID_8801 {
            get {
                return ResourceManager.GetString("EVENTID_8801", resourceCulture);
            }
        }
        
        public static string EVENTID_8802 {
            get {
                return ResourceManager.GetString("EVENTID_8802", resourceCulture);
            }
        }
        
        public static string EVENTID_9000 {
            get {
                return ResourceManager.GetString("EVENTID_9000", resourceCulture);
            }
        }
        
        public static string EVENTID_9001 {
            get {
                return ResourceManager.GetString("EVENTID_9001", resourceCulture);
            }
        }
        
        public static string EVENTID_9002 {
            get {
                return ResourceManager.GetString("EVENTID_9002", resourceCulture);
            }
        }
        
        public static string EVENTID_9498 {
            get {
                return ResourceManager.GetString("EVENTID_9498", resourceCulture);
            }
        }
        
        public static string EVENTID_9499 {
            get {
                return ResourceManager.GetString("EVENTID_9499", resourceCulture);
            }
        }
        
        public static string EVENTID_9500 {
            get {
                return ResourceManager.GetString("EVENTID_9500", resourceCulture);
            }
        }
        
        public static string ERR_COMPUTERACCOUNT_NOTFOUND {
            get {
                return ResourceManager.GetString("ERR_COMPUTERACCOUNT_NOTFOUND", resourceCulture);
            }
        }
        
        public static string InvalidArg_AttributeName_NotFound {
            get {
                return ResourceManager.GetString("InvalidArg_AttributeName_NotFound", resourceCulture);
            }
        }
        
        public static string InvalidArg_AttributeName_Null {
            get {
                return ResourceManager.GetString("InvalidArg_AttributeName_Null", resourceCulture);
            }
        }
        
        public static string InvalidArg_NoNodeFromQuery {
            get {
                return ResourceManager.GetString("InvalidArg_NoNodeFromQuery", resourceCulture);
            }
        }
        
        public static string InvalidArg_NodeWithNoAttr {
            get {
                return ResourceManager.GetString("InvalidArg_NodeWithNoAttr", resourceCulture);
            }
        }
        
        public static string NullArg_AddDeclaration_Doc {
            get {
                return ResourceManager.GetString("NullArg_AddDeclaration_Doc", resourceCulture);
            }
        }
        
        public static string NullArg_AddProcessingInstr_Doc {
            get {
                return ResourceManager.GetString("NullArg_AddProcessingInstr_Doc", resourceCulture);
            }
        }
        
        public static string NullArg_AppendNode_Doc {
            get {
                return ResourceManager.GetString("NullArg_AppendNode_Doc", resourceCulture);
            }
        }
        
        public static string NullArg_AppendNode_NewNode {
            get {
                return ResourceManager.GetString("NullArg_AppendNode_NewNode", resourceCulture);
            }
        }
        
        public static string NullArg_AppendNode_ParentNode {
            get {
                return ResourceManager.GetString("NullArg_AppendNode_ParentNode", resourceCulture);
            }
        }
        
        public static string NullArg_CopyNode_SrcNode {
            get {
                return ResourceManager.GetString("NullArg_CopyNode_SrcNode", resourceCulture);
            }
        }
        
        public static string NullArg_CopyNodes_SrcDoc {
            get {
                return ResourceManager.GetString("NullArg_CopyNodes_SrcDoc", resourceCulture);
            }
        }
        
        public static string NullArg_CopyNodes_TgtDoc {
            get {
                return ResourceManager.GetString("NullArg_CopyNodes_TgtDoc", resourceCulture);
            }
        }
        
        public static string NullArg_CreateNode_Doc {
            get {
                return ResourceManager.GetString("NullArg_CreateNode_Doc", resourceCulture);
            }
        }
        
        public static string NullArg_CreateNode_NodeName {
            get {
                return ResourceManager.GetString("NullArg_CreateNode_NodeName", resourceCulture);
            }
        }
        
        public static string NullArg_CreateNode_ParentNode {
            get {
                return ResourceManager.GetString("NullArg_CreateNode_ParentNode", resourceCulture);
            }
        }
        
        public static string NullArg_CreateUnappendedNode_Doc {
            get {
                return ResourceManager.GetString("NullArg_CreateUnappendedNode_Doc", resourceCulture);
            }
        }
        
        public static string NullArg_CreateUnappendedNode_NodeName {
            get {
                return ResourceManager.GetString("NullArg_CreateUnappendedNode_NodeName", resourceCulture);
            }
        }
        
        public static string NullArg_DoesNodeExist_Doc {
            get {
                return ResourceManager.GetString("NullArg_DoesNodeExist_Doc", resourceCulture);
            }
        }
        
        public static string NullArg_DoesNodeExist_Query {
            get {
                return ResourceManager.GetString("NullArg_DoesNodeExist_Query", resourceCulture);
            }
        }
        
        public static string NullArg_DoesNodeExist_SrcNode {
            get {
                return ResourceManager.GetString("NullArg_DoesNodeExist_SrcNode", resourceCulture);
            }
        }
        
        public static string NullArg_GetNodeAttribute_Doc {
            get {
                return ResourceManager.GetString("NullArg_GetNodeAttribute_Doc", resourceCulture);
            }
        }
        
        public static string NullArg_GetNodeAttribute_Query {
            get {
                return ResourceManager.GetString("NullArg_GetNodeAttribute_Query", resourceCulture);
            }
        }
        
        public static string NullArg_GetNodeAttribute_SrcNode {
            get {
                return ResourceManager.GetString("NullArg_GetNodeAttribute_SrcNode", resourceCulture);
            }
        }
        
        public static string NullArg_GetNodeAttributes_Doc {
            get {
                return ResourceManager.GetString("NullArg_GetNodeAttributes_Doc", resourceCulture);
            }
        }
        
        public static string NullArg_GetNodeAttributes_Query {
            get {
                return ResourceManager.GetString("NullArg_GetNodeAttributes_Query", resourceCulture);
            }
        }
        
        public static string NullArg_GetNodeAttributes_SrcNode {
            get {
                return ResourceManager.GetString("NullArg_GetNodeAttributes_SrcNode", resourceCulture);
            }
        }
        
        public static string NullArg_GetNodeValue_Doc {
            get {
                return ResourceManager.GetString("NullArg_GetNodeValue_Doc", resourceCulture);
            }
        }
        
        public static string NullArg_GetNodeValue_Query {
            get {
                return ResourceManager.GetString("NullArg_GetNodeValue_Query", resourceCulture);
            }
        }
        
        public static string NullArg_GetNodeValue_SrcNode {
            get {
                return ResourceManager.GetString("NullArg_GetNodeValue_SrcNode", resourceCulture);
            }
        }
        
        public static string NullArg_IsXmlDocEmpty_Doc {
            get {
                return ResourceManager.GetString("NullArg_IsXmlDocEmpty_Doc", resourceCulture);
            }
        }
        
        public static string NullArg_RemoveAllNodeUnder_Doc {
            get {
                return ResourceManager.GetString("NullArg_RemoveAllNodeUnder_Doc", resourceCulture);
            }
        }
        
        public static string NullArg_RemoveNode_Doc {
            get {
                return ResourceManager.GetString("NullArg_RemoveNode_Doc", resourceCulture);
            }
        }
        
        public static string NullArg_RemoveNode_SrcNode {
            get {
                return ResourceManager.GetString("NullArg_RemoveNode_SrcNode", resourceCulture);
            }
        }
        
        public static string NullArg_SetNodeAttribute_AttrName {
            get {
                return ResourceManager.GetString("NullArg_SetNodeAttribute_AttrName", resourceCulture);
            }
        }
        
        public static string NullArg_SetNodeAttribute_AttrValue {
            get {
                return ResourceManager.GetString("NullArg_SetNodeAttribute_AttrValue", resourceCulture);
            }
        }
        
        public static string NullArg_SetNodeAttribute_Doc {
            get {
                return ResourceManager.GetString("NullArg_SetNodeAttribute_Doc", resourceCulture);
            }
        }
        
        public static string NullArg_SetNodeAttribute_DocAndSrcNode {
            get {
                return ResourceManager.GetString("NullArg_SetNodeAttribute_DocAndSrcNode", resourceCulture);
            }
        }
        
        public static string NullArg_SetNodeAttribute_SrcNodeNoQuery {
            get {
                return ResourceManager.GetString("NullArg_SetNodeAttribute_SrcNodeNoQuery", resourceCulture);
            }
        }
        
        public static string NullArg_SetNodeValue_Doc {
            get {
                return ResourceManager.GetString("NullArg_SetNodeValue_Doc", resourceCulture);
            }
        }
        
        public static string NullArg_SetNodeValue_Query {
            get {
                return ResourceManager.GetString("NullArg_SetNodeValue_Query", resourceCulture);
            }
        }
        
        public static string NullArg_SetNodeValue_SrcNode {
            get {
                return ResourceManager.GetString("NullArg_SetNodeValue_SrcNode", resourceCulture);
            }
        }
    }
}
