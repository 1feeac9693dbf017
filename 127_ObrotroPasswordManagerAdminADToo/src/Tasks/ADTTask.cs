/*
 * Defines the tasks the admin tool's main form can run. Each task is a subclass whose Activate
 * receives the main form, opens a wizard or dialog, and asks the form to refresh when the dialog
 * reports a change. A task's identifier is its runtime class name, which also selects its
 * localized display name and description. Most application tasks take the target application from
 * the selected tree node's Tag, falling back to the first selected list item, and re-read it from
 * the store. A missing application shows an error and reloads the application tree, and a data
 * version conflict goes to the shared exception helper.
 */
using System;

using Obrotro.PasswordManager.Admin.CommonUI.Data;
using static Obrotro.PasswordManager.Admin.CommonUI.Data.Globals;
using Obrotro.PasswordManager.Admin.CommonUI.Helpers;

using Obrotro.PasswordManager.Admin.Entities;
using Obrotro.PasswordManager.Admin.Entities.Exceptions;

using Obrotro.PasswordManager.Admin.BusinessLayer;

using Obrotro.PasswordManager.Admin.CommonUI;

using Obrotro.PasswordManager.Admin.CommonUI.Configure;

using Obrotro.PasswordManager.Admin.Utilities.Exceptions;

using System.Windows.Forms;

using Obrotro.PasswordManager.Admin.ADTool.HelperForms;

namespace Obrotro.PasswordManager.Admin.ADTool.Tasks
{
    public abstract class ADTTask
    {
        /// <summary>
        /// Renaming a task class changes this value and with it the localization keys below.
        /// </summary>
        public string Name
        {
            get
            {
                // NOTE: Throughout this codebase are dependencies on these strings as identifiers for reg strings, etc. 
                // So while we're showing the Developer facing Name, we're keeping it there to avoid breaking everything.
                return this.GetType().Name;
            }
        }

        public string DisplayName
        {
            get
            {
                // The key is '_' plus the class name, so CreateApplicationTask reads
                // '_CreateApplicationTask'; literal backslash-n sequences in the stored text
                // become real line breaks.
                return LocalizedStrings.Load("PasswordManager", "_" + this.Name).Replace("\\n","\n");
            }
        }

        public string Description
        {
            get
            {
                // Same lookup with a '_Description' suffix, for example
                // '_CreateApplicationTask_Description'.
                return LocalizedStrings.Load("PasswordManager", "_" + this.Name + "_Description").Replace("\\n", "\n");
            }
        }

        /// <summary>
        /// Implementations read the form's current selection and call its refresh methods.
        /// </summary>
        public abstract void Activate(MainForm mainform);
    }

    // This starts the application configure and load data.
    public class ConfigAndLoadDataTask : ADTTask
    {
        public override void Activate(MainForm mainform)
        {
            var configureWizard = new ConfigureWizard();

            DialogResult dresult = configureWizard.ShowDialog();
            // Only a confirmed wizard marks the data as configured; tasks are refreshed before the
            // data is reloaded.
            if (dresult == DialogResult.OK)
            {
                Globals.DataContainer.FullyConfigured = true;
                mainform.RefreshTasks();
                mainform.RefreshData();
            }
        }
    }

    public class RefreshDataTask : ADTTask
    {
        public override void Activate(MainForm mainForm)
        {
            try
            {
                // Only a data version conflict is caught here; other failures while loading reach
                // the caller.
                mainForm.RefreshData();
            }
            catch (DataVersionException ex)
            {
                Helper.ProcessGeneralException(ex);
            }
       }
    }

