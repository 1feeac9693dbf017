/*
 * Design-time validator for GetDesktopGroup, run by the workflow designer, which returns every
 * problem it finds in one collection. It returns early with no errors when the object is not a
 * GetDesktopGroup or is not inside a parent. It checks the NameFilter and AdminAddress optional
 * strings, requires a ConnectToFarm activity to supply the connection, warns about ambiguous
 * connections, checks the connection binding string, and then applies the shared stop-on-error
 * rule.
 */
using System;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    public class GetDesktopGroupValidator : ActivityValidator
    {
        #region Public Methods

        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            GetDesktopGroup itemActivity = obj as GetDesktopGroup;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // The early return means activities that have not been placed into a workflow are
            // never validated.
            if (itemActivity == null || itemActivity.Parent == null)
            {
                return validationErrors;
            }

            if (!GlobalUtilities.OptionalStringValidates(itemActivity, GetDesktopGroup.NameFilterProperty))
            {
                // The message text is written inline here instead of coming from Resources, so it
                // is not localized like the other messages.
                validationErrors.Add(new ValidationError(String.Format("The optional \"{0}\" property is bound but the provided binding string is no longer valid.",
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "NameFilter")), 101, false, "NameFilter"));
            }

            if (!GlobalUtilities.OptionalStringValidates(itemActivity, GetDesktopGroup.AdminAddressProperty))
            {
                validationErrors.Add(new ValidationError(String.Format("The optional \"{0}\" property is bound but the provided binding string is no longer valid.",
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "AdminAddress")), 101, false, "AdminAddress"));
            }

            // Looks for a ConnectToFarm activity of the XenDesktopActivityBase family; if none is
            // found, the connection is reported as missing and the ambiguity check is skipped.
            if (!GlobalUtilities.DependentActivityValidates(itemActivity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
            {
                validationErrors.Add(new ValidationError(Resources.ERR_MandatoryConnection, 101, false, "XenDesktopConnection"));
            }
            else if (!GlobalUtilities.BindingValidates(itemActivity, XenDesktopActivityBase.XenDesktopConnectionProperty) && 
                !GlobalUtilities.OnlyOneDependentActivityValidates(itemActivity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
            {
                // Only a warning (isWarning is true): raised when the connection is not validly
                // bound and more than one ConnectToFarm activity qualifies.
                validationErrors.Add(new ValidationError(string.Format(Resources.ERR_MoreThanOneConnection,
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "XenDesktopConnection")), 101, true, "XenDesktopConnection"));
            }

            // Uses the connection property registered on XenDesktopActivityBase, and runs even
            // after the checks above, so an unresolvable binding string is always flagged.
            if (!GlobalUtilities.OptionalBindingValidates(itemActivity, XenDesktopActivityBase.XenDesktopConnectionProperty))
            {
                validationErrors.Add(new ValidationError(string.Format(Resources.ERR_InvalidBindingString,
                    GlobalUtilities.GetPropertyDisplayName(itemActivity, "XenDesktopConnection")), 101, false, "XenDesktopConnection"));
            }

            // Receives the collection by ref and may append stop-on-error errors to it.
            LocalUtilities.ValidateStopOnError(itemActivity, ref validationErrors);

            return validationErrors;
        }
        #endregion
    }
}
