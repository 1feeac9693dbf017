/*
 * Runs a Group Policy Resultant Set of Policy query in logging mode for a chosen computer and
 * user, and writes the report to a file as a workflow activity. Report type and report options are
 * plain fields, while the folder, the create-folder flag and the output path use dependency
 * properties. Execute checks the destination folder and creates it when allowed, then configures
 * the GPMC RSoP object. It generates the report between CreateQueryResults and ReleaseQueryResults
 * and returns the file path as output. Failures inside the main try are rethrown as one exception
 * with a resource-formatted message.
 */
using System;
using System.Collections.Generic;
using System.Workflow.ComponentModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Workflow.ComponentModel.Compiler;
using System.Drawing.Design;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Common;

using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.CustomActivities.Designers;

using System.DirectoryServices;
using System.IO;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

namespace Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy
{
    /// <summary>
    /// Each execution of this activity produces one RSoP logging report. The validator, designer
    /// and images are attached by attribute.
    /// </summary>
    [ActivityTreePath(
        "ActivityTreePath_GroupPolicyReports",
        typeof(RSoPLogging))]
    [LocDescription(
        "ActivityDesc_RSoPLogging",
        typeof(RSoPLogging))]
    [LocDisplayName(
        "ActivityName_RSoPLogging",
        typeof(RSoPLogging))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityValidator(typeof(RSoPLoggingValidator))]
    [BaseActivityDesigner(ImageResourceName = "Resources.RSoPLogging32.png", AssemblyType = typeof(RSoPLogging))]
    [ToolboxBitmap(typeof(RSoPLogging), "Resources.RSoPLogging16.png")]
    public class RSoPLogging : ActivityBase
    {
        public static DependencyProperty DestinationFolderProperty = DependencyProperty.Register("DestinationFolder", typeof(System.String), typeof(RSoPLogging));
        public static DependencyProperty CreateDestinationFolderProperty = DependencyProperty.Register("CreateDestinationFolder", typeof(System.Object), typeof(RSoPLogging));
        public static DependencyProperty ReportFileOutputProperty = DependencyProperty.Register("ReportFileOutput", typeof(System.String), typeof(RSoPLogging));
        /// <summary>
        /// HTML is the default; any other value makes Execute produce an XML report.
        /// </summary>
        private ReportTypeEnum _reportType = ReportTypeEnum.HTML;
        /// <summary>
        /// Chooses which halves of the report are included. UserSettings also decides whether the
        /// user is verified and passed to the query.
        /// </summary>
        private RSoPLoggingOptions rsopReportOptions = new RSoPLoggingOptions();

        private void InitializeComponent()
        {
            this.Name = "loggingReport";
        }

        public RSoPLogging()
        {
            // CreateDestinationFolder defaults to the true string. Both principals start as new
            // objects, so Execute can call ToString on them even when neither was set in the
            // designer.
            InitializeComponent();
            CreateDestinationFolder = Boolean.TrueString;
            User = new SecurityPrincipal();
            Computer = new SecurityPrincipal();
        }

        [LocCategory("Parameters", typeof(RSoPLogging))]
        [LocDisplayName("PropName_ReportType", typeof(RSoPLogging))]
        [LocDefaultValue(typeof(string), "ReportTypeEnum_HTML", typeof(RSoPLogging))]
        [LocDescription("PropDesc_ReportType", typeof(RSoPLogging))]
        public ReportTypeEnum ReportType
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

        [LocCategory("Parameters", typeof(RSoPLogging))]
        [LocDisplayName("PropName_ReportOptions", typeof(RSoPLogging))]
        [DefaultValue(typeof(RSoPLoggingOptions), "Computer Settings, User Settings")]
        [LocDescription("PropDesc_ReportOptions", typeof(RSoPLogging))]
        public RSoPLoggingOptions RSoPReportOptions
        {
            get
            {
                return rsopReportOptions;
            }
            set
            {
                rsopReportOptions = value;
            }
        }
        
        [LocCategory("Parameters", typeof(RSoPLogging))]
        [LocDisplayName("PropName_DestinationFolder", typeof(RSoPLogging))]
        [LocDescription("PropDesc_DestinationFolder", typeof(RSoPLogging))]
        [Editor(typeof(OpenFolderEditor), typeof(UITypeEditor))]
        public string DestinationFolder
        {
            get
            {
                return (System.String)base.GetValue(RSoPLogging.DestinationFolderProperty);
            }
            set
            {
                base.SetValue(RSoPLogging.DestinationFolderProperty, value);
            }
        }

