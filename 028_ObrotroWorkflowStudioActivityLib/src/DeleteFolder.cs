/*
 * Implements a workflow activity that deletes a folder and everything in it, with validators for
 * the designer and a small script-language enum. At run time Execute expands user-variable
 * placeholders in the string properties, resolves the folder path and checks that the folder
 * exists. If DeleteReadOnlyFiles parses as true, it first clears the read-only flag on every file
 * in the tree, and then deletes the folder recursively. Any failure is rethrown as a plain
 * Exception carrying a localized message. DeleteFolderValidator and CommandScriptValidator only
 * check activities that have a parent; CommandScriptValidator requires exactly one of its two
 * script sources to be set.
 */
using System;
using System.IO;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.ComponentModel;

using System.Drawing;
using System.Drawing.Design;
using System.Workflow.Runtime;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.ActivityLibrary.Windows.Properties;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;



namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
    #region DeleteFolder - Main Class for activity
      // These attributes tie the activity to its toolbox tree entry, localized name and
      // description, icons, designer and DeleteFolderValidator, all looked up from resources next
      // to DeleteFolder.
      [ActivityTreePath("ActivityTreePath_Windows", typeof(DeleteFolder))]
      [LocDisplayName("ActivityName_DeleteFolder", typeof(DeleteFolder))]
      [ToolboxBitmap(typeof(DeleteFolder), "Resources.DeleteFolder16.png")]
      [Designer(typeof(BaseActivityDesigner))]
      [BaseActivityDesigner(
                ImageResourceName = "Resources.DeleteFolder32.png",
                AssemblyType = typeof(DeleteFolder))]
      #region ActivityValidatorAttribute Definition
        [ActivityValidator(typeof(DeleteFolderValidator))]
      #endregion
      [LocDescription("ActivityDesc_DeleteFolder", typeof(DeleteFolder))]
    public class DeleteFolder : ActivityBase 
	{
        // Dependency Properties
        #region SourceDirectoryProperty
        public static DependencyProperty SourceDirectoryProperty = DependencyProperty.Register("SourceDirectory", typeof(string), typeof(DeleteFolder));
        #endregion
        #region DeleteReadOnlyFilesProperty
        /// <summary>
        /// Registered as object rather than bool so the property can hold designer text; the setter
        /// always stores a string such as "False".
        /// </summary>
        public static DependencyProperty DeleteReadOnlyFilesProperty = DependencyProperty.Register("DeleteReadOnlyFiles", typeof(object), typeof(DeleteFolder));
        #endregion

        #region Constructor
        // Constructor
        public DeleteFolder()
        {
            InitializeComponent();
            // The default goes through the property setter, so it takes the same EditorHelper
            // conversion path as a value typed in the designer.
            DeleteReadOnlyFiles = "False";
        }
        #endregion

        #region Properties
        // Browsable Properties
        #region SourceDirectory
        [Editor(typeof(OpenFolderEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [LocCategory("Parameters", typeof(DeleteFolder))]
        [LocDisplayName("PropName_SourceFolder", typeof(DeleteFolder))]
        [LocDescription("PropDesc_DeleteFolder_SourceFolder", typeof(DeleteFolder))]
        public string SourceDirectory
        {
            get
            {
                return ((string)(base.GetValue(SourceDirectoryProperty)));
            }
            set
            {
                base.SetValue(SourceDirectoryProperty, value);
            }
        }
        #endregion
        #region DeleteReadOnlyFiles
        [Browsable(true)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocCategory("Parameters", typeof(DeleteFolder))]
        [LocDefaultValue(typeof(string), "Const_False", typeof(DeleteFolder), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]
        [LocDescription("PropDesc_DeleteReadOnlyFiles", typeof(DeleteFolder))]
        [LocDisplayName("PropName_DeleteReadOnlyFiles", typeof(DeleteFolder))]
        public object DeleteReadOnlyFiles
        {
            get
            {
                // Every read refills the static DropDownList.listEntries with a copy of
                // GlobalUtilities.BoolValues, so the drop-down editor offers the boolean choices
                // whenever the grid reads this property; the list is shared by all instances.
                string[] entries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(entries, 0);
                DropDownList.listEntries = entries;
                return (base.GetValue(DeleteReadOnlyFilesProperty));
            }
            set
            {
                if (null != value)
                {
                    string bindingPath = null, bindingField = null;
                    DependencyProperty dp = DeleteReadOnlyFilesProperty;
                    // EditorHelper turns the incoming value into a string, given the current
                    // value, this activity and the property; the binding path and field it reports
                    // are not used here.
                    string valueAsString = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(dp), this, dp, out bindingPath, out bindingField);
                    base.SetValue(dp, valueAsString);
                }
                else
                {
                    // Null is replaced with "False" so that Execute and the validator can call
                    // ToString on the value without failing.
                    base.SetValue(DeleteReadOnlyFilesProperty, "False");
                }
            }
        }
        #endregion
        #endregion

        #region Internal functions
        #region InitializeComponent
        [System.Diagnostics.DebuggerNonUserCode]
        void InitializeComponent()
        {
            this.Name = "deleteFolder";
        }
        #endregion
        #region ClearReadOnlyOnFiles
        //
        // Clear the read-only attribute on files contained in a folder
        //
        private void ClearReadOnlyOnFiles(DirectoryInfo di)
        {
            // Recurses depth first, handling every subfolder before the files at this level; only
            // file attributes change, never folder attributes.
            foreach (DirectoryInfo diS in di.GetDirectories())
            {
                ClearReadOnlyOnFiles(diS);
            }
            foreach (FileInfo fi in di.GetFiles())
            {
                if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    // Removes only the ReadOnly bit and keeps the rest, e.g. ReadOnly|Archive
                    // becomes Archive.
                    fi.Attributes &= ~FileAttributes.ReadOnly;
                }
            }
        }
        #endregion
        #endregion

        #region Overridden methods
        #region Execute
        // Execute
        protected override ActivityExecutionStatus Execute(
                                ActivityExecutionContext executionContext)
        {
            // Resolve the passed path for any User variables (expressed in this property now as square brackets [])
            base.ExpandStringProperties(executionContext.Activity);

            // Every exception below, including a missing folder, is caught and rethrown as a plain
            // Exception with a formatted message.
            try
            {
                // The value is trimmed before it is resolved; a relative path is resolved against
                // the process's current directory. A null SourceDirectory makes Trim throw, and
                // the catch below wraps that error.
                string fullPath = Path.GetFullPath(SourceDirectory.Trim());

                // Validate that directory to delete exists
                DirectoryInfo di = new DirectoryInfo(fullPath.ToString());

                // The error names the property by its display name and shows the resolved path.
                if (!di.Exists)
                    throw new DirectoryNotFoundException(string.Format(Resources.ERR_SourceFolderNotFound, Resources.PropName_SourceFolder, fullPath.ToString()));

                // Get read-only flag value
                if (GlobalUtilities.GetBooleanValue(DeleteReadOnlyFiles.ToString()))
                {
                    // Attempt to clear the read-only attribute on any file
                    // contained in the target folder (folder being deleted) so
                    // the system can successfully delete it
                    ClearReadOnlyOnFiles(di);
                }

                // With recursive set to true, all files and subfolders are removed together with
                // the folder.
                Directory.Delete(fullPath, true);
            }
            catch (Exception ex)
            {
                // Only the message text is kept; the original exception type and stack trace are
                // dropped.
                string exInfo = string.Format(Resources.ERR_SomeError, ex.Message.ToString());

                // Inner exception details are appended only when present and non-empty.
                if (ex.InnerException != null &&
                    ex.InnerException.ToString().Length > 0)
                {
                    exInfo += string.Format(Resources.ERR_AdditionalErrorInfo, ex.InnerException.ToString());
                }

                throw new Exception(exInfo);
            }

            // The work is done synchronously, so the activity closes as soon as Execute returns.
            return ActivityExecutionStatus.Closed;
        }
        #endregion
        #endregion
	}
    #endregion

    #region DeleteFolderValidator
    /// <summary>
    /// Runs at design or compile time and reports problems as errors with number 101 that are not
    /// warnings, each tied to a property name.
    /// </summary>
    public class DeleteFolderValidator : ActivityValidator
    {
        #region Validate
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            DeleteFolder activity = obj as DeleteFolder;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // An activity with no parent, such as one not yet placed in a workflow, gets an empty
            // collection.
            if (null != activity &&
                null != activity.Parent)
            {
                #region Validate SourceDirectory
                // GlobalUtilities.StringValidates decides whether SourceDirectory holds a usable
                // value for SourceDirectoryProperty.
                if (!GlobalUtilities.StringValidates(activity, activity.SourceDirectory, DeleteFolder.SourceDirectoryProperty))
                {
                    validationErrors.Add(new ValidationError(Resources.VALERR_SourceDirectory, 101, false, EnglishOnly.Activity_Prop_SourceDirectory));
                }
                #endregion
                #region Validate DeleteReadOnlyFiles
                // Only when ValidateObjectBindings returns false is the stored string checked as a
                // boolean literal.
                if (!LocalUtilities.ValidateObjectBindings(activity, DeleteFolder.DeleteReadOnlyFilesProperty, activity.DeleteReadOnlyFiles, ref validationErrors))
                {
                    LocalUtilities.ValidateStringAsBoolean(activity, DeleteFolder.DeleteReadOnlyFilesProperty, activity.DeleteReadOnlyFiles.ToString(), ref validationErrors);
                }
                #endregion
                #region Validate StopOnError
                // StopOnError is checked the same way for each activity type shown here.
                LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
                #endregion
            }
            return validationErrors;
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Requires exactly one of BatchFile and CommandCode to validate; neither and both are each
    /// reported against both properties.
    /// </summary>
    public class CommandScriptValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {

            CommandScript activity = obj as CommandScript;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if (null != activity &&
                null != activity.Parent)
            {
                // StringValidates can run up to four times per call, because the else-if branch
                // evaluates both properties again.
                if (!GlobalUtilities.StringValidates(activity, activity.BatchFile, CommandScript.BatchFileProperty) &&
                    !GlobalUtilities.StringValidates(activity, activity.CommandCode, CommandScript.CommandCodeProperty))
                {
                    validationErrors.Add(new ValidationError(Resources.VALERR_EitherBatchFileOrCommandCode, 101, false, EnglishOnly.Activity_Prop_BatchFile));
                    validationErrors.Add(new ValidationError(Resources.VALERR_EitherBatchFileOrCommandCode, 101, false, EnglishOnly.Activity_Prop_CommandCode));

                }
                else if (GlobalUtilities.StringValidates(activity, activity.BatchFile, CommandScript.BatchFileProperty) &&
                    GlobalUtilities.StringValidates(activity, activity.CommandCode, CommandScript.CommandCodeProperty))
                {
                    // Both sources set is an error too, reported with a separate message on each
                    // property.
                    validationErrors.Add(new ValidationError(Resources.VALERR_BothBatchFileAndCommandCode, 101, false, EnglishOnly.Activity_Prop_BatchFile));
                    validationErrors.Add(new ValidationError(Resources.VALERR_BothBatchFileAndCommandCode, 101, false, EnglishOnly.Activity_Prop_CommandCode));						
                }

                #region Validate StopOnError
                LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
                #endregion

            }
            return validationErrors;
        }
    }

    /// <summary>
    /// Serializable, with ScriptLanguageConverter supplying how designers convert it to and from
    /// text; VBScript is 0 and the default.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ScriptLanguageConverter))]
    public enum ScriptLanguage
    {
        VBScript,
        JScript
    }
}
