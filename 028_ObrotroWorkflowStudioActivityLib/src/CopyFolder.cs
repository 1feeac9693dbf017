/*
 * Copies every file under a source folder into a destination folder, keeping the same relative
 * layout, and reports how many files were copied. The designer-facing values are stored as
 * dependency properties, and the three flag properties hold text that Execute turns into booleans.
 * Execute normalises both paths and asks the recursive GetFiles helper for every file plus the
 * folders that yield no files. It then copies each file to its mapped path and recreates those
 * file-less folders. Whether a failure ends the run depends on the stop flag, but a failed folder
 * creation always ends it, and every exception raised inside Execute's main try block is rewrapped
 * with a formatted message.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Collections.Generic;

using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.Windows.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using System.IO;

namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
    [ToolboxBitmap(typeof(CopyFolder), "Resources.CopyFolder16.png")]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = "Resources.CopyFolder32.png",
    AssemblyType = typeof(CopyFolder))]
    [LocDisplayName("ActivityName_CopyFolder", typeof(CopyFolder))]
    [LocDescription("ActivityDesc_CopyFolder", typeof(CopyFolder))]
    [ActivityValidator(typeof(CopyFolderValidator))]
    [ActivityTreePath("ActivityTreePath_Windows", typeof(CopyFolder))]
    public class CopyFolder : ActivityBase
    {
        /// <summary>
        /// Sets the design name first, then seeds the three flags through their own setters, so the
        /// defaults pass through the same editor helper as user input; Int32Output starts at 0 and
        /// only changes when Execute reaches the end of a run.
        /// </summary>
        public CopyFolder()
        {
            InitializeComponent();
            // Initialize the properties to the defaults.
            CreateDestinationDirectory = EnglishOnly.Const_True;
            OverwriteExistingFiles = EnglishOnly.Const_False;
            StopCopyOnException = EnglishOnly.Const_False;
            Int32Output = 0;
        }

        /// Define the dependency properties

        #region Copy_Folder_Activity_Dependency_Properties_Region
        // standard input params
        public static DependencyProperty SourceDirectoryProperty = DependencyProperty.Register("SourceDirectory", typeof(string), typeof(CopyFolder));
        public static DependencyProperty DestinationDirectoryProperty = System.Workflow.ComponentModel.DependencyProperty.Register("DestinationDirectory", typeof(string), typeof(CopyFolder));
        /// <summary>
        /// The three flag properties are registered as object rather than bool so they can hold the
        /// text picked in the drop-down editor; Execute converts them with GetBooleanValue at run
        /// time.
        /// </summary>
        public static DependencyProperty CreateDestinationDirectoryProperty = System.Workflow.ComponentModel.DependencyProperty.Register("CreateDestinationDirectory", typeof(object), typeof(CopyFolder));
        public static DependencyProperty OverwriteExistingFilesProperty = System.Workflow.ComponentModel.DependencyProperty.Register("OverwriteExistingFiles", typeof(object), typeof(CopyFolder));
        public static DependencyProperty StopCopyOnExceptionProperty = System.Workflow.ComponentModel.DependencyProperty.Register("StopCopyOnException", typeof(object), typeof(CopyFolder));
        // output param
        public static DependencyProperty Int32OutputProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Int32Output", typeof(int), typeof(CopyFolder));
        #endregion

        #region My_Properties_Region
        // activity state variables

        /// <summary>
        /// Specify the folder that you want to copy (mandatory)
        /// </summary>
        [LocDisplayNameAttribute("PropName_SourceFolder", typeof(CopyFolder))]
        [LocCategoryAttribute("Parameters", typeof(CopyFolder))]
        [LocDescription("PropDesc_SourceFolder", typeof(CopyFolder))]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.OpenFolderEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string SourceDirectory
        {
            get
            {
                return ((string)(base.GetValue(CopyFolder.SourceDirectoryProperty)));
            }
            set
            {
                base.SetValue(CopyFolder.SourceDirectoryProperty, value);
            }
        }

        /// <summary>
        /// Specify destination folder to which you want to copy (mandatory)
        /// </summary>
        [LocDisplayNameAttribute("PropName_DestinationFolder", typeof(CopyFolder))]
        [LocCategoryAttribute("Parameters", typeof(CopyFolder))]
        [LocDescription("PropDesc_DestinationFolder", typeof(CopyFolder))]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.OpenFolderEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string DestinationDirectory
        {
            get
            {
                return ((string)(base.GetValue(CopyFolder.DestinationDirectoryProperty)));
            }
            set
            {
                base.SetValue(CopyFolder.DestinationDirectoryProperty, value);
            }
        }

        /// <summary>
        /// Measure if create destination floder when it doesn't exist.
        /// </summary>
        [LocDisplayNameAttribute("PropName_CreateDestinationFolder", typeof(CopyFolder))]
        [LocCategoryAttribute("Parameters", typeof(CopyFolder))]
        [LocDescription("PropDesc_CreateDestinationFolder", typeof(CopyFolder))]
        [LocDefaultValue(typeof(string), "Const_True", typeof(CopyFolder), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        public object CreateDestinationDirectory
        {
            get
            {
                // Each flag getter refills the static entry list of the DropDownList editor with a
                // fresh copy of GlobalUtilities.BoolValues, so the editor offers the boolean
                // choices for whichever flag was read last.
                string[] listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(listEntries, 0);
                DropDownList.listEntries = listEntries;
                return base.GetValue(CopyFolder.CreateDestinationDirectoryProperty);
            }
            set
            {
                // A non-null value goes through EditorHelper, which works out the string to store
                // from the new value and the current one; null stores the literal text True
                // instead.
                if (value != null)
                {
                    string initValue;
                    DependencyProperty dProp = CopyFolder.CreateDestinationDirectoryProperty;
                    string userData;
                    string strValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(dProp), this, dProp, out initValue, out userData);
                    base.SetValue(dProp, strValue);
                }
                else
                    base.SetValue(CopyFolder.CreateDestinationDirectoryProperty, "True");
            }
        }

        /// <summary>
        /// Specify whether you want the existing file with the same name in destination folder to be overwrite. The default is False which doesn't overwrite an existing file.
        /// </summary>
        [LocDisplayNameAttribute("PropName_OverwriteExistingFiles", typeof(CopyFolder))]
        [LocCategoryAttribute("Parameters", typeof(CopyFolder))]
        [LocDescription("PropDesc_OverwriteExistingFiles", typeof(CopyFolder))]
        [LocDefaultValue(typeof(string), "Const_False", typeof(CopyFolder), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        public object OverwriteExistingFiles
        {
            get
            {
                // Same editor-list refill as in CreateDestinationDirectory.
                string[] listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(listEntries, 0);
                DropDownList.listEntries = listEntries;
                return base.GetValue(CopyFolder.OverwriteExistingFilesProperty);
            }
            set 
            {
                // Same pattern as CreateDestinationDirectory, except that null stores the text
                // False.
                if (value != null)
                {
                    string initValue;
                    DependencyProperty dProp = CopyFolder.OverwriteExistingFilesProperty;
                    string userData;
                    string strValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(dProp), this, dProp, out initValue, out userData);
                    base.SetValue(dProp, strValue);
                }
                else
                    base.SetValue(CopyFolder.OverwriteExistingFilesProperty, "False");
            }
        }

        /// <summary>
        /// Specify whether copying stops at the first failure. The default is False.
        /// </summary>
        [LocDisplayNameAttribute("PropName_StopCopyingFolderOnFirstFailure", typeof(CopyFolder))]
        [LocCategoryAttribute("Parameters", typeof(CopyFolder))]
        [LocDescription("PropDesc_StopCopyingFolderOnFirstFailure", typeof(CopyFolder))]
        [Browsable(true)]
        [LocDefaultValue(typeof(string), "Const_False", typeof(CopyFolder), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        public object StopCopyOnException
        {
            get
            {
                string[] listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(listEntries, 0);
                DropDownList.listEntries = listEntries;
                return base.GetValue(CopyFolder.StopCopyOnExceptionProperty);
            }
            set
            {
                // Same pattern as OverwriteExistingFiles: null stores the text False.
                if (value != null)
                {
                    string initValue;
                    DependencyProperty dProp = CopyFolder.StopCopyOnExceptionProperty;
                    string userData;
                    string strValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(dProp), this, dProp, out initValue, out userData);
                    base.SetValue(dProp, strValue);
                }
                else
                    base.SetValue(CopyFolder.StopCopyOnExceptionProperty, "False");
            }
        }

        /// <summary>
        /// Details of the number of files copied will be available in the output parameter 'NumberOfFilesCopied' post execution of the activity.
        /// </summary>
        [LocDisplayNameAttribute("PropName_NumberofFilesCopied", typeof(CopyFolder))]
        [LocCategoryAttribute("Category_ReadOnlyOutput", typeof(CopyFolder))]
        [LocDescription("PropDesc_NumberofFilesCopied", typeof(CopyFolder))]
        [ReadOnly(true)]
        [OutputAttribute]
        public int Int32Output
        {
            get
            {
                return ((int)(base.GetValue(CopyFolder.Int32OutputProperty)));
            }
            set
            {
                base.SetValue(CopyFolder.Int32OutputProperty, value);
            }
        }
        #endregion

        #region Helper_Methods
        /// <summary>
        /// Recursively gathers the files of sd matching matchPattern: its own files come first,
        /// then each subfolder's results in listing order, concatenated into one array. Folders
        /// that contribute no files are returned through emptyDirs, which stays null when there are
        /// none. Listing and recursion errors are rethrown only when bStopOnException is true;
        /// otherwise the failing level is skipped, so the result can be partial or null.
        /// </summary>
        private FileInfo[] GetFiles(DirectoryInfo sd, string matchPattern, SearchOption srchOption, bool bStopOnException, out List<DirectoryInfo> emptyDirs)
        {
            emptyDirs = null;
            FileInfo[] listFiles = null;
            try
            {
                // Only the top level is listed here, and depth comes from the recursive call
                // below, so one unreadable subfolder does not stop the listing of its siblings.
                listFiles = sd.GetFiles(matchPattern, SearchOption.TopDirectoryOnly);
            }
            catch (Exception ex)
            {
                if (bStopOnException)
                    throw ex;
            }

            // With TopDirectoryOnly the method returns right after this listing and never reports
            // empty folders.
            if (srchOption == SearchOption.AllDirectories)
            {
                DirectoryInfo[] listDirs = null;
                try
                {
                    // If listing fails with the flag off, listDirs stays null, and the branch
                    // below treats sd as having no subfolders.
                    listDirs = sd.GetDirectories();
                }
                catch (Exception ex)
                {
                    if (bStopOnException)
                        throw ex;
                }

                if (listDirs != null && listDirs.Length > 0)
                {
                    foreach (DirectoryInfo di in listDirs)
                    {
                        // Each subfolder has its own try, so with the flag off a failure inside
                        // one subfolder loses only that subtree's results.
                        try
                        {
                            List<DirectoryInfo> emptyExtendDirs;
                            FileInfo[] listExtendFiles = GetFiles(di, matchPattern, srchOption, bStopOnException, out emptyExtendDirs);

                            // If nothing has been collected yet, the child's array is taken as is,
                            // even when it is null or empty; otherwise a new array holds this
                            // level's files followed by the child's. For example, 2 files here and
                            // 3 below give an array of 5 with the 2 first.
                            if (listFiles == null || listFiles.Length == 0)
                                listFiles = listExtendFiles;
                            else if (listExtendFiles != null && listExtendFiles.Length > 0)
                            {
                                // concatenate two arrays
                                FileInfo[] arrFiles = new FileInfo[listFiles.Length + listExtendFiles.Length];
                                listFiles.CopyTo(arrFiles, 0);
                                listExtendFiles.CopyTo(arrFiles, listFiles.Length);
                                listFiles = arrFiles;
                            }

                            // A child that yielded no files is added so the caller can recreate
                            // it. A childless empty leaf has already added itself in its nested
                            // call, so it can appear twice; Execute only creates folders that are
                            // missing, so a repeat does no further work.
                            if (listExtendFiles == null || listExtendFiles.Length == 0)
                            {
                                if (emptyExtendDirs == null)
                                    emptyExtendDirs = new List<DirectoryInfo>();
                                emptyExtendDirs.Add(di);
                            }

                            // Merges the child's empty folders into this level's list, creating
                            // the list on first use so it stays null when nothing is empty.
                            if (emptyExtendDirs != null)
                            {
                                if (emptyDirs == null)
                                    emptyDirs = new List<DirectoryInfo>();
                                emptyDirs.AddRange(emptyExtendDirs);
                            }
                        }
                        catch (Exception ex)
                        {
                            if (bStopOnException)
                                throw ex;
                        }
                    }
                }
                else if (listFiles == null || listFiles.Length == 0)
                {
                    // Reached only when sd has no listed subfolders and no files. sd itself is
                    // reported, which is how a source folder with nothing in it still gets its
                    // destination created.
                    if (emptyDirs == null)
                        emptyDirs = new List<DirectoryInfo>();
                    emptyDirs.Add(sd);
                }
            }
            return listFiles;
        }
        # endregion

        #region Activity_Execute_Method
        /// <summary>
        /// Execute the activity
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Runs before any property is read; it sits outside the try, so its exceptions are not
            // rewrapped by the catch below.
            base.ExpandStringProperties(executionContext.Activity);
            try
            {
                // Prepare variable to input paramenters
                string srcDir = this.SourceDirectory.Trim();
                string dstDir = this.DestinationDirectory.Trim();
                // The flags are stored as text, so each one is turned into a string and converted
                // with GetBooleanValue.
                bool stopOnError = GlobalUtilities.GetBooleanValue(this.StopCopyOnException.ToString());
                bool fOverwrite = GlobalUtilities.GetBooleanValue(this.OverwriteExistingFiles.ToString());
                bool fCreateNotExistDir = GlobalUtilities.GetBooleanValue(this.CreateDestinationDirectory.ToString());

                // Convert to full path
                srcDir = Path.GetFullPath(srcDir);

                // Test to existential source directory
                DirectoryInfo srcDirInfo = new DirectoryInfo(srcDir.ToString());
                // A missing source throws here, and the catch at the end rewraps it, so the caller
                // sees a plain Exception whose message contains this one.
                if (!srcDirInfo.Exists)
                    throw new System.IO.DirectoryNotFoundException(string.Format(Resources.ERR_SourceFolderNotFound, Resources.PropName_SourceFolder, srcDir.ToString()));
                else
                {
                    // Normalize folder path string
                    while (dstDir.EndsWith(@"\"))
                        dstDir = dstDir.Substring(0, dstDir.Length - 1);
                    // Trailing backslashes are stripped from both paths so that the comparison and
                    // the later substitution line up. For example, D:\b\\ becomes D:\b.
                    while (srcDir.EndsWith(@"\"))
                        srcDir = srcDir.Substring(0, srcDir.Length - 1);

                    // Raise an exception if source and destination file poth are same
                    if (String.Compare(srcDir, dstDir, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // When the two paths match ignoring case, the run stops only if
                        // stopOnError is true; otherwise the message is dropped and copying
                        // continues.
                        string strExceptionMsg = string.Format(Resources.ERR_SourceAndDestinationFolderSame, srcDir);
                        if (stopOnError)
                            throw new Exception(strExceptionMsg);
                    }
                    // Set initial value for return status variable
                    int numberofFilesCopied = 0;

                    // Getting empty directories
                    List<DirectoryInfo> emptyDirs = null;

                    // Copy every file as non-recursive loop
                    FileInfo[] fileInfos = GetFiles(srcDirInfo, "*.*", SearchOption.AllDirectories, false, out emptyDirs);
                    // GetFiles is called with bStopOnException false, so unreadable folders are
                    // skipped whatever stopOnError says; a null result is swapped for an empty
                    // array so the loop simply does nothing.
                    foreach (FileInfo fromFileInfoGot in fileInfos ?? new FileInfo[0])
                    {
                        string fromFile = fromFileInfoGot.FullName;

                        // Create destination directory if that doesn't exist existing
                        string strTargetFile = fromFile.Replace(srcDir, dstDir);
                        // The target is made by putting dstDir in place of srcDir in the file's
                        // full path. For example, source C:\a, destination D:\b and file
                        // C:\a\x\f.txt give D:\b\x\f.txt, whose folder D:\b\x is checked here.
                        DirectoryInfo dirInfoDst = new DirectoryInfo(Path.GetDirectoryName(strTargetFile));
                        bool fDestDirPreared = false;
                        if (dirInfoDst.Exists)
                            fDestDirPreared = true;
                        else
                        {
                            // A failed folder creation always ends the run, whatever stopOnError
                            // says; if creation is turned off and the folder is missing, the file
                            // is skipped unless stopOnError makes that fatal.
                            if (fCreateNotExistDir)
                            {
                                try
                                {
                                    dirInfoDst.Create();
                                    fDestDirPreared = true;
                                }
                                catch (Exception errCreateFolder)
                                {
                                    throw new Exception(string.Format(Resources.ERR_CreateFolderFailed, dirInfoDst.FullName.ToString(), errCreateFolder.Message.ToString()));
                                }
                            }
                            else
                            {
                                string strExceptionMsg = string.Format(Resources.ERR_DestinationFolderNotExist, fromFileInfoGot.FullName.ToString(), strTargetFile.ToString());
                                if (stopOnError)
                                    throw new Exception(strExceptionMsg);
                            }
                        }

                        // Do copy the file
                        if (fDestDirPreared)
                        {
                            // Message texts are reset for each file so that a failure message from
                            // one file never carries into the next.
                            string strMessage = "";
                            string strDetailMsg = "";
                            Exception errStore = null;
                            try
                            {
                                // Execute to copy single file
                                fromFileInfoGot.CopyTo(strTargetFile.ToString(), fOverwrite);
                                // The count rises only after CopyTo returns, so Int32Output counts
                                // only files that were actually written.
                                numberofFilesCopied++;

                                // Setting success message
                                strMessage = string.Format(Resources.MSG_SuccessfullyCopied, fromFileInfoGot.FullName.ToString(), strTargetFile.ToString());
                                errStore = null;
                            }
                            catch (Exception ex)
                            {
                                errStore = ex;

                                // Setting error message
                                strMessage = string.Format(Resources.ERR_CopyFailed, fromFileInfoGot.FullName.ToString(), strTargetFile.ToString());
                                strDetailMsg = string.Format(Resources.ERR_SomeError,ex.Message.ToString());

                                // With overwrite off, CopyTo throws when the target already
                                // exists, so the overwrite suffix resource is added to the detail
                                // text.
                                if (fOverwrite == false)
                                    strDetailMsg += Resources.ERR_OverwriteExistingFilesFalseSuffix;
                            }
                            finally
                            {
                                // Concatenate two messages (Main, Sub)
                                string strExceptionMsg = string.Format(Resources.ERR_ConcatSentences, strMessage, strDetailMsg.ToString());
                                // A non-null errStore marks a failed copy. Throwing here is what
                                // stops the loop under stopOnError; without that flag the loop
                                // moves on to the next file.
                                if (errStore != null)
                                {
                                    // Rise a exception if copy error is occured if a specified variable are true
                                    if (stopOnError)
                                        throw new Exception(strExceptionMsg);
                                }
                            }
                        }
                    }

                    // Recreates the folders GetFiles reported as file-less, using the same
                    // srcDir-to-dstDir substitution as for files.
                    if (emptyDirs != null)
                    {
                        foreach (DirectoryInfo di in emptyDirs)
                        {
                            string strTargetDir = di.FullName.Replace(srcDir, dstDir);

                            // Append this symbol, if that is not exist
                            if (!strTargetDir.EndsWith(EnglishOnly.DirectorySeparator))
                                strTargetDir += EnglishOnly.DirectorySeparator;

                            // With a trailing backslash, Path.GetDirectoryName returns the folder
                            // itself rather than its parent. For example, D:\b\x\ gives D:\b\x.
                            DirectoryInfo dirInfoDst = new DirectoryInfo(Path.GetDirectoryName(strTargetDir));
                            if (dirInfoDst.Exists == false)
                            {
                                // Same rule as for files: a failed creation always throws, while a
                                // missing folder with creation turned off throws only under
                                // stopOnError.
                                if (fCreateNotExistDir)
                                {
                                    try
                                    {
                                        dirInfoDst.Create();
                                    }
                                    catch (Exception errCreateFolder)
                                    {
                                        throw new Exception(string.Format(Resources.ERR_CreateFolderFailed, dirInfoDst.FullName.ToString(), errCreateFolder.Message.ToString()));
                                    }
                                }
                                else
                                {
                                    string strExceptionMsg = string.Format(Resources.ERR_CopyEmptyFolderFailed, di.FullName.ToString(), strTargetDir.ToString());
                                    if (stopOnError)
                                        throw new Exception(strExceptionMsg);
                                }
                            }
                        }            
                    }

                    // set value for status variable
                    this.Int32Output = numberofFilesCopied;
                }
            }
            catch (Exception ex)
            {
                // Every exception from the try, including the ones thrown on purpose above, is
                // rewrapped. Its message goes into ERR_SomeError and any inner exception's full
                // text is appended. Int32Output then keeps its earlier value, because the
                // assignment at the end of the try was never reached.
                string strExceptionMsg = string.Format(Resources.ERR_SomeError, ex.Message.ToString());
                if (ex.InnerException != null && ex.InnerException.ToString().Length > 0)
                    strExceptionMsg += string.Format(Resources.ERR_AdditionalErrorInfo, ex.InnerException.ToString());
                throw new Exception(strExceptionMsg);
            }
            // The activity completes within this single call and closes immediately.
            return ActivityExecutionStatus.Closed;
        }
        # endregion

        #region Generated_Code
        /// <summary>
        /// Gives new instances the name copyFolder; the constructor calls it before seeding the
        /// properties.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "copyFolder";
        }
        #endregion
    }
}
