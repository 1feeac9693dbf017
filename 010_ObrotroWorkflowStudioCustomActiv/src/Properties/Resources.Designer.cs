namespace Obrotro.WorkflowStudio.CustomActivities.Designers.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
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
                    resourceMan = new global::System.Resources.ResourceManager("Obrotro.WorkflowStudio.CustomActivities.Designers.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static global::System.Drawing.Bitmap ActivityDefault32 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ActivityDefault32", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap System_Workflow_ComponentModel_Resources_Exception {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("System_Workflow_ComponentModel_Resources_Exception", resourceCulture))); }
        }

        /// <summary>Describes a data binding: {0}.{1} is the source activity and member, {2}.{3} the target.</summary>
        internal static string ActivityBindDescription {
            get { return ResourceManager.GetString("ActivityBindDescription", resourceCulture); }
        }

        internal static string ActivityBindInfoTipTitle {
            get { return ResourceManager.GetString("ActivityBindInfoTipTitle", resourceCulture); }
        }
    }
}
