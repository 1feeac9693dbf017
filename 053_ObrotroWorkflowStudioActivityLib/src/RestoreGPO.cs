/*
 * Restores Group Policy objects from GPMC backups and publishes the restored GPOs as a collection
 * of GPOObject. Backups come either from InputGPO, bound to one or more BackupGPOObject records,
 * or, when that is null, from the folder in BackupDir filtered by domain, name, GUID, comment,
 * date and backup ID. Assigning BackupDir also fills six private arrays, and the filter getters
 * hand these to the static DropDownList.listEntries. Execute groups the chosen backups by source
 * domain, opens each domain once and restores each backup. It then looks each restored GPO up
 * again to build the output.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using WSActivity = System.Workflow.ComponentModel.Activity;
using System.ComponentModel.Design.Serialization;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Collections.ObjectModel;
using System.Resources;
using System.IO;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

using GPMGMTLib;
using Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy
{
    /// <summary>
    /// The attributes attach the designer, images, localized texts and RestoreGPOValidator to this
    /// activity.
    /// </summary>
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.RestoreGPO32.png", AssemblyType = typeof(RestoreGPO))]
    [ActivityValidator(typeof(RestoreGPOValidator))]
    [ToolboxBitmap(typeof(RestoreGPO), "Resources.RestoreGPO16.png")]
    [LocDisplayName("ActivityName_RestoreGPO", typeof(RestoreGPO))]
    [LocDescription("ActivityDesc_RestoreGPO", typeof(RestoreGPO))]
    [ActivityTreePath("ActivityTreePath_GroupPolicy", typeof(RestoreGPO))]
    public class RestoreGPO : ActivityBase
    {
        /// <summary>
        /// Six candidate lists, one per filter property, all filled together by the BackupDir
        /// setter. They hold nothing until BackupDir has been assigned, so the drop-downs have no
        /// entries before then.
        /// </summary>
        private string[] _backupDomains;
        private string[] _backupNames;
        private string[] _backupGuids;
        private string[] _backupComments;
        private string[] _backupDates;
        private string[] _backupIds;

        public RestoreGPO()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Accepts one BackupGPOObject or an array, List or Collection of them. When it is
        /// non-null, Execute uses only these records and ignores BackupDir and all six filter
        /// properties.
        /// </summary>
        public static DependencyProperty InputGPOProperty = DependencyProperty.Register("InputGPO", typeof(System.Object), typeof(RestoreGPO));
        [LocDisplayName("PropName_InputBackupGPO", typeof(RestoreGPO))]
        [LocDescription("PropDesc_InputBackupGPO", typeof(RestoreGPO))]
        [BindTypes(new Type[] { typeof(BackupGPOObject), typeof(BackupGPOObject[]), typeof(List<BackupGPOObject>), typeof(Collection<BackupGPOObject>) })]
        [LocCategory("Category_Parameters_FindBackupByInput", typeof(RestoreGPO))]
        public object InputGPO
        {
            get
            {
                return ((object)(base.GetValue(RestoreGPO.InputGPOProperty)));
            }
            set
            {
                base.SetValue(RestoreGPO.InputGPOProperty, value);
            }
        }

        public static DependencyProperty CommentProperty = DependencyProperty.Register("Comment", typeof(System.String), typeof(RestoreGPO));
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDescription("PropDesc_Comment", typeof(RestoreGPO))]
        [LocCategory("Parameters", typeof(RestoreGPO))]
        [LocDisplayName("PropName_Comment", typeof(RestoreGPO))]
        public string Comment
        {
            get
            {
                // Reading the property repoints the static DropDownList.listEntries at the comment
                // candidates. The shared list therefore follows whichever filter property was read
                // last, on any instance.
                DropDownList.listEntries = _backupComments;
                return ((string)(base.GetValue(RestoreGPO.CommentProperty)));
            }
            set
            {
                base.SetValue(RestoreGPO.CommentProperty, value);
            }
        }

        public static DependencyProperty GPODomainProperty = DependencyProperty.Register("GPODomain", typeof(System.String), typeof(RestoreGPO));
        [LocDescription("PropDesc_GPODomain_RestoreGPO", typeof(RestoreGPO))]
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDisplayName("PropName_GPODomain", typeof(RestoreGPO))]
        [LocCategory("Parameters", typeof(RestoreGPO))]
        public string GPODomain
        {
            get
            {
                // Same pattern as Comment: the getter switches the shared list to the domain
                // candidates before returning the stored value.
                DropDownList.listEntries = _backupDomains;
                return ((string)(base.GetValue(RestoreGPO.GPODomainProperty)));
            }
            set
            {
                base.SetValue(RestoreGPO.GPODomainProperty, value);
            }
        }

        public static DependencyProperty BackupDateProperty = DependencyProperty.Register("BackupDate", typeof(System.String), typeof(RestoreGPO));
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDescription("PropDesc_BackupDate", typeof(RestoreGPO))]
        [LocDisplayName("PropName_BackupDate", typeof(RestoreGPO))]
        [LocCategory("Parameters", typeof(RestoreGPO))]
        public string BackupDate
        {
            get
            {
                // Switches the shared list to the backup date candidates.
                DropDownList.listEntries = _backupDates;
                return ((string)(base.GetValue(RestoreGPO.BackupDateProperty)));
            }
            set
            {
                base.SetValue(RestoreGPO.BackupDateProperty, value);
            }
        }

        public static DependencyProperty GPONameProperty = DependencyProperty.Register("GPOName", typeof(System.String), typeof(RestoreGPO));
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDescription("PropDesc_GPOName_RestoreGPO", typeof(RestoreGPO))]
        [LocDisplayName("PropName_GPOName", typeof(RestoreGPO))]
        [LocCategory("Parameters", typeof(RestoreGPO))]
        public string GPOName
        {
            get
            {
                // Switches the shared list to the GPO name candidates.
                DropDownList.listEntries = _backupNames;
                return ((string)(base.GetValue(RestoreGPO.GPONameProperty)));
            }
            set
            {
                base.SetValue(RestoreGPO.GPONameProperty, value);
            }
        }

        public static DependencyProperty GPOGuidProperty = DependencyProperty.Register("GPOGuid", typeof(System.String), typeof(RestoreGPO));
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDescription("PropDesc_GPOGUID_RestoreGPO", typeof(RestoreGPO))]
        [LocDisplayName("PropName_GPOGUID", typeof(RestoreGPO))]
        [LocCategory("Parameters", typeof(RestoreGPO))]
        public string GPOGuid
        {
            get
            {
                // Switches the shared list to the GPO GUID candidates.
                DropDownList.listEntries = _backupGuids;
                return ((string)(base.GetValue(RestoreGPO.GPOGuidProperty)));
            }
            set
            {
                base.SetValue(RestoreGPO.GPOGuidProperty, value);
            }
        }

        public static DependencyProperty BackupIDProperty = DependencyProperty.Register("BackupID", typeof(System.String), typeof(RestoreGPO));
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDescription("PropDesc_BackupID", typeof(RestoreGPO))]
        [LocDisplayName("PropName_BackupID", typeof(RestoreGPO))]
        [LocCategory("Parameters", typeof(RestoreGPO))]
        public string BackupID
        {
            get
            {
                // Switches the shared list to the backup ID candidates.
                DropDownList.listEntries = _backupIds;
                return ((string)(base.GetValue(RestoreGPO.BackupIDProperty)));
            }
            set
            {
                base.SetValue(RestoreGPO.BackupIDProperty, value);
            }
        }

        public static DependencyProperty BackupDirProperty = DependencyProperty.Register("BackupDir", typeof(System.String), typeof(RestoreGPO));
        [LocDescription("PropDesc_BackupFolder", typeof(RestoreGPO))]
        [LocDisplayName("PropName_BackupFolder", typeof(RestoreGPO))]
        [Editor(typeof(OpenFolderEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocCategory("Category_Parameters_FindBackupByFolder", typeof(RestoreGPO))]
        public string BackupDir
        {
            get
            {
                return ((string)(base.GetValue(RestoreGPO.BackupDirProperty)));
            }
            set
            {
                base.SetValue(RestoreGPO.BackupDirProperty, value);
                // Every assignment rescans the given folder through GetListEntriesForBackups and
                // overwrites all six candidate arrays at once. The new value is stored before the
                // scan runs.
                GPOHelper.GetListEntriesForBackups(value, ref _backupDomains, ref _backupNames, ref _backupGuids, ref _backupComments, ref _backupDates, ref _backupIds);
            }
        }

        /// <summary>
        /// Execute always assigns a Collection&lt;GPOObject&gt;, even for a single restored GPO.
        /// That collection can be empty when no restore produced a result.
        /// </summary>
        public static DependencyProperty GPOOutputProperty = DependencyProperty.Register("GPOOutput", typeof(System.Object), typeof(RestoreGPO));
        [LocDescription("PropDesc_RestoredGPOs", typeof(RestoreGPO))]
        [BindTypes(new Type[] { typeof(GPOObject), typeof(Collection<GPOObject>) })]
        [LocCategory("Category_ReadOnlyOutput", typeof(RestoreGPO))]
        [LocDisplayName("PropName_RestoredGPOs", typeof(RestoreGPO))]
        [Output]
        [ReadOnly(true)]
        public object GPOOutput
        {
            get
            {
                return ((object)(base.GetValue(RestoreGPO.GPOOutputProperty)));
            }
            set
            {
                base.SetValue(RestoreGPO.GPOOutputProperty, value);
            }
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            ExpandStringProperties(executionContext.Activity);

            try
            {
                // Example: with InputGPO null and BackupDir empty, the first check fails. With
                // InputGPO null and BackupDir naming a missing folder, the second check fails.
                // With InputGPO set, neither folder check applies.
                if (this.InputGPO == null && String.IsNullOrEmpty(this.BackupDir))
                {
                    throw new ArgumentException(String.Format(Resources.ERR_InputGPOOrBackupGPORequired, Resources.PropName_InputBackupGPO, Resources.PropName_BackupFolder));
                }
                else if (this.InputGPO == null && !(Directory.Exists(this.BackupDir)))
                {
                    throw new ArgumentException(String.Format(Resources.ERR_BackupFolderDoesNotExist, this.BackupDir));
                }

                GPMGMTLib.GPMClass gpm = new GPMClass();
                // Passed by ref as both trailing arguments of RestoreGPO; its value is not read
                // anywhere afterwards.
                object bogusObject = null;
                Collection<GPMBackup> backups = new Collection<GPMBackup>();
                if (this.InputGPO != null)
                {
                    List<BackupGPOObject> inputList = new List<BackupGPOObject>();
                    // GetAsList turns the bound value into a list. A null or empty list is
                    // reported as a wrong property type, not as missing backups.
                    this.GetAsList<BackupGPOObject>(this.InputGPO, ref inputList);
                    if (inputList == null || inputList.Count == 0)
                    {
                        throw new Exception(String.Format(Resources.ERR_PropertyTypeInvalid, Resources.PropName_InputBackupGPO));
                    }
                    foreach (BackupGPOObject bgrec in inputList)
                    {
                        // Each record is looked up through its own folder and ID. A record whose
                        // folder or backup comes back null is skipped without error.
                        GPMBackupDir backupDir = gpm.GetBackupDir(bgrec.BackupDir);
                        if (backupDir != null)
                        {
                            GPMBackup backup = backupDir.GetBackup(bgrec.ID);
                            if (backup != null)
                            {
                                backups.Add(backup);
                            }
                        }
                    }
                    // Fails only when every input record was skipped.
                    if (backups.Count == 0)
                    {
                        throw new ArgumentException(String.Format(Resources.ERR_NoBackupsExist, Resources.PropName_InputBackupGPO));
                    }
                }
                else
                {
                    // Takes every backup in the folder, then narrows the list by the six filter
                    // properties. An empty result after filtering raises an error naming the
                    // folder.
                    Collection<GPMBackup> backupList = GPOHelper.GetBackupList(this.BackupDir);

                    backups = GPOHelper.FilterBackupList(backupList, this.GPODomain, this.GPOName, this.GPOGuid, this.Comment, this.BackupDate, this.BackupID);

                    if (backups.Count == 0)
                    {
                        throw new ArgumentException(String.Format(Resources.ERR_FiltersDoNotMatch, Resources.PropName_BackupFolder, this.BackupDir));
                    }
                }

                // Groups backups by source domain so GetDomain is called once per domain. Example:
                // backups A and C from d1 and B from d2 give d1 → [A, C] and d2 → [B], which means
                // two GetDomain calls and three restores.
                IDictionary<string, IList<GPMBackup>> dict = new Dictionary<string, IList<GPMBackup>>();
                foreach (GPMBackup backup in backups)
                {
                    if (!dict.ContainsKey(backup.GPODomain))
                    {
                        IList<GPMBackup> l = new List<GPMBackup>();
                        l.Add(backup);
                        dict.Add(backup.GPODomain, l);
                    }
                    else
                    {
                        IList<GPMBackup> l = null;
                        // The key is known to be present on this branch, so the backup is appended
                        // to the list created earlier for its domain.
                        if (dict.TryGetValue(backup.GPODomain, out l))
                        {
                            l.Add(backup);
                        }     
                    }
                }
                Collection<GPOObject> restoredGPOs = new Collection<GPOObject>();
                foreach (KeyValuePair<string, IList<GPMBackup>> kvp in dict)
                {
                    // When GetDomain returns null, all backups of that domain are left out of the
                    // output without raising an error.
                    GPMDomain domain = gpm.GetDomain(kvp.Key, null, gpm.GetConstants().UseAnyDC);
                    if (domain != null)
                    {
                        foreach (GPMBackup backup in kvp.Value)
                        {
                            GPMResultClass result = 
                                (GPMResultClass)domain.RestoreGPO(backup, gpm.GetConstants().DoNotValidateDC, ref bogusObject, ref bogusObject);
                            if (result.Result != null)
                            {
                                // The restored GPO is found again by the domain, display name and
                                // GPO ID recorded in the backup. A null lookup also leaves it out
                                // of the output.
                                GPMGPO gpo = GPOHelper.GetGPO(backup.GPODomain, backup.GPODisplayName, backup.GPOID); 
                                if (gpo != null)
                                {
                                    restoredGPOs.Add(new GPOObject(gpo));
                                }
                            }
                        }
                    }
                }
                // Assigned once, after all domains have been processed. An exception in any
                // restore leaves GPOOutput unchanged.
                this.GPOOutput = restoredGPOs;
            }

            catch (Exception ex)
            {
                // Every exception becomes a plain Exception whose message carries the original
                // message and, if present, the inner exception's text. The original exception
                // object itself is not attached.
                string sErrMsg = String.Format(Resources.ERR_SomeError, ex.Message.ToString());
                if ((ex.InnerException != null) && ex.InnerException.ToString().Length > 0)
                {
                    sErrMsg += String.Format(Resources.ERR_AdditionalErrorInfo, Environment.NewLine, ex.InnerException.ToString());
                }
                throw new Exception(sErrMsg);
            }
            return ActivityExecutionStatus.Closed;
        }
        private void InitializeComponent()
        {
            this.Name = "restoreGPO";
        }
    }
}
