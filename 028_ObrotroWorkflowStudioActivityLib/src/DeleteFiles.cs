/*
 * Deletes the files in one folder that match one or more masks separated by ':', optionally
 * searching subfolders and clearing the read-only flag first, and reports how many files were
 * deleted through Int32Output. The three options are typed as object and hold text. The
 * constructor sets each to Const_False, and so does assigning null to one. Execute first expands
 * string properties, then turns each option's text into a bool and runs one GetFiles pass per
 * mask. A file that fails to delete is skipped unless StopDeleteOnException is true. Every
 * exception leaves Execute rewrapped by the outer catch.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.IO;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.Windows.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
    /// <summary>
    /// This activity deletes a file or files from a specified folder.
    /// </summary>
    [ActivityValidator(typeof(DeleteFilesValidator))]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = "Resources.DeleteFiles32.png", AssemblyType = typeof(DeleteFiles))]
    [LocDisplayName("ActivityName_DeleteFile", typeof(DeleteFiles))]
    [LocDescription("ActivityDesc_DeleteFile", typeof(DeleteFiles))]
    [ActivityTreePath("ActivityTreePath_Windows", typeof(DeleteFiles))]
    [ToolboxBitmap(typeof(DeleteFiles), "Resources.DeleteFiles16.png")]
    public class DeleteFiles : ActivityBase
    {
        #region Dependency Properties

        //Pattern: "Public Name" + Property
        public static DependencyProperty SourceDirectoryProperty = DependencyProperty.Register("SourceDirectory", typeof(System.String), typeof(DeleteFiles));
        /// <summary>
        /// Registered as Object rather than Boolean: the setter stores a string, and Execute reads
        /// the value back with ToString.
        /// </summary>
        public static DependencyProperty IncludeSubDirectoriesProperty = DependencyProperty.Register("IncludeSubDirectories", typeof(System.Object), typeof(DeleteFiles));
        public static DependencyProperty FileNameProperty = DependencyProperty.Register("FileName", typeof(System.String), typeof(DeleteFiles));
        public static DependencyProperty StopDeleteOnExceptionProperty = DependencyProperty.Register("StopDeleteOnException", typeof(System.Object), typeof(DeleteFiles));
        public static DependencyProperty DeleteReadOnlyFilesProperty = DependencyProperty.Register("DeleteReadOnlyFiles", typeof(System.Object), typeof(DeleteFiles));
        /// <summary>
        /// Only Execute writes this, once, after every mask has been processed.
        /// </summary>
        public static DependencyProperty Int32OutputProperty = DependencyProperty.Register("Int32Output", typeof(System.Int32), typeof(DeleteFiles));

        #endregion Dependency Properties

        #region Constructors

        /// <summary>
        /// Designer and runtime both construct the activity through this constructor, so its
        /// defaults apply to every new instance.
        /// </summary>
        public DeleteFiles()
        {
            InitializeComponent();

            // Execute and the validator call ToString on these three properties, so they must not
            // be left null; Const_False gives each a parseable value.
            this.IncludeSubDirectories = EnglishOnly.Const_False;
            this.StopDeleteOnException = EnglishOnly.Const_False;
            this.DeleteReadOnlyFiles = EnglishOnly.Const_False;
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Execute trims this and resolves it with Path.GetFullPath, so a relative folder is taken
        /// from the process's current directory.
        /// </summary>
        [Editor(typeof(OpenFolderEditor), typeof(UITypeEditor))]
        [LocCategory("Parameters", typeof(DeleteFiles))]
        [LocDisplayName("PropName_SourceFolder", typeof(DeleteFiles))]
        [LocDescription("PropDesc_DeleteFiles_SourceFolder", typeof(DeleteFiles))]
        [Browsable(true)]
        public string SourceDirectory
        {
            get { return (string)base.GetValue(DeleteFiles.SourceDirectoryProperty); }
            set { base.SetValue(DeleteFiles.SourceDirectoryProperty, value); }
        }

        /// <summary>
        /// This getter fills the shared DropDownList entries before returning, so the property
        /// grid's picker offers the boolean choices for this property.
        /// </summary>
        [LocDisplayName("PropName_IncludeSubFolders", typeof(DeleteFiles))]
        [LocDefaultValue(typeof(string), "Const_False", typeof(DeleteFiles), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]
        [LocCategory("Parameters", typeof(DeleteFiles))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDescription("PropDesc_IncludeSubFolders", typeof(DeleteFiles))]
        [Browsable(true)]
        public object IncludeSubDirectories
        {
            get
            {
                // set string collection key for ui picker
                string[] tempArray = new string[GlobalUtilities.BoolValues.GetLength(0)];
                // A copy of GlobalUtilities.BoolValues is handed to DropDownList rather than the
                // array itself.
                GlobalUtilities.BoolValues.CopyTo(tempArray, 0);
                // listEntries is set through the type, so it is one list shared by every
                // DropDownList property; each getter refills it just before its value is read.
                DropDownList.listEntries = tempArray;

                // return the property value
                return base.GetValue(DeleteFiles.IncludeSubDirectoriesProperty);
            }
            set
            {
                // A null assignment falls back to Const_False instead of being stored.
                if (value != null)
                {
                    DependencyProperty property = DeleteFiles.IncludeSubDirectoriesProperty;
                    string errorStr = "", warningStr = "";
                    // The incoming value and the current one go through EditorHelper, and only the
                    // string it returns is stored.
                    string outputValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(property), this, property, out errorStr, out warningStr);
                    base.SetValue(property, outputValue);
                }
                else
                {
                    base.SetValue(DeleteFiles.IncludeSubDirectoriesProperty, EnglishOnly.Const_False);
                }
            }
        }

        /// <summary>
        /// May hold several masks joined with ':', e.g. "*.log:*.tmp" gives two separate GetFiles
        /// passes.
        /// </summary>
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("Parameters", typeof(DeleteFiles))]
        [LocDisplayName("PropName_FileName", typeof(DeleteFiles))]
        [LocDescription("PropDesc_FileName", typeof(DeleteFiles))]
        [Browsable(true)]
        public string FileName
        {
            get { return (string)base.GetValue(DeleteFiles.FileNameProperty); }
            set { base.SetValue(DeleteFiles.FileNameProperty, value); }
        }

        /// <summary>
        /// When this option is true, the first failed delete or the first mask with no matches ends
        /// Execute with an exception. When false, those cases are passed over and the loop goes on.
        /// </summary>
        [LocDisplayName("PropName_StopDeletingFilesonFirstFailure", typeof(DeleteFiles))]
        [LocDefaultValue(typeof(string), "Const_False", typeof(DeleteFiles), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]
        [LocCategory("Parameters", typeof(DeleteFiles))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDescription("PropDesc_StopDeletingFilesonFirstFailure", typeof(DeleteFiles))]
        [Browsable(true)]
        public object StopDeleteOnException
        {
            get
            {
                // set string collection key for ui picker
                string[] tempArray = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(tempArray, 0);
                DropDownList.listEntries = tempArray;

                // return the property value
                return base.GetValue(DeleteFiles.StopDeleteOnExceptionProperty);
            }
            set
            {

                if (value != null)
                {
                    DependencyProperty property = DeleteFiles.StopDeleteOnExceptionProperty;
                    string errorStr = "", warningStr = "";
                    string outputValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(property), this, property, out errorStr, out warningStr);
                    base.SetValue(property, outputValue);
                }
                else
                {
                    base.SetValue(DeleteFiles.StopDeleteOnExceptionProperty, EnglishOnly.Const_False);
                }
            }
        }

        /// <summary>
        /// When this option is false, a read-only file is still attempted and its delete fails
        /// instead of being skipped in advance.
        /// </summary>
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropName_DeleteReadOnlyFiles", typeof(DeleteFiles))]
        [LocDescription("PropDesc_DeleteReadOnlyFiles", typeof(DeleteFiles))]
        [LocDefaultValue(typeof(string), "Const_False", typeof(DeleteFiles), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]
        [LocCategory("Parameters", typeof(DeleteFiles))]
        [Browsable(true)]
        public object DeleteReadOnlyFiles
        {
            get
            {
                // set string collection key for ui picker
                string[] tempArray = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(tempArray, 0);
                DropDownList.listEntries = tempArray;

                // return the property value
                return base.GetValue(DeleteFiles.DeleteReadOnlyFilesProperty);
            }
            set
            {

                if (value != null)
                {
                    DependencyProperty property = DeleteFiles.DeleteReadOnlyFilesProperty;
                    string errorStr = "", warningStr = "";
                    string outputValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(property), this, property, out errorStr, out warningStr);
                    base.SetValue(property, outputValue);
                }
                else
                {
                    base.SetValue(DeleteFiles.DeleteReadOnlyFilesProperty, EnglishOnly.Const_False);
                }
            }
        }

        /// <summary>
        /// Counts only files whose Delete call returned, summed over all masks.
        /// </summary>
        [LocCategory("Category_ReadOnlyOutput", typeof(DeleteFiles))]
        [LocDisplayName("PropName_NumberofDeletedFiles", typeof(DeleteFiles))]
        [LocDescription("PropDesc_NumberofDeletedFiles", typeof(DeleteFiles))]
        [Output()]
        [ReadOnly(true)]
        public int Int32Output
        {
            get { return (int)base.GetValue(DeleteFiles.Int32OutputProperty); }
            set { base.SetValue(DeleteFiles.Int32OutputProperty, value); }
        }

        #endregion Public Properties

        #region Methods

        /// <summary>
        /// These are the required methods for the activity.
        /// </summary>
        /// <param name="executionContext">The runtime context for the activity.</param>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Property text is expanded before any option is read, so values built from expandable
            // strings are resolved by this point.
            base.ExpandStringProperties(executionContext.Activity);

            // Any failure below, including a null FileName or SourceDirectory reaching Trim, ends
            // up in the catch at the bottom.
            try
            {
                string localFileName = FileName.Trim();
                string localSourceDirectory = SourceDirectory.Trim();
                // Throws for an invalid path; that exception is rewrapped by the outer catch like
                // the rest.
                localSourceDirectory = Path.GetFullPath(localSourceDirectory);
                // GlobalUtilities.GetBooleanValue decides which texts count as true; ToString lets
                // a non-string value reach it as well.
                bool localIncludeSubDirectories = GlobalUtilities.GetBooleanValue(IncludeSubDirectories.ToString());
                bool localStopDeleteOnException = GlobalUtilities.GetBooleanValue(StopDeleteOnException.ToString());
                bool localDeleteReadOnlyFiles = GlobalUtilities.GetBooleanValue(DeleteReadOnlyFiles.ToString());
                //Set Search Options
                SearchOption localsearchOption = localIncludeSubDirectories == true ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
                //Create Source DirectoryInfo
                DirectoryInfo source = new DirectoryInfo(localSourceDirectory.ToString());
                // A missing folder is always an error, whatever StopDeleteOnException says.
                if (!source.Exists)
                {
                    throw new DirectoryNotFoundException(String.Format(Resources.ERR_SourceFolderNotFound, Resources.PropName_SourceFolder, localSourceDirectory.ToString()));
                }
                //Init Counters
                int intfilesFound = 0;

                //If Multiple Masks have been specified, break and go through each one
                foreach (string localMask in localFileName.Split(':'))
                {
                    //Get Source Files
                    System.IO.FileInfo[] localsourcefiles = source.GetFiles(localMask, localsearchOption);
                    //If Some files have been found..
                    if (localsourcefiles.Length > 0)
                    {

                        //...Then loop through all found source files
                        foreach (FileInfo file in localsourcefiles)
                        {
                            //Initilize Variables To use Later
                            string status = "";
                            // Reset for each file, so the finally block below sees only this
                            // file's outcome.
                            Exception exception = null;
                            string errormessage = "";


                            //Try..Catch the following
                            try
                            {
                                // The read-only test is a bit mask check, so other attribute bits
                                // on the file don't matter.
                                if ((file.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                                {
                                    if (localDeleteReadOnlyFiles)
                                    {
                                        // Clears only the ReadOnly bit, keeping the file's other
                                        // attributes, so that Delete can succeed.
                                        file.Attributes &= ~FileAttributes.ReadOnly;
                                    }
                                }

                                // On a read-only file that was not cleared, FileInfo.Delete
                                // throws, and the catch treats that as an ordinary failure.
                                file.Delete();
                                // Incremented only after Delete returns. A file matched by two
                                // masks is counted once, because the first pass removes it before
                                // the second searches.
                                intfilesFound++;

                                // The status prefix and the error text feed the log line built in
                                // the finally block.
                                status = Resources.MSG_SuccessfullyDeletedPrefix;


                                //Send Null to not force an exception
                                exception = null;
                            }
                            catch (Exception ex)
                            {
                                //If Exception Send exception to ve outside the Try/Catch
                                exception = ex;
                                // A failed file is not counted, and the loop goes on to the next
                                // file unless the stop option is set.
                                status = Resources.MSG_FailedToDeletePrefix;

                                //Construct Descriptive Error message...
                                errormessage = String.Format(Resources.ERR_SomeError, ex.Message.ToString());
                            }
                            finally
                            {
                                //Build the message for the file deleted or failed to delete
                                string tempLogLine = EnglishOnly.MSG_ZeroThroughFour;

                                // MSG_ZeroThroughFour takes five arguments in this order: status,
                                // quote, full path, quote, error message.
                                String tempWarning = String.Format(tempLogLine, status, EnglishOnly.DoubleQuote, file.FullName.ToString(), EnglishOnly.DoubleQuote, errormessage);

                                // Throw Exception If Needed
                                if (exception != null)
                                {
                                    // The exception variable is set only in the catch, so this
                                    // throw fires only for a failed file with the stop option on.
                                    // The outer catch then wraps its message again in
                                    // ERR_SomeError.
                                    if (localStopDeleteOnException == true)
                                    {
                                        throw new Exception(tempWarning.ToString());
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        //If no files found based on Activity Mask...


                        string message = String.Format(Resources.ERR_NoFilesFound, FileName.ToString(), SourceDirectory.ToString());
                        //If Dirs are also looked at..
                        if (localIncludeSubDirectories == true)
                        {
                            // The no-match message names the original FileName and SourceDirectory
                            // values, not the single mask or the resolved path.
                            message += Resources.MSG_OrItsSubFolders;
                        }
                        //If No dirs are also looked at..
                        else
                        {
                            // Without subfolders the message just ends with a period, so both
                            // branches give a complete sentence.
                            message += EnglishOnly.Period;
                        }

                        //Determine If Exception Is Thrown
                        if (localStopDeleteOnException == true)
                        {
                            //Project Exception
                            throw new Exception(message);
                        }
                    }

                }
                //Send count to Activity Property Int32Output
                Int32Output = intfilesFound;
            }
            catch (Exception ex)
            {
                //Messages and Warnings
                string errormessage = String.Format(Resources.ERR_SomeError, ex.Message.ToString());;

                // Inner exception text is added only when it is present, so the final message
                // keeps both levels of detail.
                if (ex.InnerException != null && ex.InnerException.ToString().Length > 0)
                {
                    errormessage += String.Format(Resources.ERR_AdditionalErrorInfo, ex.InnerException.ToString());
                }

                // A new Exception is thrown with the combined message and no inner exception, and
                // Int32Output keeps its previous value.
                throw new Exception(errormessage);
            }
            // All work is done synchronously, so the activity closes as soon as Execute returns.
            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// This method sets the activity name
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeComponent()
        {
            this.Name = "deleteFiles";
        }

        #endregion
    }
}