    public class CreateApplicationTask : ADTTask
    {
        public override void Activate(MainForm mainForm)
        {
            try
            {
                AppDefinitionWizard myAppDefinitionWizard = ADTCore.GetCreateApplicationWizard(ValueData.StoreInfo);
                // A null wizard is skipped with no dialog and no refresh.
                if (myAppDefinitionWizard != null)
                {
                    DialogResult dresult = myAppDefinitionWizard.ShowDialog();
                    if (dresult == DialogResult.OK)
                    {
                        // The refresh receives the new application's name from the wizard's data.
                        mainForm.RefreshApplications(myAppDefinitionWizard.AppData.Name);
                    }
                }
            }
            catch (DataVersionException ex)
            {
                Helper.ProcessGeneralException(ex);
            }
        }
    }

    public class EditApplicationTask : ADTTask
    {
        public override void Activate(MainForm mainForm)
        {
            // Needs a selected tree node; when its Tag holds no application, a selected list item
            // must exist, since SelectedItems[0] is read.
            IApplication appObject = (IApplication)(mainForm.applicationTreeView.SelectedNode.Tag);
            if (appObject == null)
            {
                ListViewItem selectedItem = mainForm.contentListView.SelectedItems[0];
                appObject = (IApplication)(selectedItem.Tag);
            }

            try
            {
                ApplicationEditingPropertyDialog myAppDlg = ADTCore.GetEditApplicationPropertyDialog(ValueData.StoreInfo, appObject.Name);

                // The && keeps ShowDialog from being called on a null dialog, and only OK triggers
                // the refresh.
                if (  (myAppDlg != null) && (myAppDlg.ShowDialog() == DialogResult.OK))
                {
                    mainForm.RefreshApplications(appObject.Name);
                }
            }
            catch (EntityNotFoundException ex)
            {
                /* correct the bug which modify application.*/  
                Display.Error(ex.ExceptionId);
                // The application is no longer found, so the whole tree is reloaded without a
                // name.
                mainForm.RefreshApplications();
            }
            catch (DataVersionException ex)
            {
                Helper.ProcessGeneralException(ex);
            }
        }
    }
    
    public class DeleteApplicationTask : ADTTask
    {
        public override void Activate(MainForm mainForm)
        {
            IApplication appObject = (IApplication)(mainForm.applicationTreeView.SelectedNode.Tag);
            if (appObject == null)
            {
                ListViewItem selectedItem = mainForm.contentListView.SelectedItems[0];
                appObject = (IApplication)(selectedItem.Tag);
            }

            try
            {
                ADToolDeleteForm frmDelete = new ADToolDeleteForm();
                frmDelete.StorageReference = ValueData.StoreInfo;
                // The form receives an object re-read by name from the store, not the one held by
                // the tree node or list item.
                frmDelete.DataObject = (new ApplicationManager()).ReadApplicationByName(ValueData.StoreInfo, appObject.Name, false);
                frmDelete.Prompt = LocalizedStrings.Load("PasswordManager_Task_", "Delete_Application_Prompt");
                frmDelete.Text = LocalizedStrings.Load("PasswordManager_Task_", "Delete_Application_Dialog_Caption");
                frmDelete.ObjectName = appObject.Name;
                frmDelete.ShowDialog();
                // The form decides whether the tree needs reloading; no name is passed to the
                // refresh.
                if (frmDelete.RefreshTree)
                {
                    mainForm.RefreshApplications();
                }
            }
            catch (EntityNotFoundException ex)
            {
                /* correct the bug which modify application.*/
                Display.Error(ex.ExceptionId);
                mainForm.RefreshApplications();
            }
            catch (DataVersionException ex)
            {
                Helper.ProcessGeneralException(ex);
            }
        }
    }
    
