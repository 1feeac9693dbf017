/*
 * Defines a workflow activity that writes its input objects to an XML file by running a PowerShell
 * export cmdlet in a private runspace, and can also save the same objects as an HTML table.
 * Designer-facing properties hold the settings as dependency properties, mostly as boolean strings
 * picked from a dropdown. At run time Execute expands string properties, calls
 * ExtraParameterValidation, builds the file paths from FolderPath and Filename, and checks or
 * deletes existing files according to Overwrite. It then runs one pipeline for the export and the
 * optional HTML step, and a second pipeline that opens the HTML file when the session is
 * interactive.
 */
using System;
using System.Collections.ObjectModel;
using System.Workflow.ComponentModel;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml.Schema;
using System.Globalization;


using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    [ActivityTreePath("ActivityTreePath_WindowsPowershell", typeof(ExportToXML))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_WebCode_h32bit_32.png", AssemblyType = typeof(ExportToXML))]
    [ToolboxBitmap(typeof(ExportToXML), "Resources.000_WebCode_h32bit_16.png")]
    [LocDisplayName("ActivityName_ExportToXML", typeof(ExportToXML))]
    [LocDescription("ActivityDesc_ExportToXML", typeof(ExportToXML))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityValidator(typeof(ExportToXMLValidator))]
    public class ExportToXML : PSActivityBase
    {
        #region Fields

        #region DependancyProperties
        /// <summary>
        /// Backing store for the target folder; FolderPath and Filename are joined with a backslash
        /// in Execute to form both output paths.
        /// </summary>
        public static readonly DependencyProperty FolderPathProperty = DependencyProperty.Register("FolderPath", typeof(string), typeof(ExportToXML));

        public static readonly DependencyProperty FilenameProperty = DependencyProperty.Register("Filename", typeof(string), typeof(ExportToXML));

        /// <summary>
        /// Typed as object because it holds a dropdown string, not a bool;
        /// GlobalUtilities.GetBooleanValue turns its ToString() into a truth value. The other
        /// object-typed switches below work the same way.
        /// </summary>
        public static DependencyProperty ContinueIfInputObjectNullProperty = DependencyProperty.Register("ContinueIfInputObjectNull", typeof(object), typeof(ExportToXML));

        public static DependencyProperty SaveAsHTMLProperty = DependencyProperty.Register("SaveAsHTML", typeof(object), typeof(ExportToXML));

        public static DependencyProperty ShowAsHTMLProperty = DependencyProperty.Register("ShowAsHTML", typeof(object), typeof(ExportToXML));

        public static DependencyProperty ForceProperty = DependencyProperty.Register("Force", typeof(object), typeof(ExportToXML));

        /// <summary>
        /// Holds an XMLEncoding enum value, unlike the string-valued switches; Execute maps it to a
        /// cmdlet encoding name.
        /// </summary>
        public static DependencyProperty XMLEncodingProperty = DependencyProperty.Register("XMLEncoding", typeof(XMLEncoding), typeof(ExportToXML));

        /// <summary>
        /// Object-typed so it can be bound to any of the numeric types listed on Depth or to a
        /// string; Execute reparses it through ToString().
        /// </summary>
        public static DependencyProperty DepthProperty = DependencyProperty.Register("Depth", typeof(object), typeof(ExportToXML));

        public static DependencyProperty OverwriteProperty = DependencyProperty.Register("Overwrite", typeof(object), typeof(ExportToXML));

        #endregion DependancyProperties
        #endregion Fields

        #region Constructor

        /// <summary>
        /// Sets the designer defaults. The assignments go through the property setters, so the
        /// switch values pass through EditorHelper like later edits do.
        /// </summary>
        public ExportToXML()
        {
            InitializeComponent();

            // "0" means no depth limit is passed: Execute adds the Depth parameter only when the
            // parsed value is above zero.
            Depth = "0";
            this.XMLEncoding = CustomActivities.PowerShell.V2.XMLEncoding.Unicode;
            // Force is the one switch whose default, and whose reset on null, is True.
            Force = WFSResources.Properties.Resources.BoolDropdown_True;
            Overwrite = WFSResources.Properties.Resources.BoolDropdown_False;
            FolderPath = "";
            Filename = "";
            SaveAsHTML = WFSResources.Properties.Resources.BoolDropdown_False;
            ShowAsHTML = WFSResources.Properties.Resources.BoolDropdown_False;
            ContinueIfInputObjectNull = WFSResources.Properties.Resources.BoolDropdown_False;
        }

        #endregion Constructor

        #region Parameter_Definitions

        /// <summary>
        /// Folder picker. An empty or whitespace-only value makes ExtraParameterValidation throw
        /// the folder-or-file error.
        /// </summary>
        [Editor(typeof(OpenFolderEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        LocDescription("PropDesc_ExportToXML_FolderPath", typeof(ExportToXML)),
        LocCategory("Parameters", typeof(ExportToXML)),
        LocDisplayName("PropName_ExportToXML_FolderPath", typeof(ExportToXML))]
        public string FolderPath
        {
            get { return (string)GetValue(FolderPathProperty); }
            set { SetValue(FolderPathProperty, value); }
        }

        /// <summary>
        /// Free-text file name. ExtraParameterValidation keeps only the file-name part and forces
        /// the XML extension, so a value such as sub\report.txt becomes report followed by that
        /// extension.
        /// </summary>
        [LocDescription("PropDesc_ExportToXML_Filename", typeof(ExportToXML)),
        Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        LocCategory("Parameters", typeof(ExportToXML)),
        LocDisplayName("PropName_ExportToXML_Filename", typeof(ExportToXML))]
        public string Filename
        {
            get { return (string)GetValue(FilenameProperty); }
            set { SetValue(FilenameProperty, value); }
        }

        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor)),
        Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        LocDefaultValue(typeof(string), "BoolDropdown_False", typeof(ExportToXML)),
        LocDescription("PropDesc_ExportToXML_ContinueIfInputObjectNull", typeof(ExportToXML)),
        LocCategory("Parameters", typeof(ExportToXML)),
        LocDisplayName("PropName_ExportToXML_ContinueIfInputObjectNull", typeof(ExportToXML))]
        public object ContinueIfInputObjectNull
        {
            get
            {
                // Each read loads the static DropDownList.listEntries with a fresh copy of
                // GlobalUtilities.BoolValues, so the shared dropdown editor lists the boolean
                // choices. The copy keeps changes to the list from reaching BoolValues.
                string[] entries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(entries, 0);
                DropDownList.listEntries = entries;
                return GetValue(ContinueIfInputObjectNullProperty);
            }
            // A non-null value is passed to EditorHelper together with the current value, and
            // whatever it returns is stored. Its originalText and message outputs are not used. A
            // null value resets the property to the False string.
            set
            {
                DependencyProperty propertyToSet = ContinueIfInputObjectNullProperty;

                string originalText = null, message = null;

                if (value != null)
                {
                    // The current value is read here, before SetValue runs, so EditorHelper gets
                    // both the old and the new value.
                    object newValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(propertyToSet), this, propertyToSet, out originalText, out message);
                    SetValue(propertyToSet, newValue);
                }
                else
                {
                    SetValue(propertyToSet, WFSResources.Properties.Resources.BoolDropdown_False);
                }
            }
        }

        /// <summary>
        /// When true, a second pipeline stage writes the input as an HTML file next to the XML
        /// file. With Overwrite off, an existing HTML file is checked only while this is true.
        /// </summary>
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor)),
        LocDefaultValue(typeof(string), "BoolDropdown_False", typeof(ExportToXML)),
        LocDescription("PropDesc_ExportToXML_SaveAsHTML", typeof(ExportToXML)),
        Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        LocCategory("Parameters", typeof(ExportToXML)),
        LocDisplayName("PropName_ExportToXML_SaveAsHTML", typeof(ExportToXML))]
        public object SaveAsHTML
        {
            get
            {
                string[] entries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(entries, 0);
                DropDownList.listEntries = entries;
                return GetValue(SaveAsHTMLProperty);
            }
            // Same setter pattern as ContinueIfInputObjectNull; null resets to False.
            set
            {
                DependencyProperty propertyToSet = SaveAsHTMLProperty;

                string originalText = null, message = null;

                if (value != null)
                {
                    object newValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(propertyToSet), this, propertyToSet, out originalText, out message);
                    SetValue(propertyToSet, newValue);
                }
                else
                {
                    SetValue(propertyToSet, WFSResources.Properties.Resources.BoolDropdown_False);
                }
            }
        }

        /// <summary>
        /// Opens the saved HTML file after export. Execute acts on it only when SaveAsHTML is also
        /// true and the process runs in interactive mode.
        /// </summary>
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor)),
        LocDefaultValue(typeof(string), "BoolDropdown_False", typeof(ExportToXML)),
        LocDescription("PropDesc_ExportToXML_ShowAsHTML", typeof(ExportToXML)),
        Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        LocCategory("Parameters", typeof(ExportToXML)),
        LocDisplayName("PropName_ExportToXML_ShowAsHTML", typeof(ExportToXML))]
        public object ShowAsHTML
        {
            get
            {
                string[] entries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(entries, 0);
                DropDownList.listEntries = entries;
                return GetValue(ShowAsHTMLProperty);
            }
            set
            {
                DependencyProperty propertyToSet = ShowAsHTMLProperty;

                string originalText = null, message = null;

                if (value != null)
                {
                    object newValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(propertyToSet), this, propertyToSet, out originalText, out message);
                    SetValue(propertyToSet, newValue);
                }
                else
                {
                    SetValue(propertyToSet, WFSResources.Properties.Resources.BoolDropdown_False);
                }
            }
        }

        /// <summary>
        /// Passed straight to the export cmdlet as its Force switch.
        /// </summary>
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor)),
        LocDefaultValue(typeof(string), "BoolDropdown_True", typeof(ExportToXML)),
        LocDescription("PropDesc_ExportToXML_Force", typeof(ExportToXML)),
        Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        LocCategory("Parameters", typeof(ExportToXML)),
        LocDisplayName("PropName_ExportToXML_Force", typeof(ExportToXML))]
        public object Force
        {
            get
            {
                string[] entries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(entries, 0);
                DropDownList.listEntries = entries;
                return GetValue(ForceProperty);
            }
            // Same setter pattern as the other switches, except that null resets to True, matching
            // the constructor and LocDefaultValue.
            set
            {
                DependencyProperty propertyToSet = ForceProperty;

                string originalText = null, message = null;

                if (value != null)
                {
                    object newValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(propertyToSet), this, propertyToSet, out originalText, out message);
                    SetValue(propertyToSet, newValue);
                }
                else
                {
                    SetValue(propertyToSet, WFSResources.Properties.Resources.BoolDropdown_True);
                }
            }
        }

        /// <summary>
        /// The default of Unicode matches the constructor. In Execute any value that has no branch
        /// of its own also ends up as the Unicode encoding name.
        /// </summary>
        [DefaultValue(CustomActivities.PowerShell.V2.XMLEncoding.Unicode),
        Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        LocDescription("PropDesc_ExportToXML_XMLEncoding", typeof(ExportToXML)),
        LocCategory("Parameters", typeof(ExportToXML)),
        LocDisplayName("PropName_ExportToXML_XMLEncoding", typeof(ExportToXML))]
        public XMLEncoding XMLEncoding
        {
            get { return (XMLEncoding)GetValue(XMLEncodingProperty); }
            set { SetValue(XMLEncodingProperty, value); }
        }

        /// <summary>
        /// Must end up as a non-negative whole number. Execute calls UInt64.Parse on its text, so
        /// "-1" throws OverflowException, "2.5" throws FormatException, and null throws before
        /// parsing.
        /// </summary>
        [LocDefaultValue(typeof(int), "Zero", typeof(ExportToXML)),
        Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        LocDescription("PropDesc_ExportToXML_Depth", typeof(ExportToXML)),
        Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor)),
        BindTypes(new Type[] { typeof(int), typeof(string), typeof(short), typeof(long), typeof(ushort), typeof(uint), typeof(ulong), typeof(float), typeof(double), typeof(decimal), typeof(byte), typeof(sbyte) }),
        LocCategory("Parameters", typeof(ExportToXML)),
        LocDisplayName("PropName_ExportToXML_Depth", typeof(ExportToXML))]
        public object Depth
        {
            get { return GetValue(DepthProperty); }
            set { SetValue(DepthProperty, value); }
        }

        /// <summary>
        /// When true, Execute deletes existing XML and HTML files before exporting. When false, it
        /// refuses to run if either file is already there.
        /// </summary>
        [LocDefaultValue(typeof(string), "BoolDropdown_False", typeof(ExportToXML)),
        Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        LocDescription("PropDesc_ExportToXML_Overwrite", typeof(ExportToXML)),
        Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor)),
        LocCategory("Parameters", typeof(ExportToXML)),
        LocDisplayName("PropName_ExportToXML_Overwrite", typeof(ExportToXML))]
        public object Overwrite
        {
            get
            {
                string[] entries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(entries, 0);
                DropDownList.listEntries = entries;
                return GetValue(OverwriteProperty);
            }
            // Same setter pattern as the other switches; null resets to False.
            set
            {
                DependencyProperty propertyToSet = OverwriteProperty;

                string originalText = null, message = null;

                if (value != null)
                {
                    object newValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(propertyToSet), this, propertyToSet, out originalText, out message);
                    SetValue(propertyToSet, newValue);
                }
                else
                {
                    SetValue(propertyToSet, WFSResources.Properties.Resources.BoolDropdown_False);
                }
            }
        }

        /// <summary>
        /// Exposes the inherited input in the designer's Parameters category. Execute wraps the
        /// value into a PSObject collection through WrapInPSObjectCollectionIfNeeded.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        LocDescription("PropDesc_ExportToXML_Input", typeof(ExportToXML)),
        ShowInWFSEditors(),
        LocCategory("Parameters", typeof(ExportToXML)),
        LocDisplayName("PropName_ExportToXML_Input", typeof(ExportToXML))]
        public override object Input
        {
            get { return base.Input; }
            set { base.Input = value; }
        }

        /// <summary>
        /// Hidden, read-only output slot marked with the Output attribute. It only forwards to the
        /// base property.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        ReadOnly(true),
        LocCategory("Read_Only_Output", typeof(ExportToXML)),
        LocDisplayName("PropName_ExportToXML_Output", typeof(ExportToXML)),
        Output()]
        public override object Output
        {
            get { return base.Output; }
            set { base.Output = value; }
        }

        #endregion Parameter_Definitions

        #region Code
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "exportToXML";
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure: input, then FolderPath, then
        /// Filename. Only when all three pass is Filename normalized. For example, data.txt becomes
        /// data plus the XML extension, while DATA.XML is kept because the comparison ignores case.
        /// </summary>
        protected override void ExtraParameterValidation()
        {
            Collection<PSObject> input = WrapInPSObjectCollectionIfNeeded(this.Input);
            // Empty means a null or zero-count collection. A null ContinueIfInputObjectNull counts
            // as false here, so empty input is allowed only when that switch reads true.
            if ((input == null || input.Count == 0) &&
                !(this.ContinueIfInputObjectNull != null && GlobalUtilities.GetBooleanValue(this.ContinueIfInputObjectNull.ToString())))
            {
                CultureInfo culture = CultureInfo.CurrentCulture;
                string message = global::Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties.Resources.ERR_ExportToXML_InputRequired;
                throw new Exception(string.Format(culture, message, GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_Input)));
            }
            else if (this.FolderPath == null || this.FolderPath.Trim().Length == 0)
            {
                CultureInfo culture = CultureInfo.CurrentCulture;
                string message = global::Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties.Resources.ERR_ExportToXML_FolderorFileRequired;
                throw new Exception(string.Format(culture, message, GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_FolderPath)));
            }
            else if (this.Filename == null || this.Filename.Trim().Length == 0)
            {
                CultureInfo culture = CultureInfo.CurrentCulture;
                string message = global::Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties.Resources.ERR_ExportToXML_FolderorFileRequired;
                throw new Exception(string.Format(culture, message, GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_Filename)));
            }
            else
            {
                if (!this.Filename.EndsWith(EnglishOnly.XML_FILE_EXTENSION, StringComparison.OrdinalIgnoreCase))
                {
                    // Path.GetFileNameWithoutExtension also drops any directory part, so the file
                    // always lands directly in FolderPath. Writing the result back changes the
                    // stored Filename property.
                    this.Filename = String.Concat(System.IO.Path.GetFileNameWithoutExtension(this.Filename), EnglishOnly.XML_FILE_EXTENSION);
                }
            }
        }

        /// <summary>
        /// Returns Closed whenever it does not throw. Each failure, whether in validation, a file
        /// check, a delete or the PowerShell run, leaves as an exception.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Runs before validation, so the checks and paths work on the values it leaves in the
            // string properties.
            ExpandStringProperties(executionContext.Activity);

            // This throws when there is no input unless ContinueIfInputObjectNull is true, in which
            // case the empty input is handled by the branch below.
            ExtraParameterValidation();

            // Wrapped again after validation because validation does not return the collection.
            Collection<PSObject> input = WrapInPSObjectCollectionIfNeeded(this.Input);

            if (input != null && input.Count > 0)
            {
                // A new runspace per execution. Session variables set on it are seen by both
                // pipelines below, and the using block disposes it even when an exception is
                // thrown.
                using (Runspace runspace = RunspaceFactory.CreateRunspace())
                {
                    runspace.Open();
                    // Makes the input available to the HTML script stage, which reads
                    // $InputCollection rather than the pipeline's own input.
                    SetSessionVariable(runspace, EnglishOnly.Session_Var_InputCollection, input);
                    Exception exception = null;
                    // Plain concatenation with no trimming; for example, C:\out and data.xml give
                    // C:\out\data.xml. The HTML path swaps the extension on the same base name,
                    // giving C:\out\data followed by the HTML extension.
                    string csvFilePath = String.Concat(this.FolderPath, "\\", this.Filename);
                    string htmlFilePath = String.Concat(this.FolderPath, "\\", Path.GetFileNameWithoutExtension(this.Filename), EnglishOnly.HTML_FILE_EXTENSION);

                    using (Pipeline pipeline = runspace.CreatePipeline())
                    {
                        Command cmdl = new Command(EnglishOnly.PSCmdlet_Name_ExportXML);
                        cmdl.Parameters.Add(EnglishOnly.PSCmdlet_Parameter_Path, csvFilePath);
                        // AddSwitchParameter receives the dropdown value as is; converting it into
                        // a switch is left to the base class.
                        AddSwitchParameter(cmdl, EnglishOnly.PSCmdlet_Parameter_Force, this.Force);

                        // Set encoding
                        if (this.XMLEncoding == CustomActivities.PowerShell.V2.XMLEncoding.ASCII)
                        {
                            AddStringParameter(cmdl, EnglishOnly.PSCmdlet_Parameter_Encoding, EnglishOnly.Encoding_Value_ASCII);
                        }
                        else if (this.XMLEncoding == CustomActivities.PowerShell.V2.XMLEncoding.UTF7)
                        {
                            AddStringParameter(cmdl, EnglishOnly.PSCmdlet_Parameter_Encoding, EnglishOnly.Encoding_Value_UTF7);
                        }
                        else if (this.XMLEncoding == CustomActivities.PowerShell.V2.XMLEncoding.UTF8)
                        {
                            AddStringParameter(cmdl, EnglishOnly.PSCmdlet_Parameter_Encoding, EnglishOnly.Encoding_Value_UTF8);
                        }
                        else if (this.XMLEncoding == CustomActivities.PowerShell.V2.XMLEncoding.UTF32)
                        {
                            AddStringParameter(cmdl, EnglishOnly.PSCmdlet_Parameter_Encoding, EnglishOnly.Encoding_Value_UTF32);
                        }
                        else if (this.XMLEncoding == CustomActivities.PowerShell.V2.XMLEncoding.BigEndianUnicode)
                        {
                            AddStringParameter(cmdl, EnglishOnly.PSCmdlet_Parameter_Encoding, EnglishOnly.Encoding_Value_BigEndianUnicode);
                        }
                        else if (this.XMLEncoding == CustomActivities.PowerShell.V2.XMLEncoding.Default)
                        {
                            AddStringParameter(cmdl, EnglishOnly.PSCmdlet_Parameter_Encoding, EnglishOnly.Encoding_Value_Default);
                        }
                        else if (this.XMLEncoding == CustomActivities.PowerShell.V2.XMLEncoding.OEM)
                        {
                            AddStringParameter(cmdl, EnglishOnly.PSCmdlet_Parameter_Encoding, EnglishOnly.Encoding_Value_OEM);
                        }
                        else
                        {
                            AddStringParameter(cmdl, EnglishOnly.PSCmdlet_Parameter_Encoding, EnglishOnly.Encoding_Value_UNICODE);
                        }

                        // Example: Depth "3" parses to 3 and adds -Depth 3; "0" parses to 0 and
                        // leaves the cmdlet's own default in force.
                        if (UInt64.Parse(this.Depth.ToString()) > 0)
                        {
                            AddGenericParameter(cmdl, EnglishOnly.PSCmdlet_Parameter_Depth, this.Depth);
                        }

                        AddSwitchParameter(cmdl, EnglishOnly.PSCmdlet_Parameter_NoClobber, this.Overwrite);

                        // With Overwrite on, both files are deleted if present, including the HTML
                        // file when SaveAsHTML is off. DeleteFile reports failure through its out
                        // parameter, which is turned into an exception naming the path.
                        if (this.Overwrite != null && GlobalUtilities.GetBooleanValue(this.Overwrite.ToString()))
                        {
                            // Overwriting the XML and/or HTML file if they exist.
                            if (GlobalUtilities.FileExists(csvFilePath))
                            {
                                GlobalUtilities.DeleteFile(csvFilePath, out exception);
                                if (exception != null)
                                {
                                    CultureInfo culture = CultureInfo.CurrentCulture;
                                    string message = global::Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties.Resources.ERR_Overwriting_File_with_Error;
                                    throw new Exception(string.Format(culture, message, csvFilePath, exception.Message.ToString()));
                                }
                            }

                            if (GlobalUtilities.FileExists(htmlFilePath))
                            {
                                GlobalUtilities.DeleteFile(htmlFilePath, out exception);
                                if (exception != null)
                                {
                                    CultureInfo culture = CultureInfo.CurrentCulture;
                                    string message = global::Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties.Resources.ERR_Overwriting_File_with_Error;
                                    throw new Exception(string.Format(culture, message, htmlFilePath, exception.Message.ToString()));
                                }
                            }
                        }
                        else
                        {
                            // With Overwrite off, foundHTML can become true only when SaveAsHTML
                            // is on. If SaveAsHTML is off, an old HTML file is ignored.
                            bool foundXML = false;
                            bool foundHTML = false;

                            if (GlobalUtilities.FileExists(csvFilePath))
                            {
                                foundXML = true;
                            }

                            if (this.SaveAsHTML != null && GlobalUtilities.GetBooleanValue(this.SaveAsHTML.ToString()))
                            {
                                if (GlobalUtilities.FileExists(htmlFilePath))
                                {
                                    foundHTML = true;
                                }
                            }

                            // The three checks together give one message per case. Both files
                            // present gives the combined message, XML alone gives the XML message,
                            // HTML alone gives the HTML message, and neither lets execution
                            // continue.
                            if (foundXML)
                            {
                                if (foundHTML)
                                {
                                    CultureInfo culture = CultureInfo.CurrentCulture;
                                    string message = global::Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties.Resources.ERR_XMLAndHTML_Exist_No_Overwrite;
                                    throw new Exception(string.Format(culture, message, csvFilePath, htmlFilePath, GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_Overwrite)));
                                }
                            }

                            if (foundXML && !foundHTML)
                            {
                                CultureInfo culture = CultureInfo.CurrentCulture;
                                string message = global::Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties.Resources.ERR_XML_Exist_No_Overwrite;
                                throw new Exception(string.Format(culture, message, csvFilePath, GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_Overwrite)));
                            }

                            // foundXML and foundHTML are not changed after being set, so at most
                            // one of these three throws fires.
                            if (!foundXML)
                            {
                                if (foundHTML)
                                {
                                    CultureInfo culture = CultureInfo.CurrentCulture;
                                    string message = global::Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties.Resources.ERR_HTML_Exist_No_Overwrite;
                                    throw new Exception(string.Format(culture, message, htmlFilePath, GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_Overwrite)));
                                }
                            }
                        }

                        // Adding the command object to the Pipeline
                        pipeline.Commands.Add(cmdl);

                        // Adding a command to create an HTML file of the input collection
                        if (this.SaveAsHTML != null && GlobalUtilities.GetBooleanValue(this.SaveAsHTML.ToString()))
                        {
                            // Sets the variable under the literal name HtmlFilePath, which the
                            // script text below reads as $HtmlFilePath.
                            SetSessionVariable(runspace, "HtmlFilePath", htmlFilePath);
                            // The > redirection writes ConvertTo-Html's output to the HTML path.
                            // The title text is fixed.
                            string commandText = "$InputCollection | ConvertTo-Html -title \"XML Content\" > $HtmlFilePath";
                            // The second argument marks the text as a script rather than a command
                            // name, so the pipe and the redirection are parsed as PowerShell.
                            Command htmlCommand = new Command(commandText, true);
                            pipeline.Commands.Add(htmlCommand);
                        }

                        if (input != null)
                        {
                            // The true argument enumerates the collection, so each PSObject goes
                            // into the export cmdlet as a separate object. The input must be
                            // written before Invoke runs the pipeline.
                            pipeline.Input.Write(input, true);
                        }

                        // Runs synchronously, so the files are written before the code below tries
                        // to open the HTML file.
                        pipeline.Invoke();
                    }

                    // Skipped in non-interactive processes, so nothing tries to open a window.
                    // Both switches must be non-null and true.
                    if (System.Environment.UserInteractive &&
                        this.SaveAsHTML != null && this.ShowAsHTML != null && GlobalUtilities.GetBooleanValue(this.SaveAsHTML.ToString()) && GlobalUtilities.GetBooleanValue(this.ShowAsHTML.ToString()))
                    {
                        // A second pipeline on the same runspace, created after the first one has
                        // been disposed, runs the item-opening cmdlet on the HTML path.
                        using (Pipeline pipeline = runspace.CreatePipeline())
                        {
                            Command cmdl = new Command(EnglishOnly.PSCmdlet_Name_InvokeItem);
                            cmdl.Parameters.Add(EnglishOnly.PSCmdlet_Parameter_Path, htmlFilePath);
                            pipeline.Commands.Add(cmdl);

                            pipeline.Invoke();
                        }
                    }

                    runspace.Close();
                }
            }
            else
            {
                // Reached only with empty input. When ContinueIfInputObjectNull reads true,
                // nothing is written and the activity closes normally.
                if (this.ContinueIfInputObjectNull != null && !GlobalUtilities.GetBooleanValue(this.ContinueIfInputObjectNull.ToString()))
                {
                    CultureInfo culture = CultureInfo.CurrentCulture;
                    string message = global::Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties.Resources.ERR_NoValidInput;
                    throw new Exception(string.Format(culture, message, GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_Input), GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_ContinueIfInputObjectNull)));
                }
            }

            return ActivityExecutionStatus.Closed;
        }
        #endregion Code
    }
}
