/*
 * Writes a Group Policy settings report, as HTML or XML, for one GPO or GPO backup into a folder,
 * and returns the file path as an output property. The designer-facing properties keep their
 * values in dependency properties. Setting GPODomain loads that domain's GPO names and GUIDs,
 * which the GPOName and GPOGuid getters then push into the shared DropDownList editor. At run time
 * Execute finds the target from InputGPO, which may be a live GPO or a backup, or else from the
 * domain plus a name or GUID. It then checks the inputs in a fixed order, creates the destination
 * folder when allowed, generates the report through the GPMC objects and sets ReportFileOutput.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Resources;        // Needed so we can include localized strings
using System.Workflow.ComponentModel;

using Obrotro.WorkflowStudio.ActivityLibrary;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties;
using System.Workflow.ComponentModel.Compiler;
using GPMGMTLib;
using System.Collections.ObjectModel;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

namespace Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy
{
    #region GetGPOSettingsReport

    /// <summary>
    /// Provides the outputs of a GPO.
    /// </summary>
    [System.Workflow.ComponentModel.Compiler.ActivityValidatorAttribute(typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReportValidator))]
    [System.ComponentModel.Designer(typeof(Obrotro.WorkflowStudio.CustomActivities.Designers.BaseActivityDesigner))]
    [Obrotro.WorkflowStudio.CustomActivities.Designers.BaseActivityDesigner(ImageResourceName = "Resources.GPOSettingsReport32.png", AssemblyType = typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
    [System.Drawing.ToolboxBitmap(typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport), "Resources.GPOSettingsReport16.png")]
    [Obrotro.WorkflowStudio.Common.LocDisplayNameAttribute("ActivityName_GPOSettings", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
    [Obrotro.WorkflowStudio.Common.LocDescriptionAttribute("ActivityDesc_GPOSettings", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
    [Obrotro.WorkflowStudio.Common.ActivityTreePathAttribute("ActivityTreePath_GroupPolicyReports", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
    public class GetGPOSettingsReport : ActivityBase
    {
        /// <summary>
        /// Drop-down entries for the GUID and name pickers, rebuilt on every GPODomain assignment;
        /// both stay null until a domain is set, and the getters below pass that null straight to
        /// DropDownList.listEntries.
        /// </summary>
        private string[] _GuidList;
        private string[] _NameList;

        /// <summary>
        /// Component designer specific code.  Do not modify using the code generator.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            Name = "getGPOSettings";
        }

        /// <summary>
        /// Unlike the other inputs this is a plain field rather than a dependency property; it
        /// starts as HTML, which matches the default declared on ReportType.
        /// </summary>
        ReportTypeEnum _reportType = ReportTypeEnum.HTML;

        /// <summary>
        /// Assigns through the CreateDestinationFolder setter, so its non-null branch and
        /// EditorHelper already run during construction, with Boolean.TrueString as the value
        /// handed over.
        /// </summary>
        public GetGPOSettingsReport()
        {
            this.InitializeComponent();
            // These should all default to true.
            this.CreateDestinationFolder = Boolean.TrueString;
        }

        #region Standard Activity Properties

        /// <summary>
        /// Execute maps HTML to GPMReportType.repHTML and every other value to repXML, so any
        /// non-HTML choice yields an XML report.
        /// </summary>
        [Obrotro.WorkflowStudio.Common.LocCategoryAttribute("Parameters", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [Obrotro.WorkflowStudio.Common.LocDescriptionAttribute("PropDesc_ReportType", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [System.ComponentModel.Browsable(true)]
        [Obrotro.WorkflowStudio.Common.LocDisplayNameAttribute("PropName_ReportType", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [Obrotro.WorkflowStudio.Common.LocDefaultValueAttribute(typeof(string), "ReportTypeEnum_HTML", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        public Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.ReportTypeEnum ReportType
        {
            get
            {
                return _reportType;
            }
            set
            {
                _reportType = value;
            }
        }

        /// <summary>
        /// Typed as object because it may hold either a GPOObject or a BackupGPOObject, as
        /// BindTypes lists; Execute works out which one at run time and rejects anything else.
        /// </summary>
        [Obrotro.WorkflowStudio.Common.LocCategoryAttribute("Category_Parameters_FindGPOByName", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [Obrotro.WorkflowStudio.Common.LocDescriptionAttribute("PropDesc_InputGPO_GPOSettings", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [Obrotro.WorkflowStudio.Common.LocDisplayNameAttribute("PropName_InputGPO", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [Obrotro.WorkflowStudio.CustomActivities.Editors.BindTypes(new Type[] { typeof(GPOObject), typeof(BackupGPOObject) })]
        public object InputGPO
        {
            get
            {
                return base.GetValue(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport.InputGPOProperty);
            }
            set
            {
                base.SetValue(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport.InputGPOProperty, value);
            }
        }

        [Obrotro.WorkflowStudio.Common.LocCategoryAttribute("Category_Parameters_FindGPOByName", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [Obrotro.WorkflowStudio.Common.LocDescriptionAttribute("PropDesc_GPODomain_GPOSettings", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [Obrotro.WorkflowStudio.Common.LocDisplayNameAttribute("PropName_GPODomain", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [System.ComponentModel.Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string GPODomain
        {
            get
            {
                return (string)base.GetValue(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport.GPODomainProperty);
            }
            set
            {
                base.SetValue(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport.GPODomainProperty, value);
                // Every assignment queries the GPOs for the new domain and rebuilds both picker
                // lists, so the name and GUID drop-downs always reflect the most recently set
                // domain.
                Collection<GPMGPO> GPOList = GPOHelper.GetGPOList(value);
                _GuidList = GPOHelper.GetListEntriesForGuids(GPOList);
                _NameList = GPOHelper.GetListEntriesForNames(GPOList);
            }
        }

        [Obrotro.WorkflowStudio.Common.LocCategoryAttribute("Category_Parameters_FindGPOByName", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [Obrotro.WorkflowStudio.Common.LocDescriptionAttribute("PropDesc_GPOName_GPOSettings", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [Obrotro.WorkflowStudio.Common.LocDisplayNameAttribute("PropName_GPOName", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [System.ComponentModel.Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        public string GPOName
        {
            get
            {
                // Publishes the name list to the static DropDownList.listEntries before returning,
                // so the shared drop-down editor offers names while this property is edited;
                // because the field is static, whichever of these getters ran last decides what
                // the editor shows.
                DropDownList.listEntries = _NameList;
                return (string)base.GetValue(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport.GPONameProperty);
            }
            set
            {
                base.SetValue(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport.GPONameProperty, value);
            }
        }

        [Obrotro.WorkflowStudio.Common.LocCategoryAttribute("Category_Parameters_FindGPOByName", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [Obrotro.WorkflowStudio.Common.LocDescriptionAttribute("PropDesc_GPOGUID_GPOSettings", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [Obrotro.WorkflowStudio.Common.LocDisplayNameAttribute("PropName_GPOGUID", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [System.ComponentModel.Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        public string GPOGuid
        {
            get
            {
                // Same pattern as GPOName, but publishes the GUID list.
                DropDownList.listEntries = _GuidList;
                return (string)base.GetValue(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport.GPOGuidProperty);
            }
            set
            {
                base.SetValue(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport.GPOGuidProperty, value);
            }
        }

        /// <summary>
        /// Required at run time even for backup input; Execute trims it, fails if it is empty, and
        /// creates the folder when missing only if CreateDestinationFolder reads as true.
        /// </summary>
        [Obrotro.WorkflowStudio.Common.LocCategoryAttribute("Parameters", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [Obrotro.WorkflowStudio.Common.LocDescriptionAttribute("PropDesc_DestinationFolder", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [Obrotro.WorkflowStudio.Common.LocDisplayNameAttribute("PropName_DestinationFolder", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [System.ComponentModel.Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.OpenFolderEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string DestinationFolder
        {
            get
            {
                return (string)base.GetValue(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport.DestinationFolderProperty);
            }
            set
            {
                base.SetValue(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport.DestinationFolderProperty, value);
            }
        }

        [Obrotro.WorkflowStudio.Common.LocCategoryAttribute("Parameters", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [Obrotro.WorkflowStudio.Common.LocDefaultValueAttribute(typeof(string), "TrueString", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.EnglishOnly")]
        [Obrotro.WorkflowStudio.Common.LocDescriptionAttribute("PropDesc_CreateDestinationFolder", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [Obrotro.WorkflowStudio.Common.LocDisplayNameAttribute("PropName_CreateDestinationFolder", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [System.ComponentModel.Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        public object CreateDestinationFolder
        {
            get
            {
                // Copies GlobalUtilities.BoolValues into a fresh array of the same first-dimension
                // length, then offers that copy as the drop-down entries for this property.
                String[] boolStringValues = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(boolStringValues, 0);
                DropDownList.listEntries = boolStringValues;
                return base.GetValue(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport.CreateDestinationFolderProperty);
            }
            set
            {
                // This value can be string value or a normal value. Handling accordingly....
                if (value != null)
                {
                    DependencyProperty dp = Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport.CreateDestinationFolderProperty;
                    // Keeping the currentBoolProperty as out param, so that
                    // that value can be used to determine the type of evaluation ( manual, TextEditor, DropdownList)
                    String workStatus, currentBoolProperty;
                    // EditorHelper gets the new value together with the currently stored one and
                    // returns the string that is actually stored; the two out values are not used
                    // by this setter.
                    String finalBoolString = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(dp), this, dp, out workStatus, out currentBoolProperty);
                    base.SetValue(dp, finalBoolString);
                }
                else
                {
                    // A null assignment resets the value to Boolean.TrueString instead of clearing
                    // it, so this setter never stores null.
                    base.SetValue(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport.CreateDestinationFolderProperty, Boolean.TrueString);
                }
            }
        }

        /// <summary>
        /// Set only by Execute, and only when report generation returns a non-null Result; marked
        /// read-only so the designer treats it as an output.
        /// </summary>
        [Obrotro.WorkflowStudio.Common.LocCategoryAttribute("Category_ReadOnlyOutput", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [Obrotro.WorkflowStudio.Common.LocDescriptionAttribute("PropDesc_ReportFile", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [Obrotro.WorkflowStudio.Common.LocDisplayNameAttribute("PropName_ReportFile", typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [Obrotro.WorkflowStudio.CustomActivities.Editors.Output]
        [System.ComponentModel.ReadOnly(true)]
        public string ReportFileOutput
        {
            get
            {
                return (string)base.GetValue(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport.ReportFileOutputProperty);
            }
            set
            {
                base.SetValue(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport.ReportFileOutputProperty, value);
            }
        }
        #endregion

        #region Standard Activity Property Variables

        /// <summary>
        /// Backing registrations for the properties above; InputGPO and CreateDestinationFolder are
        /// registered as Object, all the others as String.
        /// </summary>
        public static DependencyProperty InputGPOProperty = DependencyProperty.Register("InputGPO", typeof(System.Object), typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport));
        public static DependencyProperty GPODomainProperty = DependencyProperty.Register("GPODomain", typeof(System.String), typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport));
        public static DependencyProperty GPONameProperty = DependencyProperty.Register("GPOName", typeof(System.String), typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport));
        public static DependencyProperty GPOGuidProperty = DependencyProperty.Register("GPOGuid", typeof(System.String), typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport));
        public static DependencyProperty DestinationFolderProperty = DependencyProperty.Register("DestinationFolder", typeof(System.String), typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport));
        public static DependencyProperty CreateDestinationFolderProperty = DependencyProperty.Register("CreateDestinationFolder", typeof(System.Object), typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport));
        public static DependencyProperty ReportFileOutputProperty = DependencyProperty.Register("ReportFileOutput", typeof(System.String), typeof(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.GetGPOSettingsReport));

        #endregion

        #region Standard Activity Code
        /// <summary>
        /// Runs synchronously and returns Closed only on success; every failure reaches the caller
        /// as an exception, most of them rewrapped with localized messages by the catch blocks
        /// below.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Runs ExpandStringProperties on the executing activity before any property is read,
            // so the values trimmed and checked below are whatever that call leaves in the
            // properties.
            this.ExpandStringProperties(executionContext.Activity);

            // Trim the inputs
            String GPODomainExpanded = GPODomain;
            // Trims only when something is left after trimming, so " D " becomes "D". A
            // whitespace-only "   " is kept unchanged, and the later Length checks then count it
            // as non-empty.
            if (GPODomainExpanded != null && GPODomainExpanded.Trim().Length > 0)
            {
                GPODomainExpanded = GPODomainExpanded.Trim();
            }

            String GPONameExpanded = GPOName;
            if (GPONameExpanded != null && GPONameExpanded.Trim().Length > 0)
            {
                GPONameExpanded = GPONameExpanded.Trim();
            }

            String GPOGuidExpanded = GPOGuid;
            if (GPOGuidExpanded != null && GPOGuidExpanded.Trim().Length > 0)
            {
                GPOGuidExpanded = GPOGuidExpanded.Trim();
            }

            String DestinationFolderExpanded = DestinationFolder;
            if (DestinationFolderExpanded != null && DestinationFolderExpanded.Trim().Length > 0)
            {
                DestinationFolderExpanded = DestinationFolderExpanded.Trim();
            }

            GPMGPO GPO = null;
            GPMBackup GPOBackup = null;
            bool isBackupInput = false;

            // When InputGPO is set, it takes priority. A GPOObject is resolved to a live GPO here,
            // and a BackupGPOObject is resolved to a backup. The domain, name and GUID fields are
            // used later only if the GPOObject lookup leaves GPO null.
            if (InputGPO != null)
            {
                // We have to check the input, it could be either a GPOObject or a BackupGPOObject
                // That's why it isn't wired up automatically with a binding
                try
                {
                    // First try the most likely, just using the object
                    GPOObject gpoObjectInput = null;
                    // If gpoObjectInput is still null after GetAs, the input is not used as a live
                    // GPO and the backup form is tried next.
                    GetAs<GPOObject>(InputGPO, ref gpoObjectInput);

                    if (gpoObjectInput != null)
                    {
                        GPO = GPOHelper.GetGPO(gpoObjectInput.DomainName, gpoObjectInput.DisplayName, gpoObjectInput.ID);
                    }
                    else
                    {
                        BackupGPOObject backupGPOObjectInput = null;
                        // Next try the less likely, just using the object
                        GetAs<BackupGPOObject>(InputGPO, ref backupGPOObjectInput);

                        if (backupGPOObjectInput != null)
                        {
                            // Marks the backup path even before the backup is found, so a failed
                            // lookup leaves isBackupInput true with GPOBackup null, which the
                            // later check reports.
                            isBackupInput = true;
                            // Opens the backup directory named in the input and looks up the
                            // backup by its ID; if GetBackupDir returns null, GPOBackup simply
                            // stays null.
                            GPMClass GPMMgr = new GPMClass();
                            GPMBackupDir BackupDir = GPMMgr.GetBackupDir(backupGPOObjectInput.BackupDir);
                            if (BackupDir != null)
                            {
                                GPOBackup = BackupDir.GetBackup(backupGPOObjectInput.ID);
                            }
                        }
                        else
                        {
                            // This ArgumentException is caught by the handler just below and
                            // rethrown as a plain Exception.
                            throw new ArgumentException(string.Format(Properties.Resources.ERR_PropertyNotRightType, Properties.Resources.PropName_InputGPO));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Every failure inside this block, including the wrong-type error above and
                    // any GPMC error, becomes a plain Exception; the original message is appended
                    // after the property name and the original exception type is dropped.
                    throw new Exception(string.Format(Properties.Resources.ERR_PropertyNotRightType, Properties.Resources.PropName_InputGPO + " " + ex.Message.ToString()));
                }
            }

            // These checks run in this order, and the first that fails throws; each is skipped
            // when InputGPO is set. Example: InputGPO null, domain "D", name and GUID empty passes
            // this check and the domain check, then fails the next one with
            // ERR_RequiredProperties_3.
            if ((InputGPO == null) && (GPOGuidExpanded == null || GPOGuidExpanded.Length == 0)
                    && (GPONameExpanded == null || GPONameExpanded.Length == 0)
                    && (GPODomainExpanded == null || GPODomainExpanded.Length == 0))
            {
                throw new ArgumentException(string.Format(Properties.Resources.ERR_RequiredProperties_1, Properties.Resources.PropName_InputGPO, Properties.Resources.PropName_GPODomain, Properties.Resources.PropName_GPOName, Properties.Resources.PropName_GPOGUID));
            }

            if ((InputGPO == null) && (GPODomainExpanded == null || GPODomainExpanded.Length == 0))
            {
                throw new ArgumentException(string.Format(Properties.Resources.ERR_RequiredProperties_2, Properties.Resources.PropName_InputGPO, Properties.Resources.PropName_GPODomain, Properties.Resources.PropName_GPOName, Properties.Resources.PropName_GPOGUID));
            }

            if ((InputGPO == null) && (GPOGuidExpanded == null || GPOGuidExpanded.Length == 0) &&
                    (GPONameExpanded == null || GPONameExpanded.Length == 0))
            {
                throw new ArgumentException(string.Format(Properties.Resources.ERR_RequiredProperties_3, Properties.Resources.PropName_GPODomain, Properties.Resources.PropName_GPOName, Properties.Resources.PropName_GPOGUID));
            }

            // The destination folder is required for every kind of input, backups included.
            if (DestinationFolderExpanded == null || DestinationFolderExpanded.Length == 0)
            {
                throw new ArgumentException(string.Format(Properties.Resources.ERR_RequiredProperties_4, Properties.Resources.PropName_DestinationFolder));
            }

            // Fails early when the folder is missing and the flag does not read as true; the flag
            // is first converted to a string, because the property may hold an object as well as
            // the editor's string.
            if (!Directory.Exists(DestinationFolderExpanded) && !GlobalUtilities.GetBooleanValue(ActivityUtilities.LocalUtilities.ConvertObjectToString(CreateDestinationFolder)))
            {
                throw new ArgumentException(string.Format(Properties.Resources.ERR_ReportFolderDoesntExistCreateFalse, DestinationFolderExpanded, Properties.Resources.PropName_DestinationFolder, Properties.Resources.PropName_CreateDestinationFolder));
            }

            // Runs after the folder checks, so a missing folder with creation turned off is
            // reported before an unresolved backup.
            if ((isBackupInput) && (GPOBackup == null))
            {
                throw new ArgumentException(string.Format(Properties.Resources.ERR_RequiredProperties_6, Properties.Resources.PropName_InputGPO));
            }

            // Reached only when the folder already exists or creation is allowed, so a folder is
            // created only when CreateDestinationFolder permits it.
            if (!Directory.Exists(DestinationFolderExpanded))   // create the folder path if it doesn't exist
            {
                Directory.CreateDirectory(DestinationFolderExpanded);
            }

            try
            {
                // Report format and file extension are chosen together, so the extension always
                // matches the GPMC report type requested.
                string fileExtension = "";
                GPMReportType reportType;

                if (ReportType == ReportTypeEnum.HTML)
                {
                    reportType = GPMReportType.repHTML;
                    fileExtension = EnglishOnly.HTMLExtension;
                }
                else
                {
                    reportType = GPMReportType.repXML;
                    fileExtension = EnglishOnly.XMLExtension;
                }

                GPMResultClass GPOReportResults = null;
                String reportPath = "";

                // The backup branch builds the path from the folder, separator, backup display
                // name, a space, backup ID, a period and the extension, in that order, then writes
                // the report there.
                if (isBackupInput && GPOBackup != null)
                {
                    reportPath = DestinationFolderExpanded + EnglishOnly.DirectorySeparator + GPOBackup.GPODisplayName + EnglishOnly.EmptySpace + GPOBackup.ID + EnglishOnly.Period + fileExtension;

                    // Return the GPO report
                    GPOReportResults = (GPMResultClass)GPOBackup.GenerateReportToFile(reportType, reportPath);
                }
                else
                {
                    // GPO is still null when InputGPO was absent or its GPOObject lookup found
                    // nothing; the trimmed domain, name and GUID are used in that case.
                    if (GPO == null)
                    {
                        GPO = GPOHelper.GetGPO(GPODomainExpanded, GPONameExpanded, GPOGuidExpanded);
                    }

                    if (GPO != null)
                    {
                        // Same file-name layout as the backup branch, using the live GPO's display
                        // name and ID, so the same GPO and format always map to the same path.
                        reportPath = DestinationFolderExpanded + EnglishOnly.DirectorySeparator + GPO.DisplayName + EnglishOnly.EmptySpace + GPO.ID + EnglishOnly.Period + fileExtension;

                        // Return the GPO report
                        GPOReportResults = (GPMResultClass)GPO.GenerateReportToFile(reportType, reportPath);
                    }
                    else
                    {
                        // Caught by the outer handler below, so it reaches the caller wrapped in
                        // ERR_SomeError rather than as an ArgumentException.
                        throw new ArgumentException(Properties.Resources.ERR_NoGPOFoundMatchingProperties);
                    }
                }

                // A non-null Result counts as success and publishes the path. With a null Result,
                // all Status messages are joined with no separator and thrown. If GPOReportResults
                // itself is null, neither branch runs and ReportFileOutput keeps its previous
                // value.
                if ((GPOReportResults != null) && (GPOReportResults.Result != null))
                {
                    ReportFileOutput = reportPath;
                }
                else if (GPOReportResults != null)
                {
                    String status = "";
                    foreach (String message in GPOReportResults.Status)
                    {
                        status += message;
                    }
                    throw new ArgumentException(status);
                }

            }
            catch (Exception exio)
            {
                // Every error from this try, including the ArgumentExceptions thrown inside it, is
                // rethrown as a plain Exception. The text is built with ERR_SomeError, plus the
                // inner exception's full ToString text via ERR_AdditionalErrorInfo when present,
                // and the new exception carries only that text.
                String innerexception = string.Format(Properties.Resources.ERR_SomeError, exio.Message.ToString());
                if (exio.InnerException != null && exio.InnerException.ToString().Length > 0)
                {
                    innerexception += string.Format(Properties.Resources.ERR_AdditionalErrorInfo, System.Environment.NewLine, exio.InnerException.ToString());
                }
                throw new Exception(innerexception);
            }

            // Reached only when nothing threw; the activity then reports Closed to the workflow
            // runtime.
            return ActivityExecutionStatus.Closed;
            #endregion
        }
    }
    #endregion
}
