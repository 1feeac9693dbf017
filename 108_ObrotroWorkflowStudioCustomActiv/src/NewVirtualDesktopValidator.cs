/*
 * Validates a NewVirtualDesktop activity in the workflow designer and returns the list of problems
 * found. DesktopName must be given, while AdminAddress and AssignedUser may be left empty but must
 * be valid when set. The connection is checked the same way as in AddVirtualDesktopValidator: a
 * ConnectToFarm dependent activity must exist, more than one yields a warning unless the
 * connection property is bound, and a set binding must match its type. Last comes the shared Stop
 * On Error fault handler check.
 */
using System.Workflow.ComponentModel.Compiler;

using Obrotro.WorkflowStudio.Common;
using System.Workflow.ComponentModel;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
	public class NewVirtualDesktopValidator : ActivityValidator
	{
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			// A null result from the cast, or an activity with no Parent, skips every check and
			// returns an empty collection.
			NewVirtualDesktop activity = obj as NewVirtualDesktop;
			ValidationErrorCollection errors = new ValidationErrorCollection();

			// Allow validation only if this is the root, not for rehosting the designer
			if (null != activity && null != activity.Parent)
			{
                // Validate Desktop Name
                if (!GlobalUtilities.StringValidates(activity, activity.DesktopName, NewVirtualDesktop.DesktopNameProperty))
                {
                    // StringValidates receives the current DesktopName value and its property, so
                    // a bound value can pass while a blank literal fails.
                    errors.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties.Resources.ERR_Mandatory, GlobalUtilities.GetPropertyDisplayName(activity, "DesktopName")), 101, false, "DesktopName"));
                }

                // Validate AdminAddress
                if (!GlobalUtilities.OptionalStringValidates(activity, NewVirtualDesktop.AdminAddressProperty))
                {
                    // Optional checks only report when a value is set but does not validate, so
                    // leaving AdminAddress empty gives no error.
                    errors.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties.Resources.ERR_InvalidBindingString, GlobalUtilities.GetPropertyDisplayName(activity, "AdminAddress")), 101, false, "AdminAddress"));
                }

                 //Validate AssignedUser
                if (!GlobalUtilities.OptionalBindingValidates(activity, NewVirtualDesktop.AssignedUserProperty))
                {
                    // AssignedUser goes through the binding check instead of the string check, so
                    // its value is expected to come from a binding.
                    errors.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties.Resources.ERR_InvalidBindingString, GlobalUtilities.GetPropertyDisplayName(activity, "AssignedUser")), 101, false, "AssignedUser"));
                }

				// Validate an XenDesktop Connection activity was added.
                if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
				{
					// The else below runs only when a ConnectToFarm activity was found, so the
					// missing and the multiple connection messages never appear together.
					errors.Add(new ValidationError(Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties.Resources.ERR_MandatoryConnection, 101, false, "XenDesktopConnection"));
				}
                else if (!GlobalUtilities.BindingValidates(activity, XenDesktopActivityBase.XenDesktopConnectionProperty) && !GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
				{
					// Validate only one XenDesktop Connection object is added.
                    errors.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties.Resources.ERR_MoreThanOneConnection, GlobalUtilities.GetPropertyDisplayName(activity, "XenDesktopConnection")), 101, true, "XenDesktopConnection"));
				}

                //The connection property is set.  It must match the type and not be empty
                if (!GlobalUtilities.OptionalBindingValidates(activity, XenDesktopActivityBase.XenDesktopConnectionProperty))
                {
                    // Each message names the property by its display name and points the designer
                    // at the XenDesktopConnection property.
                    errors.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties.Resources.ERR_InvalidBindingString, GlobalUtilities.GetPropertyDisplayName(activity, "XenDesktopConnection")), 101, false, "XenDesktopConnection"));
                }

                // Passes errors by ref so the fault handler check appends to the same collection
                // returned below.
                Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities.LocalUtilities.ValidateStopOnError(activity, ref errors);
			}
			return errors;
		}
	}
}
