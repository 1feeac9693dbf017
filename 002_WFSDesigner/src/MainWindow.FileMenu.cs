/*
 * Handles the File menu commands of the main designer window, plus the enable check for starting a
 * workflow. Most CanExecute handlers enable a command only when a WorkflowCore is loaded and
 * WorkflowStopCommand reports it cannot execute; the save handlers also check ViewMode and the
 * shared isExecuting flag. A plain save writes the dirty editor tabs and the workflow, then runs
 * FileSaveProjectCommand, which sets lastProjectSaveSucceeded only when the project save does not
 * throw. Closing a project reads that flag to decide whether to close after a "Yes" on the save
 * prompt. Save-as writes a staged copy to a temp folder and copies it to the chosen place before
 * reopening it from there.
 */
using System;
using System.Drawing.Imaging;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Input;
using Microsoft.Win32;
using System.IO;
using System.Configuration;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using ActiproSoftware.SyntaxEditor;
using DAL;
using WFSDesignerLibrary;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using System.Workflow.Activities;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Tracking;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Activities.Rules;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.Services;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;


namespace WFSDesigner
{
    /// <summary>
    /// Application entry.
    /// </summary>
    public partial class MainWindow : Window, IWorkflowEventClientCallback, IUserInterfaceService
    {
        // Set when the last save-project command wrote the project without an error.
        private bool lastProjectSaveSucceeded;

        #region UI Handlers

        #region File menu handlers

        /// <summary>
        /// File Open Command: Opens existing WorkflowProject file.
        /// </summary>           
        private void FileOpenProjectCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Opening depends only on WorkflowStopCommand's own CanExecute logic: open is enabled
            // exactly when stop is not.
            e.CanExecute = (!MainWindow.WorkflowStopCommand.CanExecute(null, this));
        }

