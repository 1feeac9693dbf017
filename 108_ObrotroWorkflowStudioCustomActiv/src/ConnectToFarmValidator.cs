/*
 * Design-time validation for the ConnectToFarm activity. The workflow validation framework calls
 * Validate with the activity, and it returns a collection holding one error per failed check. Each
 * error is tied to a property name so it can be shown against that property. The controller name
 * is required, the three numeric settings are optional integers, and a shared stop-on-error check
 * runs last.
 */
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    public class ConnectToFarmValidator : ActivityValidator
    {
        #region Public Methods

        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ConnectToFarm connectActivity = obj as ConnectToFarm;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // Nothing is checked when obj is not a ConnectToFarm or the activity has no parent, so
            // an activity not yet placed in a workflow reports an empty collection rather than
            // errors.
            if (connectActivity == null || connectActivity.Parent == null)
            {
                return validationErrors;
            }

            // Only the controller name uses the mandatory-value message; every later check here is
            // for a value that may be left unset.
            if (!GlobalUtilities.StringValidates(connectActivity, connectActivity.ControllerName, ConnectToFarm.ControllerNameProperty))
            {
                validationErrors.Add(new ValidationError(string.Format(Resources.ERR_Mandatory, GlobalUtilities.GetPropertyDisplayName(connectActivity,
                    ConnectToFarm.ControllerNameProperty.Name)), 101, false, ConnectToFarm.ControllerNameProperty.Name));
            }

            // The three optional integer checks share one message and differ only in the property,
            // so a bad timeout and a bad port each produce their own entry.
            if (!GlobalUtilities.OptionalInt32Validates(connectActivity, connectActivity.OpenTimeoutSeconds, ConnectToFarm.OpenTimeoutSecondsProperty))
            {
                validationErrors.Add(new ValidationError(string.Format(Resources.ERR_ConnectToFarm_InvalidInteger, GlobalUtilities.GetPropertyDisplayName(connectActivity,
                    ConnectToFarm.OpenTimeoutSecondsProperty.Name)), 101, false, ConnectToFarm.OpenTimeoutSecondsProperty.Name));
            }

            if (!GlobalUtilities.OptionalInt32Validates(connectActivity, connectActivity.ImaProxyPort, ConnectToFarm.ImaProxyPortProperty))
            {
                validationErrors.Add(new ValidationError(string.Format(Resources.ERR_ConnectToFarm_InvalidInteger, GlobalUtilities.GetPropertyDisplayName(connectActivity,
                    ConnectToFarm.ImaProxyPortProperty.Name)), 101, false, ConnectToFarm.ImaProxyPortProperty.Name));
            }

            if (!GlobalUtilities.OptionalInt32Validates(connectActivity, connectActivity.HostingManagementPort, ConnectToFarm.HostingManagementPortProperty))
            {
                validationErrors.Add(new ValidationError(string.Format(Resources.ERR_ConnectToFarm_InvalidInteger, GlobalUtilities.GetPropertyDisplayName(connectActivity,
                    ConnectToFarm.HostingManagementPortProperty.Name)), 101, false, ConnectToFarm.HostingManagementPortProperty.Name));
            }

            // Runs after the property checks and takes the collection by reference, so whatever it
            // adds or assigns there is what the method returns.
            LocalUtilities.ValidateStopOnError(connectActivity, ref validationErrors);
  
            return validationErrors;
        }
        #endregion
    }
}
