/*
 * Validates an activity that adds an HTTP service while it sits in the workflow designer. It
 * reports binding problems for service name, port, cache type and state, and requires exactly one
 * of server or IP address. It also checks how the device connection is supplied and pattern-checks
 * a literal IP address. Every finding goes into one collection, which is passed by ref to the
 * helper methods and returned at the end; nothing is thrown.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin {
    using System.Text.RegularExpressions;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties;
    using Obrotro.WorkflowStudio.Common;
    using System.Management.Automation;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;

    /// <summary>
    /// The activity validator for AddLorsaLinHTTPService.
    /// </summary>
    public class AddLorsaLinHTTPServiceValidator : ActivityValidator {
        /// <summary>
        /// Validates the specified object.
        /// </summary>
        /// <returns>The validation errors encountered.</returns>
        /// <param name="manager">The ValidationManager instance.</param>
        /// <param name="obj">The object being validated.</param>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj) {
            var activity = obj as AddLorsaLinHTTPService;
            var validationErrors = new ValidationErrorCollection();

            // Objects of another type, and activities not yet placed under a parent, get back an
            // empty collection.
            if (activity != null && activity.Parent != null) {
                LocalUtilities.ValidateObjectBindings(activity, AddLorsaLinHTTPService.ServiceNameProperty, activity.ServiceName, ref validationErrors);
                // The port range check runs only when the binding helper returns false; the port
                // text must parse as an Int32 from 1 to 65534.
                if (!LocalUtilities.ValidateObjectBindings(activity, AddLorsaLinHTTPService.PortProperty, activity.Port, ref validationErrors)) {
                    LocalUtilities.ValidateStringAsInt32(activity, AddLorsaLinHTTPService.PortProperty, activity.Port.ToString(), 1, 65534, ref validationErrors);
                }
                LocalUtilities.ValidateObjectBindings(activity, AddLorsaLinHTTPService.CacheTypeProperty, activity.CacheType, ref validationErrors);
                LocalUtilities.ValidateObjectBindings(activity, AddLorsaLinHTTPService.StateProperty, activity.State, ref validationErrors);

                if (!GlobalUtilities.StringValidates(activity, activity.Server, AddLorsaLinHTTPService.ServerProperty)
                     && !GlobalUtilities.StringValidates(activity, activity.IPAddress, AddLorsaLinHTTPService.IPAddressProperty)
                     || GlobalUtilities.StringValidates(activity, activity.Server, AddLorsaLinHTTPService.ServerProperty)
                          && GlobalUtilities.StringValidates(activity, activity.IPAddress, AddLorsaLinHTTPService.IPAddressProperty)) {
                    // The same message is attached to both properties so that each field is marked
                    // in the designer; the false argument makes it an error rather than a warning.
                    validationErrors.Add(new ValidationError(string.Format(Resources.ERR_AddLorsaLinHTTPService_ServerIPBoth), 101, false, AddLorsaLinHTTPService.ServerProperty.Name));
                    validationErrors.Add(new ValidationError(string.Format(Resources.ERR_AddLorsaLinHTTPService_ServerIPBoth), 101, false, AddLorsaLinHTTPService.IPAddressProperty.Name));
                }

                // If no ConnectToDevice activity validates as a dependency, this is an error.
                // Otherwise, an unvalidated connection binding combined with more than one such
                // activity gives only a warning, because the flag on that entry is true.
                if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToDevice", typeof(LorsaLinActivityBase))) {
                    validationErrors.Add(new ValidationError(string.Format(Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                else if (!GlobalUtilities.BindingValidates(activity, LorsaLinActivityBase.LorsaLinConnectionProperty) &&
                         !GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToDevice", typeof(LorsaLinActivityBase))) {
                    validationErrors.Add(new ValidationError(string.Format(Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(activity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                // This runs apart from the branch above, so the same connection property can
                // collect two entries.
                if (!GlobalUtilities.OptionalBindingValidates(activity, LorsaLinActivityBase.LorsaLinConnectionProperty)) {
                    validationErrors.Add(new ValidationError(string.Format(Resources.ERR_InvalidConnectionBinding, GlobalUtilities.GetPropertyDisplayName(activity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // The IP address is checked only when Server does not validate. When both are
                // empty, this empty-IP error is added on top of the two errors from the
                // exclusive-or check.
                if (!GlobalUtilities.StringValidates(activity, activity.Server, AddLorsaLinHTTPService.ServerProperty)) {
                    if (!GlobalUtilities.StringValidates(activity, activity.IPAddress, AddLorsaLinHTTPService.IPAddressProperty)) {
                        validationErrors.Add(new ValidationError(string.Format(Resources.ERR_IPAddressEmpty), 101, false, AddLorsaLinHTTPService.IPAddressProperty.Name));
                    }
                    else if (activity.IPAddress != null && !GlobalUtilities.StringContainsBindingString(activity.IPAddress)) {
                        string pattern = "^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
                        Regex rgx = new Regex(pattern);
                        if (!rgx.IsMatch(activity.IPAddress)) {
                            validationErrors.Add(new ValidationError(string.Format(Resources.ERR_IPAddressInvalid), 101, false, AddLorsaLinHTTPService.IPAddressProperty.Name));
                        }
                    }
                        
                }


                // The stop-on-error setting is validated last, after all the property checks.
                LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
            }
            return validationErrors;
        }
    }
}
