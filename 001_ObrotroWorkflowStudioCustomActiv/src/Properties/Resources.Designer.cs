namespace Obrotro.WorkflowStudio.CustomActivities.Editors.Properties {
    using System;
    
    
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources", typeof(Resources).Assembly);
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
        
        internal static System.Drawing.Bitmap blue {
            get {
                object obj = ResourceManager.GetObject("blue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Microsoft Sans Serif.
        /// </summary>
        internal static string BUTTON_FONTTYPE {
            get {
                return ResourceManager.GetString("BUTTON_FONTTYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your changes will be lost. Do you want to close the editor?.
        /// </summary>
        internal static string CancelTextEditor {
            get {
                return ResourceManager.GetString("CancelTextEditor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot read the file .
        /// </summary>
        internal static string CantReadFile {
            get {
                return ResourceManager.GetString("CantReadFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The number of items in the collection..
        /// </summary>
        internal static string COUNT_PROP_DESC {
            get {
                return ResourceManager.GetString("COUNT_PROP_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &gt;&gt;.
        /// </summary>
        internal static string CTRL_ADD_DBARROW_BTN {
            get {
                return ResourceManager.GetString("CTRL_ADD_DBARROW_BTN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string CTRL_CANCEL_BTN {
            get {
                return ResourceManager.GetString("CTRL_CANCEL_BTN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import....
        /// </summary>
        internal static string CTRL_IMPORT_BTN {
            get {
                return ResourceManager.GetString("CTRL_IMPORT_BTN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string CTRL_OK_BTN {
            get {
                return ResourceManager.GetString("CTRL_OK_BTN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activities:.
        /// </summary>
        internal static string CTRL_TEXT_ACTIVITIES_LABEL {
            get {
                return ResourceManager.GetString("CTRL_TEXT_ACTIVITIES_LABEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backdrop:.
        /// </summary>
        internal static string CTRL_TEXT_BACKDROPCTRL_LABEL1 {
            get {
                return ResourceManager.GetString("CTRL_TEXT_BACKDROPCTRL_LABEL1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property text:.
        /// </summary>
        internal static string CTRL_TEXT_PROPTEXT_LABEL {
            get {
                return ResourceManager.GetString("CTRL_TEXT_PROPTEXT_LABEL", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap DeleteBind {
            get {
                object obj = ResourceManager.GetObject("DeleteBind", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        internal static string DROPDOWN_CAT_GENERAL {
            get {
                return ResourceManager.GetString("DROPDOWN_CAT_GENERAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workflow Properties.
        /// </summary>
        internal static string DROPDOWN_CAT_GLOBALPROPS {
            get {
                return ResourceManager.GetString("DROPDOWN_CAT_GLOBALPROPS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear binding.
        /// </summary>
        internal static string DROPDOWN_ITEM_CLEARBINDING {
            get {
                return ResourceManager.GetString("DROPDOWN_ITEM_CLEARBINDING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit .
        /// </summary>
        internal static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Browse Error.
        /// </summary>
        internal static string ERR_BROWSE_TITLE {
            get {
                return ResourceManager.GetString("ERR_BROWSE_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import File Contents.
        /// </summary>
        internal static string ImportFileContents {
            get {
                return ResourceManager.GetString("ImportFileContents", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Input {
            get {
                object obj = ResourceManager.GetObject("Input", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All files (*.*)|*.*.
        /// </summary>
        internal static string OpenFileEditor_Filter {
            get {
                return ResourceManager.GetString("OpenFileEditor_Filter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open File.
        /// </summary>
        internal static string OpenFileEditor_Title {
            get {
                return ResourceManager.GetString("OpenFileEditor_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select a folder..
        /// </summary>
        internal static string OpenFolderEditor_Description {
            get {
                return ResourceManager.GetString("OpenFolderEditor_Description", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Output {
            get {
                object obj = ResourceManager.GetObject("Output", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirm password:.
        /// </summary>
        internal static string PasswordEditor_Confirm {
            get {
                return ResourceManager.GetString("PasswordEditor_Confirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The passwords do not match..
        /// </summary>
        internal static string PasswordEditor_Mismatch {
            get {
                return ResourceManager.GetString("PasswordEditor_Mismatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password:.
        /// </summary>
        internal static string PasswordEditor_Password {
            get {
                return ResourceManager.GetString("PasswordEditor_Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter Password.
        /// </summary>
        internal static string PasswordEditor_Title {
            get {
                return ResourceManager.GetString("PasswordEditor_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit settings.
        /// </summary>
        internal static string permGPOEdit {
            get {
                return ResourceManager.GetString("permGPOEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit settings, delete, modify security.
        /// </summary>
        internal static string permGPOEditSecurityAndDelete {
            get {
                return ResourceManager.GetString("permGPOEditSecurityAndDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read.
        /// </summary>
        internal static string permGPORead {
            get {
                return ResourceManager.GetString("permGPORead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property.
        /// </summary>
        internal static string Property {
            get {
                return ResourceManager.GetString("Property", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string PropName_VariableEdit_Name {
            get {
                return ResourceManager.GetString("PropName_VariableEdit_Name", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap PublicProperty {
            get {
                object obj = ResourceManager.GetObject("PublicProperty", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Properties.
        /// </summary>
        internal static string TEXTEDITOR_TITLE {
            get {
                return ResourceManager.GetString("TEXTEDITOR_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} Properties.
        /// </summary>
        internal static string TEXTEDITOR_TITLE_FORMAT {
            get {
                return ResourceManager.GetString("TEXTEDITOR_TITLE_FORMAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text files (*.txt)|*.txt|All files (*.*)|*.*.
        /// </summary>
        internal static string TextFileMask {
            get {
                return ResourceManager.GetString("TextFileMask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workflow Studio.
        /// </summary>
        internal static string WFSTitle {
            get {
                return ResourceManager.GetString("WFSTitle", resourceCulture);
            }
        }
    }
}
