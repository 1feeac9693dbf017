/*
 * Exports a workflow activity's input objects to a CSV file by running a PowerShell export cmdlet
 * in a new runspace. It can also write an HTML copy through ConvertTo-Html and open that copy.
 * Designer settings are stored as workflow dependency properties. The yes/no options hold dropdown
 * strings, not booleans, and are read with GlobalUtilities.GetBooleanValue when the activity runs.
 * Execute expands string properties, wraps Input into a PSObject collection, validates (which may
 * rewrite Filename), then deletes or checks existing output files according to Overwrite. It then
 * runs one pipeline and closes the runspace in a finally block.
 */
namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    using System;
    using System.ComponentModel;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Design;
    using System.Windows.Forms.Design;
    using System.Workflow.ComponentModel.Serialization;
    using Common;
    using User;
    using System.Drawing.Design;
    using System.Workflow.Runtime;
    using System.Globalization;
    using System.Workflow.ComponentModel.Compiler;
    using System.IO;
    using System.Windows.Forms;
    using System.Management.Automation;
    using System.Management.Automation.Runspaces;
    using Obrotro.WorkflowStudio.WFSResources.Properties;

    using Obrotro.WorkflowStudio.CustomActivities;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;

    /// <summary>
    /// This script uses the Export-Csv cmdlet to create a CSV file from the output of another cmdlet.
    /// </summary>
    [LocDisplayName("ActivityName_ExportToCSV", typeof(ExportToCSV))]
    [LocDescription("ActivityDesc_ExportToCSV", typeof(ExportToCSV))]
    [ActivityTreePath("ActivityTreePath_WindowsPowershell", typeof(ExportToCSV))]
    [ActivityValidator(typeof(ExportToCSVValidator))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_ExportToCSV_h32bit_32.png", AssemblyType = typeof(ExportToCSV))]
    [ToolboxBitmapAttribute(typeof(ExportToCSV), "Resources.000_ExportToCSV_h32bit_16.png")]
    [Designer(typeof(BaseActivityDesigner))]
    public class ExportToCSV : PSActivityBase
    {
        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ExportToCSV()
        {
            // Sets the default activity name first, then the property defaults.
            this.InitializeComponent();

            // The flag defaults are the localized dropdown strings, not bool values. Force starts
            // as the true string and the other flags as the false string. The empty folder and
            // file names make validation throw until the user sets them.
            this.NoTypeInformation = Resources.BoolDropdown_False;
            this.CSVEncoding = CSVEncoding.Unicode;
            this.Force = Resources.BoolDropdown_True;
            this.Overwrite = Resources.BoolDropdown_False;
            this.FolderPath = "";
            this.Filename = "";
            this.SaveAsHTML = Resources.BoolDropdown_False;
            this.ShowAsHTML = Resources.BoolDropdown_False;
            this.ContinueIfInputObjectNull = Resources.BoolDropdown_False;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Registering the property makes the value live in the activity's dependency-property
        /// store, which the getter and setter below read and write through GetValue and SetValue.
        /// </summary>
        public static readonly DependencyProperty FolderPathProperty = 
            DependencyProperty.Register("FolderPath", typeof(string), typeof(ExportToCSV));
        
        /// <summary>
        /// In the designer, this property is edited with a folder picker.
        /// </summary>
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.OpenFolderEditor), typeof(UITypeEditor))]
        [LocDescription("PropDesc_ExportToCSV_FolderPath", typeof(ExportToCSV))]
        [LocCategory("Parameters", typeof(ExportToCSV))]
        [LocDisplayName("PropName_ExportToXML_FolderPath", typeof(ExportToCSV))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string FolderPath
        {
            get
            {

                return ((string)(base.GetValue(ExportToCSV.FolderPathProperty)));
            }
            set
            {
                base.SetValue(ExportToCSV.FolderPathProperty, value);
            }
        }

        public static readonly DependencyProperty FilenameProperty =
            DependencyProperty.Register("Filename", typeof(string), typeof(ExportToCSV));
        
        [LocDisplayName("PropName_ExportToXML_Filename", typeof(ExportToCSV))]
        [LocCategory("Parameters", typeof(ExportToCSV))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [LocDescription("PropDesc_ExportToCSV_Filename", typeof(ExportToCSV))]
        public string Filename
        {
            get
            {

                return ((string)(base.GetValue(ExportToCSV.FilenameProperty)));
            }
            set
            {
                base.SetValue(ExportToCSV.FilenameProperty, value);
            }
        }

        /// <summary>
        /// Typed as object because the stored value is the string picked from the shared yes/no
        /// dropdown.
        /// </summary>
        public static DependencyProperty ContinueIfInputObjectNullProperty =
            DependencyProperty.Register("ContinueIfInputObjectNull", typeof(object), typeof(ExportToCSV));

        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropName_ExportToCSV_Continue", typeof(ExportToCSV))]
        [LocDefaultValue(typeof(string), "BoolDropdown_False", typeof(ExportToCSV))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescription("PropDesc_ExportToCSV_Continue", typeof(ExportToCSV))]
        [Browsable(true)]
        [LocCategory("Parameters", typeof(ExportToCSV))]
        public object ContinueIfInputObjectNull
        {
            get
            {
                // DropDownList.listEntries is a static list shared by every property using the
                // dropdown editor, so each such getter resets it to the yes/no values before
                // returning the stored value.
                DropDownList.listEntries = GlobalUtilities.BoolValues;

                return base.GetValue(ExportToCSV.ContinueIfInputObjectNullProperty);
            }
            set
            {
                DependencyProperty valueProperty = ExportToCSV.ContinueIfInputObjectNullProperty;
                // A non-null value goes through the editor helper together with the currently
                // stored value, and the string it returns is what gets stored.
                if (value != null)
                {
                    // Setting the parameter Value
                    String propName, propDisplayName;
                    String newValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(valueProperty), this, valueProperty, out propName, out propDisplayName);
                    base.SetValue(valueProperty, newValue);

                }
                else
                {
                    // Null resets the flag to the false string, so the setter never leaves null in
                    // the store.
                    base.SetValue(valueProperty, Resources.BoolDropdown_False);
                }

            }
        }

        public static DependencyProperty SaveAsHTMLProperty =
            DependencyProperty.Register("SaveAsHTML", typeof(object), typeof(ExportToCSV));

        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropName_ExportToCSV_SaveAsHTML", typeof(ExportToCSV))]
        [Browsable(true)]
        [LocDefaultValue(typeof(string), "BoolDropdown_False", typeof(ExportToCSV))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(ExportToCSV))]
        [LocDescription("PropDesc_ExportToCSV_SaveAsHTML", typeof(ExportToCSV))]
        public object SaveAsHTML
        {
            get
            {
                // Same shared-dropdown reset as the other yes/no getters.
                DropDownList.listEntries = GlobalUtilities.BoolValues;

                return base.GetValue(ExportToCSV.SaveAsHTMLProperty);
            }
            set
            {
                DependencyProperty valueProperty = ExportToCSV.SaveAsHTMLProperty;
                if (value != null)
                {
                    // Setting the parameter Value
                    String propName, propDisplayName;
                    String newValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(valueProperty), this, valueProperty, out propName, out propDisplayName);
                    base.SetValue(valueProperty, newValue);

                }
                else
                {
                    // Null resets the flag to the false string, matching its declared default.
                    base.SetValue(valueProperty, Resources.BoolDropdown_False);
                }

            }
        }

        public static DependencyProperty ShowAsHTMLProperty =
            DependencyProperty.Register("ShowAsHTML", typeof(object), typeof(ExportToCSV));

        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropName_ExportToCSV_ShowAsHTML", typeof(ExportToCSV))]
        [Browsable(true)]
        [LocDefaultValue(typeof(string), "BoolDropdown_False", typeof(ExportToCSV))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(ExportToCSV))]
        [LocDescription("PropDesc_ExportToCSV_ShowAsHTML", typeof(ExportToCSV))]
        public object ShowAsHTML
        {
            get
            {
                // Same shared-dropdown reset as the other yes/no getters.
                DropDownList.listEntries = GlobalUtilities.BoolValues;

                return base.GetValue(ExportToCSV.ShowAsHTMLProperty);
            }
            set
            {
                DependencyProperty valueProperty = ExportToCSV.ShowAsHTMLProperty;
                if (value != null)
                {
                    // Setting the parameter Value
                    String propName, propDisplayName;
                    String newValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(valueProperty), this, valueProperty, out propName, out propDisplayName);
                    base.SetValue(valueProperty, newValue);

                }
                else
                {
                    // Null resets the flag to the false string, matching its declared default.
                    base.SetValue(valueProperty, Resources.BoolDropdown_False);
                }

            }
        }

        /// <summary>
        /// Unlike the other yes/no flags, Force defaults to true, both in the constructor and in
        /// the declared default.
        /// </summary>
        public static DependencyProperty ForceProperty =
            DependencyProperty.Register("Force", typeof(object), typeof(ExportToCSV));

        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropName_ExportToCSV_Force", typeof(ExportToCSV))]
        [Browsable(true)]
        [LocDefaultValue(typeof(string), "BoolDropdown_True", typeof(ExportToCSV))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(ExportToCSV))]
        [LocDescription("PropDesc_ExportToCSV_Force", typeof(ExportToCSV))]
        public object Force
        {
            get
            {
                DropDownList.listEntries = GlobalUtilities.BoolValues;

                return base.GetValue(ExportToCSV.ForceProperty);
            }
            set
            {
                DependencyProperty valueProperty = ExportToCSV.ForceProperty;
                if (value != null)
                {
                    // Setting the parameter Value
                    String propName, propDisplayName;
                    String newValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(valueProperty), this, valueProperty, out propName, out propDisplayName);
                    base.SetValue(valueProperty, newValue);

                }
                else
                {
                    // Null resets Force to the true string rather than false, keeping it
                    // consistent with its default.
                    base.SetValue(valueProperty, Resources.BoolDropdown_True);
                }

            }
        }

        /// <summary>
        /// A real enum rather than a dropdown string. Execute maps each enum value to the cmdlet's
        /// Encoding parameter.
        /// </summary>
        public static DependencyProperty CSVEncodingProperty =
            DependencyProperty.Register("CSVEncoding", typeof(CSVEncoding), typeof(ExportToCSV));

        [Browsable(true)]
        [DefaultValue(CSVEncoding.Unicode)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(ExportToCSV))]
        [LocDisplayName("PropName_ExportToCSV_Encoding", typeof(ExportToCSV))]
        [LocDescription("PropDesc_ExportToCSV_Encoding", typeof(ExportToCSV))]
        public CSVEncoding CSVEncoding
        {
            get
            {
                return (CSVEncoding)base.GetValue(ExportToCSV.CSVEncodingProperty);
            }
            set
            {
                base.SetValue(ExportToCSV.CSVEncodingProperty, value);
            }
        }

        /// <summary>
        /// Passed to the cmdlet as a switch parameter together with Force.
        /// </summary>
        public static DependencyProperty NoTypeInformationProperty =
            DependencyProperty.Register("NoTypeInformation", typeof(object), typeof(ExportToCSV));

        [LocDisplayName("PropName_ExportToCSV_NoTypeInfo", typeof(ExportToCSV))]
        [LocCategory("Parameters", typeof(ExportToCSV))]
        [LocDescription("PropDesc_ExportToCSV_NoTypeInfo", typeof(ExportToCSV))]
        [Browsable(true)]
        [LocDefaultValue(typeof(string), "BoolDropdown_False", typeof(ExportToCSV))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        public object NoTypeInformation
        {
            get
            {
                DropDownList.listEntries = GlobalUtilities.BoolValues;

                return base.GetValue(ExportToCSV.NoTypeInformationProperty);
            }
            set
            {
                // Same null handling as the other flags: a value goes through the editor helper,
                // and null becomes the false string.
                DependencyProperty valueProperty = ExportToCSV.NoTypeInformationProperty;
                if (value != null)
                {
                    // Setting the parameter Value
                    String propName, propDisplayName;
                    String newValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(valueProperty), this, valueProperty, out propName, out propDisplayName);
                    base.SetValue(valueProperty, newValue);

                }
                else
                {
                    base.SetValue(valueProperty, Resources.BoolDropdown_False);
                }

            }
        }

        /// <summary>
        /// When true, Execute deletes an existing CSV and HTML file before exporting. When false,
        /// it refuses to run if either one is in the way.
        /// </summary>
        public static DependencyProperty OverwriteProperty =
            DependencyProperty.Register("Overwrite", typeof(object), typeof(ExportToCSV));

        [Browsable(true)]
        [LocCategory("Parameters", typeof(ExportToCSV))]
        [LocDisplayName("PropName_ExportToCSV_Overwrite", typeof(ExportToCSV))]
        [LocDescription("PropDesc_ExportToCSV_Overwrite", typeof(ExportToCSV))]
        [LocDefaultValue(typeof(string), "BoolDropdown_False", typeof(ExportToCSV))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        public object Overwrite
        {
            get
            {
                DropDownList.listEntries = GlobalUtilities.BoolValues;

                return base.GetValue(ExportToCSV.OverwriteProperty);
            }
            set
            {
                // Same null handling as the other flags: a value goes through the editor helper,
                // and null becomes the false string.
                DependencyProperty valueProperty = ExportToCSV.OverwriteProperty;
                if (value != null)
                {
                    // Setting the parameter Value
                    String propName, propDisplayName;
                    String newValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(valueProperty), this, valueProperty, out propName, out propDisplayName);
                    base.SetValue(valueProperty, newValue);

                }
                else
                {
                    base.SetValue(valueProperty, Resources.BoolDropdown_False);
                }

            }
        }


        /// <summary>
        /// Overridden only to attach the designer and editor attributes; storage stays in the base
        /// class.
        /// </summary>
        [LocDescription("PropDesc_ExportToCSV_Input", typeof(ExportToCSV))]
        [LocCategory("Parameters", typeof(ExportToCSV))]
        [LocDisplayName("PropName_ExportToCSV_Input", typeof(ExportToCSV))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [ShowInWFSEditors]
        public override Object Input
        {
            get
            {
                return base.Input;
            }
            set
            {
                base.Input = value;
            }
        }


        /// <summary>
        /// Read-only in the designer and hidden from the property grid; reads and writes go
        /// straight to the base class.
        /// </summary>
        [ReadOnly(true), Output()]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        [LocCategory("Read_Only_Output", typeof(ExportToCSV))]
        [LocDisplayName("PropName_ExportToCSV_Output", typeof(ExportToCSV))]
        public override Object Output
        {
            get
            {
                return base.Output;
            }
            set
            {
                base.Output = value;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gives a newly created activity its default name "exportToCSV".
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "exportToCSV";
        }

        /// <summary>
        /// Verifies the validity of the parameters.Usefull when the parameter can be expressed.
        /// </summary>
        protected override void ExtraParameterValidation()
        {
            // Input may be a single object or a collection; it is wrapped into a PSObject
            // collection so that null and empty can be tested the same way.
            Collection<PSObject> input = WrapInPSObjectCollectionIfNeeded(Input);

            if ((input == null) || (input.Count == 0))
            {
                throw new Exception(String.Format(CultureInfo.CurrentCulture, Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties.Resources.ERR_ExportToCSV_InputRequired, GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_Input)));
            }

            // A value made only of whitespace counts as missing, so "   " throws just like null.
            if ((FolderPath == null) || (FolderPath.Trim().Length == 0))
            {
                throw new Exception(String.Format(CultureInfo.CurrentCulture, Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties.Resources.ERR_ExportToXML_FolderorFileRequired, GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_FolderPath)));
            }

            // Shares the folder-or-file error text with the folder check, but names the Filename
            // property in the message.
            if ((Filename == null) || (Filename.Trim().Length == 0))
            {
                throw new Exception(String.Format(CultureInfo.CurrentCulture, Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties.Resources.ERR_ExportToXML_FolderorFileRequired, GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_Filename)));
            }

            // The extension test ignores case, so "DATA.CSV" is kept unchanged.
            if (!Filename.EndsWith(EnglishOnly.CSV_FILE_EXTENSION, StringComparison.OrdinalIgnoreCase))
            {
                // The rewrite replaces any other extension and drops any directory part of the
                // name. For example, "sub\report.txt" becomes "report" plus the CSV extension
                // constant. The result is stored back in Filename, so Execute builds its paths
                // from the corrected name.
                Filename = Path.GetFileNameWithoutExtension(Filename) + EnglishOnly.CSV_FILE_EXTENSION;
            }
        }

        /// <summary>
        /// Execute method for the activity.
        /// </summary>
        /// <returns>Run Time result status</returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Expands the string properties against the running activity before anything reads
            // them.
            this.ExpandStringProperties(executionContext.Activity);

            Collection<PSObject> input = WrapInPSObjectCollectionIfNeeded(Input);

            // Parameters are expanded before this call, so the checks and the extension rewrite
            // see final values. This throws when the input is null or empty, unless
            // ContinueIfInputObjectNull is set to true.
            if (((input != null) && (input.Count > 0)) || (ContinueIfInputObjectNull == null) || !GlobalUtilities.GetBooleanValue(ContinueIfInputObjectNull.ToString()))
            {
                // With an empty input and the flag null or not true, validation runs and throws
                // its input-required error. With an empty input and the flag true, validation is
                // skipped entirely, so an unset folder or file name is not reported.
                ExtraParameterValidation();
            }

            // Nothing below touches the file system unless at least one input object exists.
            if ((input != null) && (input.Count > 0))
            {
                // create runspace
                Runspace runspace = RunspaceFactory.CreateRunspace();
                // The runspace is opened before the try block, and the finally block closes it.
                runspace.Open();
                try
                {

                // set sessionVariable (we only ever use sessionVariable to set input/output)
                SetSessionVariable(runspace, EnglishOnly.Session_Var_InputCollection, input);
                // Paths are joined with a backslash. For example, folder "C:\out" and file "a.csv"
                // give "C:\out\a.csv" and an HTML path of "C:\out\a" plus the HTML extension
                // constant.
                String filePath = FolderPath + "\\" + Filename;
                String htmlFile = FolderPath + "\\" + Path.GetFileNameWithoutExtension(Filename) + EnglishOnly.HTML_FILE_EXTENSION;
                // The HTML path is handed to the runspace as a session variable because the
                // ConvertTo-Html script below refers to $HtmlOutputFilePath by name. That script
                // also reads $InputCollection, so it relies on the input session variable set just
                // above having that name.
                SetSessionVariable(runspace, "HtmlOutputFilePath", htmlFile);

                // These two flags are assigned only in the branch that does not overwrite.
                bool csvFileExists, htmlFileExists;
                string invokeItemCommand;
                using (Pipeline pipeline = runspace.CreatePipeline())
                {
                    Command command = new Command(EnglishOnly.PSCmdlet_Name_ExportCSV);
                    command.Parameters.Add(EnglishOnly.PSCmdlet_Parameter_Path, filePath);
                    Exception mostRecentError;
                    // Force and NoTypeInformation are passed to AddSwitchParameter in their stored
                    // dropdown form.
                    AddSwitchParameter(command, EnglishOnly.PSCmdlet_Parameter_Force, this.Force);

                    // ASCII, UTF7 and UTF8 map to their constants. Any other value, Unicode
                    // included, gets the Unicode constant, so an Encoding parameter is always
                    // added.
                    if (this.CSVEncoding == Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.CSVEncoding.ASCII)
                    {
                        AddStringParameter(command, EnglishOnly.PSCmdlet_Parameter_Encoding, EnglishOnly.Encoding_Value_ASCII);
                    }
                    else if (this.CSVEncoding == Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.CSVEncoding.UTF7)
                    {
                        AddStringParameter(command, EnglishOnly.PSCmdlet_Parameter_Encoding, EnglishOnly.Encoding_Value_UTF7);
                    }
                    else if (this.CSVEncoding == Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.CSVEncoding.UTF8)
                    {
                        AddStringParameter(command, EnglishOnly.PSCmdlet_Parameter_Encoding, EnglishOnly.Encoding_Value_UTF8);
                    }
                    else // Unicode is the default encoding value for the PowerShell command
                    {
                        AddStringParameter(command, EnglishOnly.PSCmdlet_Parameter_Encoding, EnglishOnly.Encoding_Value_UNICODE);
                    }

                    AddSwitchParameter(command, EnglishOnly.PSCmdlet_Parameter_NoTypeInfo, this.NoTypeInformation);
                    // A null Overwrite is treated as false and falls into the existence checks.
                    if (Overwrite != null && GlobalUtilities.GetBooleanValue(Overwrite.ToString()))
                    {
                        // csv file handling

                        if (GlobalUtilities.FileExists(filePath))
                        {
                            // Deletion failures come back through the out parameter rather than as
                            // exceptions, so each one is checked and rethrown with the path and
                            // message.
                            GlobalUtilities.DeleteFile(filePath, out mostRecentError);
                            if (mostRecentError != null)
                            {
                                throw new Exception(String.Format(CultureInfo.CurrentCulture,
                                    Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties.Resources.ERR_Overwriting_File_with_Error,
                                    filePath, mostRecentError.Message.ToString()));
                            }
                        }
                        // With Overwrite set, the HTML file is deleted even when SaveAsHTML is
                        // false. Both deletions happen before the export runs.
                        if (GlobalUtilities.FileExists(htmlFile))
                        {
                            GlobalUtilities.DeleteFile(htmlFile, out mostRecentError);
                            if (mostRecentError != null)
                            {
                                throw new Exception(String.Format(CultureInfo.CurrentCulture,
                                    Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties.Resources.ERR_Overwriting_File_with_Error,
                                    htmlFile, mostRecentError.Message.ToString()));
                            }

                        }

                    }
                    else
                    {
                        csvFileExists = false;
                        htmlFileExists = false;

                        // Without Overwrite, an existing CSV file is always checked for.
                        if (GlobalUtilities.FileExists(filePath))
                        {
                            csvFileExists = true;
                        }
                        // The HTML file only counts as in the way when SaveAsHTML is true and its
                        // value reads as true.
                        if (SaveAsHTML != null)
                        {
                            if (GlobalUtilities.GetBooleanValue(SaveAsHTML.ToString()))
                            {
                                if (GlobalUtilities.FileExists(htmlFile))
                                {
                                    htmlFileExists = true;
                                }
                            }
                        }
                        // Four cases follow. CSV and HTML both existing throws the combined error.
                        // Only the CSV existing throws the CSV error. Only the HTML existing
                        // throws the HTML error. Neither existing lets the export go ahead.
                        if (csvFileExists)
                        {
                            if (htmlFileExists)
                            {
                                // both exist
                                throw new Exception(String.Format(CultureInfo.CurrentCulture, Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties.Resources.ERR_CSVAndHTML_Exist_No_Overwrite,
                                    filePath,
                                    htmlFile,
                                    GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_Overwrite)));

                            }
                        }
                        // Reached only if the combined check did not throw. For example, an
                        // existing CSV with SaveAsHTML false leaves htmlFileExists false and lands
                        // here.
                        if (csvFileExists && !htmlFileExists)
                        {
                            // CSV file exists, but HTML file doesn't
                            throw new Exception(String.Format(CultureInfo.CurrentCulture, Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties.Resources.ERR_CSV_Exist_No_Overwrite,
                                filePath,
                                GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_Overwrite)));
                        }
                        if ( !csvFileExists)
                        {
                            if (htmlFileExists)
                            {
                                throw new Exception(String.Format(CultureInfo.CurrentCulture, 
                                    Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties.Resources.ERR_HTML_Exist_No_Overwrite,
                                    htmlFile,
                                    GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_Overwrite)));
                            }
                            // Neither file exists 
                        }
                    }
                    // The export command is added first, so it receives the piped input objects.
                    pipeline.Commands.Add(command);

                    // The HTML step is a script command appended to the same pipeline. It reads
                    // the whole collection from $InputCollection instead of using the export's
                    // pipeline output, and redirects the converted HTML into the session-variable
                    // path.
                    if ((SaveAsHTML != null) && (GlobalUtilities.GetBooleanValue(SaveAsHTML.ToString())))
                    {
                        String cmdString = "$InputCollection | ConvertTo-Html -title \"CSV Content\" > $HtmlOutputFilePath";
                        Command convertToHtmlCommand = new Command(cmdString, true);
                        pipeline.Commands.Add(convertToHtmlCommand);
                    }


                    // Writing with enumerateCollection set to true feeds each PSObject into the
                    // pipeline as a separate item rather than passing the collection as one
                    // object.
                    if (input != null)
                    {
                        pipeline.Input.Write(input, true);
                    }

                    // Invoke runs synchronously, and any objects it returns are discarded.
                    pipeline.Invoke();
                }

                // The HTML file is opened only in an interactive process and only when both
                // SaveAsHTML and ShowAsHTML read as true.
                if (System.Environment.UserInteractive)
                {
                    if ((SaveAsHTML != null) && (ShowAsHTML != null) &&
                            GlobalUtilities.GetBooleanValue(SaveAsHTML.ToString()) && GlobalUtilities.GetBooleanValue(ShowAsHTML.ToString()))
                    {
                        using (Pipeline invokeItemPipeline = runspace.CreatePipeline())
                        {

                            invokeItemCommand = htmlFile;
                            // At most one leading and one trailing quote character are removed.
                            // For example, a path wrapped in double quotes becomes the bare path,
                            // which is then passed as the literal-path argument of the invoke-item
                            // command.
                            if (invokeItemCommand.StartsWith(EnglishOnly.DoubleQuote_Char, StringComparison.OrdinalIgnoreCase))
                            {
                                invokeItemCommand = invokeItemCommand.Substring(1);
                            }
                            if (invokeItemCommand.EndsWith(EnglishOnly.DoubleQuote_Char, StringComparison.OrdinalIgnoreCase))
                            {
                                invokeItemCommand = invokeItemCommand.Substring(0, invokeItemCommand.Length - 1);
                            }
                            Command command = new Command(EnglishOnly.PSCmdlet_Name_InvokeItem);
                            command.Parameters.Add(EnglishOnly.PSCmdlet_Parameter_LiteralPath, invokeItemCommand);
                            invokeItemPipeline.Commands.Add(command);
                            // Runs in a separate pipeline on the same runspace, after the export
                            // pipeline has been disposed.
                            invokeItemPipeline.Invoke();

                        }
                    }
                }

                }
                finally
                {
                    // The runspace is closed here after the export and the optional viewing step,
                    // or when either of them fails.
                    runspace.Close();
                }
            }
            else 
            {
                // Reached only when the input is null or empty. A flag whose value reads as false
                // throws the no-valid-input error, which names both the Input and
                // ContinueIfInputObjectNull properties. A true flag lets the activity finish
                // without writing anything.
                if ((ContinueIfInputObjectNull != null) && !GlobalUtilities.GetBooleanValue(ContinueIfInputObjectNull.ToString()))
                {
                    throw new Exception(String.Format(CultureInfo.CurrentCulture,
                        Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties.Resources.ERR_NoValidInput,
                        GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_Input),
                        GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_ContinueIfInputObjectNull)));
                }
            }


            // Every path that does not throw reports the activity as closed, so it completes
            // synchronously within Execute.
            return ActivityExecutionStatus.Closed;
        }


        #endregion
    }
}
