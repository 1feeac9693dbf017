/*
 * Checks a DisableLorsaLinServiceGroup activity placed in a workflow and collects all problems
 * rather than stopping at the first. ServiceGroupName and Delay are required, and the activity
 * must depend on a ConnectToDevice activity and have a usable connection binding. Port, when given
 * as literal text, goes through an integer range check, and Port and MemberName must be given
 * together or not at all. The stop-on-error setting is checked last.
 */
using System;
using System.Workflow.ComponentModel.Compiler;

using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// A custom validator to validate the activity input parameters
    /// </summary>
    public class DisableLorsaLinServiceGroupValidator : ActivityValidator
    {
        /// <summary>
        /// Validate DisableLorsaLinServiceGroup inputs
        /// </summary>
        /// <param name="manager">The ValidationManager</param>
        /// <param name="obj">The DisableLorsaLinServiceGroup Activity object</param>
        /// <returns>ValidationErrorCollection</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            DisableLorsaLinServiceGroup activity = obj as DisableLorsaLinServiceGroup;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if (activity != null && activity.Parent != null)
            {
                if (!GlobalUtilities.StringValidates(activity, activity.ServiceGroupName, DisableLorsaLinServiceGroup.ServiceGroupNameProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_DisableLorsaLinServiceGroup_ServiceGroupNameReqd), 101, false, DisableLorsaLinServiceGroup.ServiceGroupNameProperty.Name));
                }                                           

                // Delay is an object, so it is turned into text first. A null Delay stays null
                // instead of being converted, and StringValidates then decides whether it counts
                // as missing.
                if (!GlobalUtilities.StringValidates(activity, (activity.Delay == null ? null : activity.Delay.ToString()), DisableLorsaLinServiceGroup.DelayProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_DisableLorsaLinServiceGroup_DelayReqd), 101, false, DisableLorsaLinServiceGroup.DelayProperty.Name));
                }               
               
                if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                else if(!GlobalUtilities.BindingValidates(activity, LorsaLinActivityBase.LorsaLinConnectionProperty) && !GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // The third argument is true, so this entry is a warning, not an error.
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(activity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                if (!GlobalUtilities.OptionalBindingValidates(activity, LorsaLinActivityBase.LorsaLinConnectionProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_InvalidConnectionBinding, GlobalUtilities.GetPropertyDisplayName(activity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // The range check runs only on literal text, so a null, empty or binding-string
                // Port skips it. For example, a Port of 80 is handed to ValidateStringAsInt32 with
                // the limits 1 and 65534.
                if (activity.Port != null && !String.IsNullOrEmpty(activity.Port.ToString()) && !GlobalUtilities.StringContainsBindingString(activity.Port.ToString()))
                {
                    LocalUtilities.ValidateStringAsInt32(activity, DisableLorsaLinServiceGroup.PortProperty, activity.Port.ToString(), 1, 65534, ref validationErrors);
                }
                // Together with the next check, this makes Port and MemberName a pair. A Port of
                // 80 with an empty MemberName adds the member-required error here, and a
                // MemberName with no Port adds the port-required error below. When both are set or
                // both are empty, neither error is added.
                if (GlobalUtilities.StringValidates(activity, (activity.Port == null ? null : activity.Port.ToString()), DisableLorsaLinServiceGroup.PortProperty) && !GlobalUtilities.StringValidates(activity, activity.MemberName, DisableLorsaLinServiceGroup.MemberNameProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_DisableLorsaLinServiceGroup_ServiceGroupMemberReqdPortPresent), 101, false, DisableLorsaLinServiceGroup.MemberNameProperty.Name));
                }
                if (!GlobalUtilities.StringValidates(activity, (activity.Port == null ? null : activity.Port.ToString()), DisableLorsaLinServiceGroup.PortProperty) && GlobalUtilities.StringValidates(activity, activity.MemberName, DisableLorsaLinServiceGroup.MemberNameProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_DisableLorsaLinServiceGroup_PortReqdServiceGroupMemberPresent), 101, false, DisableLorsaLinServiceGroup.PortProperty.Name));
                }

                LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
            }

            return validationErrors;
        }
    }
}
