/*
 * Checks an RSoPPlanning activity's configuration when the workflow is validated and returns the
 * errors it finds. It returns an empty collection unless the object is an RSoPPlanning that has a
 * parent activity. It checks that GPMC is installed, that at least one settings section is on, and
 * that each enabled section has its principal. It then checks the bindings of the domain
 * controller, destination folder and create-folder properties, and the stop-on-error setting. Also
 * declared here is RSoPLoggingOptions, a serializable pair of true-by-default flags shown in the
 * property grid through a type converter.
 */
using System;

using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy
{
    /// <summary>
    /// Attached to RSoPPlanning through its ActivityValidator attribute; the workflow validation
    /// manager creates it and calls Validate.
    /// </summary>
    public class RSoPPlanningValidator : ActivityValidator
    {
        /// <summary>
        /// Every error this validator adds uses this same number, so callers cannot tell the checks
        /// apart by number.
        /// </summary>
        private const int ValidationErrorNumber = 101;

        public override ValidationErrorCollection  Validate(ValidationManager manager, object obj)
        {
            RSoPPlanning planningReport = obj as RSoPPlanning;
            ValidationErrorCollection valErrors = new ValidationErrorCollection();
            // An activity with no parent, such as one not yet placed in a workflow, skips all
            // checks and gets an empty collection.
            if (planningReport != null && planningReport.Parent != null)
            {
				// Check if the GPMC is installed
				GPOHelper.ValidateGPMCInstalled(ref valErrors);

                //Check to see if computer Settings and User Settings are False - one has to be true.
                if (!planningReport.RSoPReportOptions.ComputerSettings && !planningReport.RSoPReportOptions.UserSettings)
                {
                    // The third argument false makes this an error rather than a warning. The last
                    // argument names the property the error is attached to.
                    valErrors.Add(new ValidationError(
                        String.Format(Resources.VALERR_RSoPReportOptions_1, "Computer Settings", "User Settings", Resources.PropName_ReportOptions),
                        ValidationErrorNumber,
                        false,
						EnglishOnly.Activity_Prop_RSoPReportOptions));
                }
                // Check if only computer is select the Computer property is set.
                if (planningReport.RSoPReportOptions.ComputerSettings)
                {
                    // The principal counts as missing when it is null or its string form is empty.
                    // This is the same string Execute sends to GPMC and uses in the file name.
                    if (planningReport.Computer == null || planningReport.Computer.ToString().Length == 0)
                    {
                        valErrors.Add(new ValidationError(
                        String.Format(Resources.VALERR_ValProp1RequiresProp2, Resources.ComputerSettings, Resources.PropName_ReportOptions, Resources.PropName_Computer),
                        ValidationErrorNumber,
                        false,
						EnglishOnly.Activity_Prop_Computer));
                    }
                }
                // Check if only User is select the User property is set.
                if (planningReport.RSoPReportOptions.UserSettings)
                {
                    // Same rule as for the computer: null or an empty string form fails only when
                    // user settings are enabled.
                    if (planningReport.User == null || planningReport.User.ToString().Length == 0)
                    {
                        valErrors.Add(new ValidationError(
                        String.Format(Resources.VALERR_ValProp1RequiresProp2, Resources.UserSettings, Resources.PropName_ReportOptions, Resources.PropName_User),
                        ValidationErrorNumber,
                        false,
						EnglishOnly.Activity_Prop_User));
                    }
                }
                // DomainController and DestinationFolder get only the binding check here.
                // DomainController's required-value rule is enforced in Execute at run time.
                LocalUtilities.ValidateObjectBindings(planningReport, RSoPPlanning.DomainControllerProperty, planningReport.DomainController, ref valErrors);
                LocalUtilities.ValidateObjectBindings(planningReport, RSoPPlanning.DestinationFolderProperty, planningReport.DestinationFolder, ref valErrors);
                // The boolean-text check runs only when ValidateObjectBindings returns false. The
                // value is converted to a string first because the property is typed object.
                if(!LocalUtilities.ValidateObjectBindings(planningReport, RSoPPlanning.CreateDestinationFolderProperty, planningReport.CreateDestinationFolder, ref valErrors))
                {
                    LocalUtilities.ValidateStringAsBoolean(planningReport, RSoPPlanning.CreateDestinationFolderProperty, LocalUtilities.ConvertObjectToString(planningReport.CreateDestinationFolder), ref valErrors);
                }
                LocalUtilities.ValidateStopOnError(planningReport, ref valErrors);
            }
            return valErrors;
        }
    }

    #region Additional Classes

    #region RSoPOptions
    /// <summary>
    /// RSoPOptions is new specific for this type of test - it just allows us to have some nice expanding UI.
    /// </summary>
    [System.ComponentModel.Description("Expand to see more report options")]
    [System.ComponentModel.TypeConverterAttribute(typeof(RSoPLoggingOptionsConverter))]    
    [Serializable()]
    public class RSoPLoggingOptions
    {
        /// <summary>
        /// Both flags default to true, matching their DefaultValue attributes, so a new instance
        /// passes the at-least-one-section check.
        /// </summary>
        private bool computerSettings = true;
        private bool userSettings = true;

        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.DisplayName("Computer Settings")]
        [System.ComponentModel.Description("Select 'True' to include computer settings in the report.")]
        public bool ComputerSettings
        {
            get { return this.computerSettings; }
            set { this.computerSettings = value; }
        }
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.DisplayName("User Settings")]
        [System.ComponentModel.Description("Select 'True' to include user settings in the report.")]
        public bool UserSettings
        {
            get { return this.userSettings; }
            set { this.userSettings = value; }
        }

    }
    #endregion

    #endregion

}
