namespace Obrotro.ObtaNo.Configuration.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Obrotro.ObtaNo.Configuration.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Setting: {0}.
        /// </summary>
        internal static string ConfigurationValueException_NameFormat {
            get {
                return ResourceManager.GetString("ConfigurationValueException_NameFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The server configuration could not be read..
        /// </summary>
        internal static string EsConfigurationException_DefaultMessage {
            get {
                return ResourceManager.GetString("EsConfigurationException_DefaultMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A required configuration setting is missing or empty..
        /// </summary>
        internal static string MissingConfigurationValueException_Generic {
            get {
                return ResourceManager.GetString("MissingConfigurationValueException_Generic", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Desktop.
        /// </summary>
        internal static string Device_Desktop {
            get {
                return ResourceManager.GetString("Device_Desktop", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Laptop.
        /// </summary>
        internal static string Device_Laptop {
            get {
                return ResourceManager.GetString("Device_Laptop", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Terminal Server.
        /// </summary>
        internal static string Device_TerminalServer {
            get {
                return ResourceManager.GetString("Device_TerminalServer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        internal static string Device_Unknown {
            get {
                return ResourceManager.GetString("Device_Unknown", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to XenApp.
        /// </summary>
        internal static string Device_XenApp {
            get {
                return ResourceManager.GetString("Device_XenApp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to XenDesktop.
        /// </summary>
        internal static string Device_XenDesktop {
            get {
                return ResourceManager.GetString("Device_XenDesktop", resourceCulture);
            }
        }
    }
}