        [LocCategory("Parameters", typeof(RSoPLogging))]
        [LocDefaultValue(typeof(string), "TrueString", typeof(RSoPLogging), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.EnglishOnly")]
        [LocDisplayName("PropName_CreateDestinationFolder", typeof(RSoPLogging))]
        [LocDescription("PropDesc_CreateDestinationFolder", typeof(RSoPLogging))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        public object CreateDestinationFolder
        {
            get
            {
                // A fresh copy of the boolean choices is given to the shared drop-down list on
                // each read, so the editor never holds the GlobalUtilities.BoolValues array
                // itself.
                String[] entries = new String[ GlobalUtilities.BoolValues.GetLength(0) ];
                GlobalUtilities.BoolValues.CopyTo(entries, 0);

                DropDownList.listEntries = entries;
                return base.GetValue(RSoPLogging.CreateDestinationFolderProperty);
            }
            set
            {
                // A null assignment falls back to the true string. Otherwise the stored value is
                // the string EditorHelper returns for the new and current values, and its two out
                // parameters are not used.
                if (value != null)
                {
                    DependencyProperty dp = RSoPLogging.CreateDestinationFolderProperty;

                    string enclosingString, innerString;
                    string strTmp = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(dp), this, dp, out enclosingString, out innerString);

                    base.SetValue(dp, strTmp);
                }
                else
					base.SetValue(RSoPLogging.CreateDestinationFolderProperty, Boolean.TrueString);
            }
        }

        [LocCategory("Parameters", typeof(RSoPLogging))]
        [LocDisplayName("PropName_Computer", typeof(RSoPLogging))]
        [LocDescription("PropDesc_Computer_RSoPLogging", typeof(RSoPLogging))]
        [Editor(typeof(DSComputerPicker), typeof(UITypeEditor))]
        public SecurityPrincipal Computer { get; set; }

        [LocCategory("Parameters", typeof(RSoPLogging))]
        [LocDisplayName("PropName_User", typeof(RSoPLogging))]
        [LocDescription("PropDesc_User_Logging", typeof(RSoPLogging))]
        [Editor(typeof(DSUserPicker), typeof(UITypeEditor))]
        public SecurityPrincipal User { get; set; }

        [Output]
        [ReadOnly(true)]
        [LocCategory("Category_ReadOnlyOutput", typeof(RSoPLogging))]
        [LocDisplayName("PropName_ReportFile", typeof(RSoPLogging))]
        [LocDescription("PropDesc_ReportFile", typeof(RSoPLogging))]
        public string ReportFileOutput
        {
            get { return (System.String)base.GetValue(RSoPLogging.ReportFileOutputProperty); }
            set { base.SetValue(RSoPLogging.ReportFileOutputProperty, value); }
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            base.ExpandStringProperties(executionContext.Activity);

            // The ToString text of each principal is what the query and the file name use. It is
            // trimmed when it has non-blank text.
            string strComputerValue = Computer.ToString();
            if (strComputerValue != null && strComputerValue.Trim().Length > 0)
            {
                strComputerValue = strComputerValue.Trim();
            }

            string strUserValue = User.ToString();
            if (strUserValue != null && strUserValue.Trim().Length > 0)
            {
                strUserValue = strUserValue.Trim();
            }

            string strDestinationFolderValue = DestinationFolder;
            if (strDestinationFolderValue != null && strDestinationFolderValue.Trim().Length > 0)
            {
                strDestinationFolderValue = strDestinationFolderValue.Trim();
            }

            //validate createDestinationFolder
            if (!Directory.Exists(strDestinationFolderValue))
            {
                // A missing folder is an error only when CreateDestinationFolder reads as false.
                // This throw happens before the try, so it reaches the caller without the
                // ERR_SomeError wrapper.
                if (!GlobalUtilities.GetBooleanValue(LocalUtilities.ConvertObjectToString(this.CreateDestinationFolder)))
                {
                    throw new System.ArgumentException(string.Format(Properties.Resources.ERR_ReportFolderDoesntExistCreateFalse, strDestinationFolderValue, Properties.Resources.PropName_DestinationFolder, Properties.Resources.PropName_CreateDestinationFolder));
                }
            }

            GPMGMTLib.GPMClass objGPM;
            try
            {
                //if the folder doesnt exist, it will create, if the CreateDestinationFolder is true
                if (!Directory.Exists(strDestinationFolderValue))
                {
                   // Creation happens inside the try, so a folder that cannot be made is reported
                   // through the wrapped error.
                   Directory.CreateDirectory(strDestinationFolderValue);
                }
                
                objGPM = new GPMGMTLib.GPMClass();
                // Starts the query in logging mode with a null second argument and zero flags. The
                // computer, user and flags are set on the object afterwards.
                GPMGMTLib.GPMRSOPClass rsop = (GPMGMTLib.GPMRSOPClass)objGPM.GetRSOP((GPMGMTLib.GPMRSOPMode.rsopLogging), null, 0);

                //logging parameters
                if (strComputerValue != null && strComputerValue.Length > 0)
                {
                    rsop.LoggingComputer = strComputerValue;
                }

                if (strUserValue != null && strUserValue.Length > 0)
                {
                    // The user is handed to the query only when user settings are requested.
                    // Otherwise the name still appears in the file name but is not given to the
                    // query.
                    if (rsopReportOptions.UserSettings)
                    {
                        //make sure the user belongs to the domain
                        bool temp = false;
                        // Each logged user is formatted with DomainNameUserName and compared
                        // case-insensitively with the requested value. A trustee whose properties
                        // throw is skipped by the empty catch, and if nothing matches, execution
                        // stops with DomainUserNotFound.
                        object users = rsop.LoggingEnumerateUsers();
                        object[] arrUsers = (object[])users;

                        foreach (object oUser in arrUsers)
                        {
                            GPMGMTLib.GPMTrustee gpoUser = (GPMGMTLib.GPMTrustee)oUser;
                            string strUser = null;
                            try
                            {
                                strUser = string.Format(Properties.Resources.DomainNameUserName, gpoUser.TrusteeDomain, gpoUser.TrusteeName);
                                if (strUser.ToLower().CompareTo(strUserValue.ToLower()) == 0)
                                {
                                    temp = true;
                                }

                                string printString = string.Format(Properties.Resources.NameSidTypeDomainDSPath,
                                                                   gpoUser.TrusteeName,
                                                                   gpoUser.TrusteeSid,
                                                                   gpoUser.TrusteeType,
                                                                   gpoUser.TrusteeDomain,
                                                                   gpoUser.TrusteeDSPath);
                            }
                            catch { }
                        }

                        if (!temp)
                        {
                            throw new System.Exception(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties.Resources.DomainUserNotFound);
                        }

                        rsop.LoggingUser = strUserValue;
                    }
                }


                // Flags are rebuilt from zero on each run. Each report section that is switched
                // off adds its own bit, so with both sections off both bits are set.
                rsop.LoggingFlags = 0;
                if (!rsopReportOptions.ComputerSettings)
                {
                    rsop.LoggingFlags |= 0x10000;
                }
                if (!rsopReportOptions.UserSettings)
                {
                    rsop.LoggingFlags |= 0x20000;
                }

                // Query results must exist before GenerateReportToFile is called, and the finally
                // block releases them whether the report succeeds or throws.
                rsop.CreateQueryResults();
                try
                {
                    string extString = "";
                    GPMGMTLib.GPMReportType reportType;
                    if (ReportType == ReportTypeEnum.HTML)
                    {
                        reportType = GPMGMTLib.GPMReportType.repHTML;
                        extString = EnglishOnly.HTMLExtension;
                    }
                    else
                    {
                        reportType = GPMGMTLib.GPMReportType.repXML;
                        extString = EnglishOnly.XMLExtension;
                    }

                    string strFileName = String.Format(Properties.Resources.MSG_RSoPLogging_1, strDestinationFolderValue, EnglishOnly.DirectorySeparator, strComputerValue.Replace("\\", "_"), strUserValue.Replace("\\", "_"), EnglishOnly.Period, extString);
                    GPMGMTLib.GPMResultClass result = (GPMGMTLib.GPMResultClass)rsop.GenerateReportToFile(reportType, strFileName);

                    // A non-null Result means the file was written, and its path becomes the
                    // output. Otherwise every Status message is concatenated with no separator
                    // into the exception text.
                    if (result.Result != null)
                    {
                        ReportFileOutput = strFileName;
                    }
                    else
                    {
                        string outputMessage = "";
                        foreach (string tmpMessage in result.Status)
                        {
                            outputMessage += tmpMessage;
                        }

                        throw new System.ArgumentException(outputMessage);
                    }
                }
                finally
                {
                    rsop.ReleaseQueryResults();
                }

            }
            catch (System.Exception ex)
            {
                // Rewraps any failure from the try, including the ArgumentException above, into a
                // plain Exception built from ERR_SomeError. When there is an inner exception, its
                // text is appended after a new line.
                string strErrorMessage = String.Format(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties.Resources.ERR_SomeError, ex.Message.ToString());
                if (ex.InnerException != null && ex.InnerException.ToString().Length > 0)
                {
                    strErrorMessage += string.Format(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties.Resources.ERR_AdditionalErrorInfo, Environment.NewLine, ex.InnerException.ToString());
                }

                throw new System.Exception(strErrorMessage);
            }

            return ActivityExecutionStatus.Closed;
        }
    }
}