    public class RenameApplicationTask : ADTTask
    {
        public override void Activate(MainForm mainForm)
        {
            IApplication appObject = (IApplication)(mainForm.applicationTreeView.SelectedNode.Tag);
            if (appObject == null)
            {
                ListViewItem selectedItem = mainForm.contentListView.SelectedItems[0];
                appObject = (IApplication)(selectedItem.Tag);
            }

            try
            {
                ADToolRenameForm frmRename = new ADToolRenameForm();
                frmRename.Text = LocalizedStrings.Load("PasswordManager_Task_", "Rename_Application_Dialog_Caption");
                // Pre-filled with the current name; after the dialog, NewName holds the name that
                // is passed to the refresh.
                frmRename.NewName = appObject.Name;
                frmRename.StorageReference = ValueData.StoreInfo;
                frmRename.DataObject = (new ApplicationManager()).ReadApplicationByName(ValueData.StoreInfo, appObject.Name, false);
                frmRename.ShowDialog();
                if (frmRename.RefreshTree)
                {
                    mainForm.RefreshApplications(frmRename.NewName);
                }
            }
            catch (EntityNotFoundException ex)
            {
                /* correct the bug which modify application.*/
                Display.Error(ex.ExceptionId);
                mainForm.RefreshApplications();
            }
            catch (DataVersionException ex)
            {
                Helper.ProcessGeneralException(ex);
            }
        }
    }
    
    public class CopyApplicationTask : ADTTask
    {
        public override void Activate(MainForm mainForm)
        {
            IApplication appObject = (IApplication)(mainForm.applicationTreeView.SelectedNode.Tag);
            if (appObject == null)
            {
                ListViewItem selectedItem = mainForm.contentListView.SelectedItems[0];
                appObject = (IApplication)(selectedItem.Tag);
            }
            IApplicationManager appManager = new ApplicationManager();

            try
            {
                IApplicationList applicationList = null;
                try
                {
                    // The full application list feeds the unique-name check for the copy.
                    applicationList = appManager.ReadAllApplications(ValueData.StoreInfo, true);
                }
                catch (EntityEnumerationException ex)
                {
                    Helper.ProcessGeneralException(ex);
                    applicationList = (IApplicationList)ex.ValidEntities;
                }
                ADToolCopyForm frmCopy = new ADToolCopyForm();
                frmCopy.Text = LocalizedStrings.Load("PasswordManager_Task_", "Copy_Application_Dialog_Caption");
                frmCopy.OriginalName = appObject.Name;
                frmCopy.StorageReference = ValueData.StoreInfo;
               // Derived from the source name and the loaded list, so the suggested copy name
               // avoids the names in that list.
               frmCopy.CopyName = Utility.CreateApplicationUniqueName(appObject.Name, applicationList);
                frmCopy.DataObject = appManager.ReadApplicationByName(ValueData.StoreInfo, appObject.Name, false);
                frmCopy.ShowDialog();
                if (frmCopy.RefreshTree)
                {
                    mainForm.RefreshApplications(frmCopy.CopyName);
                }
            }
            catch (EntityNotFoundException ex)
            {
                /* correct the bug which modify application.*/
                Display.Error(ex.ExceptionId);
                mainForm.RefreshApplications();
            }
            catch (DataVersionException ex)
            {
                Helper.ProcessGeneralException(ex);
            }
        }
    }
    
    public class SaveAppAsTemplateTask : ADTTask
    {
        public override void Activate(MainForm mainForm)
        {
            IApplication appObject = (IApplication)(mainForm.applicationTreeView.SelectedNode.Tag);
            if (appObject == null)
            {
                ListViewItem selectedItem = mainForm.contentListView.SelectedItems[0];
                appObject = (IApplication)(selectedItem.Tag);
            }

            try
            {
                IApplication myApplicationObject = (new ApplicationManager()).ReadApplicationByName(ValueData.StoreInfo, appObject.Name, true);
                // The dialog receives only the application name.
                SaveApplicationAsTemplateForm saveAppAsTemplateForm = new SaveApplicationAsTemplateForm(appObject.Name);
                saveAppAsTemplateForm.ShowDialog();
            }
            catch (EntityNotFoundException ex)
            {
                /* correct the bug which modify application.*/
                Display.Error(ex.ExceptionId);
                mainForm.RefreshApplications();
            }
            catch (DataVersionException ex)
            {
                Helper.ProcessGeneralException(ex);
            }
        }
    }
 