        /// <summary>
        /// Asks for a project file; if a project is loaded, it is closed through
        /// FileCloseProjectCommand so the save prompt runs. The new file is opened only if no
        /// project remains afterwards, so a cancelled prompt or a failed save leaves the current
        /// project open and skips the open.
        /// </summary>
        private void FileOpenProjectCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                OpenFileDialog proj = new OpenFileDialog();
                // The dialog filter text comes from the resources, and browsing starts in
                // Globals.WorkflowFoldersPath.
                proj.Filter = global::WFSDesigner.Properties.Resources.OpenDialogFilter;
                proj.InitialDirectory = Globals.WorkflowFoldersPath;
                if (proj.ShowDialog() == true)
                {
                    // Closing through the routed command, rather than calling CloseWorkflowProject
                    // directly, lets the unsaved-changes prompt run first.
                    if (this.Model.Project!=null)
                        MainWindow.FileCloseProjectCommand.Execute(null, this);

                    //Close our CurrentProject before opening new one
                    if (this.Model == null || this.Model.Project == null)
                    {
                        // Project is checked again because the close above may have been cancelled
                        // or its save may have failed.
                        OpenWorkflowProject(proj.FileName);
                    }
                }
            }
            finally
            {
                // Resets the status bar even when the dialog or the open throws.
                WriteStatusMessage(WFSDesigner.Properties.Resources.Ready);
            }             
        }

        /// <summary>
        /// File Close Command - Closes the current application and exits.
        /// </summary>
        private void FileCloseProjectCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Closing needs a loaded WorkflowCore and requires that WorkflowStopCommand cannot
            // execute.
            if (this.model != null && this.model.WorkflowCore != null && !WorkflowStopCommand.CanExecute(null, this))
                e.CanExecute = true;
            else
                e.CanExecute = false;

        }

        /// <summary>
        /// Checks for unsaved edits in this order: code files, then XOML files, then the project
        /// itself, stopping at the first dirty one. Yes saves and closes only after a successful
        /// project save, No closes without saving, and Cancel leaves everything as it is. Nothing
        /// happens when no project is loaded.
        /// </summary>
        private void FileCloseProjectCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Check if any user edits in Code Files in memory were changed 
            if (this.Model.Project != null)
            {
                // Set as soon as one source of unsaved edits is found, so the later loops and the
                // project flag are skipped.
                var dirty = false;
                foreach (ProjectCodeFile codefile in this.Model.Project.GetCodeFiles())
                {
                    if (codefile.IsDirty)
                    {
                        dirty = true;
                        break;
                    }
                }
                // Check if any user edits in XOML Files in memory were changed 

                if (!dirty)
                {
                    foreach (ProjectXomlFile xomlfile in this.Model.Project.GetXomlFiles())
                    {
                        if (xomlfile.IsDirty)
                        {
                            dirty = true;
                            break;
                        }
                    }
                }

                // Check if any user edits in the workflow document in memory were changed 
                if (!dirty)
                {
                    // The project's own IsDirty is consulted only when no code or XOML file is
                    // dirty.
                    dirty = this.Model.Project.IsDirty;
                }

                if (dirty)
                {
                    // The prompt has Yes, No and Cancel buttons, with Yes as the default.
                    MessageBoxResult result = MessageBox.Show(global::WFSDesigner.Properties.Resources.SaveChangesPrompt,
                        global::WFSDesigner.Properties.Resources.WorkflowStudio,
                        MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Yes);

                    if (result == MessageBoxResult.Yes)
                    {
                        // Passing a null parameter means the project file is saved as well. The
                        // project is closed only when the project save succeeded.
                        lastProjectSaveSucceeded = false;
                        // With a null parameter, FileSaveCommandExecute finishes by running
                        // FileSaveProjectCommand, and only that handler sets the flag to true. The
                        // flag is cleared just before, so a true value left over from an earlier
                        // save cannot close a project whose save did not complete.
                        FileSaveCommand.Execute(null, this);
                        if (lastProjectSaveSucceeded)
                            CloseWorkflowProject();
                    }
                    else if (result == MessageBoxResult.No)
                    {
                        // No discards the in-memory edits and closes at once.
                        CloseWorkflowProject();
                    }
                }
                else
                {
                    CloseWorkflowProject();
                }

                // Asks WPF to re-query all CanExecute handlers, because most of them depend on the
                // loaded project.
                CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// File Save Command: Saves the contents of the current file.
        /// </summary>
        private void FileSaveCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Return false if version created in DB is not supposed to be saved
            if (this.ViewMode == DesignerViewMode.NoSavesAllowed)
            {
                // A designer opened in NoSavesAllowed mode never enables the save command.
                e.CanExecute = false;
                return;
            }

            // isExecuting is raised while FileSaveCommandExecute runs, so the save cannot be
            // started again until it finishes.
            if (isExecuting)
            {
                e.CanExecute = false;
                return;
            }

            // Apart from the checks above, saving follows the same rule as closing: a loaded
            // WorkflowCore, and WorkflowStopCommand unable to execute.
            if (this.model != null && this.model.WorkflowCore != null && !WorkflowStopCommand.CanExecute(null, this))
                e.CanExecute = true;
            else
                e.CanExecute = false;
        }

        /// <summary>
        /// Saves every open editor tab, then the code-beside document if no tab holds it. Unless
        /// the parameter is an EditorTabControl, it then runs the project save. There is no catch
        /// here: exceptions propagate, and the finally block still restores the cursor, the status
        /// bar and isExecuting.
        /// </summary>
        private void FileSaveCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            isExecuting = true;
            // The requery runs right after isExecuting is raised, so the save buttons turn
            // disabled while the save is in progress.
            CommandManager.InvalidateRequerySuggested();
            this.Cursor = Cursors.Wait;

            try
            {
                // Iterate over Project Files and save 
                foreach (System.Windows.Controls.TabItem tabItem in tabControlEdit.MainTabControl.Items)
                {
                    if (tabItem.Tag is ProjectCodeFile)
                    {
                        var codeFile = (ProjectCodeFile)tabItem.Tag;

                        // Only save if the file was touched
                        if (codeFile.IsDirty)
                        {
                            // A code tab's Content must be a WindowsFormsHost whose Child is a
                            // CodeEditorControl; any other layout makes these casts throw
                            // InvalidCastException.
                            var editingHost = (System.Windows.Forms.Integration.WindowsFormsHost)tabItem.Content;
                            var codeEditor = (CodeEditorControl)editingHost.Child;
                            // Writes the editor buffer back to the document's own file name with
                            // CRLF line endings, then clears the project file's dirty flag.
                            codeEditor.SyntaxEditor.Document.SaveFile(codeEditor.SyntaxEditor.Document.Filename, LineTerminator.CarriageReturnNewline);
                            codeFile.IsDirty = false;
                        }
                    }
                    else if (tabItem.Tag is ProjectXomlFile)
                    {
                        var xomlFile = (ProjectXomlFile)tabItem.Tag;
                        // WorkflowCore.Save is called for every XOML tab whether or not it is
                        // dirty, so it runs once per XOML tab.
                        this.Model.WorkflowCore.Save();
                        xomlFile.IsDirty = false;
                    }
                }

                // The loader's code-beside document can hold edits even when no editor tab shows
                // it.
                var document = this.Model.WorkflowCore.WorkflowLoader.CodeBesideDocument;

                // Find QuickEditor document        
                TabItem docHolder = GetCodeEditTab(document.Filename);

                // When a tab holds the code-beside file, the loop above has already saved it.
                if (docHolder == null)
                {
                    // The source file is not in the editor.. 
                    // See if the project thinks that it has changes since last save..
                    // If It does- it must be "code beside"
                    foreach (ProjectCodeFile codeFile in this.Model.Project.GetCodeFiles())
                    {
                        // The match uses an exact string comparison of ProjectDirectory combined
                        // with the relative path against the document's file name, so the same
                        // file written with a different case or separator does not match.
                        if ((Path.Combine(this.Model.Project.ProjectDirectory, codeFile.Path) == document.Filename) && (codeFile.IsDirty))
                        {
                            document.SaveFile(document.Filename, LineTerminator.CarriageReturnNewline);
                            codeFile.IsDirty = false;
                        }
                    }
                }

                // "command parameter" can be passed from SaveWorkflow, which means that 
                // we are doing the Db version save, and not a project save
                if (!(e.Parameter is EditorTabControl))
                    MainWindow.FileSaveProjectCommand.Execute(null, this);
            }
            finally
            {
                // The cursor, status bar and isExecuting are reset and commands re-queried on
                // every exit path, including a thrown exception.
                this.Cursor = null;
                WriteStatusMessage(WFSDesigner.Properties.Resources.Ready);
                isExecuting = false;
                CommandManager.InvalidateRequerySuggested(); 
            }
        }

        /// <summary>
        /// File SaveToDatabase Command: Saves the contents of the current file.
        /// </summary>
        private void FileSaveToDatabaseCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Return false if version created in DB is not supposed to be saved
            if (this.ViewMode == DesignerViewMode.NoSavesAllowed)
            {
                // Saving to the database is disabled in NoSavesAllowed mode, the same as a file
                // save.
                e.CanExecute = false;
                return;
            }

            // Also disabled while a file save holds isExecuting.
            if (isExecuting)
            {
                e.CanExecute = false;
                return;
            }

            if (this.model != null && this.model.WorkflowCore != null && !WorkflowStopCommand.CanExecute(null, this))
                e.CanExecute = true;
            else
                e.CanExecute = false;
        }

        /// <summary>
        /// Builds the project first, then stores it in the database through
        /// MUIInterface.SaveWorkflow. The returned record becomes the current DAL workflow, and the
        /// window title is updated with its version. Any exception is shown in a message box rather
        /// than rethrown.
        /// </summary>
        private void FileSaveToDatabaseCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            // isSaving stays raised for the whole database save and is cleared in the finally
            // block.
            isSaving = true;

            try
            {
                // The build runs synchronously through the routed command before anything is sent
                // to the database.
                MainWindow.BuildBuildProjectCommand.Execute(null, this);

                // The returned record replaces model.MUIDalWorkflow, so the next database save
                // passes this new version as its starting point.
                DAL.Workflow newVersion = model.MUIInterface.SaveWorkflow(model.Project.Name, model.Project.ProjectDirectory, model.MUIDalWorkflow);
                // Only the database-save dirty flag is cleared; file dirty flags are left
                // untouched.
                model.Project.IsDirtySinceDBSave = false;
                model.MUIDalWorkflow = newVersion;
                if (this.Model.MUIDalWorkflow != null && !string.IsNullOrEmpty(this.Model.MUIDalWorkflow.Version))
                {
                    // For example, project "Orders" with version "3" gets the title "Orders (3) -
                    // " followed by the designer name resource.
                    this.Model.WorkflowDesignerTitle = this.Model.Project.Name + " (" + this.Model.MUIDalWorkflow.Version + ") - " + global::Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowStudioDesigner;    
                }
                else
                {
                    // Without a record or a version, the title is just the project name and the
                    // designer name.
                    this.Model.WorkflowDesignerTitle = this.Model.Project.Name + " - " + global::Obrotro.WorkflowStudio.WFSResources.Properties.Resources.WorkflowStudioDesigner;
                }

             
            }
            catch (Exception ex)
            {
                // Shows only the exception message, with the SaveError resource as the caption.
                MessageBox.Show(ex.Message, global::Obrotro.WorkflowStudio.WFSResources.Properties.Resources.SaveError, MessageBoxButton.OK, MessageBoxImage.Error);

            }         
            finally
            {
                this.Cursor = null;
                isSaving = false;
                WriteStatusMessage(WFSDesigner.Properties.Resources.Ready);
                isExecuting = false;
                CommandManager.InvalidateRequerySuggested(); 
            }
        }

        /// <summary>
        /// FileSaveAsImage Command: Saves the contents of the workflow designer as an image
        /// </summary>
        private void FileSaveAsImageCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Exporting an image does not depend on ViewMode, so it stays available in
            // NoSavesAllowed mode.
            if (isExecuting)
            {
                e.CanExecute = false;
                return;
            }

            // Otherwise it follows the same rule as saving: a loaded WorkflowCore, and
            // WorkflowStopCommand unable to execute.
            if (this.model != null && this.model.WorkflowCore != null && !WorkflowStopCommand.CanExecute(null, this))
                e.CanExecute = true;
            else
                e.CanExecute = false;
        }

        /// <summary>
        /// Exports the workflow designer surface as an image. The file extension chosen in the
        /// dialog selects the image format.
        /// </summary>
        private void FileSaveAsImageCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();

            // Filter types of image file formats... 
            dlg.Filter = "PNG (*.png)|*.png |BMP (*.bmp)|*.bmp |JPEG (*.jpg)|*.jpg|GIF (*.gif)|*.gif|TIFF (*.tiff)|*.tiff";
            // The suggested file name is the project name.
            dlg.FileName = this.model.Project.Name;

            // RestoreDirectory makes the dialog put the process's current directory back after it
            // closes.
            dlg.RestoreDirectory = true;

            if (dlg.ShowDialog() == true)
            {
                // Holds the extension including its dot, e.g. "flow.gif" gives ".gif".
                string saveDir = Path.GetExtension(dlg.FileName);
                // PNG covers ".png" and any extension not listed below. The switch is
                // case-sensitive, so "flow.JPG" is saved as PNG.
                ImageFormat imageFormat = ImageFormat.Png;

                switch (saveDir)
                {
                    case ".bmp":
                        imageFormat = ImageFormat.Bmp;
                        break;

                    case ".jpg":
                        imageFormat = ImageFormat.Jpeg;
                        break;

                    case ".gif":
                        imageFormat = ImageFormat.Gif;
                        break;

                    case ".tiff":
                        imageFormat = ImageFormat.Tiff;
                        break;
                }
                // The image is written to the exact path from the dialog, in the format chosen
                // above.
                this.model.WorkflowCore.WorkflowView.SaveWorkflowImage(dlg.FileName, imageFormat);
            }
        }

        /// <summary>
        /// File Save Project Command: Saves the details of the current project file.
        /// </summary>
        private void FileSaveProjectCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Return false if version created in DB is not supposed to be saved
            if (this.ViewMode == DesignerViewMode.NoSavesAllowed)
            {
                // In NoSavesAllowed mode the project file is never saved.
                e.CanExecute = false;
                return;
            }

            // Otherwise it follows the same rule as the other save commands.
            if (this.model != null && this.model.WorkflowCore != null && !WorkflowStopCommand.CanExecute(null, this))
                e.CanExecute = true;
            else
                e.CanExecute = false;

        }

        /// <summary>
        /// The flag is set only after SaveWorkflowProject returns without throwing. On failure the
        /// error is shown and swallowed, so callers such as FileCloseProjectCommandExecute learn of
        /// it only through lastProjectSaveSucceeded staying false.
        /// </summary>
        private void FileSaveProjectCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                this.controller.SaveWorkflowProject();
                lastProjectSaveSucceeded = true;
            }
            catch (Exception ex)
            {
                // The exception message is placed into the EVENTID_8304 resource text through
                // String.Format.
                string msg = String.Format(Obrotro.WorkflowStudio.Helpers.Properties.Resources.EVENTID_8304, ex.Message);
                MessageBox.Show(msg, global::WFSDesigner.Properties.Resources.SaveError, MessageBoxButton.OK, MessageBoxImage.Error);
            }
         }

        /// <summary>
        /// File Save Project  as Command: Saves the details of the current project file to a new file or folder.
        /// </summary>
        private void FileSaveProjectAsCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Save-as does not check ViewMode, so it stays available in NoSavesAllowed mode.
            if (this.model != null && this.model.WorkflowCore != null && !WorkflowStopCommand.CanExecute(null, this))
                e.CanExecute = true;
            else
                e.CanExecute = false;
        }

        /// <summary>
        /// Copies the project to a name and location chosen in SaveAsWindow. First a staged copy is
        /// written under a "temp" folder beside the local configuration file, and the dirty editors
        /// are saved into it, so the original files are left unchanged. Then the staged copy is
        /// copied to the destination, the staging folder is deleted, and the old project is closed
        /// and the new one opened.
        /// </summary>
        private void FileSaveProjectAsCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;

            try
            {
                if (this.Model.Project != null)
                {
                    // The dialog is created with the current project name, and its Owner is set to
                    // this window so it is modal to it.
                    var saveAsDlg = new SaveAsWindow(model.Project.Name);
                    saveAsDlg.Owner = this;

                    if (saveAsDlg.ShowDialog() == true)
                    {
                        // This stays non-null only between switching ProjectDirectory to the
                        // staging folder and closing the old project; the catch block uses it to
                        // undo that switch.
                        string originalDirectory = null;
                        try
                        {
                            //All in a try catch...              
                            var dirbase = Path.Combine(Path.GetDirectoryName(Globals.LocalConfiguration.FilePath), "temp");
                            // The staging folder is created on demand.
                            if (!Directory.Exists(dirbase))
                            {
                                Directory.CreateDirectory(dirbase);
                            }

                            // The first SaveProjectAs call writes the project into the staging
                            // folder and returns the staged project file path; its folder is used
                            // as the base for the files below.
                            var tempProjectPath = this.controller.SaveProjectAs(dirbase, model.Project);

                            // Iterate and save the open files before copying the project
                            foreach (System.Windows.Controls.TabItem tabItem in tabControlEdit.MainTabControl.Items)
                            {
                                if (tabItem.Tag is ProjectCodeFile)
                                {
                                    var codeFile = (ProjectCodeFile)tabItem.Tag;

                                    // Only save if the file has been touched
                                    if (codeFile.IsDirty)
                                    {
                                        var editingHost = (System.Windows.Forms.Integration.WindowsFormsHost)tabItem.Content;
                                        var codeEditor = (CodeEditorControl)editingHost.Child;
                                        // The target is the staged project's folder plus the
                                        // file's relative path, e.g. staging folder D and
                                        // "Code\A.cs" give D\Code\A.cs.
                                        var fileSave = Path.Combine(Path.GetDirectoryName(tempProjectPath), codeFile.Path);
                                        // Unlike a plain save, the dirty flag is not cleared here,
                                        // because the original file still lacks these edits.
                                        codeEditor.SyntaxEditor.Document.SaveFile(fileSave, LineTerminator.CarriageReturnNewline);
                                    }
                                }
                                else if (tabItem.Tag is ProjectXomlFile)
                                {
                                    var xomlFile = (ProjectXomlFile)tabItem.Tag;
                                    // only save if activity is modified

                                    if (xomlFile.IsDirty)
                                    {
                                        var filePath = Path.Combine(Path.GetDirectoryName(tempProjectPath), xomlFile.Path);
                                        // The overload that takes a path writes the workflow into
                                        // the staged folder instead of its own file.
                                        this.Model.WorkflowCore.Save(filePath);
                                    }
                                }
                            }
                            // The code-beside document may have edits without an open tab
                            var codeBeside = this.Model.WorkflowCore.WorkflowLoader.CodeBesideDocument;
                            // The code-beside document is written here only when no tab shows it,
                            // using the same exact path match as the plain save.
                            if (GetCodeEditTab(codeBeside.Filename) == null)
                            {
                                foreach (ProjectCodeFile codeFile in this.Model.Project.GetCodeFiles())
                                {
                                    if ((Path.Combine(this.Model.Project.ProjectDirectory, codeFile.Path) == codeBeside.Filename) && (codeFile.IsDirty))
                                    {
                                        codeBeside.SaveFile(Path.Combine(Path.GetDirectoryName(tempProjectPath), codeFile.Path), LineTerminator.CarriageReturnNewline);
                                    }
                                }
                            }

                            // Update the projec directory for the temp location..
                            originalDirectory = model.Project.ProjectDirectory;
                            // SaveProjectAs is then called with the dialog's name and location,
                            // and it reads from ProjectDirectory, so it copies the staged files,
                            // edits included.
                            model.Project.ProjectDirectory = Path.GetDirectoryName(tempProjectPath);

                            // Perform copy operations from the texmp location into the final desitination
                            string projectPath = this.controller.SaveProjectAs(saveAsDlg.tbName.Text, saveAsDlg.tbLocation.Text, model.Project);

                            // Clean up the temp location
                            Directory.Delete(Path.GetDirectoryName(tempProjectPath), true);

                            // Close current project
                            if (this.Model.Project != null)
                                CloseWorkflowProject();
                            // Cleared after the close, so a failure while opening the new project
                            // does not write the old folder back into a project that is already
                            // closed.
                            originalDirectory = null;

                            // Open new project
                            OpenWorkflowProject(projectPath);
                        }
                        catch (Exception ex)
                        {
                            // If a step after the directory switch throws before the old project
                            // is closed, ProjectDirectory is set back to the original folder. The
                            // error is reported and the old project is left open.
                            if (originalDirectory != null && this.Model.Project != null)
                                model.Project.ProjectDirectory = originalDirectory;
                            // The exception message is placed into the EVENTID_8305 resource text.
                            string msg = String.Format(Obrotro.WorkflowStudio.Helpers.Properties.Resources.EVENTID_8305, ex.Message);
                            MessageBox.Show(msg, global::WFSDesigner.Properties.Resources.SaveError, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
                // Re-queries commands after the dialog, whether the save-as went ahead or was
                // cancelled.
                CommandManager.InvalidateRequerySuggested();
            }
            finally
            {
                // The cursor and status bar are reset even if the dialog itself throws.
                this.Cursor = null;
                WriteStatusMessage(WFSDesigner.Properties.Resources.Ready);
            }
        }

        /// <summary>
        /// File Save Project as Template Command: Saves the details of the current project file to as a template file/Folder.
        /// </summary>
        private void FileSaveProjectAsTemplateCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled under the same rule as save-as.
            if (this.model != null && this.model.WorkflowCore != null && !WorkflowStopCommand.CanExecute(null, this))
                e.CanExecute = true;
            else
                e.CanExecute = false;
        }

        private void FileSaveProjectAsTemplateCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// File Page Setup dialog command
        /// </summary>
        private void FilePageSetupCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Page setup needs a selected tab in the editor tab control.
            if (tabControlEdit == null || tabControlEdit.MainTabControl.SelectedItem == null)
            {
                e.CanExecute = false;
                return;
            }

            // A selection that is not a TabItem leaves CanExecute at its default of false; so does
            // a tab whose Tag is neither kind of project file.
            var document = tabControlEdit.MainTabControl.SelectedItem as System.Windows.Controls.TabItem;
            
            if (document != null)
            {
                if (document.Tag is ProjectXomlFile || document.Tag is ProjectCodeFile)
                {
                    e.CanExecute = true;
                }
                else
                    e.CanExecute = false;
            }
        }

        /// <summary>
        /// Picks the page setup dialog by the selected tab's Tag. A XOML tab opens
        /// WorkflowPageSetupDialog on the workflow view, and a code tab opens the syntax editor's
        /// own page setup form.
        /// </summary>
        private void FilePageSetupCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            var document = tabControlEdit.MainTabControl.SelectedItem as System.Windows.Controls.TabItem;

            if (document != null)
            {
                if (document.Tag is ProjectXomlFile)
                {
                    // Page setup for the workflow view            
                    var workflowView = this.Model.WorkflowCore.WorkflowView;
                    if (workflowView != null)
                    {
                        WorkflowPageSetupDialog dlg = new WorkflowPageSetupDialog(workflowView);
                        // The view is laid out again only when the dialog returns OK.
                        if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog())
                            workflowView.PerformLayout();
                    }
                }
                else if (document.Tag is ProjectCodeFile)
                {
                    // Page setup for the text view 
                    var editingHost = (System.Windows.Forms.Integration.WindowsFormsHost)document.Content;
                    // Uses the same WindowsFormsHost and CodeEditorControl layout that the save
                    // handlers expect.
                    var codeEditor = (CodeEditorControl)editingHost.Child;

                    // Retrieve parent window
                    var hwnd = new WindowInteropHelper(this);
                    // The wrapper is built from this WPF window's handle so the Windows Forms page
                    // setup form can be given this window as its owner.
                    Win32Window win = new Win32Window(hwnd.Handle);

                    codeEditor.SyntaxEditor.ShowPageSetupForm(win);
                }
            }
        }

        /// <summary>
        /// File Print dialog command
        /// </summary>
        private void FilePrintCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Print is enabled under the same rules as page setup.
            if (tabControlEdit == null || tabControlEdit.MainTabControl.SelectedItem == null)
            {
                e.CanExecute = false;
                return;
            }

            // A selection that is not a TabItem leaves CanExecute false.
            var document = tabControlEdit.MainTabControl.SelectedItem as System.Windows.Controls.TabItem;

            if (document != null)
            {
                if (document.Tag is ProjectXomlFile || document.Tag is ProjectCodeFile)
                {
                    e.CanExecute = true;
                }
                else
                    e.CanExecute = false;
            }
        }

        /// <summary>
        /// Prints the selected tab. A XOML tab prints the workflow view's PrintDocument, and a code
        /// tab prints the syntax editor. Each shows a Windows Forms print dialog owned by this
        /// window, and any exception is reported in a message box.
        /// </summary>
        private void FilePrintCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            var document = tabControlEdit.MainTabControl.SelectedItem as System.Windows.Controls.TabItem;

            if (document != null)
            {
                if (document.Tag is ProjectXomlFile)
                {
                    // Print the workflow view            
                    var workflowView = this.Model.WorkflowCore.WorkflowView;
                    if (workflowView != null)
                    {
                        var pd = new System.Windows.Forms.PrintDialog();
                        // Print-to-file is turned off, and the extended dialog style is requested.
                        pd.AllowPrintToFile = false;
                        pd.Document = workflowView.PrintDocument;
                        pd.UseEXDialog = true;

                        try
                        {
                            // Retrieve parent window
                            var hwnd = new WindowInteropHelper(this);
                            Win32Window win = new Win32Window(hwnd.Handle);

                            // Show print dialog
                            System.Windows.Forms.DialogResult result = pd.ShowDialog(win);

                            // Check result
                            if (result == System.Windows.Forms.DialogResult.OK)
                                workflowView.PrintDocument.Print();
                        }
                        catch (Exception ex)
                        {
                            // PrintError is formatted with two line breaks followed by the
                            // exception text as its arguments.
                            string message = string.Format(global::WFSDesigner.Properties.Resources.PrintError, Environment.NewLine, Environment.NewLine, ex.Message);
                            MessageBox.Show(message, global::WFSDesigner.Properties.Resources.WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Error);
                        }                        
                    }
                }
                else if (document.Tag is ProjectCodeFile)
                {
                    // Print the text view 
                    var editingHost = (System.Windows.Forms.Integration.WindowsFormsHost)document.Content;
                    var codeEditor = (CodeEditorControl)editingHost.Child;

                    // The title is reset first, so a tab whose Header is not a string prints with
                    // an empty title rather than the previous tab's.
                    codeEditor.SyntaxEditor.PrintSettings.DocumentTitle = "";
                    if (document.Header is string)
                        codeEditor.SyntaxEditor.PrintSettings.DocumentTitle = document.Header as string;

                    var pd = new System.Windows.Forms.PrintDialog();
                    pd.AllowPrintToFile = false;
                    // The dialog edits the editor's own PrintDocument, so the printer chosen there
                    // applies to the print that follows.
                    pd.Document = codeEditor.SyntaxEditor.PrintSettings.PrintDocument;
                    pd.UseEXDialog = true;

                    try
                    {
                        // Retrieve parent window
                        var hwnd = new WindowInteropHelper(this);
                        Win32Window win = new Win32Window(hwnd.Handle);

                        // Show print dialog
                        System.Windows.Forms.DialogResult result = pd.ShowDialog(win);

                        // Check result
                        if (result == System.Windows.Forms.DialogResult.OK)
                            codeEditor.SyntaxEditor.Print(false);
                    }
                    catch (Exception ex)
                    {
                        // Failures use the same PrintError message as workflow printing.
                        string message = string.Format(global::WFSDesigner.Properties.Resources.PrintError, Environment.NewLine, Environment.NewLine, ex.Message);
                        MessageBox.Show(message, global::WFSDesigner.Properties.Resources.WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
        }

        /// <summary>
        /// File Exit Command - Closes and exits the current application.
        /// </summary>
        private void FileExitCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Exit depends only on WorkflowStopCommand: it is enabled whenever stop is not.
            if (!WorkflowStopCommand.CanExecute(null, this))
                e.CanExecute = true;
            else
                e.CanExecute = false;
        }

        private void FileExitCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Close runs the window's normal closing sequence.
            this.Close();
        }

        /// <summary>
        /// File Recent Project files - Allows reopening of recent workflow projects
        /// </summary>
        private void FileRecentWorkflowsCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Check if we have any recent projects to open
            Configuration config = Globals.LocalConfiguration;
            // A missing section, or one of another type, gives null here and leaves the command
            // disabled.
            UserInfoConfigurationSection uics = config.GetSection("UserSettings/UserAppSettings") as UserInfoConfigurationSection;

            e.CanExecute = false;

            if (uics != null && uics.RecentProjects.Count > 0)
                e.CanExecute = true;

            if (e.CanExecute)
            {
                // With recent projects present, the command is still disabled while
                // WorkflowStopCommand can execute.
                if (!WorkflowStopCommand.CanExecute(null, this))
                    e.CanExecute = true;
                else
                    e.CanExecute = false;
            }
        }

        private void FileRecentWorkflowsCommandExecute(object sender, ExecutedRoutedEventArgs e)
        { }
        
        /// <summary>
        /// Open a recent workflow file.. 
        /// </summary>
        private void FileRecentWorkflowCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Do not actually set e.CanExecute to false, as this will also disable the FileRencet Menu option in general
            e.CanExecute = true;
        }

        /// <summary>
        /// The file path is read from the clicked menu item's ToolTip; a tooltip that is not a
        /// string is ignored.
        /// </summary>
        private void FileRecentWorkflowCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Extract filename from this mneu item I clicked on
            System.Windows.Controls.MenuItem m = (System.Windows.Controls.MenuItem)sender;
            string fileName = m.ToolTip as string;
            if (fileName != null)
            {
                // This closes through FileCloseProjectCommand, so a cancelled prompt also
                // cancels the open.
                if (this.Model.Project != null)
                    MainWindow.FileCloseProjectCommand.Execute(null, this);

                // The file is opened only if the close above actually removed the project.
                if (this.Model == null || this.Model.Project == null)
                    OpenWorkflowProject(fileName);
            }
        }
        

        #endregion

        #region Workflow menu handlers

        /// <summary>
        /// WorkflowStart Command : Invokes current workflow.
        /// </summary>
        private void WorkflowStartCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Starting is disabled by default and enabled only on the branches below.
            e.CanExecute = false;

            // A running file save blocks starting.
            if (isExecuting)
                return;

            if ((this.model != null) && (this.model.Project != null))
            {
                // With a workflow instance, the decision comes from its tracking records. Without
                // one, a loaded design surface is enough to enable starting.
                if ((this.model != null) && (this.model.WorkflowCore != null) && (this.model.WorkflowInstance != null))
                {
                    // An instance with no status entry under its id cannot be started.
                    if (!this.Model.WorkflowCore.WorkflowStatus.ContainsKey(this.model.WorkflowInstance.WorkflowInstanceId.ToString()))
                    {
                        e.CanExecute = false;
                        return;
                    }

                    // Pick the most recent event notification
                    var wfRecords = this.Model.WorkflowCore.WorkflowStatus[this.model.WorkflowInstance.WorkflowInstanceId.ToString()];

                    // Takes the record with the highest EventOrder, e.g. orders 1, 2 and 5 give
                    // the record with 5; if several share the highest order, the first in sequence
                    // order wins.
                    var wfStep = (from wf in wfRecords
                                  where (wf.EventOrder == (from x in wfRecords select x.EventOrder).Max())
                                  select wf).First();

                    // Work out if we can start or stop...
                    if (wfStep.WorkflowEvent == TrackingWorkflowEvent.Aborted ||
                           wfStep.WorkflowEvent == TrackingWorkflowEvent.Completed ||
                           wfStep.WorkflowEvent == TrackingWorkflowEvent.Exception ||
                           wfStep.WorkflowEvent == TrackingWorkflowEvent.Terminated ||
                           wfStep.WorkflowEvent == TrackingWorkflowEvent.Suspended)
                    {
                        // Only an instance that last reported Aborted, Completed, Exception,
                        // Terminated or Suspended can be started again. Any other latest event
                        // leaves the command disabled.
                        e.CanExecute = true;
                        return;
                    }

                }
                else if ((this.model != null) && (this.model.WorkflowCore != null) && (this.model.WorkflowCore.DesignSurface != null))
                    e.CanExecute = true;
            }
        }
        #endregion
        #endregion
    }
}
