/*
 * Describes the validator for the GetLorsaLinGlobalLBVServerStatistics activity, which the
 * workflow designer runs on that activity. It checks only the device connection and the
 * stop-on-error setting. It starts from an empty error collection, so its result holds only the
 * errors and warnings added in this method.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    using System.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Drawing.Design;

    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro_WorkflowStudio_ActivityLibrary_LorsaLin = Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources;
    using Obrotro.WorkflowStudio.User;
    using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;
    using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Utilities;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

    /// <summary>
    /// Validator to validate activity when properties change.
    /// </summary>
    public class GetLorsaLinGlobalLBVServerStatisticsValidator : ActivityValidator
    {
        #region Protected methods

        /// <summary>
        /// Validate activity
        /// </summary>
        /// <param name="manager">The validation manager.</param>
        /// <param name="obj">The activity object.</param>
        /// <returns>The validation errors.</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // A new, empty collection is created here and base.Validate is never called. An
            // activity that fails the guard below therefore comes back with no errors at all.
            ValidationErrorCollection baseErrors = new ValidationErrorCollection();
            // If obj is any other type, the cast yields null and the checks are skipped.
            GetLorsaLinGlobalLBVServerStatistics activity = obj as GetLorsaLinGlobalLBVServerStatistics;

            // The extra checks need the activity to sit inside a parent, because they search the
            // surrounding workflow for ConnectToDevice activities.
            if ((activity != null) && (activity.Parent != null))
            {
                // ConnectToDevice activity is not in fragment
                if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // This is a hard error with number 101, attached to the connection property.
                    baseErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                // The connection property is not set and more than one ConnectToDevice
                // activity is in the fragment.
                else if (!GlobalUtilities.BindingValidates(activity, LorsaLinActivityBase.LorsaLinConnectionProperty)
                      && !GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // This is a warning, reached only when a ConnectToDevice activity exists, the
                    // connection property is not validly bound, and the helper does not find
                    // exactly one such activity.
                    baseErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(activity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                // The connection property has a binding that doesn't validate
                if (!GlobalUtilities.OptionalBindingValidates(activity, LorsaLinActivityBase.LorsaLinConnectionProperty))
                {
                    // This is independent of the if/else above, so a missing ConnectToDevice and
                    // an invalid binding can both be reported.
                    baseErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_InvalidConnectionBinding, GlobalUtilities.GetPropertyDisplayName(activity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // The collection is passed by reference, so any stop-on-error error lands in the
                // same list that is returned.
                LocalUtilities.ValidateStopOnError(activity, ref baseErrors);
            }

            // This may be empty, either because the activity passed every check or because obj was
            // not a parented instance of the activity.
            return baseErrors;
        }

        #endregion Protected methods
    }
}
