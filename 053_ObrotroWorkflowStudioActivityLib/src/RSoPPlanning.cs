/*
 * Builds a Group Policy Resultant Set of Policy report in planning mode through the GPMC COM
 * library (GPMGMTLib) and saves it as an HTML or XML file in a chosen folder. The
 * workflow-bindable settings live in dependency properties; User, Computer, ReportType and the
 * report options are plain properties. Execute expands string properties, trims the inputs, checks
 * the folder and domain controller, and creates the folder. It then loads the planning inputs and
 * flags into an IGPMRSOP object, creates the query results and writes the report. ReportFileOutput
 * is set on success, and the query results are released in a finally block. Errors raised inside
 * the main try block are rethrown as a plain Exception carrying a resource-formatted message;
 * RSoPPlanningValidator checks the configuration at design time.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;

using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;

using GPMGMTLib;

using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using System.Drawing;
using System.Drawing.Design;
using Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy
{
    /// <summary>
    /// Group Policy RSoP Planning report Designer class - to get design time \ execution functionality
    /// </summary>
	[LocDisplayName("ActivityName_RSoPPlanning", typeof(GroupPolicy.RSoPPlanning))]
    [LocDescription("ActivityDesc_RSoPPlanning", typeof(GroupPolicy.RSoPPlanning))]
    [BaseActivityDesigner(ImageResourceName = @"Resources.RSoPPlanning32.png", AssemblyType = typeof(GroupPolicy.RSoPPlanning))]
    [Designer(typeof(BaseActivityDesigner))]
    [ToolboxBitmap(typeof(GroupPolicy.RSoPPlanning),"Resources.RSoPPlanning16.png")]
    [ActivityTreePath("ActivityTreePath_GroupPolicyReports", typeof(GroupPolicy.RSoPPlanning))]
    [ActivityValidator(typeof(RSoPPlanningValidator))]    
	public class RSoPPlanning : ActivityBase
	{
        // RSoP planning mode flags
        private const int PlanningFlagSlowLink = 0x1;
        /// <summary>
        /// Each constant is a separate bit, so Execute can OR any mix of them into PlanningFlags.
        /// For example, slow link with user settings turned off gives 0x1 | 0x20000 = 0x20001.
        /// </summary>
        private const int PlanningFlagLoopbackMerge = 0x2;
        private const int PlanningFlagLoopbackReplace = 0x4;
        private const int PlanningFlagNoComputer = 0x10000;
        private const int PlanningFlagNoUser = 0x20000;

		/// <summary>
		/// Constructor for the class
		/// </summary>
        public RSoPPlanning()
		{
			// Gives the activity its default name "planningReport" before the property defaults
			// below are applied.
			this.InitializeComponent();
			//Setup default values
			this.CreateDestinationFolder = bool.TrueString;
			// Both principals start as non-null objects because Execute calls ToString on them
			// without a null check. Setting either one to null would make Execute throw a
			// NullReferenceException before the main try block.
			this.User = new SecurityPrincipal();
            this.Computer = new SecurityPrincipal();
        }
        #region "Properties"
        /// <summary>
        /// Logging Report Type - needs to acquired for determine if HTML or XML requested.
        /// </summary>
        [LocDisplayName("PropName_ReportType", typeof(GroupPolicy.RSoPPlanning))]
        [LocDescription("PropDesc_ReportType", typeof(GroupPolicy.RSoPPlanning))]
        [LocDefaultValue(typeof(string), "ReportTypeEnum_HTML", typeof(GroupPolicy.RSoPPlanning))]
        [LocCategory("Parameters", typeof(GroupPolicy.RSoPPlanning))]
		public ReportTypeEnum ReportType
		{
			get { return this._reportType; }
			set { this._reportType = value; }
		}
		/// <summary>
		/// Kept in a plain field rather than a dependency property; defaults to HTML, which Execute
		/// maps to GPMReportType.repHTML.
		/// </summary>
		private ReportTypeEnum _reportType = ReportTypeEnum.HTML;
        
        ///<summary>
        ///  Dependency property for the DestinationFolder property.
        ///</summary>
        public static DependencyProperty DestinationFolderProperty = DependencyProperty.Register("DestinationFolder", typeof(string), typeof(GroupPolicy.RSoPPlanning));

		/// <summary>
		/// Destination Folder to place the HTML Report
		/// </summary>
		[Editor(typeof(OpenFolderEditor), typeof(UITypeEditor))]
        [LocDisplayName("PropName_DestinationFolder", typeof(GroupPolicy.RSoPPlanning))]
        [LocDescription("PropDesc_DestinationFolder", typeof(GroupPolicy.RSoPPlanning))]
        [LocCategory("Parameters", typeof(GroupPolicy.RSoPPlanning))]
        public string DestinationFolder
		{
			// May be null or blank. Execute trims it and passes it to Directory.Exists and
			// CreateDirectory, and also uses it as the first argument of the report path format.
			get { return (string) base.GetValue(DestinationFolderProperty); }
			set { base.SetValue(DestinationFolderProperty, value); }
		}
        ///<summary>
        ///  Dependency property for the CreateDestinationFolder property.
        ///</summary>
        public static DependencyProperty CreateDestinationFolderProperty = DependencyProperty.Register("CreateDestinationFolder", typeof(object), typeof(GroupPolicy.RSoPPlanning));
		
		/// <summary>
        /// Create Destination Folder if it doesnt exist
		/// </summary>
		[LocDisplayName("PropName_CreateDestinationFolder", typeof(GroupPolicy.RSoPPlanning))]
        [LocCategory("Parameters", typeof(GroupPolicy.RSoPPlanning))]
        [LocDescription("PropDesc_CreateDestinationFolder", typeof(GroupPolicy.RSoPPlanning))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDefaultValue(typeof(string), "TrueString", typeof(GroupPolicy.RSoPPlanning), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.EnglishOnly")]
		public object CreateDestinationFolder
		{
			// Every read has a side effect: it overwrites the static DropDownList.listEntries with
			// a fresh copy of GlobalUtilities.BoolValues, so the drop-down editor offers those
			// values. Because the list is static, it is shared by every editor that uses
			// DropDownList.
			get
			{
                // GetLength(0) sizes the copy to the first dimension of BoolValues so that CopyTo
                // fills it exactly.
                string[] aAllowedValues = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(aAllowedValues, 0);
                DropDownList.listEntries = aAllowedValues;                
                return base.GetValue(CreateDestinationFolderProperty);
			}
			set
			{
				// The property is typed object, so a non-string value can be stored. Non-null
				// values go through the text-editor helper, which returns the string that gets
				// stored.
				if (value != null)
				{
                    DependencyProperty dependencyProperty = RSoPPlanning.CreateDestinationFolderProperty;
                    string error, warning;
                    // The error and warning texts returned by the helper are discarded here; only
                    // the returned value is stored.
                    string editorValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(dependencyProperty), this, dependencyProperty, out error, out warning);                    
                    base.SetValue(dependencyProperty, editorValue);
				}
				else
				{
                    // Assigning null does not clear the setting; it restores the same
                    // bool.TrueString default that the constructor sets.
                    base.SetValue(CreateDestinationFolderProperty, bool.TrueString);
				}
			}
		}

        ///<summary>
        ///  This property represents the computer whom we will be running the report against.
        ///</summary>
		[Editor(typeof(DSComputerPicker), typeof(UITypeEditor))]
        [LocCategory("Parameters", typeof(GroupPolicy.RSoPPlanning))]
        [LocDisplayName("PropName_Computer", typeof(GroupPolicy.RSoPPlanning))]
        [LocDescription("PropDesc_Computer", typeof(GroupPolicy.RSoPPlanning))]
        public SecurityPrincipal Computer { get; set; }

        ///<summary>
        ///  This property represents the user whom we will be running the report against.
        ///</summary>
		[Editor(typeof(DSUserPicker), typeof(UITypeEditor))]
        [LocCategory("Parameters", typeof(GroupPolicy.RSoPPlanning))]
        [LocDescription("PropDesc_User_Planning", typeof(GroupPolicy.RSoPPlanning))]
        [LocDisplayName("PropName_User", typeof(GroupPolicy.RSoPPlanning))]
        public SecurityPrincipal User { get; set; }
        ///<summary>
        ///  Represents the domain controller name to which the Group Policy objects are configured.
        ///</summary>
        public static DependencyProperty DomainControllerProperty = DependencyProperty.Register("DomainController", typeof(string), typeof(GroupPolicy.RSoPPlanning));

        ///<summary>
        ///  Represents the domain controller name to which the Group Policy objects are configured.
        ///</summary>
		[Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDisplayName("PropName_DomainController", typeof(GroupPolicy.RSoPPlanning))]
        [LocDescription("PropDesc_DomainController", typeof(GroupPolicy.RSoPPlanning))]
        [LocCategory("Parameters", typeof(GroupPolicy.RSoPPlanning))]
        public string DomainController
		{
			// Required at run time. Execute throws an ArgumentException, outside its wrapping try
			// block, when this is null or empty.
			get { return (string) base.GetValue(DomainControllerProperty); }
			set { base.SetValue(DomainControllerProperty, value); }
		}

        ///<summary>
        ///  Reference the name of the site to which the Group Policy objects will be linked.
        ///</summary>
        public static DependencyProperty SiteNameProperty = DependencyProperty.Register("SiteName", typeof(string), typeof(GroupPolicy.RSoPPlanning));

        /// <summary>
        ///  Reference the name of the site to which the Group Policy objects will be linked.
        /// </summary>
		[Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDisplayName("PropName_SiteName", typeof(GroupPolicy.RSoPPlanning))]
        [LocDescription("PropDesc_SiteName", typeof(GroupPolicy.RSoPPlanning))]
        [LocCategory("Parameters", typeof(GroupPolicy.RSoPPlanning))]
        public string SiteName
		{
			// Optional; Execute assigns it to rsop.PlanningSiteName only when it is not null or
			// empty.
			get { return (string) base.GetValue(SiteNameProperty); }
			set { base.SetValue(SiteNameProperty, value); }
		}
		
		/// <summary>
		/// Optional; Execute assigns it to rsop.PlanningUserSOM only when it is not null or empty.
		/// </summary>
		public static DependencyProperty UserSOMProperty = DependencyProperty.Register("UserSOM", typeof(string), typeof(GroupPolicy.RSoPPlanning));

        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDisplayName("PropName_UserSOM", typeof(GroupPolicy.RSoPPlanning))]
        [LocDescription("PropDesc_UserSOM", typeof(GroupPolicy.RSoPPlanning))]
        [LocCategory("Parameters", typeof(GroupPolicy.RSoPPlanning))]
        public string UserSOM
		{
			get { return (string) base.GetValue(UserSOMProperty); }
			set { base.SetValue(UserSOMProperty, value); }
		}

        /// <summary>
        /// Optional; Execute assigns it to rsop.PlanningComputerSOM only when it is not null or
        /// empty.
        /// </summary>
        public static DependencyProperty ComputerSOMProperty = DependencyProperty.Register("ComputerSOM", typeof(string), typeof(GroupPolicy.RSoPPlanning));

        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDisplayName("PropName_ComputerSOM", typeof(GroupPolicy.RSoPPlanning))]
        [LocDescription("PropDesc_ComputerSOM", typeof(GroupPolicy.RSoPPlanning))]
        [LocCategory("Parameters", typeof(GroupPolicy.RSoPPlanning))]
        public string ComputerSOM
		{
			get { return (string) base.GetValue(ComputerSOMProperty); }
			set { base.SetValue(ComputerSOMProperty, value); }
		}

        /// <summary>
        /// A non-null options object is created per instance. Its ComputerSettings and UserSettings
        /// decide both which principals are sent to GPMC and which NoComputer/NoUser flags are set.
        /// </summary>
        private RSoPPlanningOptions rsopReportOptions = new RSoPPlanningOptions();

		[LocDisplayName("PropName_ReportOptions", typeof(GroupPolicy.RSoPPlanning))]
        [LocDescription("PropDesc_ReportOptions", typeof(GroupPolicy.RSoPPlanning))]
        [LocCategory("Parameters", typeof(GroupPolicy.RSoPPlanning))]
        public RSoPPlanningOptions RSoPReportOptions
        {
            get { return rsopReportOptions; }
            set { rsopReportOptions = value; }
        }
        ///<summary>
        ///  This is the dependency property for the ReportFileOutput property which is ReportFileOutput
        ///</summary>
        public static DependencyProperty ReportFileOutputProperty = DependencyProperty.Register("ReportFileOutput", typeof(string), typeof(GroupPolicy.RSoPPlanning));

		/// <summary>
		/// Read-only output for later activities. It is assigned only after GenerateReportToFile
		/// returns a non-null Result, and then holds the full report path.
		/// </summary>
		[Output()]
        [ReadOnly(true)]
        [LocCategory("Category_ReadOnlyOutput", typeof(GroupPolicy.RSoPPlanning))]
        [LocDisplayName("PropName_ReportFile", typeof(GroupPolicy.RSoPPlanning))]
        [LocDescription("PropDesc_ReportFile", typeof(GroupPolicy.RSoPPlanning))]
        public string ReportFileOutput
		{
			get { return (string)base.GetValue(RSoPPlanning.ReportFileOutputProperty); }
			set { base.SetValue(RSoPPlanning.ReportFileOutputProperty, value); }
		}

        #endregion
        /// <summary>
        /// Execute the RSoP Planning report and save the results to a file in the destination folder
        /// </summary>
		protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
            // Evaluate the activity properties with runtime data fields.
            base.ExpandStringProperties(executionContext.Activity);
            //------------------------
			// Get the activity properties.
			// Trim all strings when getting them
			string domainController = this.DomainController; if (domainController != null && domainController.Trim().Length > 0) domainController = domainController.Trim();
			// Every input follows the same pattern: it is trimmed only when it has non-blank
			// content. A whitespace-only value stays as it is and counts as set for the
			// String.IsNullOrEmpty checks below.
			string siteName = this.SiteName; if (siteName != null && siteName.Trim().Length > 0) siteName = siteName.Trim();
            // The principal's string form serves two purposes: it is the planning target and part
            // of the report file name.
            string user = this.User.ToString(); if (user != null && user.Trim().Length > 0) user = user.Trim();
			string userSOM = this.UserSOM; if (userSOM != null && userSOM.Trim().Length > 0) userSOM = userSOM.Trim();
            string computer = this.Computer.ToString(); if (computer != null && computer.Trim().Length > 0) computer = computer.Trim();
            string computerSOM = this.ComputerSOM; if (computerSOM != null && computerSOM.Trim().Length > 0) computerSOM = computerSOM.Trim();
            string destinationFolder = this.DestinationFolder; if (destinationFolder != null && destinationFolder.Trim().Length > 0) destinationFolder = destinationFolder.Trim();
            // This check and the domain controller check sit outside the try block, so their
            // ArgumentExceptions reach the caller unwrapped. The folder check comes first, so a
            // missing folder with CreateDestinationFolder false is reported before a missing
            // domain controller.
            if (!System.IO.Directory.Exists(destinationFolder) && !GlobalUtilities.GetBooleanValue(LocalUtilities.ConvertObjectToString(this.CreateDestinationFolder)))
            {
                throw new ArgumentException(String.Format(Resources.ERR_ReportFolderDoesntExistCreateFalse, destinationFolder, Resources.PropName_DestinationFolder, Resources.PropName_CreateDestinationFolder));
            }
            //Domain Name is mandatory - dont run the report if we dont have it
            if (domainController == null || domainController.Length == 0)
            {
                throw new ArgumentException(String.Format(Resources.ERR_PropertyNotSpecified, Resources.PropName_DomainController));
            }
            // Any exception from here on, including the ArgumentException built from GPMC status
            // messages, is caught below and rethrown as a plain Exception with a
            // resource-formatted message.
            try
            {
                //check if the folder exists first and create it
                if (!System.IO.Directory.Exists(destinationFolder))
                {
                    // Runs only when the folder is missing and creation was allowed.
                    // CreateDirectory also creates any missing parent folders.
                    System.IO.Directory.CreateDirectory(destinationFolder);
                }
                //------------------------
                //start the RSoP Planning Mode.
                GPMClass gpm = new GPMClass();
                // Requests a planning-mode RSoP object; the other two arguments are passed as null
                // and 0.
                IGPMRSOP rsop = gpm.GetRSOP(GPMRSOPMode.rsopPlanning, null, 0);
                //------------------------
                //set the computer name
                if (rsopReportOptions.ComputerSettings)
                {                    
                    // The computer is sent only when computer settings are enabled; otherwise the
                    // NoComputer flag set below excludes that half of the report.
                    rsop.PlanningComputer = computer;
                }
                //set the computer SOM
                if (!String.IsNullOrEmpty(computerSOM))
                {                    
                    rsop.PlanningComputerSOM = computerSOM;
                }
                //set the domain controller
                if (!String.IsNullOrEmpty(domainController))
                {                    
					rsop.PlanningDomainController = domainController;
                }
                //set the site name
                if (!String.IsNullOrEmpty(siteName))
                {                    
					rsop.PlanningSiteName = siteName;
                }
                //set the user name
                if (rsopReportOptions.UserSettings)
                {                    
					rsop.PlanningUser = user;
                }
                //set the user SOM
                if (!String.IsNullOrEmpty(userSOM))
                {                    
					rsop.PlanningUserSOM = userSOM;
                }
                //Set the planning flags
                rsop.PlanningFlags = 0;
                // PlanningFlags is zeroed first, so each run starts from a clean value and then
                // ORs in one bit per option. For example, loopback merge plus slow link with both
                // settings on gives 0x2 | 0x1 = 0x3.
                if (rsopReportOptions.AssumeLoopbackMerge)
                {
                    rsop.PlanningFlags |= PlanningFlagLoopbackMerge;
                }
                if (rsopReportOptions.AssumeLoopbackReplace)
                {
                    rsop.PlanningFlags |= PlanningFlagLoopbackReplace;
                }
                if (rsopReportOptions.AssumeSlowLink)
                {
                    rsop.PlanningFlags |= PlanningFlagSlowLink;
                }
                // A disabled settings section adds its No flag. The validator rejects turning off
                // both sections, so at most one of these two bits is normally set.
                if (!rsopReportOptions.ComputerSettings)
                {
                    rsop.PlanningFlags |= PlanningFlagNoComputer;
                }
                if (!rsopReportOptions.UserSettings)
                {
                    rsop.PlanningFlags |= PlanningFlagNoUser;
                }
                //Create Query Result
                rsop.CreateQueryResults();
                // The inner finally ensures that ReleaseQueryResults follows CreateQueryResults
                // even when building or saving the report throws.
                try
                {
                    string reportExtension = "";
                    //Generate and Save the Report                    
                    GPMReportType type;
                    // Any value other than HTML falls through to XML. The chosen extension becomes
                    // the last argument of the MSG_RSoPPlanning_1 path format. That format also
                    // receives the folder, a separator, and the computer and user strings with
                    // backslashes replaced by underscores, so DOMAIN\PC1 becomes DOMAIN_PC1. Both
                    // names are used even when their settings section is turned off.
                    if (ReportType == ReportTypeEnum.HTML)
                    {
                        type = GPMReportType.repHTML;
                        reportExtension = EnglishOnly.HTMLExtension;
                    }
                    else
                    {
                        type = GPMReportType.repXML;
                        reportExtension = EnglishOnly.XMLExtension;
                    }
                    // Build the Report path string
                    string filepath = String.Format(Resources.MSG_RSoPPlanning_1, 
                        destinationFolder, 
                        EnglishOnly.DirectorySeparator, 
                        computer.Replace(@"\", "_"), 
                        user.Replace(@"\", "_"), 
                        EnglishOnly.Period, 
                        reportExtension);                                        
                    // Generate the report                    
                    GPMResult result = rsop.GenerateReportToFile(type, filepath);
                    // Check to see if result equals null if it doesn't create the file output property.
                    if (result.Result != null)
                    {
                        //Set the output parameters so others can access it
                        this.ReportFileOutput = filepath;                          
                    }
                    else
                    {
                        // If not get the status of the report because it is empty..
                        String statusInfo = "";
                        // With no result, the GPMC status messages are joined with no separator
                        // and thrown. The outer catch then wraps that ArgumentException in turn.
                        foreach (string status in (IGPMStatusMsgCollection)result.Status)
                        {
                            statusInfo += status;
                        }
                        throw new ArgumentException(statusInfo);
                    }                    
                }
                finally
                {                    
                    //release Query Results
                    rsop.ReleaseQueryResults();
                }                
            }
            catch (Exception caughtException)
            {                
                // Only message text is carried into the new exception: the caught exception's
                // Message, plus its InnerException text on a new line when one exists.
                string exception = String.Format(Resources.ERR_SomeError, caughtException.Message.ToString());
                if(caughtException.InnerException != null && caughtException.InnerException.ToString().Length > 0)
                {               
                    exception += String.Format(Resources.ERR_AdditionalErrorInfo, Environment.NewLine, caughtException.InnerException.ToString());
                }
                throw new Exception(exception);
            }
            // The work is done synchronously, so the activity reports itself closed as soon as
            // Execute returns.
            return ActivityExecutionStatus.Closed;
		}

        /// <summary>
        /// Called from the constructor; it sets only the default activity name.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "planningReport";
        }

    }
}
