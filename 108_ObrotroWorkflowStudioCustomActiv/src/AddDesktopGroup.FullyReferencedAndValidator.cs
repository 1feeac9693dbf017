/*
 * Adds a bindable boolean FullyReferenced switch to the partial AddDesktopGroup activity, and
 * defines the design-time validator for that activity. The switch is stored in a workflow
 * dependency property, and CTXPSParameterInfo maps it to a cmdlet switch named FullyReferenced.
 * The validator checks that DesktopGroup is bound and that AdminAddress is a usable optional
 * string. It then checks that a ConnectToFarm activity can supply the connection and that the
 * connection binding string still resolves, and finally lets the shared stop-on-error check add
 * its own errors.
 */
using System;
using System.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using SDK = Obrotro.PS.Commands;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using System.Management.Automation.Runspaces;
using System.Drawing;
using Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties;
using System.Workflow.ComponentModel;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    public partial class AddDesktopGroup : XenDesktopActivityBase
    {
        #region parameters

        /// <summary>
        /// Keeping the value in a dependency property is what lets BindTypes allow it to be bound
        /// to a bool workflow value instead of being set only as a literal.
        /// </summary>
        public static readonly DependencyProperty FullyReferencedProperty = DependencyProperty.Register("FullyReferenced", typeof(bool), typeof(AddDesktopGroup));

        [BindTypes(new Type[] { typeof(bool) })]
        [LocCategory("OptionalParameters", typeof(AddDesktopGroup))]
        [LocDisplayName("PropName_AddDesktopGroup_FullyReferenced", typeof(AddDesktopGroup))]
        [LocDescription("PropDesc_AddDesktopGroup_FullyReferenced", typeof(AddDesktopGroup))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("FullyReferenced", CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        public bool FullyReferenced
        {
            get { return (bool)(this.GetValue(FullyReferencedProperty)); }
            set { this.SetValue(FullyReferencedProperty, value); }
        }
        #endregion (parameters)
    }

    public class AddDesktopGroupValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            AddDesktopGroup currentActivity = obj as AddDesktopGroup;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // An activity that is not an AddDesktopGroup, or is not yet placed inside a parent,
            // gets an empty collection, so activities on their own are never flagged.
            if (currentActivity != null && currentActivity.Parent != null)
            {
                // Each name is used twice: as the key for the display name in the message, and as
                // the property the error is attached to in the designer.
                string groupName = "DesktopGroup";
                string addressName = "AdminAddress";
                string connectionName = "XenDesktopConnection";

                // DesktopGroup is mandatory, so a failed BindingValidates check is a hard error
                // rather than a warning.
                if (!GlobalUtilities.BindingValidates(currentActivity, AddDesktopGroup.DesktopGroupProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Resources.ERR_Mandatory, GlobalUtilities.GetPropertyDisplayName(currentActivity, groupName)), 101, false, groupName));
                }

                if (!GlobalUtilities.OptionalStringValidates(currentActivity, AddDesktopGroup.AdminAddressProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Resources.ERR_InvalidBindingString, GlobalUtilities.GetPropertyDisplayName(currentActivity, addressName)), 101, false, addressName));
                }

                // The else branch runs only when some ConnectToFarm activity was found. If the
                // connection property is not validly bound and more than one such activity
                // qualifies, a warning is raised (isWarning is true) instead of an error.
                if (!GlobalUtilities.DependentActivityValidates(currentActivity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
                {
                    validationErrors.Add(new ValidationError(Resources.ERR_MandatoryConnection, 101, false, connectionName));
                }
                else if (!GlobalUtilities.BindingValidates(currentActivity, AddDesktopGroup.XenDesktopConnectionProperty) && !GlobalUtilities.OnlyOneDependentActivityValidates(currentActivity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
                {
                    // XD presents the same error whether or not the binding is valid, so if the expression isn't valid
                    // or the binding is, no need to show two errors
                    validationErrors.Add(new ValidationError(String.Format(Resources.ERR_MoreThanOneConnection, GlobalUtilities.GetPropertyDisplayName(currentActivity, connectionName)), 101, true, connectionName));
                }
                
                // This check stands apart from the chain above, so a connection that is bound to a
                // string that no longer resolves is reported even when a ConnectToFarm activity
                // exists.
                if (!GlobalUtilities.OptionalBindingValidates(currentActivity, AddDesktopGroup.XenDesktopConnectionProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Resources.ERR_InvalidBindingString, GlobalUtilities.GetPropertyDisplayName(currentActivity, connectionName)), 101, false, connectionName));
                }

                // Runs last and receives the collection by ref, so any stop-on-error errors are
                // appended after the parameter errors.
                Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities.LocalUtilities.ValidateStopOnError(currentActivity, ref validationErrors);
            }
            return validationErrors;
        }
    }
}
