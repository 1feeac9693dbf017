namespace Obrotro.WorkflowStudio.User {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource1 {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resource1() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Obrotro.WorkflowStudio.User.Resource1", typeof(Resource1).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string DebugTraceLabel {
            get { return ResourceManager.GetString("DebugTraceLabel", resourceCulture); }
        }

        internal static string DebugTraceParameterFormat {
            get { return ResourceManager.GetString("DebugTraceParameterFormat", resourceCulture); }
        }

        internal static string ERR_CantConvertPSObjectArray {
            get { return ResourceManager.GetString("ERR_CantConvertPSObjectArray", resourceCulture); }
        }

        internal static string ERR_UnsupportedParamType {
            get { return ResourceManager.GetString("ERR_UnsupportedParamType", resourceCulture); }
        }

        internal static string ERR_WMIClassNotFound {
            get { return ResourceManager.GetString("ERR_WMIClassNotFound", resourceCulture); }
        }

        internal static string ERR_WMIReturnedNoDataLocalMachine {
            get { return ResourceManager.GetString("ERR_WMIReturnedNoDataLocalMachine", resourceCulture); }
        }

        internal static string ERR_WMIReturnedNoDataRemoteMachine {
            get { return ResourceManager.GetString("ERR_WMIReturnedNoDataRemoteMachine", resourceCulture); }
        }

        internal static string Log_StringNull {
            get { return ResourceManager.GetString("Log_StringNull", resourceCulture); }
        }

        internal static string WMI_WMIActivityBase_Name {
            get { return ResourceManager.GetString("WMI_WMIActivityBase_Name", resourceCulture); }
        }

        internal static string VALERR_Required {
            get { return ResourceManager.GetString("VALERR_Required", resourceCulture); }
        }

        internal static string VALERR_FilterNameRequired {
            get { return ResourceManager.GetString("VALERR_FilterNameRequired", resourceCulture); }
        }

        internal static string VALERR_QueryPropEmpty {
            get { return ResourceManager.GetString("VALERR_QueryPropEmpty", resourceCulture); }
        }
    }
}