    public class EditApplicationFormTask : ADTTask
    {

        /// <summary>
        /// Set by Activate before the progress form starts and read by ProcessEditApplication.
        /// </summary>
        private IApplication application = null;
        /// <summary>
        /// Written by ProcessEditApplication while the progress form runs and read by Activate once
        /// the dialog returns; this is the ValueData enum, not the one under Enumerations.
        /// </summary>
        private ValueData.TaskStatus taskStatus;

        MainForm mainForm;

        /// <summary>
        /// Returns the first page whose Name equals pageName, or null when the list is null or has
        /// no match.
        /// </summary>
        private IPage GetForm(IPageList pageList, string pageName)
        {
            if (pageList != null)
            {
                foreach (IPage formItem in pageList)
                {
                    if (formItem.Name == pageName)
                        return formItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs as the progress form's callback: it wraps the stored application in
        /// ApplicationData, performs the edit while reporting through updateProgress, and records
        /// the outcome.
        /// </summary>
        private void ProcessEditApplication(UpdateProgress updateProgress)
        {
            ApplicationData myApplication = new ApplicationData(application);
            taskStatus = myApplication.Edit(updateProgress);
        }

        public override void Activate(MainForm mainForm)
        {
            this.mainForm = mainForm;
            TreeNode selectedNode = mainForm.applicationTreeView.SelectedNode;
            // With no tree selection the task does nothing.
            if (selectedNode != null)
            {
                IApplication app = (IApplication)(selectedNode.Tag);
                // Needs a selected list item whose Tag is the page to edit; a null Tag ends the
                // task without a dialog.
                ListViewItem selectedItem = mainForm.contentListView.SelectedItems[0];
                IPage pageItem = (IPage)(selectedItem.Tag);
                if (pageItem != null)
                {
                    try
                    {
                        IApplicationManager appManager = new ApplicationManager();
                        // The application is re-read from the store by name, and the page is
                        // looked up in that result by the list item's page name.
                        IApplication appObject = appManager.ReadApplicationByName(ValueData.StoreInfo, app.Name, false);
                        application = appObject;
                        // Note that Form will be changed by PropertyDialog, so need a copy of it cached here
                        IPage pageForm = GetForm(appObject.Pages, pageItem.Name);
                        EditFormPropertyDialog frmDialog = new EditFormPropertyDialog(appObject, pageForm);
                        if (frmDialog.ShowDialog() == DialogResult.OK)
                        {
                            ShowProgressStatusForm editAppDialog = new ShowProgressStatusForm(new ProcessWithProgress(ProcessEditApplication));
                            // Dialog will be closed in ShowProgressStatusForm when progress stopped.
                            editAppDialog.ShowDialog();
                            // The tree is refreshed at the selected node only when the edit
                            // reported success.
                            if (taskStatus == ValueData.TaskStatus.SUCCEEDED)
                            {
                                mainForm.RefreshADTool(selectedNode);
                            }
                        }
                    }
                    catch (EntityNotFoundException ex)
                    {
                        /* correct the bug which modify application.*/
                        Display.Error(ex.ExceptionId);
                        mainForm.RefreshApplications();
                    }
                    catch (DataVersionException ex)
                    {
                        Helper.ProcessGeneralException(ex);
                    }
                }
            }
        }
    }
    
    public class ManageTemplateTask : ADTTask
    {
        public override void Activate(MainForm mainForm)
        {
            ManageTemplateForm manageTemplateForm = ADTCore.ManageTemplates(ValueData.StoreInfo);
            manageTemplateForm.ShowDialog();
            // Refreshes only when the form reports that an application was created from a
            // template.
            if (manageTemplateForm.ApplicationCreatedFromTemplate)
            {
                mainForm.RefreshApplications();
            }
        }
    }
}
