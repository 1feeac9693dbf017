namespace Obrotro.WorkflowStudio.Helpers.SchedHelper {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class EnglishOnly {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal EnglishOnly() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Obrotro.WorkflowStudio.Helpers.SchedHelper.EnglishOnly", typeof(EnglishOnly).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to %windir%\Tasks.
        /// </summary>
        internal static string ENVVAR_TASKS {
            get {
                return ResourceManager.GetString("ENVVAR_TASKS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to %TEMP%\.
        /// </summary>
        internal static string ENVVAR_TEMP {
            get {
                return ResourceManager.GetString("ENVVAR_TEMP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to .job.
        /// </summary>
        internal static string JobFile_Extension {
            get {
                return ResourceManager.GetString("JobFile_Extension", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to WFSJob_.
        /// </summary>
        internal static string JobFile_Name_Prefix {
            get {
                return ResourceManager.GetString("JobFile_Name_Prefix", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to RunScheduledJob.exe.
        /// </summary>
        internal static string RunScheduledJob_EXE {
            get {
                return ResourceManager.GetString("RunScheduledJob_EXE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to WFSJob_.
        /// </summary>
        internal static string Scheduled_Job_Name_Prefix {
            get {
                return ResourceManager.GetString("Scheduled_Job_Name_Prefix", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to WFSTask_.
        /// </summary>
        internal static string Task_TempFileName_Prefix {
            get {
                return ResourceManager.GetString("Task_TempFileName_Prefix", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Author.
        /// </summary>
        internal static string TaskXML_Author_Node {
            get {
                return ResourceManager.GetString("TaskXML_Author_Node", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        internal static string TaskXML_Date_Node {
            get {
                return ResourceManager.GetString("TaskXML_Date_Node", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to TaskDefinition.xml.
        /// </summary>
        internal static string TaskXML_Default_File_Location {
            get {
                return ResourceManager.GetString("TaskXML_Default_File_Location", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 1.0.
        /// </summary>
        internal static string TaskXML_Default_Version {
            get {
                return ResourceManager.GetString("TaskXML_Default_Version", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        internal static string TaskXML_Description_Node {
            get {
                return ResourceManager.GetString("TaskXML_Description_Node", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to RegistrationInfo.
        /// </summary>
        internal static string TaskXML_RegistrationInfo_Node {
            get {
                return ResourceManager.GetString("TaskXML_RegistrationInfo_Node", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Task.
        /// </summary>
        internal static string TaskXML_Task_Node {
            get {
                return ResourceManager.GetString("TaskXML_Task_Node", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to http://schemas.microsoft.com/windows/2004/02/mit/task.
        /// </summary>
        internal static string TaskXML_Task_SchemaLink {
            get {
                return ResourceManager.GetString("TaskXML_Task_SchemaLink", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Triggers.
        /// </summary>
        internal static string TaskXML_Triggers_Node {
            get {
                return ResourceManager.GetString("TaskXML_Triggers_Node", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Version.
        /// </summary>
        internal static string TaskXML_Version_Node {
            get {
                return ResourceManager.GetString("TaskXML_Version_Node", resourceCulture);
            }
        }
    }
}
