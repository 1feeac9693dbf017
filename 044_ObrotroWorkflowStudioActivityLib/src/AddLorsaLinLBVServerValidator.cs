using System;
using System.Text.RegularExpressions;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// Design-time check for AddLorsaLinLBVServer. It covers mandatory name and address, port and
    /// range bounds, the ConnectToDevice dependency and the IPv4 format of a literal address.
    /// </summary>
    public class AddLorsaLinLBVServerValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection errors = new ValidationErrorCollection();

            AddLorsaLinLBVServer activity = obj as AddLorsaLinLBVServer;

            if (activity != null)
            {
                if (activity.Parent != null)
                {
                    //check mandatory argument
                    LocalUtilities.ValidateObjectBindings(activity, AddLorsaLinLBVServer.ServerNameProperty, activity.ServerName, ref errors);
                    LocalUtilities.ValidateObjectBindings(activity, AddLorsaLinLBVServer.IPAddressProperty, activity.IPAddress, ref errors);

                    //Port ends up being a System.String. The current validation looks at all strings and will assume they're byte.
                    //The following will check Port using a more visually appealing check
                    if (!LocalUtilities.ValidateObjectBindings(activity, AddLorsaLinLBVServer.PortProperty, activity.Port, ref errors))
                    {
                        // Runs only when ValidateObjectBindings returns false. Port text is then
                        // checked as an Int32 against the bounds 1 and 65534.
                        LocalUtilities.ValidateStringAsInt32(activity, AddLorsaLinLBVServer.PortProperty, activity.Port.ToString(), 1, 65534, ref errors);
                    }

                    //Validate Range value
                    uint Range;
                    // Range is optional. Null, or text containing a binding string, skips the
                    // check. Text that does not parse as uint adds no error here.
                    if ((activity.Range != null) && !GlobalUtilities.StringContainsBindingString(activity.Range.ToString()))
                    {
                        if (uint.TryParse(activity.Range.ToString(), out Range))
                        {
                            // Accepts 1 to 65535 inclusive, e.g. "0" and "65536" fail. A negative
                            // value never reaches this test because uint.TryParse rejects it.
                            if ((Range < 1) || (Range > 65535))
                            {
                                errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_AddLorsaLinHTTPService_ServerIPBoth), 101, false, AddLorsaLinLBVServer.RangeProperty.Name));
                            }
                        }
                    }

                    //Validate that at least one instance of a LorsaLinConnection activity is dependent on this activity's parent activity
                    if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                    {
                        errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                    }
                    else if (!GlobalUtilities.BindingValidates(activity, LorsaLinActivityBase.LorsaLinConnectionProperty) && !GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                    {
                        // The true flag makes more than one unbound ConnectToDevice a warning, not
                        // an error. An explicit connection binding skips this check.
                        errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(activity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                    }

                    //if a value is supplied for this property make sure that it ValidateObjectBindings 
                    if (!GlobalUtilities.OptionalBindingValidates(activity, LorsaLinActivityBase.LorsaLinConnectionProperty))
                    {
                        errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_InvalidConnectionBinding, GlobalUtilities.GetPropertyDisplayName(activity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                    }

                    //Validate our mandatory value for IPAddress
                    if (!GlobalUtilities.StringValidates(activity, activity.IPAddress, AddLorsaLinLBVServer.IPAddressProperty))
                    {
                        errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_IPAddressEmpty), 101, false, AddLorsaLinLBVServer.IPAddressProperty.Name));
                    }
                    //Validate our string against IPAddress RegEx - We can skip it if it has Bindings or if it is null
                    else if (activity.IPAddress != null && !GlobalUtilities.StringContainsBindingString(activity.IPAddress))
                    {
                        string RegExPatternString = @"^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
                        Regex RegExPattern = new Regex(RegExPatternString);

                        if (!RegExPattern.IsMatch(activity.IPAddress))
                        {
                            errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_IPAddressInvalid), 101, false, AddLorsaLinLBVServer.IPAddressProperty.Name));
                        }
                    }

                    // Called after every property check, so it sees all errors added above.
                    LocalUtilities.ValidateStopOnError(activity, ref errors);
                }
            }
            return errors;
        }
    }
}
