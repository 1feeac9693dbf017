/*
 * Defines a workflow activity that copies files matching one or more wildcard patterns from a
 * source folder into every folder in a destination list, plus the validator the designer runs on
 * it. At run time Execute expands bound properties and turns the four string-valued flags into
 * booleans. It then collects matching files through the recursive GetFiles helper, and for each
 * pattern and each destination rewrites each file's path from the source root to the destination
 * root and copies it. The flags decide whether subfolders are searched, missing target folders are
 * created, existing files are overwritten, and whether a failure ends the run. The count of
 * successful copies is published through Int32Output once every pattern has been handled; any
 * failure leaves as a rethrown, reformatted exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Management.Instrumentation;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.Windows.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
    /// <summary>
    /// Attributes hook the activity into the designer: icons, localized name and description,
    /// toolbox tree path, the CopyFilesValidator below, and a BindingListSerializer registered for
    /// workflow markup serialization.
    /// </summary>
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.CopyFiles32.png", AssemblyType = typeof(CopyFiles))]
    [LocDescription("ActivityDesc_CopyFiles", typeof(CopyFiles))]
    [ActivityValidator(typeof(CopyFilesValidator))]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [ActivityTreePathAttribute("ActivityTreePath_Windows", typeof(CopyFiles))]
    [Designer(typeof(BaseActivityDesigner))]
    [ToolboxBitmap(typeof(CopyFiles), "Resources.CopyFiles16.png")]
    [LocDisplayName("ActivityName_CopyFiles", typeof(CopyFiles))]
    public class CopyFiles : ActivityBase
    {
        #region Dependency Properties

        public static DependencyProperty SourceFolderProperty = DependencyProperty.Register("SourceFolder", typeof(System.String), typeof(CopyFiles));
        public static DependencyProperty FileNameProperty = DependencyProperty.Register("FileName", typeof(System.String), typeof(CopyFiles));
        /// <summary>
        /// The four flags are registered as object and stored as text such as "True" or "False";
        /// Execute converts them to booleans with GlobalUtilities.GetBooleanValue only after
        /// ExpandStringProperties has run.
        /// </summary>
        public static DependencyProperty IncludeSubDirectoriesProperty = DependencyProperty.Register("IncludeSubDirectories", typeof(System.Object), typeof(CopyFiles));
        public static DependencyProperty CreateDestinationFolderProperty = DependencyProperty.Register("CreateDestinationFolder", typeof(System.Object), typeof(CopyFiles));
        public static DependencyProperty OverwriteExistingFilesProperty = DependencyProperty.Register("OverwriteExistingFiles", typeof(System.Object), typeof(CopyFiles));
        public static DependencyProperty StopCopyOnExceptionProperty = DependencyProperty.Register("StopCopyOnException", typeof(System.Object), typeof(CopyFiles));
        /// <summary>
        /// Holds the number of files copied; written only at the end of an Execute call that threw
        /// nothing.
        /// </summary>
        public static DependencyProperty Int32OutputProperty = DependencyProperty.Register("Int32Output", typeof(System.Int32), typeof(CopyFiles));
        #endregion Dependency Properties

        #region Member variables

        /// <summary>
        /// The destination list is a plain field, not a dependency property; each entry's Value is
        /// read as one destination folder path in Execute, and the validator rejects an empty list.
        /// </summary>
        private BindingList<FolderWithConstructor> _destinationDirectories = new BindingList<FolderWithConstructor>();

        #endregion Member variables

        /// <summary>
        /// These defaults match the values the flag setters restore when given null: no subfolders,
        /// create missing destination folders, no overwrite, keep going after a failure, zero files
        /// copied.
        /// </summary>
        public CopyFiles()
        {
            InitializeComponent();
            this.IncludeSubDirectories = "False";
            this.CreateDestinationFolder = "True";
            this.OverwriteExistingFiles = "False";
            this.StopCopyOnException = "False";
            this.Int32Output = 0;
        }
        #region Input Properties

        /// <summary>
        /// Edited through NamedCollectionEditor; Execute walks the entries in list order, so each
        /// file goes to the first destination before the second.
        /// </summary>
        [LocCategory("Parameters", typeof(CopyFiles))]
        [LocDisplayName("PropName_DestinationFolder", typeof(CopyFiles))]
        [LocDescription("PropDesc_DestinationFolder", typeof(CopyFiles))]
        [Editor(typeof(NamedCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public BindingList<FolderWithConstructor> DestinationDirectories
        {
            get { return _destinationDirectories; }
            set { _destinationDirectories = value; }
        }

        /// <summary>
        /// Source root for the search; Execute trims it, expands it to a full path and strips
        /// trailing separators before using it to rebuild target paths.
        /// </summary>
        [LocCategory("Parameters", typeof(CopyFiles))]
        [LocDisplayName("PropName_SourceFolder", typeof(CopyFiles))]
        [LocDescription("PropDesc_CopyFiles_SourceFolder", typeof(CopyFiles))]
        [Browsable(true)]
        [Editor(typeof(OpenFolderEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string SourceFolder
        {
            get { return (string)base.GetValue(SourceFolderProperty); }
            set { base.SetValue(SourceFolderProperty, value); }
        }

        /// <summary>
        /// Holds one or more search patterns separated by ':', e.g. "*.txt:*.log" gives two
        /// separate passes; each pattern goes straight to DirectoryInfo.GetFiles, so its usual '*'
        /// and '?' wildcards apply.
        /// </summary>
        [LocCategory("Parameters", typeof(CopyFiles))]
        [LocDisplayName("PropName_FileName", typeof(CopyFiles))]
        [LocDescription("PropDesc_FileName", typeof(CopyFiles))]
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string FileName
        {
            get { return (string)base.GetValue(FileNameProperty); }
            set { base.SetValue(FileNameProperty, value); }
        }

        [LocDefaultValue(typeof(string), "Const_False", typeof(CopyFiles), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]
        [LocCategory("Parameters", typeof(CopyFiles))]
        [LocDescription("PropDesc_IncludeSubFolders", typeof(CopyFiles))]
        [LocDisplayName("PropName_IncludeSubFolders", typeof(CopyFiles))]
        [Browsable(true)]
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        public object IncludeSubDirectories
        {
            // Every read refills the static DropDownList.listEntries with a fresh copy of
            // GlobalUtilities.BoolValues, so the dropdown editor is primed with the boolean
            // choices before the stored value is returned; the other three flag getters do the
            // same.
            get 
            {
                System.String[] keys = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(keys, 0);
                DropDownList.listEntries = keys;
                return this.GetValue(IncludeSubDirectoriesProperty);
            }
            set 
            {
                // A non-null value is passed, together with the currently stored value, through
                // EditorHelper.GetStringPropertyValueWithTextEditor, and its string result is what
                // gets stored; the two out strings are discarded. Null instead restores the
                // constructor default "False".
                if (value != null)
                {
                    DependencyProperty prop = IncludeSubDirectoriesProperty;
                    string valueAlreadnAssigned = "";
                    string textEditorBindingString = "";
                    System.String validatedPropertyValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out valueAlreadnAssigned, out textEditorBindingString);
                    base.SetValue(prop, validatedPropertyValue);
                }
                else
                {
                    // To remove any binding and reset the value to the default
                    base.SetValue(IncludeSubDirectoriesProperty, "False");
                }
            }
        }

        /// <summary>
        /// Same getter and setter pattern as IncludeSubDirectories; here null restores "True",
        /// matching the constructor.
        /// </summary>
        [LocCategory("Parameters", typeof(CopyFiles))]
        [LocDefaultValue(typeof(string), "Const_True", typeof(CopyFiles), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]
        [LocDescription("PropDesc_CreateDestinationFolder", typeof(CopyFiles))]
        [LocDisplayName("PropName_CreateDestinationFolder", typeof(CopyFiles))]
        [Browsable(true)]
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        public object CreateDestinationFolder
        {
            get 
            {
                System.String[] keys = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(keys, 0);
                DropDownList.listEntries = keys;
                return this.GetValue(CreateDestinationFolderProperty);
            }
            set 
            {
                if (value != null)
                {
                    DependencyProperty prop = CreateDestinationFolderProperty;
                    string valueAlreadnAssigned = "";
                    string textEditorBindingString = "";
                    System.String validatedPropertyValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out valueAlreadnAssigned, out textEditorBindingString);
                    base.SetValue(prop, validatedPropertyValue);
                }
                else
                {
                    // To remove any binding and reset the value to the default
                    base.SetValue(CreateDestinationFolderProperty, "True");
                }
            }
        }

        /// <summary>
        /// Same pattern; null restores "False". When false, Execute copies with overwrite disabled
        /// and appends an extra hint to the copy-failure message.
        /// </summary>
        [LocCategory("Parameters", typeof(CopyFiles))]
        [LocDefaultValue(typeof(string), "Const_False", typeof(CopyFiles), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]
        [LocDescription("PropDesc_OverwriteExistingFiles", typeof(CopyFiles))]
        [LocDisplayName("PropName_OverwriteExistingFiles", typeof(CopyFiles))]
        [Browsable(true)]
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        public object OverwriteExistingFiles
        {
            get 
            {
                System.String[] keys = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(keys, 0);
                DropDownList.listEntries = keys;
                return this.GetValue(OverwriteExistingFilesProperty);
            }
            set 
            {
                if (value != null)
                {
                    DependencyProperty prop = OverwriteExistingFilesProperty;
                    string valueAlreadnAssigned = "";
                    string textEditorBindingString = "";
                    System.String validatedPropertyValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out valueAlreadnAssigned, out textEditorBindingString);
                    base.SetValue(prop, validatedPropertyValue);
                }
                else
                {
                    // To remove any binding and reset the value to the default
                    base.SetValue(OverwriteExistingFilesProperty, "False");
                }
            }
        }

        /// <summary>
        /// Same pattern; null restores "False". Execute reads it to decide whether folder-listing
        /// errors, same-folder destinations, missing target folders and copy failures end the run
        /// or are passed over.
        /// </summary>
        [LocCategory("Parameters", typeof(CopyFiles))]
        [LocDefaultValue(typeof(string), "Const_False", typeof(CopyFiles), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]
        [LocDescription("PropDesc_StopCopyingFilesOnFirstFailure", typeof(CopyFiles))]
        [LocDisplayName("PropName_StopCopyingFilesOnFirstFailure", typeof(CopyFiles))]
        [Browsable(true)]
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        public object StopCopyOnException
        {
            get 
            {
                System.String[] keys = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(keys, 0);
                DropDownList.listEntries = keys;
                return this.GetValue(StopCopyOnExceptionProperty);
            }
            set 
            {
                if (value != null)
                {
                    DependencyProperty prop = StopCopyOnExceptionProperty;
                    string valueAlreadnAssigned = "";
                    string textEditorBindingString = "";
                    System.String validatedPropertyValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out valueAlreadnAssigned, out textEditorBindingString);
                    base.SetValue(prop, validatedPropertyValue);
                }
                else
                {
                    // To remove any binding and reset the value to the default
                    base.SetValue(StopCopyOnExceptionProperty, "False");
                }
            }
        }

        #endregion Input Properties

        #region Output Properties

        /// <summary>
        /// Read-only output for later activities; it keeps its previous value when Execute fails,
        /// because it is assigned only after all loops finish.
        /// </summary>
        [Output]
        [ShowInWFSEditors]
        [LocCategory("Category_ReadOnlyOutput", typeof(CopyFiles))]
        [LocDefaultValue(typeof(string), "Zero", typeof(CopyFiles), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]
        [LocDisplayName("PropName_NumberofFilesCopied", typeof(CopyFiles))]
        [LocDescription("PropDesc_NumberofFilesCopied", typeof(CopyFiles))]
        [ReadOnly(true)]
        public int Int32Output
        {
            get { return (int)base.GetValue(Int32OutputProperty); }
            set { base.SetValue(Int32OutputProperty, value); }
        }

        #endregion Output Properties

        #region Local helper functions

        /// <summary>
        /// Lists files matching matchPattern in sd and, when srchOption is AllDirectories, recurses
        /// into each subfolder and appends its results, giving a depth-first array with a folder's
        /// own files ahead of its subfolders'. With bStopOnException false, a folder that can't be
        /// listed contributes nothing and the walk goes on; with it true the first error
        /// propagates. The result is null rather than empty only when sd's own listing failed and
        /// no subfolder produced an array.
        /// </summary>
        private System.IO.FileInfo[] GetFiles(System.IO.DirectoryInfo sd, string matchPattern, System.IO.SearchOption srchOption, bool bStopOnException)
        {
            System.IO.FileInfo[] retVal = null;
            try
            {
                // Each level searches only its own folder; depth comes from the recursion below,
                // which passes srchOption along so every subfolder recurses too.
                retVal = sd.GetFiles(matchPattern, System.IO.SearchOption.TopDirectoryOnly);
            }
            catch (Exception e)
            {
                if (bStopOnException)
                {
                    throw e;
                }
            }

            if (srchOption == System.IO.SearchOption.AllDirectories)
            {
                System.IO.DirectoryInfo[] sdNested = null;

                try
                {
                    sdNested = sd.GetDirectories();
                }
                catch (Exception e)
                {
                    if (bStopOnException)
                    {
                        throw e;
                    }
                }

                if (sdNested != null)
                {
                    foreach (System.IO.DirectoryInfo fld in sdNested)
                    {
                        try
                        {
                            // A nested failure that reaches this catch is rethrown when stopping;
                            // otherwise that subfolder is skipped and the loop continues with the
                            // next one.
                            System.IO.FileInfo[] subFolderFiles = GetFiles(fld, matchPattern, srchOption, bStopOnException);
                            if (retVal == null)
                            {
                                retVal = subFolderFiles;
                            }
                            else if (subFolderFiles != null)
                            {
                                // Example: 2 files already collected plus 3 from this subfolder
                                // give a 5-element array, existing entries at 0–1 and the new ones
                                // at 2–4.
                                System.IO.FileInfo[] combinedFiles = new System.IO.FileInfo[retVal.Length + subFolderFiles.Length];
                                retVal.CopyTo(combinedFiles, 0);
                                subFolderFiles.CopyTo(combinedFiles, retVal.Length);
                                retVal = combinedFiles;
                            }
                        }
                        catch (Exception e)
                        {
                            if (bStopOnException)
                            {
                                throw e;
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        #endregion Local helper functions

        /// <summary>
        /// Runs synchronously and closes in one call. Bound properties are expanded first, then the
        /// source folder is checked, then for every pattern the file list is built once and copied
        /// to each destination in turn. Any exception, including the ones raised on purpose inside,
        /// leaves through the outer catch as a plain Exception with a reformatted message.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            #region WF Activity related
            // Evaluate all the fields to check if any of the fields, other than string do have binding set, 
            // as expressions (Python) or they contain binding strings(VC++ Vars).
            base.ExpandStringProperties(executionContext.Activity);
            #endregion WF Activity related

            try
            {
                int filesCopied = 0;
                // A null FileName or SourceFolder fails here with an exception that the outer
                // catch rewraps.
                string propTemp = this.FileName.Trim();

                System.IO.DirectoryInfo srcFolder = null;

                bool stopCopyOnException = GlobalUtilities.GetBooleanValue(this.StopCopyOnException.ToString());
                bool createDestinationFolder = GlobalUtilities.GetBooleanValue(this.CreateDestinationFolder.ToString());
                bool overWriteExistingFiles = GlobalUtilities.GetBooleanValue(this.OverwriteExistingFiles.ToString());
                bool includeSubDirectories = GlobalUtilities.GetBooleanValue(this.IncludeSubDirectories.ToString());
                // AllDirectories makes GetFiles recurse into every subfolder of the source;
                // TopDirectoryOnly keeps it to the source folder itself.
                System.IO.SearchOption searchOption = (includeSubDirectories) ? System.IO.SearchOption.AllDirectories : System.IO.SearchOption.TopDirectoryOnly;
                // Ok, We have a chance that a binding could occur at first or the last, if a binding is finally replaced by an empty string,
                // we need to trim it.
                string propSrcFolder = this.SourceFolder.Trim();

                // Normalize this path
                propSrcFolder = System.IO.Path.GetFullPath(propSrcFolder);
                // GetFullPath resolves a relative path against the process's current directory and
                // throws on an empty one; this normalized form is what later path rewriting
                // matches against each file's FullName.
                srcFolder = new System.IO.DirectoryInfo(propSrcFolder);

                // We need to validate the source directory here
                if (!srcFolder.Exists)
                {
                    // If the source directory does not exist, throw an exception
                    throw new System.IO.DirectoryNotFoundException(string.Format(Resources.ERR_SourceFolderNotFound, Resources.PropName_SourceFolder, propSrcFolder.ToString()));
                }
                else
                {
                    // Trim off any trailing backslash in Source folder. This is required to
                    //  determine the relative path later recursively.
                    while (propSrcFolder.EndsWith(EnglishOnly.DirectorySeparator))
                    {
                        // Example: "C:\Data\\" loses both trailing separators and becomes
                        // "C:\Data", so it lines up with the folder part of each file's FullName.
                        propSrcFolder = propSrcFolder.Substring(0, propSrcFolder.Length - 1);
                    }
                }

                // Iterate through a ':' (colon) separated list of file names
                foreach (string oFilename in propTemp.Split(':'))
                {
                    // Get the list of files to be copied at one shot
                    // Note that we should not traverse the match pattern from the source directory, as this might give us
                    // a huge list of files matching which will slow down our enumerations of setting up the file copies
                    System.IO.FileInfo[] filesToCopy = GetFiles(srcFolder, oFilename, searchOption, stopCopyOnException);
                    // There should atleaset be one file to be copied
                    if (filesToCopy != null && filesToCopy.Length > 0)
                    {
                        // Loop through all the destination folders
                        for (int ctrDst = 0; ctrDst < this.DestinationDirectories.Count; )
                        {
                            // Strip off leading and trailing white spaces
                            string propDstFolder = DestinationDirectories[ctrDst].Value.Trim();
                            // Destination paths get the same trimming but no GetFullPath, so they
                            // are compared and substituted as typed, apart from whitespace and
                            // trailing separators.
                            while (propDstFolder.EndsWith(EnglishOnly.DirectorySeparator))
                            {
                                propDstFolder = propDstFolder.Substring(0, propDstFolder.Length - 1);
                            }
                            // If source and destinations are same, no need to copy
                            if (string.Compare(propSrcFolder, propDstFolder, true) == 0)
                            {
                                // The comparison ignores case. When stopCopyOnException is false
                                // nothing else happens here, and the copy loop below still runs
                                // for this destination.
                                string errorMessage = string.Format(Resources.ERR_SourceAndDestinationFolderSame, propSrcFolder);
                                if (stopCopyOnException)
                                {
                                    // Throw an exception and exit gracefully...
                                    throw new Exception(errorMessage);
                                }
                            }
                            // We are here that means atleast one file must be existing
                            foreach (System.IO.FileInfo f in filesToCopy)
                            {
                                // Get the full path here
                                string filenameTarget = f.FullName.Replace(propSrcFolder, propDstFolder);
                                // The target is built by replacing the source root inside the
                                // file's full path. Example: source "C:\Data", file
                                // "C:\Data\Sub\a.txt" and destination "D:\Out" give
                                // "D:\Out\Sub\a.txt", so subfolder structure is kept;
                                // string.Replace matches case-sensitively and replaces every
                                // occurrence.
                                System.IO.DirectoryInfo dirTarget = new System.IO.DirectoryInfo(System.IO.Path.GetDirectoryName(filenameTarget));
                                // Declare a dir object and check if it exists or not...
                                bool processFile = false;
                                // processFile stays false only when the target folder is missing,
                                // creation is off and stopCopyOnException is false; that file is
                                // then skipped without being counted.
                                if (dirTarget.Exists)
                                {
                                    processFile = true;
                                }
                                else
                                {
                                    if (createDestinationFolder)
                                    {
                                        // try creating here
                                        try
                                        {
                                            // DirectoryInfo.Create also builds any missing parent
                                            // folders, so a nested target such as
                                            // "D:\Out\Sub\Deep" appears in one call.
                                            dirTarget.Create();
                                            processFile = true;
                                        }
                                        catch (Exception e)
                                        {
                                            // A failed folder creation always ends the run,
                                            // whatever stopCopyOnException says.
                                            throw new System.Exception(string.Format(Resources.ERR_CreateFolderFailed, dirTarget.FullName.ToString(), e.Message.ToString()));
                                        }
                                    }
                                    else
                                    {
                                        string errorMessage = string.Format(Resources.ERR_DestinationFolderNotExist, f.FullName.ToString(), filenameTarget.ToString());
                                        if (stopCopyOnException)
                                        {
                                            // Throw an exception and exit gracefully...
                                            throw new Exception(errorMessage);
                                        }
                                    }
                                }
                                // Directory exists...
                                if (processFile)
                                {
                                    // try copying the file here
                                    string fileOpSuccessMessage = "";
                                    string fileOpErrorMessage = "";
                                    Exception copyException = null;
                                    try
                                    {
                                        // With overwrite off, CopyTo throws when the target
                                        // already exists. The counter rises only after a copy
                                        // returns normally, so it counts each file once per
                                        // destination; e.g. 3 files to 2 destinations, all
                                        // succeeding, gives 6.
                                        f.CopyTo(filenameTarget.ToString(), overWriteExistingFiles);
                                        filesCopied++;
                                        fileOpSuccessMessage = string.Format(Resources.MSG_SuccessfullyCopied, f.FullName.ToString(), filenameTarget.ToString());
                                        copyException = null;
                                    }
                                    catch (Exception e)
                                    {
                                        // On failure, fileOpSuccessMessage carries the copy-failed
                                        // headline and fileOpErrorMessage the cause, with the
                                        // overwrite hint added when overwriting was off, since an
                                        // existing target is one way for the copy to fail.
                                        copyException = e;
                                        fileOpSuccessMessage = string.Format(Resources.ERR_CopyFailed, f.FullName.ToString(), filenameTarget.ToString());
                                        fileOpErrorMessage = string.Format(Resources.ERR_SomeError, e.Message.ToString());
                                        if (!overWriteExistingFiles)
                                        {
                                            fileOpErrorMessage += Resources.ERR_OverwriteExistingFilesFalseSuffix;
                                        }
                                    }
                                    finally
                                    {
                                        // The combined message is raised only for a failed copy
                                        // with stopCopyOnException set; otherwise the failed file
                                        // is passed over and the loop moves on to the next file.
                                        string loadLogMessage = fileOpSuccessMessage + EnglishOnly.Period + EnglishOnly.EmptySpace + fileOpErrorMessage.ToString();
                                        if (copyException != null)
                                        {
                                            if (stopCopyOnException)
                                            {
                                                // Throw an exception and exit gracefully...
                                                throw new Exception(loadLogMessage);
                                            }
                                        }
                                    }
                                    // Copy operation completed...
                                }
                            }
                            // Because the counter advances at the bottom, any exception above
                            // leaves the loop before the next destination is tried.
                            ctrDst++;
                        }
                    }
                    else
                    {
                        // A pattern with no matches, or whose listing failed with stopping off,
                        // ends the run regardless of stopCopyOnException, so files for earlier
                        // patterns may already have been copied.
                        throw new System.Exception(string.Format(Resources.ERR_NoFilesFoundMatchingCriteria, propTemp.ToString()));
                    }
                }
                // Reached only when every pattern and destination was processed without a thrown
                // exception.
                this.Int32Output = filesCopied;
            }
            catch (Exception ex)
            {
                // Rewraps any failure as a plain Exception whose message is ERR_SomeError around
                // the original message, plus the full inner exception text when there is one; the
                // original exception object is not attached as InnerException.
                string ErrorMessage = string.Format(Resources.ERR_SomeError, ex.Message.ToString());
                if (ex.InnerException != null && ex.InnerException.ToString().Length > 0)
                {
                    ErrorMessage += string.Format(Resources.ERR_AdditionalErrorInfo, ex.InnerException.ToString());
                }
                throw new Exception(ErrorMessage);
            } // End of try - catch block

            // Reached only on success; returning Closed tells the workflow runtime the activity
            // finished within this single call.
            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// Sets the default activity name "copyFiles" on each new instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "copyFiles";
        }
    }

    /// <summary>
    /// Design-time checks for CopyFiles; each problem becomes a ValidationError numbered 101,
    /// marked as an error rather than a warning and tied to a property name from EnglishOnly.
    /// </summary>
    public class CopyFilesValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            CopyFiles THIS = obj as CopyFiles;
            ValidationErrorCollection retVal = new ValidationErrorCollection();
            // Checks run only for a CopyFiles that sits inside a parent activity; otherwise the
            // collection comes back empty.
            if ((THIS != null) && (THIS.Parent != null))
            {
                // DestinationDirectories collection
                {
                    if (THIS.DestinationDirectories.Count == 0)
                    {
                        retVal.Add(new ValidationError(Resources.VALERR_DestinationDirectoriesCount, 101, false, EnglishOnly.Activity_Prop_DestinationDirectories));
                    }
                }
                // FileName
                {
                    // Unlike FileExistsValidator, the text properties here are checked only
                    // through StringValidates, with no separate binding test.
                    if (!(GlobalUtilities.StringValidates(THIS, THIS.FileName, CopyFiles.FileNameProperty)))
                    {
                        retVal.Add(new ValidationError(Resources.VALERR_FileName, 101, false, EnglishOnly.Activity_Prop_FileName));
                    }
                }
                // SourceFolder
                {
                    if (!(GlobalUtilities.StringValidates(THIS, THIS.SourceFolder, CopyFiles.SourceFolderProperty)))
                    {
                        retVal.Add(new ValidationError(Resources.VALERR_SourceDirectory, 101, false, EnglishOnly.Activity_Prop_SourceFolder));
                    }
                }
                // IncludeSubDirectories
                {
                    // ValidateObjectBindings is consulted first; only when it returns false is the
                    // value checked as a boolean string. The ToString() call relies on the flag
                    // being non-null, which the setters keep by storing a default for null.
                    bool retBoolObj = ActivityUtilities.LocalUtilities.ValidateObjectBindings(THIS, CopyFiles.IncludeSubDirectoriesProperty, THIS.IncludeSubDirectories, ref retVal);
                    if (!retBoolObj)
                    {
                        ActivityUtilities.LocalUtilities.ValidateStringAsBoolean(THIS, CopyFiles.IncludeSubDirectoriesProperty, THIS.IncludeSubDirectories.ToString(), ref retVal);
                    }
                }
                // CreateDestinationFolder
                {
                    bool retBoolObj = ActivityUtilities.LocalUtilities.ValidateObjectBindings(THIS, CopyFiles.CreateDestinationFolderProperty, THIS.CreateDestinationFolder, ref retVal);
                    if (!retBoolObj)
                    {
                        ActivityUtilities.LocalUtilities.ValidateStringAsBoolean(THIS, CopyFiles.CreateDestinationFolderProperty, THIS.CreateDestinationFolder.ToString(), ref retVal);
                    }
                }
                // OverwriteExistingFiles
                {
                    bool retBoolObj = ActivityUtilities.LocalUtilities.ValidateObjectBindings(THIS, CopyFiles.OverwriteExistingFilesProperty, THIS.OverwriteExistingFiles, ref retVal);
                    if (!retBoolObj)
                    {
                        ActivityUtilities.LocalUtilities.ValidateStringAsBoolean(THIS, CopyFiles.OverwriteExistingFilesProperty, THIS.OverwriteExistingFiles.ToString(), ref retVal);
                    }
                }
                // StopCopyOnException
                {
                    bool retBoolObj = ActivityUtilities.LocalUtilities.ValidateObjectBindings(THIS, CopyFiles.StopCopyOnExceptionProperty, THIS.StopCopyOnException, ref retVal);
                    if (!retBoolObj)
                    {
                        ActivityUtilities.LocalUtilities.ValidateStringAsBoolean(THIS, CopyFiles.StopCopyOnExceptionProperty, THIS.StopCopyOnException.ToString(), ref retVal);
                    }
                }

                // Appends the same shared stop-on-error check that FileExistsValidator also runs,
                // into the same collection.
                ActivityUtilities.LocalUtilities.ValidateStopOnError(THIS, ref retVal);
            }
            return retVal;
        }
    }
}
