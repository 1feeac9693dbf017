/*
 * Checks a GetSNMP activity's settings at design time and returns the problems as validation
 * errors rather than throwing them. The checks run in a fixed order: IP address, OID list,
 * community, then the fault-handler rule. They run only for an activity that has a parent, and for
 * anything else an empty collection is returned.
 */
#region Namespace References

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Properties;
using Obrotro.WorkflowStudio.Common;

#endregion

namespace Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager
{
    #region Custom Validator

    public class GetSNMPValidator : System.Workflow.ComponentModel.Compiler.ActivityValidator
    {
        public override System.Workflow.ComponentModel.Compiler.ValidationErrorCollection Validate(System.Workflow.ComponentModel.Compiler.ValidationManager manager, object obj)
        {
            GetSNMP callingActivity = (obj as GetSNMP);
            System.Workflow.ComponentModel.Compiler.ValidationErrorCollection errs = new System.Workflow.ComponentModel.Compiler.ValidationErrorCollection();

            if (callingActivity != null && callingActivity.Parent != null)
            {
                if (false == GlobalUtilities.StringValidates(callingActivity, callingActivity.IPAddress, GetSNMP.IPAddressProperty))
                {
                    errs.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(string.Format(Resources.ERR_IPAddressEmpty), 101, false, GetSNMP.IPAddressProperty.Name));
                }
                else
                {
                    if (callingActivity.IPAddress != null)
                    {
                        if (false == GlobalUtilities.StringContainsBindingString(callingActivity.IPAddress))
                        {
                            string strRegex = @"^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
                            Regex re = new Regex(strRegex);

                            if (!(re.IsMatch(callingActivity.IPAddress)))
                            {
                                errs.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(string.Format(Resources.ERR_InvalidIPAddress), 101, false, GetSNMP.IPAddressProperty.Name));
                            }
                        }
                    }
                }

                if (callingActivity.IsBindingSet(GetSNMP.OIDProperty) == false)
                {
                    if (callingActivity.OID == null)
                    {
                        // A null, unbound OID list is replaced on the activity itself with an
                        // empty list, which then fails the count check below.
                        callingActivity.OID = new System.Collections.Generic.List<string>();
                    }

                    if (callingActivity.OID.Count < 1)
                    {
                        errs.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(Resources.ERR_OIDList_Empty, 101, false, GetSNMP.OIDProperty.Name));
                    }
                }

                // The label passed here is the property's DisplayName attribute value, or the
                // property name when it has none.
                if (false == GlobalUtilities.PasswordValidates(callingActivity, callingActivity.HiddenPassword, GetSNMP.CommunityProperty, null,
                    LocalUtilities.GetFriendlyName(callingActivity, GetSNMP.CommunityProperty)))
                {
                    errs.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(string.Format(Resources.ERR_CommunityString_Empty), 101, false, GetSNMP.CommunityProperty.Name));
                }

                // Runs for every checked activity, after the property checks, and appends to the
                // same collection.
                LocalUtilities.ValidateStopOnError(callingActivity, ref errs);
            }
            return errs;
        }
    }
    #endregion
}
