namespace WFSDesigner.Properties {
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WFSDesigner.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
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
        
        internal static string AssemblyReferenceError {
            get {
                return ResourceManager.GetString("AssemblyReferenceError", resourceCulture);
            }
        }
        
        internal static string BuildComplete {
            get {
                return ResourceManager.GetString("BuildComplete", resourceCulture);
            }
        }
        
        internal static string BuildSuccessfull {
            get {
                return ResourceManager.GetString("BuildSuccessfull", resourceCulture);
            }
        }
        
        internal static string BuildingWorkflow {
            get {
                return ResourceManager.GetString("BuildingWorkflow", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Computer_16x16 {
            get {
                object obj = ResourceManager.GetObject("Computer_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string CreatingNewWorkflow {
            get {
                return ResourceManager.GetString("CreatingNewWorkflow", resourceCulture);
            }
        }
        
        internal static string DirectoryCannotBeCreated {
            get {
                return ResourceManager.GetString("DirectoryCannotBeCreated", resourceCulture);
            }
        }
        
        internal static string Done {
            get {
                return ResourceManager.GetString("Done", resourceCulture);
            }
        }
        
        internal static string DuplicateMemberName {
            get {
                return ResourceManager.GetString("DuplicateMemberName", resourceCulture);
            }
        }
        
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        internal static string FolderDoesNotExist {
            get {
                return ResourceManager.GetString("FolderDoesNotExist", resourceCulture);
            }
        }
        
        internal static string FolderProblem {
            get {
                return ResourceManager.GetString("FolderProblem", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Folder_Open_16x16 {
            get {
                object obj = ResourceManager.GetObject("Folder_Open_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string GettingWorkflowRuntimeInformation {
            get {
                return ResourceManager.GetString("GettingWorkflowRuntimeInformation", resourceCulture);
            }
        }
        
        internal static string IllegalCharactersInName {
            get {
                return ResourceManager.GetString("IllegalCharactersInName", resourceCulture);
            }
        }
        
        internal static string IllegalCharactersInVariableName {
            get {
                return ResourceManager.GetString("IllegalCharactersInVariableName", resourceCulture);
            }
        }
        
        internal static string InitializingWorkflow {
            get {
                return ResourceManager.GetString("InitializingWorkflow", resourceCulture);
            }
        }
        
        internal static string LogErrorPrefix {
            get {
                return ResourceManager.GetString("LogErrorPrefix", resourceCulture);
            }
        }
        
        internal static string LogErrorWorkflowCannotResume {
            get {
                return ResourceManager.GetString("LogErrorWorkflowCannotResume", resourceCulture);
            }
        }
        
        internal static string LogWorkflowCompilerErrors {
            get {
                return ResourceManager.GetString("LogWorkflowCompilerErrors", resourceCulture);
            }
        }
        
        internal static string LogWorkflowCompilerWarnings {
            get {
                return ResourceManager.GetString("LogWorkflowCompilerWarnings", resourceCulture);
            }
        }
        
        internal static string MaximumRuntimeRestartsError {
            get {
                return ResourceManager.GetString("MaximumRuntimeRestartsError", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Network_16x16 {
            get {
                object obj = ResourceManager.GetObject("Network_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string OpenDialogFilter {
            get {
                return ResourceManager.GetString("OpenDialogFilter", resourceCulture);
            }
        }
        
        internal static string OpenWorkflowError {
            get {
                return ResourceManager.GetString("OpenWorkflowError", resourceCulture);
            }
        }
        
        internal static string PrintError {
            get {
                return ResourceManager.GetString("PrintError", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap PropertyValueUICustomBindEditor {
            get {
                object obj = ResourceManager.GetObject("PropertyValueUICustomBindEditor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PropertyValueUIOriginalBindEditor {
            get {
                object obj = ResourceManager.GetObject("PropertyValueUIOriginalBindEditor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Ready {
            get {
                return ResourceManager.GetString("Ready", resourceCulture);
            }
        }
        
        internal static string RestartWorkflowMessage {
            get {
                return ResourceManager.GetString("RestartWorkflowMessage", resourceCulture);
            }
        }
        
        internal static string ResumingWorkflow {
            get {
                return ResourceManager.GetString("ResumingWorkflow", resourceCulture);
            }
        }
        
        internal static string SaveChangesPrompt {
            get {
                return ResourceManager.GetString("SaveChangesPrompt", resourceCulture);
            }
        }
        
        internal static string SaveError {
            get {
                return ResourceManager.GetString("SaveError", resourceCulture);
            }
        }
        
        internal static string SaveFile {
            get {
                return ResourceManager.GetString("SaveFile", resourceCulture);
            }
        }
        
        internal static string SaveFileChanges {
            get {
                return ResourceManager.GetString("SaveFileChanges", resourceCulture);
            }
        }
        
        internal static string SelectFolder {
            get {
                return ResourceManager.GetString("SelectFolder", resourceCulture);
            }
        }
        
        internal static string SnippetDeleteConfirmation {
            get {
                return ResourceManager.GetString("SnippetDeleteConfirmation", resourceCulture);
            }
        }
        
        internal static string StartingWorkflow {
            get {
                return ResourceManager.GetString("StartingWorkflow", resourceCulture);
            }
        }
        
        internal static string SwitchEditor {
            get {
                return ResourceManager.GetString("SwitchEditor", resourceCulture);
            }
        }
        
        internal static string VariableNameCSharpKeyword {
            get {
                return ResourceManager.GetString("VariableNameCSharpKeyword", resourceCulture);
            }
        }
        
        internal static string WorkflowExists {
            get {
                return ResourceManager.GetString("WorkflowExists", resourceCulture);
            }
        }
        
        internal static string WorkflowExistsTitle {
            get {
                return ResourceManager.GetString("WorkflowExistsTitle", resourceCulture);
            }
        }
        
        internal static string WorkflowNameCSharpKeyword {
            get {
                return ResourceManager.GetString("WorkflowNameCSharpKeyword", resourceCulture);
            }
        }
        
        internal static string WorkflowNameError {
            get {
                return ResourceManager.GetString("WorkflowNameError", resourceCulture);
            }
        }
        
        internal static string WorkflowNamePrefix {
            get {
                return ResourceManager.GetString("WorkflowNamePrefix", resourceCulture);
            }
        }
        
        internal static string WorkflowStudio {
            get {
                return ResourceManager.GetString("WorkflowStudio", resourceCulture);
            }
        }
    }
}
